/*
 * Draws a purchase-return header on every page of a PDF through iText page events, using the same
 * three-step flow as the purchase header. OnOpenDocument prepares the font, the direct content and
 * two templates once. OnEndPage builds a seven-column table from the return and the company data
 * after each page and places it at a fixed spot. OnCloseDocument writes the final page count into
 * the templates. Compared with the purchase layout, this one shows the return folio and a fixed
 * copy label where the purchase shows its order, moves the reception date down a row and has no
 * credit-days row. Exceptions are logged to the console and never stop the document.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using Model;
using Model.Entities;
using Model.Helpers;
using System;

namespace Report.Compras
{
    /// <summary>
    /// The return and the configuration are set once at construction, so every page carries the
    /// same header data. Neither is null-checked.
    /// </summary>
    public class HeaderAndFooterDevolucionEvent : PdfPageEventHelper
    {
        /// <summary>
        /// The direct content is assigned in OnOpenDocument. If the event is registered after the
        /// document opens, it stays null and every OnEndPage fails into its catch.
        /// </summary>
        PdfContentByte cb;

        /// <summary>
        /// These templates receive the page total in OnCloseDocument, which runs only after every
        /// page has been produced.
        /// </summary>
        PdfTemplate headerTemplate;
        PdfTemplate footerTemplate;
        AltaCompraDevolucionSae devolucion;
        Configuracion config;
        /// <summary>
        /// Helvetica in Windows-1252, not embedded. It remains null when font creation fails in
        /// OnOpenDocument.
        /// </summary>
        BaseFont bf = null;


        public HeaderAndFooterDevolucionEvent(AltaCompraDevolucionSae devolucion, Configuracion config)
        {
            this.devolucion = devolucion;
            this.config = config;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                // CreateFont can throw the DocumentException or IOException handled below. Other
                // exception types are not caught here.
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                cb = writer.DirectContent;
                headerTemplate = cb.CreateTemplate(100, 100);
                footerTemplate = cb.CreateTemplate(50, 50);
            }
            catch (DocumentException de)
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
                // Runs once per finished page and rebuilds the whole table each time. Nothing is
                // cached between pages.
                base.OnEndPage(writer, document);
                //Creamos fuentes
                Font titulo = new Font(Font.FontFamily.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
                Font tituloBold = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
                // The tiny white font makes the spacer row nearly flat and its text invisible, so
                // only the 0.5 pt bottom border shows, as a rule.
                Font font = new Font(Font.FontFamily.HELVETICA, 3, Font.NORMAL, BaseColor.WHITE);

                //Creamos las fraseas a mostrar
                Phrase nombreEmpresa = new Phrase($"{config.DatosEmpresa?.Nombre}", tituloBold);
                // A null DatosEmpresa yields empty strings here rather than an exception, so the
                // company rows print blank.
                Phrase calleEmpresa = new Phrase($"{config.DatosEmpresa?.Calle} {config.DatosEmpresa?.Colonia}", titulo);

                // Unlike the purchase header, the label has no colon. A null FolioDevolucion
                // prints just the label.
                Phrase folioCabecera = new Phrase($"Devolucion {devolucion.FolioDevolucion}", titulo);


                Phrase localidadEmpresa = new Phrase($"{config.DatosEmpresa?.Localidad} {config.DatosEmpresa?.Estado}", titulo);
                // A fixed copy label in the cell where the purchase header puts its order number.
                // Nothing is filled in after the colon.
                Phrase copia = new Phrase("C O P I A: ", titulo);




                // Every row must add up to seven columns: 7, 5+2, 5+2, the 7-wide rule, then 1+4+2
                // for each supplier row. A short last row would be dropped when the table is
                // written.
                PdfPTable table = new PdfPTable(7);
                PdfPCell horizontalLine = new PdfPCell(new Phrase(" ", font)) { Colspan = 7, Border = 0, BorderWidthBottom = 0.5f, BorderColorBottom = BaseColor.BLACK };
                PdfPCell renglon1 = new PdfPCell(nombreEmpresa) { Colspan = 7 };
                PdfPCell renglon2 = new PdfPCell(calleEmpresa) { Colspan = 5 };
                PdfPCell renglon3 = new PdfPCell(folioCabecera) { Colspan = 2 };
                PdfPCell renglon4 = new PdfPCell(localidadEmpresa) { Colspan = 5 };
                PdfPCell renglon5 = new PdfPCell(copia) { Colspan = 2 };

                cb.BeginText();
                cb.SetFontAndSize(bf, 12);
                cb.SetTextMatrix(document.PageSize.GetRight(200), document.PageSize.GetTop(90));
                cb.EndText();
                renglon1.HorizontalAlignment = Element.ALIGN_CENTER;
                renglon2.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon3.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon4.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon5.HorizontalAlignment = Element.ALIGN_LEFT;
                renglon1.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon2.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon3.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon4.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon5.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                renglon1.Border = 0;
                renglon2.Border = 0;
                renglon3.Border = 0;
                renglon4.Border = 0;
                renglon5.Border = 0;

                table.AddCell(renglon1);
                table.AddCell(renglon2);
                table.AddCell(renglon3);
                table.AddCell(renglon4);
                table.AddCell(renglon5);
                table.AddCell(horizontalLine);
                


                // A glue chunk. Placed between a label and its colon, it spreads them to opposite
                // edges of the narrow first column, so all the colons line up.
                Chunk glue = new Chunk(new VerticalPositionMark());
                Paragraph pclaveProveedor = new Paragraph("Proveedor");
                pclaveProveedor.Add(new Chunk(glue));
                pclaveProveedor.Add(":");

                // Label cells span one column, values four, and the right-hand date or reference
                // cells two.
                PdfPCell renglon11 = new PdfPCell(pclaveProveedor) { Border = 0, Colspan = 1 };
                PdfPCell renglon12 = new PdfPCell(new Phrase($"{devolucion.Proveedor?.Nombre}", titulo)) { Border = 0, Colspan = 4 };
                PdfPCell renglon13 = new PdfPCell(new Phrase($"{devolucion.Proveedor?.Clave}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon11);
                table.AddCell(renglon12);
                table.AddCell(renglon13);
                Paragraph pcalle = new Paragraph("Dirección");
                pcalle.Add(new Chunk(glue));
                pcalle.Add(":");
                PdfPCell renglon21 = new PdfPCell(pcalle) { Border = 0, Colspan = 1 };
                PdfPCell renglon22 = new PdfPCell(new Phrase($"{devolucion.Proveedor?.Calle}", titulo)) { Border = 0, Colspan = 4 };

                // Dates use the culture-dependent short date format of the machine running the
                // report.
                PdfPCell renglon23 = new PdfPCell(new Phrase($"Fecha Elab: {devolucion.FechaDoc.ToShortDateString()}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon21);
                table.AddCell(renglon22);
                table.AddCell(renglon23);

                //plocalidad
                Paragraph plocalidad = new Paragraph("Población");
                plocalidad.Add(new Chunk(glue));
                plocalidad.Add(":");
                PdfPCell renglon31 = new PdfPCell(plocalidad) { Border = 0, Colspan = 1 };
                PdfPCell renglon32 = new PdfPCell(new Phrase($"{devolucion.Proveedor?.Localidad}", titulo)) { Border = 0, Colspan = 4 };

                // This blank right cell keeps the Población row at seven columns, since this
                // layout shows only two dates.
                PdfPCell renglon33 = new PdfPCell(new Phrase($"", titulo)) { Border = 0, Colspan = 2 };

                table.AddCell(renglon31);
                table.AddCell(renglon32);
                table.AddCell(renglon33);

                Paragraph ptelefono = new Paragraph("Teléfono");
                ptelefono.Add(new Chunk(glue));
                ptelefono.Add(":");

                PdfPCell renglon41 = new PdfPCell(ptelefono) { Border = 0, Colspan = 1 };
                PdfPCell renglon42 = new PdfPCell(new Phrase($"{devolucion.Proveedor?.Telefono}", titulo)) { Border = 0, Colspan = 4 };

                // The reception date sits in the Teléfono row here, one row lower than in the
                // purchase header.
                PdfPCell renglon43 = new PdfPCell(new Phrase($"Fecha Rec.: {devolucion.FechaRec.ToShortDateString()}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon41);
                table.AddCell(renglon42);
                table.AddCell(renglon43);

                //prfc
                Paragraph prfc = new Paragraph("R.F.C.");
                prfc.Add(new Chunk(glue));
                prfc.Add(":");

                PdfPCell renglon51 = new PdfPCell(prfc) { Border = 0, Colspan = 1 };
                PdfPCell renglon52 = new PdfPCell(new Phrase($"{devolucion.Proveedor?.Rfc}", titulo)) { Border = 0, Colspan = 4 };

                // The R.F.C. row is the last one, because the return header has no credit-days
                // row.
                PdfPCell renglon53 = new PdfPCell(new Phrase($"REFERENCIA: {devolucion.ReferenciaProveedor}", titulo)) { Border = 0, Colspan = 2 };
                table.AddCell(renglon51);
                table.AddCell(renglon52);
                table.AddCell(renglon53);

                int width = 80;
                // Page width minus 80, placed at x = 40, gives equal 40 pt margins. For example,
                // on a 612 pt wide page the table is 532 pt wide.
                table.TotalWidth = document.PageSize.Width - width;
                table.WidthPercentage = 90;
                table.HorizontalAlignment = Element.ALIGN_CENTER;



                // Writes every row (0 to -1) straight onto the page with its top 30 pt below the
                // top edge. The body must start below the table's height or the two overlap.
                table.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 30, writer.DirectContent);



            }
            catch (Exception e)
            {
                // A failing page only logs the exception and is left without a header. The next
                // page tries again.
                Console.WriteLine("Error: {0}", e);
            }

        }

        /// <summary>
        /// After the last page, writer.PageNumber is one past it, so PageNumber - 1 is written into
        /// both templates. This gives the total page count to any page that shows them.
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            try
            {
                base.OnCloseDocument(writer, document);
                headerTemplate.BeginText();
                headerTemplate.SetFontAndSize(bf, 12);
                headerTemplate.SetTextMatrix(0, 0);
                // For a 5-page return, PageNumber reads 6 here, so 5 is shown.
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
                // Null templates left by a failed OnOpenDocument end up here as a logged exception
                // instead of stopping the close.
                Console.WriteLine("Error: {0}", e);
            }
        }
    }
}
