/*
 * Produces the sales and profit by code spreadsheet. build writes a title block and column
 * headings, fills one row per Minve record, then saves the workbook to the given path and closes
 * Excel. header must run before body because it sets row to 6, the first data row that body writes
 * at. Any exception is caught and logged, and build then returns false instead of throwing. Each
 * instance owns its own XLSWriter, and saveAndClose ends that Excel session, so an instance builds
 * only one report.
 */
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report
{
    public class XlsReporteMinve
    {

        private XLSWriter xlsWriter;
        /// <summary>
        /// Next sheet row to write. header leaves it at 6, just below the headings in row 5.
        /// </summary>
        private int row;
        public XlsReporteMinve()
        {
            xlsWriter = new XLSWriter();
            row = 1;
        }

        public bool build(string sucursal, List<Minve> minves, DateTime from, DateTime to, string name)
        {
            bool r = false;
            try
            {
                this.header(sucursal, from, to);
                this.body(minves, from, to);

                xlsWriter.saveAndClose(name);
                r = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error al generar xls: {0}", e);
            }
            return r;
        }

        private void header(string sucursal, DateTime from, DateTime to)
        {
            // Rows 1 and 2 are each split into three merged blocks, A–E, F–V and W–Z. Row 3 is one
            // band across all 26 table columns, A–Z.
            xlsWriter.mergeCells("A1", "E1");
            xlsWriter.mergeCells("F1", "V1");
            xlsWriter.mergeCells("W1", "Z1");

            xlsWriter.mergeCells("A2", "E2");
            xlsWriter.mergeCells("F2", "V2");
            xlsWriter.mergeCells("W2", "Z2");

            xlsWriter.mergeCells("A3", "Z3");


            xlsWriter.boldTextCell("A1", "Z3");

            xlsWriter.centerHorizontalRange("A1", "Z1");
            xlsWriter.centerHorizontalRange("A2", "Z2");

            // A1 and A2 hold the company name and the requested period, W1 today's date and W2 the
            // branch, and F2 the report title.
            xlsWriter.writeTextInCell("A1", "Sylania S.A. de C.V.", "");
            xlsWriter.writeTextInCell("A2", String.Format("Del {0} Al {1}", from.ToShortDateString(), to.ToShortDateString()), "");
            xlsWriter.writeTextInCell("W1", String.Format("{0}", DateTime.Now.ToShortDateString()), "");
            xlsWriter.writeTextInCell("W2", String.Format("{0}", sucursal), "");
            xlsWriter.writeTextInCell("F2", "Reporte de Ventas y Utilidades por Codigo", "");

            // Columns A and B carry the period start and end on every data row.
            xlsWriter.setFormat(1, "MM/DD/YYYY");
            xlsWriter.setFormat(2, "MM/DD/YYYY");

            //Enncabezado de tabla

            xlsWriter.writeTextInCell("A5", "Del", "");
            xlsWriter.writeTextInCell("B5", "Al", "");
            xlsWriter.writeNumberAsTextInCell("C5", "codigo");
            xlsWriter.writeTextInCell("D5", "descrip", "");
            xlsWriter.writeTextInCell("E5", "cto_vta", "");
            xlsWriter.writeTextInCell("F5", "cto_md", "");
            xlsWriter.writeTextInCell("G5", "cto_ci", "");
            xlsWriter.writeTextInCell("H5", "cto_falt", "");
            xlsWriter.writeTextInCell("I5", "Cto_total", "");
            xlsWriter.writeTextInCell("J5", "Vta_neta", "");
            xlsWriter.writeTextInCell("K5", "Util_op", "");
            xlsWriter.writeTextInCell("L5", "Mg_op", "");
            xlsWriter.writeTextInCell("M5", "Util_neta", "");
            xlsWriter.writeTextInCell("N5", "Mg_neto", "");
            xlsWriter.writeNumberAsTextInCell("O5", "Depto");
            xlsWriter.writeTextInCell("P5", "Proveedor", "");
            xlsWriter.writeTextInCell("Q5", "Familia ", "");
            xlsWriter.writeTextInCell("R5", "Cantidad", "");
            xlsWriter.writeTextInCell("S5", "Existencia", "");
            xlsWriter.writeTextInCell("T5", "Rotacion", "");
            xlsWriter.writeTextInCell("U5", "Suc", "");
            xlsWriter.writeTextInCell("V5", "Cant_ci", "");
            xlsWriter.writeTextInCell("W5", "Cant_falt", "");
            xlsWriter.writeTextInCell("X5", "Cant_md", "");
            xlsWriter.writeTextInCell("Y5", "Ult_costo", "");
            xlsWriter.writeTextInCell("Z5", "Costo_prom", "");
            this.row = 6;

        }


        /// <summary>
        /// Builds all rows into one 26-column array and hands it to writeInRange in a single call,
        /// so Excel receives the whole body at once rather than cell by cell. Array row i lands on
        /// sheet row row + i. For example, with 3 records starting at row 6, the range is rows 6 to
        /// 8, columns 1 to 26 (A to Z).
        /// </summary>
        public void body(List<Minve> minves, DateTime from, DateTime to)
        {
            object[,] bodyData = new object[minves.Count, 26];
            int i = 0;
            foreach (Minve m in minves)
            {
                bodyData[i, 0] = String.Format("{0}", from.ToShortDateString());
                bodyData[i, 1] = String.Format("{0}", to.ToShortDateString());
                bodyData[i, 2] = String.Format("{0}", m.Clave);
                bodyData[i, 3] = String.Format("{0}", m.Descripcion);
                // Money, quantity and ratio fields use N2: two decimals with the current culture's
                // group separators, so 1234.5 becomes 1,234.50 in an English culture. Cant in
                // column R is written without that format.
                bodyData[i, 4] = String.Format("{0}", m.Cto_vta.ToString("N2"));
                bodyData[i, 5] = String.Format("{0}", m.Cto_md.ToString("N2"));
                bodyData[i, 6] = String.Format("{0}", m.Cto_ci.ToString("N2"));
                bodyData[i, 7] = String.Format("{0}", m.Cto_falt.ToString("N2"));
                bodyData[i, 8] = String.Format("{0}", m.Cto_total.ToString("N2"));
                bodyData[i, 9] = String.Format("{0}", m.Vta_neta.ToString("N2"));
                bodyData[i, 10] = String.Format("{0}", m.Util_op.ToString("N2"));
                bodyData[i, 11] = String.Format("{0}", m.Mg_op.ToString("N2"));
                bodyData[i, 12] = String.Format("{0}", m.Util_neta.ToString("N2"));
                bodyData[i, 13] = String.Format("{0}", m.Mg_neto.ToString("N2"));
                // Linea goes in column O, whose heading is Depto.
                bodyData[i, 14] = String.Format("{0}", m.Linea);
                bodyData[i, 15] = String.Format("{0}", m.Proveedor);
                bodyData[i, 16] = String.Format("{0}", m.Familia);
                bodyData[i, 17] = String.Format("{0}", m.Cant);
                bodyData[i, 18] = String.Format("{0}", m.Existencia.ToString("N2"));
                bodyData[i, 19] = String.Format("{0}", m.Rotacion.ToString("N2"));
                bodyData[i, 20] =String.Format("{0}", m.Suc);
                bodyData[i, 21] = String.Format("{0}", m.Cant_ci.ToString("N2"));
                bodyData[i, 22] = String.Format("{0}", m.Cant_falt.ToString("N2"));
                bodyData[i, 23] = String.Format("{0}", m.Cant_md.ToString("N2"));
                bodyData[i, 24] = String.Format("{0}", m.Ult_costo.ToString("N2"));
                bodyData[i, 25] = String.Format("{0}", m.Costo_prom.ToString("N2"));
                i++;
            }
            xlsWriter.writeInRange(row, 1, row + minves.Count - 1, 26, bodyData);
        }

    }
}
