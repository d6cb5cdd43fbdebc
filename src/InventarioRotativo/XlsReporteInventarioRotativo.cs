/*
 * Exports a list of rotating-inventory records to a spreadsheet and saves it under a given name.
 * `build` first calls `header`, which lays out a merged title block with today's date and the
 * branch, writes column titles in row 5 and sets `row` to 6. It then calls `body`, which copies
 * every record into one two-dimensional array and writes it in a single call starting at `row`.
 * `header` has to run before `body`, because `body` reads the `row` value that `header` sets. Any
 * exception is printed to the console, and `build` then returns false.
 */
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.InventarioRotativo
{
    public class XlsReporteInventarioRotativo
    {
        /// <summary>
        /// The same writer is used by `header`, `body` and the final save in `build`.
        /// </summary>
        XLSWriter xlsWriter;
        /// <summary>
        /// One-based sheet row where `body` starts writing. `header` sets it to 6, just under the
        /// column titles in row 5.
        /// </summary>
        int row;
        public XlsReporteInventarioRotativo()
        {
            xlsWriter = new XLSWriter(false);
            row = 1;
        }
        /// <summary>
        /// Returns true only if the header, the body and the save all finish without throwing.
        /// Otherwise the exception is printed and false is returned.
        /// </summary>
        public Boolean build(List<Model.Entities.InventarioRotativo> registros, String name, string sucursal) {
            Boolean result = false;
            try
            {

                header(sucursal);
                body(registros);

                xlsWriter.saveAndClose(name);

                result = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error al generar xls: {0}", e);
            }

            return result;
        }
        /// <summary>
        /// Rows 1 and 2 are each merged into three groups: A-B, C-F and G-H. Column B is widened to
        /// 31 characters, and A1:H3 is made bold.
        /// </summary>
        void header(string sucursal = "")
        {

            xlsWriter.mergeCells("A1", "B1");
            xlsWriter.mergeCells("C1", "F1");
            xlsWriter.mergeCells("G1", "H1");

            xlsWriter.mergeCells("A2", "B2");
            xlsWriter.mergeCells("C2", "F2");
            xlsWriter.mergeCells("G2", "H2");

            xlsWriter.changeWidthCell("B1", colChars: 31);

            xlsWriter.mergeCells("C3", "F3");

            xlsWriter.boldTextCell("A1", "H3");
            xlsWriter.centerHorizontalRange("A1", "H1");
            xlsWriter.centerHorizontalRange("A2", "H2");
            xlsWriter.writeTextInCell("A1", "Empresa Ejemplo S.A. de C.V.");
            xlsWriter.writeTextInCell("A2", "");

            // G1 gets the current date in the current culture's short format. G2 gets the branch,
            // which defaults to an empty string.
            xlsWriter.writeTextInCell("G1", "" + DateTime.Now.ToShortDateString());
            xlsWriter.writeTextInCell("G2", "" + sucursal);

            xlsWriter.writeTextInCell("C2", "Reporte de inventario rotativo");

            // The nine titles in A5..I5 are in the same order as the nine array columns that
            // `body` fills.
            xlsWriter.writeNumberAsTextInCell("A5", "CVE_ART");
            xlsWriter.writeTextInCell("B5", "DESCR");
            xlsWriter.writeNumberAsTextInCell("C5", "UNI_EMP");
            xlsWriter.writeNumberAsTextInCell("D5", "LIN_PROD");
            xlsWriter.writeTextInCell("E5", "DD");
            xlsWriter.writeNumberAsTextInCell("F5", "PROV 1");
            xlsWriter.writeNumberAsTextInCell("G5", "PROV 2");
            xlsWriter.writeNumberAsTextInCell("H5", "ULT_COSTO POR PIEZA");
            xlsWriter.writeTextInCell("I5", "INVENTARIO FISICO");
            row = 6;
        }

        void body(List<Model.Entities.InventarioRotativo> registros) {



            // The array has one row per record and nine columns. Each value is passed through
            // `String.Format("{0}")`, so a null property becomes an empty string.
            object[,] data = new object[registros.Count, 9];

            int index = 0;

            foreach (Model.Entities.InventarioRotativo item in registros)
            {
                data[index, 0] = String.Format("{0}", item.CVE_ART);
                data[index, 1] = String.Format("{0}", item.DESCR);
                data[index, 2] =  String.Format("{0}", item.UNI_EMP);
                data[index, 3] =  String.Format("{0}", item.LIN_PROD);
                data[index, 4] =  String.Format("{0}", item.DD);
                data[index, 5] =  String.Format("{0}", item.PROV1);
                data[index, 6] =  String.Format("{0}", item.PROV2);
                data[index, 7] =  String.Format("{0}", item.ULT_COSTO);
                data[index, 8] =  String.Format("{0}", item.FISICO);

                index++;
            }

            // Rows run from `row` to `row + Count - 1` and columns from 1 to 9 (A..I). For
            // example, 3 records starting at row 6 fill A6:I8. With an empty list the end row is
            // 5, one above the start.
            xlsWriter.writeInRange(row, 1, row + registros.Count - 1, 9, data);

        }
    }
}
