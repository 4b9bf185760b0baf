// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel): only the types and members
// this project calls, handing the work on to NPOI. Workbooks.Open reads the .xls template, cell writes
// go into that workbook, and showing Excel (Visible = true), where the user would now see the filled
// workbook, writes it to a new file in the temp folder and prints that file's path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>Showing Excel: each workbook opened by this application is written to
        /// "&lt;template name&gt; &lt;yyyyMMdd-HHmmss-fff&gt;.xls" in the temp folder.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (!value) return;
                foreach (Workbook wb in Workbooks.Opened)
                {
                    string file = Path.Combine(Path.GetTempPath(), wb.Name + " " + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".xls");
                    using (FileStream fs = new FileStream(file, FileMode.Create)) wb.Book.Write(fs);
                    Console.WriteLine(file);
                }
            }
        }

        bool visible;

        /// <summary>Hands Excel over to the user; nothing to do without a running Excel.</summary>
        public bool UserControl { get; set; }

        /// <summary>No prompt can be shown without a running Excel.</summary>
        public bool DisplayAlerts { get; set; }

        /// <summary>Closes Excel: the opened workbooks are dropped unsaved.</summary>
        public void Quit()
        {
            Workbooks.Opened.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Opened = new List<Workbook>();

        public Workbook Open(string Filename)
        {
            Workbook wb;
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                wb = new Workbook(new HSSFWorkbook(fs), Path.GetFileNameWithoutExtension(Filename.Substring(Filename.LastIndexOfAny(new[] { '\\', '/' }) + 1)));
            Opened.Add(wb);
            return wb;
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            return Open(Filename);
        }
    }

    public class _Workbook
    {
        internal readonly IWorkbook Book;
        internal readonly string Name;

        internal _Workbook(IWorkbook book, string name) { Book = book; Name = name; }

        public Sheets Sheets { get { return new Sheets(Book); } }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(IWorkbook book, string name) : base(book, name) { }
    }

    public class Sheets
    {
        private readonly IWorkbook book;

        internal Sheets(IWorkbook book) { this.book = book; }

        /// <summary>Sheets are numbered from 1.</summary>
        public Worksheet this[object Index] { get { return new Worksheet(book.GetSheetAt(Convert.ToInt32(Index) - 1)); } }
    }

    public class _Worksheet
    {
        internal readonly ISheet Sheet;

        internal _Worksheet(ISheet sheet) { Sheet = sheet; }

        public Range Cells { get { return new Range(Sheet); } }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(ISheet sheet) : base(sheet) { }
    }

    public class Range
    {
        private readonly ISheet sheet;

        internal Range(ISheet sheet) { this.sheet = sheet; }

        /// <summary>Cells[row, column] = value, both numbered from 1: text stays text, numbers become
        /// numeric cells, null and DBNull leave the cell blank.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            set
            {
                int r = Convert.ToInt32(RowIndex) - 1, c = Convert.ToInt32(ColumnIndex) - 1;
                IRow row = sheet.GetRow(r) ?? sheet.CreateRow(r);
                ICell cell = row.GetCell(c) ?? row.CreateCell(c);
                if (value == null || value is DBNull) cell.SetBlank();
                else if (value is string) cell.SetCellValue((string)value);
                else cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
