/*
 * Writes a list of Compra objects to a comma-separated file: one header line of column names, then
 * one row per Compra with its fields in the same order as the header. Text fields have each comma
 * turned into a space so that a value cannot split into two columns. All other fields are written
 * in their default string form. The file at the given path is created or overwritten, and it is
 * closed when build returns or throws.
 */
using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    public class CsvReporteCompras
    {
        /// <summary>
        /// Writes the header first, then one row per element of compras in list order. An empty
        /// list leaves a file holding only the header line. A null list throws when the loop
        /// starts, after the header has already been written.
        /// </summary>
        public void build(List<Model.Entities.Compra> compras, String csvNameWithExt)
        {
            // Line endings follow the running platform, so the same data gets "\r\n" on Windows
            // and "\n" elsewhere.
            var newline = System.Environment.NewLine;
            // Disposing the writer at the end of the using block flushes buffered text, so if an
            // exception cuts a row short, the rows before it still reach the disk.
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                //Header
                csvStream.Write("TIP_DOC,");
                csvStream.Write("CVE_DOC,");
                csvStream.Write("CVE_CLPV,");
                csvStream.Write("STATUS,");
                csvStream.Write("SU_REFER,");
                csvStream.Write("FECHA_DOC,");
                csvStream.Write("FECHA_REC,");
                csvStream.Write("FECHA_PAG,");
                csvStream.Write("FECHA_CANCELA,");
                csvStream.Write("CAN_TOT,");
                csvStream.Write("IMP_TOT1,");
                csvStream.Write("IMP_TOT2,");
                csvStream.Write("IMP_TOT3,");
                csvStream.Write("IMP_TOT4,");
                csvStream.Write("DES_TOT,");
                csvStream.Write("DES_FIN,");
                csvStream.Write("TOT_IND,");
                csvStream.Write("OBS_COND,");
                csvStream.Write("CVE_OBS,");
                csvStream.Write("NUM_ALMA,");
                csvStream.Write("ACT_CXP,");
                csvStream.Write("ACT_COI,");
                csvStream.Write("ENLAZADO,");
                csvStream.Write("TIP_DOC_E,");
                csvStream.Write("NUM_MONED,");
                csvStream.Write("TIPCAMB,");
                csvStream.Write("NUM_PAGOS,");
                csvStream.Write("FECHAELAB,");
                csvStream.Write("SERIE,");
                csvStream.Write("FOLIO,");
                csvStream.Write("CTLPOL,");
                csvStream.Write("ESCFD,");
                csvStream.Write("CONTADO,");
                csvStream.Write("BLOQ,");
                csvStream.Write("DES_FIN_PORC,");
                csvStream.Write("DES_TOT_PORC,");
                csvStream.Write("IMPORTE,");
                csvStream.Write("TIP_DOC_ANT,");
                csvStream.Write("DOC_ANT,");
                csvStream.Write("TIP_DOC_SIG,");
                csvStream.Write("DOC_SIG,");
                // The last column name has no trailing comma, so the header has as many names as
                // each row has fields. A new column must be added here and at the matching
                // position in the row loop.
                csvStream.Write("FORMAENVIO");                
                csvStream.Write(newline);

                foreach (Compra compra in compras)
                {
                    // Replace(',', ' ') keeps a comma inside a text value from adding a column;
                    // for example, a STATUS of "A,B" is written as "A B". Calling Replace on a
                    // null value throws and leaves the file cut off mid-row.
                    csvStream.Write(compra.TIP_DOC.Replace(',', ' ') + ",");
                    csvStream.Write(compra.CVE_DOC.Replace(',', ' ') + ",");
                    csvStream.Write(compra.CVE_CLPV.Replace(',', ' ') + ",");
                    csvStream.Write(compra.STATUS.Replace(',', ' ') + ",");
                    csvStream.Write(compra.SU_REFER.Replace(',', ' ') + ",");
                    // Fields without Replace go through string concatenation, which uses their
                    // ToString and turns a null into an empty field.
                    csvStream.Write(compra.FECHA_DOC + ",");
                    csvStream.Write(compra.FECHA_REC + ",");
                    csvStream.Write(compra.FECHA_PAG + ",");
                    csvStream.Write(compra.FECHA_CANCELA + ",");
                    csvStream.Write(compra.CAN_TOT + ",");
                    csvStream.Write(compra.IMP_TOT1 + ",");
                    csvStream.Write(compra.IMP_TOT2 + ",");
                    csvStream.Write(compra.IMP_TOT3 + ",");
                    csvStream.Write(compra.IMP_TOT4 + ",");
                    csvStream.Write(compra.DES_TOT + ",");
                    csvStream.Write(compra.DES_FIN + ",");
                    csvStream.Write(compra.TOT_IND + ",");
                    csvStream.Write(compra.OBS_COND.Replace(',', ' ') + ",");
                    csvStream.Write(compra.CVE_OBS + ",");
                    csvStream.Write(compra.NUM_ALMA + ",");

                    csvStream.Write(compra.ACT_CXP.Replace(',', ' ') + ",");
                    csvStream.Write(compra.ACT_COI.Replace(',', ' ') + ",");
                    csvStream.Write(compra.ENLAZADO.Replace(',', ' ') + ",");
                    csvStream.Write(compra.TIP_DOC_E.Replace(',', ' ') + ",");

                    csvStream.Write(compra.NUM_MONED + ",");

                    csvStream.Write(compra.TIPCAMB + ",");
                    csvStream.Write(compra.NUM_PAGOS + ",");
                    csvStream.Write(compra.FECHAELAB + ",");
                    csvStream.Write(compra.SERIE.Replace(',', ' ') + ",");
                    csvStream.Write(compra.FOLIO + "," );
                    csvStream.Write(compra.CTLPOL + ",");
                    csvStream.Write(compra.ESCFD.Replace(',', ' ') + ",");
                    csvStream.Write(compra.CONTADO.Replace(',', ' ') + ",");
                    csvStream.Write(compra.BLOQ.Replace(',', ' ') + ",");
                    
                    csvStream.Write(compra.DES_FIN_PORC + ",");
                    csvStream.Write(compra.DES_TOT_PORC + ",");
                    csvStream.Write(compra.IMPORTE + ",");

                    csvStream.Write(compra.TIP_DOC_ANT.Replace(',', ' ') + ",");
                    csvStream.Write(compra.DOC_ANT.Replace(',',' ') + ",");
                    csvStream.Write(compra.TIP_DOC_SIG.Replace(',', ' ') + ",");
                    csvStream.Write(compra.DOC_SIG.Replace(',', ' ') + ",");
                    // FORMAENVIO ends the row without a comma, matching the header's last column.
                    csvStream.Write(compra.FORMAENVIO.Replace(',', ' '));
                    csvStream.Write(newline);
                }
            }
        }
    }
}
