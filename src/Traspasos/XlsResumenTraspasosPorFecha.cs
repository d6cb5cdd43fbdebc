/*
 * Builds a spreadsheet summarizing transfers between two warehouses through an XLSWriter. The
 * build method writes a merged, bold title area in rows 1 to 3 and column headers in row 5. It
 * then writes all transfers as one block of text cells starting at row 6 and saves the file to
 * path. The row field carries the first data row from header to body, so header must run before
 * body.
 */
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.Traspasos
{
    public class XlsResumenTraspasosPorFecha
    {
        /// <summary>
        /// Created only in the constructor, so every build call on the same instance writes into
        /// this same writer.
        /// </summary>
        private XLSWriter xlsWriter = null;
        private int row;

        public XlsResumenTraspasosPorFecha()
        {
            this.xlsWriter = new XLSWriter(false);
            this.row = 1;
        }

        /// <summary>
        /// Returns true only when header, body and save all finish. Any exception is printed to the
        /// console and becomes false, so callers must check the result instead of catching.
        /// </summary>
        public bool build(ALMACENES almacenOrigen, ALMACENES almacenDestino, List<AltaTraspasoSae> traspasos, string sucursal, string path)
        {
            bool rv = false;
            try
            {
                this.header(almacenOrigen, almacenDestino, sucursal);

                this.body(traspasos, DateTime.Now);

                this.xlsWriter.saveAndClose(path);

                rv = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error al generar xls: {0}", ex);
            }

            return rv;
        }

        /// <summary>
        /// Rows 1 and 2 are each merged into three spans (A-C, D-H, I-K) and row 3 into a single
        /// A-K span, to fit the title, report name, date and branch texts written below.
        /// </summary>
        private void header(ALMACENES almacenOrigen, ALMACENES almacenDestino, string sucursal)
        {
            this.xlsWriter.mergeCells("A1", "C1");
            this.xlsWriter.mergeCells("D1", "H1");
            this.xlsWriter.mergeCells("I1", "K1");

            this.xlsWriter.mergeCells("A2", "C2");
            this.xlsWriter.mergeCells("D2", "H2");
            this.xlsWriter.mergeCells("I2", "K2");

            this.xlsWriter.mergeCells("A3", "K3");

            this.xlsWriter.boldTextCell("A1", "K3");

            this.xlsWriter.centerHorizontalRange("A1", "K1");
            this.xlsWriter.centerHorizontalRange("A2", "K2");

            this.xlsWriter.writeTextInCell("A1", "Empresa Ejemplo","");
            // The warehouses are inserted through string.Format, so the text shown is whatever
            // ToString returns for ALMACENES.
            this.xlsWriter.writeTextInCell("A2", string.Format("De Almacén {0} A Almacén {1}", almacenOrigen, almacenDestino), "");

            this.xlsWriter.writeTextInCell("I1", string.Format("{0}", DateTime.Now.ToShortDateString()), "");
            this.xlsWriter.writeTextInCell("I2", string.Format("{0}", sucursal), "");

            this.xlsWriter.writeTextInCell("D2", "Reporte de traspasos por fecha y almacén", "");

            this.xlsWriter.writeTextInCell("A5", "Folio", "");
            this.xlsWriter.writeNumberAsTextInCell("B5", "Tipo");
            this.xlsWriter.writeTextInCell("C5", "Fecha Emisión", "");
            this.xlsWriter.writeTextInCell("D5", "Fecha Procesado", "");
            this.xlsWriter.writeTextInCell("E5", "Movimiento", "");
            this.xlsWriter.writeTextInCell("F5", "Descripción", "");
            this.xlsWriter.writeTextInCell("G5", "A. Origen", "");
            this.xlsWriter.writeTextInCell("H5", "A. Destino", "");
            this.xlsWriter.writeTextInCell("I5", "Total", "");
            this.xlsWriter.writeTextInCell("J5", "Total CJ", "");
            this.xlsWriter.writeTextInCell("K5", "Estatus", "");


            // Data starts one row below the column headers written in row 5.
            this.row = 6;
        }

        /// <summary>
        /// Fills an object array with one row per transfer and sends it in a single writeInRange
        /// call. Every value is preformatted as a string, so the sheet receives text cells. An
        /// empty list writes nothing below the headers.
        /// </summary>
        private void body(List<AltaTraspasoSae> traspasos, DateTime fecha)
        {
            if(traspasos.Count > 0)
            {
                object[,] data = new object[traspasos.Count,12];

                int i = 0;
                foreach (var item in traspasos)
                {
                    data[i, 0] = string.Format("{0}", item.FolioDocumento);
                    data[i, 1] = string.Format("{0}", item.Tipo);
                    data[i, 2] = string.Format("{0}", item.Fecha.ToShortDateString());
                    // The processed date keeps the full ToString form with the time, unlike the
                    // short date in column C.
                    data[i, 3] = string.Format("{0}", item.FechaProcesado.ToString());
                    data[i, 4] = string.Format("{0}", item.Numero.ToString());
                    data[i, 5] = string.Format("{0}", item.Descripcion);
                    data[i, 6] = string.Format("{0}", item.NumeroAlmacen);
                    data[i, 7] = string.Format("{0}", item.NumeroAlmacenDestino);
                    data[i, 8] = string.Format("{0}", item.Importe);
                    data[i, 9] = string.Format("{0}", item.TotalDeCajas);
                    data[i, 10] = string.Format("{0}", item.Estatus);
                    
                    i++;
                }

                // The range runs from this.row to this.row + Count - 1 in columns 1 to 11 (A to
                // K); with 3 transfers and row 6, that is rows 6 to 8.
                this.xlsWriter.writeInRange(this.row, 1, this.row+traspasos.Count-1, 11, data);
            }
        }
    }
}
