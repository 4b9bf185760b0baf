/*
 * Drives the export screen that the main window's button3 opens. Rows go straight into the
 * database through app.Sql, and the screen's combo boxes, text boxes, tree nodes and list items
 * are set on the UI thread before the export button is clicked. Every line printed to the console
 * during the click is taken as the path of a written workbook. Export opens the last one with
 * NPOI, checks that its file name starts with the expected template name, and deletes all of them.
 * A message box raised during an export fails the test through Export, except in the bad-year
 * test, which asserts on it.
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
    /// <summary>
    /// The export screen as the main window opens it: data and tariffs ticked, the export button
    /// pressed, and the workbook that the Excel stand-in writes read back. Each test has its own
    /// year, exports January to March of it, and puts one form outside that range.
    /// </summary>
    [Collection("app")]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// A and R are the smo values of two insurers' forms and also texts ticked on the screen;
        /// Fund is the smo of fund forms; Mtr is the text ticked for inter-territorial settlements.
        /// </summary>
        const string A = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган", R = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
        const string Fund = "ТФ ОМС Курганской области", Mtr = "Межтерриториальные расчёты (иногородние)";
        readonly AppFixture app;
        readonly MonitoringForm main;
        readonly Fin3 screen;

        /// <summary>Where the export screen looks for its templates: beside the running executable,
        /// which in a test run is the test host, not this folder.</summary>
        readonly string[] templates = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Выгрузка_*.xls")
            .Select(t => Path.Combine(Application.StartupPath, Path.GetFileName(t))).ToArray();

        public ExportTests(AppFixture app)
        {
            this.app = app;
            // Copies each template the startup folder lacks from the test output folder, so the
            // export finds it.
            foreach (string t in templates.Where(t => !File.Exists(t)))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(t)), t);
            main = app.OpenMain();
            screen = app.Ui(() =>
            {
                AppFixture.Get<Button>(main, "button3").PerformClick();
                return Application.OpenForms.OfType<Fin3>().Last();
            });
            // Drops messages raised while opening, so a test sees only those of its own export.
            app.TakeMessages();
        }

        public void Dispose()
        {
            app.Ui(() => { screen.Close(); main.Close(); });
            // Templates are removed only when the startup folder is a different folder, so the
            // copies in the test output folder are never deleted.
            if (Path.GetFullPath(Application.StartupPath) != Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory))
                foreach (string t in templates) File.Delete(t);
        }

        /// <summary>An insurer's form (X_Form, X_FinD) with one value per pos from 0.</summary>
        void SmoForm(string table, string smo, int vidPom, int podVidPom, int year, int month, params decimal[] values)
        {
            // The month goes into both dataV and dataZa, and the year into both godV and godZa;
            // the new id from SCOPE_IDENTITY links the position rows. Example:
            // SmoForm("OkonchRasch", A, 3, 0, 2031, 1, 100, 7) makes one OkonchRasch_Form for
            // January 2031 and OkonchRasch_FinD rows pos 0 = 100 and pos 1 = 7.
            object id = app.Sql("INSERT INTO " + table + "_Form (data, dataV, godV, dataZa, godZa, smo, VidPom, PodVidPom, zamok) " +
                "VALUES (@p0, @p1, @p2, @p1, @p2, @p3, @p4, @p5, 0); SELECT SCOPE_IDENTITY()", DateTime.Now, month, year, smo, vidPom, podVidPom);
            // The value column has the table's own name, such as OkonchRasch in OkonchRasch_FinD.
            for (int pos = 0; pos < values.Length; pos++)
                app.Sql("INSERT INTO " + table + "_FinD (pos, " + table + ", FormId) VALUES (@p0, @p1, @p2)", pos, values[pos], id);
        }

        /// <summary>A fund form of inter-territorial settlements, with its count NData.</summary>
        void FundForm(string table, int vidPom, int podVidPomIng, int year, int month, params decimal[] values)
        {
            // Unlike SmoForm, this sets no dataZa or godZa, uses PodVidPomIng, and always stores
            // Fund as smo and the text '5' as NData, which
            // InterTerritorialSettlementsOfOneTariffComeFromTheFundForms reads back from the
            // sheet.
            object id = app.Sql("INSERT INTO " + table + "_Form (data, dataV, godV, smo, NData, VidPom, PodVidPomIng, zamok) " +
                "VALUES (@p0, @p1, @p2, @p3, '5', @p4, @p5, 0); SELECT SCOPE_IDENTITY()", DateTime.Now, month, year, Fund, vidPom, podVidPomIng);
            for (int pos = 0; pos < values.Length; pos++)
                app.Sql("INSERT INTO " + table + "_FinD (pos, " + table + ", FormId) VALUES (@p0, @p1, @p2)", pos, values[pos], id);
        }

        /// <summary>Ticks the treeView4 nodes and list items of these texts for January to March of
        /// the year, presses the export button and returns the last workbook written (the stand-in
        /// writes one each time Excel would be shown).</summary>
        HSSFWorkbook Export(int year, string template, params string[] ticks)
        {
            string[] written = Press(year.ToString(), year, ticks);
            // Any message box during the export fails the test with the box's text.
            foreach (string m in app.TakeMessages()) throw new Exception(m);
            // The file name check sits inside try so the written files are deleted even when it
            // fails.
            try
            {
                Assert.StartsWith(template + " ", Path.GetFileName(written.Last()));
                using (FileStream fs = File.OpenRead(written.Last())) return new HSSFWorkbook(fs);
            }
            finally { foreach (string f in written) File.Delete(f); }
        }

        /// <summary>Ticks, presses the export button and returns the paths the stand-in printed.</summary>
        string[] Press(string startYear, int year, params string[] ticks)
        {
            return app.Ui(() =>
            {
                // Indexes 0 and 2 of the two month boxes give January and March; the start year is
                // passed as text so BadYearShowsTheErrorBoxAndShowsNoWorkbook can pass "20x1".
                AppFixture.Get<ComboBox>(screen, "comboBox1").SelectedIndex = 0;
                AppFixture.Get<TextBox>(screen, "textBox1").Text = startYear;
                AppFixture.Get<ComboBox>(screen, "comboBox2").SelectedIndex = 2;
                AppFixture.Get<TextBox>(screen, "textBox2").Text = year.ToString();
                TreeView tree = AppFixture.Get<TreeView>(screen, "treeView4");
                foreach (string t in ticks)
                {
                    // Searches only the root nodes and their direct children, by exact text.
                    TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).FirstOrDefault(n => n.Text == t);
                    if (node != null) { node.Checked = true; continue; }
                    // A text not found in the tree is looked up in checkedListBox1, then
                    // checkedListBox2; if neither holds it, IndexOf gives -1 and SetItemChecked
                    // throws.
                    CheckedListBox list = AppFixture.Get<CheckedListBox>(screen, "checkedListBox1");
                    if (!list.Items.Contains(t)) list = AppFixture.Get<CheckedListBox>(screen, "checkedListBox2");
                    list.SetItemChecked(list.Items.IndexOf(t), true);
                }
                // Console output is captured only for the click, and the finally block restores it
                // even if the click throws.
                TextWriter console = Console.Out;
                StringWriter output = new StringWriter();
                Console.SetOut(output);
                try { AppFixture.Get<Button>(screen, "button1").PerformClick(); }
                finally { Console.SetOut(console); }
                // One path per line; when no workbook is written the array is empty.
                return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            });
        }

        static ICell Cell(ISheet sheet, int row, int column)
        {
            // Rows and columns count from 1 as in a spreadsheet: Cell(s, 11, 9) is row index 10,
            // cell index 8, the cell I11.
            return sheet.GetRow(row - 1).GetCell(column - 1);
        }

        /// <summary>
        /// Expected: I11 = 100 because March's -30 is left out, I12 = 7 + 5, and J11 = 40 + (-10).
        /// The April form and R's February form, whose insurer is not ticked, add nothing.
        /// </summary>
        [Fact]
        public void AmbulanceOfOneInsurerSumsPositiveSettlementsAndAllAdvances()
        {
            SmoForm("OkonchRasch", A, 3, 0, 2031, 1, 100, 7);
            SmoForm("OkonchRasch", A, 3, 0, 2031, 3, -30, 5);
            SmoForm("OkonchRasch", A, 3, 0, 2031, 4, 1000, 1000);
            SmoForm("OkonchRasch", R, 3, 0, 2031, 2, 500, 500);
            SmoForm("Avans", A, 3, 0, 2031, 2, 40, 0);
            SmoForm("Avans", A, 3, 0, 2031, 3, -10, 0);
            ISheet s = Export(2031, "Выгрузка_Скорая", A, "Скорая медицинская помощь").GetSheetAt(0);
            Assert.Equal("Январь 2031 года", Cell(s, 1, 1).StringCellValue);
            Assert.Equal(A, Cell(s, 3, 1).StringCellValue);
            Assert.Equal(100, Cell(s, 11, 9).NumericCellValue);
            Assert.Equal(12, Cell(s, 12, 9).NumericCellValue);
            Assert.Equal(30, Cell(s, 11, 10).NumericCellValue);
        }

        /// <summary>
        /// The start year "20x1" fails to parse, so no workbook path is printed and the one closed
        /// box holds the FormatException text.
        /// </summary>
        [Fact]
        public void BadYearShowsTheErrorBoxAndShowsNoWorkbook()
        {
            Assert.Empty(Press("20x1", 2031, A, "Скорая медицинская помощь"));
            Assert.Equal(new[] { "Input string was not in a correct format." }, app.TakeMessages());
        }

        /// <summary>
        /// Only VidPom 1 forms count for the main tariff: A's 10 + 5 = 15 lands in U16 and R's 20
        /// in V16, while A's VidPom 2 form of 999 is left out.
        /// </summary>
        [Fact]
        public void BothInsurersByOneTariffTakeOneColumnEach()
        {
            SmoForm("OkonchRasch", A, 1, 1, 2032, 1, 10);
            SmoForm("OkonchRasch", A, 1, 1, 2032, 2, 5);
            SmoForm("OkonchRasch", A, 2, 1, 2032, 2, 999);
            SmoForm("OkonchRasch", R, 1, 1, 2032, 3, 20);
            ISheet s = Export(2032, "Выгрузка_АиР_ОТилиДТ", A, R, "Основной тариф").GetSheetAt(0);
            Assert.Equal("ОСНОВНОЙ ТАРИФ", Cell(s, 7, 1).StringCellValue);
            Assert.Equal(15, Cell(s, 16, 21).NumericCellValue);
            Assert.Equal(20, Cell(s, 16, 22).NumericCellValue);
        }

        /// <summary>
        /// Sheet one sums both tariffs of A, 10 + 4 = 14 in L15, and sheet two keeps them apart in
        /// columns 63 and 114; R is not ticked, so its 100 is not counted.
        /// </summary>
        [Fact]
        public void BothTariffsOfOneInsurerAreSummedOnSheetOneAndSplitOnSheetTwo()
        {
            SmoForm("OkonchRasch", A, 1, 1, 2033, 1, 10);
            SmoForm("OkonchRasch", A, 2, 1, 2033, 2, 4);
            SmoForm("OkonchRasch", R, 1, 1, 2033, 2, 100);
            HSSFWorkbook wb = Export(2033, "Выгрузка_ОТиДТ", A, "Основной и дополнительный тариф");
            Assert.Equal(14, Cell(wb.GetSheetAt(0), 15, 12).NumericCellValue);
            Assert.Equal(10, Cell(wb.GetSheetAt(1), 15, 63).NumericCellValue);
            Assert.Equal(4, Cell(wb.GetSheetAt(1), 15, 114).NumericCellValue);
        }

        /// <summary>
        /// From the Ambul fund forms of VidPom 1, I13 gets 8 + 4 = 12, I14 gets 2 and I12 gets the
        /// NData "5"; the VidPom 2 form and the May form add nothing. The Stac, DnSt, Disp and
        /// Profp forms hold no positions.
        /// </summary>
        [Fact]
        public void InterTerritorialSettlementsOfOneTariffComeFromTheFundForms()
        {
            FundForm("Ambul", 1, 1, 2034, 1, 8, 2);
            FundForm("Ambul", 1, 1, 2034, 2, 4);
            FundForm("Ambul", 2, 1, 2034, 2, 100);
            FundForm("Ambul", 1, 1, 2034, 5, 100);
            FundForm("Stac", 1, 2, 2034, 1);
            FundForm("DnSt", 1, 3, 2034, 1);
            FundForm("Disp", 1, 4, 2034, 1);
            FundForm("Profp", 1, 8, 2034, 1);
            ISheet s = Export(2034, "Выгрузка_МТР_ОТилиДТ", Mtr, "Основной тариф").GetSheetAt(0);
            Assert.Equal(Fund, Cell(s, 3, 1).StringCellValue);
            Assert.Equal("5", Cell(s, 12, 9).StringCellValue);
            Assert.Equal(12, Cell(s, 13, 9).NumericCellValue);
            Assert.Equal(2, Cell(s, 14, 9).NumericCellValue);
        }

        /// <summary>
        /// Each source takes its own column of row 17: the fund's 3 in U, A's 6 in W and R's 9 in
        /// X.
        /// </summary>
        [Fact]
        public void BothInsurersWithInterTerritorialSettlements()
        {
            SmoForm("OkonchRasch", A, 2, 1, 2035, 1, 6);
            SmoForm("OkonchRasch", R, 2, 1, 2035, 1, 9);
            FundForm("Ambul", 2, 1, 2035, 3, 3);
            ISheet s = Export(2035, "Выгрузка_АиРиИ_ОТилиДТ", A, R, Mtr, "Дополнительный тариф").GetSheetAt(0);
            Assert.Equal("ДОПОЛНИТЕЛЬНЫЙ ТАРИФ", Cell(s, 7, 1).StringCellValue);
            Assert.Equal(6, Cell(s, 17, 23).NumericCellValue);
            Assert.Equal(9, Cell(s, 17, 24).NumericCellValue);
            Assert.Equal(3, Cell(s, 17, 21).NumericCellValue);
        }

        /// <summary>
        /// Both insurers are summed into one column, 6 + 9 = 15 in P17, with R's June 50 left out;
        /// the fund's 3 goes to O17.
        /// </summary>
        [Fact]
        public void InsurersSummedWithInterTerritorialSettlements()
        {
            SmoForm("OkonchRasch", A, 1, 1, 2036, 1, 6);
            SmoForm("OkonchRasch", R, 1, 1, 2036, 2, 9);
            SmoForm("OkonchRasch", R, 1, 1, 2036, 6, 50);
            FundForm("Ambul", 1, 1, 2036, 3, 3);
            ISheet s = Export(2036, "Выгрузка_СМОиИ_ОТилиДТ", "Страховые медицинские организации сводно", Mtr, "Основной тариф").GetSheetAt(0);
            Assert.Equal(15, Cell(s, 17, 16).NumericCellValue);
            Assert.Equal(3, Cell(s, 17, 15).NumericCellValue);
        }

        [Fact]
        public void IncentivePaymentsOfTheFund()
        {
            // Each row gives the month, Uchast, FelFAP and FelSkor; the April form falls outside
            // January to March.
            foreach (object[] f in new[] { new object[] { 1, 100m, 20m, 7m }, new object[] { 2, 50m, -5m, 1m }, new object[] { 4, 900m, 900m, 900m } })
            {
                object id = app.Sql("INSERT INTO ViplatiStimH_Form (data, dataV, godV, smo, VidPom, PodVidPom, NDataUch, NDataFf, NDataFs, zamok) " +
                    "VALUES (@p0, @p1, 2037, @p2, 4, 0, '3', '4', '5', 0); SELECT SCOPE_IDENTITY()", DateTime.Now, f[0], Fund);
                app.Sql("INSERT INTO ViplatiStimH_FinD (pos, Uchast, FelFAP, FelSkor, FormId) VALUES (0, @p0, @p1, @p2, @p3)", f[1], f[2], f[3], id);
            }
            // Expected: I11 = 100 + 50, J11 = 20 with February's -5 left out, K11 = 7 + 1, and I10
            // holds the NDataUch text "3".
            ISheet s = Export(2037, "Выгрузка_ВСХ", "Выплаты стимулирующего характера").GetSheetAt(0);
            Assert.Equal("3", Cell(s, 10, 9).StringCellValue);
            Assert.Equal(150, Cell(s, 11, 9).NumericCellValue);
            Assert.Equal(20, Cell(s, 11, 10).NumericCellValue);
            Assert.Equal(8, Cell(s, 11, 11).NumericCellValue);
        }
    }
}
