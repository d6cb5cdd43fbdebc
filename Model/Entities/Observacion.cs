namespace Model.Entities
{
    /// <summary>A free-text note attached to a document or to one of its lines.</summary>
    public class Observacion
    {
        public string Content { get; set; }
    }
}
