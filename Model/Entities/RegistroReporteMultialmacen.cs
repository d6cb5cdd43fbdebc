/*
 * Holds one product's row of the multi-warehouse report: string keys, description, line, buyer and
 * suppliers, then UNI_EMP, ULT_COSTO_CJ, ULT_COSTO and three margins as doubles. Nothing here
 * links MargenDif to the other two margins; callers set each value.
 */
namespace Model.Entities
{
    /// <summary>A product's row in the multi-warehouse report: its keys, pack, costs and margins.</summary>
    public class RegistroReporteMultialmacen
    {
        public string CVE_ART { get; set; }
        public string DESCR { get; set; }
        public string LIN_PROD { get; set; }
        public string DD { get; set; }
        public string CVE_PRODSERV { get; set; }
        public string Comprador { get; set; }
        public string CVE_PROV { get; set; }
        public string CVE_PROVCAT { get; set; }
        public double UNI_EMP { get; set; }
        public double ULT_COSTO_CJ { get; set; }
        public double ULT_COSTO { get; set; }
        public double MargenFisico { get; set; }
        public double MargenTeorico { get; set; }
        public double MargenDif { get; set; }
    }
}
