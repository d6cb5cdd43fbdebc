/*
 * Produces the price-change report sheet: build runs header, then body, then saves under the given
 * name. If any step throws, build prints the exception and returns false. header writes a fixed
 * title block in rows 1–3 and fifteen column titles in row 5, then sets the row cursor to 6. body
 * turns every change into a row of strings in a count-by-15 array and writes the whole block with
 * one writeInRange call.
 */
using System;
using System.Collections.Generic;
using Model.Entities;

namespace Report
{
    public class XlsReporteCambioPrecio
    {
        XLSWriter xlsWriter;
        /// <summary>
        /// Start row for the data block; header sets it to 6.
        /// </summary>
        int row;
        public XlsReporteCambioPrecio()
        {
            xlsWriter = new XLSWriter(false);
            row = 1;
        }

        /// <summary>
        /// Returns true only after the save completes. A null list makes body throw, which is
        /// caught here and turns into false.
        /// </summary>
        public bool build(List<ReporteCambioPrecio> cambios, string name, string sucursal)
        {
            bool resp = false;

            try
            {
                this.header(sucursal);
                this.body(cambios);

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
        /// Rows 1–2 split into merged blocks A–C, D–L and M–O. The right block shows today's date
        /// from DateTime.Now and the sucursal argument, rendered blank by string.Format when null.
        /// </summary>
        private void header(string sucursal = "")
        {

            xlsWriter.mergeCells("A1", "C1");
            xlsWriter.mergeCells("D1", "L1");
            xlsWriter.mergeCells("M1", "O1");

            xlsWriter.mergeCells("A2", "C2");
            xlsWriter.mergeCells("D2", "L2");
            xlsWriter.mergeCells("M2", "O2");

            // Width 31 is set through D1, the column that receives the description.
            xlsWriter.changeWidthCell("D1", 31);

            xlsWriter.mergeCells("D3", "L3");

            xlsWriter.boldTextCell("A1", "O3");

            xlsWriter.centerHorizontalRange("A1", "O1");
            xlsWriter.centerHorizontalRange("A2", "O2");

            xlsWriter.writeTextInCell("A1", "Empresa Ejemplo S.A. de C.V.");
            xlsWriter.writeTextInCell("A2", "");
            xlsWriter.writeTextInCell("M1", string.Format("{0}", DateTime.Now.ToShortDateString()));
            xlsWriter.writeTextInCell("M2", string.Format("{0}", sucursal));
            xlsWriter.writeTextInCell("D2", "Reporte de cambios de precio");

            // Title order A5–O5 must match array columns 0–14 in body, because the block is
            // written positionally.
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
            // Column N receives precio1 and column O receives nuevo_p1, both formatted with N2 in
            // body.
            xlsWriter.writeTextInCell("N5", "PRECIO ANTERIOR");
            xlsWriter.writeTextInCell("O5", "PRECIO NUEVO");


            row = 6;
        }

        private void body(List<ReporteCambioPrecio> cambios)
        {
            // Each array row becomes one sheet row, and each of its 15 entries a column from A to
            // O.
            Object[,] datos = new Object[cambios.Count, 15];
            var index = 0;

            foreach (var cambio in cambios)
            {
                datos[index, 0] = string.Format("{0}", cambio.CLV_CP);
                datos[index, 1] = string.Format("{0}", cambio.FEC_CP.ToShortDateString());
                datos[index, 2] = string.Format("{0}", cambio.clv_Art);
                datos[index, 3] = string.Format("{0}", cambio.descr);
                datos[index, 4] = string.Format("{0}", cambio.uni_emp);
                datos[index, 5] = string.Format("{0}", cambio.lin_prod);
                datos[index, 6] = string.Format("{0}", cambio.proveedor1);
                datos[index, 7] = string.Format("{0}", cambio.proveedor2);
                datos[index, 8] = string.Format("{0}", cambio.comprador);
                datos[index, 9] = string.Format("{0}", cambio.JefeDepartamento);
                datos[index, 10] = string.Format("{0}", cambio.cveesqimp);
                datos[index, 11] = string.Format("{0}", cambio.CVE_PRODSERV);
                datos[index, 12] = string.Format("{0}", cambio.prec_lista.ToString("N2"));
                datos[index, 13] = string.Format("{0}", cambio.precio1.ToString("N2"));
                datos[index, 14] = string.Format("{0}", cambio.nuevo_p1.ToString("N2"));

                index++;
            }

            // Coordinates are 1-based: three changes fill rows 6–8 and columns 1–15.
            xlsWriter.writeInRange(row, 1, row + cambios.Count - 1, 15, datos);
        }
    }
}
