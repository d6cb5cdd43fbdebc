/*
 * Produces the multi-warehouse spreadsheet for one date and branch. build writes the title block
 * and headings, then one row per record from row 6, saves the workbook to path and closes Excel.
 * header has to run first because it sets row to 6. Errors are logged and reported through a false
 * return value.
 */
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Report
{
    public class XlsReporteMultialmacen
    {
        private XLSWriter xlsWriter;
        private int row;
        public XlsReporteMultialmacen()
        {
            xlsWriter = new XLSWriter();
            row = 1;
        }

        /// <summary>
        /// date is shown in A2 as the report date. A new instance is needed for each report, since
        /// saving closes Excel.
        /// </summary>
        public bool build(List<RegistroReporteMultialmacen> registros, DateTime date, string path, string sucursal)
        {
            bool r = false;
            try
            {
                this.header(sucursal, date);
                this.body(registros);

                xlsWriter.saveAndClose(path);
                r = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error al generar xls: {0}", e);
            }
            return r;
        }

        private void header(string sucursal, DateTime from)
        {
            // Title rows use the layout A–E, F–O and P–T. Row 3 spans A–T and is underlined in
            // black as a separator above the table.
            xlsWriter.mergeCells("A1", "E1");
            xlsWriter.mergeCells("F1", "O1");
            xlsWriter.mergeCells("P1", "T1");

            xlsWriter.mergeCells("A2", "E2");
            xlsWriter.mergeCells("F2", "O2");
            xlsWriter.mergeCells("P2", "T2");

            xlsWriter.mergeCells("A3", "T3");

            xlsWriter.boldTextCell("A1", "T3");

            xlsWriter.centerHorizontalRange("A1", "T1");
            xlsWriter.centerHorizontalRange("A2", "T2");

            xlsWriter.writeTextInCell("A1", "Sylania S.A. de C.V.", "");
            xlsWriter.writeTextInCell("A2", String.Format("Fecha: {0}", from.ToShortDateString()), "");
            xlsWriter.writeTextInCell("P1", String.Format("{0}", DateTime.Now.ToShortDateString()), "");
            xlsWriter.writeTextInCell("P2", String.Format("{0}", sucursal), "");
            xlsWriter.writeTextInCell("F2", "Reporte Multialmacen", "");

            xlsWriter.colorBorderBottom("A3", "T3", Color.Black);

            //Enncabezado de tabla

            xlsWriter.writeTextInCell("A5", "CVE_ART", "");
            xlsWriter.writeNumberAsTextInCell("B5", "DESCR");
            xlsWriter.writeTextInCell("C5", "UNI_EMP", "");
            xlsWriter.writeTextInCell("D5", "LIN_PROD", "");
            xlsWriter.writeTextInCell("E5", "DD", "");
            xlsWriter.writeTextInCell("F5", "C.PRODSERV", "");
            xlsWriter.writeTextInCell("G5", "Comprador", "");
            xlsWriter.writeTextInCell("H5", "PROV1", "");
            xlsWriter.writeTextInCell("I5", "PROV2", "");
            xlsWriter.writeTextInCell("J5", "U.COSTO(CJ)", "");
            xlsWriter.writeTextInCell("K5", "U.COSTO(PZ)", "");
            xlsWriter.writeTextInCell("L5", "M.FISICO", "");
            xlsWriter.writeTextInCell("M5", "M.TEORICO", "");
            // Data starts on the row right below the headings.
            this.row = 6;

        }

        /// <summary>
        /// Writes one cell at a time and advances row after each record, so record k (counting from
        /// 0) lands on row 6 + k. Numeric fields become strings through their type's default
        /// ToString under the current culture. Row 5 has headings only for columns A to M. Columns
        /// N to P take MargenDif, then the description again in O and P.
        /// </summary>
        private void body(List<RegistroReporteMultialmacen> registros)
        {
            foreach (RegistroReporteMultialmacen r in registros)
            {
                // Each cell is addressed by an A1 reference built from the column letter and the
                // current row, such as "A6" for the first record.
                xlsWriter.writeTextInCell("A" + row, r.CVE_ART, "");
                xlsWriter.writeTextInCell("B" + row, r.DESCR, "");
                xlsWriter.writeTextInCell("C" + row, r.UNI_EMP.ToString(), "");
                xlsWriter.writeTextInCell("D" + row, r.LIN_PROD, "");
                xlsWriter.writeTextInCell("E" + row, r.DD, "");
                xlsWriter.writeTextInCell("F" + row, r.CVE_PRODSERV, "");
                xlsWriter.writeTextInCell("G" + row, r.Comprador, "");
                xlsWriter.writeTextInCell("H" + row, r.CVE_PROV, "");
                xlsWriter.writeTextInCell("I" + row, r.CVE_PROVCAT, "");
                xlsWriter.writeTextInCell("J" + row, r.ULT_COSTO_CJ.ToString(), "");
                xlsWriter.writeTextInCell("K" + row, r.ULT_COSTO.ToString(), "");
                xlsWriter.writeTextInCell("L" + row, r.MargenFisico.ToString(), "");
                xlsWriter.writeTextInCell("M" + row, r.MargenTeorico.ToString(), "");
                xlsWriter.writeTextInCell("N" + row, r.MargenDif.ToString(), "");
                xlsWriter.writeTextInCell("O" + row, r.DESCR, "");
                xlsWriter.writeTextInCell("P" + row, r.DESCR, "");
                row++;
            }
        }
    }
}
