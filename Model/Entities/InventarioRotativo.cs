namespace Model.Entities
{
    /// <summary>A product counted in a rotating inventory, with its physical count.</summary>
    public class InventarioRotativo
    {
        public string CVE_ART { get; set; }
        public string DESCR { get; set; }
        public double UNI_EMP { get; set; }
        public string LIN_PROD { get; set; }
        public string DD { get; set; }
        public string PROV1 { get; set; }
        public string PROV2 { get; set; }
        public double ULT_COSTO { get; set; }
        public double FISICO { get; set; }
    }
}
