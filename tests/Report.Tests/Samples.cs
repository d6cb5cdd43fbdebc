/*
 * Builds sample entities that several report tests share: a company configuration, a supplier, a
 * purchase order, two sales areas and a pair of price changes. Each method makes new objects on
 * every call, and Orden builds on Supplier and Note. A test can therefore change what it gets, as
 * the RVU test does by adding a department, without touching another test's data.
 */
using System;
using System.Collections.Generic;
using Model.Entities;

namespace Report.Tests
{
    /// <summary>Entities that more than one kind of report is tested with.</summary>
    internal static class Samples
    {
        /// <summary>
        /// Only the company data is filled in: name, street, neighbourhood, town and state.
        /// </summary>
        public static Configuracion Config()
        {
            return new Configuracion
            {
                DatosEmpresa = new DatosEmpresa { Nombre = "Abarrotes del Centro", Calle = "Juarez 120", Colonia = "Centro", Localidad = "Puebla", Estado = "Pue." }
            };
        }

        /// <summary>
        /// Clave is the same value as the order's ClaveProveedor, and the name, street and town are
        /// the fields the Excel order test reads back.
        /// </summary>
        public static Proveedor Supplier()
        {
            return new Proveedor { Nombre = "Granos del Bajio", Clave = "PRV-7", Calle = "Hidalgo 5", Localidad = "Celaya", Telefono = "461 555 0199", Rfc = "GBA900101XX1" };
        }

        public static Observacion Note(string content)
        {
            return new Observacion { Content = content };
        }

        /// <summary>
        /// The order totals fit together. The product subtotals 600 + 400 give Subtotal 1000, and
        /// 1000 − 100 discount + 144 IVA + 6 IEPS gives 1050, the total the Excel test expects.
        /// </summary>
        public static OrdenCompra Orden()
        {
            OrdenCompra orden = new OrdenCompra
            {
                Folio = 3051, ClaveProveedor = "PRV-7", RefProveedor = "COT-9", Proveedor = Supplier(),
                FechaElaboracion = new DateTime(2026, 8, 1), FechaRecepcion = new DateTime(2026, 8, 5),
                Subtotal = 1000m, TotalDescuento = 100m, TotalIva = 144m, TotalIeps = 6m, Observacion = Note("Surtir completo")
            };
            // Both products come to two packs each: 24 units in packs of 12 and 16 in packs of 8.
            // At 25 per unit a pack costs 300 and 200, so two packs give the 600 and 400
            // subtotals.
            orden.Productos.Add(new ProductoOrdenCompra { Clave = "750100", Descripcion = "Arroz", Cantidad = 24, UnidadEmpaque = 12, CostoPorUnidad = 25f, Subtotal = 600m, ClaveCategoriaProveedor = "AR-1" });
            orden.Productos.Add(new ProductoOrdenCompra { Clave = "750200", Descripcion = "Frijol", Cantidad = 16, UnidadEmpaque = 8, CostoPorUnidad = 25f, Subtotal = 400m, ClaveCategoriaProveedor = "FR-2" });
            return orden;
        }

        /// <summary>
        /// The first area holds two departments and the second holds one, and only D03 sets
        /// Cto_falt. Across all three departments Cto_vta sums to 1000, Vta_neta to 1600 and Cant
        /// to 80.
        /// </summary>
        public static List<RvuArea> RvuAreas()
        {
            return new List<RvuArea>
            {
                new RvuArea { Departamentos = new List<RvuDepartamento>
                {
                    new RvuDepartamento { Minve = new Minve { Clave = "D01", Descripcion = "Abarrotes", Cto_vta = 600, Vta_neta = 1000, Cant = 50, Existencia = 25, Linea = "ABA" } },
                    new RvuDepartamento { Minve = new Minve { Clave = "D02", Descripcion = "Lacteos", Cto_vta = 300, Vta_neta = 400, Cant = 20, Existencia = 10, Linea = "LAC" } }
                } },
                new RvuArea { Departamentos = new List<RvuDepartamento>
                {
                    new RvuDepartamento { Minve = new Minve { Clave = "D03", Descripcion = "Limpieza", Cto_vta = 100, Cto_falt = 5, Vta_neta = 200, Cant = 10, Existencia = 10, Linea = "LIM" } }
                } }
            };
        }

        /// <summary>
        /// Both changes share the CP-9 key and the same date, and differ only in article,
        /// description and the three prices.
        /// </summary>
        public static List<ReporteCambioPrecio> Cambios()
        {
            return new List<ReporteCambioPrecio>
            {
                new ReporteCambioPrecio { CLV_CP = "CP-9", FEC_CP = new DateTime(2026, 11, 1), clv_Art = "750100", descr = "Arroz", prec_lista = 20m, precio1 = 25m, nuevo_p1 = 27.5m },
                new ReporteCambioPrecio { CLV_CP = "CP-9", FEC_CP = new DateTime(2026, 11, 1), clv_Art = "750200", descr = "Frijol", prec_lista = 22m, precio1 = 26m, nuevo_p1 = 28m }
            };
        }
    }
}
