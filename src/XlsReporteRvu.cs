/*
 * Produces the sales and profit by department spreadsheet. After the title block and the row-5
 * headings, body walks each area, writing one row per department and then the area's total row. It
 * ends with a store-wide total row. All writes go through printMinve at the shared row counter,
 * which body advances after each printed row. build catches any exception, logs it and returns
 * false. On success the workbook is saved to name and Excel is closed, so each instance produces
 * one report.
 */
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Report
{
    public class XlsReporteRvu
    {

        private XLSWriter xlsWriter;
        private int row;
        public XlsReporteRvu()
        {
            xlsWriter = new XLSWriter();
            row = 1;
        }

        public bool build(string sucursal, List<RvuArea> areas, DateTime from, DateTime to, string name)
        {
            bool r = false;
            try
            {
                this.header(sucursal, from, to);
                this.body(areas, from, to);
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
            // Rows 1 and 2 use the layout A–E, F–O and P–T, and row 3 spans A–T, matching the 20
            // table columns.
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
            xlsWriter.writeTextInCell("A2", String.Format("Del {0} Al {1}", from.ToShortDateString(), to.ToShortDateString()), "");
            xlsWriter.writeTextInCell("P1", String.Format("{0}", DateTime.Now.ToShortDateString()), "");
            xlsWriter.writeTextInCell("P2", String.Format("{0}", sucursal), "");
            xlsWriter.writeTextInCell("F2", "Reporte de Ventas y Utilidades por Departamento", "");

            // A black bottom border under row 3 separates the title block from the table.
            xlsWriter.colorBorderBottom("A3", "T3", Color.Black);
            //Enncabezado de tabla

            xlsWriter.writeTextInCell("A5", "Del", "");
            xlsWriter.writeTextInCell("B5", "Al", "");
            xlsWriter.writeNumberAsTextInCell("C5", "Codigo");
            xlsWriter.writeTextInCell("D5", "Descrip", "");
            xlsWriter.writeTextInCell("E5", "Cto_vta", "");
            xlsWriter.writeTextInCell("F5", "Cto_md", "");
            xlsWriter.writeTextInCell("G5", "Cto_ci", "");
            xlsWriter.writeTextInCell("H5", "Cto_falt", "");
            xlsWriter.writeTextInCell("I5", "Cto_total", "");
            xlsWriter.writeTextInCell("J5", "Vta_neta", "");
            xlsWriter.writeTextInCell("K5", "Util_op", "");
            xlsWriter.writeTextInCell("L5", "Mg_op", "");
            xlsWriter.writeTextInCell("M5", "Util_neta", "");
            xlsWriter.writeTextInCell("N5", "Mg_neto", "");
            xlsWriter.writeTextInCell("O5", "Depto", "");
            xlsWriter.writeTextInCell("P5", "Proveedor", "");
            xlsWriter.writeTextInCell("Q5", "Familia ", "");
            xlsWriter.writeTextInCell("R5", "Cantidad", "");
            xlsWriter.writeTextInCell("S5", "Existencia", "");
            xlsWriter.writeTextInCell("T5", "Rotacion", "");
            this.row = 6;

        }
        /// <summary>
        /// Rows are laid out in order. If the first area holds two departments, rows 6 and 7 hold
        /// those departments, row 8 holds the area total from getTotalArea, and the next area
        /// starts on row 9. The grand total follows the last area total, and row is not advanced
        /// after it.
        /// </summary>
        private void body(List<RvuArea> areas, DateTime from, DateTime to)
        {
            // Only the seven fields summed below are accumulated. The other numeric columns of the
            // TOTAL TIENDA row show whatever this new Minve reports for them.
            Minve total = new Minve();
            total.Clave = "---";
            total.Descripcion = "TOTAL TIENDA";
            foreach (RvuArea area in areas)
            {
                foreach (RvuDepartamento departamento in area.Departamentos)
                {
                    printMinve(departamento.Minve, from, to);
                    // row advances even when printMinve skipped a null Minve, which leaves that
                    // row blank.
                    row++;
                }
                printMinve(area.getTotalArea(), from, to);
                row++;
                // A department without a Minve counts as 0 in each sum, so a null does not stop
                // the total.
                total.Cto_vta += area.Departamentos.Sum(dp => dp.Minve?.Cto_vta ?? 0);
                total.Cto_md += area.Departamentos.Sum(dp => dp.Minve?.Cto_md ?? 0);
                total.Cto_ci += area.Departamentos.Sum(dp => dp.Minve?.Cto_ci ?? 0);
                total.Cto_falt += area.Departamentos.Sum(dp => dp.Minve?.Cto_falt ?? 0);
                total.Vta_neta += area.Departamentos.Sum(dp => dp.Minve?.Vta_neta ?? 0);
                total.Cant += area.Departamentos.Sum(dp => dp.Minve?.Cant ?? 0);
                total.Existencia += area.Departamentos.Sum(dp => dp.Minve?.Existencia ?? 0);
            }
            printMinve(total, from, to);
        }

        /// <summary>
        /// Writes one Minve across columns A–T of the current row, or nothing when minve is null.
        /// It never changes row itself; advancing it is the caller's job.
        /// </summary>
        private void printMinve(Minve minve, DateTime from, DateTime to)
        {
            if (minve != null)
            {
                xlsWriter.writeTextInCell("A" + row, from.ToShortDateString(), "");
                xlsWriter.writeTextInCell("B" + row, to.ToShortDateString(), "");
                xlsWriter.writeTextInCell("C" + row, minve.Clave, "");
                xlsWriter.writeTextInCell("D" + row, minve.Descripcion, "");
                // The N format uses the current culture's default number of decimals and group
                // separators.
                xlsWriter.writeTextInCell("E" + row, minve.Cto_vta.ToString("N"), "");
                xlsWriter.writeTextInCell("F" + row, minve.Cto_md.ToString("N"), "");
                xlsWriter.writeTextInCell("G" + row, minve.Cto_ci.ToString("N"), "");
                xlsWriter.writeTextInCell("H" + row, minve.Cto_falt.ToString("N"), "");
                xlsWriter.writeTextInCell("I" + row, minve.Cto_total.ToString("N"), "");
                xlsWriter.writeTextInCell("J" + row, minve.Vta_neta.ToString("N"), "");
                xlsWriter.writeTextInCell("K" + row, minve.Util_op.ToString("N"), "");
                xlsWriter.writeTextInCell("L" + row, minve.Mg_op.ToString("N"), "");
                xlsWriter.writeTextInCell("M" + row, minve.Util_neta.ToString("N"), "");
                xlsWriter.writeTextInCell("N" + row, minve.Mg_neto.ToString("N"), "");
                // Linea fills column O, whose heading is Depto.
                xlsWriter.writeTextInCell("O" + row, minve.Linea, "");
                xlsWriter.writeTextInCell("P" + row, minve.Proveedor, "");
                xlsWriter.writeTextInCell("Q" + row, minve.Familia, "");
                xlsWriter.writeTextInCell("R" + row, minve.Cant.ToString("N"), "");
                xlsWriter.writeTextInCell("S" + row, minve.Existencia.ToString("N"), "");
                xlsWriter.writeTextInCell("T" + row, minve.Rotacion.ToString("N"), "");
            }
        }
    }


}
