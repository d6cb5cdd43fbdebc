/*
 * Writes a purchase as a Letter-size PDF at the given path. build opens the file and an iText
 * document, registers a header and footer page event, then adds a fifteen-column grid with one row
 * per purchase line through the normal document flow, so it can break across pages inside the wide
 * top and bottom margins. After the grid it draws a thirty-column totals table at a fixed position
 * near the bottom of the current page, which is the last one. printTable and printTableFooter only
 * build tables; build decides where and when they are placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using iTextSharp.text;
using iTextSharp.text.pdf;

using System.IO;
using Model.Concrete;
using Model.Entities;

namespace Report.Compras
{
    public class PdfReporteCompra
    {
        /// <summary>
        /// Returns true once the file is written; exceptions from opening the file, building the
        /// tables or writing are not caught and reach the caller. FileMode.Create overwrites an
        /// existing file and FileShare.None keeps it locked until the stream is disposed.
        /// </summary>
        public bool build(AltaCompraSae compra, Configuracion config, string path)
        {
            bool result = false;

            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Margins are left -30, right -30, top 190, bottom 110: the negative side margins
                // make the flow area 672 points wide on a 612-point page, the top margin leaves
                // space for the header, and the bottom one keeps the grid above the totals table
                // drawn at y = 100.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 190, 110))
                {

                    PdfWriter writer = PdfWriter.GetInstance(document, fs);

                    // The event is assigned before document.Open because the writer raises the
                    // open-document event during Open.
                    writer.PageEvent = new HeaderAndFooterCompraEvent(compra, config);

                    document.Open();

                    
                    Rectangle page = document.PageSize;

                    //table with products information
                    PdfContentByte cb = writer.DirectContent;

                    // Cast throws if any element of Partidas is not an AltaCompraSae_Partida;
                    // ToList fixes the order in which printTable writes the lines.
                    PdfPTable datagrid = printTable(compra.Partidas.Cast<AltaCompraSae_Partida>().ToList());
                    document.Add(datagrid);

                    //print total
                    PdfPTable footer = printTableFooter(compra);
                    // Drawn directly with WriteSelectedRows, so it needs an explicit width: 612 -
                    // 60 = 552 points, starting at x = 30 with its top at y = 100, just under the
                    // 110-point bottom margin that the grid stays above.
                    footer.TotalWidth = page.Width - 60;
                    footer.WriteSelectedRows(0, -1, page.GetLeft(30), page.GetBottom(100), cb);

                    // Closing finishes the last page and writes the PDF before the file stream is
                    // disposed.
                    document.Close();
                }
                result = true;
            }
            return result;
        }
        
        // Footer del documento.
        private PdfPTable printTableFooter(AltaCompraSae compra)
        {
            // Thirty columns split into a left half of 15 (notes, then the amount in words) and a
            // right half of 5 label + 2 separator + 8 value columns.
            PdfPTable pdfTable = new PdfPTable(30);
            Font bold = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font normal = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font small = FontFactory.GetFont(FontFactory.HELVETICA, 3);

            ConvertNumberToLetter convertidor = new ConvertNumberToLetter();
            // The purchase amount is passed as a double to ConvertNumberToLetter, and the returned
            // text fills the left block under the notes.
            String texto = convertidor.parse((double) compra.Importe);

            PdfPCell customSpacer = new PdfPCell(new Phrase(new Chunk("", small)));
            customSpacer.Border = PdfPCell.NO_BORDER;

            PdfPCell customSpacerTwoColumn = new PdfPCell(new Phrase(new Chunk("", small)));
            customSpacerTwoColumn.Border = PdfPCell.NO_BORDER;
            customSpacerTwoColumn.BorderWidthBottom = 0.5f;
            customSpacerTwoColumn.BorderColorBottom = BaseColor.BLACK;
            customSpacerTwoColumn.Colspan = 30;
            // First row: a full-width 30-column cell whose bottom border draws a 0.5-point black
            // line above the totals.
            pdfTable.AddCell(customSpacerTwoColumn);

            //first box with any particular notes
            PdfPCell observaciones = new PdfPCell(new Phrase(new Chunk((compra.Observacion?.Content ?? ""), normal)));
            // A missing observation or a null Content prints as an empty notes cell.
            observaciones.Border = PdfPCell.NO_BORDER;
            observaciones.Colspan = 15;
            pdfTable.AddCell(observaciones);

            //subtotal
            PdfPCell metadatasubtotal = new PdfPCell(new Phrase(new Chunk("Subtotal", bold)));
            metadatasubtotal.Border = PdfPCell.NO_BORDER;
            metadatasubtotal.Colspan = 5;

            // This separator cell is reused on the Descuento, I.V.A. and I.E.P.S. rows; the Total
            // row uses its own ":$" cell instead.
            PdfPCell metadatasubtotal2 = new PdfPCell(new Phrase(new Chunk(" :", bold)));
            metadatasubtotal2.Border = PdfPCell.NO_BORDER;
            metadatasubtotal2.Colspan = 2;
            metadatasubtotal2.HorizontalAlignment = Element.ALIGN_RIGHT;

            // N2 gives two decimals with the current culture's separators, e.g. 1234.5 becomes
            // 1,234.50 under a culture using commas for groups.
            PdfPCell datasubtotal = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", compra.Subtotal.ToString("N2")), normal)));
            datasubtotal.Border = PdfPCell.NO_BORDER;
            datasubtotal.Colspan = 8;

            pdfTable.AddCell(metadatasubtotal);
            pdfTable.AddCell(metadatasubtotal2);
            pdfTable.AddCell(datasubtotal);

            PdfPCell texto1 = new PdfPCell(new Phrase(new Chunk(texto, normal)));
            texto1.Border = PdfPCell.NO_BORDER;
            texto1.Colspan = 15;
            // Rowspan 5 keeps the amount in words in the left half beside the next five right-hand
            // rows: Descuento, I.V.A., I.E.P.S., the rule row and Total.
            texto1.Rowspan = 5;
            pdfTable.AddCell(texto1);

            //descuento
            metadatasubtotal = new PdfPCell(new Phrase(new Chunk("Descuento", bold)));
            metadatasubtotal.Border = PdfPCell.NO_BORDER;
            metadatasubtotal.Colspan = 5;
            datasubtotal = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", compra.TotalDescuento.ToString("N2")), normal)));
            datasubtotal.Border = PdfPCell.NO_BORDER;
            datasubtotal.Colspan = 8;

            pdfTable.AddCell(metadatasubtotal);
            pdfTable.AddCell(metadatasubtotal2);
            pdfTable.AddCell(datasubtotal);

            //total iva
            metadatasubtotal = new PdfPCell(new Phrase(new Chunk("I.V.A.", bold)));
            metadatasubtotal.Border = PdfPCell.NO_BORDER;
            metadatasubtotal.Colspan = 5;
            datasubtotal = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", compra.TotalIva.ToString("N2")), normal)));
            datasubtotal.Border = PdfPCell.NO_BORDER;
            datasubtotal.Colspan = 8;

            pdfTable.AddCell(metadatasubtotal);
            pdfTable.AddCell(metadatasubtotal2);
            pdfTable.AddCell(datasubtotal);

            //total ieps
            metadatasubtotal = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", bold)));
            metadatasubtotal.Border = PdfPCell.NO_BORDER;
            metadatasubtotal.Colspan = 5;
            datasubtotal = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", compra.TotalIeps.ToString("N2")), normal)));
            datasubtotal.Border = PdfPCell.NO_BORDER;
            datasubtotal.Colspan = 8;

            pdfTable.AddCell(metadatasubtotal);
            pdfTable.AddCell(metadatasubtotal2);
            pdfTable.AddCell(datasubtotal);




            // The spacer objects are reused with new colspans: 7 blank columns under the labels
            // and separator, then an 8-column line under the tax values, filling the right half
            // beside the amount in words.
            customSpacer.Colspan = 7;
            customSpacerTwoColumn.Colspan = 8;
            pdfTable.AddCell(customSpacer);
            pdfTable.AddCell(customSpacerTwoColumn);

            customSpacer.Colspan = 15;

            PdfPCell customHeader = new PdfPCell(new Phrase(new Chunk(":$", bold)));
            customHeader.Border = PdfPCell.NO_BORDER;
            customHeader.Colspan = 2;
            customHeader.HorizontalAlignment = Element.ALIGN_RIGHT;

            //total
            metadatasubtotal = new PdfPCell(new Phrase(new Chunk("Total", bold)));
            metadatasubtotal.Border = PdfPCell.NO_BORDER;
            metadatasubtotal.Colspan = 5;

            datasubtotal = new PdfPCell(new Phrase(new Chunk(String.Format("{0}", compra.Importe.ToString("N2")), normal)));
            datasubtotal.Border = PdfPCell.NO_BORDER;
            datasubtotal.Colspan = 8;

            pdfTable.AddCell(metadatasubtotal);
            pdfTable.AddCell(customHeader);
            pdfTable.AddCell(datasubtotal);

            return pdfTable;
        }

        /// <summary>
        /// Fifteen columns per row: Piezas, Cj, Clave (2), Descripción (4), then seven one-column
        /// values; each product row fills them in the same order as the header.
        /// </summary>
        private PdfPTable printTable(List<AltaCompraSae_Partida> productos)
        {
            int cols = 15;
            PdfPTable datagrid = new PdfPTable(cols);
            // Cells added from a Phrase copy the default cell, so this removes their borders;
            // explicit PdfPCell objects set NO_BORDER themselves.
            datagrid.DefaultCell.Border = PdfPCell.NO_BORDER;

            Font header = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            Font normal = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            Font small = FontFactory.GetFont(FontFactory.HELVETICA, 3);

            //top table (horizontal line)
            PdfPCell customSpacer = new PdfPCell(new Phrase(" ", small));
            customSpacer.Colspan = cols;
            customSpacer.Border = PdfPCell.NO_BORDER;
            customSpacer.BorderWidthBottom = 0.5f;
            customSpacer.BorderColorBottom = BaseColor.BLACK;
            // The same spacer is added again after the headings, so the header row sits between
            // two 0.5-point lines.
            datagrid.AddCell(customSpacer);

            datagrid.AddCell(new Phrase(new Chunk("Piezas", header)));

            datagrid.AddCell(new Phrase(new Chunk("Cj", header)));

            PdfPCell datagridHeaderClave = new PdfPCell(new Phrase(new Chunk("Clave", header)));
            datagridHeaderClave.Border = PdfPCell.NO_BORDER;
            datagridHeaderClave.Colspan = 2;
            datagrid.AddCell(datagridHeaderClave);

            PdfPCell datagridHeaderDescripcion = new PdfPCell(new Phrase(new Chunk("Descripción", header)));
            datagridHeaderDescripcion.Border = PdfPCell.NO_BORDER;
            datagridHeaderDescripcion.Colspan = 4;
            datagrid.AddCell(datagridHeaderDescripcion);

            datagrid.AddCell(new Phrase(new Chunk("U_Emp", header)));

            datagrid.AddCell(new Phrase(new Chunk("%Desc", header)));
            // In each product row the Imp1 column receives Ieps and the Imp4 column receives Iva.
            datagrid.AddCell(new Phrase(new Chunk("Imp1", header)));
            datagrid.AddCell(new Phrase(new Chunk("Imp4", header)));

            datagrid.AddCell(new Phrase(new Chunk("Cto PZ", header)));
            datagrid.AddCell(new Phrase(new Chunk("Cto CJ", header)));

            datagrid.AddCell(new Phrase(new Chunk("Importe", header)));

            datagrid.AddCell(customSpacer);
            //products data
            foreach (AltaCompraSae_Partida producto in productos)
            {
                // An empty list leaves only the two rules and the header row.
                PdfPCell datagridProducto = new PdfPCell(new Phrase(new Chunk(producto.Producto, normal)));
                datagridProducto.Border = PdfPCell.NO_BORDER;
                datagridProducto.Colspan = 2;
                // Concatenation treats a null observation as empty, so a line described as
                // "Tornillo" with no observation shows "Tornillo. ".
                PdfPCell datagridDescripcion = new PdfPCell(new Phrase(new Chunk(producto.Descripcion + ". " + producto.Observacion?.Content, normal)));
                datagridDescripcion.Colspan = 4;
                datagridDescripcion.Border = PdfPCell.NO_BORDER; 

                // Cantidad and Cajas fill the Piezas and Cj columns; UnidadEmpaque below uses one
                // decimal (N1), the other numbers two.
                datagrid.AddCell(new Phrase(new Chunk(producto.Cantidad.ToString("N2"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.Cajas.ToString("N2"), normal)));
                datagrid.AddCell(datagridProducto);
                datagrid.AddCell(datagridDescripcion);
                datagrid.AddCell(new Phrase(new Chunk(producto.UnidadEmpaque.ToString("N1"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.Descuento.ToString("N2"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.Ieps.ToString("N2"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.Iva.ToString("N2"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.CostoPorUnidad.ToString("N2"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.CostoPorCaja.ToString("N2"), normal)));
                datagrid.AddCell(new Phrase(new Chunk(producto.TotalPartida.ToString("N2"), normal)));
            }
            return datagrid;
        }
    }
}
