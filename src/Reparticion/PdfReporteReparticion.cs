/*
 * Writes a distribution document to a PDF file at a given path. `build` opens a Letter document
 * with margins that leave room at the top for the header page event and at the bottom for a totals
 * block. It attaches `HeaderAndFooterReparticionEvent` before opening, then adds the product
 * table, which can flow over several pages. Finally it draws the totals table at a fixed position
 * on the page current after the products. The totals block shows the observations, the text from
 * `ConvertNumberToLetter.parse(0)`, and subtotal, discount, VAT (IVA), excise tax (IEPS) and total
 * rows whose amounts are all fixed at zero. `build` has no catch, so file or rendering exceptions
 * reach the caller.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Report.Reparticion
{
    public class PdfReporteReparticion
    {
        public Boolean build(AltaReparticionMercancia reparticion, Configuracion config, string path)
        {
            bool result = false;

            // `FileMode.Create` replaces any existing file at `path`, and `FileShare.None` keeps
            // others out of it while it is written.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Left and right margins of -30 let the flowing content extend 30 pt past each
                // page edge. The top margin of 170 leaves space for the event's header, and the
                // bottom margin of 110 keeps the flowing table clear of the totals block.
                using (Document doc = new Document(PageSize.LETTER, -30, -30, 170, 110))
                {
                    //instanciando
                    PdfWriter writer = PdfWriter.GetInstance(doc, fs);

                    // The event must be attached before `doc.Open()`, because opening is what
                    // fires `OnOpenDocument` and creates the font and templates the event uses
                    // later.
                    writer.PageEvent = new HeaderAndFooterReparticionEvent(reparticion, config);
                    //abriendo el Documento
                    doc.Open();
                    //traer el area dibujable del documento
                    Rectangle pageSize = doc.PageSize;
                    //traer el contenido del pdf
                    PdfContentByte cb = writer.DirectContent;

                    // `doc.Add` splits the table across pages as needed, and each finished page
                    // triggers the header event.
                    PdfPTable table = printTable(reparticion.Partidas.ToList());
                    doc.Add(table);

                    PdfPTable tablefooter = printTableFooter(reparticion);
                    // Width is page width minus 60, for example 552 pt on Letter. The table's top
                    // edge is at y = 100, inside the 110 pt bottom margin, on whatever page is
                    // current after the product table.
                    tablefooter.TotalWidth = pageSize.Width - 60f;
                    tablefooter.WriteSelectedRows(0, -1, pageSize.GetLeft(30), pageSize.GetBottom(100), cb);


                    // Closing fires `OnCloseDocument`, which writes the page count into the
                    // event's templates.
                    doc.Close();
                }
                // Set only after the document block completes. An exception skips it and
                // propagates out of `build`.
                result = true;

            }
            return result;
        }
        /// <summary>
        /// The table uses a 30-column grid, and every row must add up to 30. Rows are: a rule of
        /// 30; then comments 15, label 5, colon 2 and value 8. The 15-column words cell then spans
        /// five rows, so each of the Descuento, I.V.A., I.E.P.S., rule and Total rows adds only 15
        /// columns.
        /// </summary>
        private PdfPTable printTableFooter(AltaReparticionMercancia reparticion)
        {
            PdfPTable table = new PdfPTable(30);
            var footerFontBold = FontFactory.GetFont("Helvetica-Bold", 8);
            var footerFontNormal = FontFactory.GetFont("Helvetica", 8);
            var footerFontNormal2 = FontFactory.GetFont("Helvetica", 3);

            ConvertNumberToLetter convert = new ConvertNumberToLetter();

            // The amount converted to words is the constant 0 here, matching the zero totals
            // below.
            string numeroPesos = convert.parse(0);
            PdfPCell breakLine2 = new PdfPCell(new Phrase(new Chunk("", footerFontNormal2)));
            breakLine2.Border = 0;
            PdfPCell breakLine = new PdfPCell(new Phrase(new Chunk("", footerFontNormal2)));
            breakLine.Border = 0;
            breakLine.BorderWidthBottom = 0.5f;
            breakLine.BorderColorBottom = BaseColor.BLACK;
            breakLine.Colspan = 30;
            table.AddCell(breakLine);
            PdfPCell comentarios = new PdfPCell(new Phrase(new Chunk(reparticion.Observaciones, footerFontNormal)));
            comentarios.Border = 0;
            comentarios.Colspan = 15;
            table.AddCell(comentarios);
            PdfPCell subtotal = new PdfPCell(new Phrase(new Chunk("Subtotal", footerFontBold)));
            subtotal.Border = 0;
            subtotal.Colspan = 5;
            PdfPCell auxsubtitulo = new PdfPCell(new Phrase(new Chunk(" :", footerFontBold)));
            auxsubtitulo.Border = 0;
            auxsubtitulo.Colspan = 2;
            auxsubtitulo.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            // `0f` is formatted with `N2` in the current culture, giving "0.00" under cultures
            // such as en-US.
            PdfPCell subtotalvalor = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", 0f.ToString("N2")), footerFontNormal)));
            subtotalvalor.Border = 0;
            subtotalvalor.Colspan = 8;
            table.AddCell(subtotal);
            table.AddCell(auxsubtitulo);
            table.AddCell(subtotalvalor);

            PdfPCell cellnumeroletras = new PdfPCell(new Phrase(new Chunk(numeroPesos, footerFontNormal)));
            cellnumeroletras.Border = 0;
            cellnumeroletras.Colspan = 15;
            cellnumeroletras.Rowspan = 5;
            table.AddCell(cellnumeroletras);

            subtotal = new PdfPCell(new Phrase(new Chunk("Descuento", footerFontBold)));
            subtotal.Border = 0;
            subtotal.Colspan = 5;
            subtotalvalor = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", 0f.ToString("N2")), footerFontNormal)));
            subtotalvalor.Border = 0;
            subtotalvalor.Colspan = 8;
            table.AddCell(subtotal);
            table.AddCell(auxsubtitulo);
            table.AddCell(subtotalvalor);

            subtotal = new PdfPCell(new Phrase(new Chunk("I.V.A.", footerFontBold)));
            subtotal.Border = 0;
            subtotal.Colspan = 5;
            subtotalvalor = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", 0f.ToString("N2")), footerFontNormal)));
            subtotalvalor.Border = 0;
            subtotalvalor.Colspan = 8;
            table.AddCell(subtotal);
            table.AddCell(auxsubtitulo);
            table.AddCell(subtotalvalor);

            subtotal = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", footerFontBold)));
            subtotal.Border = 0;
            subtotal.Colspan = 5;
            subtotalvalor = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", 0f.ToString("N2")), footerFontNormal)));
            subtotalvalor.Border = 0;
            subtotalvalor.Colspan = 8;
            table.AddCell(subtotal);
            table.AddCell(auxsubtitulo);
            table.AddCell(subtotalvalor);

            // This row fills the 15 columns beside the words cell: a 7-column blank under the
            // label and colon, then an 8-column rule under the values.
            breakLine2.Colspan = 7;
            breakLine.Colspan = 8;
            table.AddCell(breakLine2);
            table.AddCell(breakLine);

            breakLine2.Colspan = 15;
            // The Total row uses ":$" in place of the " :" cell used in the rows above.
            PdfPCell signoPesos = new PdfPCell(new Phrase(new Chunk(":$", footerFontBold)));
            signoPesos.Border = 0;
            signoPesos.Colspan = 2;
            signoPesos.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            subtotal = new PdfPCell(new Phrase(new Chunk("Total", footerFontBold)));
            subtotal.Border = 0;
            subtotal.Colspan = 5;
            subtotalvalor = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", 0f.ToString("N2")), footerFontNormal)));
            subtotalvalor.Border = 0;
            subtotalvalor.Colspan = 8;
            table.AddCell(subtotal);
            table.AddCell(signoPesos);
            table.AddCell(subtotalvalor);

            return table;
        }
        /// <summary>
        /// Columns are key 2, description 2 and nine single columns, totalling 13. The header
        /// titles sit between two rules. With an empty product list, only those three rows are
        /// produced.
        /// </summary>
        private PdfPTable printTable(List<AltaReparticionMercancia_Producto> productos)
        {
            int numCols = 13;

            PdfPTable table = new PdfPTable(numCols);
            table.DefaultCell.Border = PdfPCell.NO_BORDER;

            var headFontBold = FontFactory.GetFont("Helvetica-Bold", 8);
            var bodyFontNormal = FontFactory.GetFont("Helvetica", 8);
            var footerFontNormal2 = FontFactory.GetFont("Helvetica", 3);
            PdfPCell cell = new PdfPCell(new Phrase(new Chunk("Clave", headFontBold)));
            cell.Border = 0;
            cell.Colspan = 2;
            PdfPCell cell2 = new PdfPCell(new Phrase(new Chunk("Descripción", headFontBold)));
            cell2.Border = 0;
            cell2.Colspan = 2;

            PdfPCell breakLine = new PdfPCell(new Phrase(" ", footerFontNormal2));
            breakLine.Colspan = numCols;
            breakLine.Border = 0;
            breakLine.BorderWidthBottom = 0.5f;
            breakLine.BorderColorBottom = BaseColor.BLACK;
            table.AddCell(breakLine);
            table.AddCell(cell);
            table.AddCell(cell2);
            // Cells added from a bare `Phrase` take their style from `DefaultCell`, whose border
            // was cleared above.
            table.AddCell(new Phrase(new Chunk("U.E.", headFontBold)));
            table.AddCell(new Phrase(new Chunk("Linea", headFontBold)));
            table.AddCell(new Phrase(new Chunk("Prov1", headFontBold)));
            table.AddCell(new Phrase(new Chunk("R. CM(Pz)", headFontBold)));
            table.AddCell(new Phrase(new Chunk("R. CM(Cj)", headFontBold)));
            table.AddCell(new Phrase(new Chunk("R. CB(Pz)", headFontBold)));
            table.AddCell(new Phrase(new Chunk("R. CB(Cj)", headFontBold)));
            table.AddCell(new Phrase(new Chunk("R. FM(Pz)", headFontBold)));
            table.AddCell(new Phrase(new Chunk("R. FM(Cj)", headFontBold)));

            table.AddCell(breakLine);
            foreach (AltaReparticionMercancia_Producto producto in productos)
            {
                cell = new PdfPCell(new Phrase(new Chunk(producto.Producto, bodyFontNormal)));
                cell.Border = 0;
                cell.Colspan = 2;
                // Each description gets ". " appended after it.
                cell2 = new PdfPCell(new Phrase(new Chunk(producto.Descripcion + ". ", bodyFontNormal)));
                cell2.Colspan = 2;
                cell2.Border = 0;


                table.AddCell(cell);
                table.AddCell(cell2);
                // UnidadEmpaque is printed as it is, with no number format.
                table.AddCell(new Phrase(new Chunk(producto.UnidadEmpaque.ToString(), bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.LineaProducto, bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.Proveedor1, bodyFontNormal)));
                // Quantities use `N2`: two decimals plus group separators. For example, 1234.5
                // prints as "1,234.50" under en-US.
                table.AddCell(new Phrase(new Chunk(producto.CantidadCM.ToString("N2"), bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.CantidadCMCJ.ToString("N2"), bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.CantidadCB.ToString("N2"), bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.CantidadCBCJ.ToString("N2"), bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.CantidadFM.ToString("N2"), bodyFontNormal)));
                table.AddCell(new Phrase(new Chunk(producto.CantidadFMCJ.ToString("N2"), bodyFontNormal)));
            
               
            }

            return table;
        }
    }


}
