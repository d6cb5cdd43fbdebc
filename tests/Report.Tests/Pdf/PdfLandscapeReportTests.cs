/*
 * Builds each landscape report from a small in-memory list, writes it to a fresh path and reads
 * the text back, whole or per page. Each test then checks the heading, the SUC line with the
 * branch, the rows and the page footer. The extracted text runs adjacent cells together, so a row
 * is matched as one unbroken run of its values, with the numbers formatted N2 in the current
 * culture. Two tests force a second page: one checks that the footer counts the final number of
 * pages, and the other that the transfer summary moves its totals to a new page. The last two
 * tests show which builders catch a write failure and return false, and which let it propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model.Entities;
using Report.Facturas;
using Report.Traspasos;
using Xunit;

namespace Report.Tests.Pdf
{
    /// <summary>
    /// The landscape reports (jobs 10-13, 15, 16, 18): header with the branch and "Pagina X de Y",
    /// one row per record with its figures.
    /// </summary>
    public class PdfLandscapeReportTests
    {
        /// <summary>
        /// A fixed period shared by the reports that print a date range or a date column.
        /// ToShortDateString follows the current culture, and the report must print the dates the
        /// same way.
        /// </summary>
        private static readonly DateTime From = new DateTime(2026, 11, 1);
        private static readonly DateTime To = new DateTime(2026, 11, 30);

        [Fact]
        public void ComprasPorDepartamento_PrintsEachDepartmentsFigures()
        {
            List<ComprasPorDepartamento> compras = new List<ComprasPorDepartamento>
            {
                new ComprasPorDepartamento { Departamento = "ABA", Descripcion = "Abarrotes", Importe = 1500m, Descuento = 50m, Devolucion = 20m, Total = 1430m },
                new ComprasPorDepartamento { Departamento = "LAC", Descripcion = "Lacteos", Importe = 800m, Descuento = 0m, Devolucion = 0m, Total = 800m }
            };
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteComprasPorDepartamento().build(path, compras, "Sucursal Centro", "Por departamento", From, To));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Reporte de Compras por Departamento", text);
            Assert.Contains("SUC: Sucursal Centro", text);
            Assert.Contains($"Del {From.ToShortDateString()} Al {To.ToShortDateString()}", text);
            // Total 1430 is Importe 1500 less Descuento 50 and Devolucion 20, with the columns
            // read left to right.
            Assert.Contains("ABAAbarrotes" + 1500m.ToString("N2") + 50m.ToString("N2") + 20m.ToString("N2") + 1430m.ToString("N2"), text);
            Assert.Contains("LACLacteos", text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        [Fact]
        public void ExistenciaYCosto_PrintsEachProductsFigures()
        {
            List<ExistenciasYCostos> existencias = new List<ExistenciasYCostos>
            {
                new ExistenciasYCostos { Clave = "750100", Descripcion = "Arroz", Departamento = "ABA", Exist = 40, CostoTotal = 800, VentaConImp = 1160, MargenCostos = 0.31 },
                new ExistenciasYCostos { Clave = "750200", Descripcion = "Frijol", Departamento = "ABA", Exist = 12, CostoTotal = 300, VentaConImp = 420 }
            };
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteExistenciaYCosto().build(path, existencias, "Sucursal Centro", "General"));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Reporte de Existencias y Costos General", text);
            Assert.Contains("SUC: Sucursal Centro", text);
            // MargenCostos is set only on the first row and is never looked for, so the check
            // stops before that column.
            Assert.Contains("750100ArrozABA" + 40.0.ToString("N2") + 800.0.ToString("N2") + 1160.0.ToString("N2"), text);
            Assert.Contains("750200FrijolABA", text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        /// <summary>
        /// Every record has the same figures, so one expected run fits all the rows: Util_op is 100
        /// − 60 = 40, Mg_op is 40 / 100 = 0.4 and Rotacion is 10 / 5 = 2. Cto_ci stays 0.
        /// </summary>
        private static List<Minve> Minves(int count)
        {
            return Enumerable.Range(1, count)
                .Select(i => new Minve { Clave = "C" + i.ToString("000"), Descripcion = "Producto " + i, Cant = 10, Cto_vta = 60, Vta_neta = 100, Existencia = 5, Cto_md = 1, Cto_falt = 2 })
                .ToList();
        }

        [Fact]
        public void Minve_PrintsEachCodesSalesAndProfit()
        {
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteMinve().build(path, Minves(2), "Sucursal Centro", From, To));

            string text = TestFiles.PdfText(path);
            Assert.Contains("SUC: Sucursal Centro", text);
            // Cant, Cto_vta, Vta_neta, Util_op, Mg_op, Existencia, Rotacion, Cto_md, Cto_falt.
            string figures = string.Concat(new[] { 10.0, 60, 100, 40, 0.4, 5, 2, 1, 2 }.Select(n => n.ToString("N2")));
            Assert.Contains("C001Producto 1" + figures, text);
            Assert.Contains("C002Producto 2" + figures, text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        [Fact]
        public void Minve_LongEnoughForTwoPages_CountsTwoPages()
        {
            string path = TestFiles.NewPath(".pdf");

            // Sixty rows do not fit on one landscape page. The first page's footer must already
            // show the final count of 2, not 1.
            Assert.True(new PdfReporteMinve().build(path, Minves(60), "Sucursal Centro", From, To));

            // PdfPages returns the text of each page separately, in page order.
            string[] pages = TestFiles.PdfPages(path);
            Assert.Equal(2, pages.Length);
            Assert.Contains("Pagina 1 de 2", pages[0]);
            Assert.Contains("Pagina 2 de 2", pages[1]);
        }

        [Fact]
        public void Rvu_PrintsDepartmentsAreaTotalsAndStoreTotal()
        {
            List<RvuArea> areas = Samples.RvuAreas();
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new PdfReporteRvu().build(path, areas, From, To, "Sucursal Centro"));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Reporte de Ventas y Utilidades por Departamento", text);
            Assert.Contains("SUC: Sucursal Centro", text);
            // Each department row starts with its key and name, followed straight by its first
            // figure.
            Assert.Contains("D01Abarrotes" + 600.0.ToString("N2"), text);
            Assert.Contains("D02Lacteos", text);
            // The area row carries the --- key and the TOTAL AREA label that RvuArea.getTotalArea
            // sets, as MinveTests shows; the store row uses the same key with TOTAL TIENDA.
            Assert.Contains("---TOTAL AREA" + 900.0.ToString("N2"), text);
            Assert.Contains("---TOTAL TIENDA" + 1000.0.ToString("N2"), text);
            // Store total: Vta_neta 1600, Util_op 600, Mg_op 0.375 printed as 0.38.
            Assert.Contains(1600.0.ToString("N2") + 600.0.ToString("N2") + 0.375.ToString("N2"), text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        [Fact]
        public void AltaProductos_PrintsEachNewProduct()
        {
            List<ReporteAltaProducto> altas = new List<ReporteAltaProducto>
            {
                new ReporteAltaProducto { CLV_ALTA = "ALT-1", FEC_ALTA = From, clv_Art = "750100", descr = "Arroz", proveedor1 = "PRV-7", prec_lista = 20m, precio1 = 25m, nuevo_p1 = 27.5m },
                new ReporteAltaProducto { CLV_ALTA = "ALT-1", FEC_ALTA = From, clv_Art = "750200", descr = "Frijol", proveedor1 = "PRV-7", prec_lista = 22m, precio1 = 26m, nuevo_p1 = 28m }
            };
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new ReporteAltaProductosPdf().build(path, altas, "Sucursal Centro"));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Reporte de alta de productos", text);
            Assert.Contains("SUC: Sucursal Centro", text);
            Assert.Contains("ALT-1" + From.ToShortDateString() + "750100Arroz", text);
            Assert.Contains("750200Frijol", text);
            // These are prec_lista, precio1 and nuevo_p1 of the first row, printed side by side in
            // that order.
            Assert.Contains(20m.ToString("N2") + 25m.ToString("N2") + 27.5m.ToString("N2"), text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        [Fact]
        public void CambioPrecio_PrintsEachPriceChange()
        {
            List<ReporteCambioPrecio> cambios = Samples.Cambios();
            string path = TestFiles.NewPath(".pdf");

            Assert.True(new ReporteCambioPrecioPdf().build(path, cambios, "Sucursal Centro"));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Reporte de cambios de precio", text);
            Assert.Contains("SUC: Sucursal Centro", text);
            Assert.Contains("CP-9" + From.ToShortDateString() + "750100Arroz", text);
            Assert.Contains("750200Frijol", text);
            // The same three-price run as in the alta report, here taken from the sample price
            // changes.
            Assert.Contains(22m.ToString("N2") + 26m.ToString("N2") + 28m.ToString("N2"), text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        /// <summary>
        /// Each transfer carries TotalDeCajas 3, so the box total is 3 times the row count. Only
        /// the folio, status and amount vary.
        /// </summary>
        private static AltaTraspasoSae Traspaso(string folio, string estatus, decimal importe)
        {
            return new AltaTraspasoSae
            {
                FolioDocumento = folio, Tipo = "S", Descripcion = "Traspaso semanal", Estatus = estatus, Fecha = From, FechaProcesado = To,
                Numero = 7, NumeroAlmacen = 1, NumeroAlmacenDestino = 4, Importe = importe, TotalDeCajas = 3
            };
        }

        [Fact]
        public void ResumenTraspasos_SplitsTheAmountBetweenActiveAndCancelled()
        {
            List<AltaTraspasoSae> traspasos = new List<AltaTraspasoSae>
            {
                Traspaso("TR-19", "Emitido", 420m),
                Traspaso("TR-20", "Cancelado", 100m),
                Traspaso("TR-21", "Emitido", 80m)
            };
            ALMACENES origen = new ALMACENES { CVE_ALM = 1, DESCR = "Bodega Central" };
            ALMACENES destino = new ALMACENES { CVE_ALM = 4, DESCR = "Sucursal Norte" };
            string path = TestFiles.NewPath(".pdf");

            // The argument order differs from the other builders: the warehouses come first and
            // the path last.
            Assert.True(new PdfResumenTraspasosPorFecha().build(origen, destino, traspasos, "Sucursal Centro", path));

            string text = TestFiles.PdfText(path);
            Assert.Contains("Almacen Origen: (1-Bodega Central)", text);
            Assert.Contains("Almacen Destino: (4-Sucursal Norte)", text);
            // Folio, Tipo and Fecha print as adjacent cells.
            Assert.Contains("TR-19S" + From.ToShortDateString(), text);
            Assert.Contains("TR-20", text);
            // Importe 500 counts only the Emitido rows, 420 + 80, while the Cancelado 100 is
            // totalled apart; both use the currency format C2. The box total of 9 counts all three
            // rows, the cancelled one included.
            Assert.Contains("Importe :" + 500m.ToString("C2"), text);
            Assert.Contains("Importe Cancelados :" + 100m.ToString("C2"), text);
            Assert.Contains("Total en cajas :" + 9m.ToString("N2"), text);
            Assert.Contains("Pagina 1 de 1", text);
        }

        [Fact]
        public void ResumenTraspasos_PutsTheTotalsOnANewPageWhenTheTableReachesThem()
        {
            // 47 rows of 10 fill the first page to its end, so the totals, 47 × 10 = 470, land
            // alone on a second page.
            List<AltaTraspasoSae> traspasos = Enumerable.Range(1, 47).Select(i => Traspaso("TR-" + i, "Emitido", 10m)).ToList();
            string path = TestFiles.NewPath(".pdf");

            // Empty ALMACENES are enough here, since only the pages and totals are checked.
            Assert.True(new PdfResumenTraspasosPorFecha().build(new ALMACENES(), new ALMACENES(), traspasos, "Sucursal Centro", path));

            string[] pages = TestFiles.PdfPages(path);
            Assert.Equal(2, pages.Length);
            Assert.Contains("TR-47", pages[0]);
            Assert.DoesNotContain("TR-", pages[1]);
            Assert.Contains("Importe :" + 470m.ToString("C2"), pages[1]);
            Assert.Contains("Pagina 2 de 2", pages[1]);
        }

        [Fact]
        public void ReportsThatCatch_ReturnFalseWhenThePathCannotBeWritten()
        {
            // These two builders catch the write failure and report it as false.
            Assert.False(new PdfReporteRvu().build(TestFiles.UnwritablePath(".pdf"), new List<RvuArea>(), From, To, "Sucursal Centro"));
            Assert.False(new PdfResumenTraspasosPorFecha().build(new ALMACENES(), new ALMACENES(), new List<AltaTraspasoSae>(), "Sucursal Centro", TestFiles.UnwritablePath(".pdf")));
        }

        [Fact]
        public void DocumentsThatDoNotCatch_ThrowWhenThePathCannotBeWritten()
        {
            // PdfReporteFactura lets the exception out instead, even with an empty AltaFacturaSae.
            // Its type shows that the unwritable path lies in a directory that does not exist.
            Assert.Throws<DirectoryNotFoundException>(() => new PdfReporteFactura().build(new AltaFacturaSae(), Samples.Config(), TestFiles.UnwritablePath(".pdf")));
        }
    }
}
