namespace Model.Entities
{
    /// <summary>A product shared out among the branches CM, CB and FM, in pieces and boxes.</summary>
    public class AltaReparticionMercancia_Producto
    {
        public string Producto { get; set; }
        public string Descripcion { get; set; }
        public string LineaProducto { get; set; }
        public string Proveedor1 { get; set; }
        public float UnidadEmpaque { get; set; }
        public decimal CantidadCM { get; set; }
        public decimal CantidadCMCJ { get; set; }
        public decimal CantidadCB { get; set; }
        public decimal CantidadCBCJ { get; set; }
        public decimal CantidadFM { get; set; }
        public decimal CantidadFMCJ { get; set; }
    }
}
