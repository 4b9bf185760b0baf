using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace FinMon
{
    /// <summary>
    /// One cell of a form table: a header caption or a value of the form.
    /// </summary>
    public class TemplateCell
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// A report form as a cell array of nTotalRows x nTotalColumns, headers included: the top
    /// nHeaderRows rows and the left nHeaderColumns columns are captions, the rest are values.
    /// Grid indices equal cell indices. The derived class sets the sizes, then Open reads the
    /// layout workbook and CreateTemplate builds the cells from one of its sheets.
    /// </summary>
    public class FormTemplate
    {
        // Sheet row where the table's first header row stands.
        protected int _hrowoffset;
        public int nHeaderRows, nHeaderColumns, nTotalRows, nTotalColumns;
        public TemplateCell[,] mycells;
        IWorkbook workbook;

        public FormTemplate()
        {
        }

        /// <summary>
        /// A table with no layout workbook: the cells are built at once, with empty headers.
        /// </summary>
        public FormTemplate(int headerRows, int headerColumns, int totalRows, int totalColumns)
        {
            nHeaderRows = headerRows;
            nHeaderColumns = headerColumns;
            nTotalRows = totalRows;
            nTotalColumns = totalColumns;
            CreateTemplate(0);
        }

        public void Open(string path)
        {
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                workbook = new HSSFWorkbook(file);
            }
        }

        /// <summary>
        /// Builds the cell array; with a workbook open, the header rows and header columns take
        /// the text of the sheet's cells, starting _hrowoffset rows into the sheet.
        /// </summary>
        public void CreateTemplate(int sheetIndex)
        {
            mycells = new TemplateCell[nTotalRows, nTotalColumns];
            ISheet sheet = workbook == null ? null : workbook.GetSheetAt(sheetIndex);
            for (int r = 0; r < nTotalRows; r++)
            {
                IRow row = sheet == null ? null : sheet.GetRow(_hrowoffset + r);
                for (int c = 0; c < nTotalColumns; c++)
                {
                    mycells[r, c] = new TemplateCell();
                    ICell cell = row == null ? null : row.GetCell(c);
                    if (cell != null && (r < nHeaderRows || c < nHeaderColumns) && cell.ToString() != "")
                    {
                        mycells[r, c].Value = cell.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Empties the value cells and keeps the header rows and columns.
        /// </summary>
        public virtual void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                for (int c = nHeaderColumns; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            }
        }
    }
}
