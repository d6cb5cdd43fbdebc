/*
 * Holds one product's descriptive fields and last cost next to three RegistroRVUSucursal blocks.
 * The three blocks are SucCM, SucCB and SucFM.
 */
namespace Model.Entities
{
    /// <summary>A product's RVU figures for the three branches side by side.</summary>
    public class RegistroRVUConsolidado
    {
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public string DD { get; set; }
        public string Linea { get; set; }
        public string Lin { get; set; }
        public string Familia { get; set; }
        public string Proveedor { get; set; }
        public double CostoUltimo { get; set; }
        /// <summary>
        /// Each block starts as a new, all-zero instance, so a row with no figures for a branch
        /// reads as zeros, not null, until a caller replaces the block.
        /// </summary>
        public RegistroRVUSucursal SucCM { get; set; } = new RegistroRVUSucursal();
        public RegistroRVUSucursal SucCB { get; set; } = new RegistroRVUSucursal();
        public RegistroRVUSucursal SucFM { get; set; } = new RegistroRVUSucursal();
    }
}
