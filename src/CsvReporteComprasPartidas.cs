/*
 * Flattens the CompraPartida entries of each Compra's Partidas into a comma-separated file. The
 * file has a header line of column names, then one row per CompraPartida, grouped by Compra in
 * list order. No row stands for a Compra itself, so a Compra with an empty Partidas adds nothing
 * to the file. Each row's CVE_DOC is read from the CompraPartida rather than from its Compra.
 */
using Model;
using Model.Entities;
using Report;
using System;
using System.Collections.Generic;
using System.IO;

namespace Report
{
    public class CsvReporteComprasPartidas
    {
        /// <summary>
        /// The file at csvNameWithExt is created or truncated before any row is written. With an
        /// empty list it ends up holding only the header.
        /// </summary>
        public void build(List<Model.Entities.Compra> compras, String csvNameWithExt)
        {
            // Environment.NewLine ends every line, so line endings depend on the platform the
            // report runs on.
            var newline = System.Environment.NewLine;
            using (StreamWriter csvStream = new StreamWriter(csvNameWithExt))
            {
                //Header
                csvStream.Write("CVE_DOC,");
                csvStream.Write("NUM_PAR,");
                csvStream.Write("CVE_ART,");
                csvStream.Write("CANT,");
                csvStream.Write("PXR,");
                csvStream.Write("PREC,");
                csvStream.Write("COST,");
                csvStream.Write("IMPU1,");
                csvStream.Write("IMPU2,");
                csvStream.Write("IMPU3,");
                csvStream.Write("IMPU4,");
                csvStream.Write("IMP1APLA,");
                csvStream.Write("IMP2APLA,");
                csvStream.Write("IMP3APLA,");
                csvStream.Write("IMP4APLA,");
                csvStream.Write("TOTIMP1,");
                csvStream.Write("TOTIMP2,");
                csvStream.Write("TOTIMP3,");
                csvStream.Write("TOTIMP4,");
                csvStream.Write("DESCU,");
                csvStream.Write("ACT_INV,");
                csvStream.Write("TIP_CAM,");
                csvStream.Write("UNI_VENTA,");
                csvStream.Write("TIPO_ELEM,");

                csvStream.Write("TIPO_PROD,");
                csvStream.Write("CVE_OBS,");
                csvStream.Write("REG_SERIE,");
                csvStream.Write("E_LTPD,");
                csvStream.Write("FACTCONV,");
                csvStream.Write("COST_DEV,");
                csvStream.Write("NUM_ALM,");
                csvStream.Write("MINDIRECTO,");
                csvStream.Write("NUM_MOV,");
                csvStream.Write("TOT_PARTIDA,");
                csvStream.Write("MAN_IEPS,");
                csvStream.Write("APL_MAN_IMP,");
                csvStream.Write("CUOTA_IEPS,");
                csvStream.Write("APL_MAN_IEPS,");
                csvStream.Write("MTO_PORC,");
                csvStream.Write("MTO_CUOTA,");
                csvStream.Write("CVE_ESQ,");
                // DESCR_ART closes the header without a trailing comma, matching the row's last
                // value. Columns here and in the row loop must stay in the same order.
                csvStream.Write("DESCR_ART");
                
                csvStream.Write(newline);

                foreach (Compra compra in compras)
                {
                    // A null Partidas throws here and stops the report. Disposing the writer still
                    // flushes the rows written before it.
                    foreach (CompraPartida par in compra.Partidas)
                    {
                        // Only DESCR_ART has its commas replaced by spaces; a comma in any other
                        // value shifts the columns after it.
                        csvStream.Write(par.CVE_DOC + ", ");
                        // Up to NUM_ALM, each value is followed by a comma and a space, so in
                        // those columns every value after the first starts with a space. For
                        // example, a NUM_PAR of 2 is read back as " 2".
                        csvStream.Write(par.NUM_PAR + ", ");
                        csvStream.Write(par.CVE_ART + ", ");
                        csvStream.Write(par.CANT + ", ");
                        csvStream.Write(par.PXR + ", ");
                        csvStream.Write(par.PREC + ", ");
                        csvStream.Write(par.COST + ", ");
                        csvStream.Write(par.IMPU1 + ", ");
                        csvStream.Write(par.IMPU2 + ", ");
                        csvStream.Write(par.IMPU3 + ", ");
                        csvStream.Write(par.IMPU4 + ", ");
                        csvStream.Write(par.IMP1APLA + ", ");
                        csvStream.Write(par.IMP2APLA + ", ");
                        csvStream.Write(par.IMP3APLA + ", ");
                        csvStream.Write(par.IMP4APLA + ", ");
                        csvStream.Write(par.TOTIMP1 + ", ");
                        csvStream.Write(par.TOTIMP2 + ", ");
                        csvStream.Write(par.TOTIMP3 + ", ");
                        csvStream.Write(par.TOTIMP4 + ", ");
                        csvStream.Write(par.DESCU + ", ");
                        csvStream.Write(par.ACT_INV + ", ");
                        csvStream.Write(par.TIP_CAM + ", ");

                        csvStream.Write(par.UNI_VENTA + ", ");
                        csvStream.Write(par.TIPO_ELEM + ", ");

                        csvStream.Write(par.TIPO_PROD + ", ");
                        csvStream.Write(par.CVE_OBS + ", ");
                        csvStream.Write(par.REG_SERIE + ", ");
                        csvStream.Write(par.E_LTPD + ", ");
                        csvStream.Write(par.FACTCONV + ", ");
                        csvStream.Write(par.COST_DEV + ", ");
                        csvStream.Write(par.NUM_ALM + ", ");
                        // From here on the separator is a bare comma. MINDIRECTO itself still has
                        // a leading space from NUM_ALM's ", ", but NUM_MOV and the columns after
                        // it do not.
                        csvStream.Write(par.MINDIRECTO + ",");
                        csvStream.Write(par.NUM_MOV + ",");
                        csvStream.Write(par.TOT_PARTIDA + ",");
                        csvStream.Write(par.MAN_IEPS + ",");
                        csvStream.Write(par.APL_MAN_IMP + ",");
                        csvStream.Write(par.CUOTA_IEPS + ",");
                        csvStream.Write(par.APL_MAN_IEPS + ",");
                        csvStream.Write(par.MTO_PORC + ",");
                        csvStream.Write(par.MTO_CUOTA + ",");
                        csvStream.Write(par.CVE_ESQ + ",");
                        // The null-conditional leaves a null DESCR_ART as null, and writing a null
                        // string adds nothing. The row then ends in an empty last field instead of
                        // throwing.
                        csvStream.Write(par.DESCR_ART?.Replace(',', ' '));

                        csvStream.Write(newline);
                    }
                }
            }
        }
    }
}
