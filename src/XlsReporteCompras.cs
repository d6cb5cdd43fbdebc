/*
 * Writes a list of purchases into a flat sheet of 42 columns, A through AP. build calls header,
 * which writes only the column titles in row 5 and sets the row cursor to 6. It then calls body,
 * which writes each purchase on its own row, and finally saves under the given name. Rows 1–4 are
 * left empty. Exceptions from any step are printed to the console and make build return false
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using Model.Entities;

namespace Report
{
    public class XlsReporteCompras
    {
        /// <summary>
        /// Writer shared by header, body and the save in build.
        /// </summary>
        XLSWriter xlsWriter;
        /// <summary>
        /// Next row for body to write; header sets it to 6.
        /// </summary>
        int row;
        public XlsReporteCompras()
        {
            xlsWriter = new XLSWriter(false);
            row = 1;
        }

        /// <summary>
        /// Returns true only after the save succeeds. A null list makes body's foreach throw, which
        /// lands in the catch and returns false.
        /// </summary>
        public bool build(List<Compra> compras, string name)
        {
            bool resp = false;

            try
            {
                this.header();
                this.body(compras);

                xlsWriter.saveAndClose(name);
                resp = true;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error al generar xls: {0}", ex);
            }


            return resp;

        }

        private void header()
        {
            // Titles follow the purchase fields, one per column, and body writes the same fields
            // under the same column letters. Adding a field therefore means changing both lists
            // together. Only the CVE_DOC title goes through writeNumberAsTextInCell.
            xlsWriter.writeTextInCell("A5", "TIP_DOC");
            xlsWriter.writeNumberAsTextInCell("B5", "CVE_DOC");
            xlsWriter.writeTextInCell("C5", "CVE_CLPV");
            xlsWriter.writeTextInCell("D5", "STATUS");
            xlsWriter.writeTextInCell("E5", "SU_REFER");
            xlsWriter.writeTextInCell("F5", "FECHA_DOC");
            xlsWriter.writeTextInCell("G5", "FECHA_REC");
            xlsWriter.writeTextInCell("H5", "FECHA_PAG");
            xlsWriter.writeTextInCell("I5", "FECHA_CANCELA");
            xlsWriter.writeTextInCell("J5", "CAN_TOT");
            xlsWriter.writeTextInCell("K5", "IMP_TOT1");
            xlsWriter.writeTextInCell("L5", "IMP_TOT2");
            xlsWriter.writeTextInCell("M5", "IMP_TOT3");
            xlsWriter.writeTextInCell("N5", "IMP_TOT4");
            xlsWriter.writeTextInCell("O5", "DES_TOT");
            xlsWriter.writeTextInCell("P5", "DES_FIN");
            xlsWriter.writeTextInCell("Q5", "TOT_IND");
            xlsWriter.writeTextInCell("R5", "OBS_COND");
            xlsWriter.writeTextInCell("S5", "CVE_OBS");
            xlsWriter.writeTextInCell("T5", "NUM_ALMA");
            xlsWriter.writeTextInCell("U5", "ACT_CXP");
            xlsWriter.writeTextInCell("V5", "ACT_COI");
            xlsWriter.writeTextInCell("W5", "ENLAZADO");
            xlsWriter.writeTextInCell("X5", "TIP_DOC_E");
            xlsWriter.writeTextInCell("Y5", "NUM_MONED");
            xlsWriter.writeTextInCell("Z5", "TIPCAMB");
            xlsWriter.writeTextInCell("AA5", "NUM_PAGOS");
            xlsWriter.writeTextInCell("AB5", "FECHAELAB");
            xlsWriter.writeTextInCell("AC5", "SERIE");
            xlsWriter.writeTextInCell("AD5", "FOLIO");
            xlsWriter.writeTextInCell("AE5", "CTLPOL");
            xlsWriter.writeTextInCell("AF5", "ESCFD");
            xlsWriter.writeTextInCell("AG5", "CONTADO");
            xlsWriter.writeTextInCell("AH5", "BLOQ");
            xlsWriter.writeTextInCell("AI5", "DES_FIN_PORC");
            xlsWriter.writeTextInCell("AJ5", "DES_TOT_PORC");
            xlsWriter.writeTextInCell("AK5", "IMPORTE");
            xlsWriter.writeTextInCell("AL5", "TIP_DOC_ANT");
            xlsWriter.writeTextInCell("AM5", "DOC_ANT");
            xlsWriter.writeTextInCell("AN5", "TIP_DOC_SIG");
            xlsWriter.writeTextInCell("AO5", "DOC_SIG");
            xlsWriter.writeTextInCell("AP5", "FORMAENVIO");


            // First data row, one below the titles.
            row = 6;
        }

        private void body(List<Compra> compras)
        {
            // Unlike the batched writeInRange of the other reports, each cell here is a separate
            // writeTextInCell call addressed by column letter plus the current row. Ten purchases
            // therefore mean 420 calls covering rows 6–15.
            foreach (var compra in compras)
            {
                xlsWriter.writeTextInCell("A" + row, compra.TIP_DOC);
                xlsWriter.writeTextInCell("B" + row, compra.CVE_DOC);
                xlsWriter.writeTextInCell("C" + row, compra.CVE_CLPV);
                xlsWriter.writeTextInCell("D" + row, compra.STATUS);
                xlsWriter.writeTextInCell("E" + row, compra.SU_REFER);
                xlsWriter.writeTextInCell("F" + row, compra.FECHA_DOC.ToString());
                xlsWriter.writeTextInCell("G" + row, compra.FECHA_REC.ToString());
                xlsWriter.writeTextInCell("H" + row, compra.FECHA_PAG.ToString());
                xlsWriter.writeTextInCell("I" + row, compra.FECHA_CANCELA.ToString());
                // Numeric columns all use N2 regardless of meaning. A whole-number FOLIO of 1234
                // shows as 1,234.00 under a culture with comma grouping, and currency numbers,
                // warehouse numbers and payment counts also get two decimals.
                xlsWriter.writeTextInCell("J" + row, compra.CAN_TOT.ToString("N2"));
                xlsWriter.writeTextInCell("K" + row, compra.IMP_TOT1.ToString("N2"));
                xlsWriter.writeTextInCell("L" + row, compra.IMP_TOT2.ToString("N2"));
                xlsWriter.writeTextInCell("M" + row, compra.IMP_TOT3.ToString("N2"));
                xlsWriter.writeTextInCell("N" + row, compra.IMP_TOT4.ToString("N2"));
                xlsWriter.writeTextInCell("O" + row, compra.DES_TOT.ToString("N2"));
                xlsWriter.writeTextInCell("P" + row, compra.DES_FIN.ToString("N2"));
                xlsWriter.writeTextInCell("Q" + row, compra.TOT_IND.ToString("N2"));
                xlsWriter.writeTextInCell("R" + row, compra.OBS_COND);
                xlsWriter.writeTextInCell("S" + row, compra.CVE_OBS.ToString("N2"));
                xlsWriter.writeTextInCell("T" + row, compra.NUM_ALMA.ToString("N2"));
                xlsWriter.writeTextInCell("U" + row, compra.ACT_CXP);
                xlsWriter.writeTextInCell("V" + row, compra.ACT_COI);
                xlsWriter.writeTextInCell("W" + row, compra.ENLAZADO);
                xlsWriter.writeTextInCell("X" + row, compra.TIP_DOC_E);
                xlsWriter.writeTextInCell("Y" + row, compra.NUM_MONED.ToString("N2"));
                xlsWriter.writeTextInCell("Z" + row, compra.TIPCAMB.ToString("N2"));
                xlsWriter.writeTextInCell("AA" + row, compra.NUM_PAGOS.ToString("N2"));
                xlsWriter.writeTextInCell("AB" + row, compra.FECHAELAB.ToShortDateString());
                xlsWriter.writeTextInCell("AC" + row, compra.SERIE);
                xlsWriter.writeTextInCell("AD" + row, compra.FOLIO.ToString("N2"));
                xlsWriter.writeTextInCell("AE" + row, compra.CTLPOL.ToString("N2"));
                xlsWriter.writeTextInCell("AF" + row, compra.ESCFD);
                xlsWriter.writeTextInCell("AG" + row, compra.CONTADO);
                xlsWriter.writeTextInCell("AH" + row, compra.BLOQ);
                xlsWriter.writeTextInCell("AI" + row, compra.DES_FIN_PORC.ToString("N2"));
                xlsWriter.writeTextInCell("AJ" + row, compra.DES_TOT_PORC.ToString("N2"));
                xlsWriter.writeTextInCell("AK" + row, compra.IMPORTE.ToString("N2"));
                xlsWriter.writeTextInCell("AL" + row, compra.TIP_DOC_ANT);
                xlsWriter.writeTextInCell("AM" + row, compra.DOC_ANT);
                xlsWriter.writeTextInCell("AN" + row, compra.TIP_DOC_SIG);
                xlsWriter.writeTextInCell("AO" + row, compra.DOC_SIG);
                xlsWriter.writeTextInCell("AP" + row, compra.FORMAENVIO);

                // Moves to the next row; after the loop, row sits one past the last purchase
                // written.
                row++;
            }

        }
    }
}
