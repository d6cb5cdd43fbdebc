/*
 * Writes a CSV whose rows start with the Del and Al dates, followed by Minve columns. Each
 * department gets one row, each area gets a row from area.getTotalArea() after its departments,
 * and one store total row comes last. The store total is built here by summing department figures
 * across all areas. printMinve writes the Minve columns of a row, and build writes the dates
 * before each call and the line ending after it.
 */
using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Report
{
    public class CsvReporteRvu
    {
        /// <summary>
        /// Rows come out area by area in list order. For example, two areas with three and two
        /// departments give 3 + 1 + 2 + 1 rows, then the store total, 8 rows under the header. An
        /// empty areas list still gives the header and the total row.
        /// </summary>
        public void build(List<Model.Entities.RvuArea> areas, DateTime from, DateTime to, String csvNameWithExt)
        {
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                //Header
                csvStream.Write("Del,");
                csvStream.Write("Al,");
                csvStream.Write("Codigo,");
                csvStream.Write("Descrip,");
                csvStream.Write("Cto_vta,");
                csvStream.Write("Cto_md,");
                csvStream.Write("Cto_ci,");
                csvStream.Write("Cto_falt,");
                csvStream.Write("Cto_total,");
                csvStream.Write("Vta_neta,");
                csvStream.Write("Util_op,");
                csvStream.Write("Mg_op,");
                csvStream.Write("Util_neta,");
                csvStream.Write("Mg_neto,");
                csvStream.Write("Depto,");
                csvStream.Write("Familia,");
                csvStream.Write("Proveedor,");
                csvStream.Write("Cantidad,");
                csvStream.Write("Existencia,");
                // The header ends with a comma after Rotacion, matching printMinve, which also
                // ends each row's values with a comma.
                csvStream.Write("Rotacion,");
                
                csvStream.Write(newline);

                // Giving Clave and Descripcion values also keeps printMinve's Replace calls on
                // these two fields from hitting null.
                Minve totalTiendaMinve = new Minve();
                totalTiendaMinve.Clave = "---";
                totalTiendaMinve.Descripcion = "TOTAL TIENDA";

                foreach (RvuArea area in areas)
                {
                    foreach (RvuDepartamento depto in area.Departamentos)
                    {
                        csvStream.Write(from +",");
                        csvStream.Write(to + ",");
                        // A department whose Minve is null still gets a row, holding only the two
                        // dates.
                        printMinve(csvStream, depto.Minve);
                        csvStream.Write(newline);
                    }
                    csvStream.Write(from + ",");
                    csvStream.Write(to + ",");
                    printMinve(csvStream, area.getTotalArea());
                    csvStream.Write(newline);
                    // The store total sums department Minves, not area totals, and a null
                    // department Minve adds 0. For example, departments with Cto_vta 100, null and
                    // 50 add 150. Only these seven fields are accumulated, so the other columns of
                    // the total row get no value from this loop.
                    totalTiendaMinve.Cto_vta += area.Departamentos.Sum(dp => dp.Minve?.Cto_vta ?? 0);
                    totalTiendaMinve.Cto_md += area.Departamentos.Sum(dp => dp.Minve?.Cto_md ?? 0);
                    totalTiendaMinve.Cto_ci += area.Departamentos.Sum(dp => dp.Minve?.Cto_ci ?? 0);
                    totalTiendaMinve.Cto_falt += area.Departamentos.Sum(dp => dp.Minve?.Cto_falt ?? 0);
                    totalTiendaMinve.Vta_neta += area.Departamentos.Sum(dp => dp.Minve?.Vta_neta ?? 0);
                    totalTiendaMinve.Cant += area.Departamentos.Sum(dp => dp.Minve?.Cant ?? 0);
                    totalTiendaMinve.Existencia += area.Departamentos.Sum(dp => dp.Minve?.Existencia ?? 0);
                }
                // The store total row starts with the from and to columns like every other row.
                csvStream.Write(from + ",");
                csvStream.Write(to + ",");
                printMinve(csvStream, totalTiendaMinve);
                csvStream.Write(newline);
            }
        }

        /// <summary>
        /// Writes the eighteen Minve columns of one row, each followed by a comma. The caller
        /// writes the dates before this call and the line ending after it.
        /// </summary>
        private void printMinve(StreamWriter sw, Minve minve)
        {
            // A null Minve writes nothing, which leaves the row with just the caller's dates. A
            // Minve whose Clave or Descripcion is null throws in Replace.
            if (minve != null)
            {
                sw.Write(minve.Clave.Replace(',',' ') + ",");
                sw.Write(minve.Descripcion.Replace(',', ' ') + ",");
                sw.Write(minve.Cto_vta + ",");
                sw.Write(minve.Cto_md + ",");
                sw.Write(minve.Cto_ci + ",");
                sw.Write(minve.Cto_falt + ",");
                sw.Write(minve.Cto_total + ",");
                sw.Write(minve.Vta_neta + ",");
                sw.Write(minve.Util_op + ",");
                sw.Write(minve.Mg_op + ",");
                sw.Write(minve.Util_neta + ",");
                sw.Write(minve.Mg_neto + ",");
                // Linea fills the Depto column. Here Familia comes before Proveedor, the reverse
                // of the column order in CsvReporteMinve.
                sw.Write(minve.Linea + ",");
                sw.Write(minve.Familia + ",");
                sw.Write(minve.Proveedor + ",");
                sw.Write(minve.Cant + ",");
                sw.Write(minve.Existencia + ",");
                // Rotacion keeps its trailing comma, so every printed row ends in an empty field
                // after it.
                sw.Write(minve.Rotacion + ",");
            }
        }
    }
}
