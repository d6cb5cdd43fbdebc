/*
 * A purchase-order line as plain data, shaped like a purchase line plus PXR; its amounts are
 * decimal and nothing is derived here.
 */
namespace Model.Entities
{
    /// <summary>A line of a purchase order.</summary>
    public class AltaOrdenCompraSae_Partida
    {
        public string Producto { get; set; }
        public string Descripcion { get; set; }
        public Observacion Observacion { get; set; }
        /// <summary>
        /// Cantidad and PXR are independent properties; this class keeps no relation between them.
        /// </summary>
        public decimal Cantidad { get; set; }
        /// <summary>Pieces still to be received.</summary>
        public decimal PXR { get; set; }
        public decimal Cajas { get; set; }
        public decimal UnidadEmpaque { get; set; }
        public decimal Descuento { get; set; }
        public decimal Ieps { get; set; }
        public decimal Iva { get; set; }
        public decimal CostoPorUnidad { get; set; }
        public decimal CostoPorCaja { get; set; }
        public decimal TotalPartida { get; set; }
    }
}
