/*
 * Mirrors an SAE purchase header as settable properties that keep the column names, plus a list of
 * CompraPartida lines, and holds no logic. Most amounts are double, keys and flags are strings,
 * and only the cancellation date is nullable.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>An SAE purchase document header (table COMPC) with its lines.</summary>
    public class Compra
    {
        public string TIP_DOC { get; set; }
        public string CVE_DOC { get; set; }
        public string CVE_CLPV { get; set; }
        public string STATUS { get; set; }
        public string SU_REFER { get; set; }
        public DateTime FECHA_DOC { get; set; }
        public DateTime FECHA_REC { get; set; }
        public DateTime FECHA_PAG { get; set; }
        /// <summary>
        /// Nullable, so a document without a cancellation date can hold null here instead of a
        /// default DateTime.
        /// </summary>
        public DateTime? FECHA_CANCELA { get; set; }
        /// <summary>
        /// Header amounts are double, unlike the decimal totals of the Alta documents, so moving
        /// values between them needs a conversion.
        /// </summary>
        public double CAN_TOT { get; set; }
        public double IMP_TOT1 { get; set; }
        public double IMP_TOT2 { get; set; }
        public double IMP_TOT3 { get; set; }
        public double IMP_TOT4 { get; set; }
        public double DES_TOT { get; set; }
        public double DES_FIN { get; set; }
        public double TOT_IND { get; set; }
        public string OBS_COND { get; set; }
        public int CVE_OBS { get; set; }
        public int NUM_ALMA { get; set; }
        public string ACT_CXP { get; set; }
        public string ACT_COI { get; set; }
        public string ENLAZADO { get; set; }
        public string TIP_DOC_E { get; set; }
        public double NUM_MONED { get; set; }
        public double TIPCAMB { get; set; }
        public double NUM_PAGOS { get; set; }
        public DateTime FECHAELAB { get; set; }
        public string SERIE { get; set; }
        /// <summary>
        /// FOLIO is an int number held apart from the string keys CVE_DOC and SERIE.
        /// </summary>
        public int FOLIO { get; set; }
        public int CTLPOL { get; set; }
        public string ESCFD { get; set; }
        public string CONTADO { get; set; }
        public string BLOQ { get; set; }
        public double DES_FIN_PORC { get; set; }
        public double DES_TOT_PORC { get; set; }
        public double IMPORTE { get; set; }
        public string TIP_DOC_ANT { get; set; }
        public string DOC_ANT { get; set; }
        public string TIP_DOC_SIG { get; set; }
        public string DOC_SIG { get; set; }
        public string FORMAENVIO { get; set; }
        /// <summary>
        /// Starts as an empty list so lines can be added straight away.
        /// </summary>
        public List<CompraPartida> Partidas { get; set; } = new List<CompraPartida>();
    }
}
