/*
 * Renders a return (AltaFacturaDevolucionSae) as a letter-size PDF at the given path. build opens
 * the file and document and attaches a header/footer page event built from the return and
 * Configuracion. It flows the 15-column item table from printTable and then draws the totals table
 * from printTableFooter at a fixed position near the bottom of the page where the items end. The
 * item table shows both cost and price per line, and the totals add a cost total under the sale
 * total. The builders return finished tables; only build writes to the file.
 */
using Model.Concrete;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;

namespace Report.Facturas
{
    public class PdfReporteDevolucion
    {

        /// <summary>
        /// Result is true only once the Document and FileStream are both disposed; exceptions
        /// propagate to the caller. FileMode.Create overwrites any file already at path, and
        /// FileShare.None blocks other handles while writing.
        /// </summary>
        public bool build(AltaFacturaDevolucionSae devolucion, Configuracion config, string path)
        {

            bool resp = false;


            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Negative side margins of -30 let flowed content extend 30 points past each page
                // edge. The 100-point bottom margin leaves room for the totals table, whose top
                // sits at 95 points above the bottom edge.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 170, 100))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);
                    // Set before document.Open so the event is in place from the first page on.
                    writer.PageEvent = new HeaderAndFooterDevolucionEvent(devolucion, config);

                    document.Open();

                    var pageSize = document.PageSize;
                    PdfContentByte cb = writer.DirectContent;


                    // Cast throws if any element of Partidas is not an
                    // AltaFacturaDevolucionSae_Partida.
                    PdfPTable table = printTable(devolucion.Partidas.Cast<AltaFacturaDevolucionSae_Partida>().ToList());

                    document.Add(table);

                    PdfPTable tableFooter = printTableFooter(devolucion);
                    tableFooter.TotalWidth = pageSize.Width - 60;
                    // TotalWidth must be set before WriteSelectedRows; LETTER is 612 points wide,
                    // so the table is 552 wide starting 30 points in. Rows 0 to -1 write every
                    // row, top edge 95 points above the bottom, just under the 100-point margin,
                    // on the page where the item table ended.
                    tableFooter.WriteSelectedRows(0, -1, pageSize.GetLeft(30), pageSize.GetBottom(95), cb);

                    document.Close();


                }
                resp = true;
            }


            return resp;
        }
        /// <summary>
        /// Builds the 30-column totals block. It has eight rows: a full-width rule, observation
        /// beside Subtotal, then a five-row amount-in-words cell beside Descuento, I.V.A.,
        /// I.E.P.S., a short rule and Total, then Total Costo. Right-hand rows are label 5 +
        /// separator 2 + value 8 = 15 columns, so every row sums to 30.
        /// </summary>
        private PdfPTable printTableFooter(AltaFacturaDevolucionSae devolucion)
        {


            PdfPTable tabla = new PdfPTable(30);
            Font fontB = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font font = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font fontSpacing = FontFactory.GetFont(FontFactory.HELVETICA, 3);

            ConvertNumberToLetter converter = new ConvertNumberToLetter();

            string numToLetter = converter.parse(Convert.ToDouble(devolucion.Importe));

            PdfPCell cellSpac1 = new PdfPCell(new Phrase(new Chunk("", fontSpacing)));
            cellSpac1.Border = 0;

            PdfPCell cellSpacLast = new PdfPCell(new Phrase((new Chunk("", fontSpacing))));
            cellSpacLast.Border = 0;
            cellSpacLast.BorderWidthBottom = 0.5f;
            cellSpacLast.BorderColorBottom = BaseColor.BLACK;
            cellSpacLast.Colspan = 30;

            // An empty 3-point row whose 0.5-point bottom border draws a line across all 30
            // columns above the totals.
            tabla.AddCell(cellSpacLast);

            // A null Observacion or Content becomes an empty cell, so the left half still occupies
            // its 15 columns.
            PdfPCell cellObservacion = new PdfPCell(new Phrase(new Chunk(devolucion.Observacion?.Content ?? "", font)));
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

            // N2 yields two decimals with culture-specific grouping, e.g. 980 becomes "980.00"
            // under en-US.
            PdfPCell cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.Subtotal.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            PdfPCell cellImpLetter = new PdfPCell(new Phrase(new Chunk(numToLetter, font)));
            cellImpLetter.Border = 0;
            cellImpLetter.Colspan = 15;
            // Rowspan 5 covers the left half of the Descuento, I.V.A., I.E.P.S., rule and Total
            // rows, so those rows each add only 15 columns.
            cellImpLetter.Rowspan = 5;

            tabla.AddCell(cellImpLetter);

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("Descuento", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.TotalDescuento.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            // cellXSubtotal is added again for every label row to repeat the same right-aligned
            // colon.
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("I.V.A.", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.TotalIva.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.TotalIeps.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellXSubtotal);
            tabla.AddCell(cellValSubtotal);

            // Rule under the figures: 7 blank columns under label and separator, then 8 columns
            // whose bottom border underlines the value column above Total.
            cellSpac1.Colspan = 7;
            cellSpacLast.Colspan = 8;

            tabla.AddCell(cellSpac1);
            tabla.AddCell(cellSpacLast);

            // At 15 columns, cellSpac1 later fills the left half of the Total Costo row, which
            // falls after the five-row cell has ended.
            cellSpac1.Colspan = 15;

            PdfPCell cellCurrencyType = new PdfPCell(new Phrase(new Chunk(":$", fontB)));
            cellCurrencyType.Border = 0;
            cellCurrencyType.Colspan = 2;
            cellCurrencyType.HorizontalAlignment = Element.ALIGN_RIGHT;

            // Total is the fifth row covered by the amount-in-words cell and uses ":$" in place of
            // the plain colon.
            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("Total", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.Importe.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellCurrencyType);
            tabla.AddCell(cellValSubtotal);

            // Blank left half of the final row, since the rowspan no longer covers it; without it
            // the Total Costo cells would start at column 0.
            tabla.AddCell(cellSpac1);

            cellCurrencyType = new PdfPCell(new Phrase(new Chunk(":$", fontB)));
            cellCurrencyType.Border = 0;
            cellCurrencyType.Colspan = 2;
            cellCurrencyType.HorizontalAlignment = Element.ALIGN_RIGHT;

            cellLabelSubtotal = new PdfPCell(new Phrase(new Chunk("Total Costo", fontB)));
            cellLabelSubtotal.Border = 0;
            cellLabelSubtotal.Colspan = 5;

            // ImporteCosto is shown in figures only; the amount in words above comes from Importe.
            cellValSubtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.ImporteCosto.ToString("N2")), font)));
            cellValSubtotal.Border = 0;
            cellValSubtotal.Colspan = 8;

            tabla.AddCell(cellLabelSubtotal);
            tabla.AddCell(cellCurrencyType);
            tabla.AddCell(cellValSubtotal);

            return tabla;
        }
        /// <summary>
        /// Builds the 15-column item table: a rule, the bold header, another rule, then one row per
        /// partida in list order. Columns share width equally, with Clave and Descripción taking 2
        /// and 4 through Colspan. An empty list yields only the header and its two rules.
        /// </summary>
        private PdfPTable printTable(List<AltaFacturaDevolucionSae_Partida> productos)
        {

            int columns = 15;

            PdfPTable tabla = new PdfPTable(columns);
            // Cells added as a bare Phrase take their settings from DefaultCell, so this strips
            // their borders; explicit PdfPCell instances set Border = 0 themselves.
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

            // A single space at 3 points makes a thin row; its 0.5-point bottom border across all
            // 15 columns frames the header above and below.
            PdfPCell cellSpac = new PdfPCell(new Phrase(" ", fontSpacing));
            cellSpac.Colspan = columns;
            cellSpac.Border = 0;
            cellSpac.BorderWidthBottom = 0.5f;
            cellSpac.BorderColorBottom = BaseColor.BLACK;

            tabla.AddCell(cellSpac);

            // Header spans 1 + 2 + 4 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 = 15, exactly one row.
            tabla.AddCell(new Phrase(new Chunk("Piezas", fontB)));
            tabla.AddCell(cellClave);
            tabla.AddCell(cellDesc);
            tabla.AddCell(new Phrase(new Chunk("Unidad Medida", fontB)));
            tabla.AddCell(new Phrase(new Chunk("%Desc", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Imp1", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Imp4", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Cto PZ", fontB)));
            tabla.AddCell(new Phrase(new Chunk("Precio", fontB)));
            tabla.AddCell(new Phrase(new Chunk("T. Costo", fontB)));
            tabla.AddCell(new Phrase(new Chunk("T. Precio", fontB)));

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

                // Values follow the header's column order, and each row again sums to 15 columns,
                // so one partida never spills into the next row.
                tabla.AddCell(new Phrase(new Chunk(partida.Cantidad.ToString("N2"), font)));
                tabla.AddCell(cellClave);
                tabla.AddCell(cellDesc);
                tabla.AddCell(new Phrase(new Chunk(partida.Unidad, font)));
                tabla.AddCell(new Phrase(new Chunk(partida.TotalDescuento.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.Ieps.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.Iva.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.Costo.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.PrecioUnitario.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.TotalPartidaCosto.ToString("N2"), font)));
                tabla.AddCell(new Phrase(new Chunk(partida.TotalPartida.ToString("N2"), font)));
            }

            return tabla;
        }
    }
}
