/*
 * Writes a landscape tabloid PDF of per-product sales and stock figures from Minve records. build
 * creates the file and attaches a HeaderAndFooterRvuEvent with the date range, the fixed title
 * "Codigos" and the sucursal. It then adds the table from printTable, where getCell builds every
 * cell. The grid has 35 columns: code and description of width 4 each, then nine numeric columns
 * of width 3.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Report
{
    public class PdfReporteMinve
    {
        /// <summary>
        /// Any failure is printed to the console and yields false. Otherwise it returns true once
        /// the document and the file are closed.
        /// </summary>
        public bool build(string path, List<Minve> minves, string sucursal, DateTime from, DateTime to)
        {
            bool finished = true;
            try
            {
                using (System.IO.FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The page is landscape tabloid, with negative side margins to widen the table
                    // and 120 and 55 points kept free at top and bottom.
                    using (Document doc = new Document(PageSize.TABLOID.Rotate(), -100, -100, 120, 55))
                    {
                        PdfWriter pw = PdfWriter.GetInstance(doc, fs);

                        pw.PageEvent = new HeaderAndFooterRvuEvent()
                        {
                            StarDate = from,
                            EndDate = to,
                            Title = "Codigos",
                            Sucursal = sucursal
                        };
                        doc.Open();
                        PdfPTable tableBody = printTable(minves);
                        doc.Add(tableBody);
                        doc.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(string.Format("Error: {0}", ex));
                finished = false;
            }
            return finished;
        }

        private PdfPTable printTable(List<Minve> minves)
        {
            // 4 + 4 + 9 × 3 = 35, so the header and each record fill exactly one row. Adding a
            // column means raising this count by its colspan.
            int columnCount = 35;
            PdfPTable tabla1 = new PdfPTable(columnCount);
            tabla1.DefaultCell.HorizontalAlignment = Element.ALIGN_RIGHT;
            Font bold = FontFactory.GetFont("Helvetica-Bold", 11);
            // Data rows use 12-point text, larger than the 11-point bold headers.
            Font fuente1 = FontFactory.GetFont("Helvetica", 12);
            tabla1.AddCell(this.getCell("Codigo", 4, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Descripcion", 4, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Pzas. Vendidas", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Cto Total", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Vta Total", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Utilidad", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Margen", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Existencia", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Rotacion", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Cto.md", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Cto_falt", 3, Element.ALIGN_RIGHT, bold));
            foreach (var minve in minves)
            {
                tabla1.AddCell(this.getCell(minve.Clave, 4, Element.ALIGN_LEFT, fuente1));
                tabla1.AddCell(this.getCell(minve.Descripcion, 4, Element.ALIGN_LEFT, fuente1));
                // The field names differ from the headers: Cant fills Pzas. Vendidas, Cto_vta
                // fills Cto Total, Vta_neta fills Vta Total, Util_op fills Utilidad and Mg_op
                // fills Margen.
                tabla1.AddCell(this.getCell(minve.Cant.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Cto_vta.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Vta_neta.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Util_op.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Mg_op.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Existencia.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Rotacion.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Cto_md.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(minve.Cto_falt.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
            }
            return tabla1;
        }

        /// <summary>
        /// Wraps text in a cell with the given colspan, horizontal alignment and font, leaving
        /// borders at the library default.
        /// </summary>
        private PdfPCell getCell(string text, int colspan, int align, Font font)
        {
            PdfPCell c1 = new PdfPCell(new Phrase(new Chunk(text, font)));
            c1.Colspan = colspan;
            c1.HorizontalAlignment = align;
            return c1;
        }
    }
}
