/*
 * Draws a purchase-order header on every page using iTextSharp page events. The writer calls
 * OnOpenDocument once, OnEndPage after each page and OnCloseDocument at the end. OnOpenDocument
 * must run first, because it sets the font, the direct content and the two templates that the
 * other methods use. OnEndPage rebuilds a seven-column table each time from the company settings
 * and the order: company name, address, folio, city, a copy legend, a rule and five supplier rows.
 * It writes the table at a fixed spot near the page top. OnCloseDocument writes the final page
 * count into both templates.
 */
using Model.Entities;
using System;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using iTextSharp.text;

namespace Report
{
    public class HeaderAndFooterOrdenCompraEvent : PdfPageEventHelper
    {
        /// <summary>
        /// The writer's direct content, captured when the document opens; the header table is drawn
        /// here, over the page's normal content.
        /// </summary>
        private PdfContentByte cb;
        /// <summary>
        /// Both templates are sized in OnOpenDocument and receive text only in OnCloseDocument,
        /// once the page total is known.
        /// </summary>
        private PdfTemplate headerTemplate;
        private PdfTemplate footerTemplate;
        /// <summary>
        /// Helvetica in CP1252 encoding, not embedded; it stays null if CreateFont throws.
        /// </summary>
        private BaseFont bf = null;
        /// <summary>
        /// Both are read on every page end, so they must be set before the first page closes. A
        /// null DatosEmpresa or Proveedor only blanks the affected text, because each interpolation
        /// goes through ?.
        /// </summary>
        OrdenCompra ordenCompra;
        Configuracion config;

        public HeaderAndFooterOrdenCompraEvent(OrdenCompra ordenCompra, Configuracion config)
        {
            this.ordenCompra = ordenCompra;
            this.config = config;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            // IOException and DocumentException are written to the console, not rethrown, so any
            // field after the failing call keeps its default value.
            try
            {
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100);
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
            // The fonts are built anew on every page. The 3-point white font gives the rule cell a
            // small height without visible text.
            var titleFont = new iTextSharp.text.Font(Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.NORMAL, BaseColor.BLACK);
            var titleBoldFontBig = new iTextSharp.text.Font(Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            var titleSmallWhiteFont = new iTextSharp.text.Font(Font.FontFamily.HELVETICA, 3, iTextSharp.text.Font.NORMAL, BaseColor.WHITE);
            Phrase phraseNombreEmpresa = new Phrase($"{config.DatosEmpresa?.Nombre}", titleBoldFontBig);
            Phrase phraseDireccion = new Phrase($"{config.DatosEmpresa?.Calle} {config.DatosEmpresa?.Colonia}", titleFont);
            Phrase phraseNombreReporte = new Phrase($"Orden de compra {ordenCompra.Folio}", titleFont);
            Phrase phraseCiudad = new Phrase($"{config.DatosEmpresa?.Localidad} {config.DatosEmpresa?.Estado}", titleFont);
            Phrase phraseLeyenda = new Phrase($"C O P I A: ", titleFont);
            // The table has seven equal columns, and every row below fills exactly seven. Address
            // plus folio is 5+2, city plus legend is 5+2, and each supplier row is 1+4+2, so no
            // cell spills into the next row.
            PdfPTable tableLayout = new PdfPTable(7);
            // This row acts as a horizontal rule. All borders are cleared and then only a
            // 0.5-point black bottom border is set, so just one line is drawn across all seven
            // columns.
            PdfPCell underLine = new PdfPCell(new Phrase(" ", titleSmallWhiteFont));
            underLine.Colspan = 7;
            underLine.Border = 0;
            underLine.BorderWidthBottom = 0.5f;
            underLine.BorderColorBottom = BaseColor.BLACK;

            PdfPCell cellEmpresa = new PdfPCell(phraseNombreEmpresa);
            cellEmpresa.Colspan = 7;
            PdfPCell cellDireccion = new PdfPCell(phraseDireccion);
            cellDireccion.Colspan = 5;
            PdfPCell cellReporte = new PdfPCell(phraseNombreReporte);
            cellReporte.Colspan = 2;
            PdfPCell cellCiudad = new PdfPCell(phraseCiudad);
            cellCiudad.Colspan = 5;
            PdfPCell cellLeyenda = new PdfPCell(phraseLeyenda);
            cellLeyenda.Colspan = 2;

            cb.BeginText();
            cb.SetFontAndSize(bf, 12);
            cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));
            cb.EndText();

            cellEmpresa.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cellDireccion.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cellReporte.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cellCiudad.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cellLeyenda.HorizontalAlignment = PdfPCell.ALIGN_LEFT;

            cellEmpresa.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellDireccion.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellReporte.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellCiudad.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            cellLeyenda.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;

            cellEmpresa.Border = PdfPCell.NO_BORDER;
            cellDireccion.Border = PdfPCell.NO_BORDER;
            cellReporte.Border = PdfPCell.NO_BORDER;
            cellCiudad.Border = PdfPCell.NO_BORDER;
            cellLeyenda.Border = PdfPCell.NO_BORDER;

            tableLayout.AddCell(cellEmpresa);
            tableLayout.AddCell(cellDireccion);
            tableLayout.AddCell(cellReporte);
            tableLayout.AddCell(cellCiudad);
            tableLayout.AddCell(cellLeyenda);
            tableLayout.AddCell(underLine);

            // The VerticalPositionMark chunk works as glue: it pushes the text after it to the
            // cell's right edge. Each label stays left-aligned while its colon lines up at the
            // right of the first column.
            Chunk glue = new Chunk(new VerticalPositionMark());
            Paragraph p = new Paragraph("Proveedor");
            p.Add(new Chunk(glue));
            p.Add(":");
            PdfPCell label1 = new PdfPCell(p);
            // The supplier name takes the four middle columns and ClaveProveedor the last two,
            // mirroring the address/folio split above.
            PdfPCell value1 = new PdfPCell(new Phrase($"{ordenCompra.Proveedor?.Nombre}", titleFont));
            PdfPCell value1_1 = new PdfPCell(new Phrase($"{ordenCompra.ClaveProveedor}", titleFont));
            label1.Border = PdfPCell.NO_BORDER;
            label1.Colspan = 1;
            value1.Border = PdfPCell.NO_BORDER;
            value1.Colspan = 4;
            value1_1.Border = PdfPCell.NO_BORDER;
            value1_1.Colspan = 2;
            tableLayout.AddCell(label1);
            tableLayout.AddCell(value1);
            tableLayout.AddCell(value1_1);

            Paragraph p2 = new Paragraph("Dirección");
            p2.Add(new Chunk(glue));
            p2.Add(":");
            PdfPCell label2 = new PdfPCell(p2);
            PdfPCell value2 = new PdfPCell(new Phrase($"{ordenCompra.Proveedor?.Calle}", titleFont));
            // ToShortDateString uses the current culture's short date pattern, so the printed
            // format depends on the machine running the report.
            PdfPCell value2_2 = new PdfPCell(new Phrase($"Fecha Elab: {ordenCompra.FechaElaboracion.ToShortDateString()}", titleFont));
            label2.Border = PdfPCell.NO_BORDER;
            label2.Colspan = 1;
            value2.Border = PdfPCell.NO_BORDER;
            value2.Colspan = 4;
            value2_2.Border = PdfPCell.NO_BORDER;
            value2_2.Colspan = 2;
            tableLayout.AddCell(label2);
            tableLayout.AddCell(value2);
            tableLayout.AddCell(value2_2);

            Paragraph p3 = new Paragraph("Población");
            p3.Add(new Chunk(glue));
            p3.Add(":");
            PdfPCell label3 = new PdfPCell(p3);
            PdfPCell value3 = new PdfPCell(new Phrase($"{ordenCompra.Proveedor?.Localidad}", titleFont));
            // This empty cell keeps the row at 1+4+2 columns; without it the next row's label
            // would shift into this row.
            PdfPCell value3_3 = new PdfPCell(new Phrase($"", titleFont));
            label3.Border = PdfPCell.NO_BORDER;
            label3.Colspan = 1;
            value3.Border = PdfPCell.NO_BORDER;
            value3.Colspan = 4;
            value3_3.Border = PdfPCell.NO_BORDER;
            value3_3.Colspan = 2;
            tableLayout.AddCell(label3);
            tableLayout.AddCell(value3);
            tableLayout.AddCell(value3_3);

            Paragraph p4 = new Paragraph("Teléfono");
            p4.Add(new Chunk(glue));
            p4.Add(":");
            PdfPCell label4 = new PdfPCell(p4);
            PdfPCell value4 = new PdfPCell(new Phrase($"{ordenCompra.Proveedor?.Telefono}", titleFont));
            PdfPCell value4_4 = new PdfPCell(new Phrase($"Fecha Rec.: {ordenCompra.FechaRecepcion.ToShortDateString()}", titleFont));
            label4.Border = PdfPCell.NO_BORDER;
            label4.Colspan = 1;
            value4.Border = PdfPCell.NO_BORDER;
            value4.Colspan = 4;
            value4_4.Border = PdfPCell.NO_BORDER;
            value4_4.Colspan = 2;
            tableLayout.AddCell(label4);
            tableLayout.AddCell(value4);
            tableLayout.AddCell(value4_4);

            Paragraph p5 = new Paragraph("R.F.C.");
            p5.Add(new Chunk(glue));
            p5.Add(":");
            PdfPCell label5 = new PdfPCell(p5);
            PdfPCell value5 = new PdfPCell(new Phrase($"{ordenCompra.Proveedor?.Rfc}", titleFont));
            PdfPCell value5_5 = new PdfPCell(new Phrase($"REF.PROV: {ordenCompra.RefProveedor}", titleFont));
            label5.Border = PdfPCell.NO_BORDER;
            label5.Colspan = 1;
            value5.Border = PdfPCell.NO_BORDER;
            value5.Colspan = 4;
            value5_5.Border = PdfPCell.NO_BORDER;
            value5_5.Colspan = 2;
            tableLayout.AddCell(label5);
            tableLayout.AddCell(value5);
            tableLayout.AddCell(value5_5);

            // WriteSelectedRows lays out rows at absolute coordinates using TotalWidth. A
            // 612-point-wide page gives a 532-point table from x=40 to 40 points short of the
            // right edge. WidthPercentage only matters when a table is added to the document flow.
            tableLayout.TotalWidth = document.PageSize.Width - 80f;
            tableLayout.WidthPercentage = 90;
            tableLayout.HorizontalAlignment = Element.ALIGN_CENTER;
            // Rows 0 to -1 means all rows. The table's top edge sits 30 points below the page top,
            // so body content placed above the table's bottom is drawn under it.
            tableLayout.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
        }

        /// <summary>
        /// PageNumber here is one past the last page, so PageNumber - 1 serves as the total
        /// count.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            base.OnCloseDocument(writer, document);

            // This runs after every page has been written. Text drawn into a template appears
            // wherever that template was placed, including earlier pages. Both templates get the
            // same number at their own origin in 12-point Helvetica.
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
