/*
 * Writes a landscape tabloid PDF that lists per-department figures grouped by area, ending with a
 * store-wide total row. Each area's rows are followed by its subtotal row and a small spacer row.
 * build opens the file and the iTextSharp document, attaches a header/footer page event carrying
 * the date range, title and branch, and adds the single table that printTable builds. Every
 * logical row is 15 cells whose colspans add up to the table's 65 columns, and the header row,
 * printMinve and printMinveEmpty all repeat that span pattern, so they must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Entities;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;

namespace Report
{
    public class PdfReporteRvu
    {
        /// <summary>
        /// Returns true when the PDF was written and false if any exception occurred, which is only
        /// printed to the console and not rethrown. FileMode.Create truncates an existing file at
        /// path, so a failure partway through can leave a partial or empty file.
        /// </summary>
        public bool build(string path, List<RvuArea> areas, DateTime from, DateTime to, string sucursal)
        {
            bool isOk = true;

            try
            {
                using(FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The page is tabloid rotated to landscape, with -100-point left and right
                    // margins that widen the content area and 85 and 50 points kept free at top
                    // and bottom.
                    using(Document doc = new Document(PageSize.TABLOID.Rotate(), -100, -100, 85, 50))
                    {
                        PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                        // The page event is assigned before Open, so it is already attached when
                        // the first page starts.
                        writer.PageEvent = new HeaderAndFooterRvuEvent() { StarDate = from, EndDate = to, Title = "Departamento", Sucursal = sucursal };
                        doc.Open();

                        PdfPTable table = printTable(areas);
                        doc.Add(table);

                        doc.Close();
                    }
                    
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(string.Format("Error: {0}", ex));
                isOk = false;
            }

            return isOk;
        }

        private PdfPTable printTable(List<RvuArea> areas)
        {
            // The 65 equal columns are spent per row as 2+8+5+3+3+5+5+5+5+3+5+3+5+5+3 = 65. If one
            // span changes without the others, later cells spill into the next row.
            PdfPTable table = new PdfPTable(65);
            table.DefaultCell.HorizontalAlignment = Element.ALIGN_RIGHT;
            Font tHF = FontFactory.GetFont("Helvetica-Bold", 11);            
            table.AddCell(getCell("Clave", 2, PdfPCell.ALIGN_LEFT, tHF));
            table.AddCell(getCell("Descripcion", 8, PdfPCell.ALIGN_LEFT, tHF));
            table.AddCell(getCell("Cto_vta", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Cto_md", 3, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Cto_ci", 3, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Cto_falt", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Cto_total", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Vta_neta", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Util_op", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Mg_op", 3, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Util_neta", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Mg_neto", 3, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Cantidad", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Existencia", 5, PdfPCell.ALIGN_RIGHT, tHF));
            table.AddCell(getCell("Rotacion", 3, PdfPCell.ALIGN_RIGHT, tHF));

            // Only Clave, Descripcion and the seven fields summed below are set on total; they are
            // added up across every department of every area.
            Minve total = new Minve();
            total.Clave = "---";
            total.Descripcion = "TOTAL TIENDA";
            foreach(RvuArea area in areas)
            { 
                foreach(RvuDepartamento item in area.Departamentos)
                {
                    printMinve(item.Minve, table);
                }


                // Each pass adds this area's department sums. For example, areas whose Cto_vta
                // values are 10+20 and 5 leave total.Cto_vta at 35. With an empty areas list, the
                // table holds just the header row and a total row of these zero sums.
                total.Cto_vta += area.Departamentos.Sum(dp => dp.Minve.Cto_vta);
                total.Cto_md += area.Departamentos.Sum(dp => dp.Minve.Cto_md);
                total.Cto_ci += area.Departamentos.Sum(dp => dp.Minve.Cto_ci);
                total.Cto_falt += area.Departamentos.Sum(dp => dp.Minve.Cto_falt);
                total.Vta_neta += area.Departamentos.Sum(dp => dp.Minve.Vta_neta);
                total.Cant += area.Departamentos.Sum(dp => dp.Minve.Cant);
                total.Existencia += area.Departamentos.Sum(dp => dp.Minve.Existencia);

                // The area subtotal comes from getTotalArea and is printed bold, then a spacer row
                // separates it from the next area.
                printMinve(area.getTotalArea(), table, true);
                printMinveEmpty(table);
            }

            printMinve(total, table, true);

            return table;
        }

        private void printMinve(Minve minve, PdfPTable table, bool isTotal = false)
        {
            // Total rows use 12-point bold, and department rows use 11-point regular.
            int tam = isTotal ? 12 : 11;
            string bold = isTotal ? "Helvetica-Bold" : "Helvetica";
            Font font = FontFactory.GetFont(bold, tam);            
            table.AddCell(getCell(minve.Clave, 2, PdfPCell.ALIGN_LEFT, font));
            table.AddCell(getCell(minve.Descripcion, 8, PdfPCell.ALIGN_LEFT, font));
            // N2 means two decimals plus the current culture's group separator, so 1234.5 prints
            // as "1,234.50" under an English culture.
            table.AddCell(getCell(minve.Cto_vta.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Cto_md.ToString("N2"), 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Cto_ci.ToString("N2"), 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Cto_falt.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Cto_total.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Vta_neta.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Util_op.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Mg_op.ToString("N2"), 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Util_neta.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Mg_neto.ToString("N2"), 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Cant.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Existencia.ToString("N2"), 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell(minve.Rotacion.ToString("N2"), 3, PdfPCell.ALIGN_RIGHT, font));
        }

        private void printMinveEmpty(PdfPTable table)
        {
            // The 4-point font keeps the spacer row far shorter than a data row, and the spans
            // mirror printMinve so the row fills exactly 65 columns.
            Font font = FontFactory.GetFont("Helvetica", 4);            
            table.AddCell(getCell(" ", 2, PdfPCell.ALIGN_LEFT, font));
            table.AddCell(getCell(" ", 8, PdfPCell.ALIGN_LEFT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 3, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 5, PdfPCell.ALIGN_RIGHT, font));
            table.AddCell(getCell("", 3, PdfPCell.ALIGN_RIGHT, font));
        }

        private PdfPCell getCell(string text, int colspan, int align, Font font)
        {
            // Wrapping the text in a Chunk applies the given font, and the colspan and alignment
            // are set on the cell itself.
            PdfPCell cell = new PdfPCell(new Phrase(new Chunk(text, font)));
            cell.Colspan = colspan; 
            cell.HorizontalAlignment = align;
            return cell;
        }

    }
}
