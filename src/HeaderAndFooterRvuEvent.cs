/*
 * Draws a report header and a numbered footer on every page using iTextSharp page events.
 * OnOpenDocument prepares the font and templates that OnEndPage and OnCloseDocument use. On each
 * page end, a three-column table shows the company name, report name, today's date, date range and
 * branch. Two rules are stroked, and "Pagina N de " is written at the bottom with the footer
 * template placed right after it. The total is unknown until OnCloseDocument writes it into that
 * template, so every footer reads "Pagina N de total".
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Report
{
    public class HeaderAndFooterRvuEvent : PdfPageEventHelper
    {
        /// <value>
        /// The Iotext Content Byte
        /// </value>
        private PdfContentByte cb;

        private PdfTemplate headerTemplate;
        private PdfTemplate footerTemplate;
        private BaseFont bf = null;
        private DateTime PrintTime = DateTime.Now;
        /// <summary>
        /// These defaults let the header print even if no property is set: empty title and branch,
        /// and a range that starts and ends at construction time.
        /// </summary>
        public HeaderAndFooterRvuEvent()
        {
            Title = "";
            StarDate = DateTime.Now;
            EndDate = DateTime.Now;
            Sucursal = "";
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                // This is reset here, so the time reflects when the document opens rather than
                // when the event was constructed.
                PrintTime = DateTime.Now;
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 70);
                footerTemplate = cb.CreateTemplate(50, 50);
            }
            catch (System.IO.IOException ioe)
            {
                Console.WriteLine($"Error al generar footer: {ioe}");
            }
            catch (DocumentException de)
            {
                Console.WriteLine($"Error al generar footer: {de}");
            }
        }
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            base.OnEndPage(writer, document);
            var titleFont = new iTextSharp.text.Font(Font.FontFamily.HELVETICA, 17, iTextSharp.text.Font.NORMAL, BaseColor.BLACK);
            var titleItalicFont = new iTextSharp.text.Font(Font.FontFamily.HELVETICA, 17, iTextSharp.text.Font.ITALIC, BaseColor.BLACK);
            var titleBoldFontBig = new iTextSharp.text.Font(Font.FontFamily.HELVETICA, 17, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            Phrase phraseNombreEmpresa = new Phrase("Empresa Ejemplo", titleBoldFontBig);
            Phrase phraseNombreReporte = new Phrase(NombreReporte, titleItalicFont);
            Phrase phraseFecha = new Phrase(DateTime.Today.ToShortDateString(), titleItalicFont);
            Phrase phraseIntervalo = new Phrase($"Del {StarDate.ToShortDateString()} Al {EndDate.ToShortDateString()}", titleFont);
            Phrase phraseSucursal = new Phrase($"SUC: {Sucursal}", titleFont);
            PdfPTable tableLayout = new PdfPTable(3);
            PdfPCell cellEmpresa = new PdfPCell(phraseNombreEmpresa);
            PdfPCell cellReporte = new PdfPCell(phraseNombreReporte);
            PdfPCell cellFecha = new PdfPCell(phraseFecha);
            PdfPCell cellIntervalo = new PdfPCell(phraseIntervalo);
            cellIntervalo.Colspan = 2;
            PdfPCell cellSucursal = new PdfPCell(phraseSucursal);

            // writer.PageNumber is the page being ended, so on page 3 the label is "Pagina 3 de ".
            string text = "Pagina " + writer.PageNumber + " de ";

            cb.BeginText();
            cb.SetFontAndSize(bf, 12);
            cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(45));
            cb.EndText();

            // This is the label's width in points at 12-point size, so the template sits right
            // after the label's last character. For example, the label starts at right-180 and the
            // template at right-180+len, both 30 points above the bottom.
            float len = bf.GetWidthPoint(text, 12);
            cb.BeginText();
            cb.SetFontAndSize(bf, 12);
            cb.SetTextMatrix(document.PageSize.GetRight(180), document.PageSize.GetBottom(30));
            cb.ShowText(text);
            cb.EndText();
            // The template is still empty here. OnCloseDocument draws the total into this same
            // template later, and the number shows on every page where it was placed.
            cb.AddTemplate(footerTemplate, document.PageSize.GetRight(180) + len, document.PageSize.GetBottom(30));

            cellEmpresa.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cellReporte.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cellFecha.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            cellIntervalo.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cellSucursal.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;

            cellEmpresa.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellReporte.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellFecha.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellIntervalo.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellSucursal.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;

            cellEmpresa.Border = PdfPCell.NO_BORDER;
            cellReporte.Border = PdfPCell.NO_BORDER;
            cellFecha.Border = PdfPCell.NO_BORDER;
            cellIntervalo.Border = PdfPCell.NO_BORDER;
            cellSucursal.Border = PdfPCell.NO_BORDER;

            tableLayout.AddCell(cellEmpresa);
            tableLayout.AddCell(cellReporte);
            tableLayout.AddCell(cellFecha);
            tableLayout.AddCell(cellIntervalo);
            tableLayout.AddCell(cellSucursal);

            // As with any absolutely positioned table, TotalWidth sets the width and leaves 40
            // points each side. WidthPercentage has no effect on WriteSelectedRows.
            tableLayout.TotalWidth = document.PageSize.Width - 80f;
            tableLayout.WidthPercentage = 70;
            tableLayout.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);

            // The top rule sits 75 points below the page top, under the header table. The bottom
            // rule sits 50 points above the bottom, above the footer text at 30.
            cb.MoveTo(40, document.PageSize.Height - 75);
            cb.LineTo(document.PageSize.Width - 40, document.PageSize.Height - 75);
            cb.Stroke();

            cb.MoveTo(40, document.PageSize.GetBottom(50));
            cb.LineTo(document.PageSize.Width - 40, document.PageSize.GetBottom(50));
            cb.Stroke();
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            base.OnCloseDocument(writer, document);

            headerTemplate.BeginText();
            headerTemplate.SetFontAndSize(bf, 12);
            headerTemplate.SetTextMatrix(0, 0);
            // PageNumber is one past the last page here. After 10 pages it reads 11, so each
            // footer shows "Pagina N de 10".
            headerTemplate.ShowText((writer.PageNumber - 1).ToString());
            headerTemplate.EndText();

            footerTemplate.BeginText();
            footerTemplate.SetFontAndSize(bf, 12);
            footerTemplate.SetTextMatrix(0, 0);
            footerTemplate.ShowText((writer.PageNumber - 1).ToString());
            footerTemplate.EndText();
        }

        /// <value>
        /// The report's name in the header; the landscape reports that reuse this event give their
        /// own.
        /// </value>
        protected virtual string NombreReporte => $"Reporte de Ventas y Utilidades por {Title}";

        /// <value>String that will be shown in the header</value>
        public string Title { get; set; }

        /// <summary>
        /// Both dates are printed as "Del ... Al ..." in the current culture's short date format.
        /// They are read at every page end, so a change after a page is finished only affects later
        /// pages.
        /// </summary>
        public DateTime StarDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Printed after "SUC: " in the second header row, right-aligned in the third column.
        /// </summary>
        public string Sucursal { get; set; }
    }
}
