/*
 * Draws a purchase header at the top of every page of a PDF through iText page events.
 * OnOpenDocument runs once first and sets up the shared font, the direct content and two
 * page-count templates. OnEndPage then rebuilds a seven-column table from the purchase and the
 * configured company data after each page and writes it at a fixed position. OnCloseDocument
 * writes the final page count into the templates once every page exists. Each handler catches its
 * own exceptions and logs them to the console, so a failure leaves a page without its header but
 * the rest of the document is still produced.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using Model;
using Model.Entities;
using Model.Helpers;
using System;

namespace Report.Compras
{
    /// <summary>
    /// The purchase and the configuration are fixed at construction, so every page gets the same
    /// header data.
    /// </summary>
    public class HeaderAndFooterCompraEvent : PdfPageEventHelper
    {
        /// <summary>
        /// The writer's direct content is set in OnOpenDocument and used by OnEndPage. If the event
        /// is attached after the document is opened, this stays null and each page's header fails
        /// into the catch.
        /// </summary>
        PdfContentByte cb;

        /// <summary>
        /// Both templates receive the total page count in OnCloseDocument, the only point where
        /// that number is known.
        /// </summary>
        PdfTemplate headerTemplate;
        PdfTemplate footerTemplate;
        AltaCompraSae compra;
        Configuracion config;
        /// <summary>
        /// Helvetica with the Windows-1252 encoding, not embedded. It stays null if CreateFont
        /// throws in OnOpenDocument.
        /// </summary>
        BaseFont bf = null;


        /// <summary>
        /// Neither argument is checked. A null purchase or configuration shows up later as an
        /// exception that OnEndPage catches and logs.
        /// </summary>
        public HeaderAndFooterCompraEvent(AltaCompraSae compra, Configuracion config)
        {
            this.compra = compra;
            this.config = config;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                // Sizes are in points and only bound what can be drawn inside each template, which
                // is room enough for a 12 pt page number.
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);
            }
            catch (DocumentException de)
            {
                // Only document and IO errors are caught here. Any other exception type leaves
                // this method and reaches the code that opens the document.
                Console.WriteLine($"Error al generar footer: {de}");
            }
            catch (System.IO.IOException ioe)
            {
                Console.WriteLine($"Error al generar footer: {ioe}");
            }
        }

        /// <summary>
        /// Runs after each page's body is finished, so the header is redrawn from scratch on every
        /// page with identical content.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {
                // The order number is formatted by MyHelpers.setFormatClaveSae with 21 before
                // display. An exception there, or a null compra, skips the whole header for this
                // page.
                string ordenSae = MyHelpers.setFormatClaveSae(compra.NumeroOrden, 21);
                base.OnEndPage(writer, document);
                //Creamos fuentes
                Font titulo = new Font(Font.FontFamily.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
                Font tituloBold = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
                // A 3 pt white font keeps the spacer row short and its blank text invisible. Only
                // the row's 0.5 pt black bottom border shows, as a rule under the company block.
                Font font = new Font(Font.FontFamily.HELVETICA, 3, Font.NORMAL, BaseColor.WHITE);

                //Creamos las fraseas a mostrar
                Phrase nombreEmpresa = new Phrase($"{config.DatosEmpresa?.Nombre}", tituloBold);
                // The ?. operator turns a missing DatosEmpresa into empty text, so the row still
                // prints, holding only the separating space.
                Phrase calleEmpresa = new Phrase($"{config.DatosEmpresa?.Calle} {config.DatosEmpresa?.Colonia}", titulo);

                Phrase folioCabecera = new Phrase($"Compra: {compra.Folio}", titulo);


                Phrase localidadEmpresa = new Phrase($"{config.DatosEmpresa?.Localidad} {config.DatosEmpresa?.Estado}", titulo);
                Phrase orden = new Phrase($"Orden: {ordenSae}", titulo);


                



                // Seven columns, and every row's colspans must total 7: header rows 7, 5+2, 5+2,
                // the 7-wide rule, then 1+4+2 per supplier row. An incomplete last row is not
                // drawn by WriteSelectedRows.
                PdfPTable table = new PdfPTable(7);
                PdfPCell horizontalLine = new PdfPCell(new Phrase(" ", font )){Colspan = 7, Border = 0, BorderWidthBottom = 0.5f, BorderColorBottom = BaseColor.BLACK};
                PdfPCell renglon1 = new PdfPCell(nombreEmpresa) { Colspan = 7 };
                PdfPCell renglon2 = new PdfPCell(calleEmpresa) { Colspan = 5 };
                PdfPCell renglon3 = new PdfPCell(folioCabecera) { Colspan = 2 };
                PdfPCell renglon4 = new PdfPCell(localidadEmpresa) { Colspan = 5 };
                PdfPCell renglon5 = new PdfPCell(orden) { Colspan = 2 };

               cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));
                cb.EndText();
                renglon1.HorizontalAlignment = Element.ALIGN_CENTER;
                renglon2.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon3.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon4.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon5.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon1.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon2.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon3.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon4.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon5.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                // Border 0 removes all four cell borders, so the company block reads as plain
                // text.
                renglon1.Border = 0;
                renglon2.Border = 0;
                renglon3.Border = 0;
                renglon4.Border = 0;
                renglon5.Border = 0;

                table.AddCell(renglon1);
                table.AddCell(renglon2);
                table.AddCell(renglon3);
                table.AddCell(renglon4);
                table.AddCell(renglon5);
                table.AddCell(horizontalLine);
                // A Chunk wrapping a VerticalPositionMark acts as glue. Placed between a label and
                // its colon, it pushes the colon to the right edge of the one-column cell, so the
                // colons of all labels line up.
                Chunk glue = new Chunk(new VerticalPositionMark());
                Paragraph pclaveProveedor = new Paragraph("Proveedor");
                pclaveProveedor.Add(new Chunk(glue));
                pclaveProveedor.Add(":");

                // The label paragraphs are built without a font, so they use iText's default font
                // rather than titulo.
                PdfPCell renglon11 = new PdfPCell(pclaveProveedor) { Border = 0, Colspan = 1 };
                // A null Proveedor gives empty name and key cells instead of an exception.
                PdfPCell renglon12 = new PdfPCell(new Phrase($"{compra.Proveedor?.Nombre}", titulo)) { Border = 0, Colspan = 4 };
                PdfPCell renglon13 = new PdfPCell(new Phrase($"{compra.Proveedor?.Clave}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon11);
                table.AddCell(renglon12);
                table.AddCell(renglon13);
                Paragraph pcalle = new Paragraph("Dirección");
                pcalle.Add(new Chunk(glue));
                pcalle.Add(":");
                PdfPCell renglon21 = new PdfPCell(pcalle) { Border = 0, Colspan = 1 };
                PdfPCell renglon22 = new PdfPCell(new Phrase($"{compra.Proveedor?.Calle}", titulo)) { Border = 0, Colspan = 4 };

                // ToShortDateString follows the current culture, so the date format depends on the
                // machine that builds the report.
                PdfPCell renglon23 = new PdfPCell(new Phrase($"Fecha Elab: {compra.FechaDoc.ToShortDateString()}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon21);
                table.AddCell(renglon22);
                table.AddCell(renglon23);

                //plocalidad
                Paragraph plocalidad = new Paragraph("Población");
                plocalidad.Add(new Chunk(glue));
                plocalidad.Add(":");
                PdfPCell renglon31 = new PdfPCell(plocalidad) { Border = 0, Colspan = 1 };
                PdfPCell renglon32 = new PdfPCell(new Phrase($"{compra.Proveedor?.Localidad}", titulo)) { Border = 0, Colspan = 4 };

                PdfPCell renglon33 = new PdfPCell(new Phrase($"Fecha Rec.: {compra.FechaRec.ToShortDateString()}", titulo)) { Border = 0, Colspan = 2 };

                table.AddCell(renglon31);
                table.AddCell(renglon32);
                table.AddCell(renglon33);

                Paragraph ptelefono = new Paragraph("Teléfono");
                ptelefono.Add(new Chunk(glue));
                ptelefono.Add(":");

                PdfPCell renglon41 = new PdfPCell(ptelefono) { Border = 0, Colspan = 1 };
                PdfPCell renglon42 = new PdfPCell(new Phrase($"{compra.Proveedor?.Telefono}", titulo)) { Border = 0, Colspan = 4 };

                PdfPCell renglon43 = new PdfPCell(new Phrase($"Fecha Venc: {compra.FechaPag.ToShortDateString()}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon41);
                table.AddCell(renglon42);
                table.AddCell(renglon43);

                //prfc
                Paragraph prfc = new Paragraph("R.F.C.");
                prfc.Add(new Chunk(glue));
                prfc.Add(":");

                PdfPCell renglon51 = new PdfPCell(prfc) { Border = 0, Colspan = 1 };
                PdfPCell renglon52 = new PdfPCell(new Phrase($"{compra.Proveedor?.Rfc}", titulo)) { Border = 0, Colspan = 4 };

                // A null reference prints the label with nothing after it.
                PdfPCell renglon53 = new PdfPCell(new Phrase($"REFERENCIA: {compra.ReferenciaProveedor}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon51);
                table.AddCell(renglon52);
                table.AddCell(renglon53);

                // The two empty cells fill five columns, which puts the credit-days cell in the
                // last two, as in the rows above.
                PdfPCell renglon61 = new PdfPCell(new Phrase("")) { Border = 0, Colspan = 1 };
                PdfPCell renglon62 = new PdfPCell(new Phrase("")) { Border = 0, Colspan = 4 };

                // Credit days come from MyHelpers.DiffInDays between the document date and the due
                // date. This phrase has no font argument, so it uses the default font.
                PdfPCell renglon63 = new PdfPCell(new Phrase($"Dias de credito: {MyHelpers.DiffInDays(compra.FechaDoc, compra.FechaPag)}")) { Border = 0, Colspan = 2 };
                table.AddCell(renglon61);
                table.AddCell(renglon62);
                table.AddCell(renglon63);

                int width = 80;
                // Page width minus 80, with the table drawn at x = 40, leaves 40 pt on each side.
                // For a 595 pt wide page the table is 515 pt wide. WriteSelectedRows needs
                // TotalWidth to lay out the columns.
                table.TotalWidth = document.PageSize.Width - width;
                table.WidthPercentage = 90;
                table.HorizontalAlignment = Element.ALIGN_CENTER;



                // Rows 0 to -1 means all rows. The table's top edge sits 30 pt below the top of
                // the page and the table grows downward, so the document's top margin must exceed
                // the table's height or body text runs under the header.
                table.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);



            }
            catch (Exception e)
            {
                // The failure is only logged. This page keeps its body without a header, and later
                // pages still try again.
                Console.WriteLine("Error: {0}", e);
            }

        }

        /// <summary>
        /// Fills both templates with the page count, writer.PageNumber - 1 once all pages exist. If
        /// OnOpenDocument failed, the templates are null and the error is only logged.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                base.OnCloseDocument(writer, document);
                headerTemplate.BeginText();
                headerTemplate.SetFontAndSize(bf, 12);
                headerTemplate.SetTextMatrix(0, 0);
                // When the document closes, PageNumber is already one past the last page. For
                // example, after 3 pages it reads 4, so 3 is written.
                headerTemplate.ShowText((writer.PageNumber - 1).ToString());
                headerTemplate.EndText();
                footerTemplate.BeginText();
                footerTemplate.SetFontAndSize(bf, 12);
                footerTemplate.SetTextMatrix(0, 0);
                footerTemplate.ShowText((writer.PageNumber - 1).ToString());
                footerTemplate.EndText();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e);
            }
        }
    }
}
