/*
 * Writes a landscape tabloid PDF that sums up a list of transfers. build hooks a page event given
 * the branch and both warehouses, then lets the one-row-per-transfer table from printTable flow
 * through the pages. It then writes the totals block from printTableFooter at a fixed spot near
 * the bottom of the last page, first starting a new page if the table has reached that spot. Any
 * exception during the file or PDF work is printed to the console and makes the result false.
 * getCell builds each data cell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using Model.Concrete;

namespace Report.Traspasos
{
    public class PdfResumenTraspasosPorFecha
    {
        /// <summary>
        /// Returns true unless an exception is caught. FileMode.Create replaces any existing file
        /// at path.
        /// </summary>
        public bool build(ALMACENES almacenOrigen, ALMACENES almacenDestino, List<AltaTraspasoSae> traspasos, string sucursal, string path)
        {
            bool response = true;

            try
            {

            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            using (Document doc = new Document(PageSize.TABLOID.Rotate(), -100, -100, 140, 50))
            {                
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                // The event is set before doc.Open so it applies from the first page.
                writer.PageEvent = new HeaderAndFooterResumenTraspasosPorFechaEvent()
                {
                    Sucursal = sucursal,
                    AlmacenOrigen = almacenOrigen,
                    AlmacenDestino = almacenDestino
                };
                doc.Open();  
                
                Rectangle page = doc.PageSize;                

                var pdfTraspasos = printTable(traspasos);                

                // Add it to the document                
                doc.Add(pdfTraspasos);
                
                PdfContentByte cb = writer.DirectContent;
                // Drawn after the table, at a fixed position 100 points from the bottom of the
                // last page, or of a new page when the table reaches down into that place.
                if (writer.GetVerticalPosition(false) < page.GetBottom(100))
                    doc.NewPage();
                PdfPTable pdfTraspasosFooter = printTableFooter(traspasos);
                // TotalWidth must be set before WriteSelectedRows. 1224 minus 60 gives 1164
                // points, which matches the 30-point left inset.
                pdfTraspasosFooter.TotalWidth = page.Width - 60f;
                // Draws every row with its top-left corner 30 points from the left and 100 from
                // the bottom of the current page, outside the document flow.
                pdfTraspasosFooter.WriteSelectedRows(0, -1, page.GetLeft(30), page.GetBottom(100), cb);

                doc.Close();
            }
            }
            catch (Exception e)
            {
                // The full exception text, stack trace included, goes to standard output, and
                // nothing is rethrown.
                Console.WriteLine(string.Format("Error: {0}", e));
                response = false;
            }



            return response;
        }
      
        /// <summary>
        /// Builds a 30-column block: a full-width rule, then Importe, Importe Cancelados and Total
        /// en cajas in the right 15 columns as label 5, separator 2 and value 8. The left half
        /// holds an empty 15-column cell, then the amount text with rowspan 5.
        /// </summary>
        private PdfPTable printTableFooter(List<AltaTraspasoSae> traspasos)
        {
            PdfPTable pdfTable = new PdfPTable(30);            

            Font fTableHeader = FontFactory.GetFont("Helvetica-Bold", 8);
            Font fTableContent = FontFactory.GetFont("Helvetica", 8);
            Font fForTable = FontFactory.GetFont("Helvetica", 3);

            ConvertNumberToLetter convert = new ConvertNumberToLetter();
            // The amount text comes from the sum over every transfer, cancelled ones included,
            // while the Importe row leaves them out. For example, 100 active and 40 cancelled give
            // Importe 100.00, Importe Cancelados 40.00 and amount text for 140.
            String importeEnLetra = convert.parse((double)traspasos.Sum(p => p.Importe));

            

            PdfPCell cSpace = new PdfPCell(new Phrase(new Chunk("", fForTable)));
            cSpace.Border = 0;

            PdfPCell cLineBottom = new PdfPCell(new Phrase(new Chunk("", fForTable)));
            cLineBottom.Border = 0;
            cLineBottom.BorderWidthBottom = 0.5f;
            cLineBottom.BorderColorBottom = BaseColor.BLACK;
            cLineBottom.Colspan = 30;
            pdfTable.AddCell(cLineBottom);

            var observaciones = new PdfPCell(new Phrase(new Chunk("", fTableContent)));
            observaciones.Border = 0;
            observaciones.Colspan = 15;
            pdfTable.AddCell(observaciones);


            var cs = new PdfPCell(new Phrase(new Chunk("Importe", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            var csd = new PdfPCell(new Phrase(new Chunk(" :", fTableHeader)));
            csd.Border = 0;
            csd.Colspan = 2;
            csd.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;

            // A transfer counts as cancelled only when Estatus equals exactly "Cancelado".
            // String.Equals compares ordinally and with case, so any other spelling is counted in
            // Importe. C2 formats with the current culture's currency symbol.
            var cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", traspasos.Where(t=> !t.Estatus.Equals("Cancelado")).Sum(t => t.Importe).ToString("C2")), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;

            pdfTable.AddCell(cs);
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);

             cs = new PdfPCell(new Phrase(new Chunk("Importe Cancelados", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            csd = new PdfPCell(new Phrase(new Chunk(" :", fTableHeader)));
            csd.Border = 0;
            csd.Colspan = 2;
            csd.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;

            // An empty list, or one with no cancelled transfers, gives a sum of zero here.
            cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", traspasos.Where(t => t.Estatus.Equals("Cancelado")).Sum(t => t.Importe).ToString("C2")), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;

            pdfTable.AddCell(cs);
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);
            

            PdfPCell cell2 = new PdfPCell(new Phrase(new Chunk(importeEnLetra,fTableContent)));
            cell2.Border = 0;
            cell2.Colspan = 15;
            cell2.Rowspan = 5;
            // Rowspan 5 reserves the left half of the rows that follow, so the Total en cajas row
            // adds only its 15 right-hand columns.
            pdfTable.AddCell(cell2);
            
            cs = new PdfPCell(new Phrase(new Chunk("Total en cajas", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;            

            // The box total has no status filter, so cancelled transfers are counted too.
            var cajas = traspasos.Sum(t => t.TotalDeCajas);
            cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", cajas.ToString("N2")), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;            

            pdfTable.AddCell(cs);
            // This csd is the second " :" cell created above, reused for this row.
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);
            
            return pdfTable;
        }

        /// <summary>
        /// Lays out 11 columns, one per field: a header row, then one row per transfer in list
        /// order. An empty list gives the header row alone.
        /// </summary>
        private PdfPTable printTable(List<AltaTraspasoSae> list)
        {
            PdfPTable pdfTable = new PdfPTable(11);
            pdfTable.DefaultCell.Border = 0;
                        
            Font fTableHeader = FontFactory.GetFont("Helvetica-Bold", 8);
            Font fTableContent = FontFactory.GetFont("Helvetica", 8);

                var folio = new PdfPCell(new Phrase(new Chunk("Folio", fTableHeader)));
                var tipo = new PdfPCell(new Phrase(new Chunk("Tipo", fTableHeader)));
                var fechaE = new PdfPCell(new Phrase(new Chunk("Fecha Emision", fTableHeader)));
                var fechaP = new PdfPCell(new Phrase(new Chunk("Fecha Procesado", fTableHeader)));
                var movimiento = new PdfPCell(new Phrase(new Chunk("Movimiento", fTableHeader)));
                var descripcion = new PdfPCell(new Phrase(new Chunk("Descripcion", fTableHeader)));
                var almacenOrigen = new PdfPCell(new Phrase(new Chunk("A. Origen", fTableHeader)));
                var almacenDestino = new PdfPCell(new Phrase(new Chunk("A. Destino", fTableHeader)));
                var total = new PdfPCell(new Phrase(new Chunk("Total", fTableHeader)));
                var TotalCJ = new PdfPCell(new Phrase(new Chunk("Total CJ", fTableHeader)));
                var estatus = new PdfPCell(new Phrase(new Chunk("Estatus", fTableHeader)));

                // New PdfPCell objects start with a box border, and DefaultCell.Border does not
                // reach them. Zeroing the left and right widths leaves the header cells with only
                // top and bottom rules.
                folio.BorderWidthLeft = 0;
                folio.BorderWidthRight = 0;
                tipo.BorderWidthLeft = 0;
                tipo.BorderWidthRight = 0;
                fechaE.BorderWidthLeft = 0;
                fechaE.BorderWidthRight = 0;
                fechaP.BorderWidthLeft = 0;
                fechaP.BorderWidthRight = 0;
                movimiento.BorderWidthLeft = 0;
                movimiento.BorderWidthRight = 0;
                descripcion.BorderWidthLeft = 0;
                descripcion.BorderWidthRight = 0;
                almacenOrigen.BorderWidthLeft = 0;
                almacenOrigen.BorderWidthRight = 0;
                almacenDestino.BorderWidthLeft = 0;
                almacenDestino.BorderWidthRight = 0;
                total.BorderWidthLeft = 0;
                total.BorderWidthRight = 0;
                TotalCJ.BorderWidthLeft = 0;
                TotalCJ.BorderWidthRight = 0;
                estatus.BorderWidthLeft = 0;
                estatus.BorderWidthRight = 0;

            pdfTable.AddCell(folio);
            pdfTable.AddCell(tipo);
            pdfTable.AddCell(fechaE);
            pdfTable.AddCell(fechaP);
            pdfTable.AddCell(movimiento);
            pdfTable.AddCell(descripcion);
            pdfTable.AddCell(almacenOrigen);
            pdfTable.AddCell(almacenDestino);
            pdfTable.AddCell(total);
            pdfTable.AddCell(TotalCJ);
            pdfTable.AddCell(estatus);

            // Cells from getCell set no border, so data cells keep the default box border, and
            // every value is right-aligned. ToShortDateString and C2 both follow the current
            // culture.
            foreach (AltaTraspasoSae traspaso in list)
            {             

                pdfTable.AddCell(getCell(traspaso.FolioDocumento.ToString(), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.Tipo, 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.Fecha.ToShortDateString(), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.FechaProcesado.ToShortDateString(), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.Numero.ToString(), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.Descripcion, 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.NumeroAlmacen.ToString(), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.NumeroAlmacenDestino.ToString(), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                // Total shows currency with two decimals while Total CJ shows one decimal; for
                // example, 12.34 boxes print as 12.3.
                pdfTable.AddCell(getCell(traspaso.Importe.ToString("C2"), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.TotalDeCajas.ToString("N1"), 1, PdfPCell.ALIGN_RIGHT, fTableContent));
                pdfTable.AddCell(getCell(traspaso.Estatus, 1, PdfPCell.ALIGN_RIGHT, fTableContent));
            }


            return pdfTable;
        }

        /// <summary>
        /// Wraps text in a Chunk and a Phrase with the given font, spanning colspan columns with
        /// the given horizontal alignment. Each call here passes 1 and ALIGN_RIGHT.
        /// </summary>
        private PdfPCell getCell(string text, int colspan, int align, Font font)
        {
            Chunk chunk = new Chunk(text, font);

            PdfPCell cell = new PdfPCell(new Phrase(chunk));
            cell.Colspan = colspan;
            cell.HorizontalAlignment = align;
            return cell;
        }
    }
}
