/*
 * Mirrors one SAE purchase line as settable properties named like table columns, with no logic.
 * Quantities, prices, costs and the numbered IMPU and TOTIMP figures are double, counters and keys
 * int, flags and units strings.
 */
namespace Model.Entities
{
    /// <summary>A line of an SAE purchase document (table PAR_COMPC).</summary>
    public class CompraPartida
    {
        /// <summary>
        /// Shares name and type with Compra.CVE_DOC; nothing here links the line to a Compra object
        /// beyond that string.
        /// </summary>
        public string CVE_DOC { get; set; }
        public int NUM_PAR { get; set; }
        public string CVE_ART { get; set; }
        public double CANT { get; set; }
        public double PXR { get; set; }
        public double PREC { get; set; }
        public double COST { get; set; }
        /// <summary>
        /// IMPU1 to IMPU4, IMP1APLA to IMP4APLA and TOTIMP1 to TOTIMP4 are four numbered sets of
        /// separate properties; no member here derives one from another.
        /// </summary>
        public double IMPU1 { get; set; }
        public double IMPU2 { get; set; }
        public double IMPU3 { get; set; }
        public double IMPU4 { get; set; }
        public int IMP1APLA { get; set; }
        public int IMP2APLA { get; set; }
        public int IMP3APLA { get; set; }
        public int IMP4APLA { get; set; }
        public double TOTIMP1 { get; set; }
        public double TOTIMP2 { get; set; }
        public double TOTIMP3 { get; set; }
        public double TOTIMP4 { get; set; }
        public double DESCU { get; set; }
        public string ACT_INV { get; set; }
        public double TIP_CAM { get; set; }
        public string UNI_VENTA { get; set; }
        public string TIPO_ELEM { get; set; }
        public string TIPO_PROD { get; set; }
        public int CVE_OBS { get; set; }
        public int REG_SERIE { get; set; }
        public int E_LTPD { get; set; }
        public double FACTCONV { get; set; }
        public double COST_DEV { get; set; }
        public int NUM_ALM { get; set; }
        public string MINDIRECTO { get; set; }
        public int NUM_MOV { get; set; }
        /// <summary>
        /// TOT_PARTIDA is stored, not computed from CANT, PREC or DESCU.
        /// </summary>
        public double TOT_PARTIDA { get; set; }
        public string MAN_IEPS { get; set; }
        public int APL_MAN_IMP { get; set; }
        public double CUOTA_IEPS { get; set; }
        public string APL_MAN_IEPS { get; set; }
        public double MTO_PORC { get; set; }
        public double MTO_CUOTA { get; set; }
        public int CVE_ESQ { get; set; }
        public string DESCR_ART { get; set; }
    }
}
