/*
 * Stamps every page of a transfers summary PDF with a borderless header table, a separator rule
 * and a "Pagina N de" footer whose total is filled in after the last page. OnOpenDocument runs
 * once and creates the font, the direct content and the two templates. OnEndPage draws on each
 * page using those shared fields. OnCloseDocument writes the final page count into the templates,
 * and because every page already references the footer template, the same number appears on all of
 * them. AlmacenOrigen and AlmacenDestino must be set before the first page ends, because OnEndPage
 * reads their fields directly.
 */
using System;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Report.Traspasos
{
    public class HeaderAndFooterResumenTraspasosPorFechaEvent : PdfPageEventHelper
    {
        /// <summary>
        /// Direct content of the writer, set once in OnOpenDocument and reused by every later event
        /// to draw text, templates and the rule.
        /// </summary>
        PdfContentByte cb;

        BaseFont bf = null;

        DateTime PrintTime = DateTime.Now;

        public string Sucursal { get; set; }
        public Model.Entities.ALMACENES AlmacenOrigen { get; set; }
        public Model.Entities.ALMACENES AlmacenDestino { get; set; }

        /// <summary>
        /// Placeholders created empty at open and written only at close, so a page can show a
        /// number that is not yet known when the page is drawn.
        /// </summary>
        PdfTemplate headerTemplate, footerTemplate;



        /// <summary>
        /// If font creation throws, the exception is only written to the console, and the fields
        /// assigned before the failure stay as they were.
        /// </summary>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                PrintTime = DateTime.Now;

                // Helvetica in CP1252, not embedded; the same BaseFont later measures the footer
                // text, so the measured width matches what is drawn.
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);



            }
            catch (DocumentException de)
            {
                System.Console.WriteLine(string.Format("Error al generar footer: {0}", de));
            }
            catch (IOException ioe)
            {
                System.Console.WriteLine(string.Format("Error al generar footer: {0}", ioe));
            }
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {

            base.OnEndPage(writer, document);

            iTextSharp.text.Font FontNormal = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 17, iTextSharp.text.Font.NORMAL, BaseColor.BLACK);

            iTextSharp.text.Font FontTitulo = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 17, iTextSharp.text.Font.ITALIC, BaseColor.BLACK);

            iTextSharp.text.Font FontRep = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 17, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);


            Phrase header = new Phrase("Comercial Ejemplo", FontRep);

            Phrase titulo = new Phrase("Resumen de traspasos", FontTitulo);

            Phrase fecha = new Phrase(DateTime.Today.ToShortDateString(), FontTitulo);

            Phrase origen = new Phrase("Almacen Origen: (" + AlmacenOrigen.CVE_ALM + "-" + AlmacenOrigen.DESCR + ")", FontNormal);

            Phrase destino = new Phrase("Almacen Destino: (" + AlmacenDestino.CVE_ALM + "-" + AlmacenDestino.DESCR + ")", FontNormal);

            // Three columns: the first row holds header, title and date; in the second row origin
            // spans two columns and destination takes the third.
            PdfPTable HeaderTable = new PdfPTable(3);

            PdfPCell cellheader = new PdfPCell(header);

            PdfPCell celltitulo = new PdfPCell(titulo);

            PdfPCell cellfecha = new PdfPCell(fecha);

            PdfPCell cellOrigen = new PdfPCell(origen);

            cellOrigen.Colspan = 2;

            // writer.PageNumber is the page being closed, so the third page gives "Pagina 3 de "
            // and the template supplies the total.
            String text = "Pagina " + writer.PageNumber + " de ";

            PdfPCell cellDestino = new PdfPCell(destino);

            cb.BeginText();
            cb.SetFontAndSize(bf, 12);
            cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(45));

            cb.EndText();

            cb.BeginText();
            cb.SetFontAndSize(bf, 12);


            // The footer text starts 180pt left of the right edge and 30pt above the bottom.
            cb.SetTextMatrix(document.PageSize.GetRight(180), document.PageSize.GetBottom(30));
            cb.ShowText(text);
            cb.EndText();
            // The width of the text at 12pt puts the template right after the text; for example,
            // if the text is 70pt wide, the template x is GetRight(180) + 70.
            float len = bf.GetWidthPoint(text, 12);

            cb.AddTemplate(footerTemplate, document.PageSize.GetRight(180) + len, document.PageSize.GetBottom(30));

            cellheader.HorizontalAlignment = Element.ALIGN_LEFT;
            celltitulo.HorizontalAlignment = Element.ALIGN_CENTER;
            cellfecha.HorizontalAlignment = Element.ALIGN_RIGHT;
            cellOrigen.HorizontalAlignment = Element.ALIGN_LEFT;
            cellDestino.HorizontalAlignment = Element.ALIGN_RIGHT;

            cellheader.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            celltitulo.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellfecha.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellOrigen.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellDestino.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;

            cellheader.Border = 0;
            celltitulo.Border = 0;
            cellfecha.Border = 0;
            cellOrigen.Border = 0;
            cellDestino.Border = 0;

            HeaderTable.AddCell(cellheader);
            HeaderTable.AddCell(celltitulo);
            HeaderTable.AddCell(cellfecha);
            HeaderTable.AddCell(cellOrigen);
            HeaderTable.AddCell(cellDestino);

            // WriteSelectedRows lays the table out at TotalWidth; page width minus 80 with a left
            // x of 40 leaves 40pt on each side.
            HeaderTable.TotalWidth = document.PageSize.Width - 80f;
            HeaderTable.WidthPercentage = 70;



            // Rows 0 to -1 means all rows, with the top edge 30pt below the top of the page.
            HeaderTable.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);

            // Horizontal rule 100pt below the top, spanning the same 40pt-inset width as the
            // table.
            cb.MoveTo(40, document.PageSize.Height - 100);
            cb.LineTo(document.PageSize.Width - 40, document.PageSize.Height - 100);
            cb.Stroke();
        }






        /// <summary>
        /// Both templates get the same final count; only the footer template is placed on the pages
        /// in OnEndPage.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {

            // By the time the document closes, PageNumber is one past the last page number, so
            // PageNumber - 1 becomes the "Y" in the footer.
            base.OnCloseDocument(writer, document);

            headerTemplate.BeginText();
            headerTemplate.SetFontAndSize(bf, 12);
            headerTemplate.SetTextMatrix(0, 0);
            headerTemplate.ShowText((writer.PageNumber - 1).ToString());
            headerTemplate.EndText();

            footerTemplate.BeginText();
            footerTemplate.SetFontAndSize(bf, 12);
            footerTemplate.SetTextMatrix(0, 0);
            footerTemplate.ShowText((writer.PageNumber - 1).ToString());
            footerTemplate.EndText();
        }

    }
}
