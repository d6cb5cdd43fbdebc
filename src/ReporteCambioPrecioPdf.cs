/*
 * Writes a landscape tabloid PDF with one row per ReporteCambioPrecio record under a bold header
 * row. build creates the file and document, attaches a header/footer page event that gets only the
 * branch name, and adds the table from printTable. The columns match the product registration
 * report, except that the second price column is labelled "PRECIO ANTERIOR" and the first two
 * values come from CLV_CP and FEC_CP. Any exception is caught and reported only through the
 * boolean result.
 */
using System;
using System.Collections.Generic;
using Model.Entities;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;

namespace Report
{
    public class ReporteCambioPrecioPdf
    {
        /// <summary>
        /// Returns false after printing the exception to the console. Because FileMode.Create
        /// truncates any existing file at path first, a failed build can leave an incomplete file
        /// there.
        /// </summary>
        public bool build(string path, List<ReporteCambioPrecio> list, string sucursal)
        {
            bool isOk = true;

            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Landscape tabloid: the negative side margins extend the content area by 100
                    // points on each side, and the top margin of 140 points is much larger than
                    // the bottom margin of 10.
                    using (Document doc = new Document(PageSize.TABLOID.Rotate(), -100, -100, 140, 10))
                    {
                        PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                        writer.PageEvent = new HeaderAndFooterCambioPrecioEvent() { Sucursal = sucursal };
                        doc.Open();

                        PdfPTable table = printTable(list);
                        doc.Add(table);

                        doc.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error: {0}", ex));
                isOk = false;
            }

            return isOk;
        }

        private PdfPTable printTable(List<ReporteCambioPrecio> list)
        {
            // There are 15 equal columns. Each record below must add exactly 15 cells, or its
            // values shift into the following row's columns.
            PdfPTable table = new PdfPTable(15);
            table.DefaultCell.Border = Rectangle.NO_BORDER;
            Font tHF = FontFactory.GetFont("Helvetica-Bold", 8);
            Font tF = FontFactory.GetFont("Helvetica", 8);
            PdfPCell CLV_ALTA = new PdfPCell(new Phrase(new Chunk("CLV_ALT", tHF)));
            PdfPCell FEC_ALTA = new PdfPCell(new Phrase(new Chunk("FEC_ALTA", tHF)));
            PdfPCell cve_Art = new PdfPCell(new Phrase(new Chunk("CVE_ART", tHF)));
            PdfPCell descr = new PdfPCell(new Phrase(new Chunk("DESCRIPCION", tHF)));
            PdfPCell UNI_EMP = new PdfPCell(new Phrase(new Chunk("UNI EMPAQUE", tHF)));
            PdfPCell LIN_PROD = new PdfPCell(new Phrase(new Chunk("LINEA DE PRODUCT", tHF)));
            PdfPCell PROVEEDOR1 = new PdfPCell(new Phrase(new Chunk("PROVEEDOR1", tHF)));
            PdfPCell PROVEEDOR2 = new PdfPCell(new Phrase(new Chunk("PROVEEDOR2", tHF)));
            PdfPCell COMPRADOR = new PdfPCell(new Phrase(new Chunk("COMPRADOR", tHF)));
            PdfPCell JEFE_DEPARTAMENTO = new PdfPCell(new Phrase(new Chunk("JEFE DEPARTAMENTO", tHF)));
            PdfPCell CVE_ESQIMP = new PdfPCell(new Phrase(new Chunk("CVE ESQ IMP", tHF)));
            PdfPCell CVE_SAT = new PdfPCell(new Phrase(new Chunk("CVE SAT", tHF)));
            PdfPCell prec_Lista = new PdfPCell(new Phrase(new Chunk("PREC_LISTA", tHF)));
            // The precio1 column is labelled as the previous price, and nuevo_P1 as the new price.
            PdfPCell precio1 = new PdfPCell(new Phrase(new Chunk("PRECIO ANTERIOR", tHF)));
            PdfPCell nuevo_P1 = new PdfPCell(new Phrase(new Chunk("PRECIO NUEVO", tHF)));

            // Only top and bottom borders stay on the header cells, which frames the header row
            // with horizontal lines.
            CLV_ALTA.BorderWidthLeft = 0;
            CLV_ALTA.BorderWidthRight = 0;
            FEC_ALTA.BorderWidthLeft = 0;
            FEC_ALTA.BorderWidthRight = 0;
            cve_Art.BorderWidthLeft = 0;
            cve_Art.BorderWidthRight = 0;
            descr.BorderWidthLeft = 0;
            descr.BorderWidthRight = 0;
            UNI_EMP.BorderWidthLeft = 0;
            UNI_EMP.BorderWidthRight = 0;
            LIN_PROD.BorderWidthLeft = 0;
            LIN_PROD.BorderWidthRight = 0;
            PROVEEDOR1.BorderWidthLeft = 0;
            PROVEEDOR1.BorderWidthRight = 0;
            PROVEEDOR2.BorderWidthLeft = 0;
            PROVEEDOR2.BorderWidthRight = 0;
            COMPRADOR.BorderWidthLeft = 0;
            COMPRADOR.BorderWidthRight = 0;
            JEFE_DEPARTAMENTO.BorderWidthLeft = 0;
            JEFE_DEPARTAMENTO.BorderWidthRight = 0;
            CVE_ESQIMP.BorderWidthLeft = 0;
            CVE_ESQIMP.BorderWidthRight = 0;
            CVE_SAT.BorderWidthLeft = 0;
            CVE_SAT.BorderWidthRight = 0;
            prec_Lista.BorderWidthLeft = 0;
            prec_Lista.BorderWidthRight = 0;
            precio1.BorderWidthLeft = 0;
            precio1.BorderWidthRight = 0;
            nuevo_P1.BorderWidthLeft = 0;
            nuevo_P1.BorderWidthRight = 0;

            // This order fixes the column order, and the loop below writes record fields in the
            // same order.
            table.AddCell(CLV_ALTA);
            table.AddCell(FEC_ALTA);
            table.AddCell(cve_Art);
            table.AddCell(descr);
            table.AddCell(UNI_EMP);
            table.AddCell(LIN_PROD);
            table.AddCell(PROVEEDOR1);
            table.AddCell(PROVEEDOR2);
            table.AddCell(COMPRADOR);
            table.AddCell(JEFE_DEPARTAMENTO);
            table.AddCell(CVE_ESQIMP);
            table.AddCell(CVE_SAT);
            table.AddCell(prec_Lista);
            table.AddCell(precio1);
            table.AddCell(nuevo_P1);

            // An empty list yields a table that has only the header row.
            foreach (ReporteCambioPrecio tem in list)
            {
                // Data cells come from getCell with the default full border and right alignment,
                // one column each.
                table.AddCell(getCell(tem.CLV_CP, 1, PdfPCell.ALIGN_RIGHT, tF));
                // The date is rendered with the current culture's short date pattern.
                table.AddCell(getCell(tem.FEC_CP.ToShortDateString(), 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.clv_Art, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.descr, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.uni_emp, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.lin_prod, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.proveedor1, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.proveedor2, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.comprador, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.JefeDepartamento, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.cveesqimp, 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.CVE_PRODSERV, 1, PdfPCell.ALIGN_RIGHT, tF));
                // The three prices use N2, two decimals with group separators, so 99.5 prints as
                // "99.50".
                table.AddCell(getCell(tem.prec_lista.ToString("N2"), 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.precio1.ToString("N2"), 1, PdfPCell.ALIGN_RIGHT, tF));
                table.AddCell(getCell(tem.nuevo_p1.ToString("N2"), 1, PdfPCell.ALIGN_RIGHT, tF));
            }

            return table;
        }

        private PdfPCell getCell(string text, int colspan, int align, Font font)
        {
            // Wrapping the text in a Chunk applies the font, and colspan and alignment are set on
            // the returned cell.
            PdfPCell cell = new PdfPCell(new Phrase(new Chunk(text, font)));
            cell.Colspan = colspan;
            cell.HorizontalAlignment = align;
            return cell;
        }

    }
}
