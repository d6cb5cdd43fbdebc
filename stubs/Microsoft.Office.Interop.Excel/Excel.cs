// Stand-in for Microsoft.Office.Interop.Excel, Excel's COM interop API. Excel is a host program
// that can't run here: this is not Excel, it only lets Report's XLSWriter run. It holds just the
// members XLSWriter calls and hands every workbook on to ClosedXML, which writes the .xlsx.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign
    {
        xlHAlignCenter = -4108
    }

    public enum XlBordersIndex
    {
        xlEdgeBottom = 9
    }

    /// <summary>An Excel session. There is always one here, with no window.</summary>
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }

        public bool Visible { get; set; }

        /// <summary>The font of workbooks added after it is set, and of those already open.</summary>
        public string StandardFont
        {
            set { standardFont = value; Workbooks.applyStandardFont(); }
        }

        public double StandardFontSize
        {
            set { standardFontSize = value; Workbooks.applyStandardFont(); }
        }

        internal string standardFont = XLWorkbook.DefaultStyle.Font.FontName;
        internal double standardFontSize = XLWorkbook.DefaultStyle.Font.FontSize;

        /// <summary>Ends the session: every workbook still open is closed unsaved.</summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.open.ToList())
            {
                workbook.Close(false);
            }
        }
    }

    public class Workbooks
    {
        private readonly Application application;

        internal readonly List<Workbook> open = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>A new workbook with one empty sheet, as Excel makes it.</summary>
        public Workbook Add(object Template)
        {
            Workbook workbook = new Workbook(this);
            open.Add(workbook);
            workbook.Sheets.Add();
            applyStandardFont();
            return workbook;
        }

        internal void applyStandardFont()
        {
            foreach (Workbook workbook in open)
            {
                workbook.setFont(application.standardFont, application.standardFontSize);
            }
        }
    }

    public class Workbook
    {
        private readonly Workbooks workbooks;

        internal Workbook(Workbooks workbooks)
        {
            this.workbooks = workbooks;
            Book = new XLWorkbook();
            Sheets = new Sheets(this);
        }

        internal XLWorkbook Book { get; }

        public Sheets Sheets { get; }

        public Sheets Worksheets => Sheets;

        public bool Saved { get; set; }

        /// <summary>
        /// Writes the workbook to Filename as .xlsx, whatever the name's extension, and leaves it
        /// open.
        /// </summary>
        public void SaveCopyAs(object Filename)
        {
            using (FileStream stream = new FileStream((string)Filename, FileMode.Create, FileAccess.Write))
            {
                Book.SaveAs(stream);
            }
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            workbooks.open.Remove(this);
            Book.Dispose();
        }

        internal void setFont(string name, double size)
        {
            Book.Style.Font.FontName = name;
            Book.Style.Font.FontSize = size;
            foreach (IXLWorksheet sheet in Book.Worksheets)
            {
                sheet.Style.Font.FontName = name;
                sheet.Style.Font.FontSize = size;
            }
        }
    }

    /// <summary>A workbook's sheets, numbered from 1.</summary>
    public class Sheets
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => workbook.Book.Worksheets.Count;

        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public object this[object Index] => get_Item(Index);

        public object get_Item(object Index)
        {
            return new Worksheet(workbook.Book.Worksheet((int)Index));
        }

        /// <summary>Adds a sheet named SheetN after the sheet given, else as the first.</summary>
        public object Add(object After = null)
        {
            int position = After is Worksheet after ? after.Sheet.Position + 1 : 1;
            int number = Count + 1;
            while (workbook.Book.Worksheets.Contains("Sheet" + number))
            {
                number++;
            }
            return new Worksheet(workbook.Book.Worksheets.Add("Sheet" + number, position));
        }
    }

    public class Worksheet
    {
        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        internal IXLWorksheet Sheet { get; }

        public string Name
        {
            set { Sheet.Name = value; }
        }

        /// <summary>Every cell of the sheet; index it with [row, column] for one cell.</summary>
        public Range Cells => new Range(Sheet.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber));

        /// <summary>
        /// The range between two corners, each an A1 address or a Range; one corner gives that
        /// cell.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            IXLRange first = corner(Cell1);
            IXLRange last = Cell2 is string || Cell2 is Range ? corner(Cell2) : first;
            return new Range(Sheet.Range(first.RangeAddress.FirstAddress, last.RangeAddress.LastAddress));
        }

        private IXLRange corner(object cell)
        {
            return cell is Range range ? range.Target : Sheet.Range((string)cell);
        }
    }

    public class Range
    {
        internal Range(IXLRange target, bool entireColumns = false)
        {
            Target = target;
            this.entireColumns = entireColumns;
        }

        internal IXLRange Target { get; }

        // Styles of whole columns go to the columns themselves, not to each of their cells.
        private readonly bool entireColumns;

        private IXLStyle Style => entireColumns
            ? Target.Worksheet.Columns(Target.RangeAddress.FirstAddress.ColumnNumber, Target.RangeAddress.LastAddress.ColumnNumber).Style
            : Target.Style;

        public Range this[object RowIndex, object ColumnIndex] =>
            new Range(Target.Cell((int)RowIndex, (int)ColumnIndex).AsRange());

        /// <summary>The whole columns that the range spans.</summary>
        public Range EntireColumn => new Range(Target, true);

        /// <summary>
        /// Sets every cell: one value fills them all, an array goes cell by cell from the top-left
        /// corner, and cells beyond the array get #N/A, as in Excel.
        /// </summary>
        public object Value2
        {
            set
            {
                object[,] data = value as object[,];
                foreach (IXLCell cell in Target.Cells(false))
                {
                    int row = cell.Address.RowNumber - Target.RangeAddress.FirstAddress.RowNumber;
                    int column = cell.Address.ColumnNumber - Target.RangeAddress.FirstAddress.ColumnNumber;
                    if (data == null)
                    {
                        cell.Value = XLCellValue.FromObject(value);
                    }
                    else if (row < data.GetLength(0) && column < data.GetLength(1))
                    {
                        cell.Value = XLCellValue.FromObject(data[row, column]);
                    }
                    else
                    {
                        cell.Value = XLError.NoValueAvailable;
                    }
                }
            }
        }

        public object NumberFormat
        {
            set { Style.NumberFormat.Format = (string)value; }
        }

        /// <summary>Only centring is asked for.</summary>
        public object HorizontalAlignment
        {
            set
            {
                if ((XlHAlign)value == XlHAlign.xlHAlignCenter)
                {
                    Target.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                }
            }
        }

        /// <summary>The width, in characters, of the range's columns.</summary>
        public object ColumnWidth
        {
            set
            {
                foreach (IXLRangeColumn column in Target.Columns())
                {
                    column.WorksheetColumn().Width = Convert.ToDouble(value);
                }
            }
        }

        public Font Font => new Font(this);

        public Borders Borders => new Borders(this);

        public object Merge(object Across = null)
        {
            Target.Merge();
            return null;
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public object Bold
        {
            set { range.Target.Style.Font.Bold = (bool)value; }
        }
    }

    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index] => new Border(range);
    }

    /// <summary>The bottom edge of a range, the one border XLSWriter draws.</summary>
    public class Border
    {
        private readonly Range range;

        internal Border(Range range)
        {
            this.range = range;
        }

        /// <summary>The edge's colour as an OLE colour; setting it draws a thin line.</summary>
        public object Color
        {
            set
            {
                IXLStyle style = range.Target.LastRow().Style;
                style.Border.BottomBorder = XLBorderStyleValues.Thin;
                style.Border.BottomBorderColor = XLColor.FromColor(ColorTranslator.FromOle(Convert.ToInt32(value)));
            }
        }
    }
}
