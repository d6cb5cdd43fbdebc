namespace Model.Entities
{
    /// <summary>A department of an RVU area and its figures.</summary>
    public class RvuDepartamento
    {
        public Minve Minve { get; set; }
    }
}
