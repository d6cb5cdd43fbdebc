/*
 * Builds a spreadsheet report for a date range with one row per record, holding product data and
 * three side-by-side blocks of branch figures read from each record's SucCM, SucCB and SucFM.
 * build runs the steps in order: header writes the banner rows and the row-5 column titles, then
 * moves the row cursor to 6. Next, body turns the record list into one 88-column grid of strings
 * and writes it from that row, and last the writer saves under the given name. The XLSWriter
 * instance and the row cursor are the shared state, and body relies on header having set the
 * cursor first.
 */
using System;
using System.Collections.Generic;
using Model.Entities;

namespace Report.RvuConsolidado
{
    /// <summary>
    /// Each instance owns one writer, which build saves and closes; nothing here opens another, so
    /// one instance yields one workbook.
    /// </summary>
    public class XlsReporteRegistroRVUConsolidado
    {
        /// <summary>
        /// Target of every write in header and body; it learns the output name only when
        /// saveAndClose is called.
        /// </summary>
        private XLSWriter xlsWriter;
        /// <summary>
        /// One-based sheet row where body starts its grid. It is 1 after construction and 6 after
        /// header, so calling the public body without header writes data from row 1, where the
        /// banner goes.
        /// </summary>
        private int row;
        /// <summary>
        /// Only prepares state; no cell is written until build or body runs.
        /// </summary>
        public XlsReporteRegistroRVUConsolidado()
        {
            xlsWriter = new XLSWriter(false);
            row = 1;
        }

        /// <summary>
        /// Returns true only when header, body and saveAndClose all finish without throwing. Any
        /// exception from them is caught, printed to the console and turned into false, so callers
        /// never see it. This includes a null list or a null branch object read in body. If header
        /// or body throws, saveAndClose is never reached.
        /// </summary>
        public bool build(string sucursal,List<RegistroRVUConsolidado> registros, DateTime from, DateTime to, string name)
        {
            bool result = false;
            try
            {
                // header must come first: it sets row to 6, which body reads to place the grid
                // under the titles in row 5.
                header(sucursal,from, to);
                body(registros, from, to);
                // Saving runs last, so it happens only after every cell has been set; the name
                // goes straight to the writer.
                xlsWriter.saveAndClose(name);
                result = true;
            }
            catch (Exception e)
            {
                // The exception object itself is the format argument, so the console line carries
                // its ToString text, stack trace included.
                Console.WriteLine("Error al generar xls: {0}", e);
            }
            return result;
        }

        /// <summary>
        /// Lays out rows 1 to 3 as a banner and row 5 as column titles; row 4 is left empty.
        /// </summary>
        void header(string sucursal,DateTime from, DateTime to)
        {
            // Rows 1 and 2 are each split into three merged bands, A–E, F–V and W–AD, and row 3 is
            // one band over A–AD. Merging stops at AD, column 30, while the titles in row 5 run to
            // CJ, column 88.
            xlsWriter.mergeCells("A1", "E1");
            xlsWriter.mergeCells("F1", "V1");
            xlsWriter.mergeCells("W1", "AD1");
            xlsWriter.mergeCells("A2", "E2");
            xlsWriter.mergeCells("F2", "V2");
            xlsWriter.mergeCells("W2", "AD2");
            xlsWriter.mergeCells("A3", "AD3");
            // Bold covers the whole A1:AD3 rectangle, while centering is applied only to rows 1
            // and 2.
            xlsWriter.boldTextCell("A1", "AD3");
            xlsWriter.centerHorizontalRange("A1", "AD1");
            xlsWriter.centerHorizontalRange("A2", "AD2");
            // A1 is a fixed text line; string.Format with no arguments just returns the text
            // unchanged.
            xlsWriter.writeTextInCell("A1",
                string.Format("Empresa Ejemplo"), "");
            // Period line with both dates in the current culture's short date form, so the same
            // range prints differently on machines with other regional settings.
            xlsWriter.writeTextInCell("A2",
                string.Format("Del {0} Al {1}", from.ToShortDateString(), to.ToShortDateString()), "");
            // W1 is the run date from the local clock, not a date from the requested range.
            xlsWriter.writeTextInCell("W1",
                 string.Format("{0}", DateTime.Now.ToShortDateString()), "");
                  // W2 shows the branch text exactly as passed to build; a null sucursal formats
                  // to an empty cell.
                  xlsWriter.writeTextInCell("W2",
                string.Format("{0}", sucursal), "");
                // F2 sits in the merged F–V band of row 2, between the period in A2 and the branch
                // in W2.
                xlsWriter.writeTextInCell("F2",
                string.Format("Reporte de Ventas y Utilidades por Codigo"), "");
            xlsWriter.setFormat(1, "MM/DD/YYYY");
            xlsWriter.setFormat(2, "MM/DD/YYYY");
            // Row 5 titles, one per grid column, with column number equal to grid index + 1. A to
            // J hold the period and product data (indexes 0 to 9), K to AJ the SucCM block (10 to
            // 35) and AK to BJ the SucCB block (36 to 61). For example, index 36 is column 37,
            // which is AK. Titles and data are placed separately, so adding or moving a title
            // needs the same shift in body's indexes and grid width.
            xlsWriter.writeTextInCell("A5", "Del,", "");
            xlsWriter.writeTextInCell("B5", "Al,", "");
            xlsWriter.writeTextInCell("C5", "Codigo,", "");
            xlsWriter.writeTextInCell("D5", "Descrip,", "");
            xlsWriter.writeTextInCell("E5", "DD,", "");
            xlsWriter.writeTextInCell("F5", "Linea,", "");
            xlsWriter.writeTextInCell("G5", "Lin,", "");
            xlsWriter.writeTextInCell("H5", "Familia,", "");
            xlsWriter.writeTextInCell("I5", "Proveedor,", "");
            xlsWriter.writeTextInCell("J5", "Costo Ultimo,", "");
            xlsWriter.writeTextInCell("K5", "Cto_Vta (SUC. CM),", "");
            xlsWriter.writeTextInCell("L5", "Cto_Md (SUC. CM),", "");
            xlsWriter.writeTextInCell("M5", "Cto_Ci (SUC. CM),", "");
            xlsWriter.writeTextInCell("N5", "Cto_Falt (SUC. CM),", "");
            xlsWriter.writeTextInCell("O5", "Cto_Total (SUC. CM),", "");
            xlsWriter.writeTextInCell("P5", "Vta_Neta (SUC. CM),", "");
            xlsWriter.writeTextInCell("Q5", "Util_Op (SUC. CM),", "");
            xlsWriter.writeTextInCell("R5", "Mg_Op (SUC. CM),", "");
            xlsWriter.writeTextInCell("S5", "Util_Neta (SUC. CM),", "");
            xlsWriter.writeTextInCell("T5", "Mg_Neto (SUC. CM),", "");
            xlsWriter.writeTextInCell("U5", "Cant (SUC. CM),", "");
            xlsWriter.writeTextInCell("V5", "Existencia (SUC. CM),", "");
            xlsWriter.writeTextInCell("W5", "Rotacion (SUC. CM),", "");
            xlsWriter.writeTextInCell("X5", "Cto Unitario (SUC. CM),", "");
            xlsWriter.writeTextInCell("Y5", "Vta Rvu_Periodo (SUC. CM),", "");
            xlsWriter.writeTextInCell("Z5", "Cto Falt Antes Inventario (SUC. CM),", "");
            xlsWriter.writeTextInCell("AA5", "Dif Importe 2do Conteo (SUC. CM)", "");
            xlsWriter.writeTextInCell("AB5", "Cto Falt DespuesInventario (SUC. CM)", "");
            xlsWriter.writeTextInCell("AC5", "CtoFaltante/VtaPeriodo (SUC. CM)", "");
            xlsWriter.writeTextInCell("AD5", "CtoFalt/CtoInventarioGral (SUC. CM)", "");
            xlsWriter.writeTextInCell("AE5", "Pzas Vendidas (SUC. CM)", "");
            xlsWriter.writeTextInCell("AF5", "Pzas Mermadas Previo Inventario Gral. (SUC. CM)", "");
            xlsWriter.writeTextInCell("AG5", "Pzas Mermadas Inventario Fisico (SUC. CM)", "");
            xlsWriter.writeTextInCell("AH5", "Mermas Totales Periodo (SUC. CM)", "");
            xlsWriter.writeTextInCell("AI5", "MermasPeriodo/VtaPeriodo (SUC. CM)", "");
            xlsWriter.writeTextInCell("AJ5", "MermasRegRotativo VS MermaInventarioGral (SUC. CM)", "");
            // The SucCB block repeats the 26 titles of K to AJ with another branch tag, and body
            // fills it in the same field order.
            xlsWriter.writeTextInCell("AK5", "Cto_Vta (SUC. CB),", "");
            xlsWriter.writeTextInCell("AL5", "Cto_Md (SUC. CB),", "");
            xlsWriter.writeTextInCell("AM5", "Cto_Ci (SUC. CB),", "");
            xlsWriter.writeTextInCell("AN5", "Cto_Falt (SUC. CB),", "");
            xlsWriter.writeTextInCell("AO5", "Cto_Total (SUC. CB),", "");
            xlsWriter.writeTextInCell("AP5", "Vta_Neta (SUC. CB),", "");
            xlsWriter.writeTextInCell("AQ5", "Util_Op (SUC. CB),", "");
            xlsWriter.writeTextInCell("AR5", "Mg_Op (SUC. CB),", "");
            xlsWriter.writeTextInCell("AS5", "Util_Neta (SUC. CB),", "");
            xlsWriter.writeTextInCell("AT5", "Mg_Neto (SUC. CB),", "");
            xlsWriter.writeTextInCell("AU5", "Cant (SUC. CB),", "");
            xlsWriter.writeTextInCell("AV5", "Existencia (SUC. CB),", "");
            xlsWriter.writeTextInCell("AW5", "Rotacion (SUC. CB),", "");
            xlsWriter.writeTextInCell("AX5", "Cto Unitario (SUC. CB),", "");
            xlsWriter.writeTextInCell("AY5", "Vta Rvu_Periodo (SUC. CB),", "");
            xlsWriter.writeTextInCell("AZ5", "Cto Falt Antes Inventario (SUC. CB),", "");
            xlsWriter.writeTextInCell("BA5", "Dif Importe 2do Conteo (SUC. CB)", "");
            xlsWriter.writeTextInCell("BB5", "Cto Falt DespuesInventario (SUC. CB)", "");
            xlsWriter.writeTextInCell("BC5", "CtoFaltante/VtaPeriodo (SUC. CB)", "");
            xlsWriter.writeTextInCell("BD5", "CtoFalt/CtoInventarioGral (SUC. CB)", "");
            xlsWriter.writeTextInCell("BE5", "Pzas Vendidas (SUC. CB)", "");
            xlsWriter.writeTextInCell("BF5", "Pzas Mermadas Previo Inventario Gral. (SUC. CB)", "");
            xlsWriter.writeTextInCell("BG5", "Pzas Mermadas Inventario Fisico (SUC. CB)", "");
            xlsWriter.writeTextInCell("BH5", "Mermas Totales Periodo (SUC. CB)", "");
            xlsWriter.writeTextInCell("BI5", "MermasPeriodo/VtaPeriodo (SUC. CB)", "");
            xlsWriter.writeTextInCell("BJ5", "MermasRegRotativo VS MermaInventarioGral (SUC. CB)", "");
            // Titles BK to CJ head the SucFM block, with the same labels as AK to BJ. body() fills
            // indexes 62 to 87 from SucFM.
            xlsWriter.writeTextInCell("BK5", "Cto_Vta (SUC. FM),", "");
            xlsWriter.writeTextInCell("BL5", "Cto_Md (SUC. FM),", "");
            xlsWriter.writeTextInCell("BM5", "Cto_Ci (SUC. FM),", "");
            xlsWriter.writeTextInCell("BN5", "Cto_Falt (SUC. FM),", "");
            xlsWriter.writeTextInCell("BO5", "Cto_Total (SUC. FM),", "");
            xlsWriter.writeTextInCell("BP5", "Vta_Neta (SUC. FM),", "");
            xlsWriter.writeTextInCell("BQ5", "Util_Op (SUC. FM),", "");
            xlsWriter.writeTextInCell("BR5", "Mg_Op (SUC. FM),", "");
            xlsWriter.writeTextInCell("BS5", "Util_Neta (SUC. FM),", "");
            xlsWriter.writeTextInCell("BT5", "Mg_Neto (SUC. FM),", "");
            xlsWriter.writeTextInCell("BU5", "Cant (SUC. FM),", "");
            xlsWriter.writeTextInCell("BV5", "Existencia (SUC. FM),", "");
            xlsWriter.writeTextInCell("BW5", "Rotacion (SUC. FM),", "");
            xlsWriter.writeTextInCell("BX5", "Cto Unitario (SUC. FM),", "");
            xlsWriter.writeTextInCell("BY5", "Vta Rvu_Periodo (SUC. FM),", "");
            xlsWriter.writeTextInCell("BZ5", "Cto Falt Antes Inventario (SUC. FM),", "");
            xlsWriter.writeTextInCell("CA5", "Dif Importe 2do Conteo (SUC. FM)", "");
            xlsWriter.writeTextInCell("CB5", "Cto Falt DespuesInventario (SUC. FM)", "");
            xlsWriter.writeTextInCell("CC5", "CtoFaltante/VtaPeriodo (SUC. FM)", "");
            xlsWriter.writeTextInCell("CD5", "CtoFalt/CtoInventarioGral (SUC. FM)", "");
            xlsWriter.writeTextInCell("CE5", "Pzas Vendidas (SUC. FM)", "");
            xlsWriter.writeTextInCell("CF5", "Pzas Mermadas Previo Inventario Gral. (SUC. FM)", "");
            xlsWriter.writeTextInCell("CG5", "Pzas Mermadas Inventario Fisico (SUC. FM)", "");
            xlsWriter.writeTextInCell("CH5", "Mermas Totales Periodo (SUC. FM)", "");
            xlsWriter.writeTextInCell("CI5", "MermasPeriodo/VtaPeriodo (SUC. FM)", "");
            xlsWriter.writeTextInCell("CJ5", "MermasRegRotativo VS MermaInventarioGral (SUC. FM)", "");

            // Data begins one row under the titles; body reads this value as its first row.
            row = 6;
        }

        /// <summary>
        /// Fills a single object grid from the records and sends it to the writer in one call. The
        /// list must not be null. Every record's SucCM, SucCB and SucFM must be set, since their
        /// fields are read without a null check.
        /// </summary>
        public void body(List<RegistroRVUConsolidado> registros, DateTime from, DateTime to)
        {
            // One grid row per record and one column per row-5 title, where A to CJ is 88 columns.
            // Rows are filled in list order, so the sheet keeps the list's order, and an empty
            // list gives a zero-row grid.
            object[,] data = new object[registros.Count, 88];
            // Grid row of the current record, kept by hand because foreach gives no position.
            int index = 0;
            foreach (var registro in registros)
            {
                // The period is repeated on every data row, so each row carries its own Del and Al
                // values.
                data[index, 0] = string.Format("{0}", from.ToShortDateString());
                data[index, 1] = string.Format("{0}", to.ToShortDateString());
                // Every cell goes through string.Format, so the grid holds only strings. A null
                // property becomes an empty string, and numbers follow the current culture, e.g.
                // 12.5 shows as 12,5 where the decimal separator is a comma.
                data[index, 2] = string.Format("{0}", registro.Codigo);
                data[index, 3] = string.Format("{0}", registro.Descripcion);
                data[index, 4] = string.Format("{0}", registro.DD);
                data[index, 5] = string.Format("{0}", registro.Linea);
                data[index, 6] = string.Format("{0}", registro.Lin);
                data[index, 7] = string.Format("{0}", registro.Familia);
                data[index, 8] = string.Format("{0}", registro.Proveedor);
                data[index, 9] = string.Format("{0}", registro.CostoUltimo);
                // Indexes 10 to 35 read SucCM in a fixed field order matching titles K to AJ.
                // Swapping two lines here would swap the figures under those titles with no error
                // raised.
                data[index, 10] = string.Format("{0}", registro.SucCM.SUC_Cto_Vta);//Cto_Vta 
                data[index, 11] = string.Format("{0}", registro.SucCM.SUC_Cto_Md);//Cto_Md 
                data[index, 12] = string.Format("{0}", registro.SucCM.SUC_Cto_Ci);//Cto_Ci 
                data[index, 13] = string.Format("{0}", registro.SucCM.SUC_Cto_Falt);//Cto_Falt 
                data[index, 14] = string.Format("{0}", registro.SucCM.SUC_Cto_Total);//Cto_Total 
                data[index, 15] = string.Format("{0}", registro.SucCM.SUC_Vta_Neta);//Vta_Neta
                data[index, 16] = string.Format("{0}", registro.SucCM.SUC_Util_Op);//Util_Op 
                data[index, 17] = string.Format("{0}", registro.SucCM.SUC_Mg_Op);//Mg_Op 
                data[index, 18] = string.Format("{0}", registro.SucCM.SUC_Util_Neta);//Util_Neta 
                data[index, 19] = string.Format("{0}", registro.SucCM.SUC_Mg_Neto);//Mg_Neto 
                data[index, 20] = string.Format("{0}", registro.SucCM.SUC_Cant);//Cant
                data[index, 21] = string.Format("{0}", registro.SucCM.SUC_Existencia);//Existencia 
                data[index, 22] = string.Format("{0}", registro.SucCM.SUC_Rotacion);//Rotacion 
                data[index, 23] = string.Format("{0}", registro.SucCM.SUC_Cto_Unitario);//Cto Unitario
                data[index, 24] = string.Format("{0}", registro.SucCM.SUC_Vta_Rvu_Periodo);//Vta Rvu_Periodo 
                data[index, 25] = string.Format("{0}", registro.SucCM.SUC_Cto_Falt_AntesInventario);//Cto Falt Antes Inventario 
                data[index, 26] = string.Format("{0}", registro.SucCM.SUC_DifImporte2doConteo);
                data[index, 27] = string.Format("{0}", registro.SucCM.SUC_Cto_Falt_DespuesInventario);
                data[index, 28] = string.Format("{0}", registro.SucCM.CtoFaltante_Entre_VtaPeriodo);
                data[index, 29] = string.Format("{0}", registro.SucCM.CtoFaltEntreCtoInventarioGral);
                data[index, 30] = string.Format("{0}", registro.SucCM.SUC_Pzas_Vendidas);
                data[index, 31] = string.Format("{0}", registro.SucCM.SUC_Pzas_MermadasPrevioInventarioGral);
                data[index, 32] = string.Format("{0}", registro.SucCM.SUC_Pzas_MermadasInventarioFisico);
                data[index, 33] = string.Format("{0}", registro.SucCM.SUC_MermasTotalesPeriodo);
                data[index, 34] = string.Format("{0}", registro.SucCM.SUC_MermasPeriodoEntreVtaPeriodo);
                data[index, 35] = string.Format("{0}", registro.SucCM.SUC_MermasRegRotativo_VS_MermaInventarioGral);
                // Indexes 36 to 61 repeat the same 26 fields from SucCB, so index n here matches
                // index n - 26 in the SucCM block. For example, 36 and 10 are both SUC_Cto_Vta.
                data[index, 36] = string.Format("{0}", registro.SucCB.SUC_Cto_Vta);//AK 
                data[index, 37] = string.Format("{0}", registro.SucCB.SUC_Cto_Md);//AL
                data[index, 38] = string.Format("{0}", registro.SucCB.SUC_Cto_Ci);//AM
                data[index, 39] = string.Format("{0}", registro.SucCB.SUC_Cto_Falt);//AN
                data[index, 40] = string.Format("{0}", registro.SucCB.SUC_Cto_Total);//AO
                data[index, 41] = string.Format("{0}", registro.SucCB.SUC_Vta_Neta);//AP
                data[index, 42] = string.Format("{0}", registro.SucCB.SUC_Util_Op);//AQ
                data[index, 43] = string.Format("{0}", registro.SucCB.SUC_Mg_Op);//AR
                data[index, 44] = string.Format("{0}", registro.SucCB.SUC_Util_Neta);//AS
                data[index, 45] = string.Format("{0}", registro.SucCB.SUC_Mg_Neto);//AT
                data[index, 46] = string.Format("{0}", registro.SucCB.SUC_Cant);//AU
                data[index, 47] = string.Format("{0}", registro.SucCB.SUC_Existencia);//AV
                data[index, 48] = string.Format("{0}", registro.SucCB.SUC_Rotacion);//AW
                data[index, 49] = string.Format("{0}", registro.SucCB.SUC_Cto_Unitario);//AX
                data[index, 50] = string.Format("{0}", registro.SucCB.SUC_Vta_Rvu_Periodo);//AY
                data[index, 51] = string.Format("{0}", registro.SucCB.SUC_Cto_Falt_AntesInventario);//AZ
                data[index, 52] = string.Format("{0}", registro.SucCB.SUC_DifImporte2doConteo);//BA
                data[index, 53] = string.Format("{0}", registro.SucCB.SUC_Cto_Falt_DespuesInventario);//BB
                data[index, 54] = string.Format("{0}", registro.SucCB.CtoFaltante_Entre_VtaPeriodo);//BC
                data[index, 55] = string.Format("{0}", registro.SucCB.CtoFaltEntreCtoInventarioGral);//BD
                data[index, 56] = string.Format("{0}", registro.SucCB.SUC_Pzas_Vendidas);//BE
                data[index, 57] = string.Format("{0}", registro.SucCB.SUC_Pzas_MermadasPrevioInventarioGral);//BF
                data[index, 58] = string.Format("{0}", registro.SucCB.SUC_Pzas_MermadasInventarioFisico);//BG
                data[index, 59] = string.Format("{0}", registro.SucCB.SUC_MermasTotalesPeriodo);//BH
                data[index, 60] = string.Format("{0}", registro.SucCB.SUC_MermasPeriodoEntreVtaPeriodo);//BI
                data[index, 61] = string.Format("{0}", registro.SucCB.SUC_MermasRegRotativo_VS_MermaInventarioGral);
                // Indexes 62 to 87 take the SucFM figures, in the same order as 36 to 61, under
                // titles BK to CJ.
                data[index, 62] = string.Format("{0}", registro.SucFM.SUC_Cto_Vta);//Cto_Vta 
                data[index, 63] = string.Format("{0}", registro.SucFM.SUC_Cto_Md);//Cto_Md 
                data[index, 64] = string.Format("{0}", registro.SucFM.SUC_Cto_Ci);//Cto_Ci 
                data[index, 65] = string.Format("{0}", registro.SucFM.SUC_Cto_Falt);//Cto_Falt 
                data[index, 66] = string.Format("{0}", registro.SucFM.SUC_Cto_Total);//Cto_Total 
                data[index, 67] = string.Format("{0}", registro.SucFM.SUC_Vta_Neta);//Vta_Neta 
                data[index, 68] = string.Format("{0}", registro.SucFM.SUC_Util_Op);//Util_Op 
                data[index, 69] = string.Format("{0}", registro.SucFM.SUC_Mg_Op);//Mg_Op 
                data[index, 70] = string.Format("{0}", registro.SucFM.SUC_Util_Neta);//Util_Neta 
                data[index, 71] = string.Format("{0}", registro.SucFM.SUC_Mg_Neto);//Mg_Neto 
                data[index, 72] = string.Format("{0}", registro.SucFM.SUC_Cant);//Cant 
                data[index, 73] = string.Format("{0}", registro.SucFM.SUC_Existencia);//Existencia 
                data[index, 74] = string.Format("{0}", registro.SucFM.SUC_Rotacion);//Rotacion 
                data[index, 75] = string.Format("{0}", registro.SucFM.SUC_Cto_Unitario);//Cto Unitario 
                data[index, 76] = string.Format("{0}", registro.SucFM.SUC_Vta_Rvu_Periodo);//Vta Rvu_Periodo 
                data[index, 77] = string.Format("{0}", registro.SucFM.SUC_Cto_Falt_AntesInventario);//Cto Falt Antes Inventario
                data[index, 78] = string.Format("{0}", registro.SucFM.SUC_DifImporte2doConteo);
                data[index, 79] = string.Format("{0}", registro.SucFM.SUC_Cto_Falt_DespuesInventario);
                data[index, 80] = string.Format("{0}", registro.SucFM.CtoFaltante_Entre_VtaPeriodo);
                data[index, 81] = string.Format("{0}", registro.SucFM.CtoFaltEntreCtoInventarioGral);
                data[index, 82] = string.Format("{0}", registro.SucFM.SUC_Pzas_Vendidas);
                data[index, 83] = string.Format("{0}", registro.SucFM.SUC_Pzas_MermadasPrevioInventarioGral);
                data[index, 84] = string.Format("{0}", registro.SucFM.SUC_Pzas_MermadasInventarioFisico);
                data[index, 85] = string.Format("{0}", registro.SucFM.SUC_MermasTotalesPeriodo);
                data[index, 86] = string.Format("{0}", registro.SucFM.SUC_MermasPeriodoEntreVtaPeriodo);
                data[index, 87] = string.Format("{0}", registro.SucFM.SUC_MermasRegRotativo_VS_MermaInventarioGral);
                // Moves to the next grid row only after all 88 cells of this record are set.
                index++;
            }
            // Writes the whole grid in one call, from (row, 1) to (row + count - 1, 88). With row
            // 6 and three records that is rows 6 to 8, columns A to CJ. With no records the end
            // row comes out as 5, one above the start.
            xlsWriter.writeInRange(row, 1, row + registros.Count - 1, 88, data);
        }
    }
}
