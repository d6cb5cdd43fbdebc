/*
 * Writes an AltaFacturaSae to a PDF file at the given path. build opens the file and an iTextSharp
 * document and attaches a header-and-footer page event built from the factura and configuration.
 * It then flows a table of the partidas through the page body and draws a totals block at a fixed
 * position on whichever page is current after the table. printTable and printTableFooter only
 * build PdfPTable objects from the factura's values; build decides where each goes, and it must
 * attach the writer and event before Open and add content before Close.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using Model.Entities;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Report.Facturas
{
    public class PdfReporteFactura
    {
        /// <summary>
        /// Returns true once the document and file stream have both closed; any failure while
        /// creating the file or rendering escapes as an exception, so false is not returned.
        /// </summary>
        public bool build(AltaFacturaSae factura, Configuracion config, string path)
        {
            bool result = false;
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Letter is 612 by 792 points. The 170-point top and 110-point bottom margins
                // bound where the partidas table flows on every page. The negative side margins
                // widen the body area 30 points past each page edge.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 170, 110))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, fs);
                    // The event is attached before Open so it also receives the first page's
                    // events.
                    HeaderAndFooterFacturaEvent evento = new HeaderAndFooterFacturaEvent(factura, config);
                    writer.PageEvent = evento;

                    document.Open();

                    Rectangle pageSize = document.PageSize;
                    // Agregamos
                    PdfContentByte cb = writer.DirectContent;
                    //Obtengo las partidas y las preparo para insertar en la tabla

                    PdfPTable tablePartidas = printTable(factura.Partidas.Cast<AltaFacturaSae_Partida>().ToList());

                    // The Cast above throws InvalidCastException if any partida is of another
                    // type, before anything is added. Add then spreads the table rows over as many
                    // pages as they need.
                    document.Add(tablePartidas);

                    PdfPTable pageFooter = printTableFooter(factura);
                    pageFooter.TotalWidth = pageSize.Width - 60;
                    // Rows 0 through the last (-1) are drawn on the current page's direct content
                    // with their top-left at x = 30, y = 100. That is 10 points below the body's
                    // 110-point bottom margin, and because this runs after Add, the block appears
                    // only on the last page the partidas reached.
                    pageFooter.WriteSelectedRows(0, -1, pageSize.GetLeft(30), pageSize.GetBottom(100), cb);

                    document.Close();
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Builds a 30-column grid. A full-width rule comes first, then the Observacion in the left
        /// 15 columns beside Subtotal, then Descuento, I.V.A., I.E.P.S., a short rule and Total.
        /// Every right-hand line is split into 5 label, 2 separator and 8 amount columns.
        /// </summary>
        private PdfPTable printTableFooter(AltaFacturaSae factura)
        {
            PdfPTable table = new PdfPTable(30);
            Font fontbold = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font font = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font fontMain = FontFactory.GetFont(FontFactory.HELVETICA, 3);
            ConvertNumberToLetter convert = new ConvertNumberToLetter();
            // Only Importe is converted, cast to double; the returned text fills the five-row cell
            // added below.
            string importeLetra = convert.parse((double)factura.Importe);

            // The empty chunk in a 3-point font keeps spacer and rule rows short; h1's only
            // visible stroke is its 0.5-point black bottom border.
            PdfPCell h0 = new PdfPCell(new Phrase(new Chunk("", fontMain)));
            h0.Border = 0;
            PdfPCell h1 = new PdfPCell(new Phrase(new Chunk("", fontMain)));
            h1.Border = 0;
            h1.BorderWidthBottom = 0.5f;
            h1.BorderColorBottom = BaseColor.BLACK;
            h1.Colspan = 30;
            table.AddCell(h1);
            //FILA 1

            PdfPCell il_observaciones = new PdfPCell(new Phrase(new Chunk(factura.Observacion?.Content ?? "", font)));
            il_observaciones.Border = 0;
            il_observaciones.Colspan = 15;
            table.AddCell(il_observaciones);

            PdfPCell il_texto = new PdfPCell(new Phrase(new Chunk("Subtotal", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            PdfPCell c_dospuntos = new PdfPCell(new Phrase(new Chunk(" :", fontbold)));
            c_dospuntos.Border = 0;
            c_dospuntos.Colspan = 2;
            c_dospuntos.HorizontalAlignment = Element.ALIGN_RIGHT;

            PdfPCell c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", factura.Subtotal.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            //CELDA 2
            PdfPCell celdaImporteLetra = new PdfPCell(new Phrase(new Chunk(importeLetra, font)));
            celdaImporteLetra.Border = 0;
            celdaImporteLetra.Colspan = 15;
            // Rowspan 5 covers the left half of the Descuento, I.V.A., I.E.P.S., short-rule and
            // Total rows. Each of those rows therefore completes its 30 columns with 15 right-hand
            // columns.
            celdaImporteLetra.Rowspan = 5;
            table.AddCell(celdaImporteLetra);

            il_texto = new PdfPCell(new Phrase(new Chunk("Descuento", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", factura.TotalDescuento.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            il_texto = new PdfPCell(new Phrase(new Chunk("I.V.A.", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", factura.TotalIva.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            il_texto = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", factura.TotalIeps.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            // The same cells are added again with new spans to make the short-rule row's right
            // half. h0 gives 7 blank columns under label and separator, and h1 gives 8 columns
            // whose border underlines only the amounts above Total.
            h0.Colspan = 7;
            h1.Colspan = 8;
            table.AddCell(h0);
            table.AddCell(h1);

            h0.Colspan = 15;

            PdfPCell c_SignoPesos = new PdfPCell(new Phrase(new Chunk(":$", fontbold)));
            c_SignoPesos.Border = 0;
            c_SignoPesos.Colspan = 2;
            c_SignoPesos.HorizontalAlignment = Element.ALIGN_RIGHT;

            il_texto = new PdfPCell(new Phrase(new Chunk("Total", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", factura.Importe.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_SignoPesos);
            table.AddCell(c_subtotal);

            return table;
        }

        /// <summary>
        /// Builds a 13-column table: a rule, a bold header row, another rule, then one row per
        /// partida. Phrase cells lose their border through DefaultCell, while PdfPCell cells clear
        /// their own.
        /// </summary>
        private PdfPTable printTable(List<AltaFacturaSae_Partida> productos)
        {
            int colspan = 13;
            PdfPTable table = new PdfPTable(colspan);

            table.DefaultCell.Border = 0;
            Font fontbold = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font fontnor = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font fontMain = FontFactory.GetFont(FontFactory.HELVETICA, 3);

            PdfPCell celda1 = new PdfPCell(new Phrase(new Chunk("Clave", fontbold)));
            celda1.Border = 0;
            celda1.Colspan = 2;

            PdfPCell celda2 = new PdfPCell(new Phrase(new Chunk("Descripción", fontbold)));
            celda2.Border = 0;
            celda2.Colspan = 4;

            /*Segunda Fila de la Tabla*/
            PdfPCell celda3 = new PdfPCell(new Phrase(" ", fontMain));
            celda3.Colspan = colspan;
            celda3.Border = 0;
            celda3.BorderWidthBottom = 0.5f;
            celda3.BorderColorBottom = BaseColor.BLACK;
            table.AddCell(celda3);

            /*Tercera fila de la Tabla*/
            table.AddCell(new Phrase(new Chunk("Piezas", fontbold)));
            // Header spans add up to 1 + 2 + 4 + 6 single columns = 13. Any added column or
            // changed span needs colspan adjusted so the rows stay aligned.
            table.AddCell(celda1);
            table.AddCell(celda2);
            table.AddCell(new Phrase(new Chunk("Unidad Medida", fontbold)));
            table.AddCell(new Phrase(new Chunk("%Desc", fontbold)));
            table.AddCell(new Phrase(new Chunk("Imp1", fontbold)));
            table.AddCell(new Phrase(new Chunk("Imp4", fontbold)));
            table.AddCell(new Phrase(new Chunk("Cto PZ", fontbold)));
            table.AddCell(new Phrase(new Chunk("Importe", fontbold)));
            table.AddCell(celda3);

            foreach (AltaFacturaSae_Partida p in productos)
            {
                celda1 = new PdfPCell(new Phrase(new Chunk(p.Producto, fontnor)));
                celda1.Border = 0;
                celda1.Colspan = 2;

                // A null Observacion concatenates as empty text, so a Descripcion of "Tornillo"
                // shows as "Tornillo. ".
                celda2 = new PdfPCell(new Phrase(new Chunk(p.Descripcion + ". " + p.Observacion?.Content, fontnor)));
                celda2.Colspan = 4;
                celda2.Border = 0;

                table.AddCell(new Phrase(new Chunk(p.Cantidad.ToString("N2"), fontnor)));
                table.AddCell(celda1);
                table.AddCell(celda2);
                table.AddCell(new Phrase(new Chunk(p.Unidad, fontnor)));
                table.AddCell(new Phrase(new Chunk(p.TotalDescuento.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.Ieps.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.Iva.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.PrecioUnitario.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.TotalPartida.ToString("N2"), fontnor)));
            }

            return table;
        }
    }
}
