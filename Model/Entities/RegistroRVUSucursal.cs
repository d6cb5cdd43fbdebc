/*
 * Holds one branch's figures as plain doubles: sales cost, other costs and their total, net sales,
 * profits and margins, quantities, stock, rotation, shortages around the inventory count, and
 * pieces lost to shrinkage. Each figure defaults to 0 and keeps whatever value it is set to.
 * Nothing here derives one figure from another.
 */
namespace Model.Entities
{
    /// <summary>One branch's block of a consolidated RVU row: figures computed by the caller.</summary>
    public class RegistroRVUSucursal
    {
        public double SUC_Cto_Vta { get; set; }
        public double SUC_Cto_Md { get; set; }
        public double SUC_Cto_Ci { get; set; }
        public double SUC_Cto_Falt { get; set; }
        public double SUC_Cto_Total { get; set; }
        public double SUC_Vta_Neta { get; set; }
        public double SUC_Util_Op { get; set; }
        /// <summary>
        /// Stored as given: nothing ties SUC_Mg_Op to SUC_Util_Op and SUC_Vta_Neta, or
        /// SUC_Cto_Total to the cost parts above it, so the caller keeps them consistent.
        /// </summary>
        public double SUC_Mg_Op { get; set; }
        public double SUC_Util_Neta { get; set; }
        public double SUC_Mg_Neto { get; set; }
        public double SUC_Cant { get; set; }
        public double SUC_Existencia { get; set; }
        public double SUC_Rotacion { get; set; }
        public double SUC_Cto_Unitario { get; set; }
        public double SUC_Vta_Rvu_Periodo { get; set; }
        public double SUC_Cto_Falt_AntesInventario { get; set; }
        public double SUC_DifImporte2doConteo { get; set; }
        public double SUC_Cto_Falt_DespuesInventario { get; set; }
        public double CtoFaltante_Entre_VtaPeriodo { get; set; }
        public double CtoFaltEntreCtoInventarioGral { get; set; }
        public double SUC_Pzas_Vendidas { get; set; }
        public double SUC_Pzas_MermadasPrevioInventarioGral { get; set; }
        public double SUC_Pzas_MermadasInventarioFisico { get; set; }
        public double SUC_MermasTotalesPeriodo { get; set; }
        public double SUC_MermasPeriodoEntreVtaPeriodo { get; set; }
        public double SUC_MermasRegRotativo_VS_MermaInventarioGral { get; set; }
    }
}
