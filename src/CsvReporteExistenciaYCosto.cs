/*
 * Writes a list of ExistenciasYCostos to a comma-separated file: a fixed header line, then one row
 * per element in list order. Clave, Descripcion and Departamento have their commas replaced with
 * spaces. The next nine values are rounded to whole numbers, and MargenCostos is written as it is.
 */
using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    public class CsvReporteExistenciaYCosto
    {
        public void build(List<Model.Entities.ExistenciasYCostos> existencias, String csvNameWithExt)
        {
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                //Header
                csvStream.Write("Clave,");
                csvStream.Write("Descripcion,");
                csvStream.Write("Departamento,");
                csvStream.Write("Exist,");

                csvStream.Write("Costo Total,");
                csvStream.Write("VentaConImp,");
                csvStream.Write("Iva,");
                csvStream.Write("Ieps,");
                csvStream.Write("VentaSinImp,");
                csvStream.Write("Margen,");
                csvStream.Write("Costo ultimo,");
                csvStream.Write("Diferencia Costos,");
                csvStream.Write("Margen Costos");
                
                csvStream.Write(newline);

                foreach (ExistenciasYCostos existencia in existencias)
                {
                    csvStream.Write(existencia.Clave.Replace(',', ' ') + ",");
                    csvStream.Write(existencia.Descripcion.Replace(',', ' ') + ",");
                    csvStream.Write(existencia.Departamento.Replace(',', ' ') + ",");
                    // Math.Round on a decimal with no mode rounds halves to the nearest even
                    // integer, so 2.5 is written as 2 and 3.5 as 4. Every fraction is dropped from
                    // these columns.
                    csvStream.Write(Math.Round((decimal)existencia.Exist) + ",");

                    csvStream.Write(Math.Round((decimal)existencia.CostoTotal) + ",");
                    csvStream.Write(Math.Round((decimal)existencia.VentaConImp) + ",");
                    // The Iva and Ieps columns are filled from TotalIva and TotalIeps. Header
                    // names and property names differ, so only their order ties them together.
                    csvStream.Write(Math.Round((decimal)existencia.TotalIva) + ",");
                    csvStream.Write(Math.Round((decimal)existencia.TotalIeps) + ",");

                    csvStream.Write(Math.Round((decimal)existencia.VentaSinImp) + ",");
                    csvStream.Write(Math.Round((decimal)existencia.Margen) + ",");
                    csvStream.Write(Math.Round((decimal)existencia.CostoUltimo) + ",");

                    csvStream.Write(Math.Round((decimal)existencia.DiferenciaCostos) + ",");
                    // MargenCostos is neither cast nor rounded, and it ends the row without a
                    // trailing comma.
                    csvStream.Write(existencia.MargenCostos.ToString());

                    csvStream.Write(newline);
                }
            }
        }
    }
}
