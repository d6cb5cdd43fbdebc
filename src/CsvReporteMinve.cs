/*
 * Writes a list of Minve objects to a comma-separated file: one row per Minve after a header line,
 * with the caller's from and to dates repeated at the start of every row. Clave and Descripcion
 * have their commas turned into spaces. The five cost columns, Cto_vta through Cto_total, are
 * rounded to whole numbers. All other values are written in their default string form.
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
    public class CsvReporteMinve
    {
        /// <summary>
        /// from and to are only printed and are never used to filter minves. The list is written in
        /// its given order, and an empty list leaves only the header.
        /// </summary>
        public void build(List<Model.Entities.Minve> minves, DateTime from, DateTime to, String csvNameWithExt)
        {
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                //Header
                csvStream.Write("Del,");
                csvStream.Write("Al,");
                csvStream.Write("codigo,");
                csvStream.Write("descrip,");
                csvStream.Write("cto_vta,");
                csvStream.Write("cto_md,");
                csvStream.Write("cto_ci,");
                csvStream.Write("cto_falt,");
                csvStream.Write("Cto_total,");
                csvStream.Write("Vta_neta,");
                csvStream.Write("Util_op,");
                csvStream.Write("Mg_op,");
                csvStream.Write("Util_neta,");
                csvStream.Write("Mg_neto,");
                csvStream.Write("Depto,");
                csvStream.Write("Proveedor,");
                // This header name is "Familia " with a trailing space, because the space sits
                // before the comma.
                csvStream.Write("Familia ,");
                csvStream.Write("Cantidad,");
                csvStream.Write("Existencia,");
                csvStream.Write("Rotacion,");
                
                csvStream.Write("Suc,");
                
                csvStream.Write("Cant_ci,");
                csvStream.Write("Cant_falt,");
                csvStream.Write("Cant_md,");

                csvStream.Write("Ult_costo,");
                csvStream.Write("Costo_prom");
                csvStream.Write(newline);

                foreach (Minve minve in minves)
                {
                    // DateTime concatenation uses ToString() in the current culture, so each date
                    // includes a time of day and its format follows the machine's settings.
                    csvStream.Write(from + ",");
                    csvStream.Write(to + ",");
                    csvStream.Write(minve.Clave.Replace(',', ' ') + ",");
                    csvStream.Write(minve.Descripcion.Replace(',', ' ') + ",");
                    // Math.Round on a decimal rounds halves to even, so 10.5 becomes 10 and 11.5
                    // becomes 12.
                    csvStream.Write(Math.Round((decimal)minve.Cto_vta) + ",");
                    csvStream.Write(Math.Round((decimal)minve.Cto_md) + ",");
                    csvStream.Write(Math.Round((decimal)minve.Cto_ci) + ",");
                    csvStream.Write(Math.Round((decimal)minve.Cto_falt) + ",");
                    csvStream.Write(Math.Round((decimal)minve.Cto_total) + ",");
                    csvStream.Write(minve.Vta_neta + ",");
                    csvStream.Write(minve.Util_op + ",");
                    csvStream.Write(minve.Mg_op + ",");
                    csvStream.Write(minve.Util_neta + ",");
                    csvStream.Write(minve.Mg_neto + ",");
                    // The Depto column is filled from Linea. Header names and property names
                    // differ here, so only the order ties them together.
                    csvStream.Write(minve.Linea + ",");
                    csvStream.Write(minve.Proveedor + ",");
                    csvStream.Write(minve.Familia + ",");
                    csvStream.Write(minve.Cant + ",");
                    csvStream.Write(minve.Existencia + ",");
                    csvStream.Write(minve.Rotacion + ",");

                    csvStream.Write(minve.Suc + ",");

                    csvStream.Write(minve.Cant_ci + ",");
                    csvStream.Write(minve.Cant_falt + ",");
                    csvStream.Write(minve.Cant_md + ",");

                    csvStream.Write(minve.Ult_costo + ",");
                    // The last field, like the header's last column, has no trailing comma.
                    csvStream.Write(minve.Costo_prom);

                    csvStream.Write(newline);
                }
            }
        }
    }
}
