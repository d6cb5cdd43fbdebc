/*
 * Writes a price bulletin to a PDF file at a given path: a bold title row, then one table row per
 * product, with HeaderAndFooterBupEvent drawing the header on each page. build opens the file,
 * attaches the page event before opening the document, adds the body table through the normal
 * document flow, then draws the footer table at a fixed position and closes the document. It
 * returns true once the document and file have been closed; exceptions from iTextSharp or the file
 * system reach the caller rather than producing false.
 */
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;
namespace Report.Bup
{
    public class PdfReporteBup
    {
        public bool build(Model.Entities.BoletinUnico bup, Model.Entities.Configuracion config ,string path) 
        {
            bool done = false;
            // FileMode.Create overwrites any existing file at the path, and FileShare.None keeps
            // other readers out until the stream is disposed.
            using (FileStream streamVar = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The 170-unit top margin leaves room for the header table the event draws at the
                // top of each page, and the negative side margins widen the body area past the
                // page width.
                using (Document document = new Document(PageSize.LETTER, -70, -70, 170, 110))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, streamVar);
                    // Set before Open so the event's OnOpenDocument runs and its font, content and
                    // templates exist before the first page ends.
                    writer.PageEvent = new HeaderAndFooterBupEvent(bup, config);
                    document.Open();
                    Rectangle pageSize = document.PageSize;

                    iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;

                    PdfPTable table = printTable(bup, pageSize);
                    document.Add(table);



                    //PIE DE PAGINA
                    PdfPTable tfoot = printTableFooter(bup);
                    tfoot.TotalWidth = pageSize.Width - 0f;
                    // Drawn directly on the content at 30 units above the page bottom rather than
                    // added to the document, so it lands only on the page current at this point.
                    tfoot.WriteSelectedRows(0, -1, pageSize.GetLeft(0), pageSize.GetBottom(30), cb);

                    document.Close();
                }
                // Reached only after the document has been closed and disposed; an exception skips
                // it and propagates.
                done = true;
            }
            return done;
        }


        private PdfPTable printTableFooter(Model.Entities.BoletinUnico bup) 
        {
            PdfPTable datatable = new PdfPTable(30);

            return datatable;
        }

        private PdfPTable printTable(Model.Entities.BoletinUnico bup, Rectangle pageSize)
        {
            // Column widths in a row must total 14: three title cells of span 2 give 6, plus eight
            // single cells give 14, and each product row repeats that pattern.
            int column = 14;
            PdfPTable datatable = new PdfPTable(column);
            datatable.DefaultCell.Border = Rectangle.NO_BORDER;

            datatable.DefaultCell.Padding = 1;
            datatable.TotalWidth = pageSize.Width + 20f;

            Font negrilla = FontFactory.GetFont("Helvetica-Bold", 8);
            Font normal = FontFactory.GetFont("Helvetica", 8);
            Font xtrasmall = FontFactory.GetFont("Helvetica", 3);

            //Fila de titulos

            PdfPCell cell = new PdfPCell(new Phrase(new Chunk("Sucursal",negrilla)));
            cell.Border = Rectangle.NO_BORDER;
            cell.Colspan = 2;

            PdfPCell cell2 = new PdfPCell(new Phrase(new Chunk("Clave", negrilla)));
            cell2.Border = Rectangle.NO_BORDER;
            cell2.Colspan = 2;


            PdfPCell cell3 = new PdfPCell(new Phrase(new Chunk("Descripción", negrilla)));
            cell3.Border = Rectangle.NO_BORDER;
            cell3.Colspan = 2;

            // Spans all 14 columns; its tiny white text gives it almost no height, so only the
            // bottom border shows as a rule line above and below the title row.
            PdfPCell hLimit = new PdfPCell(new Phrase(" ", xtrasmall));
            hLimit.Colspan = column;
            hLimit.Border = 0;
            hLimit.BorderWidthBottom = 0.5f;
            hLimit.BorderColorBottom = BaseColor.BLACK;

            datatable.AddCell(hLimit);
            datatable.AddCell(cell);
            datatable.AddCell(cell2);
            datatable.AddCell(cell3);
            datatable.AddCell(new Phrase(new Chunk("Folio", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("F. Elab.", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("F. Inicio", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("F.Final", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("Normal", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("Preciaso", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("Anunciar", negrilla)));
            datatable.AddCell(new Phrase(new Chunk("Obs.", negrilla)));
            datatable.AddCell(hLimit);

            // An empty product list leaves just the rule, the title row and the second rule.
            foreach (Model.Entities.BoletinUnico_Producto bupp in bup.Productos) 
            {
                cell = new PdfPCell(new Phrase(new Chunk(bupp.Sucursales, normal)));
                cell.Border = Rectangle.NO_BORDER;
                cell.Colspan = 2;

                cell2 = new PdfPCell(new Phrase(new Chunk(bupp.CVE_ART, normal)));
                cell2.Border = Rectangle.NO_BORDER;
                cell2.Colspan = 2;


                cell3 = new PdfPCell(new Phrase(new Chunk(bupp.DESCR + ". ", normal)));
                cell3.Colspan = 2;
                cell3.Border = Rectangle.NO_BORDER;

                datatable.AddCell(cell);
                datatable.AddCell(cell2);
                datatable.AddCell(cell3);
                // Folio and elaboration date come from the bulletin, not the product, so every row
                // repeats the same two values.
                datatable.AddCell(new Phrase(new Chunk(bup.Folio, normal)));
                datatable.AddCell(new Phrase(new Chunk(bup.FechaElaboracion.ToShortDateString(), normal)));
                datatable.AddCell(new Phrase(new Chunk(bupp.FechaInicio.ToShortDateString(), normal)));
                datatable.AddCell(new Phrase(new Chunk(bupp.FechaFin.ToShortDateString(), normal)));
                // "N2" gives two decimals with group separators in the current culture, for
                // example 1234.5 prints as 1,234.50 under an English culture.
                datatable.AddCell(new Phrase(new Chunk(bupp.PrecioNormal.ToString("N2"), normal)));
                datatable.AddCell(new Phrase(new Chunk(bupp.Preciaso.ToString("N2"), normal)));
                datatable.AddCell(new Phrase(new Chunk(bupp.AnunciarComo.ToString(), normal)));
                datatable.AddCell(new Phrase(new Chunk(bupp.Observaciones.ToString(), normal)));
            }

            return datatable;
        }
    }
}
