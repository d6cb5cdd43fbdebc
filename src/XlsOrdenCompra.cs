/*
 * Builds a purchase-order spreadsheet in one pass: build calls header, then body, then asks the
 * shared XLSWriter to save to the given path. header lays out rows 1–10 at fixed A1-style
 * addresses and leaves the row cursor at 11. body then writes one line per product from that row
 * down and appends a totals block below. The row field is the only state passed between the two
 * steps, so header must run before body. Any exception along the way is caught by build, which
 * prints it and returns false.
 */
using System;
using System.Drawing;
using Model.Entities;

namespace Report
{
    public class XlsOrdenCompra
    {
        /// <summary>
        /// Single writer shared by header, body and the final save; every cell goes through it.
        /// </summary>
        XLSWriter xlsWriter;
        /// <summary>
        /// Next sheet row for body to write; starts at 1, and header moves it to 11.
        /// </summary>
        int row;

        public XlsOrdenCompra()
        {
            xlsWriter = new XLSWriter(false);
            row = 1;
        }

        /// <summary>
        /// Returns true only when header, body and the save all finish. A null orden, config or
        /// product list throws inside the try, is printed to the console and yields false, and in
        /// that case saveAndClose is never reached.
        /// </summary>
        public bool build(OrdenCompra ordenCompra, Configuracion config, string path)
        {
            bool resp = false;

            try
            {
                this.header(ordenCompra, config);
                this.body(ordenCompra);

                xlsWriter.saveAndClose(path);

                resp = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error al generar xls: {0}", ex);
            }


            return resp;
        }

        private void header(OrdenCompra orden, Configuracion config)
        {
            xlsWriter.mergeCells("A1", "N1");

            xlsWriter.mergeCells("A2", "I2");
            xlsWriter.mergeCells("J2", "N2");

            xlsWriter.mergeCells("A3", "I3");
            xlsWriter.mergeCells("J3", "N3");

            xlsWriter.boldTextCell("A1", "N3");

            xlsWriter.centerHorizontalRange("A1", "N1");

            // The ?. operators let a missing DatosEmpresa produce blank text, since string.Format
            // writes null arguments as empty strings.
            xlsWriter.writeTextInCell("A1", string.Format("{0}", config.DatosEmpresa?.Nombre));

            xlsWriter.writeTextInCell("A2", string.Format("{0} {1}", config.DatosEmpresa?.Calle, config.DatosEmpresa?.Colonia));
            xlsWriter.writeTextInCell("J2", string.Format("Orden de compra: {0}", orden.Folio));

            xlsWriter.writeTextInCell("A3", string.Format("{0} {1}", config.DatosEmpresa?.Localidad, config.DatosEmpresa?.Estado));
            xlsWriter.writeTextInCell("J3", "C O P I A");

            xlsWriter.colorBorderBottom("A3", "I3", Color.Black);
            xlsWriter.colorBorderBottom("J3", "N3", Color.Black);

            xlsWriter.mergeCells("A4", "I4");
            xlsWriter.mergeCells("J4", "N4");

            xlsWriter.mergeCells("A5", "I5");
            xlsWriter.mergeCells("J5", "N5");

            xlsWriter.mergeCells("A6", "I6");
            xlsWriter.mergeCells("J6", "N6");

            xlsWriter.mergeCells("A7", "I7");
            xlsWriter.mergeCells("J7", "N7");

            xlsWriter.mergeCells("A8", "I8");
            xlsWriter.mergeCells("J8", "N8");

            xlsWriter.writeTextInCell("A4", string.Format("Proveedor: {0}", orden.Proveedor?.Nombre));
            xlsWriter.writeTextInCell("J4", string.Format("{0}", orden.Proveedor?.Clave));

            xlsWriter.writeTextInCell("A5", string.Format("Direccion: {0}", orden.Proveedor?.Calle));
            // FechaElaboracion goes through the default formatting of its type, while
            // FechaRecepcion below is cut to a short date.
            xlsWriter.writeTextInCell("J5", string.Format("Fecha Elab: {0}", orden.FechaElaboracion));

            xlsWriter.writeTextInCell("A6", string.Format("Poblacion: {0}", orden.Proveedor?.Localidad));
            xlsWriter.writeTextInCell("J6", "");

            xlsWriter.writeTextInCell("A7", string.Format("Telefono: {0}", orden.Proveedor?.Telefono));
            xlsWriter.writeTextInCell("J7", string.Format("Fecha Rec.: {0}", orden.FechaRecepcion.ToShortDateString()));

            xlsWriter.writeTextInCell("A8", string.Format("R.F.C.    : {0}", orden.Proveedor?.Rfc));
            xlsWriter.writeTextInCell("J8", string.Format("REF. PROV : {0}", orden.RefProveedor));

            // Row 10 holds the titles for body's columns A–N, and row 9 stays blank. Descripcion
            // spans D–F, matching the merge body makes on every product row.
            xlsWriter.writeTextInCell("A10", "Piezas");
            xlsWriter.writeTextInCell("B10", "Cajas");
            xlsWriter.writeNumberAsTextInCell("C10", "Clave");

            xlsWriter.mergeCells("D10", "F10");
            xlsWriter.writeTextInCell("D10", "Descripcion");

            xlsWriter.writeTextInCell("G10", "EM");
            xlsWriter.writeTextInCell("H10", "%Desc");
            xlsWriter.writeTextInCell("I10", "Imp1");
            xlsWriter.writeTextInCell("J10", "Imp4");
            xlsWriter.writeTextInCell("K10", "Cto PZ");
            xlsWriter.writeTextInCell("L10", "Cto Cj");
            xlsWriter.writeTextInCell("M10", "Importe");
            xlsWriter.writeTextInCell("N10", "Depto");

            // First product row, read by body.
            row = 11;
        }

        private void body(OrdenCompra orden)
        {
            // Each product gets one row: row 11 for the first, 12 for the second, and so on.
            foreach (var producto in orden.Productos)
            {
                xlsWriter.mergeCells("D" + row, "F" + row);

                // Box cost uses the raw pack unit, so 12 units at 5.50 each gives 66.00, and a
                // pack unit of 0 gives 0.
                var costoCaja = producto.UnidadEmpaque * producto.CostoPorUnidad;

                // Divisor for the box count, floored at 1 so a pack unit below 1 (including 0) is
                // not used. With the floor, the box count is the piece count rounded up.
                float unidadEmpaque = 1;

                if (producto.UnidadEmpaque >= 1)
                {
                    unidadEmpaque = producto.UnidadEmpaque;
                }

                // Rounds up so a partial box counts as a whole one: 25 pieces with a pack unit of
                // 12 gives 25/12 ≈ 2.08, shown as 3.00.
                var cantCajas = Math.Ceiling((double)producto.Cantidad / unidadEmpaque);

                // Each numeric cell is written as text with the N2 format, giving two decimals and
                // the current culture's group separator, e.g. 1234.5 as 1,234.50 under en-US.
                xlsWriter.writeTextInCell("A" + row, producto.Cantidad.ToString("N2"));
                xlsWriter.writeTextInCell("B" + row, cantCajas.ToString("N2"));
                xlsWriter.writeTextInCell("C" + row, producto.Clave ?? "");
                xlsWriter.writeTextInCell("D" + row, producto.Descripcion ?? "");

                xlsWriter.writeTextInCell("G" + row, producto.UnidadEmpaque.ToString("N2"));
                xlsWriter.writeTextInCell("H" + row, producto.TotalDescuentoPorcentaje.ToString("N2"));
                xlsWriter.writeTextInCell("I" + row, producto.IEPS.ToString("N2"));
                xlsWriter.writeTextInCell("J" + row, producto.IVA.ToString("N2"));
                xlsWriter.writeTextInCell("K" + row, producto.CostoPorUnidad.ToString("N2"));
                xlsWriter.writeTextInCell("L" + row, costoCaja.ToString("N2"));
                xlsWriter.writeTextInCell("M" + row, producto.Subtotal.ToString("N2"));
                xlsWriter.writeTextInCell("N" + row, producto.ClaveCategoriaProveedor ?? "");

                row++;
            }

            // Leaves one blank row between the last product and the totals. With three products,
            // the lines fill rows 11–13, row 14 stays empty, Subtotal lands on 15 and TOTAL on 19.
            row++;

            xlsWriter.writeTextInCell("A" + row, "Subtotal");
            xlsWriter.writeTextInCell("B" + row, string.Format("{0}", orden.Subtotal.ToString("N2")));
            row++;

            xlsWriter.writeTextInCell("A" + row, "Descuento");
            xlsWriter.writeTextInCell("B" + row, string.Format("{0}", orden.TotalDescuento.ToString("N2")));
            row++;

            xlsWriter.writeTextInCell("A" + row, "I.V.A.");
            xlsWriter.writeTextInCell("B" + row, string.Format("{0}", orden.TotalIva.ToString("N2")));
            row++;

            xlsWriter.writeTextInCell("A" + row, "I.E.P.S.");
            xlsWriter.writeTextInCell("B" + row, string.Format("{0}", orden.TotalIeps.ToString("N2")));
            // Bottom border under the I.E.P.S. line sets the TOTAL row apart from the figures
            // above it.
            xlsWriter.colorBorderBottom("A" + row, "B" + row, Color.Black);
            row++;

            xlsWriter.writeTextInCell("A" + row, "TOTAL");
            xlsWriter.writeTextInCell("B" + row, string.Format("{0}", orden.CalculoTotal.ToString("N2")));
            row++;
        }
    }
}
