/*
 * Writes a list of PosVsSae records to a comma-separated file: a header of 17 column names, then
 * one row per record in list order. TicketDate and CreateDate are written as short dates without a
 * time. Only ProductName has its commas removed.
 */
using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    public class CsvReportePosVsSae
    {
        public void build(List<Model.Entities.PosVsSae> registros, String csvNameWithExt)
        {
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                //Header
                csvStream.Write("I.D.,");
                csvStream.Write("IDT,");
                csvStream.Write("TicketID,");
                csvStream.Write("TicketDate,");
                csvStream.Write("ProductID,");
                csvStream.Write("ProductName,");
                csvStream.Write("BarCode,");
                csvStream.Write("Price,");
                csvStream.Write("DiscountPrice,");
                csvStream.Write("TaxID,");
                csvStream.Write("Unit,");
                csvStream.Write("Exis,");
                csvStream.Write("ULTCOSTO,");
                csvStream.Write("CreateDate,");
                csvStream.Write("CostoProm,");
                csvStream.Write("Cveesqimp,");
                csvStream.Write("Precio1");
                csvStream.Write(newline);

                foreach (PosVsSae registro in registros)
                {
                    csvStream.Write(registro.ID + ",");
                    // IDT has its hyphens, not its commas, turned into spaces, so "12-34" becomes
                    // "12 34".
                    csvStream.Write(registro.IDT.Replace('-', ' ') + ",");
                    csvStream.Write(registro.TicketID + ",");
                    // ToShortDateString uses the current culture's short date pattern and drops
                    // the time of day.
                    csvStream.Write(registro.TicketDate.ToShortDateString() + ",");
                    csvStream.Write(registro.ProductID + ",");
                    // Trim removes surrounding whitespace before commas become spaces, so " Pan,
                    // dulce " is written as "Pan  dulce".
                    csvStream.Write(registro.ProductName.Trim().Replace(',', ' ') + ",");
                    csvStream.Write(registro.BarCode + ",");
                    csvStream.Write(registro.Price + ",");
                    csvStream.Write(registro.DiscountPrice + ",");
                    csvStream.Write(registro.TaxID + ",");
                    csvStream.Write(registro.Unit + ",");
                    // The Exis and ULTCOSTO columns are filled from Exist and ULT_COSTO, so only
                    // position links header and value.
                    csvStream.Write(registro.Exist + ",");
                    csvStream.Write(registro.ULT_COSTO + ",");
                    csvStream.Write(registro.CreateDate.ToShortDateString() + ",");
                    csvStream.Write(registro.costo_prom + ",");
                    csvStream.Write(registro.cveesqimp + ",");
                    // precio1 ends the row with no trailing comma, matching the last header name.
                    csvStream.Write(registro.precio1);
                    csvStream.Write(newline);
                }
            }
        }
    }
}
