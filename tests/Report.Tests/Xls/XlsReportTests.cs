/*
 * Writes each Excel report to a fresh temporary .xlsx and asserts that its build call returns
 * true. It then reopens the file with ClosedXML and compares cell text with expected values,
 * mostly the title row 2, the heading row 5 and the records from row 6. Expected numbers are
 * formatted in the test with the same pattern the cell should show (plain, N, N2, short date), not
 * written as literals, so the comparisons follow the running culture. The alias avoids a clash
 * with the imported Report.InventarioRotativo namespace.
 */
using System;
using System.Collections.Generic;
using ClosedXML.Excel;
using Model.Entities;
using Report.InventarioRotativo;
using Report.RvuConsolidado;
using Report.Tests.Pdf;
using Report.Traspasos;
using Xunit;
using RegistroInventarioRotativo = Model.Entities.InventarioRotativo;

namespace Report.Tests.Xls
{
    /// <summary>
    /// The Excel jobs (27-37): each workbook is opened with ClosedXML and its title cells,
    /// headings (row 5 unless said) and records checked.
    /// </summary>
    public class XlsReportTests
    {
        /// <summary>
        /// These are the period bounds for the reports that take a date range. They are also reused
        /// as record dates, so expected titles and date cells come from the same values.
        /// </summary>
        private static readonly DateTime From = new DateTime(2026, 11, 1);
        private static readonly DateTime To = new DateTime(2026, 11, 30);

        /// <summary>
        /// ClosedXML numbers worksheets from 1, so this returns the first sheet, the one each
        /// report here is checked on.
        /// </summary>
        private static IXLWorksheet Sheet(XLWorkbook workbook)
        {
            return workbook.Worksheet(1);
        }

        /// <summary>
        /// GetString returns a cell's value as text, which is why numeric cells are compared with
        /// formatted strings rather than numbers.
        /// </summary>
        private static string Text(IXLWorksheet sheet, string cell)
        {
            return sheet.Cell(cell).GetString();
        }

        [Fact]
        public void InventarioRotativo_WritesEveryColumnUnderItsHeading()
        {
            List<RegistroInventarioRotativo> registros = new List<RegistroInventarioRotativo>
            {
                new RegistroInventarioRotativo { CVE_ART = "750100", DESCR = "Arroz", UNI_EMP = 12, LIN_PROD = "ABA", DD = "01", PROV1 = "PRV-7", PROV2 = "PRV-8", ULT_COSTO = 20.5, FISICO = 37 },
                new RegistroInventarioRotativo { CVE_ART = "750200", DESCR = "Frijol", UNI_EMP = 6, LIN_PROD = "ABA", DD = "01", PROV1 = "PRV-7", ULT_COSTO = 30, FISICO = 11 }
            };
            string path = TestFiles.NewPath(".xlsx");

            // The branch name passed last is expected back in G2, beside the title in C2.
            Assert.True(new XlsReporteInventarioRotativo().build(registros, path, "Sucursal Centro"));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Reporte de inventario rotativo", Text(sheet, "C2"));
                Assert.Equal("Sucursal Centro", Text(sheet, "G2"));
                Assert.Equal("CVE_ART", Text(sheet, "A5"));
                Assert.Equal("INVENTARIO FISICO", Text(sheet, "I5"));
                Assert.Equal("750100", Text(sheet, "A6"));
                // The expected value uses plain double ToString, so the decimal separator follows
                // the culture the test runs in.
                Assert.Equal(20.5.ToString(), Text(sheet, "H6"));
                Assert.Equal("37", Text(sheet, "I6"));
                Assert.Equal("Frijol", Text(sheet, "B7"));
                Assert.Equal("11", Text(sheet, "I7"));
            }
        }

        /// <summary>
        /// Each branch block is made from one number, and the merma value is a hundredth of the
        /// cost. So 300 gives 3, the figure expected in CJ6 for the FM branch.
        /// </summary>
        private static RegistroRVUSucursal Sucursal(double ctoVta)
        {
            return new RegistroRVUSucursal { SUC_Cto_Vta = ctoVta, SUC_MermasRegRotativo_VS_MermaInventarioGral = ctoVta / 100 };
        }

        [Fact]
        public void RegistroRVUConsolidado_WritesTheThreeBranchBlocks()
        {
            List<RegistroRVUConsolidado> registros = new List<RegistroRVUConsolidado>
            {
                new RegistroRVUConsolidado { Codigo = "750100", Descripcion = "Arroz", Proveedor = "PRV-7", CostoUltimo = 20.5, SucCM = Sucursal(100), SucCB = Sucursal(200), SucFM = Sucursal(300) },
                new RegistroRVUConsolidado { Codigo = "750200", Descripcion = "Frijol", Proveedor = "PRV-8", CostoUltimo = 30, SucCM = Sucursal(10), SucCB = Sucursal(20), SucFM = Sucursal(30) }
            };
            string path = TestFiles.NewPath(".xlsx");

            Assert.True(new XlsReporteRegistroRVUConsolidado().build("Sucursal Centro", registros, From, To, path));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                // The period title joins both dates in short form, and the branch name is expected
                // far to the right in W2.
                Assert.Equal($"Del {From.ToShortDateString()} Al {To.ToShortDateString()}", Text(sheet, "A2"));
                Assert.Equal("Sucursal Centro", Text(sheet, "W2"));
                // The three branch blocks start 26 columns apart: K is column 11, AK is 37 and BK
                // is 63. CJ is column 88, the 26th column of the FM block, which is where its last
                // heading is expected.
                Assert.Equal("Cto_Vta (SUC. CM),", Text(sheet, "K5"));
                Assert.Equal("Cto_Vta (SUC. CB),", Text(sheet, "AK5"));
                Assert.Equal("Cto_Vta (SUC. FM),", Text(sheet, "BK5"));
                Assert.Equal("MermasRegRotativo VS MermaInventarioGral (SUC. FM)", Text(sheet, "CJ5"));
                Assert.Equal("750100", Text(sheet, "C6"));
                // Each block's Cto_Vta cell holds that branch's own figure, so the first record's
                // 100, 200 and 300 land under CM, CB and FM.
                Assert.Equal("100", Text(sheet, "K6"));
                Assert.Equal("200", Text(sheet, "AK6"));
                Assert.Equal("300", Text(sheet, "BK6"));
                Assert.Equal("3", Text(sheet, "CJ6"));
                // The second record's FM value is one row lower, which shows one row per record.
                Assert.Equal("30", Text(sheet, "BK7"));
                // CK is the first column after the FM block, so nothing is expected there.
                Assert.Equal("", Text(sheet, "CK6"));
            }
        }

        [Fact]
        public void ResumenTraspasos_TitlesTheWarehousesAndListsEachTransfer()
        {
            // Both transfers run between the same pair of warehouses, and the second is cancelled.
            // Rows 6 and 7 can therefore be told apart by the Estatus column K.
            List<AltaTraspasoSae> traspasos = new List<AltaTraspasoSae>
            {
                new AltaTraspasoSae { FolioDocumento = "TR-19", Tipo = "S", Fecha = From, Numero = 7, Descripcion = "Semanal", NumeroAlmacen = 1, NumeroAlmacenDestino = 4, Importe = 420m, TotalDeCajas = 3, Estatus = "Emitido" },
                new AltaTraspasoSae { FolioDocumento = "TR-20", Tipo = "S", Fecha = To, Numero = 8, Descripcion = "Extra", NumeroAlmacen = 1, NumeroAlmacenDestino = 4, Importe = 100m, TotalDeCajas = 1, Estatus = "Cancelado" }
            };
            ALMACENES origen = new ALMACENES { CVE_ALM = 1, DESCR = "Bodega Central" };
            ALMACENES destino = new ALMACENES { CVE_ALM = 4, DESCR = "Sucursal Norte" };
            string path = TestFiles.NewPath(".xlsx");

            // The warehouses are passed apart from the transfers. The title in A2 is expected to
            // join each warehouse's CVE_ALM and DESCR.
            Assert.True(new XlsResumenTraspasosPorFecha().build(origen, destino, traspasos, "Sucursal Centro", path));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("De Almacén 1-Bodega Central A Almacén 4-Sucursal Norte", Text(sheet, "A2"));
                Assert.Equal("Reporte de traspasos por fecha y almacén", Text(sheet, "D2"));
                Assert.Equal("Estatus", Text(sheet, "K5"));
                Assert.Equal("TR-19", Text(sheet, "A6"));
                Assert.Equal(From.ToShortDateString(), Text(sheet, "C6"));
                // Importe is expected with plain decimal ToString, not the N2 pattern used by
                // several other reports.
                Assert.Equal(420m.ToString(), Text(sheet, "I6"));
                Assert.Equal("Cancelado", Text(sheet, "K7"));
            }
        }

        [Fact]
        public void OrdenCompra_PrintsSupplierProductsAndTotal()
        {
            string path = TestFiles.NewPath(".xlsx");

            // The company name from Config is expected in A1 and the supplier's name, street and
            // town in A4 to A6, each behind its label.
            Assert.True(new XlsOrdenCompra().build(Samples.Orden(), Samples.Config(), path));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Abarrotes del Centro", Text(sheet, "A1"));
                Assert.Equal("Orden de compra: 3051", Text(sheet, "J2"));
                Assert.Equal("Proveedor: Granos del Bajio", Text(sheet, "A4"));
                Assert.Equal("Direccion: Hidalgo 5", Text(sheet, "A5"));
                Assert.Equal("Poblacion: Celaya", Text(sheet, "A6"));
                Assert.Equal("Clave", Text(sheet, "C10"));
                Assert.Equal("750100", Text(sheet, "C11"));
                // The expected 2.00 matches 24 units over a pack of 12, and the 300.00 in L11
                // matches 25 per unit times 12.
                Assert.Equal(2.0.ToString("N2"), Text(sheet, "B11"));
                Assert.Equal(300f.ToString("N2"), Text(sheet, "L11"));
                Assert.Equal("750200", Text(sheet, "C12"));
                // The total is expected in row 18. Its 1050 equals Subtotal 1000 minus discount
                // 100 plus IVA 144 plus IEPS 6.
                Assert.Equal("TOTAL", Text(sheet, "A18"));
                Assert.Equal(1050m.ToString("N2"), Text(sheet, "B18"));
                // B17, directly above the total's value, is expected to carry a thin bottom
                // border.
                Assert.Equal(XLBorderStyleValues.Thin, sheet.Cell("B17").Style.Border.BottomBorder);
            }
        }

        [Fact]
        public void AltaProductos_WritesEachNewProduct()
        {
            // The first article code has leading zeros, and C6 is expected to return them
            // unchanged.
            List<ReporteAltaProducto> altas = new List<ReporteAltaProducto>
            {
                new ReporteAltaProducto { CLV_ALTA = "ALT-1", FEC_ALTA = From, clv_Art = "00750100", descr = "Arroz", proveedor1 = "PRV-7", prec_lista = 20m, precio1 = 25m, nuevo_p1 = 27.5m },
                new ReporteAltaProducto { CLV_ALTA = "ALT-2", FEC_ALTA = To, clv_Art = "750200", descr = "Frijol", proveedor1 = "PRV-7", prec_lista = 22m, precio1 = 26m, nuevo_p1 = 28m }
            };
            string path = TestFiles.NewPath(".xlsx");

            Assert.True(new XlsReporteAltaProductos().build(altas, path, "Sucursal Centro"));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Reporte de alta de productos", Text(sheet, "D2"));
                Assert.Equal("Sucursal Centro", Text(sheet, "M2"));
                Assert.Equal("PRECIO NUEVO", Text(sheet, "O5"));
                Assert.Equal("ALT-1", Text(sheet, "A6"));
                Assert.Equal("00750100", Text(sheet, "C6"));
                // The new price in column O is compared in N2 form, and the second record's date
                // in B7 in short form.
                Assert.Equal(27.5m.ToString("N2"), Text(sheet, "O6"));
                Assert.Equal(To.ToShortDateString(), Text(sheet, "B7"));
            }
        }

        [Fact]
        public void CambioPrecio_WritesEachPriceChange()
        {
            string path = TestFiles.NewPath(".xlsx");

            // The shared price changes have the same key and date, so their rows are checked by
            // description and prices.
            Assert.True(new XlsReporteCambioPrecio().build(Samples.Cambios(), path, "Sucursal Centro"));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Reporte de cambios de precio", Text(sheet, "D2"));
                Assert.Equal("PRECIO ANTERIOR", Text(sheet, "N5"));
                Assert.Equal("CP-9", Text(sheet, "A6"));
                // Column N, headed PRECIO ANTERIOR, is expected to hold precio1, which is 25 for
                // Arroz. Column O holds nuevo_p1.
                Assert.Equal(25m.ToString("N2"), Text(sheet, "N6"));
                Assert.Equal("Frijol", Text(sheet, "D7"));
                Assert.Equal(28m.ToString("N2"), Text(sheet, "O7"));
            }
        }

        [Fact]
        public void CambioPrecio_OfAnEmptyList_LeavesTheHeadingsUntouched()
        {
            string path = TestFiles.NewPath(".xlsx");

            // An empty list still yields a saved workbook and true. The row-5 headings are
            // expected to stand as written, with CLV_ALTA in A5, and A6 to have no value.
            Assert.True(new XlsReporteCambioPrecio().build(new List<ReporteCambioPrecio>(), path, "Sucursal Centro"));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("CLV_ALTA", Text(sheet, "A5"));
                Assert.Equal("PRECIO NUEVO", Text(sheet, "O5"));
                Assert.True(sheet.Cell("A6").IsEmpty());
            }
        }

        [Fact]
        public void Compras_WritesEachPurchase()
        {
            // The two purchases share document type and shipping form, and differ in supplier,
            // dates, amount and folio.
            List<Compra> compras = new List<Compra>
            {
                new Compra { TIP_DOC = "c", CVE_DOC = "0000801", CVE_CLPV = "PRV-7", FECHA_DOC = From, FECHAELAB = From, IMPORTE = 1002, FOLIO = 801, FORMAENVIO = "I" },
                new Compra { TIP_DOC = "c", CVE_DOC = "0000802", CVE_CLPV = "PRV-8", FECHA_DOC = To, FECHAELAB = To, IMPORTE = 55.5, FOLIO = 802, FORMAENVIO = "I" }
            };
            string path = TestFiles.NewPath(".xlsx");

            Assert.True(new XlsReporteCompras().build(compras, path));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("CVE_DOC", Text(sheet, "B5"));
                Assert.Equal("FORMAENVIO", Text(sheet, "AP5"));
                Assert.Equal("0000801", Text(sheet, "B6"));
                // F6 expects the full date and time from DateTime.ToString, while AB7 expects only
                // the short date. AD7 expects the folio in N2 form, so 802 shows decimals.
                Assert.Equal(From.ToString(), Text(sheet, "F6"));
                Assert.Equal(1002.0.ToString("N2"), Text(sheet, "AK6"));
                Assert.Equal("PRV-8", Text(sheet, "C7"));
                Assert.Equal(To.ToShortDateString(), Text(sheet, "AB7"));
                Assert.Equal(802.ToString("N2"), Text(sheet, "AD7"));
            }
        }

        [Fact]
        public void Minve_WritesThePeriodAndEachCodesFigures()
        {
            // The second code leaves Linea, Suc and Costo_prom unset and has zero stock, so its
            // row is built from default values.
            List<Minve> minves = new List<Minve>
            {
                new Minve { Clave = "750100", Descripcion = "Arroz", Cto_vta = 60, Vta_neta = 100, Cant = 30, Existencia = 10, Linea = "ABA", Suc = "CM", Costo_prom = 19.75 },
                new Minve { Clave = "750200", Descripcion = "Frijol", Cto_vta = 20, Vta_neta = 25, Cant = 5, Existencia = 0 }
            };
            string path = TestFiles.NewPath(".xlsx");

            Assert.True(new XlsReporteMinve().build("Sucursal Centro", minves, From, To, path));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Reporte de Ventas y Utilidades por Codigo", Text(sheet, "F2"));
                Assert.Equal("Sucursal Centro", Text(sheet, "W2"));
                Assert.Equal("Del", Text(sheet, "A5"));
                // The start date is expected in A6 with the MM/DD/YYYY number format, and to read
                // back as the short date of From.
                Assert.Equal("MM/DD/YYYY", sheet.Cell("A6").Style.NumberFormat.Format);
                Assert.Equal(From.ToShortDateString(), Text(sheet, "A6"));
                Assert.Equal("750100", Text(sheet, "C6"));
                // K6's 40 matches Vta_neta 100 minus Cto_vta 60, and L6's 0.4 matches that 40
                // divided by the 100 of sales.
                Assert.Equal(40.0.ToString("N2"), Text(sheet, "K6"));
                Assert.Equal(0.4.ToString("N2"), Text(sheet, "L6"));
                Assert.Equal(19.75.ToString("N2"), Text(sheet, "Z6"));
                Assert.Equal(0.0.ToString("N2"), Text(sheet, "T7"));
            }
        }

        [Fact]
        public void Multialmacen_WritesEachProductsCostsAndMargins()
        {
            // The second record leaves ULT_COSTO_CJ, CVE_PROVCAT and the three margins unset, and
            // only its supplier in H7 is checked.
            List<RegistroReporteMultialmacen> registros = new List<RegistroReporteMultialmacen>
            {
                new RegistroReporteMultialmacen { CVE_ART = "750100", DESCR = "Arroz", UNI_EMP = 12, CVE_PROV = "PRV-7", CVE_PROVCAT = "AR-1", ULT_COSTO_CJ = 240, ULT_COSTO = 20, MargenFisico = 0.3, MargenTeorico = 0.32, MargenDif = -0.02 },
                new RegistroReporteMultialmacen { CVE_ART = "750200", DESCR = "Frijol", UNI_EMP = 6, CVE_PROV = "PRV-8", ULT_COSTO = 30 }
            };
            string path = TestFiles.NewPath(".xlsx");

            // The single date goes into the A2 title as "Fecha: " plus its short form.
            Assert.True(new XlsReporteMultialmacen().build(registros, From, path, "Sucursal Centro"));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Reporte Multialmacen", Text(sheet, "F2"));
                Assert.Equal($"Fecha: {From.ToShortDateString()}", Text(sheet, "A2"));
                Assert.Equal("U.COSTO(CJ)", Text(sheet, "J5"));
                Assert.Equal("750100", Text(sheet, "A6"));
                Assert.Equal("AR-1", Text(sheet, "I6"));
                // The cost in J and the margin in M are expected with plain ToString, not N2.
                Assert.Equal(240.0.ToString(), Text(sheet, "J6"));
                Assert.Equal(0.32.ToString(), Text(sheet, "M6"));
                Assert.Equal("PRV-8", Text(sheet, "H7"));
            }
        }

        [Fact]
        public void Rvu_WritesDepartmentsAreaTotalsAndStoreTotal()
        {
            List<RvuArea> areas = Samples.RvuAreas();
            // A department with nothing set is appended to the second area. It is expected to take
            // row 10 with an empty code, which places the store total in row 12.
            areas[1].Departamentos.Add(new RvuDepartamento());
            string path = TestFiles.NewPath(".xlsx");

            Assert.True(new XlsReporteRvu().build("Sucursal Centro", areas, From, To, path));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = Sheet(workbook);
                Assert.Equal("Reporte de Ventas y Utilidades por Departamento", Text(sheet, "F2"));
                Assert.Equal("Sucursal Centro", Text(sheet, "P2"));
                Assert.Equal("Codigo", Text(sheet, "C5"));
                Assert.Equal("D01", Text(sheet, "C6"));
                // Row 8 is the first area's total after D01 and D02, and its 900 matches Cto_vta
                // 600 plus 300.
                Assert.Equal("TOTAL AREA", Text(sheet, "D8"));
                Assert.Equal(900.0.ToString("N"), Text(sheet, "E8"));
                Assert.Equal("D03", Text(sheet, "C9"));
                Assert.Equal("", Text(sheet, "C10"));
                // The store totals cover all three departments. J holds Vta_neta 1000 + 400 + 200
                // = 1600 and R holds Cant 50 + 20 + 10 = 80. L's 0.375 matches 1600 minus the
                // total cost of 1000, divided by 1600.
                Assert.Equal("TOTAL TIENDA", Text(sheet, "D12"));
                Assert.Equal(1600.0.ToString("N"), Text(sheet, "J12"));
                Assert.Equal(0.375.ToString("N"), Text(sheet, "L12"));
                Assert.Equal(80.0.ToString("N"), Text(sheet, "R12"));
            }
        }

        [Fact]
        public void XLSWriter_WritesACallersOwnWorkbook()
        {
            string path = TestFiles.NewPath(".xlsx");
            // The test drives XLSWriter call by call and expects it to report available, with an
            // empty error, before any work.
            XLSWriter writer = new XLSWriter();
            Assert.True(writer.isAvailable());
            Assert.Equal("", writer.getError());

            writer.setDefaultFont("Arial", 9);
            // After addSheet the writes go to the new sheet 2 until setSheet(1) switches back, as
            // the assertions on both sheets' A1 show. The new sheet must exist before it can be
            // named.
            writer.addSheet();
            writer.setNameSheet(2, "Resumen");
            writer.writeTextInCell("A1", "Total");
            writer.setSheet(1);
            // setFormat takes a column number; column 2 is B, whose cell B4 is expected to carry
            // the 0.00 format.
            writer.setFormat(2, "0.00");
            writer.mergeCells("A1", "C1");
            writer.boldTextCell("A1", "C1");
            writer.centerHorizontalRange("A1", "C1");
            writer.writeTextInCell("A1", "Ventas");
            // Writing the digits as text keeps the leading zeros, and A2 is expected to carry the
            // @ text format.
            writer.writeNumberAsTextInCell("A2", "00123");
            // The range runs from row 3, column 1 to row 4, column 2, so the 2×2 array fills
            // A3:B4. Row 3 gets 750100 and 12.5, and row 4 gets 750200 and 3.
            writer.writeInRange(3, 1, 4, 2, new object[,] { { "750100", 12.5 }, { "750200", 3 } });
            writer.changeWidthCell("D1", 31);
            // The red bottom border is checked on B4, the right end of the A4:B4 range, as a thin
            // line.
            writer.colorBorderBottom("A4", "B4", System.Drawing.Color.Red);
            // The workbook is only reopened after this call has saved it to the path.
            writer.saveAndClose(path);

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet first = workbook.Worksheet(1);
                IXLWorksheet second = workbook.Worksheet(2);
                Assert.Equal("Resumen", second.Name);
                Assert.Equal("Total", Text(second, "A1"));
                Assert.Equal("Ventas", Text(first, "A1"));
                Assert.True(first.MergedRanges.Contains(first.Range("A1:C1")));
                Assert.True(first.Cell("B1").Style.Font.Bold);
                Assert.Equal(XLAlignmentHorizontalValues.Center, first.Cell("A1").Style.Alignment.Horizontal);
                Assert.Equal("Arial", first.Cell("A1").Style.Font.FontName);
                Assert.Equal("00123", Text(first, "A2"));
                Assert.Equal("@", first.Cell("A2").Style.NumberFormat.Format);
                Assert.Equal("750200", Text(first, "A4"));
                Assert.Equal(12.5, first.Cell("B3").GetDouble());
                Assert.Equal("0.00", first.Cell("B4").Style.NumberFormat.Format);
                Assert.Equal(31, first.Column("D").Width);
                Assert.Equal(XLBorderStyleValues.Thin, first.Cell("B4").Style.Border.BottomBorder);
                Assert.Equal(XLColor.FromColor(System.Drawing.Color.Red), first.Cell("B4").Style.Border.BottomBorderColor);
            }
        }

        [Fact]
        public void ReportsWhoseFolderDoesNotExist_ReturnFalse()
        {
            // A path inside a folder that does not exist makes build return false rather than
            // throw.
            Assert.False(new XlsReporteCambioPrecio().build(Samples.Cambios(), TestFiles.UnwritablePath(".xlsx"), "Sucursal Centro"));
        }
    }
}
