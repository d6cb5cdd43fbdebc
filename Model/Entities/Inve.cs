/*
 * Mirrors an SAE inventory product as settable properties named like table columns, with no logic.
 * Quantities, costs and stock limits are double, codes and flags strings, and all four DateTime
 * properties are nullable.
 */
using System;

namespace Model.Entities
{
    /// <summary>A product of the SAE inventory (table INVE).</summary>
    public class Inve
    {
        public string CVE_ART { get; set; }
        public string DESCR { get; set; }
        public string LIN_PROD { get; set; }
        public string CON_SERIE { get; set; }
        public string UNI_MED { get; set; }
        /// <summary>
        /// UNI_EMP is double here, while order and transfer lines keep their pack unit as float or
        /// decimal, so copying it needs a conversion.
        /// </summary>
        public double UNI_EMP { get; set; }
        public string CTRL_ALM { get; set; }
        public int TIEM_SURT { get; set; }
        public double STOCK_MIN { get; set; }
        public double STOCK_MAX { get; set; }
        public string TIP_COSTEO { get; set; }
        public int NUM_MON { get; set; }
        /// <summary>
        /// Nullable, so a product with no value here holds null rather than a default DateTime;
        /// readers must check HasValue.
        /// </summary>
        public DateTime? FCH_ULTCOM { get; set; }
        public double COMP_X_REC { get; set; }
        public DateTime? FCH_ULTVTA { get; set; }
        public double PEND_SURT { get; set; }
        /// <summary>
        /// EXIST, COSTO_PROM and ULT_COSTO are plain stored values; nothing here derives them from
        /// each other.
        /// </summary>
        public double EXIST { get; set; }
        public double COSTO_PROM { get; set; }
        public double ULT_COSTO { get; set; }
        public int CVE_OBS { get; set; }
        public string TIPO_ELE { get; set; }
        public string UNI_ALT { get; set; }
        public double FAC_CONV { get; set; }
        public double APART { get; set; }
        public string CON_LOTE { get; set; }
        public string CON_PEDIMENTO { get; set; }
        public double PESO { get; set; }
        public double VOLUMEN { get; set; }
        public int CVE_ESQIMPU { get; set; }
        public int CVE_BITA { get; set; }
        public double VTAS_ANL_C { get; set; }
        public double VTAS_ANL_M { get; set; }
        public double COMP_ANL_C { get; set; }
        public double COMP_ANL_M { get; set; }
        public string PREFIJO { get; set; }
        public string TALLA { get; set; }
        public string COLOR { get; set; }
        public string CUENT_CONT { get; set; }
        public string CVE_IMAGEN { get; set; }
        public string BLK_CST_EXT { get; set; }
        public string STATUS { get; set; }
        public string MAN_IEPS { get; set; }
        public int APL_MAN_IMP { get; set; }
        public double CUOTA_IEPS { get; set; }
        public string APL_MAN_IEPS { get; set; }
        public string UUID { get; set; }
        public DateTime? VERSION_SINC { get; set; }
        public DateTime? VERSION_SINC_FECHA_IMG { get; set; }
        public string CVE_PRODSERV { get; set; }
        /// <summary>
        /// CVE_PRODSERV and CVE_UNIDAD are free strings; no format is checked in this class.
        /// </summary>
        public string CVE_UNIDAD { get; set; }
    }
}
