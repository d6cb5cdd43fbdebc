/*
 * Renders an AltaCompraDevolucionSae into a letter-size PDF at a given path with iTextSharp. build
 * opens the file and document and registers a HeaderAndFooterDevolucionEvent. It then adds the
 * item table from printTable so it can flow across pages. Last, it draws the totals table from
 * printTableFooter at a fixed spot on the page where the items end. The two builders only read the
 * devolucion and return new tables. The order inside build matters: page event before Open, items
 * before footer, and footer before Close.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using System.Collections.Generic;
using System.Linq;
using Model.Entities;


namespace Report.Compras
{
    public class PdfReporteCompraDevolucion
    {
        
        /// <summary>
        /// Returns true once the document is closed. If the file open, the cast or any iText call
        /// fails, the exception leaves the method instead. FileMode.Create overwrites any existing
        /// file at path.
        /// </summary>
        public bool build(AltaCompraDevolucionSae devolucion, Configuracion config, string path)
        {
            bool response = false;

            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                
                // Margins of -30 on the left and right widen the flowing area to 612 + 60 = 672
                // points. The 170 top and 110 bottom margins keep item rows out of those bands,
                // and the totals drawn at y = 100 fall inside the bottom band.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 170, 110))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, fs);
                    // Set before Open so the event is registered when the first page starts.
                    writer.PageEvent = new HeaderAndFooterDevolucionEvent(devolucion, config);
                    document.Open();
                    Rectangle page = document.PageSize;
                    PdfContentByte cb = writer.DirectContent;


                    // Cast throws if any partida is not an AltaCompraDevolucionSae_Partida.
                    PdfPTable tabla_productos = printTable(devolucion.Partidas.Cast<AltaCompraDevolucionSae_Partida>().ToList());                    
                    document.Add(tabla_productos);

                    PdfPTable footer = printTableFooter(devolucion);
                    // WriteSelectedRows lays out by TotalWidth, so it must be set first: 612 - 60
                    // = 552 points, from x = 30 to 582. Rows 0 to -1 means all rows, drawn once on
                    // the current page, so the totals appear only where the item table ended.
                    footer.TotalWidth = page.Width - 60;
                    footer.WriteSelectedRows(0, -1, page.GetLeft(30), page.GetBottom(100), cb);
                    

                    document.Close();
                }

                response = true;

            }

            return response;
        }

        /// <summary>
        /// Builds the 30-column totals block. The left 15 columns hold the observation and then the
        /// amount text. The right 15 hold label, separator and value cells spanning 5, 2 and 8
        /// columns.
        /// </summary>
        private PdfPTable printTableFooter(AltaCompraDevolucionSae devolucion)
        {
            PdfPTable table = new PdfPTable(30); 

            
            Font font_ = FontFactory.GetFont("Helvetica-Bold", 8);
            Font font = FontFactory.GetFont("Helvetica", 8);
            Font font_small = FontFactory.GetFont("Helvetica", 3);

            Model.Concrete.ConvertNumberToLetter convertidor = new Model.Concrete.ConvertNumberToLetter();
            // The total is cast to double for parse, and the resulting text fills the left rowspan
            // cell.
            var importe_en_letra = convertidor.parse((double)devolucion.Importe);

            PdfPCell empty = new PdfPCell(new Phrase(new Chunk("", font_small)));
            empty.Border = 0;


            PdfPCell empty1 = new PdfPCell(new Phrase(new Chunk("", font_small)));
            empty1.Border = 0;
            empty1.BorderWidthBottom = 0.5f;
            empty1.BorderColorBottom = BaseColor.BLACK;
            empty1.Colspan = 30;

            table.AddCell(empty1);

            // A null Observacion leaves an empty cell that still takes its 15 columns, which keeps
            // Subtotal on the right.
            PdfPCell observacion_general = new PdfPCell(new Phrase(new Chunk(devolucion.Observacion?.Content ?? "", font)));
            observacion_general.Border = 0;
            observacion_general.Colspan = 15;
            table.AddCell(observacion_general);


            PdfPCell subtotal_label = new PdfPCell(new Phrase(new Chunk("Subtotal", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;

            PdfPCell separador = new PdfPCell(new Phrase(new Chunk(" :", font_)));
            separador.Border = 0;
            separador.Colspan = 2;
            separador.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;

            // N2 uses two decimals and the current culture's grouping, e.g. 1234.5 becomes
            // 1,234.50 under an English culture.
            PdfPCell subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.Subtotal.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);

            PdfPCell importe_lt = new PdfPCell(new Phrase(new Chunk(importe_en_letra, font)));
            importe_lt.Border = 0;
            importe_lt.Colspan = 15;
            // Rowspan 5 fills the left half of exactly the next five rows (Descuento, I.V.A.,
            // I.E.P.S., the rule row and Total), so each of those rows needs only 15 right-hand
            // columns.
            importe_lt.Rowspan = 5;
            table.AddCell(importe_lt);

            subtotal_label = new PdfPCell(new Phrase(new Chunk("Descuento", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.TotalDescuento.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;                        
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);

            subtotal_label = new PdfPCell(new Phrase(new Chunk("I.V.A.", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.TotalIva.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);

            subtotal_label = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.TotalIeps.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);



            // For the rule row, 7 blank columns sit under the label and separator, and 8 columns
            // with a bottom border underline the value column: 7 + 8 = 15 beside the rowspan cell.
            empty.Colspan = 7;
            empty1.Colspan = 8;

            table.AddCell(empty);
            table.AddCell(empty1);


            empty.Colspan = 15;


            PdfPCell importe_l = new PdfPCell(new Phrase(new Chunk(":$", font_)));
            importe_l.Border = 0;
            importe_l.Colspan = 2;
            importe_l.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;

            subtotal_label = new PdfPCell(new Phrase(new Chunk("Total", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", devolucion.Importe.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(importe_l);
            table.AddCell(subtotal);

            return table;
        }

        /// <summary>
        /// Builds the 15-column item table: a header between two rules, then one row per partida in
        /// list order. An empty list gives just the header.
        /// </summary>
        private PdfPTable printTable(List<AltaCompraDevolucionSae_Partida> productos)
        {                                    
            int columnas = 15;


            PdfPTable table = new PdfPTable(columnas);
            
            table.DefaultCell.Border = PdfPCell.NO_BORDER;

            Font font_ = FontFactory.GetFont("Helvetica-Bold", 8);
            Font font = FontFactory.GetFont("Helvetica", 8);
            Font font_small = FontFactory.GetFont("Helvetica", 3);

            PdfPCell label_clave1 = new PdfPCell(new Phrase(new Chunk("Clave", font_)));
            label_clave1.Border = 0;
            label_clave1.Colspan = 2;

            PdfPCell label_descripcion = new PdfPCell(new Phrase(new Chunk("Descripción", font_)));
            label_descripcion.Border = 0;
            label_descripcion.Colspan = 4;

            // A blank small-font cell across every column whose bottom border acts as a horizontal
            // rule.
            PdfPCell divisor = new PdfPCell(new Phrase(" ", font_small));
            divisor.Colspan = columnas;
            divisor.Border = 0;
            divisor.BorderWidthBottom = 0.5f;
            divisor.BorderColorBottom = BaseColor.BLACK;

            table.AddCell(divisor);

            // Header widths are 1 + 1 + 2 (Clave) + 4 (Descripción) + seven single columns = 15,
            // matching columnas. Item rows add their cells in the same order.
            table.AddCell(new Phrase(new Chunk("Piezas", font_)));
            table.AddCell(new Phrase(new Chunk("Cj", font_)));
            table.AddCell(label_clave1);
            table.AddCell(label_descripcion);
            table.AddCell(new Phrase(new Chunk("U_Emp", font_)));
            table.AddCell(new Phrase(new Chunk("%Desc", font_)));
            table.AddCell(new Phrase(new Chunk("Imp1", font_)));
            table.AddCell(new Phrase(new Chunk("Imp4", font_)));
            table.AddCell(new Phrase(new Chunk("Cto PZ", font_)));
            table.AddCell(new Phrase(new Chunk("Cto CJ", font_)));
            table.AddCell(new Phrase(new Chunk("Importe", font_)));

            table.AddCell(divisor);

            PdfPCell clave;
            PdfPCell descripcion;

            foreach (var item in productos)
            {
                clave = new PdfPCell(new Phrase(new Chunk(item.Producto, font)));
                clave.Border = 0;
                clave.Colspan = 2;
                // A null Observacion concatenates as empty, leaving the description followed by a
                // period and a space.
                descripcion = new PdfPCell(new Phrase(new Chunk(item.Descripcion + ". " + item.Observacion?.Content, font)));
                descripcion.Colspan = 4;
                descripcion.Border = 0;

                table.AddCell(new Phrase(new Chunk(item.Cantidad.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.Cajas.ToString("N2"), font)));
                table.AddCell(clave);
                table.AddCell(descripcion);
                table.AddCell(new Phrase(new Chunk(item.UnidadEmpaque.ToString("N1"), font)));
                table.AddCell(new Phrase(new Chunk(item.Descuento.ToString("N2"), font)));
                // Ieps lands under the Imp1 header and Iva under Imp4.
                table.AddCell(new Phrase(new Chunk(item.Ieps.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.Iva.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.CostoPorUnidad.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.CostoPorCaja.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.TotalPartida.ToString("N2"), font)));
            }

            return table;
           
        }
    }
}
