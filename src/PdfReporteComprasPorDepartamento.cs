/*
 * Writes a landscape tabloid PDF listing purchases per department. build creates the file,
 * attaches a header and footer event carrying the date range and sucursal, and adds the table from
 * printTable. printTable builds every cell through getCell on a 27-column grid, with one header
 * row followed by one row per ComprasPorDepartamento entry.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Report
{
    public class PdfReporteComprasPorDepartamento
    {
        /// <summary>
        /// On any exception while creating the file or building the PDF, it writes the exception to
        /// the console and returns false. Otherwise it returns true after the document and the
        /// stream are closed.
        /// </summary>
        public bool build(string path, List<ComprasPorDepartamento> compras, string sucursal, string tipoReporte
            , DateTime from, DateTime to)
        {
            bool finished = true;
            try
            {
                using (System.IO.FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Rotate() turns the tabloid page to landscape. The negative side margins let
                    // the table spread past the usual side inset, while 120 points at the top and
                    // 55 at the bottom stay free of flowing content.
                    using (Document doc = new Document(PageSize.TABLOID.Rotate(), -100, -100, 120, 55))
                    {
                        PdfWriter pw = PdfWriter.GetInstance(doc, fs);

                        pw.PageEvent = new HeaderAndFooterComprasPorDepartamentoEvent()
                        {
                            StarDate = from,
                            EndDate = to,
                            Sucursal = sucursal
                        };
                        doc.Open();
                        PdfPTable tableBody = printTable(compras);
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

        private PdfPTable printTable(List<ComprasPorDepartamento> compras)
        {
            // The spans 4 + 7 + 4 + 4 + 4 + 4 add up to 27, so the header and each purchase fill
            // exactly one row. Adding a column means raising this count by its colspan.
            int columnCount = 27;
            PdfPTable tabla1 = new PdfPTable(columnCount);
            tabla1.DefaultCell.HorizontalAlignment = Element.ALIGN_RIGHT;
            Font bold = FontFactory.GetFont("Helvetica-Bold", 11);
            Font fuente1 = FontFactory.GetFont("Helvetica", 9);
            tabla1.AddCell(this.getCell("Departamento", 4, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Descripcion", 7, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Importe", 4, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Descuento", 4, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Devoluciones", 4, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Total", 4, Element.ALIGN_RIGHT, bold));

            foreach (var cmps in compras)
            {
                tabla1.AddCell(this.getCell(cmps.Departamento, 4, Element.ALIGN_LEFT, fuente1));
                tabla1.AddCell(this.getCell(cmps.Descripcion, 7, Element.ALIGN_LEFT, fuente1));
                // Amounts use N2: two decimals with group separators in the current culture.
                tabla1.AddCell(this.getCell(cmps.Importe.ToString("N2"), 4, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(cmps.Descuento.ToString("N2"), 4, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(cmps.Devolucion.ToString("N2"), 4, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(cmps.Total.ToString("N2"), 4, Element.ALIGN_RIGHT, fuente1));
            }
            return tabla1;
        }

        /// <summary>
        /// Wraps text in a cell with the given colspan, horizontal alignment and font. Borders stay
        /// at the library default instead of being set to 0 as in the purchase order.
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
