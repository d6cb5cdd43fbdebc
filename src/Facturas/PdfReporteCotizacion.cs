/*
 * Renders a quotation (AltaCotizacionSae) as a letter-size PDF at the given path. build opens the
 * file and document and attaches a header/footer page event built from the quotation and
 * Configuracion. It then flows the item table from printTable through the page body and draws the
 * totals table from printTableFooter at a fixed spot near the bottom of the page where the items
 * end. The two builders only return finished PdfPTable objects; build alone touches the writer and
 * the file.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Report.Facturas
{
    public class PdfReporteCotizacion
    {
        /// <summary>
        /// Returns true only after both the Document and the FileStream have been disposed; an
        /// exception from any step propagates to the caller instead. FileMode.Create replaces any
        /// existing file at path.
        /// </summary>
        public bool build(AltaCotizacionSae cotizacion, Configuracion config, string path)
        {
            bool resp = false;
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The -30 side margins widen the flowing area 30 points past each page edge. The
                // top 170 and bottom 110 keep item rows clear of the bands left for the page event
                // and for the totals drawn at 100 points above the bottom.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 170, 110))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);
                    // The event is assigned before document.Open so it is already in place for the
                    // first page.
                    writer.PageEvent = new HeaderAndFooterCotizacionEvent(cotizacion, config);

                    document.Open();

                    var pageSize = document.PageSize;
                    PdfContentByte cb = writer.DirectContent;

                    // Cast throws if any element of Partidas is not an AltaCotizacionSae_Partida.
                    PdfPTable table = printTable(cotizacion.Partidas.Cast<AltaCotizacionSae_Partida>().ToList());

                    document.Add(table);

                    PdfPTable tableFooter = printTableFooter(cotizacion);
                    // WriteSelectedRows needs an explicit TotalWidth; on LETTER (612 points wide)
                    // this gives 552, matching the 30-point inset used for x below.
                    tableFooter.TotalWidth = pageSize.Width - 60;
                    // Rows 0 to -1 means every row. The top-left corner is 30 points from the left
                    // edge and 100 above the bottom, just below the 110-point margin that flowed
                    // rows stop at, on whichever page the item table ended.
                    tableFooter.WriteSelectedRows(0, -1, pageSize.GetLeft(30), pageSize.GetBottom(100), cb);

                    document.Close();
                }
                resp = true;
            }
            return resp;
        }
        /// <summary>
        /// Builds the 30-column totals block. It starts with a full-width rule, then the
        /// observation (15 columns) beside Subtotal. Next comes a 15-column amount-in-words cell
        /// spanning five rows beside Descuento, I.V.A., I.E.P.S., a short rule and Total. Each
        /// right-hand row is label 5 + colon 2 + value 8 = 15, so every row sums to 30.
        /// </summary>
        private PdfPTable printTableFooter(AltaCotizacionSae cotizacion)
        {
            PdfPTable tabla = new PdfPTable(30);
            Font fontB = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font font = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font fontSpacing = FontFactory.GetFont(FontFactory.HELVETICA, 3);

            ConvertNumberToLetter converter = new ConvertNumberToLetter();

            string numToLetter = converter.parse(Convert.ToDouble(cotizacion.Importe));

            PdfPCell cellSpac1 = new PdfPCell(new Phrase(new Chunk("", fontSpacing)));
            cellSpac1.Border = 0;

            PdfPCell cellSpacLast = new PdfPCell(new Phrase((new Chunk("", fontSpacing))));
            cellSpacLast.Border = 0;
            cellSpacLast.BorderWidthBottom = 0.5f;
            cellSpacLast.BorderColorBottom = BaseColor.BLACK;
            cellSpacLast.Colspan = 30;

            // An empty 3-point row whose 0.5-point bottom border draws a line across all 30
            // columns, separating totals from items.
            tabla.AddCell(cellSpacLast);

            PdfPCell cellObservacion = new PdfPCell(new Phrase(new Chunk(cotizacion.Observacion?.Content ?? "", font)));
            cellObservacion.Border = 0;
            cellObservacion.Colspan = 15;

            tabla.AddCell(cellObservacion);

            PdfPCell cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("Subtotal", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            PdfPCell cellXSubtotal = new PdfPCell(new Phrase(new Chunk(" :", fontB)));
            cellXSubtotal.Border = 0;
            cellXSubtotal.Colspan = 2;
            cellXSubtotal.HorizontalAlignment = Element.ALIGN_RIGHT;

            // N2 gives two decimals with group separators for the current culture, e.g. 1234.5
            // becomes "1,234.50" under en-US.
            PdfPCell cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", cotizacion.Subtotal.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            PdfPCell cellImpLetter = new PdfPCell(new Phrase(new Chunk(numToLetter, font)));
            cellImpLetter.Border = 0;
            cellImpLetter.Colspan = 15;
            // Rowspan 5 holds the left 15 columns for the Descuento, I.V.A., I.E.P.S., rule and
            // Total rows, so each of those rows adds only 15 columns of its own.
            cellImpLetter.Rowspan = 5;

            tabla.AddCell(cellImpLetter);

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("Descuento", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", cotizacion.TotalDescuento.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("I.V.A.", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", cotizacion.TotalIva.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", cotizacion.TotalIeps.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            // Rule row under the figures: 7 blank columns under label and colon, then 8 columns
            // whose bottom border underlines the value column above Total.
            cellSpac1.Colspan = 7;
            cellSpacLast.Colspan = 8;

            tabla.AddCell(cellSpac1);
            tabla.AddCell(cellSpacLast);

            cellSpac1.Colspan = 15;

            PdfPCell cellCurrencyType = new PdfPCell(new Phrase(new Chunk(":$", fontB)));
            cellCurrencyType.Border = 0;
            cellCurrencyType.Colspan = 2;
            cellCurrencyType.HorizontalAlignment = Element.ALIGN_RIGHT;

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("Total", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", cotizacion.Importe.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellCurrencyType);
            tabla.AddCell(cellValSubtotal);


            return tabla;
        }
        /// <summary>
        /// Builds the 13-column item table: a rule, the bold header, another rule, then one row per
        /// partida in list order. No relative widths are set, so columns share width equally. An
        /// empty list yields only the header and its rules.
        /// </summary>
        private PdfPTable printTable(List<AltaCotizacionSae_Partida> productos)
        {
            int columns = 13;

            PdfPTable tabla = new PdfPTable(columns);
            // Cells added as a bare Phrase take their settings from DefaultCell, so this removes
            // their borders; the explicit PdfPCell instances set Border = 0 themselves.
            tabla.DefaultCell.Border = PdfPCell.NO_BORDER;

            Font fontB = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font font = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font fontSpacing = FontFactory.GetFont(FontFactory.HELVETICA, 3);

            PdfPCell cellClave = new PdfPCell(new Phrase(new Chunk("Clave", fontB)));
            cellClave.Border = 0;
            cellClave.Colspan = 2;

            PdfPCell cellDesc = new PdfPCell(new Phrase(new Chunk("Descripción", fontB)));
            cellDesc.Border = 0;
            cellDesc.Colspan = 4;

            PdfPCell cellSpac = new PdfPCell(new Phrase(" ", fontSpacing));
            cellSpac.Colspan = columns;
            cellSpac.Border = 0;
            cellSpac.BorderWidthBottom = 0.5f;
            cellSpac.BorderColorBottom = BaseColor.BLACK;

            tabla.AddCell(cellSpac);

            // Header spans 1 + 2 + 4 + 1 + 1 + 1 + 1 + 1 + 1 = 13, exactly one row.
            tabla.AddCell(new Phrase(new Chunk("Piezas", fontB)));
            tabla.AddCell(cellClave);
            tabla.AddCell(cellDesc);
            tabla.AddCell(new Phrase(new Chunk("Unidad Medida", fontB)));
            tabla.AddCell(new Phrase(new Chunk("%Desc", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Imp1", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Imp4", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Cto PZ", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Importe", fontB)));

            tabla.AddCell(cellSpac);

            foreach (var partida in productos)
            {
                cellClave = new PdfPCell(new Phrase(new Chunk(partida.Producto, font)));
                cellClave.Border = 0;
                cellClave.Colspan = 2;

                // A null Observacion or Content concatenates as empty text, leaving the
                // description followed by ". ".
                cellDesc = new PdfPCell(new Phrase(new Chunk(partida.Descripcion + ". " + partida.Observacion?.Content, font)));
                cellDesc.Colspan = 4;
                cellDesc.Border = 0;

                tabla.AddCell(new Phrase(new Chunk(partida.Cantidad.ToString("N2"), font)));
                tabla.AddCell(cellClave);
                tabla.AddCell(cellDesc);
                tabla.AddCell(new Phrase(new Chunk(partida.Unidad, font)));
                tabla.AddCell(new Phrase(new Chunk(partida.TotalDescuento.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.Ieps.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.Iva.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.PrecioUnitario.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.TotalPartida.ToString("N2"), font)));
            }

            return tabla;
        }
    }
}
