using System.Reflection;
using System.Windows.Forms;
using FinMon;

namespace FinancialMonitoring
{
    // MonitoringForm's report forms: FormTemplate tables with no layout workbook. Every form has
    // the rows pos 0 to 64 (the sections 0-23, 25-36, 38-50, 52-56, 58-62 and their totals 24, 37,
    // 51, 57, 63, 64, as the settlement and export queries list them) below its header rows.

    /// <summary>
    /// A deduction-type form: one value column, then MEK, MEE and EKMP. One header row and one
    /// label column, since the sums over these grids run from row 1 and column 1
    /// (myselect7, myselect11_2, myselect16). The other Deduction*, OtTable and NpTable forms have
    /// the same layout.
    /// </summary>
    class DeductionTable : FormTemplate
    {
        public DeductionTable() : base(1, 1, 66, 5)
        {
        }
    }

    class DeductionSubTable : DeductionTable
    {
    }

    class DeductionDstTable : DeductionTable
    {
    }

    class DeductionFourthTable : DeductionTable
    {
    }

    class DeductionFourthSubTable : DeductionTable
    {
    }

    class DeductionFourthDstTable : DeductionTable
    {
    }

    class OtTable : DeductionTable
    {
    }

    class NpTable : DeductionTable
    {
    }

    /// <summary>
    /// A form of one value column (PereplProshPer, its sums, DebitZadolj) under two header rows.
    /// </summary>
    class InputTable : FormTemplate
    {
        public InputTable() : base(2, 1, 67, 2)
        {
        }
    }

    class ResultTable : InputTable
    {
    }

    class SummaryTable : InputTable
    {
    }

    /// <summary>
    /// The receivables of myselect12: for each pos it writes debitP and debitNP at i +
    /// nHeaderColumns - 1 and i + nHeaderColumns for i = 1, 2, so three value columns.
    /// </summary>
    class DebitTable : FormTemplate
    {
        public DebitTable() : base(2, 1, 67, 4)
        {
        }
    }

    static class GridTables
    {
        /// <summary>
        /// Sets the captions of header row 0 from the first value column on.
        /// </summary>
        public static T Heads<T>(this T table, params string[] names) where T : FormTemplate
        {
            for (int i = 0; i < names.Length; i++)
            {
                table.mycells[0, table.nHeaderColumns + i].Value = names[i];
            }
            return table;
        }

        /// <summary>
        /// Sets the grid's protected Control.DoubleBuffered, so that it repaints without flicker.
        /// </summary>
        public static void DoubleBuffered(this DataGridView grid, bool value)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid, value, null);
        }
    }
}
