/*
 * Produces the new-products report sheet: build runs header, then body, then saves under the given
 * name. If any step throws, build prints the exception and returns false. header writes a fixed
 * title block in rows 1–3 and column titles in row 5, then sets the row cursor to 6. body copies
 * every item into a rows-by-15 array of strings and hands it to the writer in a single
 * writeInRange call starting at that row.
 */
using System;
using System.Collections.Generic;
using Model.Entities;

namespace Report
{
    public class XlsReporteAltaProductos
    {
        XLSWriter xlsWriter;
        /// <summary>
        /// Start row for the data block; header sets it to 6.
        /// </summary>
        int row;
        public XlsReporteAltaProductos()
        {
            xlsWriter = new XLSWriter(false);
            row = 1;
        }

        /// <summary>
        /// Returns true only after the save completes. A null list makes body throw, which is
        /// caught here and turns into false.
        /// </summary>
        public bool build(List<ReporteAltaProducto> altas, string name, string sucursal)
        {
            bool resp = false;

            try
            {
                this.header(sucursal);
                this.body(altas);

                xlsWriter.saveAndClose(name);
                resp = true;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error al generar xls: {0}", ex);
            }


            return resp;

        }

        /// <summary>
        /// Rows 1–2 split into three merged blocks (A–C, D–L, M–O). The left gets the company name,
        /// the middle the report title, and the right the generation date from DateTime.Now and the
        /// sucursal, which string.Format renders blank when null.
        /// </summary>
        private void header(string sucursal = "")
        {

            xlsWriter.mergeCells("A1", "C1");
            xlsWriter.mergeCells("D1", "L1");
            xlsWriter.mergeCells("M1", "O1");

            xlsWriter.mergeCells("A2", "C2");
            xlsWriter.mergeCells("D2", "L2");
            xlsWriter.mergeCells("M2", "O2");

            // Width 31 is set through D1, the column that later holds DESCRIPCION.
            xlsWriter.changeWidthCell("D1", 31);

            xlsWriter.mergeCells("D3", "L3");

            xlsWriter.boldTextCell("A1", "O3");

            xlsWriter.centerHorizontalRange("A1", "O1");
            xlsWriter.centerHorizontalRange("A2", "O2");

            xlsWriter.writeTextInCell("A1", "Empresa Ejemplo S.A. de C.V.");
            xlsWriter.writeTextInCell("A2", "");
            xlsWriter.writeTextInCell("M1", string.Format("{0}", DateTime.Now.ToShortDateString()));
            xlsWriter.writeTextInCell("M2", string.Format("{0}", sucursal));
            xlsWriter.writeTextInCell("D2", "Reporte de alta de productos");

            // The fifteen titles in A5–O5 must stay in the same order as array columns 0–14 filled
            // in body.
            xlsWriter.writeTextInCell("A5", "CLV_ALTA");
            xlsWriter.writeTextInCell("B5", "FEC_ALTA");
            xlsWriter.writeNumberAsTextInCell("C5", "CVE_ART");
            xlsWriter.writeTextInCell("D5", "DESCRIPCION");
            xlsWriter.writeTextInCell("E5", "UNI EMPAQUE");
            xlsWriter.writeTextInCell("F5", "LINEA DE PRODUCT");
            xlsWriter.writeNumberAsTextInCell("G5", "PROVEEDOR1");
            xlsWriter.writeNumberAsTextInCell("H5", "PROVEEDOR2");
            xlsWriter.writeTextInCell("I5", "COMPRADOR");
            xlsWriter.writeTextInCell("J5", "JEFE DEPARTAMENTO");
            xlsWriter.writeTextInCell("K5", "CVE ESQ IMP");
            xlsWriter.writeNumberAsTextInCell("L5", "CVE SAT");
            xlsWriter.writeTextInCell("M5", "PREC_LISTA");
            xlsWriter.writeTextInCell("N5", "PRECIO1");
            xlsWriter.writeTextInCell("O5", "PRECIO NUEVO");
            

            row = 6;
        }

        private void body(List<ReporteAltaProducto> altas)
        {
            // One array row per item and one column per sheet column A–O. Every entry is a string,
            // with prices formatted with N2.
            Object[,] datos = new Object[altas.Count, 15];
            var index = 0;

            foreach(var alta in altas)
            {
                datos[index, 0] = string.Format("{0}", alta.CLV_ALTA);
                datos[index, 1] = string.Format("{0}", alta.FEC_ALTA.ToShortDateString());
                datos[index, 2] = string.Format("{0}", alta.clv_Art);
                datos[index, 3] = string.Format("{0}", alta.descr);
                datos[index, 4] = string.Format("{0}", alta.uni_emp);
                datos[index, 5] = string.Format("{0}", alta.lin_prod);
                datos[index, 6] = string.Format("{0}", alta.proveedor1);
                datos[index, 7] = string.Format("{0}", alta.proveedor2);
                datos[index, 8] = string.Format("{0}", alta.comprador);
                datos[index, 9] = string.Format("{0}", alta.JefeDepartamento);
                datos[index, 10] = string.Format("{0}", alta.cveesqimp);
                datos[index, 11] = string.Format("{0}", alta.CVE_PRODSERV);
                datos[index, 12] = string.Format("{0}", alta.prec_lista.ToString("N2"));
                datos[index, 13] = string.Format("{0}", alta.precio1.ToString("N2"));
                datos[index, 14] = string.Format("{0}", alta.nuevo_p1.ToString("N2"));

                index++;
            }

            // Row and column numbers here are 1-based sheet coordinates, so with four items the
            // block covers rows 6–9 and columns 1–15 (A–O).
            xlsWriter.writeInRange(row, 1, row + altas.Count - 1, 15, datos);
        }
    }
}
