using System;

namespace Model.Entities
{
    /// <summary>A product of a price bulletin: its offer price, period and branches.</summary>
    public class BoletinUnico_Producto
    {
        public string Sucursales { get; set; }
        public string CVE_ART { get; set; }
        public string DESCR { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public decimal PrecioNormal { get; set; }
        public decimal Preciaso { get; set; }
        public string AnunciarComo { get; set; }
        public string Observaciones { get; set; }
    }
}
