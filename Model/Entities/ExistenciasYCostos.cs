/*
 * Holds one product's stock and valuation figures as plain double properties; margins and cost
 * differences are stored values set by the caller, not computed here as Minve computes its ratios.
 */
namespace Model.Entities
{
    /// <summary>Stock on hand and its cost and sale value for one product.</summary>
    public class ExistenciasYCostos
    {
        public string Clave { get; set; }
        public string Descripcion { get; set; }
        public string Departamento { get; set; }
        public double Exist { get; set; }
        public double CostoTotal { get; set; }
        public double VentaConImp { get; set; }
        public double TotalIva { get; set; }
        public double TotalIeps { get; set; }
        public double VentaSinImp { get; set; }
        public double Margen { get; set; }
        public double CostoUltimo { get; set; }
        public double DiferenciaCostos { get; set; }
        public double MargenCostos { get; set; }
    }
}
