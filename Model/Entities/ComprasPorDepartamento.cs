namespace Model.Entities
{
    /// <summary>The purchases of one department in a period.</summary>
    public class ComprasPorDepartamento
    {
        public string Departamento { get; set; }
        public string Descripcion { get; set; }
        public decimal Importe { get; set; }
        public decimal Descuento { get; set; }
        public decimal Devolucion { get; set; }
        public decimal Total { get; set; }
    }
}
