using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FinMon;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        // The report forms behind the grids (Tables.cs). Sizes: header rows, header columns, then
        // totals with the headers included; the header captions are the columns the saver writes.
        // Forms with two header rows and one label column (pos p is row p + 2):
        FormTemplate mainReportTable = new FormTemplate(2, 1, 67, 2).Heads("SrChisl");
        FormTemplate podushnormTable = new FormTemplate(2, 1, 67, 2).Heads("PodushNorm");
        // myselect3 fills row j from row j - 1 of grids 17 and 18 and leaves the last row (66).
        FormTemplate sumPoSchetuTable = new FormTemplate(2, 1, 67, 6).Heads("SumPoSchetu", "NaSobstvDeyat", "DlyaDrugih", "IzDrugih", "Itogo");
        FormTemplate sumPoSchetuPTable = new FormTemplate(1, 1, 66, 5).Heads("NData", "SumPoSchetuP", "NaSobstvDeyat", "DlyaDrugih");
        FormTemplate section18Table = new FormTemplate(1, 1, 66, 3).Heads("NData", "SumPoSchetuNP");
        FormTemplate primaryGrid2 = new FormTemplate(2, 1, 67, 3).Heads("SumPoSchetu", "NData");
        FormTemplate detailTable = new FormTemplate(2, 1, 67, 2);
        FormTemplate table63 = new FormTemplate(2, 1, 67, 5).Heads("SumPoSchetu", "SrMesChislPrNas", "PodushNormSkor", "NData");
        FormTemplate table5 = new FormTemplate(2, 1, 67, 2).Heads("Avans");
        FormTemplate table52 = new FormTemplate(2, 1, 67, 3).Heads("Avans", "NData");
        FormTemplate table5Part6 = new FormTemplate(2, 1, 67, 2);
        FormTemplate table19 = new FormTemplate(2, 1, 67, 3).Heads("AvansP", "NData");
        FormTemplate advanceTable = new FormTemplate(2, 1, 67, 3).Heads("AvansNP", "NData");
        FormTemplate primaryTable = new FormTemplate(2, 1, 67, 4).Heads("PereplProshPer", "PereplProshPerP", "PereplProshPerNP");
        FormTemplate primaryGrid = new FormTemplate(2, 1, 67, 2).Heads("OkonchRasch");
        FormTemplate settlementSummaryTable = new FormTemplate(2, 1, 67, 3).Heads("OkonchRasch", "NData");
        FormTemplate reportTable = new FormTemplate(2, 1, 67, 3).Heads("OkonchRasch", "NData");
        FormTemplate tertiaryGrid = new FormTemplate(2, 1, 67, 2);
        FormTemplate reportTable31 = new FormTemplate(2, 1, 67, 3).Heads("OkonchRaschP", "NData");
        FormTemplate alternateReportTable = new FormTemplate(2, 1, 67, 2);
        FormTemplate settlementTotalTable = new FormTemplate(2, 1, 67, 3).Heads("OkonchRaschNP", "NData");
        FormTemplate settlementDetailTotalTable = new FormTemplate(2, 1, 67, 2);
        FormTemplate deductionVshTable = new FormTemplate(2, 1, 67, 5).Heads("Viplati", "Uchast", "FelFAP", "FelSkor");
        FormTemplate reserveDetailTable = new FormTemplate(2, 1, 67, 3).Heads("Stac", "VisTehnPom");
        // The deduction-type forms, laid out as DeductionTable.
        OtTable deductionMainTable = new OtTable().Heads("UderjaniyaP", "MEK", "MEE", "EKMP");
        NpTable deductionTotalTable = new NpTable().Heads("UderjaniyaNP", "MEK", "MEE", "EKMP");
        OtTable deductionSecondMainTable = new OtTable().Heads("ShtrafiP", "MEK", "MEE", "EKMP");
        NpTable deductionSecondTotalTable = new NpTable().Heads("ShtrafiNP", "MEK", "MEE", "EKMP");
        DeductionTable deductionSecondTable = new DeductionTable().Heads("Shtrafi", "MEK", "MEE", "EKMP");
        DeductionSubTable deductionSecondSubTable = new DeductionSubTable().Heads("Shtrafi", "MEK", "MEE", "EKMP");
        DeductionDstTable deductionSecondDstTable = new DeductionDstTable();
        OtTable deductionThirdMainTable = new OtTable().Heads("VostUderjP", "MEK", "MEE", "EKMP");
        NpTable deductionThirdTotalTable = new NpTable().Heads("VostUderjNP", "MEK", "MEE", "EKMP");
        DeductionTable MainReportGrid = new DeductionTable().Heads("VostUderj", "MEK", "MEE", "EKMP");
        DeductionSubTable SecondaryReportGrid = new DeductionSubTable().Heads("VostUderj", "MEK", "MEE", "EKMP");
        DeductionDstTable TertiaryReportGrid = new DeductionDstTable();
        OtTable PolicyTable = new OtTable().Heads("VostShtrafP", "MEK", "MEE", "EKMP");
        NpTable NonPolicyTable = new NpTable().Heads("VostShtrafNP", "MEK", "MEE", "EKMP");
        DeductionTable TotalsTable = new DeductionTable().Heads("Uderj", "MEK", "MEE", "EKMP");
        DeductionSubTable stmpReportTable = new DeductionSubTable().Heads("Uderj", "MEK", "MEE", "EKMP");
        DeductionDstTable profpReportTable = new DeductionDstTable();
        DeductionTable reportTable14 = new DeductionTable().Heads("UderjVostSMOvTF", "MEK", "MEE", "EKMP");
        DeductionTable reportTable15 = new DeductionTable().Heads("ShtrafVostSMOvTF", "MEK", "MEE", "EKMP");
        DeductionTable reportTable16 = new DeductionTable().Heads("VosstanSMOvTF", "MEK", "MEE", "EKMP");

        // The table each grid was last laid out from: the grid shows and stores its cells.
        readonly Dictionary<DataGridView, FormTemplate> gridTables = new Dictionary<DataGridView, FormTemplate>();

        /// <summary>
        /// Creates the tables whose fields are declared in the other parts.
        /// </summary>
        void CreateTables()
        {
            deductionTable = new DeductionTable().Heads("Uderjaniya", "MEK", "MEE", "EKMP");
            deductionSubTable = new DeductionSubTable().Heads("Uderjaniya", "MEK", "MEE", "EKMP");
            deductionDstTable = new DeductionDstTable();
            ambulatoryTable = new DeductionFourthTable().Heads("VostShtraf", "MEK", "MEE", "EKMP");
            deductionFourthSubTable = new DeductionFourthSubTable().Heads("VostShtraf", "MEK", "MEE", "EKMP");
            deductionFourthDstTable = new DeductionFourthDstTable();
            FinT29 = new OtTable().Heads("UderjP", "MEK", "MEE", "EKMP");
            FinT30 = new NpTable().Heads("UderjNP", "MEK", "MEE", "EKMP");
            debitTable = new DebitTable();
            reportTable12Two = new SummaryTable().Heads("DebitZadolj");
            inputGrid = new InputTable().Heads("PereplProshPer");
            resultGrid = new ResultTable();
        }

        /// <summary>
        /// Lays grid out from table, which it then shows in virtual mode: one grid row and column
        /// per cell, the header rows and columns read-only, no column headers of the grid's own.
        /// A grid with no dataGridViewN_CellValuePushed handler stores typed and written values
        /// straight into the table.
        /// </summary>
        void PrepareGrid(DataGridView grid, FormTemplate table)
        {
            if (!gridTables.ContainsKey(grid))
            {
                grid.CellValueNeeded += GridCellValueNeeded;
                if (typeof(MonitoringForm).GetMethod(grid.Name + "_CellValuePushed", BindingFlags.Instance | BindingFlags.NonPublic) == null)
                {
                    grid.CellValuePushed += GridCellValuePushed;
                }
            }
            gridTables[grid] = table;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = false;
            grid.ColumnHeadersVisible = false;
            grid.Columns.Clear();
            grid.ColumnCount = table.nTotalColumns;
            grid.RowCount = table.nTotalRows;
            for (int c = 0; c < table.nTotalColumns; c++)
            {
                grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns[c].ReadOnly = c < table.nHeaderColumns;
            }
            for (int r = 0; r < table.nHeaderRows; r++)
            {
                grid.Rows[r].ReadOnly = true;
            }
            grid.Invalidate();
        }

        void GridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            e.Value = gridTables[(DataGridView)sender].mycells[e.RowIndex, e.ColumnIndex].Value;
        }

        /// <summary>
        /// A number is read with culture and style, as the grids' own handlers read it; other text
        /// is kept as typed. Grid 19's P page then recomputes the Avans total, as grid 20's
        /// handler does.
        /// </summary>
        void GridCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            gridTables[(DataGridView)sender].mycells[e.RowIndex, e.ColumnIndex].Value =
                decimal.TryParse(Convert.ToString(e.Value), style, culture, out decimal n) ? n : e.Value;
            if (gridTables[(DataGridView)sender] == table19) myselect5();
        }
    }
}
