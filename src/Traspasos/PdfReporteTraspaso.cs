/*
 * Writes a one-transfer report to a PDF on disk. build opens a Letter-size document and hooks a
 * page event that gets the transfer, both warehouses and the configuration. It then lets the
 * line-item table from printTable flow through the pages. After the table, the totals block from
 * printTableFooter is drawn at an absolute spot near the bottom of the current page, over the
 * page's direct content. Both tables are built fresh on each call, so nothing is kept between
 * reports.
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
    public class PdfReporteTraspaso
    {
        /// <summary>
        /// Returns true once the document has been closed. An exception while opening the file or
        /// laying out the PDF reaches the caller instead of producing false. FileMode.Create
        /// replaces any existing file at path.
        /// </summary>
        public bool build(AltaTraspasoSae traspaso, ALMACENES almacenOrigen, ALMACENES almacenDestino, Configuracion config, string path)
        {
            bool response = false;

            // The negative left and right margins widen the flowing area 30 points past each page
            // edge. The 170 top margin leaves space above the table. The 110 bottom margin stops
            // the flowing table just above the footer block, which is placed 100 points from the
            // bottom.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            using (Document doc = new Document(PageSize.LETTER, -30, -30, 170, 110))
            {
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                // The event is assigned before doc.Open so it takes effect from the first page.
                writer.PageEvent = new HeaderAndFooterTraspasoEvent(traspaso,almacenOrigen,almacenDestino,config);
                doc.Open();       

                
                Rectangle page = doc.PageSize;
                

                

               


                PdfContentByte cb = writer.DirectContent;
                
                    
                    // Partidas is turned into a List because printTable takes one. An empty
                    // Partidas yields a table with only its header and rule rows.
                    PdfPTable pdfPartidas = printTable(traspaso.Partidas.ToList());
                    
                    // Add it to the document                
                    doc.Add(pdfPartidas);
                

                
                // The footer block is not added to the document flow. It is written at a fixed
                // spot on whichever page is current after the table.
                PdfPTable pdfTableFooter = printTableFooter(traspaso);
                // WriteSelectedRows needs an absolute TotalWidth. Page width minus 60 matches the
                // 30-point inset used for x; for example, Letter's 612 points give 552.
                pdfTableFooter.TotalWidth = page.Width - 60f;
                // Rows 0 to -1 means every row. The table's top-left corner goes 30 points from
                // the left and 100 from the bottom of the page, and the rows grow downward from
                // there.
                pdfTableFooter.WriteSelectedRows(0, -1, page.GetLeft(30), page.GetBottom(100), cb);
                doc.Close();
            }
            response = true;

            return response;
        }

        /// <summary>
        /// Builds a 30-column grid: a full-width rule, then Observaciones in the left 15 columns
        /// beside Subtotal, then the amount text in a 15-column, 5-row cell beside Descuento,
        /// I.V.A., I.E.P.S., a short rule and Total. Each label row fills the right 15 columns as
        /// label 5, separator 2 and value 8.
        /// </summary>
        private PdfPTable printTableFooter(AltaTraspasoSae traspaso)
        {
            PdfPTable pdfTable = new PdfPTable(30);            

            Font fTableHeader = FontFactory.GetFont("Helvetica-Bold", 8);
            Font fTableContent = FontFactory.GetFont("Helvetica", 8);
            Font fForTable = FontFactory.GetFont("Helvetica", 3);

            ConvertNumberToLetter convert = new ConvertNumberToLetter();
            String importeEnLetra = convert.parse((double)traspaso.Importe);

            

            // Empty cells in a 3-point font keep spacer and rule rows thin.
            PdfPCell cSpace = new PdfPCell(new Phrase(new Chunk("", fForTable)));
            cSpace.Border = 0;

            // A cell with only a bottom border draws a horizontal rule across its span.
            PdfPCell cLineBottom = new PdfPCell(new Phrase(new Chunk("", fForTable)));
            cLineBottom.Border = 0;
            cLineBottom.BorderWidthBottom = 0.5f;
            cLineBottom.BorderColorBottom = BaseColor.BLACK;
            cLineBottom.Colspan = 30;
            pdfTable.AddCell(cLineBottom);

            var observaciones = new PdfPCell(new Phrase(new Chunk(traspaso.Observaciones, fTableContent)));
            observaciones.Border = 0;
            observaciones.Colspan = 15;
            pdfTable.AddCell(observaciones);


            var cs = new PdfPCell(new Phrase(new Chunk("Subtotal", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            var csd = new PdfPCell(new Phrase(new Chunk(" :", fTableHeader)));
            csd.Border = 0;
            csd.Colspan = 2;
            csd.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;

            var cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", traspaso.Importe.ToString("N2")), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;
            

            pdfTable.AddCell(cs);
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);


            

            // Rowspan 5 holds the left half for the next five rows, so each following row adds
            // only its 15 right-hand columns.
            PdfPCell cell2 = new PdfPCell(new Phrase(new Chunk(importeEnLetra,fTableContent)));
            cell2.Border = 0;
            cell2.Colspan = 15;
            cell2.Rowspan = 5;
            pdfTable.AddCell(cell2);

            cs = new PdfPCell(new Phrase(new Chunk("Descuento", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            // Descuento, I.V.A. and I.E.P.S. print the literal 0, and Total shows the same Importe
            // as Subtotal, so no discount or tax is worked out here.
            cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", 0), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;
            

            pdfTable.AddCell(cs);
            // The same " :" separator cell is added again for each label row.
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);

            
            cs = new PdfPCell(new Phrase(new Chunk("I.V.A.", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", 0), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;
            

            pdfTable.AddCell(cs);
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);


            cs = new PdfPCell(new Phrase(new Chunk("I.E.P.S.", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", 0), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;
            

            pdfTable.AddCell(cs);
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);

            // cLineBottom was added earlier spanning 30 columns. It is set to 8 before this second
            // add so the rule sits only under the value column, while cSpace covers the 7 label
            // and separator columns.
            cSpace.Colspan = 7;
            cLineBottom.Colspan = 8;
            pdfTable.AddCell(cSpace);
            pdfTable.AddCell(cLineBottom);
            cSpace.Colspan = 15;

            // Only the Total row uses ":$" as its separator.
            csd = new PdfPCell(new Phrase(new Chunk(":$", fTableHeader)));
            csd.Border = 0;
            csd.Colspan = 2;
            csd.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;

            cs = new PdfPCell(new Phrase(new Chunk("Total", fTableHeader)));
            cs.Border = 0;
            cs.Colspan = 5;

            cst = new PdfPCell(new Phrase(new Chunk(string.Format("{0}", traspaso.Importe.ToString("N2")), fTableContent)));
            cst.Border = 0;
            cst.Colspan = 8;
            

            pdfTable.AddCell(cs);
            pdfTable.AddCell(csd);
            pdfTable.AddCell(cst);

            return pdfTable;
        }

        /// <summary>
        /// Lays out 14 columns: Piezas, Cajas, Depto and the five money columns take one each,
        /// Clave takes two and Descripción four. A thin rule sits above and below the header row,
        /// and each line item then gets one row.
        /// </summary>
        private PdfPTable printTable(List<AltaTraspasoSae_Partida> productos)
        {
            int cellColspan = 14;
            PdfPTable pdfTable = new PdfPTable(cellColspan);
            // DefaultCell.Border applies only to cells added from a Phrase, so the explicit
            // PdfPCell objects set Border = 0 themselves.
            pdfTable.DefaultCell.Border = 0;

            Font fTableHeader = FontFactory.GetFont("Helvetica-Bold", 8);
            Font fTableContent = FontFactory.GetFont("Helvetica", 8);
            Font fForTable = FontFactory.GetFont("Helvetica", 3);

            var cellClave = new PdfPCell(new Phrase(new Chunk("Clave",fTableHeader)));
            cellClave.Border = 0;
            cellClave.Colspan = 2;
            var cellDescripcion = new PdfPCell(new Phrase(new Chunk("Descripción",fTableHeader)));
            cellDescripcion.Border = 0;
            cellDescripcion.Colspan = 4;
            // A single space in a 3-point font keeps the rule row short.
            PdfPCell cLine = new PdfPCell(new Phrase(" ", fForTable));
            cLine.Colspan = cellColspan;
            cLine.Border = 0;
            cLine.BorderWidthBottom = 0.5f;
            cLine.BorderColorBottom = BaseColor.BLACK;

            pdfTable.AddCell( cLine);        

            pdfTable.AddCell(new Phrase(new Chunk("Piezas",fTableHeader)));
            pdfTable.AddCell(new Phrase(new Chunk("Cajas",fTableHeader)));
            pdfTable.AddCell(cellClave);
            pdfTable.AddCell(cellDescripcion);
            pdfTable.AddCell(new Phrase(new Chunk("Depto",fTableHeader)));            
            pdfTable.AddCell(new Phrase(new Chunk("Cto CJ",fTableHeader)));
            pdfTable.AddCell(new Phrase(new Chunk("Cto PZ",fTableHeader)));
            pdfTable.AddCell(new Phrase(new Chunk("Precio",fTableHeader)));
            pdfTable.AddCell(new Phrase(new Chunk("T. Costo",fTableHeader)));
            pdfTable.AddCell(new Phrase(new Chunk("T. Precio",fTableHeader)));
            pdfTable.AddCell(cLine);


            foreach (AltaTraspasoSae_Partida p in productos)
            {
                // The box cost uses the raw packing unit, so a packing unit of 0 prints a box cost
                // of 0. For example, 12 units at 3.50 each give 42.00.
                float costoCaja = p.UnidadEmpaque * p.CostoPorUnidad;

                // Packing units below 1 are treated as 1, so the Cajas division never divides by
                // zero; in that case Cajas equals Piezas.
                float unidadEmpaque = 1;

                if (p.UnidadEmpaque >= 1)
                {
                    unidadEmpaque = p.UnidadEmpaque;
                }

                // Boxes are the quantity divided by the packing unit, rounded to two decimals. For
                // example, 25 pieces at 12 per box give 2.0833, printed as 2.08.
                double packs = Math.Round((p.Cantidad/unidadEmpaque),2);

                
                cellClave = new PdfPCell (new Phrase (new Chunk (p.Producto, fTableContent)));
                cellClave.Border = 0;
                cellClave.Colspan = 2;
                cellDescripcion = new PdfPCell(new Phrase(new Chunk(p.Descripcion + ". ", fTableContent)));
                cellDescripcion.Colspan = 4;
                cellDescripcion.Border = 0;
                
                // Phrase cells use the borderless default cell. Clave and Descripción are explicit
                // cells so they can span several columns.
                pdfTable.AddCell(new Phrase(new Chunk(p.Cantidad.ToString("N2"), fTableContent)));
                pdfTable.AddCell(new Phrase(new Chunk(packs.ToString("N2"), fTableContent)));
                pdfTable.AddCell (cellClave);
                pdfTable.AddCell(cellDescripcion);
                pdfTable.AddCell(new Phrase(new Chunk(p.Departamento, fTableContent)));
                pdfTable.AddCell(new Phrase(new Chunk(costoCaja.ToString("N2"), fTableContent)));
                pdfTable.AddCell(new Phrase(new Chunk(p.CostoPorUnidad.ToString("N2"), fTableContent)));
                pdfTable.AddCell(new Phrase(new Chunk(p.Precio.ToString("N2"), fTableContent)));
                pdfTable.AddCell(new Phrase(new Chunk(p.TotalPartida.ToString("N2"), fTableContent)));
                pdfTable.AddCell(new Phrase(new Chunk(p.TotalPrecio.ToString("N2"), fTableContent)));
            }

            return pdfTable;
        }
        
    }
}
