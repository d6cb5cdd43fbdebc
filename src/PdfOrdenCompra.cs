/*
 * Renders a purchase order (OrdenCompra) to a letter-size PDF at the given path. build opens the
 * file and the document, then attaches a page event built from the order and Configuracion. It
 * flows the product table from printTable through the document so the table can span pages. It
 * then stamps the totals table from printTableFooter at a fixed spot near the bottom of the page
 * the products end on. Both tables are laid out in column units, 15 for the product grid and 30
 * for the totals block, and the colspans in each row add up to that count.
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
    public class PdfOrdenCompra
    {
        /// <summary>
        /// Returns true only after the document and the stream have both been disposed. Any
        /// exception from creating the file or writing the PDF propagates to the caller rather than
        /// producing false. FileMode.Create overwrites an existing file at path.
        /// </summary>
        public bool build(OrdenCompra ordenCompra, Configuracion config, string path)
        {
            bool finished = false;
            using (System.IO.FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Margins are left, right, top and bottom in points. The negative side margins let
                // the flowing product table run wider than the page's usual inset. Flowing content
                // stays out of the 170 points at the top and the 110 points at the bottom.
                using (Document doc = new Document(PageSize.LETTER, -30, -30, 170, 110))
                {
                    PdfWriter pw = PdfWriter.GetInstance(doc, fs);
                    // The event is attached before doc.Open() so the writer also invokes it for
                    // the first page.
                    pw.PageEvent = new HeaderAndFooterOrdenCompraEvent(ordenCompra, config);
                    doc.Open();
                    Rectangle pageSize = doc.PageSize;
                    PdfContentByte cb = pw.DirectContent;
                    // Because it is added through the document, the product table breaks across as
                    // many pages as it needs.
                    PdfPTable tableBody = printTable(ordenCompra.Productos);
                    doc.Add(tableBody);
                    PdfPTable footer = printTableFooter(ordenCompra);
                    // An absolutely positioned table needs an explicit TotalWidth. Page width
                    // minus 60 leaves 30 points on each side, so letter's 612 points gives 552.
                    footer.TotalWidth = pageSize.Width - 60;
                    // Writes every row (0 to -1) with the table's top edge 30 points from the left
                    // and 100 points above the bottom. This is below the 110-point bottom margin
                    // that the flowing body stops at, on whichever page the body ended.
                    footer.WriteSelectedRows(0, -1, pageSize.GetLeft(30), pageSize.GetBottom(100), cb);
                    doc.Close();
                }
                finished = true;
            }
            return finished;
        }
        /// <summary>
        /// Builds the totals block on a 30-column grid split into a 15-column left half and a
        /// 15-column right half. The left half holds the observation beside the Subtotal row, then
        /// one cell spanning five rows with the total in words. Each right-half row is label 5 +
        /// separator 2 + amount 8 = 15 columns.
        /// </summary>
        private PdfPTable printTableFooter(OrdenCompra ordenCompra)
        {
            int columnCount = 30;
            PdfPTable tabla1 = new PdfPTable(columnCount);
            Font fuente = FontFactory.GetFont("Helvetica-Bold", 8);
            Font fuente1 = FontFactory.GetFont("Helvetica", 8);
            Font fuente_footer = FontFactory.GetFont("Helvetica", 3);
            ConvertNumberToLetter convertNumber = new ConvertNumberToLetter();
            // The words come from ConvertNumberToLetter.parse applied to CalculoTotal, the same
            // value printed in the Total row.
            string totalEnLetra = convertNumber.parse((double)ordenCompra.CalculoTotal);


            PdfPCell footerPtable = new PdfPCell(new Phrase(new Chunk("", fuente_footer)));
            footerPtable.Border = 0;
            // falso has no borders except a half-point black bottom line. It is first used across
            // all 30 columns as a rule above the totals.
            PdfPCell falso = new PdfPCell(new Phrase(new Chunk("", fuente_footer)));
            falso.Border = 0;
            falso.BorderWidthBottom = .5f;
            falso.BorderColorBottom = iTextSharp.text.BaseColor.BLACK;
            falso.Colspan = columnCount;
            tabla1.AddCell(falso);


            // A null Observacion or Content prints as an empty cell, which keeps the left half
            // filled so Subtotal lands in the right half.
            PdfPCell cell = new PdfPCell(new Phrase(new Chunk(ordenCompra.Observacion?.Content ?? "", fuente1)));
            cell.Border = 0;
            cell.Colspan = 15;
            tabla1.AddCell(cell);

            PdfPCell c12 = new PdfPCell(new Phrase(new Chunk("Subtotal", fuente)));
            c12.Border = 0;
            c12.Colspan = 5;
            // The same " :" separator cell is added for Subtotal, Descuento, I.V.A. and I.E.P.S.;
            // the Total row uses c17 with ":$" instead.
            PdfPCell c13 = new PdfPCell(new Phrase(new Chunk(" :", fuente)));
            c13.Border = 0;
            c13.Colspan = 2;
            c13.HorizontalAlignment = Element.ALIGN_RIGHT;
            // N2 prints group separators and two decimals in the current culture, e.g. 1234.5
            // becomes 1,234.50 under en-US.
            PdfPCell c14 = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", ordenCompra.Subtotal.ToString("N2")), fuente1)));
            c14.Border = 0;
            c14.Colspan = 8;
            tabla1.AddCell(c12);
            tabla1.AddCell(c13);
            tabla1.AddCell(c14);

            PdfPCell c15 = new PdfPCell(new Phrase(new Chunk(totalEnLetra, fuente1)));
            c15.Border = 0;
            c15.Colspan = 15;
            // Rowspan 5 covers exactly the five right-half rows that follow: Descuento, I.V.A.,
            // I.E.P.S., the rule row and Total. Adding or removing a row there means changing this
            // count or the grid misaligns.
            c15.Rowspan = 5;
            tabla1.AddCell(c15);

            c12 = new PdfPCell(new Phrase(new Chunk("Descuento", fuente)));
            c12.Border = 0;
            c12.Colspan = 5;
            c14 = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", ordenCompra.TotalDescuento.ToString("N2")), fuente1)));
            c14.Border = 0;
            c14.Colspan = 8;
            tabla1.AddCell(c12);
            tabla1.AddCell(c13);
            tabla1.AddCell(c14);


            c12 = new PdfPCell(new Phrase(new Chunk("I.V.A.", fuente)));
            c12.Border = 0;
            c12.Colspan = 5;
            c14 = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", ordenCompra.TotalIva.ToString("N2")), fuente1)));
            c14.Border = 0;
            c14.Colspan = 8;
            tabla1.AddCell(c12);
            tabla1.AddCell(c13);
            tabla1.AddCell(c14);

            c12 = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", fuente)));
            c12.Border = 0;
            c12.Colspan = 5;
            c14 = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", ordenCompra.TotalIeps.ToString("N2")), fuente1)));
            c14.Border = 0;
            c14.Colspan = 8;
            tabla1.AddCell(c12);
            tabla1.AddCell(c13);
            tabla1.AddCell(c14);

            // This row is 7 empty columns plus 8 columns of falso, which draws a line only under
            // the amount column, just above Total.
            footerPtable.Colspan = 7;
            falso.Colspan = 8;
            tabla1.AddCell(footerPtable);
            tabla1.AddCell(falso);
            footerPtable.Colspan = 15;

            PdfPCell c17 = new PdfPCell(new Phrase(new Chunk(":$", fuente)));
            c17.Border = 0;
            c17.Colspan = 2;
            c17.HorizontalAlignment = Element.ALIGN_RIGHT;

            c12 = new PdfPCell(new Phrase(new Chunk("Total", fuente)));
            c12.Border = 0;
            c12.Colspan = 5;
            c14 = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", ordenCompra.CalculoTotal.ToString("N2")), fuente1)));
            c14.Border = 0;
            c14.Colspan = 8;
            tabla1.AddCell(c12);
            tabla1.AddCell(c17);
            tabla1.AddCell(c14);


            return tabla1;
        }
        /// <summary>
        /// Builds the product grid on 15 columns: a full-width rule, then a header row whose spans
        /// (1+1+2+4+1+1+1+1+1+1+1) add up to 15. Another rule follows, then one row per product
        /// with the same spans. An empty list yields only the headers and the two rules.
        /// </summary>
        private PdfPTable printTable(List<ProductoOrdenCompra> productos)
        {
            int columnCount = 15;
            PdfPTable tabla1 = new PdfPTable(columnCount);
            // Cells added as a bare Phrase take this borderless DefaultCell; the cells built
            // explicitly set Border = 0 themselves.
            tabla1.DefaultCell.Border = 0;
            Font fuente = FontFactory.GetFont("Helvetica-Bold", 8);
            Font fuente1 = FontFactory.GetFont("Helvetica", 8);
            Font fuente_footer = FontFactory.GetFont("Helvetica", 3);
            PdfPCell c1 = new PdfPCell(new Phrase(new Chunk("Clave", fuente)));
            c1.Border = 0;
            c1.Colspan = 2;
            PdfPCell c2 = new PdfPCell(new Phrase(new Chunk("Descripción", fuente)));
            c2.Border = 0;
            c2.Colspan = 4;
            //Espacio
            PdfPCell footerPtable = new PdfPCell(new Phrase(" ", fuente_footer));
            footerPtable.Colspan = columnCount;
            footerPtable.Border = 0;
            footerPtable.BorderWidthBottom = .5f;
            footerPtable.BorderColorBottom = iTextSharp.text.BaseColor.BLACK;
            tabla1.AddCell(footerPtable);

            tabla1.AddCell(new Phrase(new Chunk("Piezas", fuente)));
            tabla1.AddCell(new Phrase(new Chunk("Cajas", fuente)));
            tabla1.AddCell(c1);
            tabla1.AddCell(c2);
            tabla1.AddCell(new Phrase(new Chunk("EM", fuente)));
            tabla1.AddCell(new Phrase(new Chunk("%Desc", fuente)));
            // In each product row, the Imp1 column is filled from IEPS and the Imp4 column from
            // IVA.
            tabla1.AddCell(new Phrase(new Chunk("Imp1", fuente)));
            tabla1.AddCell(new Phrase(new Chunk("Imp4", fuente)));
            tabla1.AddCell(new Phrase(new Chunk("Cto PZ", fuente)));
            tabla1.AddCell(new Phrase(new Chunk("Cto Cj", fuente)));
            tabla1.AddCell(new Phrase(new Chunk("Importe", fuente)));
            tabla1.AddCell(footerPtable);
            foreach (var producto in productos)
            {
                // The box cost multiplies the raw UnidadEmpaque, even when that value is below 1
                // and the box count below uses 1 instead.
                float costoCaja = producto.UnidadEmpaque * producto.CostoPorUnidad;
                float unidadEmpaque = 1;
                // A pack size below 1, including 0, is replaced by 1, so the division below never
                // divides by zero.
                if(producto.UnidadEmpaque >= 1)
                {
                    unidadEmpaque = producto.UnidadEmpaque;
                }
                // Rounds up to whole boxes. Cantidad 25 with UnidadEmpaque 12 gives 25 / 12 =
                // 2.08, ceiling 3; with UnidadEmpaque 0 the divisor is 1, giving 25.
                double cantidadCaja = Math.Ceiling((double)producto.Cantidad / unidadEmpaque);
                

                c1 = new PdfPCell(new Phrase(new Chunk(producto.Clave, fuente1)));
                c1.Border = 0;
                c1.Colspan = 2;

                // Joins the description and the observation with ". "; a missing observation still
                // leaves the trailing ". ".
                c2 = new PdfPCell(new Phrase(new Chunk(producto.Descripcion + ". "+ (producto.Observacion?.Content ?? ""), fuente1)));
                c2.Colspan = 4;
                c2.Border = 0;
                tabla1.AddCell(new Phrase(new Chunk(producto.Cantidad.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(cantidadCaja.ToString("N2"), fuente1)));
                tabla1.AddCell(c1);
                tabla1.AddCell(c2);
                tabla1.AddCell(new Phrase(new Chunk(producto.UnidadEmpaque.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(producto.TotalDescuentoPorcentaje.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(producto.IEPS.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(producto.IVA.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(producto.CostoPorUnidad.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(costoCaja.ToString("N2"), fuente1)));
                tabla1.AddCell(new Phrase(new Chunk(producto.Subtotal.ToString("N2"), fuente1)));
            }
            return tabla1;
        }
    }
}
