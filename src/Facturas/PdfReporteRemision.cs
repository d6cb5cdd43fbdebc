/*
 * Writes an AltaFacturaRemisionSae to a PDF file. The partidas table carries cost as well as price
 * columns, and the totals block ends with a Total Costo line. build creates the file and document,
 * attaches the remision header-and-footer event before Open, and adds the partidas table to the
 * page flow. It then draws the totals block at a fixed spot on the last page the table reached.
 * Both print methods only turn the remision's values into PdfPTable objects.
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
    public class PdfReporteRemision
    {
        /// <summary>
        /// Returns true only after the document and stream close normally; errors surface as
        /// exceptions. FileMode.Create overwrites any existing file at path, and FileShare.None
        /// blocks other handles meanwhile.
        /// </summary>
        public bool build(AltaFacturaRemisionSae remision, Configuracion config, string path)
        {
            bool result = false;
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The bottom margin here is 100 points, so the partidas body stops 100 points
                // above the page bottom. The totals block drawn with its top at y = 95 starts 5
                // points below that.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 170, 100))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, fs);
                    // Attached before Open so the event also handles the first page.
                    HeaderAndFooterRemisionEvent evento = new HeaderAndFooterRemisionEvent(remision, config);
                    writer.PageEvent = evento;

                    document.Open();

                    Rectangle pageSize = document.PageSize;
                    // Agregamos
                    PdfContentByte cb = writer.DirectContent;
                    //Obtengo las partidas y las preparo para insertar en la tabla

                    PdfPTable tablePartidas = printTable(remision.Partidas.Select(p => p as AltaFacturaRemisionSae_Partida).ToList());

                    // The `as` in the Select above turns any partida not of type
                    // AltaFacturaRemisionSae_Partida into null. The list must therefore hold only
                    // that type for printTable to read each row's properties.
                    document.Add(tablePartidas);

                    PdfPTable pageFooter = printTableFooter(remision);
                    // On a 612-point Letter page this gives 552 points, which matches x = 30 plus
                    // a 30-point right gap.
                    pageFooter.TotalWidth = pageSize.Width - 60;
                    pageFooter.WriteSelectedRows(0, -1, pageSize.GetLeft(30), pageSize.GetBottom(95), cb);

                    document.Close();
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Uses the same 30-column layout as the factura totals for Subtotal through Total, then
        /// adds one more row with Total Costo on the right. That row falls below the five-row
        /// converted-Importe cell, so a 15-column blank is needed to fill its left half.
        /// </summary>
        private PdfPTable printTableFooter(AltaFacturaRemisionSae remision)
        {
            PdfPTable table = new PdfPTable(30);
            Font fontbold = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font font = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font fontMain = FontFactory.GetFont(FontFactory.HELVETICA, 3);
            ConvertNumberToLetter convert = new ConvertNumberToLetter();
            string importeLetra = convert.parse((double)remision.Importe);

            PdfPCell h0 = new PdfPCell(new Phrase(new Chunk("", fontMain)));
            h0.Border = 0;
            PdfPCell h1 = new PdfPCell(new Phrase(new Chunk("", fontMain)));
            h1.Border = 0;
            h1.BorderWidthBottom = 0.5f;
            h1.BorderColorBottom = BaseColor.BLACK;
            h1.Colspan = 30;
            table.AddCell(h1);
            //FILA 1

            PdfPCell il_observaciones = new PdfPCell(new Phrase(new Chunk(remision.Observacion?.Content ?? "", font)));
            // A null Observacion or Content leaves an empty cell that still takes 15 columns,
            // keeping Subtotal on the right half.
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

            PdfPCell c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", remision.Subtotal.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            //CELDA 2
            PdfPCell celdaImporteLetra = new PdfPCell(new Phrase(new Chunk(importeLetra, font)));
            celdaImporteLetra.Border = 0;
            celdaImporteLetra.Colspan = 15;
            // Spans the left half of the Descuento, I.V.A., I.E.P.S., short-rule and Total rows,
            // each of which then adds only its 15 right-hand columns.
            celdaImporteLetra.Rowspan = 5;
            table.AddCell(celdaImporteLetra);

            il_texto = new PdfPCell(new Phrase(new Chunk("Descuento", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", remision.TotalDescuento.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            il_texto = new PdfPCell(new Phrase(new Chunk("I.V.A.", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", remision.TotalIva.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            il_texto = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", remision.TotalIeps.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_dospuntos);
            table.AddCell(c_subtotal);

            // With spans of 7 + 8, the reused cells place the rule under the 8-column amount area
            // only, directly above Total.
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

            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", remision.Importe.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_SignoPesos);
            table.AddCell(c_subtotal);

            // h0 now spans 15 and blanks the left half of the Total Costo row, since the rowspan
            // cell ended at Total.
            table.AddCell(h0);

            // A new ':$' separator and label for the final row; its amount is ImporteCosto, which
            // is not converted to text.
            c_SignoPesos = new PdfPCell(new Phrase(new Chunk(":$", fontbold)));
            c_SignoPesos.Border = 0;
            c_SignoPesos.Colspan = 2;
            c_SignoPesos.HorizontalAlignment = Element.ALIGN_RIGHT;

            il_texto = new PdfPCell(new Phrase(new Chunk("Total Costo", fontbold)));
            il_texto.Border = 0;
            il_texto.Colspan = 5;

            // N2 gives two decimals with the current culture's grouping, e.g. 1234.5 shows as
            // 1,234.50 under en-US.
            c_subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", remision.ImporteCosto.ToString("N2")), font)));
            c_subtotal.Border = 0;
            c_subtotal.Colspan = 8;

            table.AddCell(il_texto);
            table.AddCell(c_SignoPesos);
            table.AddCell(c_subtotal);

            return table;
        }

        /// <summary>
        /// Builds a 15-column table with the same rule, header, rule opening as the factura table.
        /// The header adds Precio, T. Costo and T. Precio, and here Cto PZ heads the Costo column
        /// while Precio heads PrecioUnitario.
        /// </summary>
        private PdfPTable printTable(List<AltaFacturaRemisionSae_Partida> productos)
        {
            int colspan = 15;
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
            // Spans all 15 columns and is added both before and after the header, so the header
            // sits between two thin rules.
            celda3.Colspan = colspan;
            celda3.Border = 0;
            celda3.BorderWidthBottom = 0.5f;
            celda3.BorderColorBottom = BaseColor.BLACK;
            table.AddCell(celda3);

            /*Tercera fila de la Tabla*/
            table.AddCell(new Phrase(new Chunk("Piezas", fontbold)));
            // Header spans: 1 + 2 + 4 + 8 single columns = 15.
            table.AddCell(celda1);
            table.AddCell(celda2);
            table.AddCell(new Phrase(new Chunk("Unidad Medida", fontbold)));
            table.AddCell(new Phrase(new Chunk("%Desc", fontbold)));
            table.AddCell(new Phrase(new Chunk("Imp1", fontbold)));
            table.AddCell(new Phrase(new Chunk("Imp4", fontbold)));
            table.AddCell(new Phrase(new Chunk("Cto PZ", fontbold)));
            table.AddCell(new Phrase(new Chunk("Precio", fontbold)));
            table.AddCell(new Phrase(new Chunk("T. Costo", fontbold)));
            table.AddCell(new Phrase(new Chunk("T. Precio", fontbold)));
            table.AddCell(celda3);

            // Each partida fills the header's 15 columns in order: Cantidad, Producto over 2, the
            // description over 4, then Unidad, TotalDescuento, Ieps, Iva, Costo, PrecioUnitario,
            // TotalPartidaCosto and TotalPartida. An empty list leaves only the header and its
            // rules.
            foreach (AltaFacturaRemisionSae_Partida p in productos)
            {
                celda1 = new PdfPCell(new Phrase(new Chunk(p.Producto, fontnor)));
                celda1.Border = 0;
                celda1.Colspan = 2;

                // Without an Observacion the cell reads the Descripcion followed by ". ", because
                // the null Content concatenates as empty.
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
                table.AddCell(new Phrase(new Chunk(p.Costo.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.PrecioUnitario.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.TotalPartidaCosto.ToString("N2"), fontnor)));
                table.AddCell(new Phrase(new Chunk(p.TotalPartida.ToString("N2"), fontnor)));
            }

            return table;
        }
    }
}
