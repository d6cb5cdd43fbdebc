/*
 * An ordered product as plain data: pack unit and unit cost are float; quantity, discount
 * percentage, taxes and subtotal are decimal; and Subtotal is stored, not computed from them.
 */
namespace Model.Entities
{
    /// <summary>A product ordered in a purchase order.</summary>
    public class ProductoOrdenCompra
    {
        public string Clave { get; set; }
        public string Descripcion { get; set; }
        public string ClaveCategoriaProveedor { get; set; }
        public Observacion Observacion { get; set; }
        public float UnidadEmpaque { get; set; }
        public float CostoPorUnidad { get; set; }
        public decimal Cantidad { get; set; }
        public decimal TotalDescuentoPorcentaje { get; set; }
        public decimal IEPS { get; set; }
        public decimal IVA { get; set; }
        public decimal Subtotal { get; set; }
    }
}
