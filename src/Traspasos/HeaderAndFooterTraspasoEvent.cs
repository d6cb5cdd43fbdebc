/*
 * Builds the per-page header of a single transfer document: company name and address from the
 * configuration, the transfer folio, a copy label, a separator line, then the type, elaboration
 * date, origin and destination warehouses in the right-hand columns. The constructor stores the
 * transfer, both warehouses and the configuration, and OnEndPage reads them on every page.
 * OnOpenDocument prepares the font and the templates, and OnCloseDocument writes the final page
 * count into those templates. Errors in OnEndPage and OnCloseDocument are caught and written to
 * the console, so a failing page loses its header but the document keeps being generated.
 */
using System;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;


namespace Report.Traspasos
{
    public class HeaderAndFooterTraspasoEvent : PdfPageEventHelper
    {
        PdfContentByte cb;

        PdfTemplate headerTemplate, footerTemplate;

        BaseFont bf = null;

        Model.Entities.AltaTraspasoSae traspaso;

        Model.Entities.Configuracion config;

        Model.Entities.ALMACENES almacenDestino;

        Model.Entities.ALMACENES almacenOrigen;

        /// <summary>
        /// References are stored without checks; traspaso, config and both warehouses must be
        /// non-null, or each page end throws inside OnEndPage's try and that page gets no header.
        /// </summary>
        public HeaderAndFooterTraspasoEvent(Model.Entities.AltaTraspasoSae traspaso, Model.Entities.ALMACENES almacenOrigen, Model.Entities.ALMACENES almacenDestino, Model.Entities.Configuracion config)
        {
            this.traspaso = traspaso;
            this.config = config;
            this.almacenOrigen = almacenOrigen;
            this.almacenDestino = almacenDestino;
        }




        /// <summary>
        /// Runs once before any page; font or IO errors are only logged, and any fields assigned
        /// before the failure keep their values.
        /// </summary>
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
                System.Console.WriteLine(string.Format("Error al generar footer: {0}", de));
            }
            catch (IOException ioe)
            {
                System.Console.WriteLine(string.Format("Error al generar footer: {0}", ioe));
            }
        }

        /// <summary>
        /// Rebuilds the whole table on every page end; any exception, such as a null warehouse, is
        /// caught here and logged.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            try
            {

                base.OnEndPage(writer, document);


                iTextSharp.text.Font FontNormal = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.NORMAL, BaseColor.BLACK);


                iTextSharp.text.Font FontRep = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);

                // A 3pt white font makes the separator cell's single space invisible and keeps
                // that row short, so what shows is mainly its bottom border.
                iTextSharp.text.Font FontLinea = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 3, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.WHITE);

                // The null-conditional operator turns a missing DatosEmpresa into empty text, so
                // with no company data the address phrase is just " ".
                Phrase titulo = new Phrase($"{config.DatosEmpresa?.Nombre}", FontRep);

                Phrase direccion = new Phrase($"{config.DatosEmpresa?.Calle} {config.DatosEmpresa?.Colonia}", FontNormal);

                Phrase folio = new Phrase($"Traspaso {traspaso.FolioDocumento}", FontNormal);

                Phrase localidad = new Phrase($"{config.DatosEmpresa?.Localidad} {config.DatosEmpresa?.Estado}", FontNormal);

                Phrase Copia = new Phrase("C O P I A: ", FontNormal);

                // Seven columns, so every row adds up to seven: title 7; address 5 plus folio 2;
                // locality 5 plus copy label 2; separator 7; then rows of 1 plus 4 plus 2.
                PdfPTable HeaderTable = new PdfPTable(7);

                // Separator row: all borders are cleared, then only a 0.5pt black bottom border is
                // drawn across all seven columns.
                PdfPCell cellLinea = new PdfPCell(new Phrase(" ", FontLinea));

                cellLinea.Colspan = 7;

                cellLinea.Border = 0;

                cellLinea.BorderWidthBottom = .5f;

                cellLinea.BorderColorBottom = iTextSharp.text.BaseColor.BLACK;

                PdfPCell cellTitulo = new PdfPCell(titulo);

                cellTitulo.Colspan = 7;

                PdfPCell cellDireccion = new PdfPCell(direccion);

                cellDireccion.Colspan = 5;

                PdfPCell cellFolio = new PdfPCell(folio);

                cellFolio.Colspan = 2;

                PdfPCell cellLocalidad = new PdfPCell(localidad);

                cellLocalidad.Colspan = 5;

                PdfPCell cellCopia = new PdfPCell(Copia);
                cellCopia.Colspan = 2;

                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));

                cb.EndText();

                cellTitulo.HorizontalAlignment = Element.ALIGN_CENTER;
                cellDireccion.HorizontalAlignment = Element.ALIGN_LEFT;
                cellFolio.HorizontalAlignment = Element.ALIGN_LEFT;
                cellLocalidad.HorizontalAlignment = Element.ALIGN_LEFT;
                cellCopia.HorizontalAlignment = Element.ALIGN_LEFT;

                cellTitulo.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellDireccion.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellFolio.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellLocalidad.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellCopia.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;

                cellTitulo.Border = 0;
                cellDireccion.Border = 0;
                cellFolio.Border = 0;
                cellLocalidad.Border = 0;
                cellCopia.Border = 0;

                HeaderTable.AddCell(cellTitulo);
                HeaderTable.AddCell(cellDireccion);
                HeaderTable.AddCell(cellFolio);
                HeaderTable.AddCell(cellLocalidad);
                HeaderTable.AddCell(cellCopia);
                HeaderTable.AddCell(cellLinea);

                // A VerticalPositionMark chunk draws nothing by itself, so the label paragraphs
                // built from it with empty strings show no text in the first column.
                Chunk glue = new Chunk(new VerticalPositionMark());

                Paragraph PTipo = new Paragraph("");

                PTipo.Add(new Chunk(glue));
                PTipo.Add("");

                PdfPCell cellTipoEtiqueta = new PdfPCell(PTipo);
                PdfPCell cellTipoVacio = new PdfPCell(new Phrase("", FontNormal));
                // Each detail row is a one-column label cell, a four-column blank cell and the
                // value in the last two columns, lining the values up under the folio and copy
                // label.
                PdfPCell cellTipo = new PdfPCell(new Phrase($"Tipo: {traspaso.TipoDocumento}", FontNormal));

                cellTipoEtiqueta.Border = 0;
                cellTipoEtiqueta.Colspan = 1;

                cellTipoVacio.Border = 0;
                cellTipoVacio.Colspan = 4;

                cellTipo.Border = 0;
                cellTipo.Colspan = 2;

                HeaderTable.AddCell(cellTipoEtiqueta);
                HeaderTable.AddCell(cellTipoVacio);
                HeaderTable.AddCell(cellTipo);

                Paragraph PFechaElab = new Paragraph("");

                PFechaElab.Add(new Chunk(glue));
                PFechaElab.Add("");

                PdfPCell cellFechaElabEtiqueta = new PdfPCell(PFechaElab);
                PdfPCell cellFechaElabVacio = new PdfPCell(new Phrase("", FontNormal));
                // ToShortDateString formats with the current culture's short date pattern.
                PdfPCell cellFechaElab = new PdfPCell(new Phrase($"Fecha Elab: {traspaso.Fecha.ToShortDateString()}", FontNormal));

                cellFechaElabEtiqueta.Border = 0;
                cellFechaElabEtiqueta.Colspan = 1;

                cellFechaElabVacio.Border = 0;
                cellFechaElabVacio.Colspan = 4;

                cellFechaElab.Border = 0;
                cellFechaElab.Colspan = 2;

                HeaderTable.AddCell(cellFechaElabEtiqueta);
                HeaderTable.AddCell(cellFechaElabVacio);
                HeaderTable.AddCell(cellFechaElab);

                Paragraph POrigen = new Paragraph("");

                POrigen.Add(new Chunk(glue));
                POrigen.Add("");

                PdfPCell cellOrigenEtiqueta = new PdfPCell(POrigen);
                PdfPCell cellOrigenVacio = new PdfPCell(new Phrase("", FontNormal));
                // DESCR is read without a null check on almacenOrigen; a null warehouse throws and
                // is caught by the surrounding handler.
                PdfPCell cellOrigen = new PdfPCell(new Phrase("A. Origen: " + almacenOrigen.DESCR, FontNormal));


                cellOrigenEtiqueta.Border = 0;
                cellOrigenEtiqueta.Colspan = 1;

                cellOrigenVacio.Border = 0;
                cellOrigenVacio.Colspan = 4;

                cellOrigen.Border = 0;
                cellOrigen.Colspan = 2;

                HeaderTable.AddCell(cellOrigenEtiqueta);
                HeaderTable.AddCell(cellOrigenVacio);
                HeaderTable.AddCell(cellOrigen);

                Paragraph PDestino = new Paragraph("");

                PDestino.Add(new Chunk(glue));
                PDestino.Add("");

                PdfPCell cellDestinoEtiqueta = new PdfPCell(PDestino);
                PdfPCell cellDestinoVacio = new PdfPCell(new Phrase("", FontNormal));
                PdfPCell cellDestino = new PdfPCell(new Phrase("A. Destino: " + almacenDestino.DESCR, FontNormal));

                cellDestinoEtiqueta.Border = 0;
                cellDestinoEtiqueta.Colspan = 1;

                cellDestinoVacio.Border = 0;
                cellDestinoVacio.Colspan = 4;

                cellDestino.Border = 0;
                cellDestino.Colspan = 2;

                HeaderTable.AddCell(cellDestinoEtiqueta);
                HeaderTable.AddCell(cellDestinoVacio);
                HeaderTable.AddCell(cellDestino);

                // Adds a row with no text below the destination, keeping the same 1, 4 and 2
                // column split.
                Paragraph PRelleno = new Paragraph("");

                PRelleno.Add(new Chunk(glue));
                PRelleno.Add("");

                PdfPCell cellRellenoEtiqueta = new PdfPCell(PRelleno);
                PdfPCell cellRellenoVacio = new PdfPCell(new Phrase("", FontNormal));
                PdfPCell cellRelleno = new PdfPCell(new Phrase("", FontNormal));

                cellRellenoEtiqueta.Border = 0;
                cellRellenoEtiqueta.Colspan = 1;

                cellRellenoVacio.Border = 0;
                cellRellenoVacio.Colspan = 4;

                cellRelleno.Border = 0;
                cellRelleno.Colspan = 2;

                HeaderTable.AddCell(cellRellenoEtiqueta);
                HeaderTable.AddCell(cellRellenoVacio);
                HeaderTable.AddCell(cellRelleno);

                // WriteSelectedRows places the table at absolute coordinates using TotalWidth:
                // top-left at x=40, 30pt below the page top, leaving 40pt on each side.
                HeaderTable.TotalWidth = document.PageSize.Width - 80f;
                HeaderTable.WidthPercentage = 90;
                HeaderTable.HorizontalAlignment = Element.ALIGN_CENTER;
                HeaderTable.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e);
            }
        }

        /// <summary>
        /// Runs after the last page, when PageNumber is one past it; both templates receive that
        /// final count, and any failure, such as templates left null by a failed OnOpenDocument, is
        /// only logged.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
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
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e);
            }
        }
    }
}
