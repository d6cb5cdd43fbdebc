/*
 * Writes a list of Inve objects to a comma-separated file and stamps every row with the same
 * dateBuilding value in a leading Fecha column. After a header line, each Inve becomes one row
 * whose fields follow the header's order, written in their default string form. Only DESCR is
 * cleared of commas. The header and most values use a comma followed by a space as the separator.
 */
using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    public class CsvReporteInve
    {
        /// <summary>
        /// dateBuilding is supplied by the caller and not read from the Inve objects, so all rows
        /// of one file share it. The file at csvNameWithExt is created or overwritten, and an empty
        /// list leaves only the header.
        /// </summary>
        public void build(List<Model.Entities.Inve> inves, DateTime dateBuilding, String csvNameWithExt)
        {
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                // Header names are separated by ", ", so every name after Fecha is stored with a
                // leading space, for example " CVE_ART". A reader that matches columns by exact
                // name sees those spaces.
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
                // CVE_UNIDAD closes the header with no separator, matching the last value of each
                // row. A new column must be inserted at the same position here and in the loop.
                csvStream.Write("CVE_UNIDAD");

                csvStream.Write(newline);

                foreach (Inve inve in inves)
                {
                    // Concatenating a DateTime calls its ToString(), which follows the current
                    // culture and includes the time of day. The separator after it is a bare
                    // comma, unlike the ", " used for the rest of the row.
                    csvStream.Write(dateBuilding + ",");

                    // From here on each value is followed by ", ", which gives the next value a
                    // leading space, the same spacing as the header.
                    csvStream.Write(inve.CVE_ART + ", ");
                    // DESCR has its commas deleted rather than turned into spaces, so "A,B"
                    // becomes "AB". A null DESCR makes Replace throw and stops the file mid-row.
                    csvStream.Write(inve.DESCR.Replace(",", "") + ", ");
                    // Values other than DESCR are written unchanged, so a comma inside one of them
                    // adds a column to that row.
                    csvStream.Write(inve.LIN_PROD + ", ");
                    csvStream.Write(inve.CON_SERIE + ", ");
                    csvStream.Write(inve.UNI_MED + ", ");

                    csvStream.Write(inve.UNI_EMP + ", ");
                    csvStream.Write(inve.CTRL_ALM + ", ");
                    csvStream.Write(inve.TIEM_SURT + ", ");
                    csvStream.Write(inve.STOCK_MIN + ", ");
                    csvStream.Write(inve.STOCK_MAX + ", ");

                    csvStream.Write(inve.TIP_COSTEO + ", ");
                    csvStream.Write(inve.NUM_MON + ", ");
                    csvStream.Write(inve.FCH_ULTCOM + ", ");
                    csvStream.Write(inve.COMP_X_REC + ", ");
                    csvStream.Write(inve.FCH_ULTVTA + ", ");

                    csvStream.Write(inve.PEND_SURT + ", ");
                    csvStream.Write(inve.EXIST + ", ");
                    csvStream.Write(inve.COSTO_PROM + ", ");
                    csvStream.Write(inve.ULT_COSTO + ", ");

                    csvStream.Write(inve.CVE_OBS + ", ");
                    csvStream.Write(inve.TIPO_ELE + ", ");

                    csvStream.Write(inve.UNI_ALT + ", ");
                    csvStream.Write(inve.FAC_CONV + ", ");
                    csvStream.Write(inve.APART + ", ");
                    csvStream.Write(inve.CON_LOTE + ", ");
                    csvStream.Write(inve.CON_PEDIMENTO + ", ");

                    csvStream.Write(inve.PESO + ", ");
                    csvStream.Write(inve.VOLUMEN + ", ");
                    csvStream.Write(inve.CVE_ESQIMPU + ", ");
                    csvStream.Write(inve.CVE_BITA + ", ");
                    csvStream.Write(inve.VTAS_ANL_C + ", ");

                    csvStream.Write(inve.VTAS_ANL_M + ", ");
                    csvStream.Write(inve.COMP_ANL_C + ", ");
                    csvStream.Write(inve.COMP_ANL_M + ", ");
                    csvStream.Write(inve.PREFIJO + ", ");
                    csvStream.Write(inve.TALLA + ", ");

                    csvStream.Write(inve.COLOR + ", ");
                    csvStream.Write(inve.CUENT_CONT + ", ");
                    csvStream.Write(inve.CVE_IMAGEN + ", ");
                    csvStream.Write(inve.BLK_CST_EXT + ", ");
                    csvStream.Write(inve.STATUS + ", ");

                    csvStream.Write(inve.MAN_IEPS + ", ");
                    csvStream.Write(inve.APL_MAN_IMP + ", ");
                    csvStream.Write(inve.CUOTA_IEPS + ", ");
                    csvStream.Write(inve.APL_MAN_IEPS + ", ");

                    csvStream.Write(inve.UUID + ", ");
                    csvStream.Write(inve.VERSION_SINC + ", ");
                    csvStream.Write(inve.VERSION_SINC_FECHA_IMG + ", ");

                    csvStream.Write(inve.CVE_PRODSERV + ", ");
                    // CVE_UNIDAD is written with no separator. A null value writes nothing and
                    // leaves an empty last field.
                    csvStream.Write(inve.CVE_UNIDAD);

                    csvStream.Write(newline);
                }
            }
        }
    }
}
