/*
 * Draws the page header of a purchase-order PDF as an iText page event: once registered on the
 * writer, iText calls OnOpenDocument when the document opens, OnEndPage as each page finishes and
 * OnCloseDocument at close. OnOpenDocument prepares the Helvetica font, the writer's direct
 * content and two page-count templates that the other handlers share. OnEndPage builds a
 * seven-column borderless table from the company data in the configuration and the order and
 * supplier data, and writes it at fixed coordinates near the top of every page. OnCloseDocument
 * writes the final page count into both templates. Each handler catches its own exceptions and
 * only logs them to the console, so a failure leaves that output missing rather than stopping the
 * PDF.
 */
using System;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

using System.IO;
using Model.Entities;

namespace Report.Compras
{
    /// <summary>
    /// Keeps the order and configuration given at construction and reads them again on every page,
    /// so an instance is tied to the one order whose PDF it decorates.
    /// </summary>
    public class HeaderAndFooterOrdenEvent : PdfPageEventHelper
    {
        /// <summary>
        /// The PdfContentByte object.
        /// </summary>
        private PdfContentByte cb;
        /// <summary>
        /// The PdfTemplate object.
        /// </summary>
        private PdfTemplate headerTemplate, footerTemplate;
        /// <summary>
        /// The BaseFont object.
        /// </summary>
        private BaseFont bf = null;

        /// <summary>
        /// Source of the folio, the two dates, the supplier reference and the supplier block; it is
        /// not null-checked, so a null order makes OnEndPage throw and that page gets no header.
        /// </summary>
        private AltaOrdenCompraSae orden;
        /// <summary>
        /// Company name and address come from DatosEmpresa, which may be null: the ?. lookups then
        /// print empty text. The configuration object itself is dereferenced without a check.
        /// </summary>
        private Configuracion config;

        /// <summary>
        /// Only stores references; nothing is drawn until the writer raises page events, and the
        /// open-document event only arrives if this instance is assigned to PdfWriter.PageEvent
        /// before the document is opened.
        /// </summary>
        public HeaderAndFooterOrdenEvent(AltaOrdenCompraSae orden, Configuracion config)
        { 
            this.orden = orden;
            this.config = config;
        }

        /// <summary>
        /// Creates the PdfTemplate that will hold the page number.
        /// </summary>
        /// <param name="writer">The PdfWriter for our PDF.</param>
        /// <param name="document">The Document containing our PDF.</param>

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            // If this setup throws, the exception is logged and bf, cb and the templates can stay
            // null; the later handlers then fail inside their own try blocks and only log.
            try
            {
                // Standard Helvetica with CP1252 encoding and no embedding; this font is used for
                // the direct-content text calls and for the page-count templates.
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                // Templates are fixed-size boxes (100 by 100 and 50 by 50 points) created up front
                // because the page count they hold is only known when OnCloseDocument runs.
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);
            }
            catch (DocumentException de)
            {
                Console.WriteLine(String.Format("Error al generar footer: {0}", de));
            }
            catch (IOException ioe)
            {
                Console.WriteLine(String.Format("Error al generar footer: {0}", ioe));
            }
        }

        /// <summary>
        /// Writes the page header with the company, order and supplier data.
        /// </summary>
        /// <param name="writer">The PdfWriter for our PDF.</param>
        /// <param name="document">The Document containing our PDF.</param>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {
                base.OnEndPage(writer, document);

                Font normal = new Font(Font.FontFamily.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
                Font bold = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
                // Fonts are rebuilt on each page; small is 3-point white, so the spacer's single
                // space is invisible and its row stays thin, leaving only its bottom rule.
                Font small = new Font(Font.FontFamily.HELVETICA, 3, (Font.NORMAL), BaseColor.WHITE);

                // String.Format renders a null from the ?. chain as empty text, so missing company
                // data prints blank instead of throwing.
                Phrase nombreEmpresa = new Phrase(String.Format("{0}", config.DatosEmpresa?.Nombre), bold);
                Phrase direccionEmpresa = new Phrase(String.Format("{0} {1}", config.DatosEmpresa?.Calle, config.DatosEmpresa?.Colonia), normal);

                Phrase numOrden = new Phrase(String.Format("Orden {0}", orden.Folio), normal);
                
                Phrase localidadEmpresa = new Phrase(String.Format("{0} {1}", config.DatosEmpresa?.Localidad, config.DatosEmpresa?.Estado), normal);
                Phrase copia = new Phrase("C O P I A: ", normal);

                //header
                PdfPTable table = new PdfPTable(7);
                // Rows must add up to seven columns: name 7; address 5 plus folio 2; locality 5
                // plus the copy label 2; then this 7-column spacer draws a 0.5-point black line
                // under the company block.
                PdfPCell customSpacer = new PdfPCell(new Phrase(" ", small));
                customSpacer.Colspan = 7;
                customSpacer.Border = PdfPCell.NO_BORDER;
                customSpacer.BorderWidthBottom = 0.5f;
                customSpacer.BorderColorBottom = BaseColor.BLACK;

                PdfPCell cell1 = new PdfPCell(nombreEmpresa);
                cell1.Colspan = 7;
                PdfPCell cell2 = new PdfPCell(direccionEmpresa);
                cell2.Colspan = 5;
                PdfPCell cell3 = new PdfPCell(numOrden);
                cell3.Colspan = 2;
                PdfPCell cell4 = new PdfPCell(localidadEmpresa);
                cell4.Colspan = 5;
                PdfPCell cell5 = new PdfPCell(copia);
                cell5.Colspan = 2;

                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));
                cb.EndText();

                cell1.HorizontalAlignment = Element.ALIGN_CENTER;
                cell2.HorizontalAlignment = Element.ALIGN_LEFT;
                cell3.HorizontalAlignment = Element.ALIGN_LEFT;
                cell4.HorizontalAlignment = Element.ALIGN_LEFT;
                cell5.HorizontalAlignment = Element.ALIGN_LEFT;

                cell1.VerticalAlignment = Element.ALIGN_TOP;
                cell2.VerticalAlignment = Element.ALIGN_TOP;
                cell3.VerticalAlignment = Element.ALIGN_TOP;
                cell4.VerticalAlignment = Element.ALIGN_TOP;
                cell5.VerticalAlignment = Element.ALIGN_TOP;

                cell1.Border = PdfPCell.NO_BORDER;
                cell2.Border = PdfPCell.NO_BORDER;
                cell3.Border = PdfPCell.NO_BORDER;
                cell4.Border = PdfPCell.NO_BORDER;
                cell5.Border = PdfPCell.NO_BORDER;

                // Cells fill the seven columns left to right in the order added, so moving one
                // AddCell call shifts every cell after it.
                table.AddCell(cell1);
                table.AddCell(cell2);
                table.AddCell(cell3);
                table.AddCell(cell4);
                table.AddCell(cell5);
                table.AddCell(customSpacer);

                // The VerticalPositionMark glue pushes the text after it to the right edge of the
                // cell, so each label sits left and its colon aligns right.
                Chunk glue = new Chunk(new VerticalPositionMark());

                Paragraph p2 = new Paragraph("Proveedor");
                p2.Add(new Chunk(glue));
                p2.Add(":");
                //to the header table
                PdfPCell proveedorTitle = new PdfPCell(p2);
                // Each supplier row is label 1 + value 4 + right-hand detail 2 = 7 columns; the
                // right column carries the supplier key here and the dates or reference in later
                // rows.
                PdfPCell proveedorNombre = new PdfPCell(new Phrase(String.Format("{0}", orden.Proveedor?.Nombre), normal));
                PdfPCell proveedorClave = new PdfPCell(new Phrase(String.Format("{0}", orden.Proveedor?.Clave), normal));

                proveedorTitle.Border = PdfPCell.NO_BORDER;
                proveedorTitle.Colspan = 1;
                proveedorNombre.Border = PdfPCell.NO_BORDER;
                proveedorNombre.Colspan = 4;
                proveedorClave.Border = PdfPCell.NO_BORDER;
                proveedorClave.Colspan = 2;

                table.AddCell(proveedorTitle);
                table.AddCell(proveedorNombre);
                table.AddCell(proveedorClave);

                Paragraph p3 = new Paragraph("Dirección");
                p3.Add(new Chunk(glue));
                p3.Add(":");
                //to the header table
                PdfPCell direccionTitle = new PdfPCell(p3);
                PdfPCell direccionNombre = new PdfPCell(new Phrase(String.Format("{0}", orden.Proveedor?.Calle), normal));
                // ToShortDateString follows the current culture, so the date format depends on the
                // machine producing the report.
                PdfPCell fechaElab = new PdfPCell(new Phrase(String.Format("Fecha Elab: {0}", orden.FechaDoc.ToShortDateString()), normal));

                direccionTitle.Border = PdfPCell.NO_BORDER;
                direccionTitle.Colspan = 1;
                direccionNombre.Border = PdfPCell.NO_BORDER;
                direccionNombre.Colspan = 4;
                fechaElab.Border = PdfPCell.NO_BORDER;
                fechaElab.Colspan = 2;

                table.AddCell(direccionTitle);
                table.AddCell(direccionNombre);
                table.AddCell(fechaElab);

                Paragraph p4 = new Paragraph("Población");
                p4.Add(new Chunk(glue));
                p4.Add(":");
                //to the header table
                PdfPCell poblacionTitle = new PdfPCell(p4);
                PdfPCell poblacionNombre = new PdfPCell(new Phrase(String.Format("{0}", orden.Proveedor?.Localidad), normal));
                // An empty two-column cell keeps the Población row at seven columns; without it
                // the Teléfono row's cells would slide into those slots.
                PdfPCell poblacionVacio = new PdfPCell(new Phrase(String.Format(""), normal));

                poblacionTitle.Border = PdfPCell.NO_BORDER;
                poblacionTitle.Colspan = 1;
                poblacionNombre.Border = PdfPCell.NO_BORDER;
                poblacionNombre.Colspan = 4;
                poblacionVacio.Border = PdfPCell.NO_BORDER;
                poblacionVacio.Colspan = 2;

                table.AddCell(poblacionTitle);
                table.AddCell(poblacionNombre);
                table.AddCell(poblacionVacio);

                Paragraph p5 = new Paragraph("Teléfono");
                p5.Add(new Chunk(glue));
                p5.Add(":");
                //to the header table
                PdfPCell telefonoTitle = new PdfPCell(p5);
                PdfPCell telefonoNombre = new PdfPCell(new Phrase(String.Format("{0}", orden.Proveedor?.Telefono), normal));
                PdfPCell fechaRec = new PdfPCell(new Phrase(String.Format("Fecha Rec.: {0}", orden.FechaRec.ToShortDateString()), normal));

                telefonoTitle.Border = PdfPCell.NO_BORDER;
                telefonoTitle.Colspan = 1;
                telefonoNombre.Border = PdfPCell.NO_BORDER;
                telefonoNombre.Colspan = 4;
                fechaRec.Border = PdfPCell.NO_BORDER;
                fechaRec.Colspan = 2;

                table.AddCell(telefonoTitle);
                table.AddCell(telefonoNombre);
                table.AddCell(fechaRec);

                Paragraph p6 = new Paragraph("R.F.C.");
                p6.Add(new Chunk(glue));
                p6.Add(":");
                //to the header table
                PdfPCell rfcTitle = new PdfPCell(p6);
                PdfPCell rfcNombre = new PdfPCell(new Phrase(String.Format("{0}", orden.Proveedor?.Rfc), normal));
                PdfPCell referencia = new PdfPCell(new Phrase(String.Format("REFERENCIA: {0}", orden.ReferenciaProveedor), normal));

                rfcTitle.Border = PdfPCell.NO_BORDER;
                rfcTitle.Colspan = 1;
                rfcNombre.Border = PdfPCell.NO_BORDER;
                rfcNombre.Colspan = 4;
                referencia.Border = PdfPCell.NO_BORDER;
                referencia.Colspan = 2;

                table.AddCell(rfcTitle);
                table.AddCell(rfcNombre);
                table.AddCell(referencia);

                // WriteSelectedRows lays rows out at TotalWidth: on a 612-point Letter page that
                // is 532 points, and writing at x = 40 leaves 40 points on each side.
                table.TotalWidth = (document.PageSize.Width) - 80f;
                table.WidthPercentage = 90;
                // All rows (0 to -1) are drawn with their top-left corner at (40, page height -
                // 30), outside the document flow, so body content only stays clear of them through
                // the document's top margin.
                table.HorizontalAlignment = Element.ALIGN_CENTER;

                //write the rows out to the PDF output stream.
                table.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);

            }
            catch (Exception exc)
            {
                // Any failure while building the header, such as a null order or a font that never
                // loaded, is logged and that page gets no header.
                Console.WriteLine("Error: {0}", exc);
            }
        }

        /// <summary>
        /// Fills out the total number of pages before the document is closed.
        /// </summary>
        /// <param name="writer">The PdfWriter for our PDF.</param>
        /// <param name="document">The Document containing our PDF.</param>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                base.OnCloseDocument(writer, document);

                headerTemplate.BeginText();
                headerTemplate.SetFontAndSize(bf, 12);
                // Text starts at the template's origin; for a three-page document PageNumber reads
                // 4 here and "3" is shown.
                headerTemplate.SetTextMatrix(0, 0);
                // writer.PageNumber at close time is one past the number of the last page.
                headerTemplate.ShowText((writer.PageNumber - 1).ToString());
                headerTemplate.EndText();

                footerTemplate.BeginText();
                footerTemplate.SetFontAndSize(bf, 12);
                footerTemplate.SetTextMatrix(0, 0);
                // The footer template receives the same count as the header template.
                footerTemplate.ShowText((writer.PageNumber - 1).ToString());
                footerTemplate.EndText();
            }
            catch (Exception exc)
            {
                // Only logged; a template left null by a failed OnOpenDocument ends up here.
                Console.WriteLine("Error: {0}", exc);
            }
        }
    }
}
