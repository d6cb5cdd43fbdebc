/*
 * Runs an Excel session through COM interop. The constructor starts Excel, adds one new workbook
 * and selects its first worksheet. The report builders then format and fill cells, and finish by
 * calling saveAndClose. Every sheet-level call acts on the worksheet held in the worksheet field,
 * which setSheet and setNameSheet replace. Sheet numbers are one-based, as in Excel's Worksheets
 * collection.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Drawing;

namespace Report
{
    public partial class XLSWriter
    {
        private Microsoft.Office.Interop.Excel.Application xlApp;
        private Microsoft.Office.Interop.Excel.Workbook workbook;
        private Microsoft.Office.Interop.Excel.Worksheet worksheet;
        /// <summary>
        /// Holds Type.Missing, passed wherever a COM optional argument is left out.
        /// </summary>
        private object misValue;

        private const int FIRST_SHEET = 1;

        /// <summary>
        /// Excel stays hidden unless visible is true. The first sheet is selected last, so every
        /// later cell call has a target.
        /// </summary>
        public XLSWriter(bool visible=false)
        {
            init();
            if(visible && isAvailable())
            {
                isVisible(visible);
            }
            this.setSheet(FIRST_SHEET);
        }

        private void init()
        {
            this.misValue = Type.Missing;
            xlApp = new Microsoft.Office.Interop.Excel.Application();
            if (isAvailable())
            {
                this.workbook = xlApp.Workbooks.Add(misValue);
            }
        }

        /// <summary>
        /// column is one-based (1 is column A). The format applies to the whole column, including
        /// the title and heading rows.
        /// </summary>
        public void setFormat(int column, string format)
        {
            Microsoft.Office.Interop.Excel.Range range = worksheet.Cells[1, column];
            range.EntireColumn.NumberFormat = format;
        }


        /***
         * Comprueba si Excel esta instalado y ha sido cargado correctamente.
         **/
        public bool isAvailable()
        {
            return xlApp != null;
        }

        /***
         * Guarda una copia del libro de trabajo en la ruta dada y cierra Excel
         * @param string path Ruta completa del archivo
         **/
        public void saveAndClose(string path)
        {
            this.workbook.Saved = true;
            // SaveCopyAs writes the workbook to path. The workbook and Excel are then closed, so
            // this writer can't be used afterwards.
            this.workbook.SaveCopyAs(path);
            workbook.Close(true, misValue, misValue);
            xlApp.Quit();
        }

        public void setDefaultFont(string fontFamily, int size)
        {
            xlApp.StandardFont = fontFamily;
            xlApp.StandardFontSize = size;
        }

        /***
         * Ajusta la visibilidad de la ventana XLS 
         **/
        public void isVisible(bool visible)
        {
            xlApp.Visible = visible;
        }

        public void addSheet()
        {
            // Appends the new sheet after the current last one. The current worksheet does not
            // change, so call setSheet with the new sheet count to write there.
            this.workbook.Sheets.Add(After: this.workbook.Sheets[this.workbook.Sheets.Count]);
        }


        public void setSheet(int numberSheet)
        {
            this.worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets.get_Item(numberSheet);
        }

        public void setNameSheet(int numberSheet, string name)
        {
            // Also makes the named sheet the current one for later writes.
            this.worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets.get_Item(numberSheet);
            this.worksheet.Name = name;
        }


        public void writeImageInCell(byte[] data, int row, float left)
        {
            // The image passes through one fixed file in the application directory, which is
            // overwritten on each call.
            string tmp_path = AppDomain.CurrentDomain.BaseDirectory + "tmp.jpg";
            System.IO.File.WriteAllBytes(tmp_path, data);
            System.Drawing.Image img = System.Drawing.Image.FromFile(tmp_path);

            
            float other_left = row * 15.43f - 13;
            float width = (float)(img.Width * 0.7);
            float height = (float)(img.Height * 0.7);

            float maxWidth = 70;
            float maxHeight = 70;


            if (width > maxWidth)
            {
                width = maxWidth;
            }
            if (height > maxHeight)
            {
                height = maxHeight;
            }


            if (System.IO.File.Exists(tmp_path))
            {
                Console.WriteLine("Funcion no añadida al proyecto");
            }
            else
            {
                this.writeTextInCell("A" + row, "No image: " + tmp_path, "");
            }
            // Image.FromFile keeps the file open until the image is disposed.
            img.Dispose();
        }



        /**
         * Retorna un mensaje acerca de lo que ha ocurrido con Excel
         * @returns string
         **/

        public string getError()
        {
            string r = "";
            if (xlApp == null)
            {
                r = "EXCEL could not be started. Check that your office installation and project references are correct.";
            }
            // This check comes last, so when both are null this message replaces the Excel one. An
            // empty result means neither check failed.
            if (worksheet == null)
            {
                r = "Worksheet could not be created. Check that your office installation and project references are correct.";
            }
            return r;
        }

    }
}
