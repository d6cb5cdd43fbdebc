/*
 * Renders an AltaOrdenCompraSae into a letter-size PDF at a given path with iTextSharp, optionally
 * keeping only lines with PXR above zero. build opens the file and document, registers a
 * HeaderAndFooterOrdenEvent and filters the partidas. It then adds the item table from printTable
 * so it can flow across pages, and draws the totals table from printTableFooter at a fixed spot on
 * the page where the items end. The footer reads the order's stored totals, so with filtering
 * those totals can include lines that are not shown. Both builders only read their input and
 * return new tables.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Concrete;
using System.Collections.Generic;
using System.Linq;
using Model.Entities;

namespace Report.Compras
{
    public class PdfReporteOrdenCompra
    {
        /// <summary>
        /// imprimirTodas defaults to true, which prints every line. Returns true after Close, and
        /// any exception from the file open, the cast or iText propagates. An existing file at path
        /// is overwritten and held with FileShare.None while writing.
        /// </summary>
        public bool build(AltaOrdenCompraSae orden, Configuracion config, string path, bool imprimirTodas = true)
        {
            bool response = false;

            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                
                // Negative side margins give a 672-point flowing width on a 612-point page. The
                // 170 and 110 top and bottom margins reserve bands, and the totals table is drawn
                // at y = 100, inside the bottom band.
                using (Document document = new Document(PageSize.LETTER, -30, -30, 170, 110))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, fs);
                    // Registered before Open so it applies from the first page.
                    writer.PageEvent = new HeaderAndFooterOrdenEvent(orden, config);
                    document.Open();
                    Rectangle page = document.PageSize;
                    PdfContentByte cb = writer.DirectContent;

                    var partidasXSurtir = new List<AltaOrdenCompraSae_Partida>();
                    // Cast throws if any element is not an AltaOrdenCompraSae_Partida. The filter
                    // keeps the original order.
                    foreach (var item in orden.Partidas.Cast<AltaOrdenCompraSae_Partida>().ToList())
                    {
                        // Writes one console line per partida, whether it is kept or not.
                        System.Console.WriteLine(string.Format("{0} - imprimirTodas: {1} - pxr: {2}", item.Producto, imprimirTodas, item.PXR));
                        // With imprimirTodas false, a line with PXR of 0 or less is left out: PXR
                        // 3 is printed, PXR 0 is not. With true, every line passes.
                        if(imprimirTodas || item.PXR > 0)
                        {
                            partidasXSurtir.Add(item);
                        }
                    }

                    // An empty filtered list still yields a table with just the header.
                    PdfPTable tabla_productos = printTable(partidasXSurtir);

                    document.Add(tabla_productos);

                    PdfPTable footer = printTableFooter(orden);
                    // The 552-point width must be set before WriteSelectedRows, which needs it.
                    // The table spans x = 30 to 582 with its top at 100 points and is drawn once,
                    // on the current page only.
                    footer.TotalWidth = page.Width - 60;
                    footer.WriteSelectedRows(0, -1, page.GetLeft(30), page.GetBottom(100), cb);
                    

                    document.Close();
                }

                response = true;

            }

            return response;
        }

        /// <summary>
        /// Builds a 30-column totals block. The left 15 columns hold the observation, then the
        /// parse text of Importe in a cell spanning five rows. The right 15 hold label, separator
        /// and value cells of 5, 2 and 8 columns.
        /// </summary>
        private PdfPTable printTableFooter(AltaOrdenCompraSae orden)
        {
            PdfPTable table = new PdfPTable(30); 

            
            Font font_ = FontFactory.GetFont("Helvetica-Bold", 8);
            Font font = FontFactory.GetFont("Helvetica", 8);
            Font font_small = FontFactory.GetFont("Helvetica", 3);

            Model.Concrete.ConvertNumberToLetter convertidor = new Model.Concrete.ConvertNumberToLetter();
            var importe_en_letra = convertidor.parse((double)orden.Importe);

            PdfPCell empty = new PdfPCell(new Phrase(new Chunk("", font_small)));
            empty.Border = 0;


            // A full-width bottom-bordered cell that acts as the top rule. It is re-spanned to 8
            // columns later to underline the value column before Total.
            PdfPCell empty1 = new PdfPCell(new Phrase(new Chunk("", font_small)));
            empty1.Border = 0;
            empty1.BorderWidthBottom = 0.5f;
            empty1.BorderColorBottom = BaseColor.BLACK;
            empty1.Colspan = 30;

            table.AddCell(empty1);

            // A null Observacion gives an empty cell that still takes 15 columns.
            PdfPCell observacion_general = new PdfPCell(new Phrase(new Chunk(orden.Observacion?.Content ?? "", font)));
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

            PdfPCell subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", orden.Subtotal.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);

            PdfPCell importe_lt = new PdfPCell(new Phrase(new Chunk(importe_en_letra, font)));
            importe_lt.Border = 0;
            importe_lt.Colspan = 15;
            // Spans Descuento, I.V.A., I.E.P.S., the rule row and Total, which is why each of
            // those rows adds only 15 columns.
            importe_lt.Rowspan = 5;
            table.AddCell(importe_lt);

            subtotal_label = new PdfPCell(new Phrase(new Chunk("Descuento", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", orden.TotalDescuento.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;                        
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);

            subtotal_label = new PdfPCell(new Phrase(new Chunk("I.V.A.", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", orden.TotalIva.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);

            subtotal_label = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", orden.TotalIeps.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(separador);
            table.AddCell(subtotal);



            // 7 + 8 = 15: blank under the label and separator, and a rule under the value.
            empty.Colspan = 7;
            empty1.Colspan = 8;

            table.AddCell(empty);
            table.AddCell(empty1);


            empty.Colspan = 15;


            // Replaces the plain separator in the Total row only.
            PdfPCell importe_l = new PdfPCell(new Phrase(new Chunk(":$", font_)));
            importe_l.Border = 0;
            importe_l.Colspan = 2;
            importe_l.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;

            subtotal_label = new PdfPCell(new Phrase(new Chunk("Total", font_)));
            subtotal_label.Border = 0;
            subtotal_label.Colspan = 5;
            subtotal = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", orden.Importe.ToString("N2")), font)));
            subtotal.Border = 0;
            subtotal.Colspan = 8;
            table.AddCell(subtotal_label);
            table.AddCell(importe_l);
            table.AddCell(subtotal);

            return table;
        }
        
        /// <summary>
        /// Builds the 16-column item table: a header between two rules, then one row per partida in
        /// list order.
        /// </summary>
        private PdfPTable printTable(List<AltaOrdenCompraSae_Partida> productos)
        {                                    
            // 1 Piezas + 1 PXR + 1 Cj + 2 Clave + 4 Descripción + 7 single columns = 16. Changing
            // any header or item cell width needs this total updated, or cells shift between rows.
            int columnas = 16;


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

            // Spans columnas, so it stays full width if the column count changes.
            PdfPCell divisor = new PdfPCell(new Phrase(" ", font_small));
            divisor.Colspan = columnas;
            divisor.Border = 0;
            divisor.BorderWidthBottom = 0.5f;
            divisor.BorderColorBottom = BaseColor.BLACK;

            table.AddCell(divisor);

            table.AddCell(new Phrase(new Chunk("Piezas", font_)));
            table.AddCell(new Phrase(new Chunk("PXR", font_)));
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
                // With no Observacion the text ends in a period and a space, since a null
                // concatenates as empty.
                descripcion = new PdfPCell(new Phrase(new Chunk(item.Descripcion + ". " + item.Observacion?.Content, font)));                
                descripcion.Colspan = 4;
                descripcion.Border = 0;

                // Item cells follow the header order. N2 prints two decimals with current-culture
                // grouping, and U_Emp uses N1.
                table.AddCell(new Phrase(new Chunk(item.Cantidad.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.PXR.ToString("N2"), font)));
                table.AddCell(new Phrase(new Chunk(item.Cajas.ToString("N2"), font)));
                table.AddCell(clave);
                table.AddCell(descripcion);
                table.AddCell(new Phrase(new Chunk(item.UnidadEmpaque.ToString("N1"), font)));
                table.AddCell(new Phrase(new Chunk(item.Descuento.ToString("N2"), font)));
                // Ieps fills the Imp1 column and Iva the Imp4 column.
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
