namespace Model.Entities
{
    /// <summary>
    /// One row of the inventory movement summary (RVU): the costs, sales and quantities of a
    /// product, department or total. The stored figures are summed by the reports; the derived ones
    /// follow from them.
    /// </summary>
    public class Minve
    {
        public string Clave { get; set; }
        public string Descripcion { get; set; }
        public string Linea { get; set; }
        public string Familia { get; set; }
        public string Proveedor { get; set; }
        public string Suc { get; set; }

        public double Cto_vta { get; set; }
        public double Cto_md { get; set; }
        public double Cto_ci { get; set; }
        public double Cto_falt { get; set; }
        public double Vta_neta { get; set; }
        public double Cant { get; set; }
        public double Existencia { get; set; }
        public double Cant_ci { get; set; }
        public double Cant_falt { get; set; }
        public double Cant_md { get; set; }
        public double Ult_costo { get; set; }
        public double Costo_prom { get; set; }

        public double Cto_total => Cto_vta + Cto_md + Cto_ci + Cto_falt;
        public double Util_op => Vta_neta - Cto_vta;
        public double Util_neta => Vta_neta - Cto_total;
        /// <summary>Operating margin as a fraction of net sales; 0 without sales.</summary>
        public double Mg_op => Ratio(Util_op, Vta_neta);
        /// <summary>Net margin as a fraction of net sales; 0 without sales.</summary>
        public double Mg_neto => Ratio(Util_neta, Vta_neta);
        /// <summary>Quantity sold over stock on hand; 0 without stock.</summary>
        public double Rotacion => Ratio(Cant, Existencia);

        private static double Ratio(double value, double over)
        {
            return over == 0 ? 0 : value / over;
        }
    }
}
