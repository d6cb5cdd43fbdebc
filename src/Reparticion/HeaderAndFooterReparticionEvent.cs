/*
 * Draws a page header for a distribution (repartición) PDF as an iTextSharp page event.
 * `OnOpenDocument` creates a font, takes the writer's direct content and makes two templates.
 * `OnEndPage` builds a borderless seven-column table holding the company name, address and
 * locality from the configuration, the folio, a copy label, a rule, and five rows whose right-hand
 * cells show the type and the elaboration date. It then writes that table near the top of each
 * page. `OnCloseDocument` writes the final page count into both templates. Errors are printed to
 * the console and not rethrown, so a failing page just ends up without a header.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using Model.Entities;
using System;

namespace Report.Reparticion
{
    public class HeaderAndFooterReparticionEvent : PdfPageEventHelper
    {
        // This is the contentbyte object of the writer
        PdfContentByte cb;

        // we will put the final number of pages in a template
        PdfTemplate headerTemplate;
        /// <summary>
        /// Both templates are created in `OnOpenDocument` and filled with text only in
        /// `OnCloseDocument`, once the page count is known.
        /// </summary>
        PdfTemplate footerTemplate;
        /// <summary>
        /// Supplies the folio and the elaboration date shown on every page.
        /// </summary>
        AltaReparticionMercancia reparticion;
        /// <summary>
        /// Supplies the company data. `DatosEmpresa` is read with `?.`, so if it is missing the
        /// name, address and locality print as blanks.
        /// </summary>
        Configuracion config;

        // this is the BaseFont we are going to use for the header / footer
        BaseFont bf = null;

        /// <summary>
        /// Stores both arguments without checks. A null `reparticion` makes `OnEndPage` throw
        /// inside its own try block, and the error is logged.
        /// </summary>
        public HeaderAndFooterReparticionEvent(AltaReparticionMercancia reparticion,Configuracion config) 
        {
            this.reparticion = reparticion;
            this.config = config;
        }
        /// <summary>
        /// iText calls this once when the document opens, before any page ends. That is why `bf`,
        /// `cb` and the templates can be used in the later handlers. The templates are 100x100 and
        /// 50x50 points.
        /// </summary>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);

            }
            catch (DocumentException de)
            {
                // If font creation fails, the fields stay null. The later handlers then throw
                // inside their own try blocks and only log the error.
                Console.WriteLine(String.Format("Error al generar footer: {0}", de));
            }
            catch (System.IO.IOException ioe)
            {
                Console.WriteLine(String.Format("Error al generar footer: {0}", ioe));
            }
        }

        /// <summary>
        /// Runs after each page's content has been laid out. The whole header table is rebuilt on
        /// every page.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {
                base.OnEndPage(writer, document);
                // `WHITE_TINY` is a 3 pt white font, so the rule cell's placeholder text is
                // invisible and the cell stays only a few points tall.
                Font BLACK = new Font(Font.FontFamily.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
                Font BLACK_BOLD = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
                Font WHITE_TINY = new Font(Font.FontFamily.HELVETICA, 3, Font.NORMAL, BaseColor.WHITE);

                // `String.Format` renders a null argument as an empty string. With `DatosEmpresa`
                // missing, this gives blank text instead of an exception.
                Phrase nombreEmpresa = new Phrase(String.Format("{0}", config.DatosEmpresa?.Nombre), BLACK_BOLD);
                Phrase direccionEmpresa = new Phrase(String.Format("{0} {1}", config.DatosEmpresa?.Calle, config.DatosEmpresa?.Colonia), BLACK);
                Phrase folio = new Phrase(String.Format("Repartición {0}", reparticion.Folio), BLACK);
                Phrase localidadEmpresa = new Phrase(String.Format("{0} {1}", config.DatosEmpresa?.Localidad, config.DatosEmpresa?.Estado), BLACK);
                Phrase Copia = new Phrase(String.Format("C O P I A: "), BLACK);

                //table design
                PdfPTable tableFolio = new PdfPTable(7);
                // Spans all seven columns and has only a 0.5 pt black bottom border, so it draws a
                // horizontal rule under the company block.
                PdfPCell cellLine = new PdfPCell(new Phrase(" ", WHITE_TINY));
                cellLine.Colspan = 7;

                cellLine.Border = 0;
                cellLine.BorderWidthBottom = 0.5f;
                cellLine.BorderColorBottom = BaseColor.BLACK;

                // Row layout adds up to seven columns each time: name 7, address 5 plus folio 2,
                // and locality 5 plus copy label 2.
                PdfPCell cellName = new PdfPCell(nombreEmpresa);
                cellName.Colspan = 7;

                PdfPCell cellEmpresa = new PdfPCell(direccionEmpresa);
                cellEmpresa.Colspan = 5;

                PdfPCell cellFolio = new PdfPCell(folio);
                cellFolio.Colspan = 2;

                PdfPCell cellLocalidad = new PdfPCell(localidadEmpresa);
                cellLocalidad.Colspan = 5;

                PdfPCell cellCopia = new PdfPCell(Copia);
                cellCopia.Colspan = 2;
                // This text block only sets the font and a position 200 pt from the right and 90
                // pt from the top. It is closed without showing any text.
                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));
                cb.EndText();
                cellName.HorizontalAlignment = Element.ALIGN_CENTER;
                cellEmpresa.HorizontalAlignment = Element.ALIGN_LEFT;
                cellFolio.HorizontalAlignment = Element.ALIGN_LEFT;
                cellLocalidad.HorizontalAlignment = Element.ALIGN_LEFT;
                cellCopia.HorizontalAlignment = Element.ALIGN_LEFT;

                cellName.VerticalAlignment = Element.ALIGN_MIDDLE;
                cellEmpresa.VerticalAlignment = Element.ALIGN_MIDDLE;
                cellFolio.VerticalAlignment = Element.ALIGN_MIDDLE;
                cellLocalidad.VerticalAlignment = Element.ALIGN_MIDDLE;
                cellCopia.VerticalAlignment = Element.ALIGN_MIDDLE;

                // With every cell border cleared, only the rule cell draws a visible line.
                cellName.Border = 0;
                cellEmpresa.Border = 0;
                cellFolio.Border = 0;
                cellLocalidad.Border = 0;
                cellCopia.Border = 0;

                tableFolio.AddCell(cellName);
                tableFolio.AddCell(cellEmpresa);
                tableFolio.AddCell(cellFolio);
                tableFolio.AddCell(cellLocalidad);
                tableFolio.AddCell(cellCopia);
                tableFolio.AddCell(cellLine);
                //*************************************************
                //table footer folio
                Chunk glue = new Chunk(new VerticalPositionMark());
                // Each of the next five rows is a 1-column cell holding a `VerticalPositionMark`
                // glue chunk, a 4-column empty cell and a 2-column right cell, filling 1 + 4 + 2 =
                // 7 columns. Only the first two right cells carry text: the type and the date.
                Paragraph paragraph0 = new Paragraph("");
                paragraph0.Add(new Chunk(glue));
                paragraph0.Add("");
                PdfPCell PdfPCell0 = new PdfPCell(paragraph0);


                PdfPCell cellVacio0 = new PdfPCell(new Phrase("", BLACK));
                PdfPCell cellTipoIdentificador = new PdfPCell(new Phrase("Tipo: Reparticion", BLACK));

                PdfPCell0.Border = 0;
                PdfPCell0.Colspan = 1;


                cellVacio0.Border = 0;
                cellVacio0.Colspan = 4;

                cellTipoIdentificador.Border = 0;
                cellTipoIdentificador.Colspan = 2;

                tableFolio.AddCell(PdfPCell0);
                tableFolio.AddCell(cellVacio0);
                tableFolio.AddCell(cellTipoIdentificador);

                Paragraph paragraph1 = new Paragraph("");
                paragraph1.Add(new Chunk(glue));
                paragraph1.Add("");
                PdfPCell pdfPCell1 = new PdfPCell(paragraph1);


                PdfPCell cellVacio1 = new PdfPCell(new Phrase("", BLACK));
                // The elaboration date uses the current culture's short date format.
                PdfPCell cellFechaElab = new PdfPCell(new Phrase(String.Format("Fecha Elab: {0}",reparticion.FechaElaboracion.ToShortDateString()), BLACK));


                pdfPCell1.Border = 0;
                pdfPCell1.Colspan = 1;


                cellVacio1.Border = 0;
                cellVacio1.Colspan = 4;

                cellFechaElab.Border = 0;
                cellFechaElab.Colspan = 2;

                tableFolio.AddCell(pdfPCell1);
                tableFolio.AddCell(cellVacio1);
                tableFolio.AddCell(cellFechaElab);

                Paragraph paragraph2 = new Paragraph("");
                paragraph2.Add(new Chunk(glue));
                paragraph2.Add("");
                PdfPCell pdfPCell2 = new PdfPCell(paragraph2);


                PdfPCell cellVacio2 = new PdfPCell(new Phrase("", BLACK));
                PdfPCell cellDerecha2 = new PdfPCell(new Phrase("", BLACK));


                pdfPCell2.Border = 0;
                pdfPCell2.Colspan = 1;


                cellVacio2.Border = 0;
                cellVacio2.Colspan = 4;

                cellDerecha2.Border = 0;
                cellDerecha2.Colspan = 2;

                tableFolio.AddCell(pdfPCell2);
                tableFolio.AddCell(cellVacio2);
                tableFolio.AddCell(cellDerecha2);

                Paragraph paragraph3 = new Paragraph("");
                paragraph3.Add(new Chunk(glue));
                paragraph3.Add("");
                PdfPCell pdfPCell3 = new PdfPCell(paragraph3);


                PdfPCell cellVacio3 = new PdfPCell(new Phrase("", BLACK));
                PdfPCell cellDerecha3 = new PdfPCell(new Phrase("", BLACK));

                pdfPCell3.Border = 0;
                pdfPCell3.Colspan = 1;


                cellVacio3.Border = 0;
                cellVacio3.Colspan = 4;

                cellDerecha3.Border = 0;
                cellDerecha3.Colspan = 2;

                tableFolio.AddCell(pdfPCell3);
                tableFolio.AddCell(cellVacio3);
                tableFolio.AddCell(cellDerecha3);

                Paragraph paragraph4 = new Paragraph("");
                paragraph4.Add(new Chunk(glue));
                paragraph4.Add("");
                PdfPCell pdfPCell4 = new PdfPCell(paragraph4);


                PdfPCell cellVacio4 = new PdfPCell(new Phrase("", BLACK));
                PdfPCell cellDerecha4= new PdfPCell(new Phrase("", BLACK));


                pdfPCell4.Border = 0;
                pdfPCell4.Colspan =1;


                cellVacio4.Border = 0;
                cellVacio4.Colspan =4;

                cellDerecha4.Border = 0;
                cellDerecha4.Colspan =2;

                tableFolio.AddCell(pdfPCell4);
                tableFolio.AddCell(cellVacio4);
                tableFolio.AddCell(cellDerecha4);


                // `WriteSelectedRows` draws with `TotalWidth`, not `WidthPercentage`. On Letter
                // (612 pt wide) this is 532 pt; started at x = 40, that leaves 40 pt on each side.
                tableFolio.TotalWidth = document.PageSize.Width - 80f;
                tableFolio.WidthPercentage = 90;
                tableFolio.HorizontalAlignment = Element.ALIGN_CENTER;

                // Rows 0 to -1 means every row. The table's top edge sits 30 pt below the page
                // top, for example y = 762 on a 792 pt Letter page, inside the 170 pt top margin
                // that the report leaves.
                tableFolio.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e);
            }
        }
        /// <summary>
        /// At close writer.PageNumber is one past the last page number; both templates are filled
        /// with PageNumber - 1 here because the count is only known at the end.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                // Both templates get the same number at their origin in Helvetica 12. For example,
                // after three pages `PageNumber` is 4, so each shows "3".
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
            catch (Exception e) {
                Console.WriteLine("Error: {0}", e);
            }
        }   
    }
}
