/*
 * Builds in memory one invoice with two lines, two point-of-sale records and two price-change
 * lines. It writes them as factura.pdf, pos_vs_sae.csv and cambios_precio.xlsx in one folder and
 * prints their full paths. The reports run in that order. Only the Excel report signals failure,
 * through its bool result, which becomes exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Model.Entities;
using Report;
using Report.Facturas;

namespace Example
{
    /// <summary>
    /// Shows a caller how to use the library: makes a few entities in code, hands them to three
    /// reports (a PDF, a CSV and an Excel workbook) and prints the paths of the files written.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The first argument, if given, names the output folder; otherwise the files go to the
            // current directory.
            string folder = args.Length > 0 ? args[0] : ".";
            // Creates the folder and any missing parents; a folder that already exists is left as
            // it is.
            Directory.CreateDirectory(folder);

            Configuracion config = new Configuracion
            {
                DatosEmpresa = new DatosEmpresa { Nombre = "Abarrotes del Centro S.A. de C.V.", Calle = "Av. Juarez 120", Colonia = "Centro", Localidad = "Puebla", Estado = "Puebla" }
            };

            // The totals are set by hand, not derived: Subtotal 350 is 250 + 100 from the two
            // lines, TotalIva 56 is 16% of 350, and Importe 406 is 350 + 56.
            AltaFacturaSae factura = new AltaFacturaSae
            {
                Folio = "A-1024",
                SuPedido = "P-77",
                Fecha = new DateTime(2026, 12, 1),
                Entrega = new DateTime(2026, 12, 3),
                ClienteSae = new ClienteSae { CLAVE = "C-015", NOMBRE = "Tienda La Esquina", CALLE = "Reforma 8", LOCALIDAD = "Cholula", TELEFONO = "222 555 0101", RFC = "TES010101AB1" },
                Subtotal = 350m,
                TotalIva = 56m,
                Importe = 406m,
                Observacion = new Observacion { Content = "Entregar por la mañana" }
            };
            // TotalPartida is likewise given: 10 × 25 = 250 here and 4 × 25 = 100 below.
            // Observacion is an empty text rather than null.
            factura.Partidas.Add(new AltaFacturaSae_Partida { Producto = "750100", Descripcion = "Arroz 1 kg", Unidad = "PZA", Cantidad = 10, Iva = 16, PrecioUnitario = 25m, TotalPartida = 250m, Observacion = new Observacion { Content = "" } });
            factura.Partidas.Add(new AltaFacturaSae_Partida { Producto = "750200", Descripcion = "Frijol 1 kg", Unidad = "PZA", Cantidad = 4, Iva = 16, PrecioUnitario = 25m, TotalPartida = 100m, Observacion = new Observacion { Content = "" } });

            List<PosVsSae> ventas = new List<PosVsSae>
            {
                new PosVsSae { ID = 1, IDT = "T-1", TicketID = 501, TicketDate = new DateTime(2026, 12, 1), ProductID = 750100, ProductName = "Arroz 1 kg", BarCode = "7501000000011", Price = 25m, Unit = "PZA", CreateDate = new DateTime(2026, 11, 1), precio1 = 25 },
                new PosVsSae { ID = 2, IDT = "T-2", TicketID = 502, TicketDate = new DateTime(2026, 12, 2), ProductID = 750200, ProductName = "Frijol 1 kg", BarCode = "7502000000028", Price = 25m, Unit = "PZA", CreateDate = new DateTime(2026, 11, 1), precio1 = 25 }
            };

            List<ReporteCambioPrecio> cambios = new List<ReporteCambioPrecio>
            {
                new ReporteCambioPrecio { CLV_CP = "CP-9", FEC_CP = new DateTime(2026, 12, 5), clv_Art = "750100", descr = "Arroz 1 kg", prec_lista = 22m, precio1 = 25m, nuevo_p1 = 27m },
                new ReporteCambioPrecio { CLV_CP = "CP-9", FEC_CP = new DateTime(2026, 12, 5), clv_Art = "750200", descr = "Frijol 1 kg", prec_lista = 21m, precio1 = 25m, nuevo_p1 = 26m }
            };

            // GetFullPath turns a relative folder into absolute paths, so the printed paths can be
            // opened from any working directory.
            string pdf = Path.GetFullPath(Path.Combine(folder, "factura.pdf"));
            string csv = Path.GetFullPath(Path.Combine(folder, "pos_vs_sae.csv"));
            string xlsx = Path.GetFullPath(Path.Combine(folder, "cambios_precio.xlsx"));

            new PdfReporteFactura().build(factura, config, pdf);
            new CsvReportePosVsSae().build(ventas, csv);
            // If the workbook build returns false, the program exits with 1 and prints nothing,
            // though the PDF and CSV have already been written.
            if (!new XlsReporteCambioPrecio().build(cambios, xlsx, "Sucursal Centro"))
            {
                return 1;
            }

            // Reached only after all three reports were built, so each printed path names a
            // written file.
            Console.WriteLine(pdf);
            Console.WriteLine(csv);
            Console.WriteLine(xlsx);
            return 0;
        }
    }
}
