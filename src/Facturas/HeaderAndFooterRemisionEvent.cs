/*
 * Draws a fixed header on each page of a remisión PDF using iText's page-event hooks, driven by an
 * AltaFacturaRemisionSae and the Configuracion. OnOpenDocument prepares the shared font, the
 * canvas and two templates, and it must run before the per-page handler. OnEndPage builds a
 * seven-column table on every page and writes it at an absolute position near the top of the page.
 * The table holds the company identity, the remisión folio and five customer rows. OnCloseDocument
 * fills both templates with the final page count after the last page. Every exception is caught
 * and logged to the console, never rethrown.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using Model.Entities;
using System;
using System.IO;

namespace Report.Facturas
{
    /// <summary>
    /// The instance has to be set as the writer's PageEvent before Document.Open so that
    /// OnOpenDocument initializes the fields.
    /// </summary>
    public class HeaderAndFooterRemisionEvent : PdfPageEventHelper
    {
        /// <summary>
        /// Direct-content canvas taken in OnOpenDocument and shared with the per-page drawing.
        /// </summary>
        private PdfContentByte cb;

        /// <summary>
        /// Blank until OnCloseDocument writes the page total into both.
        /// </summary>
        private PdfTemplate headerTemplate, footerTemplate;

        /// <summary>
        /// Non-embedded Helvetica with CP1252 encoding. It stays null if font creation fails.
        /// </summary>
        private BaseFont bf = null;

        private AltaFacturaRemisionSae remision;

        private Configuracion config;

        /// <summary>
        /// Both arguments are stored unchecked. A null one makes OnEndPage throw, log, and skip the
        /// header for that page.
        /// </summary>
        public HeaderAndFooterRemisionEvent(AltaFacturaRemisionSae remision,
            Configuracion config)
        {
            this.remision = remision;
            this.config = config;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                // A failure here is only logged, which leaves bf, cb and the templates null for
                // the later handlers.
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100); ;
                footerTemplate = cb.CreateTemplate(50, 50); ;
            }
            catch (iTextSharp.text.DocumentException de)
            {
                Console.WriteLine($"Error al generar footer: {de}");
            }
            catch (System.IO.IOException ioe)
            {
                Console.WriteLine($"Error al generar footer: {ioe}");
            }
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {
                base.OnEndPage(writer, document);

                Font fontReg = new Font(Font.FontFamily.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
                Font fontNegCap = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
                // White 3-point text keeps the rule row nearly flat, so only its 0.5-point black
                // bottom border shows as a line.
                Font fontWhite = new Font(Font.FontFamily.HELVETICA, 3, Font.NORMAL, BaseColor.WHITE);
                Phrase nombreEmpresa = new Phrase($"{config.DatosEmpresa?.Nombre}", fontNegCap);
                Phrase domiEmpresa = new Phrase($"{config.DatosEmpresa?.Calle} {config.DatosEmpresa?.Colonia}", fontReg);
                // The folio is printed after the fixed word "Remision". Company fields above use
                // ?., so a missing DatosEmpresa prints blanks.
                Phrase folioReporte = new Phrase($"Remision {remision.Folio}", fontReg);
                Phrase localidadEmpresa = new Phrase($"{config.DatosEmpresa?.Localidad} {config.DatosEmpresa?.Estado}", fontReg);
                Phrase copia = new Phrase("C O P I A: ", fontReg);

                // Colspans per row add up to seven: 7, 5+2, 5+2, 7, then 1+4+2 for each customer
                // row. Unbalanced spans would shift cells into following rows.
                PdfPTable tabla1 = new PdfPTable(7);
                PdfPCell linea = new PdfPCell(new Phrase(" ", fontWhite));
                linea.Colspan = 7;
                linea.Border = 0;
                linea.BorderWidthBottom = 0.5f;
                linea.BorderColorBottom = BaseColor.BLACK;

                PdfPCell celda = new PdfPCell(nombreEmpresa);
                celda.Colspan = 7;
                PdfPCell celda0 = new PdfPCell(domiEmpresa);
                celda0.Colspan = 5;
                PdfPCell celda1 = new PdfPCell(folioReporte);
                celda1.Colspan = 2;
                PdfPCell celda2 = new PdfPCell(localidadEmpresa);
                celda2.Colspan = 5;
                PdfPCell celda3 = new PdfPCell(copia);
                celda3.Colspan = 2;

                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));

                cb.EndText();

                celda.HorizontalAlignment = Element.ALIGN_CENTER;
                celda0.HorizontalAlignment = Element.ALIGN_LEFT;
                celda1.HorizontalAlignment = Element.ALIGN_LEFT;
                celda2.HorizontalAlignment = Element.ALIGN_LEFT;
                celda3.HorizontalAlignment = Element.ALIGN_LEFT;

                celda.VerticalAlignment = Element.ALIGN_MIDDLE;
                celda0.VerticalAlignment = Element.ALIGN_MIDDLE;
                celda1.VerticalAlignment = Element.ALIGN_MIDDLE;
                celda2.VerticalAlignment = Element.ALIGN_MIDDLE;
                celda3.VerticalAlignment = Element.ALIGN_MIDDLE;

                celda.Border = 0;
                celda0.Border = 0;
                celda1.Border = 0;
                celda2.Border = 0;
                celda3.Border = 0;

                // Add order sets the layout: name, address beside the folio, locality beside the
                // COPIA label, then the rule.
                tabla1.AddCell(celda);
                tabla1.AddCell(celda0);
                tabla1.AddCell(celda1);
                tabla1.AddCell(celda2);
                tabla1.AddCell(celda3);
                tabla1.AddCell(linea);

                //Chunk separador
                Chunk glue = new Chunk(new VerticalPositionMark());

                //Cliente
                Paragraph parr00 = new Paragraph("Cliente");
                // The glue chunk pushes the colon to the cell's right edge, so every label row
                // ends in an aligned colon.
                parr00.Add(new Chunk(glue));
                parr00.Add(":");
                PdfPCell cell000 = new PdfPCell(parr00);
                // A null ClienteSae prints blank customer fields while each row keeps its three
                // cells.
                PdfPCell cell001 = new PdfPCell(new Phrase($"{remision.ClienteSae?.NOMBRE}", fontReg));
                PdfPCell cell002 = new PdfPCell(new Phrase($"{remision.ClienteSae?.CLAVE}", fontReg));
                cell000.Border = 0;
                cell000.Colspan = 1;
                cell001.Border = 0;
                cell001.Colspan = 4;
                cell002.Border = 0;
                cell002.Colspan = 2;
                tabla1.AddCell(cell000);
                tabla1.AddCell(cell001);
                tabla1.AddCell(cell002);

                //Direccion
                Paragraph parr10 = new Paragraph("Dirección");
                parr10.Add(new Chunk(glue));
                parr10.Add(":");
                PdfPCell cell010 = new PdfPCell(parr10);
                PdfPCell cell011 = new PdfPCell(new Phrase($"{remision.ClienteSae?.CALLE}", fontReg));
                // Short-date text follows the current thread culture.
                PdfPCell cell012 = new PdfPCell(new Phrase($"Fecha Elab: {remision.Fecha.ToShortDateString()}", fontReg));
                cell010.Border = 0;
                cell010.Colspan = 1;
                cell011.Border = 0;
                cell011.Colspan = 4;
                cell012.Border = 0;
                cell012.Colspan = 2;
                tabla1.AddCell(cell010);
                tabla1.AddCell(cell011);
                tabla1.AddCell(cell012);

                //Poblacion
                Paragraph parr20 = new Paragraph("Población");
                parr20.Add(new Chunk(glue));
                parr20.Add(":");
                PdfPCell cell020 = new PdfPCell(parr20);
                PdfPCell cell021 = new PdfPCell(new Phrase($"{remision.ClienteSae?.LOCALIDAD}", fontReg));
                // Empty cell that completes the seven-column row so the Teléfono row starts
                // cleanly.
                PdfPCell cell022 = new PdfPCell(new Phrase("", fontReg));
                cell020.Border = 0;
                cell020.Colspan = 1;
                cell021.Border = 0;
                cell021.Colspan = 4;
                cell022.Border = 0;
                cell022.Colspan = 2;
                tabla1.AddCell(cell020);
                tabla1.AddCell(cell021);
                tabla1.AddCell(cell022);

                //Telefono
                Paragraph parr30 = new Paragraph("Teléfono");
                parr30.Add(new Chunk(glue));
                parr30.Add(":");
                PdfPCell cell030 = new PdfPCell(parr30);
                PdfPCell cell031 = new PdfPCell(new Phrase($"{remision.ClienteSae?.TELEFONO}", fontReg));
                PdfPCell cell032 = new PdfPCell(new Phrase($"Fecha Ent.: {remision.Entrega.ToShortDateString()}", fontReg));
                cell030.Border = 0;
                cell030.Colspan = 1;
                cell031.Border = 0;
                cell031.Colspan = 4;
                cell032.Border = 0;
                cell032.Colspan = 2;
                tabla1.AddCell(cell030);
                tabla1.AddCell(cell031);
                tabla1.AddCell(cell032);

                //RFC
                Paragraph parr40 = new Paragraph("R.F.C.");
                parr40.Add(new Chunk(glue));
                parr40.Add(":");
                PdfPCell cell040 = new PdfPCell(parr40);
                PdfPCell cell041 = new PdfPCell(new Phrase($"{remision.ClienteSae?.RFC}", fontReg));
                PdfPCell cell042 = new PdfPCell(new Phrase($"PEDIDO: {remision.SuPedido}", fontReg));
                cell040.Border = 0;
                cell040.Colspan = 1;
                cell041.Border = 0;
                cell041.Colspan = 4;
                cell042.Border = 0;
                cell042.Colspan = 2;
                tabla1.AddCell(cell040);
                tabla1.AddCell(cell041);
                tabla1.AddCell(cell042);


                // WriteSelectedRows needs an absolute TotalWidth. A 595-point page gives 515,
                // which centers the table between x = 40 and x = 555.
                tabla1.TotalWidth = document.PageSize.Width - 80f;
                tabla1.WidthPercentage = 90;
                tabla1.HorizontalAlignment = Element.ALIGN_CENTER;
                // All rows (0 to -1) are drawn with the top edge 30 points below the page top,
                // outside the margin flow, so body content does not move down to make room.
                tabla1.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
            }
            catch (Exception exe)
            {
                Console.WriteLine("Error: {0}", exe);
            }
        }

        /// <summary>
        /// Runs after the last page. writer.PageNumber at this point is one past the page count.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                base.OnCloseDocument(writer, document);

                headerTemplate.BeginText();
                headerTemplate.SetFontAndSize(bf, 12);
                headerTemplate.SetTextMatrix(0, 0);
                // After a 2-page document PageNumber is 3, so "2" is drawn at the template origin.
                headerTemplate.ShowText((writer.PageNumber - 1).ToString());
                headerTemplate.EndText();

                footerTemplate.BeginText();
                footerTemplate.SetFontAndSize(bf, 12);
                footerTemplate.SetTextMatrix(0, 0);
                // Same total for the footer template. Null templates from a failed open are caught
                // and logged here.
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
