/*
 * Writes a landscape tabloid PDF of stock and cost figures per product. build creates the file and
 * attaches a header and footer event titled with tipoReporte and tagged with sucursal. It then
 * adds the table from printTable, where getCell builds every cell. The grid has 41 columns: three
 * text columns of width 4, 4 and 3, followed by ten numeric columns of width 3.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    public class PdfReporteExistenciaYCosto
    {
        /// <summary>
        /// Any exception while writing is printed to the console and makes the result false. On
        /// success it returns true after the file is closed.
        /// </summary>
        public bool build(string path, List<ExistenciasYCostos> existencias, string sucursal, string tipoReporte)
        {
            bool finished = true;
            try
            {
                using (System.IO.FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The page is landscape tabloid with negative side margins, so the wide table
                    // can extend past the usual inset. It keeps 120 points at the top and 55 at
                    // the bottom free.
                    using (Document doc = new Document(PageSize.TABLOID.Rotate(), -100, -100, 120, 55))
                    {
                        PdfWriter pw = PdfWriter.GetInstance(doc, fs);

                        pw.PageEvent = new HeaderAndFooterExistenciasCostosEvent()
                        {
                            StarDate = DateTime.Now,
                            EndDate = DateTime.Now,
                            Title = tipoReporte,
                            Sucursal = sucursal
                        };
                        doc.Open();
                        PdfPTable tableBody = printTable(existencias);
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
        private PdfPTable printTable(List<ExistenciasYCostos> existencias)
        {
            // 4 + 4 + 3 + 10 × 3 = 41, so the header and each product fill exactly one row. A new
            // column must raise this count by its colspan or rows shift.
            int columnCount = 41;
            PdfPTable tabla1 = new PdfPTable(columnCount);
            // This alignment applies only to cells added directly as phrases; every cell here
            // comes from getCell, which sets its own alignment.
            tabla1.DefaultCell.HorizontalAlignment = Element.ALIGN_RIGHT;
            Font bold = FontFactory.GetFont("Helvetica-Bold", 11);
            Font fuente1 = FontFactory.GetFont("Helvetica", 9);
            tabla1.AddCell(this.getCell("Codigo", 4, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Descripción", 4, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Departamento", 3, Element.ALIGN_LEFT, bold));
            tabla1.AddCell(this.getCell("Exist", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Costo total", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("VentaCImp", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Iva", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Ieps", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("VentaSImp", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Margen", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Costo Ultimo", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Diferecia Costos", 3, Element.ALIGN_RIGHT, bold));
            tabla1.AddCell(this.getCell("Margen Costos", 3, Element.ALIGN_RIGHT, bold));
            foreach (var existencia in existencias)
            {
                tabla1.AddCell(this.getCell(existencia.Clave, 4, Element.ALIGN_LEFT, fuente1));
                tabla1.AddCell(this.getCell(existencia.Descripcion, 4, Element.ALIGN_LEFT, fuente1));
                tabla1.AddCell(this.getCell(existencia.Departamento, 3, Element.ALIGN_LEFT, fuente1));
                // Numeric fields use N2: two decimals with group separators in the current
                // culture.
                tabla1.AddCell(this.getCell(existencia.Exist.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.CostoTotal.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.VentaConImp.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.TotalIva.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.TotalIeps.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.VentaSinImp.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.Margen.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.CostoUltimo.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.DiferenciaCostos.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
                tabla1.AddCell(this.getCell(existencia.MargenCostos.ToString("N2"), 3, Element.ALIGN_RIGHT, fuente1));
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
