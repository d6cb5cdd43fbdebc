/*
 * Draws a header for a quotation on every page of a PDF, using iTextSharp page events that the
 * writer calls in order. The constructor stores the quote and the configuration. OnOpenDocument
 * then creates the font, takes the direct content and creates two templates. OnEndPage builds a
 * seven-column table from the company data and the quote's client data, and writes it at fixed
 * coordinates over each finished page. OnCloseDocument writes the total page count into both
 * templates. Every handler catches its own exceptions and writes them to the console, so a failure
 * drops output but never stops the document.
 */
namespace Report.Facturas
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using Model.Entities;
    using System;
    using System.IO;
    using iTextSharp.text.pdf.draw;

    /// <summary>
    /// Class HeaderAndFooterCotizacionEvent.
    /// Implements the <see cref="iTextSharp.text.pdf.PdfPageEventHelper" />
    /// </summary>
    /// <seealso cref="iTextSharp.text.pdf.PdfPageEventHelper" />
    public class HeaderAndFooterCotizacionEvent : PdfPageEventHelper
    {
        /// <summary>
        /// Non-embedded Helvetica with CP1252 encoding, created in OnOpenDocument; it stays null if
        /// that creation fails.
        /// </summary>
        BaseFont bf = null;
        /// <summary>
        /// Same object as writer.DirectContent, so whatever is drawn on it sits over the page's
        /// regular content; it is assigned only in OnOpenDocument.
        /// </summary>
        private PdfContentByte cb;
        /// <summary>
        /// Filled with the total page count in OnCloseDocument; the box is 100 by 100 points for
        /// the header and 50 by 50 for the footer, and text outside it is clipped.
        /// </summary>
        private PdfTemplate headerTemplate;
        private PdfTemplate footerTemplate;
        /// <summary>
        /// Read again on every OnEndPage call for folio, dates, order and client fields.
        /// </summary>
        private AltaCotizacionSae cotizacion;
        /// <summary>
        /// Source of the company name and address lines; a null value here makes every page's
        /// header throw and be logged.
        /// </summary>
        private Configuracion config;

        /// <summary>
        /// Register the instance as the writer's page event before the document is opened;
        /// otherwise OnOpenDocument never runs and cb stays null.
        /// </summary>
        public HeaderAndFooterCotizacionEvent(AltaCotizacionSae cotizacion, Configuracion config)
        {
            this.cotizacion = cotizacion;
            this.config = config;
        }

        #region ..Metodos ITextSharp PdfEvents Override..

        /// <summary>
        /// Called when [open document].
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="document">The document.</param>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);
            }
            catch (DocumentException de)
            {
                // Failures are only printed; the fields left null make the later header and
                // page-count drawing throw, which those handlers also catch and log.
                Console.WriteLine(String.Format("Error al generar footer: {0}", de));
            }
            catch (IOException ioe)
            {
                Console.WriteLine(String.Format("Error al generar footer: {0}", ioe));
            }
        }

        /// <summary>
        /// Called when a page is finished, just before being written to the document.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="document"></param>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {
                base.OnEndPage(writer, document);


                // Fonts and the whole table are rebuilt for each page; the 3-point white font
                // keeps the rule row's single space invisible and very short.
                Font black = new Font(Font.FontFamily.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
                Font blackBb = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
                Font white = new Font(Font.FontFamily.HELVETICA, 3, Font.NORMAL, BaseColor.WHITE);

                // The ?. on DatosEmpresa turns a missing company record into empty text instead of
                // an exception, but config itself is not guarded.
                Phrase EmpresaNombre = new Phrase($"{this.config.DatosEmpresa?.Nombre}", blackBb);
                Phrase EmpresaCalle = new Phrase($"{this.config.DatosEmpresa?.Calle} {this.config.DatosEmpresa?.Colonia}", black);
                Phrase EmpresaFolio = new Phrase($"Cotizacion {this.cotizacion.Folio}", black);
                Phrase EmpresaEstado = new Phrase($"{this.config.DatosEmpresa?.Localidad} {this.config.DatosEmpresa?.Estado}", black);
                Phrase Copia = new Phrase($"C O P I A: ", black);

                // Seven equal columns; the colspans of each row add up to exactly 7 (7, 5+2, 5+2,
                // 7, then five rows of 1+4+2), so a changed span has to be balanced inside its row
                // or later cells shift into the wrong row.
                PdfPTable Encabezado = new PdfPTable(7);

                // Border = 0 runs before BorderWidthBottom in this initializer, and a positive
                // bottom width turns only the bottom side back on, giving a 0.5-point black rule;
                // reversing the two would remove it.
                PdfPCell Linea = new PdfPCell(new Phrase(" ", white))
                {
                    Colspan = 7,
                    Border = 0,
                    BorderWidthBottom = 0.5F,
                    BorderColorBottom = BaseColor.BLACK
                };

                PdfPCell Empresa = new PdfPCell(EmpresaNombre)
                {
                    Colspan = 7,

                };

                PdfPCell Direccion = new PdfPCell(EmpresaCalle)
                {
                    Colspan = 5
                };


                PdfPCell Folio = new PdfPCell(EmpresaFolio)
                {
                    Colspan = 2
                };

                PdfPCell Localidad = new PdfPCell(EmpresaEstado)
                {
                    Colspan = 5
                };

                PdfPCell Copy = new PdfPCell(Copia)
                {
                    Colspan = 2
                };

                //atributos datos de la cabecera
                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));


                cb.EndText();

                Empresa.HorizontalAlignment = Element.ALIGN_CENTER;
                Direccion.HorizontalAlignment = Element.ALIGN_LEFT;
                Folio.HorizontalAlignment = Element.ALIGN_LEFT;
                Localidad.HorizontalAlignment = Element.ALIGN_LEFT;
                Copy.HorizontalAlignment = Element.ALIGN_LEFT;

                Empresa.VerticalAlignment = Element.ALIGN_MIDDLE;
                Direccion.VerticalAlignment = Element.ALIGN_MIDDLE;
                Folio.VerticalAlignment = Element.ALIGN_MIDDLE;
                Localidad.VerticalAlignment = Element.ALIGN_MIDDLE;
                Copy.VerticalAlignment = Element.ALIGN_MIDDLE;

                Empresa.Border = 0;
                Direccion.Border = 0;
                Folio.Border = 0;
                Localidad.Border = 0;
                Copy.Border = 0;

                // The table fills rows left to right and starts a new row once 7 columns are
                // taken: the name alone, then address with folio, then locality with the copy
                // label, then the rule.
                Encabezado.AddCell(Empresa);
                Encabezado.AddCell(Direccion);
                Encabezado.AddCell(Folio);
                Encabezado.AddCell(Localidad);
                Encabezado.AddCell(Copy);
                Encabezado.AddCell(Linea);

                // As a chunk, VerticalPositionMark acts as a separator that pushes the text after
                // it to the right edge of the cell, so each label's colon lines up at the right of
                // the label column; each label wraps it in a fresh Chunk.
                Chunk TextToDots = new Chunk(new VerticalPositionMark());

                // Labels use the Paragraph's default font, not the black font used for the values.
                Paragraph ClienteLabel = new Paragraph("Cliente");
                ClienteLabel.Add(new Chunk(TextToDots));
                ClienteLabel.Add(":");

                PdfPCell ClienteLblHolder = new PdfPCell(ClienteLabel);
                // The ?. on ClienteSae prints an empty name and key for a quote without client
                // data; the quote itself is not null-checked.
                PdfPCell ClienteHolder = new PdfPCell(new Phrase($"{this.cotizacion.ClienteSae?.NOMBRE}", black));
                PdfPCell ClaveHolder = new PdfPCell(new Phrase($"{this.cotizacion.ClienteSae?.CLAVE}", black));

                ClienteLblHolder.Border = 0;
                ClienteLblHolder.Colspan = 1;

                ClienteHolder.Border = 0;
                ClienteHolder.Colspan = 4;

                ClaveHolder.Border = 0;
                ClaveHolder.Colspan = 2;

                Encabezado.AddCell(ClienteLblHolder);
                Encabezado.AddCell(ClienteHolder);
                Encabezado.AddCell(ClaveHolder);


                Paragraph DirLabel = new Paragraph("Dirección");
                DirLabel.Add(new Chunk(TextToDots));
                DirLabel.Add(":");

                PdfPCell DirLblHolder = new PdfPCell(DirLabel);
                PdfPCell DirHolder = new PdfPCell(new Phrase($"{this.cotizacion.ClienteSae?.CALLE}", black));
                // ToShortDateString follows the current thread culture, so the same date can print
                // as day/month or month/day depending on the machine.
                PdfPCell FechaElabHolder = new PdfPCell(new Phrase($"Fecha Elab: {this.cotizacion.Fecha.ToShortDateString()}", black));

                DirLblHolder.Border = 0;
                DirLblHolder.Colspan = 1;

                DirHolder.Border = 0;
                DirHolder.Colspan = 4;

                FechaElabHolder.Border = 0;
                FechaElabHolder.Colspan = 2;

                Encabezado.AddCell(DirLblHolder);
                Encabezado.AddCell(DirHolder);
                Encabezado.AddCell(FechaElabHolder);

                Paragraph PobLabel = new Paragraph("Población");
                PobLabel.Add(new Chunk(TextToDots));
                PobLabel.Add(":");

                PdfPCell PobLblHolder = new PdfPCell(PobLabel);
                PdfPCell PobHolder = new PdfPCell(new Phrase($"{this.cotizacion.ClienteSae?.LOCALIDAD}", black));
                // Empty filler that completes the Población row to 7 columns.
                PdfPCell BlankHolder = new PdfPCell(new Phrase($"", black));

                PobLblHolder.Border = 0;
                PobLblHolder.Colspan = 1;

                PobHolder.Border = 0;
                PobHolder.Colspan = 4;

                BlankHolder.Border = 0;
                BlankHolder.Colspan = 2;

                Encabezado.AddCell(PobLblHolder);
                Encabezado.AddCell(PobHolder);
                Encabezado.AddCell(BlankHolder);

                Paragraph TelLabel = new Paragraph("Teléfono");
                TelLabel.Add(new Chunk(TextToDots));
                TelLabel.Add(":");

                PdfPCell TelLblHolder = new PdfPCell(TelLabel);
                PdfPCell TelHolder = new PdfPCell(new Phrase($"{this.cotizacion.ClienteSae?.TELEFONO}", black));
                PdfPCell FechaEntregaHolder = new PdfPCell(new Phrase($"Fecha Ent.: {this.cotizacion.Entrega.ToShortDateString()}", black));

                TelLblHolder.Border = 0;
                TelLblHolder.Colspan = 1;

                TelHolder.Border = 0;
                TelHolder.Colspan = 4;

                FechaEntregaHolder.Border = 0;
                FechaEntregaHolder.Colspan = 2;

                Encabezado.AddCell(TelLblHolder);
                Encabezado.AddCell(TelHolder);
                Encabezado.AddCell(FechaEntregaHolder);

                Paragraph RFCLabel = new Paragraph("R.F.C.");
                RFCLabel.Add(new Chunk(TextToDots));
                RFCLabel.Add(":");

                PdfPCell RFCLblHolder = new PdfPCell(RFCLabel);
                PdfPCell RFCHolder = new PdfPCell(new Phrase($"{this.cotizacion.ClienteSae?.RFC}", black));
                // A null SuPedido interpolates as empty text, leaving just "PEDIDO: ".
                PdfPCell PedidoHolder = new PdfPCell(new Phrase($"PEDIDO: {this.cotizacion.SuPedido}", black));

                RFCLblHolder.Border = 0;
                RFCLblHolder.Colspan = 1;

                RFCHolder.Border = 0;
                RFCHolder.Colspan = 4;

                PedidoHolder.Border = 0;
                PedidoHolder.Colspan = 2;

                Encabezado.AddCell(RFCLblHolder);
                Encabezado.AddCell(RFCHolder);
                Encabezado.AddCell(PedidoHolder);


                // WriteSelectedRows sizes the table from TotalWidth: on a 595-point-wide A4 page
                // that is 515 points, and starting at x = 40 it leaves 40 points on each side.
                Encabezado.TotalWidth = (document.PageSize.Width - 80F);
                Encabezado.WidthPercentage = 90;
                Encabezado.HorizontalAlignment = Element.ALIGN_CENTER;
                // Rows 0 to -1 selects all rows; the top edge sits 30 points below the page top
                // (812 on an 842-point A4 page) and the table grows downward without moving body
                // text, so the document's top margin must leave room for it.
                Encabezado.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
            }
            catch (Exception e)
            {
                // A failure leaves this page without its header, but later pages are still
                // attempted.
                Console.WriteLine("Error: {0}", e);
            }

        }

        //Llamado al cierre del documento.
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                // At close, PageNumber is one past the number of the last page; the templates
                // record PageNumber - 1 as the total page count.
                base.OnCloseDocument(writer, document);
                // Template content can still be written after the pages that use it are finished,
                // which is why the total is filled in only here, once every page exists.
                headerTemplate.BeginText();
                headerTemplate.SetFontAndSize(bf, 12);
                // The baseline starts at the template's bottom-left corner.
                headerTemplate.SetTextMatrix(0, 0);
                //Numeramos el encabezado con el numero total de paginas
                headerTemplate.ShowText((writer.PageNumber - 1).ToString());
                headerTemplate.EndText();

                footerTemplate.BeginText();
                footerTemplate.SetFontAndSize(bf, 12);
                footerTemplate.SetTextMatrix(0, 0);
                //Numeramos el pié del documento con el numero total de paginas
                footerTemplate.ShowText((writer.PageNumber - 1).ToString());
                footerTemplate.EndText();
            }
            catch (Exception e)
            {
                // If OnOpenDocument failed, the templates are null; that exception lands here and
                // the count is simply missing.
                Console.WriteLine("Error: {0}", e);
            }
        }

        #endregion       

    }
}
