using System.Drawing;

namespace Report
{
    public partial class XLSWriter
    {
        /***
         * Escribe texto en una celda de la hoja actual
         * @param string cell Celda, por ejemplo "A1"
         * @param string format Formato de numero de la celda; vacio deja el que tiene
         **/
        public void writeTextInCell(string cell, string text, string format = "")
        {
            Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(cell, misValue);
            // The format goes first, so that Excel reads the text under it.
            if (format != "")
            {
                range.NumberFormat = format;
            }
            range.Value2 = text;
        }

        /***
         * Escribe una clave numerica como texto ("@"), asi conserva sus ceros a la izquierda
         **/
        public void writeNumberAsTextInCell(string cell, string text)
        {
            writeTextInCell(cell, text, "@");
        }

        /***
         * Escribe un arreglo de datos en un solo paso; filas y columnas empiezan en 1
         **/
        public void writeInRange(int startRow, int startCol, int endRow, int endCol, object[,] data)
        {
            // An empty list gives an end row above the start row: there is nothing to write, and
            // Excel would otherwise fill the range above with #N/A.
            if (endRow < startRow)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(
                worksheet.Cells[startRow, startCol], worksheet.Cells[endRow, endCol]);
            range.Value2 = data;
        }

        public void mergeCells(string from, string to)
        {
            worksheet.get_Range(from, to).Merge(misValue);
        }

        public void boldTextCell(string from, string to)
        {
            worksheet.get_Range(from, to).Font.Bold = true;
        }

        public void centerHorizontalRange(string from, string to)
        {
            worksheet.get_Range(from, to).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
        }

        /***
         * Ajusta el ancho de la columna de la celda, en caracteres
         **/
        public void changeWidthCell(string cell, int colChars)
        {
            worksheet.get_Range(cell, misValue).ColumnWidth = colChars;
        }

        /***
         * Dibuja el borde inferior del rango con el color dado
         **/
        public void colorBorderBottom(string from, string to, Color color)
        {
            worksheet.get_Range(from, to).Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].Color =
                ColorTranslator.ToOle(color);
        }
    }
}
