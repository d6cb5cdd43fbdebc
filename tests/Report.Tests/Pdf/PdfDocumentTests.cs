/*
 * Builds each PDF document type from hand-filled entities, writes it to a fresh path from
 * TestFiles.NewPath, reads the text back with TestFiles.PdfText and looks for expected strings.
 * Each test first asserts that build returns true, so a failed write shows up before any text
 * check. Documents with a party and a total go through AssertDocument, and each one gets two lines
 * keyed 750100 and 750200 so that AssertDocument can look for both. The Bup and Reparticion
 * documents check their own strings because they lack a party or a total, and the filtered
 * purchase order does too because it must leave a line out.
 */
using System;
using Model.Concrete;
using Model.Entities;
using Report.Bup;
using Report.Compras;
using Report.Facturas;
using Report.Reparticion;
using Report.Traspasos;
using Xunit;

namespace Report.Tests.Pdf
{
    /// <summary>
    /// The PDF documents (jobs 1-9, 14, 17): header with company, folio and customer or supplier,
    /// one row per line item, and the totals with the amount in words.
    /// </summary>
    public class PdfDocumentTests
    {
        /// <summary>
        /// Reads the document back and checks what every document prints: its heading with the
        /// folio, the customer or supplier, both lines' product keys, the total and its amount in
        /// words. Returns the text for the document's own checks.
        /// </summary>
        private static string AssertDocument(string path, string heading, string party, decimal total)
        {
            // The checks are substring searches over the whole text, so they prove that a value is
            // printed but not where it is printed.
            string text = TestFiles.PdfText(path);
            Assert.Contains(heading, text);
            Assert.Contains(party, text);
            Assert.Contains("750100", text);
            Assert.Contains("750200", text);
            // The total is formatted with N2 in the test's current culture, so the report must
            // print it the same way, with the group separator and two decimals.
            Assert.Contains(total.ToString("N2"), text);
            // parse takes a double, hence the cast. Reusing the converter ties this check to
            // whatever wording ConvertNumberToLetterTests pins down, rather than to a fixed
            // string.
            Assert.Contains(new ConvertNumberToLetter().parse((double)total), text);
            return text;
        }

        /// <summary>
        /// Shared by the customer documents; its NOMBRE is the party text that each of them
        /// asserts.
        /// </summary>
        private static ClienteSae Customer()
        {
            return new ClienteSae { NOMBRE = "Tienda La Esquina", CLAVE = "CLI-15", CALLE = "Reforma 8", LOCALIDAD = "Cholula", TELEFONO = "222 555 0101", RFC = "TES010101AB1" };
        }

        [Fact]
        public void Bup_ListsTheBulletinsProducts()
        {
            // The bulletin has no party or total, so the folio, the first line's Preciaso and its
            // Observaciones are checked instead of going through AssertDocument.
            BoletinUnico bup = new BoletinUnico { Folio = "BUP-31", FechaElaboracion = new DateTime(2026, 11, 30) };
            bup.Productos.Add(new BoletinUnico_Producto { Sucursales = "CM", CVE_ART = "750100", DESCR = "Arroz", PrecioNormal = 25m, Preciaso = 19.9m, AnunciarComo = "2x", Observaciones = "Limite 5" });
            bup.Productos.Add(new BoletinUnico_Producto { Sucursales = "CB", CVE_ART = "750200", DESCR = "Frijol", PrecioNormal = 30m, Preciaso = 24.5m, AnunciarComo = "Oferta", Observaciones = "-" });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteBup().build(bup, Samples.Config(), path));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Abarrotes del Centro", text);
            Assert.Contains("750100", text);
            Assert.Contains("750200", text);
            Assert.Contains("BUP-31", text);
            Assert.Contains(19.9m.ToString("N2"), text);
            Assert.Contains("Limite 5", text);
        }

        [Fact]
        public void Compra_PrintsSupplierLinesAndTotal()
        {
            // Importe 1160 is Subtotal 1000 plus TotalIva 160, and the two line totals, 600 + 400,
            // make up the subtotal. Importe is the figure that AssertDocument looks for.
            AltaCompraSae compra = new AltaCompraSae
            {
                Folio = "C-880", NumeroOrden = "OC-12", Proveedor = Samples.Supplier(), ReferenciaProveedor = "FAC-77",
                FechaDoc = new DateTime(2026, 3, 1), FechaRec = new DateTime(2026, 3, 2), FechaPag = new DateTime(2026, 3, 31),
                Subtotal = 1000m, TotalIva = 160m, Importe = 1160m, Observacion = Samples.Note("Pago a 30 dias")
            };
            // The first line has a blank note and the second none at all, so the build runs with
            // both kinds of line.
            compra.Partidas.Add(new AltaCompraSae_Partida { Producto = "750100", Descripcion = "Arroz", Cantidad = 24, Cajas = 2, UnidadEmpaque = 12, CostoPorUnidad = 25m, CostoPorCaja = 300m, TotalPartida = 600m, Observacion = Samples.Note("") });
            compra.Partidas.Add(new AltaCompraSae_Partida { Producto = "750200", Descripcion = "Frijol", Cantidad = 12, Cajas = 1, UnidadEmpaque = 12, CostoPorUnidad = 33.33m, CostoPorCaja = 400m, TotalPartida = 400m });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteCompra().build(compra, Samples.Config(), path));

            string text = AssertDocument(path, "Compra: C-880", "Granos del Bajio", 1160m);
            Assert.Contains("Orden:", text);
            Assert.Contains("OC-12", text);
            // The 30 matches the day count from FechaDoc to FechaPag; no other field here holds
            // that number.
            Assert.Contains("Dias de credito: 30", text);
        }

        [Fact]
        public void CompraDevolucion_PrintsSupplierLinesAndTotal()
        {
            // Importe 290 is Subtotal 250 plus TotalIva 40, and the two line totals of 125 make up
            // the subtotal.
            AltaCompraDevolucionSae devolucion = new AltaCompraDevolucionSae
            {
                FolioDevolucion = "DV-41", Proveedor = Samples.Supplier(), ReferenciaProveedor = "NC-3",
                FechaDoc = new DateTime(2026, 4, 1), FechaRec = new DateTime(2026, 4, 2),
                Subtotal = 250m, TotalIva = 40m, Importe = 290m
            };
            devolucion.Partidas.Add(new AltaCompraDevolucionSae_Partida { Producto = "750100", Descripcion = "Arroz", Cantidad = 5, TotalPartida = 125m, Observacion = Samples.Note("") });
            devolucion.Partidas.Add(new AltaCompraDevolucionSae_Partida { Producto = "750200", Descripcion = "Frijol", Cantidad = 5, TotalPartida = 125m });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteCompraDevolucion().build(devolucion, Samples.Config(), path));

            AssertDocument(path, "Devolucion DV-41", "Granos del Bajio", 290m);
        }

        /// <summary>
        /// Shared by the two purchase-order tests. Only the first line has a nonzero PXR, and the
        /// filtered test relies on that.
        /// </summary>
        private static AltaOrdenCompraSae OrdenSae()
        {
            AltaOrdenCompraSae orden = new AltaOrdenCompraSae
            {
                Folio = "OC-55", Proveedor = Samples.Supplier(), ReferenciaProveedor = "COT-9",
                FechaDoc = new DateTime(2026, 5, 1), FechaRec = new DateTime(2026, 5, 8),
                Subtotal = 500m, TotalIva = 80m, Importe = 580m
            };
            orden.Partidas.Add(new AltaOrdenCompraSae_Partida { Producto = "750100", Descripcion = "Arroz", Cantidad = 10, PXR = 4, TotalPartida = 250m, Observacion = Samples.Note("") });
            orden.Partidas.Add(new AltaOrdenCompraSae_Partida { Producto = "750200", Descripcion = "Frijol", Cantidad = 10, PXR = 0, TotalPartida = 250m });
            return orden;
        }

        [Fact]
        public void OrdenCompraSae_PrintsSupplierLinesAndTotal()
        {
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteOrdenCompra().build(OrdenSae(), Samples.Config(), path));

            AssertDocument(path, "Orden OC-55", "Granos del Bajio", 580m);
        }

        [Fact]
        public void OrdenCompraSae_WithoutImprimirTodas_LeavesOutTheLinesWithNothingToReceive()
        {
            string path = TestFiles.NewPath(".pdf");

            // With imprimirTodas false, the line whose PXR is 0 is dropped, so 750200 must be
            // absent. That is why this test does not use AssertDocument, which wants both keys.
            Assert.True(new PdfReporteOrdenCompra().build(OrdenSae(), Samples.Config(), path, imprimirTodas: false));

            string text = TestFiles.PdfText(path);
            Assert.Contains("750100", text);
            Assert.DoesNotContain("750200", text);
        }

        [Fact]
        public void Cotizacion_PrintsCustomerLinesAndTotal()
        {
            // Only the folio is asserted as the heading, with no prefix word. Importe 116 is 100
            // plus 16 of IVA, from two lines of 2 × 25.
            AltaCotizacionSae cotizacion = new AltaCotizacionSae
            {
                Folio = "COT-210", SuPedido = "PED-4", ClienteSae = Customer(), Fecha = new DateTime(2026, 6, 1), Entrega = new DateTime(2026, 6, 3),
                Subtotal = 100m, TotalIva = 16m, Importe = 116m
            };
            cotizacion.Partidas.Add(new AltaCotizacionSae_Partida { Producto = "750100", Descripcion = "Arroz", Unidad = "PZA", Cantidad = 2, PrecioUnitario = 25m, TotalPartida = 50m, Observacion = Samples.Note("") });
            cotizacion.Partidas.Add(new AltaCotizacionSae_Partida { Producto = "750200", Descripcion = "Frijol", Unidad = "PZA", Cantidad = 2, PrecioUnitario = 25m, TotalPartida = 50m });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteCotizacion().build(cotizacion, Samples.Config(), path));

            AssertDocument(path, "COT-210", "Tienda La Esquina", 116m);
        }

        [Fact]
        public void Devolucion_PrintsCustomerLinesAndTotal()
        {
            // ImporteCosto 150 is the cost totals 72 (4 × 18) plus 78 (4 × 19.5). Only the sale
            // Importe 232, which is 200 plus 32 of IVA, is checked in the text.
            AltaFacturaDevolucionSae devolucion = new AltaFacturaDevolucionSae
            {
                Folio = "DEV-12", ClienteSae = Customer(), Fecha = new DateTime(2026, 6, 1), Entrega = new DateTime(2026, 6, 1),
                Subtotal = 200m, TotalIva = 32m, Importe = 232m, ImporteCosto = 150m
            };
            devolucion.Partidas.Add(new AltaFacturaDevolucionSae_Partida { Producto = "750100", Unidad = "PZA", Cantidad = 4, PrecioUnitario = 25m, TotalPartida = 100m, Costo = 18m, TotalPartidaCosto = 72m, Observacion = Samples.Note("") });
            devolucion.Partidas.Add(new AltaFacturaDevolucionSae_Partida { Producto = "750200", Unidad = "PZA", Cantidad = 4, PrecioUnitario = 25m, TotalPartida = 100m, Costo = 19.5m, TotalPartidaCosto = 78m });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteDevolucion().build(devolucion, Samples.Config(), path));

            AssertDocument(path, "DEV-12", "Tienda La Esquina", 232m);
        }

        [Fact]
        public void Factura_PrintsCustomerLinesAndTotal()
        {
            // Lines of 10 × 25 and 4 × 25 give the subtotal of 350, and with 56 of IVA the total
            // is 406.
            AltaFacturaSae factura = new AltaFacturaSae
            {
                Folio = "A-1024", SuPedido = "P-77", ClienteSae = Customer(), Fecha = new DateTime(2026, 12, 1), Entrega = new DateTime(2026, 12, 3),
                Subtotal = 350m, TotalIva = 56m, Importe = 406m, Observacion = Samples.Note("Entregar temprano")
            };
            factura.Partidas.Add(new AltaFacturaSae_Partida { Producto = "750100", Descripcion = "Arroz", Unidad = "PZA", Cantidad = 10, PrecioUnitario = 25m, TotalPartida = 250m, Observacion = Samples.Note("") });
            factura.Partidas.Add(new AltaFacturaSae_Partida { Producto = "750200", Descripcion = "Frijol", Unidad = "PZA", Cantidad = 4, PrecioUnitario = 25m, TotalPartida = 100m });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteFactura().build(factura, Samples.Config(), path));

            string text = AssertDocument(path, "Factura A-1024", "Tienda La Esquina", 406m);
            // The document-level note, unlike the blank line note, must reach the printed text.
            Assert.Contains("Entregar temprano", text);
        }

        [Fact]
        public void Remision_PrintsCustomerLinesAndTotal()
        {
            // The sale lines, 25 + 50, give 75, and with 12 of IVA the total is 87. The cost side,
            // 20 + 40 = 60, is ImporteCosto and is not checked.
            AltaFacturaRemisionSae remision = new AltaFacturaRemisionSae
            {
                Folio = "R-66", ClienteSae = Customer(), Fecha = new DateTime(2026, 7, 1), Entrega = new DateTime(2026, 7, 2),
                Subtotal = 75m, TotalIva = 12m, Importe = 87m, ImporteCosto = 60m
            };
            remision.Partidas.Add(new AltaFacturaRemisionSae_Partida { Producto = "750100", Unidad = "PZA", Cantidad = 1, PrecioUnitario = 25m, TotalPartida = 25m, Costo = 20m, TotalPartidaCosto = 20m, Observacion = Samples.Note("") });
            remision.Partidas.Add(new AltaFacturaRemisionSae_Partida { Producto = "750200", Unidad = "PZA", Cantidad = 2, PrecioUnitario = 25m, TotalPartida = 50m, Costo = 20m, TotalPartidaCosto = 40m });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteRemision().build(remision, Samples.Config(), path));

            AssertDocument(path, "R-66", "Tienda La Esquina", 87m);
        }

        [Fact]
        public void OrdenCompra_PrintsSupplierProductsAndCalculatedTotal()
        {
            string path = TestFiles.NewPath(".pdf");

            // The 1050 looked for is the sample order's calculated total; OrdenCompraTests shows
            // that CalculoTotal is the subtotal less the discount plus IVA and IEPS.
            Assert.True(new PdfOrdenCompra().build(Samples.Orden(), Samples.Config(), path));

            string text = AssertDocument(path, "Orden de compra 3051", "Granos del Bajio", 1050m);
            Assert.Contains("Hidalgo 5", text);
        }

        [Fact]
        public void Reparticion_PrintsEachBranchsShare()
        {
            // The split among branches has no party or total, so its own strings are checked
            // instead of going through AssertDocument.
            AltaReparticionMercancia reparticion = new AltaReparticionMercancia { Folio = "REP-8", FechaElaboracion = new DateTime(2026, 9, 1), Observaciones = "Urgente" };
            // Each box count is the branch quantity over UnidadEmpaque: 24 / 12 = 2, 12 / 12 = 1
            // and 36 / 12 = 3. The second line uses 6 / 6 = 1 and leaves one branch at zero.
            reparticion.Partidas.Add(new AltaReparticionMercancia_Producto { Producto = "750100", Descripcion = "Arroz", LineaProducto = "ABA", Proveedor1 = "PRV-7", UnidadEmpaque = 12, CantidadCM = 24, CantidadCMCJ = 2, CantidadCB = 12, CantidadCBCJ = 1, CantidadFM = 36, CantidadFMCJ = 3 });
            reparticion.Partidas.Add(new AltaReparticionMercancia_Producto { Producto = "750200", Descripcion = "Frijol", LineaProducto = "ABA", Proveedor1 = "PRV-7", UnidadEmpaque = 6, CantidadCM = 6, CantidadCMCJ = 1, CantidadCB = 0, CantidadCBCJ = 0, CantidadFM = 6, CantidadFMCJ = 1 });
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteReparticion().build(reparticion, Samples.Config(), path));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Repartición REP-8", text);
            Assert.Contains("750100", text);
            Assert.Contains("750200", text);
            // 36 is the first line's largest branch quantity, printed with N2 like the other
            // figures.
            Assert.Contains(36m.ToString("N2"), text);
            Assert.Contains("Urgente", text);
        }

        [Fact]
        public void Traspaso_PrintsWarehousesLinesAndTotal()
        {
            AltaTraspasoSae traspaso = new AltaTraspasoSae
            {
                FolioDocumento = "TR-19", TipoDocumento = "Salida", Fecha = new DateTime(2026, 10, 1), Importe = 420m, Observaciones = "Via camion 2"
            };
            // TotalPartida is Cantidad × CostoPorUnidad (24 × 10 = 240, 18 × 10 = 180), and
            // TotalPrecio is Cantidad × Precio (288, 216). Importe 420 is the cost side, 240 +
            // 180, and it is the total asserted. CostoPorUnidad is a float, unlike the decimal
            // money fields.
            traspaso.Partidas.Add(new AltaTraspasoSae_Partida { Producto = "750100", Descripcion = "Arroz", Departamento = "ABA", Cantidad = 24, UnidadEmpaque = 12, CostoPorUnidad = 10f, Precio = 12m, TotalPartida = 240m, TotalPrecio = 288m });
            traspaso.Partidas.Add(new AltaTraspasoSae_Partida { Producto = "750200", Descripcion = "Frijol", Departamento = "ABA", Cantidad = 18, UnidadEmpaque = 6, CostoPorUnidad = 10f, Precio = 12m, TotalPartida = 180m, TotalPrecio = 216m });
            ALMACENES origen = new ALMACENES { CVE_ALM = 1, DESCR = "Bodega Central" };
            ALMACENES destino = new ALMACENES { CVE_ALM = 4, DESCR = "Sucursal Norte" };
            string path = TestFiles.NewPath(".pdf");

            // This build takes the origin and destination warehouses ahead of the configuration,
            // and the header prints their DESCR values.
            Assert.True(new PdfReporteTraspaso().build(traspaso, origen, destino, Samples.Config(), path));

            // The origin warehouse line is passed as the party text.
            string text = AssertDocument(path, "Traspaso TR-19", "A. Origen: Bodega Central", 420m);
            Assert.Contains("A. Destino: Sucursal Norte", text);
        }
    }
}
