/*
 * Checks report tables and their grids. The first test shows FormTemplate.Clear emptying data
 * cells while keeping header and label cells. It does this for the main form's table and for FT77,
 * whose layout comes from a workbook the test writes next to the executable. The second test opens
 * a form through the main window's controls. It then checks that dataGridView14 mirrors
 * reportTable14 and passes edits on to reportTable16.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FinMon;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace FinancialMonitoring.Tests
{
    [Collection("app")]
    public class GridTableTests
    {
        readonly AppFixture app;

        public GridTableTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void ClearEmptiesValuesAndKeepsHeaders()
        {
            MonitoringForm form = app.Ui(() => new MonitoringForm());
            // The form is disposed at once, and only its mainReportTable field is read afterwards.
            app.Ui(() => form.Dispose());
            FormTemplate table = AppFixture.Get<FormTemplate>(form, "mainReportTable");
            // A label and a number in row 2 show which cell Clear keeps and which it wipes.
            table.mycells[2, 0].Value = "label";
            table.mycells[2, 1].Value = 7;
            table.Clear();
            Assert.Equal("SrChisl", table.mycells[0, 1].Value);
            Assert.Equal("label", table.mycells[2, 0].Value);
            Assert.Null(table.mycells[2, 1].Value);

            // FT77 reads its headers from its layout workbook, _hrowoffset (4) rows down, and
            // overrides Clear.
            string path = Path.Combine(Application.StartupPath, "приложение771.xls");
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet();
            sheet.CreateRow(4).CreateCell(3).SetCellValue("head");
            IRow row = sheet.CreateRow(9);
            row.CreateCell(0).SetCellValue("label");
            row.CreateCell(4).SetCellValue("value");
            using (FileStream f = File.Create(path)) book.Write(f);
            try
            {
                // FT77 is found by name in FormTemplate's assembly and built with its
                // parameterless constructor, so the workbook must exist before this line. Sheet
                // row 9 becomes table row 5 (9 − 4), and sheet row 4 becomes header row 0.
                FormTemplate ft = (FormTemplate)Activator.CreateInstance(typeof(FormTemplate).Assembly.GetType("FinMon.FT77"));
                // The "value" written at sheet column 4 is not loaded, so this data cell starts
                // empty.
                Assert.Null(ft.mycells[5, 4].Value);
                ft.mycells[5, 4].Value = 1m;
                ft.Clear();
                Assert.Equal("head", ft.mycells[0, 3].Value);
                Assert.Equal("label", ft.mycells[5, 0].Value);
                Assert.Null(ft.mycells[5, 4].Value);
            }
            finally
            {
                // Runs even when an assertion fails, so the workbook never outlives the test.
                File.Delete(path);
            }
        }

        [Fact]
        public void GridShowsItsTableAndKeepsWhatIsWrittenInIt()
        {
            MonitoringForm main = app.OpenMain();
            app.Ui(() =>
            {
                AppFixture.Get<ComboBox>(main, "comboBox1").SelectedIndex = 1;
                AppFixture.Get<ComboBox>(main, "comboBox5").SelectedIndex = 0;
                AppFixture.Get<ComboBox>(main, "comboBox3").SelectedIndex = 2;
                AppFixture.Get<ComboBox>(main, "comboBox4").SelectedIndex = 0;
                AppFixture.Get<ComboBox>(main, "comboBox2").SelectedIndex = 3;
                TreeView tree = AppFixture.Get<TreeView>(main, "treeView1");
                // Find searches child nodes too, and First throws if no node has that Name, which
                // fails the test here.
                tree.SelectedNode = tree.Nodes.Find("VosstanSMOvTF_amp_ot", true).First();
                AppFixture.Call(main, "VosstanSMOvTF1");
            });
            DataGridView grid14 = AppFixture.Get<DataGridView>(main, "dataGridView14");
            DataGridView grid16 = AppFixture.Get<DataGridView>(main, "dataGridView16");
            FormTemplate table14 = AppFixture.Get<FormTemplate>(main, "reportTable14");
            FormTemplate table16 = AppFixture.Get<FormTemplate>(main, "reportTable16");
            app.Ui(() =>
            {
                // The grid has one row per table row, and header cells such as row 0, column 2 are
                // read-only.
                Assert.Equal(table14.nTotalRows, grid14.RowCount);
                Assert.True(grid14.Rows[0].Cells[2].ReadOnly);
                Assert.Equal("MEK", grid14.Rows[0].Cells[2].Value);
                table14.mycells[4, 1].Value = 5m;
                Assert.Equal(5m, grid14.Rows[4].Cells[1].Value);

                // Typed text goes through dataGridView14's own handler, rounded to kopecks, and
                // myselect16 writes the sums into dataGridView16, which keeps them in its table.
                grid14.Rows[3].Cells[2].Value = "12,345";
                Assert.Equal(12.34m, table14.mycells[3, 2].Value);
                Assert.Equal(12.34m, table16.mycells[3, 2].Value);
                // grid16 shows, at row 4, column 1, the same 5 that was put straight into table14.
                Assert.Equal(5m, grid16.Rows[4].Cells[1].Value);
                main.Close();
            });
        }
    }
}
