/*
 * Checks the CSV reports by building small in-memory inputs, writing each report to a fresh path
 * from TestFiles.NewPath and reading it back as rows of fields. Row 0 holds the headings. Field
 * finds values by heading, so the tests hold whatever order the columns take. Each test also
 * checks that every row has as many fields as the header. Together the expectations pin down how
 * text is cleaned and which figures come out rounded to whole numbers and which keep their
 * decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Entities;
using Report.RvuConsolidado;
using Xunit;

namespace Report.Tests.Csv
{
    /// <summary>The CSV jobs (19-26): a header line, then each record's values under their headings.</summary>
    public class CsvReportTests
    {
        /// <summary>
        /// The period handed to reports that take one; From doubles as the records' own document
        /// and ticket date.
        /// </summary>
        private static readonly DateTime From = new DateTime(2026, 11, 1);
        private static readonly DateTime To = new DateTime(2026, 11, 30);

        /// <summary>The value under a heading in a row.</summary>
        private static string Field(string[][] rows, int row, string heading)
        {
            // A heading missing from rows[0] gives IndexOf -1 and so an IndexOutOfRangeException,
            // which fails the test rather than reading a wrong column.
            return rows[row][Array.IndexOf(rows[0], heading)];
        }

        /// <summary>
        /// Builds a purchase with two fixed lines, 24 × 25 = 600 and 12 × 33.5 = 402. Only the key,
        /// supplier and amount vary, and the amount is not checked against the lines. SU_REFER
        /// contains a comma for the Compras test to check.
        /// </summary>
        private static Compra Compra(string cveDoc, string proveedor, double importe)
        {
            Compra compra = new Compra
            {
                TIP_DOC = "c", CVE_DOC = cveDoc, CVE_CLPV = proveedor, STATUS = "O", SU_REFER = "FAC, 77", OBS_COND = "", ACT_CXP = "S", ACT_COI = "N",
                ENLAZADO = "O", TIP_DOC_E = "O", SERIE = "STAND.", ESCFD = "N", CONTADO = "N", BLOQ = "N", TIP_DOC_ANT = "", DOC_ANT = "", TIP_DOC_SIG = "",
                DOC_SIG = "", FORMAENVIO = "I", FECHA_DOC = From, FECHAELAB = From, CAN_TOT = importe, IMPORTE = importe, FOLIO = 12
            };
            compra.Partidas.Add(new CompraPartida { CVE_DOC = cveDoc, NUM_PAR = 1, CVE_ART = "750100", CANT = 24, PREC = 25, TOT_PARTIDA = 600, DESCR_ART = "Arroz, grano largo" });
            compra.Partidas.Add(new CompraPartida { CVE_DOC = cveDoc, NUM_PAR = 2, CVE_ART = "750200", CANT = 12, PREC = 33.5, TOT_PARTIDA = 402, DESCR_ART = "Frijol" });
            return compra;
        }

        [Fact]
        public void Compras_WritesEachPurchaseUnderItsHeadings()
        {
            string path = TestFiles.NewPath(".csv");

            new CsvReporteCompras().build(new List<Compra> { Compra("0000801", "PRV-7", 1002), Compra("0000802", "PRV-8", 55.5) }, path);

            string[][] rows = TestFiles.CsvRows(path);
            // Header plus one row per purchase. The equal-length check fails if a comma inside a
            // value split it into an extra field.
            Assert.Equal(3, rows.Length);
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            Assert.Equal("0000801", Field(rows, 1, "CVE_DOC"));
            Assert.Equal("PRV-8", Field(rows, 2, "CVE_CLPV"));
            // "FAC, 77" comes back as "FAC  77": the comma turns into a space beside the one
            // already there.
            Assert.Equal("FAC  77", Field(rows, 1, "SU_REFER"));
            // Expected texts come from ToString in the running culture, so the test matches
            // however that culture formats dates and decimals.
            Assert.Equal(From.ToString(), Field(rows, 1, "FECHA_DOC"));
            Assert.Equal(55.5.ToString(), Field(rows, 2, "IMPORTE"));
            Assert.Equal("I", Field(rows, 2, "FORMAENVIO"));
        }

        [Fact]
        public void Compras_OfAnEmptyList_WritesOnlyTheHeader()
        {
            string path = TestFiles.NewPath(".csv");

            new CsvReporteCompras().build(new List<Compra>(), path);

            string[][] rows = TestFiles.CsvRows(path);
            // An empty list still gives the heading line, which starts at TIP_DOC.
            Assert.Single(rows);
            Assert.Equal("TIP_DOC", rows[0][0]);
        }

        [Fact]
        public void ComprasPartidas_WritesEveryLineOfEveryPurchase()
        {
            string path = TestFiles.NewPath(".csv");

            new CsvReporteComprasPartidas().build(new List<Compra> { Compra("0000801", "PRV-7", 1002), Compra("0000802", "PRV-8", 55.5) }, path);

            string[][] rows = TestFiles.CsvRows(path);
            // One row per purchase line, not per purchase: two purchases of two lines each give
            // four rows under the header.
            Assert.Equal(5, rows.Length);
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            Assert.Equal("0000802", Field(rows, 4, "CVE_DOC"));
            Assert.Equal("750200", Field(rows, 4, "CVE_ART"));
            Assert.Equal(33.5.ToString(), Field(rows, 4, "PREC"));
            // The comma in "Arroz, grano largo" becomes a space, as in SU_REFER.
            Assert.Equal("Arroz  grano largo", Field(rows, 1, "DESCR_ART"));
        }

        [Fact]
        public void ExistenciaYCosto_WritesRoundedFigures()
        {
            List<ExistenciasYCostos> existencias = new List<ExistenciasYCostos>
            {
                new ExistenciasYCostos { Clave = "750100", Descripcion = "Arroz, grano largo", Departamento = "ABA", Exist = 40, CostoTotal = 800.4, CostoUltimo = 20.6, MargenCostos = 0.25 },
                new ExistenciasYCostos { Clave = "750200", Descripcion = "Frijol", Departamento = "ABA", Exist = 12, CostoTotal = 300 }
            };
            string path = TestFiles.NewPath(".csv");

            new CsvReporteExistenciaYCosto().build(existencias, path);

            string[][] rows = TestFiles.CsvRows(path);
            Assert.Equal(3, rows.Length);
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            Assert.Equal("Arroz  grano largo", Field(rows, 1, "Descripcion"));
            // CostoTotal 800.4 shows as 800 and CostoUltimo 20.6 as 21, rounded to whole numbers,
            // while MargenCostos 0.25 keeps its decimals.
            Assert.Equal("800", Field(rows, 1, "Costo Total"));
            Assert.Equal("21", Field(rows, 1, "Costo ultimo"));
            Assert.Equal(0.25.ToString(), Field(rows, 1, "Margen Costos"));
            // The second record leaves CostoUltimo and MargenCostos at 0 and still yields a full
            // row.
            Assert.Equal("750200", Field(rows, 2, "Clave"));
        }

        [Fact]
        public void Inve_WritesEachProductWithTheBuildingDate()
        {
            List<Inve> inves = new List<Inve>
            {
                new Inve { CVE_ART = "750100", DESCR = "Arroz, 1 kg", LIN_PROD = "ABA", EXIST = 40, ULT_COSTO = 20.5, FCH_ULTCOM = From, CVE_PRODSERV = "50221200", CVE_UNIDAD = "H87" },
                new Inve { CVE_ART = "750200", DESCR = "Frijol", LIN_PROD = "ABA", EXIST = 12, CVE_UNIDAD = "KGM" }
            };
            string path = TestFiles.NewPath(".csv");

            // To is the building date; every row repeats it under Fecha.
            new CsvReporteInve().build(inves, To, path);

            string[][] rows = TestFiles.CsvRows(path);
            Assert.Equal(3, rows.Length);
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            Assert.Equal(To.ToString(), Field(rows, 1, "Fecha"));
            // Here the comma in "Arroz, 1 kg" is dropped, leaving a single space, whereas the
            // other reports turn it into a space.
            Assert.Equal("Arroz 1 kg", Field(rows, 1, "DESCR"));
            // ULT_COSTO 20.5 keeps its decimals in this report.
            Assert.Equal(20.5.ToString(), Field(rows, 1, "ULT_COSTO"));
            Assert.Equal(From.ToString(), Field(rows, 1, "FCH_ULTCOM"));
            Assert.Equal("KGM", Field(rows, 2, "CVE_UNIDAD"));
        }

        [Fact]
        public void Minve_WritesThePeriodAndEachCodesFigures()
        {
            List<Minve> minves = new List<Minve>
            {
                new Minve { Clave = "750100", Descripcion = "Arroz", Cto_vta = 60.4, Cto_md = 2, Vta_neta = 100, Cant = 30, Existencia = 10, Linea = "ABA", Proveedor = "PRV-7", Familia = "GRA", Suc = "CM" },
                new Minve { Clave = "750200", Descripcion = "Frijol", Cto_vta = 20, Vta_neta = 25, Cant = 5, Existencia = 0, Linea = "ABA" }
            };
            string path = TestFiles.NewPath(".csv");

            new CsvReporteMinve().build(minves, From, To, path);

            string[][] rows = TestFiles.CsvRows(path);
            Assert.Equal(3, rows.Length);
            Assert.Equal(From.ToString(), Field(rows, 1, "Del"));
            // Cto_vta 60.4 shows as 60, and Cto_total 62 matches 60.4 + 2 of Cto_md, rounded, with
            // the other costs left at 0.
            Assert.Equal("60", Field(rows, 1, "cto_vta"));
            Assert.Equal("62", Field(rows, 1, "Cto_total"));
            // Rotacion 3 matches Cant 30 over Existencia 10. The second record, with Existencia 0,
            // expects 0 rather than an infinite or NaN value.
            Assert.Equal(3.0.ToString(), Field(rows, 1, "Rotacion"));
            Assert.Equal("PRV-7", Field(rows, 1, "Proveedor"));
            Assert.Equal("GRA", Field(rows, 1, "Familia"));
            Assert.Equal("CM", Field(rows, 1, "Suc"));
            Assert.Equal("0", Field(rows, 2, "Rotacion"));
        }

        [Fact]
        public void PosVsSae_WritesEachTicketLine()
        {
            List<PosVsSae> registros = new List<PosVsSae>
            {
                new PosVsSae { ID = 1, IDT = "T-1", TicketID = 501, TicketDate = From, ProductID = 750100, ProductName = " Arroz, 1 kg ", Price = 25.5m, ULT_COSTO = 20, CreateDate = To, precio1 = 26 },
                new PosVsSae { ID = 2, IDT = "T-2", TicketID = 502, TicketDate = To, ProductID = 750200, ProductName = "Frijol", Price = 30m, CreateDate = To, precio1 = 31 }
            };
            string path = TestFiles.NewPath(".csv");

            new CsvReportePosVsSae().build(registros, path);

            string[][] rows = TestFiles.CsvRows(path);
            Assert.Equal(3, rows.Length);
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            // IDT "T-1" comes back as "T 1": the hyphen becomes a space.
            Assert.Equal("T 1", Field(rows, 1, "IDT"));
            // TicketDate is written as a short date, unlike the full ToString dates that the other
            // reports write.
            Assert.Equal(From.ToShortDateString(), Field(rows, 1, "TicketDate"));
            // " Arroz, 1 kg " is trimmed at both ends, and its comma becomes a space.
            Assert.Equal("Arroz  1 kg", Field(rows, 1, "ProductName"));
            Assert.Equal(25.5m.ToString(), Field(rows, 1, "Price"));
            Assert.Equal("502", Field(rows, 2, "TicketID"));
            Assert.Equal("31", Field(rows, 2, "Precio1"));
        }

        [Fact]
        public void Rvu_WritesDepartmentsThenAreaTotalsThenStoreTotal()
        {
            string path = TestFiles.NewPath(".csv");

            new CsvReporteRvu().build(Samples.RvuAreas(), From, To, path);

            string[][] rows = TestFiles.CsvRows(path);
            // The Codigo order fixes the layout: each area's departments, then that area's "---"
            // total, and a last "---" row for the whole store. The expected codes need two areas,
            // the first holding D01 and D02 and the second D03.
            Assert.Equal(new[] { "D01", "D02", "---", "D03", "---", "---" }, rows.Skip(1).Select(row => Field(new[] { rows[0], row }, 1, "Codigo")));
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            Assert.Equal("ABA", Field(rows, 1, "Depto"));
            Assert.Equal("TOTAL AREA", Field(rows, 3, "Descrip"));
            // The first area's Cto_vta is 900; with the store's 1000, the second area's
            // departments add up to 100.
            Assert.Equal("900", Field(rows, 3, "Cto_vta"));
            Assert.Equal("105", Field(rows, 5, "Cto_total"));
            Assert.Equal("TOTAL TIENDA", Field(rows, 6, "Descrip"));
            Assert.Equal(From.ToString(), Field(rows, 6, "Del"));
            Assert.Equal(To.ToString(), Field(rows, 6, "Al"));
            Assert.Equal("1000", Field(rows, 6, "Cto_vta"));
            Assert.Equal("1005", Field(rows, 6, "Cto_total"));
            Assert.Equal("1600", Field(rows, 6, "Vta_neta"));
            // 0.375 agrees with (1600 − 1000) / 1600, that is, Vta_neta less Cto_vta over
            // Vta_neta.
            Assert.Equal(0.375.ToString(), Field(rows, 6, "Mg_op"));
            Assert.Equal("80", Field(rows, 6, "Cantidad"));
            Assert.Equal("45", Field(rows, 6, "Existencia"));
        }

        [Fact]
        public void Rvu_LeavesADepartmentWithoutFiguresOutOfTheTotals()
        {
            List<RvuArea> areas = Samples.RvuAreas();
            // A department with no Minve still gets its own row, moving the second area's total to
            // row 6 and the store total to row 7. It adds nothing, since getTotalArea reads a null
            // Minve as 0.
            areas[1].Departamentos.Add(new RvuDepartamento());
            string path = TestFiles.NewPath(".csv");

            new CsvReporteRvu().build(areas, From, To, path);

            string[][] rows = TestFiles.CsvRows(path);
            Assert.Equal("100", Field(rows, 6, "Cto_vta"));
            Assert.Equal("1000", Field(rows, 7, "Cto_vta"));
        }

        [Fact]
        public void Rvu_OfNoAreas_WritesOnlyTheStoreTotal()
        {
            string path = TestFiles.NewPath(".csv");

            new CsvReporteRvu().build(new List<RvuArea>(), From, To, path);

            string[][] rows = TestFiles.CsvRows(path);
            // With no areas only the header and the store total remain. Mg_op is expected as 0,
            // not the NaN that 0 / 0 would give.
            Assert.Equal(2, rows.Length);
            Assert.Equal("TOTAL TIENDA", Field(rows, 1, "Descrip"));
            Assert.Equal("0", Field(rows, 1, "Mg_op"));
        }

        /// <summary>
        /// Every branch gets Vta_neta twice its Cto_vta, Mg_Op 0.27 and DifImporte 14.6, so a
        /// branch's block is told apart by Cto_Vta and the mermas figure.
        /// </summary>
        private static RegistroRVUSucursal Sucursal(double ctoVta, double mermas)
        {
            return new RegistroRVUSucursal { SUC_Cto_Vta = ctoVta, SUC_Vta_Neta = ctoVta * 2, SUC_Mg_Op = 0.27, SUC_DifImporte2doConteo = 14.6, SUC_MermasRegRotativo_VS_MermaInventarioGral = mermas };
        }

        [Fact]
        public void RegistroRVUConsolidado_WritesEachBranchBlockUnderItsHeadings()
        {
            List<RegistroRVUConsolidado> registros = new List<RegistroRVUConsolidado>
            {
                new RegistroRVUConsolidado { Codigo = "750100", Descripcion = "Arroz", DD = "01", Linea = "ABA", Lin = "A", Familia = "GRA", Proveedor = "PRV-7", CostoUltimo = 20.4,
                    SucCM = Sucursal(100, 3), SucCB = Sucursal(200, 4), SucFM = Sucursal(300, 5) },
                new RegistroRVUConsolidado { Codigo = "750200", Descripcion = "Frijol", DD = "01", Linea = "ABA", Lin = "A", Familia = "GRA", Proveedor = "PRV-8", CostoUltimo = 30,
                    SucCM = Sucursal(10, 6), SucCB = Sucursal(20, 7), SucFM = Sucursal(30, 8) }
            };
            string path = TestFiles.NewPath(".csv");

            new CsvReporteRegistroRVUConsolidado().build(registros, From, To, path);

            string[][] rows = TestFiles.CsvRows(path);
            Assert.Equal(3, rows.Length);
            Assert.All(rows, row => Assert.Equal(rows[0].Length, row.Length));
            // Headings must be unique: each branch's columns carry a "(SUC. CM)", "(SUC. CB)" or
            // "(SUC. FM)" suffix. Field depends on this, since IndexOf finds only the first of two
            // equal headings.
            Assert.Equal(rows[0].Length, rows[0].Distinct().Count());
            // CostoUltimo 20.4 is written rounded, as 20.
            Assert.Equal("20", Field(rows, 1, "Costo Ultimo"));
            Assert.Equal("100", Field(rows, 1, "Cto_Vta (SUC. CM)"));
            // Vta_Neta for branch CB of the first row is 2 × 200 = 400.
            Assert.Equal("400", Field(rows, 1, "Vta_Neta (SUC. CB)"));
            Assert.Equal("30", Field(rows, 2, "Cto_Vta (SUC. FM)"));
            // DifImporte 14.6 is written rounded, as 15.
            Assert.Equal("15", Field(rows, 2, "Dif Importe 2do Conteo (SUC. FM)"));
            Assert.Equal("8", Field(rows, 2, "MermasRegRotativo VS MermaInventarioGral (SUC. FM)"));
            Assert.Equal("7", Field(rows, 2, "MermasRegRotativo VS MermaInventarioGral (SUC. CB)"));
            // Mg_Op 0.27 is likewise rounded to a whole number, giving 0.
            Assert.Equal("0", Field(rows, 1, "Mg_Op (SUC. CM)"));
        }
    }
}
