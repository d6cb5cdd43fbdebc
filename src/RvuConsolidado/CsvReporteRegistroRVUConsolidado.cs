/*
 * Writes a list of consolidated RVU records to a comma-separated text file. It writes one header
 * line first. Then it writes one line per record: the report period, seven text fields, a last
 * cost, and 26 rounded figures for each of the three branch objects SucCM, SucCB and SucFM. The
 * header writes and the row writes are two hand-kept sequences of 88 columns each, and nothing
 * links a value to its header by name, so both must keep the same order and count. No quoting is
 * applied: commas inside text fields become spaces instead, and every line ends with a trailing
 * comma before the line break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Model.Entities;

namespace Report.RvuConsolidado
{
    public class CsvReporteRegistroRVUConsolidado
    {
        /// <summary>
        /// Creates or overwrites the file at csvNameWithExt and writes it in one pass. The from and
        /// to values are copied onto every row and are never used to filter registros, so the
        /// caller must pass records already limited to that period. An empty list gives a file
        /// holding only the header line. A null record, a null text field, or a null SucCM, SucCB
        /// or SucFM throws NullReferenceException partway through, and the using block then closes
        /// the file with only the rows written so far.
        /// </summary>
        public void build(List<RegistroRVUConsolidado> registros, DateTime from, DateTime to, string csvNameWithExt)
        {
            // The line break comes from the running platform, so the file gets "\r\n" on Windows
            // and "\n" elsewhere; the header and every row share it.
            var separador = Environment.NewLine;
            // A StreamWriter built from only a path replaces any existing file and writes UTF-8;
            // the using block flushes and closes it even if a row throws.
            using (var file = new StreamWriter(csvNameWithExt))
            {
                // The first ten header columns pair with the general values written at the start
                // of each row, from the two period dates through Costo Ultimo.
                file.Write("Del,");
                file.Write("Al,");
                file.Write("Codigo,");
                file.Write("Descrip,");
                file.Write("DD,");
                file.Write("Linea,");
                file.Write("Lin,");
                file.Write("Familia,");
                file.Write("Proveedor,");
                file.Write("Costo Ultimo,");

                //CM-SUCURSAL
                file.Write("Cto_Vta (SUC. CM),");
                file.Write("Cto_Md (SUC. CM),");
                file.Write("Cto_Ci (SUC. CM),");
                file.Write("Cto_Falt (SUC. CM),");
                file.Write("Cto_Total (SUC. CM),");
                file.Write("Vta_Neta (SUC. CM),");
                file.Write("Util_Op (SUC. CM),");
                file.Write("Mg_Op (SUC. CM),");
                file.Write("Util_Neta (SUC. CM),");
                file.Write("Mg_Neto (SUC. CM),");
                file.Write("Cant (SUC. CM),");
                file.Write("Existencia (SUC. CM),");
                file.Write("Rotacion (SUC. CM),");
                file.Write("Cto Unitario (SUC. CM),");
                file.Write("Vta Rvu_Periodo (SUC. CM),");
                file.Write("Cto Falt Antes Inventario (SUC. CM),");
                file.Write("Dif Importe 2do Conteo (SUC. CM),");
                file.Write("Cto Falt DespuesInventario (SUC. CM),");
                file.Write("CtoFaltante/VtaPeriodo (SUC. CM),");
                file.Write("CtoFalt/CtoInventarioGral (SUC. CM),");
                file.Write("Pzas Vendidas (SUC. CM),");
                file.Write("Pzas Mermadas Previo Inventario Gral. (SUC. CM),");
                file.Write("Pzas Mermadas Inventario Fisico (SUC. CM),");
                file.Write("Mermas Totales Periodo (SUC. CM),");
                file.Write("MermasPeriodo/VtaPeriodo (SUC. CM),");
                file.Write("MermasRegRotativo VS MermaInventarioGral (SUC. CM),");
                //CB-SUCURSAL
                file.Write("Cto_Vta (SUC. CB),");
                // The second branch block repeats the first block's 26 headers with the SUC. CB
                // suffix, in the same order the SucCB values are written in each row.
                file.Write("Cto_Md (SUC. CB),");
                file.Write("Cto_Ci (SUC. CB),");
                file.Write("Cto_Falt (SUC. CB),");
                file.Write("Cto_Total (SUC. CB),");
                file.Write("Vta_Neta (SUC. CB),");
                file.Write("Util_Op (SUC. CB),");
                file.Write("Mg_Op (SUC. CB),");
                file.Write("Util_Neta (SUC. CB),");
                file.Write("Mg_Neto (SUC. CB),");
                file.Write("Cant (SUC. CB),");
                file.Write("Existencia (SUC. CB),");
                file.Write("Rotacion (SUC. CB),");
                file.Write("Cto Unitario (SUC. CB),");
                file.Write("Vta Rvu_Periodo (SUC. CB),");
                file.Write("Cto Falt Antes Inventario (SUC. CB),");
                file.Write("Dif Importe 2do Conteo (SUC. CB),");
                file.Write("Cto Falt DespuesInventario (SUC. CB),");
                file.Write("CtoFaltante/VtaPeriodo (SUC. CB),");
                file.Write("CtoFalt/CtoInventarioGral (SUC. CB),");
                file.Write("Pzas Vendidas (SUC. CB),");
                file.Write("Pzas Mermadas Previo Inventario Gral. (SUC. CB),");
                file.Write("Pzas Mermadas Inventario Fisico (SUC. CB),");
                file.Write("Mermas Totales Periodo (SUC. CB),");
                file.Write("MermasPeriodo/VtaPeriodo (SUC. CB),");
                file.Write("MermasRegRotativo VS MermaInventarioGral (SUC. CB),");
                //FM-SUCURSAL
                file.Write("Cto_Vta (SUC. FM),");
                // The third branch block uses the same 26 headers again, with the SUC. FM suffix,
                // matching the SucFM values written last in each row.
                file.Write("Cto_Md (SUC. FM),");
                file.Write("Cto_Ci (SUC. FM),");
                file.Write("Cto_Falt (SUC. FM),");
                file.Write("Cto_Total (SUC. FM),");
                file.Write("Vta_Neta (SUC. FM),");
                file.Write("Util_Op (SUC. FM),");
                file.Write("Mg_Op (SUC. FM),");
                file.Write("Util_Neta (SUC. FM),");
                file.Write("Mg_Neto (SUC. FM),");
                file.Write("Cant (SUC. FM),");
                file.Write("Existencia (SUC. FM),");
                file.Write("Rotacion (SUC. FM),");
                file.Write("Cto Unitario (SUC. FM),");
                file.Write("Vta Rvu_Periodo (SUC. FM),");
                file.Write("Cto Falt Antes Inventario (SUC. FM),");
                file.Write("Dif Importe 2do Conteo (SUC. FM),");
                file.Write("Cto Falt DespuesInventario (SUC. FM),");
                file.Write("CtoFaltante/VtaPeriodo (SUC. FM),");
                file.Write("CtoFalt/CtoInventarioGral (SUC. FM),");
                file.Write("Pzas Vendidas (SUC. FM),");
                file.Write("Pzas Mermadas Previo Inventario Gral. (SUC. FM),");
                file.Write("Pzas Mermadas Inventario Fisico (SUC. FM),");
                file.Write("Mermas Totales Periodo (SUC. FM),");
                file.Write("MermasPeriodo/VtaPeriodo (SUC. FM),");
                file.Write("MermasRegRotativo VS MermaInventarioGral (SUC. FM),");
                    
                // Ends the header line; each header text carries its own comma, so the line closes
                // with a separator after the 88th name and leaves an empty 89th field, as each
                // data row does.
                file.Write(separador);
                
                // Rows come out in list order; no sorting or grouping happens here.
                foreach (var item in registros)
                {
                    // The dates go through TextWriter.Write with a format string, so they use the
                    // writer's culture-dependent default DateTime format, time of day included.
                    file.Write("{0},", from);
                    file.Write("{0},", to);
                    // Commas in text fields are turned into spaces, so a value such as "A,B"
                    // becomes "A B" and cannot push later values into the wrong columns.
                    file.Write(item.Codigo.Replace(',', ' ') + ",");
                    file.Write(item.Descripcion.Replace(',', ' ') + ",");
                    file.Write(item.DD.Replace(',', ' ') + ",");
                    file.Write(item.Linea.Replace(',', ' ') + ",");
                    file.Write(item.Lin.Replace(',', ' ') + ",");
                    file.Write(item.Familia.Replace(',', ' ') + ",");
                    file.Write(item.Proveedor.Replace(',', ' ') + ",");
                    // Math.Round with no digits argument rounds to a whole number using banker's
                    // rounding, so 12.5 is written as 12 and 13.5 as 14. The same holds for every
                    // figure below, including the ratio and margin columns, which lose any
                    // fractional part, so 0.4 becomes 0.
                    file.Write("{0},", Math.Round(item.CostoUltimo));

                    //CM-SUCURSAL
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Vta));
                    // The 26 SucCM values must follow the CM header block one for one. The three
                    // branch blocks read the same member names from different objects, so a new
                    // metric has to be added to all three header blocks and all three row blocks.
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Md));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Ci));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Falt));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Total));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Vta_Neta));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Util_Op));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Mg_Op));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Util_Neta));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Mg_Neto));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cant));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Existencia));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Rotacion));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Unitario));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Vta_Rvu_Periodo));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Falt_AntesInventario));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_DifImporte2doConteo));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Cto_Falt_DespuesInventario));
                    file.Write("{0},", Math.Round(item.SucCM.CtoFaltante_Entre_VtaPeriodo));
                    file.Write("{0},", Math.Round(item.SucCM.CtoFaltEntreCtoInventarioGral));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Pzas_Vendidas));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Pzas_MermadasPrevioInventarioGral));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_Pzas_MermadasInventarioFisico));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_MermasTotalesPeriodo));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_MermasPeriodoEntreVtaPeriodo));
                    file.Write("{0},", Math.Round(item.SucCM.SUC_MermasRegRotativo_VS_MermaInventarioGral));

                    //CB-SUCURSAL
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Vta));
                    // The SucCB values are written in the same member order as the SucCM block
                    // above, to line up with the SUC. CB headers.
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Md));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Ci));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Falt));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Total));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Vta_Neta));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Util_Op));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Mg_Op));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Util_Neta));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Mg_Neto));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cant));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Existencia));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Rotacion));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Unitario));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Vta_Rvu_Periodo));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Falt_AntesInventario));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_DifImporte2doConteo));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Cto_Falt_DespuesInventario));
                    file.Write("{0},", Math.Round(item.SucCB.CtoFaltante_Entre_VtaPeriodo));
                    file.Write("{0},", Math.Round(item.SucCB.CtoFaltEntreCtoInventarioGral));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Pzas_Vendidas));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Pzas_MermadasPrevioInventarioGral));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_Pzas_MermadasInventarioFisico));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_MermasTotalesPeriodo));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_MermasPeriodoEntreVtaPeriodo));
                    file.Write("{0},", Math.Round(item.SucCB.SUC_MermasRegRotativo_VS_MermaInventarioGral));

                    //FM-SUCURSAL
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Vta));
                    // The SucFM values are written in the same member order again, filling the
                    // last 26 columns.
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Md));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Ci));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Falt));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Total));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Vta_Neta));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Util_Op));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Mg_Op));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Util_Neta));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Mg_Neto));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cant));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Existencia));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Rotacion));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Unitario));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Vta_Rvu_Periodo));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Falt_AntesInventario));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_DifImporte2doConteo));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Cto_Falt_DespuesInventario));
                    file.Write("{0},", Math.Round(item.SucFM.CtoFaltante_Entre_VtaPeriodo));
                    file.Write("{0},", Math.Round(item.SucFM.CtoFaltEntreCtoInventarioGral));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Pzas_Vendidas));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Pzas_MermadasPrevioInventarioGral));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_Pzas_MermadasInventarioFisico));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_MermasTotalesPeriodo));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_MermasPeriodoEntreVtaPeriodo));
                    file.Write("{0},", Math.Round(item.SucFM.SUC_MermasRegRotativo_VS_MermaInventarioGral));

                    // Closes the row with the same platform line break as the header; the trailing
                    // comma after the last value stays, so rows keep the header's field count.
                    file.Write(separador);
                }

            }
        }
    }
}
