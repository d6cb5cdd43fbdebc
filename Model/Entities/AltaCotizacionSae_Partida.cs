/*
 * A quotation line as plain data: product, unit, description, note, and decimal quantity,
 * discount, taxes, unit price and line total, with nothing computed from them.
 */
namespace Model.Entities
{
    /// <summary>A line of a quotation.</summary>
    public class AltaCotizacionSae_Partida
    {
        public string Producto { get; set; }
        public string Unidad { get; set; }
        public string Descripcion { get; set; }
        public Observacion Observacion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal TotalDescuento { get; set; }
        public decimal Ieps { get; set; }
        public decimal Iva { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal TotalPartida { get; set; }
    }
}
