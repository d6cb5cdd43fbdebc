/*
 * Draws a company header table onto each PDF page as iTextSharp page events fire, and writes the
 * final page count into two templates when the document closes. OnOpenDocument must run first,
 * because it creates the shared Helvetica base font, the writer's direct content and both
 * templates that the later handlers use. OnEndPage builds a seven-column table from the
 * configuration's company data and the bulletin's elaboration date, then draws it at an absolute
 * position outside the body flow. Each handler catches its own exceptions and prints them to the
 * console, so a failure leaves a page without its header instead of stopping the document.
 */
using System;
using System.IO;

using Model.Entities;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

namespace Report.Bup
{
    public class HeaderAndFooterBupEvent : PdfPageEventHelper
    {
        /// <summary>
        /// Direct content of the writer, captured in OnOpenDocument; OnEndPage draws on it, so it
        /// is null if that handler never ran or failed.
        /// </summary>
        PdfContentByte cb;
        /// <summary>
        /// Created as 100 by 100 and 50 by 50 units at open; OnCloseDocument writes the page count
        /// into both at their origin.
        /// </summary>
        PdfTemplate headerTemplate, footerTemplate;
        BoletinUnico boletin;
        Configuracion config;
        /// <summary>
        /// Stays null until OnOpenDocument creates it; any later SetFontAndSize call with a null
        /// font throws, and the handler's catch then swallows that exception.
        /// </summary>
        BaseFont bf = null;

        /// <summary>
        /// Only stores the bulletin and configuration; neither is checked for null here, so a null
        /// shows up later as an exception caught inside OnEndPage.
        /// </summary>
        public HeaderAndFooterBupEvent(BoletinUnico boletin, Configuracion config)
        {
            this.boletin = boletin;
            this.config = config;
        }

        /// <summary>
        /// iTextSharp calls this when the document is opened, which is why the caller must register
        /// the event before Document.Open.
        /// </summary>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                // Helvetica with the CP1252 encoding and no embedding, so the text drawn into the
                // templates relies on the standard PDF font.
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);
            }
            catch (DocumentException de)
            {
                // Errors are only printed; the fields stay null and the later handlers fail inside
                // their own catch blocks.
                System.Console.WriteLine(string.Format("Error al generar footer: {0}", de));
            }
            catch (System.IO.IOException ioe)
            {
                System.Console.WriteLine(string.Format("Error al generar footer: {0}", ioe));
            }
        }


        /// <summary>
        /// Runs once per finished page, so the fonts, cells and table are all rebuilt for every
        /// page.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {
                base.OnEndPage(writer, document);
                iTextSharp.text.Font FONT = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.NORMAL, BaseColor.BLACK);
                iTextSharp.text.Font FONTC = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
                iTextSharp.text.Font xtrasmall = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 3, iTextSharp.text.Font.NORMAL, BaseColor.WHITE);

                // The null-conditional operators turn missing company data into empty text; for
                // example a null DatosEmpresa makes the address line a single space, because "{0}
                // {1}" formats both nulls as empty.
                Phrase headerNombre = new Phrase(string.Format("{0}", config.DatosEmpresa?.Nombre), FONTC);
                Phrase headerEmpresa = new Phrase(string.Format("{0} {1}", config.DatosEmpresa?.Calle,config.DatosEmpresa?.Colonia), FONT);
                Phrase headerTitulo = new Phrase("Boletin", FONT);
                Phrase subEmpresa = new Phrase(string.Format("{0} {1}", config.DatosEmpresa?.Localidad, config.DatosEmpresa?.Estado), FONT);
                Phrase headerVacio = new Phrase("", FONT);





                PdfPTable tableHeader = new PdfPTable(7);
                // A 3-point white space gives the cell almost no height, so only its 0.5-point
                // bottom border shows, drawing a thin rule across all seven columns.
                PdfPCell hLimit = new PdfPCell(new Phrase(" ", xtrasmall));

                hLimit.Colspan = 7;
                hLimit.Border = 0;
                hLimit.BorderWidthBottom = 0.5f;
                hLimit.BorderColorBottom = BaseColor.BLACK;



                PdfPCell empresaNombreRow = new PdfPCell(headerNombre);
                empresaNombreRow.Colspan = 7;


                PdfPCell empresaDatosRow = new PdfPCell(headerEmpresa);
                empresaDatosRow.Colspan = 5;

                PdfPCell tituloRows = new PdfPCell(headerTitulo);
                tituloRows.Colspan = 2;


                PdfPCell subDatosRows = new PdfPCell(subEmpresa);
                subDatosRows.Colspan = 5;

                PdfPCell vacioRows = new PdfPCell(headerVacio);
                vacioRows.Colspan = 2;

                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));
                cb.EndText();


                empresaNombreRow.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                empresaDatosRow.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                tituloRows.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                subDatosRows.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                vacioRows.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                empresaNombreRow.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                empresaDatosRow.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                tituloRows.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                subDatosRows.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                vacioRows.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                empresaNombreRow.Border = 0;
                empresaDatosRow.Border = 0;
                tituloRows.Border = 0;
                subDatosRows.Border = 0;
                vacioRows.Border = 0;

                // Cells fill the table left to right in the order added, so this order fixes which
                // text lands in which row.
                tableHeader.AddCell(empresaNombreRow);
                tableHeader.AddCell(empresaDatosRow);
                tableHeader.AddCell(tituloRows);
                tableHeader.AddCell(subDatosRows);
                tableHeader.AddCell(vacioRows);
                tableHeader.AddCell(hLimit);

                // Each first-column cell below holds only this separator chunk and empty text, so
                // that column stays visually empty while the row still fills seven columns.
                Chunk cSep = new Chunk(new VerticalPositionMark());

                //-----Fila 1
                Paragraph pRow1cell1 = new Paragraph("");
                pRow1cell1.Add(new Chunk(cSep));
                pRow1cell1.Add("");
                PdfPCell CR1 = new PdfPCell(pRow1cell1);
                PdfPCell CR2 = new PdfPCell(new Phrase("", FONT));
                PdfPCell CR3 = new PdfPCell(new Phrase("Boletin Unico de precios", FONT));

                CR1.Border = 0;
                CR1.Colspan = 1;
                CR2.Border = 0;
                CR2.Colspan = 4;
                CR3.Border = 0;
                CR3.Colspan = 2;

                tableHeader.AddCell(CR1);
                tableHeader.AddCell(CR2);
                tableHeader.AddCell(CR3);

                //-----Fila 2
                Paragraph pRow2cell1 = new Paragraph("");
                pRow2cell1.Add(new Chunk(cSep));
                pRow2cell1.Add("");
                PdfPCell C2R1 = new PdfPCell(pRow2cell1);
                PdfPCell C2R2 = new PdfPCell(new Phrase("",FONT));
                // ToShortDateString formats the date with the current culture's short date
                // pattern.
                PdfPCell C2R3 = new PdfPCell(new Phrase(string.Format("Fecha Elab: {0}",boletin.FechaElaboracion.ToShortDateString()), FONT));

                C2R1.Border = 0;
                C2R1.Colspan = 1;
                C2R2.Border = 0;
                C2R2.Colspan = 4;
                C2R3.Border = 0;
                C2R3.Colspan = 2;

                tableHeader.AddCell(C2R1);
                tableHeader.AddCell(C2R2);
                tableHeader.AddCell(C2R3);




                //-----Fila 3
                Paragraph pRow3cell1 = new Paragraph("");
                pRow3cell1.Add(new Chunk(cSep));
                pRow3cell1.Add("");
                PdfPCell C3R1 = new PdfPCell(pRow3cell1);
                PdfPCell C3R2 = new PdfPCell(new Phrase("", FONT));
                PdfPCell C3R3 = new PdfPCell(new Phrase("Sucursal: 12", FONT));

                C3R1.Border = 0;
                C3R1.Colspan = 1;
                C3R2.Border = 0;
                C3R2.Colspan = 4;
                C3R3.Border = 0;
                C3R3.Colspan = 2;

                tableHeader.AddCell(C3R1);
                tableHeader.AddCell(C3R2);
                tableHeader.AddCell(C3R3);

                //-----Fila 4
                Paragraph pRow5cell1 = new Paragraph("");
                pRow5cell1.Add(new Chunk(cSep));
                pRow5cell1.Add("");
                PdfPCell C5R1 = new PdfPCell(pRow5cell1);
                PdfPCell C5R2 = new PdfPCell(new Phrase("", FONT));
                PdfPCell C5R3 = new PdfPCell(new Phrase("", FONT));

                C5R1.Border = 0;
                C5R1.Colspan = 1;
                C5R2.Border = 0;
                C5R2.Colspan = 4;
                C5R3.Border = 0;
                C5R3.Colspan = 2;

                tableHeader.AddCell(C5R1);
                tableHeader.AddCell(C5R2);
                tableHeader.AddCell(C5R3);

                //-----Fila 5
                Paragraph pRow5cell1F = new Paragraph("");
                pRow5cell1F.Add(new Chunk(cSep));
                pRow5cell1F.Add("");
                PdfPCell C5R1F = new PdfPCell(pRow5cell1F);
                PdfPCell C5R2F = new PdfPCell(new Phrase("", FONT));
                PdfPCell C5R3F = new PdfPCell(new Phrase("", FONT));

                C5R1F.Border = 0;
                C5R1F.Colspan = 1;
                C5R2F.Border = 0;
                C5R2F.Colspan = 4;
                C5R3F.Border = 0;
                C5R3F.Colspan = 2;

                tableHeader.AddCell(C5R1F);
                tableHeader.AddCell(C5R2F);
                tableHeader.AddCell(C5R3F);



                // On a LETTER page 612 units wide this gives 532, which together with the x offset
                // of 40 below leaves 40 units on each side.
                tableHeader.TotalWidth = document.PageSize.Width - 80f;
                tableHeader.WidthPercentage = 90;
                tableHeader.HorizontalAlignment = Element.ALIGN_CENTER;

                // Rows 0 to -1 mean all rows; the table is drawn with its top 30 units below the
                // page top, for example at y = 762 on a 792-unit LETTER page, inside the 170-unit
                // top margin the document reserves.
                tableHeader.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
            }
            catch (Exception er)
            {
                // Any failure, including a null configuration or bulletin, is printed and the page
                // is left without a header.
                System.Console.WriteLine("Error: {0}",er);
            }
        }

        /// <summary>
        /// At close, PageNumber is one past the last page, so both templates receive PageNumber - 1,
        /// the final page count; any page that placed these templates would show that total.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                // The page count must be taken here, after all pages are finished, for the
                // templates to hold the final total.
                base.OnCloseDocument(writer, document);

                //HEADER

                headerTemplate.BeginText();
                headerTemplate.SetFontAndSize(bf, 12);
                headerTemplate.SetTextMatrix(0, 0);
                headerTemplate.ShowText((writer.PageNumber - 1).ToString());
                headerTemplate.EndText();

                //FOOTER
                footerTemplate.BeginText();
                footerTemplate.SetFontAndSize(bf, 12);
                footerTemplate.SetTextMatrix(0, 0);
                footerTemplate.ShowText((writer.PageNumber - 1).ToString());
                footerTemplate.EndText();
            }
            catch (Exception er)
            {
                System.Console.WriteLine("Error: {0}",er);
            }
        }
    }
}
