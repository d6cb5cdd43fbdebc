/*
 * A transfer line as plain data; its quantity is double, pack unit and unit cost are float, and
 * price and totals are decimal, so callers must convert when mixing them.
 */
namespace Model.Entities
{
    /// <summary>A line of a transfer between warehouses.</summary>
    public class AltaTraspasoSae_Partida
    {
        public string Producto { get; set; }
        public string Descripcion { get; set; }
        public string Departamento { get; set; }
        public double Cantidad { get; set; }
        public float UnidadEmpaque { get; set; }
        public float CostoPorUnidad { get; set; }
        public decimal Precio { get; set; }
        public decimal TotalPartida { get; set; }
        public decimal TotalPrecio { get; set; }
    }
}
