using System;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;


namespace Report.Traspasos
{
    /// <summary>
    /// Page event for a single transfer document: draws a seven-column header with the company name
    /// and address, the document number, type, date and both warehouse descriptions.
    /// </summary>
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
        /// All four arguments are read on every page. traspaso and both warehouses are dereferenced
        /// directly, and config is used without a null check, so only DatosEmpresa may be null; its
        /// members then print as empty text.
        /// </summary>
        public HeaderAndFooterTraspasoEvent(Model.Entities.AltaTraspasoSae traspaso, Model.Entities.ALMACENES almacenOrigen, Model.Entities.ALMACENES almacenDestino, Model.Entities.Configuracion config)
        {
            this.traspaso = traspaso;
            this.config = config;
            this.almacenOrigen = almacenOrigen;
            this.almacenDestino = almacenDestino;
        }




        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                // Both templates are filled at close but never placed, so no page count appears in
                // this document.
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
            try
            {

                // The whole method is wrapped so that an error while building the header is only
                // logged to the console and the page is still written without a header.
                base.OnEndPage(writer, document);


                iTextSharp.text.Font boldTableFont = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.NORMAL, BaseColor.BLACK);

                iTextSharp.text.Font FontTitulo = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.ITALIC, BaseColor.BLACK);

                iTextSharp.text.Font FontRep = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 12, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);

                // A 3-point white font keeps this spacer row almost invisible; only its bottom
                // border shows, as a thin rule under the address block.
                iTextSharp.text.Font FontNotas = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 3, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.WHITE);

                Phrase titulo = new Phrase($"{config.DatosEmpresa?.Nombre}", FontRep);

                Phrase ordenCompra = new Phrase($"{config.DatosEmpresa?.Calle} {config.DatosEmpresa?.Colonia}", boldTableFont);

                Phrase fecha = new Phrase($"Traspaso {traspaso.FolioDocumento}", boldTableFont);

                Phrase Sucursal = new Phrase($"{config.DatosEmpresa?.Localidad} {config.DatosEmpresa?.Estado}", boldTableFont);

                Phrase Copia = new Phrase("C O P I A: ", boldTableFont);

                // Every row must add up to 7 columns: 7 for the title, then 5+2, 5+2, 7 for the
                // rule, and 1+4+2 for each of the next rows. A row that comes up short is never
                // rendered.
                PdfPTable HeaderTable = new PdfPTable(7);

                // This cell is added only after the address rows, so the rule sits between the
                // address block and the type, date and warehouse rows.
                PdfPCell cellnotas = new PdfPCell(new Phrase(" ", FontNotas));

                cellnotas.Colspan = 7;

                cellnotas.Border = 0;

                cellnotas.BorderWidthBottom = .5f;

                cellnotas.BorderColorBottom = iTextSharp.text.BaseColor.BLACK;

                PdfPCell cellTitulo = new PdfPCell(titulo);

                cellTitulo.Colspan = 7;

                PdfPCell cellFecha = new PdfPCell(ordenCompra);

                cellFecha.Colspan = 5;

                PdfPCell cellOrdenCompra = new PdfPCell(fecha);

                cellOrdenCompra.Colspan = 2;

                PdfPCell cellSucursal = new PdfPCell(Sucursal);

                cellSucursal.Colspan = 5;

                PdfPCell cellImss = new PdfPCell(Copia);
                cellImss.Colspan = 2;

                // Sets a text position but shows nothing; removing it does not change the page
                // output.
                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));

                cb.EndText();

                cellTitulo.HorizontalAlignment = Element.ALIGN_CENTER;
                cellFecha.HorizontalAlignment = Element.ALIGN_LEFT;
                cellOrdenCompra.HorizontalAlignment = Element.ALIGN_LEFT;
                cellSucursal.HorizontalAlignment = Element.ALIGN_LEFT;
                cellImss.HorizontalAlignment = Element.ALIGN_LEFT;

                cellTitulo.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellFecha.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellOrdenCompra.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellSucursal.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cellImss.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;

                cellTitulo.Border = 0;
                cellFecha.Border = 0;
                cellOrdenCompra.Border = 0;
                cellSucursal.Border = 0;
                cellImss.Border = 0;

                HeaderTable.AddCell(cellTitulo);
                HeaderTable.AddCell(cellFecha);
                HeaderTable.AddCell(cellOrdenCompra);
                HeaderTable.AddCell(cellSucursal);
                HeaderTable.AddCell(cellImss);
                HeaderTable.AddCell(cellnotas);

                // The same glue chunk is reused in each first-column paragraph, which otherwise
                // holds only empty strings, so that column stays blank.
                Chunk glue = new Chunk(new VerticalPositionMark());

                Paragraph PFechaImss = new Paragraph("");

                PFechaImss.Add(new Chunk(glue));
                PFechaImss.Add("");

                PdfPCell cellFechaImss = new PdfPCell(PFechaImss);
                PdfPCell cellNumeroImss = new PdfPCell(new Phrase("", boldTableFont));
                PdfPCell cellNombreImss = new PdfPCell(new Phrase($"Tipo: {traspaso.TipoDocumento}", boldTableFont));

                cellFechaImss.Border = 0;
                cellFechaImss.Colspan = 1;

                cellNumeroImss.Border = 0;
                cellNumeroImss.Colspan = 4;

                cellNombreImss.Border = 0;
                cellNombreImss.Colspan = 2;

                HeaderTable.AddCell(cellFechaImss);
                HeaderTable.AddCell(cellNumeroImss);
                HeaderTable.AddCell(cellNombreImss);

                Paragraph CuentaImss = new Paragraph("");

                CuentaImss.Add(new Chunk(glue));
                CuentaImss.Add("");

                PdfPCell cellcuentaImss = new PdfPCell(CuentaImss);
                PdfPCell celllineaImss = new PdfPCell(new Phrase("", boldTableFont));
                PdfPCell cellnumeroImss = new PdfPCell(new Phrase($"Fecha Elab: {traspaso.Fecha.ToShortDateString()}", boldTableFont));

                cellcuentaImss.Border = 0;
                cellcuentaImss.Colspan = 1;

                celllineaImss.Border = 0;
                celllineaImss.Colspan = 4;

                cellnumeroImss.Border = 0;
                cellnumeroImss.Colspan = 2;

                HeaderTable.AddCell(cellcuentaImss);
                HeaderTable.AddCell(celllineaImss);
                HeaderTable.AddCell(cellnumeroImss);

                Paragraph TelImss = new Paragraph("");

                TelImss.Add(new Chunk(glue));
                TelImss.Add("");

                PdfPCell cellteleimss = new PdfPCell(TelImss);
                PdfPCell cellvacio = new PdfPCell(new Phrase("", boldTableFont));
                PdfPCell cellbancoimss = new PdfPCell(new Phrase("A. Origen: " + almacenOrigen.DESCR, boldTableFont));


                cellteleimss.Border = 0;
                cellteleimss.Colspan = 1;

                cellvacio.Border = 0;
                cellvacio.Colspan = 4;

                cellbancoimss.Border = 0;
                cellbancoimss.Colspan = 2;

                HeaderTable.AddCell(cellteleimss);
                HeaderTable.AddCell(cellvacio);
                HeaderTable.AddCell(cellbancoimss);

                Paragraph CorreoImss = new Paragraph("");

                CorreoImss.Add(new Chunk(glue));
                CorreoImss.Add("");

                PdfPCell cellcorreoimss = new PdfPCell(CorreoImss);
                PdfPCell cellvacioimss = new PdfPCell(new Phrase("", boldTableFont));
                PdfPCell cellsucursalimss = new PdfPCell(new Phrase("A. Destino: " + almacenDestino.DESCR, boldTableFont));

                cellcorreoimss.Border = 0;
                cellcorreoimss.Colspan = 1;

                cellvacioimss.Border = 0;
                cellvacioimss.Colspan = 4;

                cellsucursalimss.Border = 0;
                cellsucursalimss.Colspan = 2;

                HeaderTable.AddCell(cellcorreoimss);
                HeaderTable.AddCell(cellvacioimss);
                HeaderTable.AddCell(cellsucursalimss);

                Paragraph FaxImss = new Paragraph("");

                FaxImss.Add(new Chunk(glue));
                FaxImss.Add("");

                PdfPCell cellfaximss = new PdfPCell(FaxImss);
                PdfPCell cellvacioimss2 = new PdfPCell(new Phrase("", boldTableFont));
                PdfPCell cellcorreoimss2 = new PdfPCell(new Phrase("", boldTableFont));

                cellfaximss.Border = 0;
                cellfaximss.Colspan = 1;

                cellvacioimss2.Border = 0;
                cellvacioimss2.Colspan = 4;

                cellcorreoimss2.Border = 0;
                cellcorreoimss2.Colspan = 2;

                HeaderTable.AddCell(cellfaximss);
                HeaderTable.AddCell(cellvacioimss2);
                HeaderTable.AddCell(cellcorreoimss2);

                // Page width minus 80 keeps a 40-point margin on each side, matching the x of 40.
                // WidthPercentage does not affect WriteSelectedRows, which uses TotalWidth.
                HeaderTable.TotalWidth = document.PageSize.Width - 80f;
                HeaderTable.WidthPercentage = 90;
                HeaderTable.HorizontalAlignment = Element.ALIGN_CENTER;
                // No body content is reserved here; document margins must leave room below height
                // - 30 for all seven rows or the body will overlap them.
                HeaderTable.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e);
            }
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                // Errors are logged and swallowed so a failure here cannot stop the document from
                // closing.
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
