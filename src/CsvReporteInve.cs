using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    /// <summary>
    /// Writes inventory records, stamping every row with the same building date in the first
    /// column.
    /// </summary>
    public class CsvReporteInve
    {
        /// <summary>
        /// dateBuilding is written with DateTime's default culture-dependent format, which may
        /// contain spaces but, in common cultures, no commas.
        /// </summary>
        public void build(List<Model.Entities.Inve> inves, DateTime dateBuilding, String csvNameWithExt)
        {
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                // Header cells are separated by ", ", so each column name after the first starts
                // with a space.
                csvStream.Write("Fecha, ");

                csvStream.Write("CVE_ART, ");
                csvStream.Write("DESCR, ");
                csvStream.Write("LIN_PROD, ");
                csvStream.Write("CON_SERIE, ");
                csvStream.Write("UNI_MED, ");

                csvStream.Write("UNI_EMP, ");
                csvStream.Write("CTRL_ALM, ");
                csvStream.Write("TIEM_SURT, ");
                csvStream.Write("STOCK_MIN, ");
                csvStream.Write("STOCK_MAX, ");

                csvStream.Write("TIP_COSTEO, ");
                csvStream.Write("NUM_MON, ");
                csvStream.Write("FCH_ULTCOM, ");
                csvStream.Write("COMP_X_REC, ");
                csvStream.Write("FCH_ULTVTA, ");

                csvStream.Write("PEND_SURT, ");
                csvStream.Write("EXIST, ");
                csvStream.Write("COSTO_PROM, ");
                csvStream.Write("ULT_COSTO, ");

                csvStream.Write("CVE_OBS, ");
                csvStream.Write("TIPO_ELE, ");

                csvStream.Write("UNI_ALT, ");
                csvStream.Write("FAC_CONV, ");
                csvStream.Write("APART, ");
                csvStream.Write("CON_LOTE, ");
                csvStream.Write("CON_PEDIMENTO, ");

                csvStream.Write("PESO, ");
                csvStream.Write("VOLUMEN, ");
                csvStream.Write("CVE_ESQIMPU, ");
                csvStream.Write("CVE_BITA, ");
                csvStream.Write("VTAS_ANL_C, ");

                csvStream.Write("VTAS_ANL_M, ");
                csvStream.Write("COMP_ANL_C, ");
                csvStream.Write("COMP_ANL_M, ");
                csvStream.Write("PREFIJO, ");
                csvStream.Write("TALLA, ");

                csvStream.Write("COLOR, ");
                csvStream.Write("CUENT_CONT, ");
                csvStream.Write("CVE_IMAGEN, ");
                csvStream.Write("BLK_CST_EXT, ");
                csvStream.Write("STATUS, ");

                csvStream.Write("MAN_IEPS, ");
                csvStream.Write("APL_MAN_IMP, ");
                csvStream.Write("CUOTA_IEPS, ");
                csvStream.Write("APL_MAN_IEPS, ");

                csvStream.Write("UUID, ");
                csvStream.Write("VERSION_SINC, ");
                csvStream.Write("VERSION_SINC_FECHA_IMG, ");

                csvStream.Write("CVE_PRODSERV, ");
                // The 50th and last header column has no trailing separator.
                csvStream.Write("CVE_UNIDAD");

                csvStream.Write(newline);

                foreach (Inve minve in inves)
                {
                    // The date is followed by a bare comma while every later field uses ", ".
                    csvStream.Write(dateBuilding + ",");

                    csvStream.Write(minve.CVE_ART + ", ");
                    // Only DESCR has commas removed (deleted, not replaced by spaces); a comma in
                    // any other field adds a column.
                    csvStream.Write(minve.DESCR.Replace(",", "") + ", ");
                    csvStream.Write(minve.LIN_PROD + ", ");
                    csvStream.Write(minve.CON_SERIE + ", ");
                    csvStream.Write(minve.UNI_MED + ", ");

                    csvStream.Write(minve.UNI_EMP + ", ");
                    csvStream.Write(minve.CTRL_ALM + ", ");
                    csvStream.Write(minve.TIEM_SURT + ", ");
                    csvStream.Write(minve.STOCK_MIN + ", ");
                    csvStream.Write(minve.STOCK_MAX + ", ");

                    csvStream.Write(minve.TIP_COSTEO + ", ");
                    csvStream.Write(minve.NUM_MON + ", ");
                    // Dates and decimals use the current culture's format, so a comma decimal
                    // separator would break the column count.
                    csvStream.Write(minve.FCH_ULTCOM + ", ");
                    csvStream.Write(minve.COMP_X_REC + ", ");
                    csvStream.Write(minve.FCH_ULTVTA + ", ");

                    csvStream.Write(minve.PEND_SURT + ", ");
                    csvStream.Write(minve.EXIST + ", ");
                    csvStream.Write(minve.COSTO_PROM + ", ");
                    csvStream.Write(minve.ULT_COSTO + ", ");

                    csvStream.Write(minve.CVE_OBS + ", ");
                    csvStream.Write(minve.TIPO_ELE + ", ");

                    csvStream.Write(minve.UNI_ALT + ", ");
                    csvStream.Write(minve.FAC_CONV + ", ");
                    csvStream.Write(minve.APART + ", ");
                    csvStream.Write(minve.CON_LOTE + ", ");
                    csvStream.Write(minve.CON_PEDIMENTO + ", ");

                    csvStream.Write(minve.PESO + ", ");
                    csvStream.Write(minve.VOLUMEN + ", ");
                    csvStream.Write(minve.CVE_ESQIMPU + ", ");
                    csvStream.Write(minve.CVE_BITA + ", ");
                    csvStream.Write(minve.VTAS_ANL_C + ", ");

                    csvStream.Write(minve.VTAS_ANL_M + ", ");
                    csvStream.Write(minve.COMP_ANL_C + ", ");
                    csvStream.Write(minve.COMP_ANL_M + ", ");
                    csvStream.Write(minve.PREFIJO + ", ");
                    csvStream.Write(minve.TALLA + ", ");

                    csvStream.Write(minve.COLOR + ", ");
                    csvStream.Write(minve.CUENT_CONT + ", ");
                    csvStream.Write(minve.CVE_IMAGEN + ", ");
                    csvStream.Write(minve.BLK_CST_EXT + ", ");
                    csvStream.Write(minve.STATUS + ", ");

                    csvStream.Write(minve.MAN_IEPS + ", ");
                    csvStream.Write(minve.APL_MAN_IMP + ", ");
                    csvStream.Write(minve.CUOTA_IEPS + ", ");
                    csvStream.Write(minve.APL_MAN_IEPS + ", ");

                    csvStream.Write(minve.UUID + ", ");
                    csvStream.Write(minve.VERSION_SINC + ", ");
                    csvStream.Write(minve.VERSION_SINC_FECHA_IMG + ", ");

                    csvStream.Write(minve.CVE_PRODSERV + ", ");
                    // CVE_UNIDAD ends the row without a separator, keeping 50 fields to match the
                    // header.
                    csvStream.Write(minve.CVE_UNIDAD);

                    csvStream.Write(newline);
                }
            }
        }
    }
}
