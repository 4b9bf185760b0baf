/*
 * Drives the report forms of MonitoringForm as a user would and checks what they save, compute,
 * show and lock. Each test gets a fresh main window from AppFixture in the constructor and closes
 * it in Dispose, and Reopen swaps in another window so that read-back comes from storage. Helpers
 * choose the insurer and period with the combo boxes, double-click tree nodes through the handler,
 * address grid cells by data position past the template's header rows and columns, and press
 * button1 to save. Seed writes form and FinD rows with SQL for tests that need earlier data.
 * app.TakeMessages returns the messages that the checks look at.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FinMon;
using Xunit;

namespace FinancialMonitoring.Tests
{
    /// <summary>
    /// The report forms as a user fills them: a node double-clicked, cells typed into the grid,
    /// button1 to save, checkBox1 to lock, and the node chosen again in a new main window.
    /// </summary>
    [Collection("app")]
    public partial class FormJobTests : IDisposable
    {
        /// <summary>
        /// The smo value used by Seed and the SQL checks; the seeding tests rely on it matching the
        /// insurer picked by comboBox1 index 1.
        /// </summary>
        const string Astramed = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
        readonly AppFixture app;
        /// <summary>
        /// Reopen replaces this window, so the helpers always look up controls in the current one.
        /// </summary>
        MonitoringForm main;

        public FormJobTests(AppFixture app)
        {
            this.app = app;
            main = app.OpenMain();
            // Drops the start-up messages, so each test's checks see only its own.
            app.TakeMessages();
        }

        public void Dispose()
        {
            // Closes the test's current window, which is the newest one after any Reopen.
            app.Ui(() => main.Close());
        }

        T Get<T>(string name)
        {
            // Looks the control up by name on the current main window, so calls made after Reopen
            // reach the new window.
            return AppFixture.Get<T>(main, name);
        }

        void Reopen()
        {
            // The old window is closed before the next is opened, so only one window of this test
            // is open at a time.
            app.Ui(() => main.Close());
            main = app.OpenMain();
        }

        /// <summary>Insurer (comboBox1 index) and report month and year; the fund also gets its submission period.</summary>
        void Choose(int insurer, int month, int year)
        {
            // comboBox1 index 0 is treated as the fund and the other indexes as insurers.
            Get<ComboBox>("comboBox1").SelectedIndex = insurer;
            // Months are 1-based here and 0-based in the combo box, so month 4 selects index 3.
            Get<ComboBox>("comboBox3").SelectedIndex = month - 1;
            // The year is picked by its text item, so the list must contain the year as a string.
            Get<ComboBox>("comboBox5").SelectedItem = year.ToString();
            if (insurer == 0)
            {
                // The fund's forms are filed by submission period, so the tests give it the same
                // month and year as the report period.
                Get<ComboBox>("comboBox2").SelectedIndex = month - 1;
                Get<ComboBox>("comboBox4").SelectedItem = year.ToString();
            }
        }

        /// <summary>Selects the node of that Name in the tree and double-clicks it.</summary>
        void Open(string tree, string node)
        {
            TreeView t = Get<TreeView>(tree);
            // Find with true searches every level by Name. The [0] throws when no node matches,
            // which fails the test at once.
            TreeNode n = t.Nodes.Find(node, true)[0];
            // The node is selected first, so the tree's selection matches the node in the event
            // args.
            t.SelectedNode = n;
            // Calls the double-click handler named after the tree with a left-button double click
            // on n, instead of simulating the mouse.
            AppFixture.Call(main, tree + "_NodeMouseDoubleClick", t, new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 2, 0, 0));
        }

        /// <summary>The grid cell of data position pos and value column col (0 = first value column).</summary>
        DataGridViewCell Cell(string grid, int pos, int col)
        {
            DataGridView g = Get<DataGridView>(grid);
            // gridTables maps each grid to its FormTemplate, whose header counts shift data
            // positions into grid coordinates.
            FormTemplate t = Get<Dictionary<DataGridView, FormTemplate>>("gridTables")[g];
            // For example, with 2 header rows and 1 header column, pos 5 and col 0 give row 7,
            // cell 1.
            return g.Rows[t.nHeaderRows + pos].Cells[t.nHeaderColumns + col];
        }

        void Type(string grid, int pos, int col, string text)
        {
            // The value is set as a string, like typed input, so entries such as "7,5" reach the
            // form as text.
            Cell(grid, pos, col).Value = text;
        }

        decimal Value(string grid, int pos, int col)
        {
            // Convert.ToDecimal gives 0 for a null cell and throws on non-numeric text, so empty
            // cells read as 0 here. Use Cell(...).Value to test for null.
            return Convert.ToDecimal(Cell(grid, pos, col).Value);
        }

        void Save()
        {
            // Calls the button1 click handler directly, so the call does not depend on the
            // button's Enabled state.
            AppFixture.Call(main, "button1_Click", Get<Button>("button1"), EventArgs.Empty);
        }

        void AssertSaved()
        {
            // Passes when any collected message starts with the success text. The messages are
            // taken, so a later check sees only new ones.
            Assert.Contains(app.TakeMessages(), m => m.StartsWith("Данные успешно сохранены"));
        }

        void AssertLocked(string grid)
        {
            // A locked form shows this label, keeps checkBox1 ticked, makes the given grid
            // read-only and disables button1; all four must hold.
            Assert.Equal("Форма заблокирована", Get<Label>("label7").Text);
            Assert.True(Get<CheckBox>("checkBox1").Checked);
            Assert.True(Get<DataGridView>(grid).ReadOnly);
            Assert.False(Get<Button>("button1").Enabled);
        }

        /// <summary>
        /// Stores an amp_ot form (VidPom 1, PodVidPom 1) of the report month as its own save would,
        /// one row per array: pos, then the values of columns.
        /// </summary>
        void Seed(string table, int month, int year, string columns, params object[][] rows)
        {
            // @p0 and @p1 fill both the submission and the report columns, so the seeded form is
            // submitted in its own report month. @p2 is the insurer, and zamok 0 leaves the form
            // unlocked.
            int id = Convert.ToInt32(app.Sql("INSERT INTO " + table + "_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok) VALUES (CURRENT_TIMESTAMP,@p0,@p1,@p0,@p1,@p2,1,1,0); SELECT SCOPE_IDENTITY()", month, year, Astramed));
            foreach (object[] row in rows)
            {
                // Each row's values bind in order as @p0..@pn, and the form id is written inline.
                // For example, row {0, 100} with columns "NaSobstvDeyat" gives VALUES (@p0,@p1,id)
                // for pos 0 and the value 100.
                app.Sql("INSERT INTO " + table + "_FinD (pos," + columns + ",FormId) VALUES (" + string.Join(",", row.Select((v, i) => "@p" + i)) + "," + id + ")", row);
            }
        }

        /// <summary>
        /// Opens the node, types two rows into value column col of each grid and saves.
        /// </summary>
        void Fill(int insurer, string tree, string node, int month, int year, int col, params string[] grids)
        {
            app.Ui(() =>
            {
                Choose(insurer, month, year);
                Open(tree, node);
                // Grid i gets 120 + i at pos 0 and 35 + i at pos 5, so with four grids pos 0 holds
                // 120, 121, 122 and 123.
                for (int i = 0; i < grids.Length; i++)
                {
                    Type(grids[i], 0, col, (120 + i).ToString());
                    Type(grids[i], 5, col, (35 + i).ToString());
                }
                // One save covers every grid of the opened node.
                Save();
            });
            // Checked after app.Ui returns, once the save's messages have been collected.
            AssertSaved();
        }

        /// <summary>Locks the open form with checkBox1 and opens it again in a new window.</summary>
        void LockAndReopen(int insurer, string tree, string node, int month, int year)
        {
            // Ticking checkBox1 locks the open form. The "!!!" message and the label confirm the
            // lock before the window is replaced.
            app.Ui(() => Get<CheckBox>("checkBox1").Checked = true);
            Assert.Contains("!!!", app.TakeMessages());
            Assert.Equal("Форма заблокирована", app.Ui(() => Get<Label>("label7").Text));
            // The reopened form must come back locked from storage, not from the old window's
            // state.
            Reopen();
            app.Ui(() =>
            {
                Choose(insurer, month, year);
                Open(tree, node);
            });
        }

        [Theory]
        [InlineData("SrChislPrNas_amp_ot", 2, 0, "dataGridView1")]
        [InlineData("PodushNorm_amp_ot", 3, 0, "dataGridView2")]
        [InlineData("SumPoSchetu_stmp_ot", 4, 0, "dataGridView4")]
        [InlineData("SumPoSchetu_smp", 5, 0, "dataGridView37")]
        [InlineData("Avans_stmp_ot", 6, 0, "dataGridView19")]
        [InlineData("DebitZadolj_stmp_ot", 9, 0, "dataGridView2")]
        [InlineData("OkonchRasch_stmp_ot", 10, 1, "dataGridView31")]
        public void FormIsSavedReadBackAndLocked(string node, int month, int col, string grid)
        {
            // Each inline case uses its own month of 2013, so the cases' forms do not overlap.
            Fill(1, "treeView1", node, month, 2013, col, grid);
            Reopen();
            app.Ui(() =>
            {
                Choose(1, month, 2013);
                Open("treeView1", node);
                // Fill typed 120 and 35 into the single grid, and these values prove the
                // read-back.
                Assert.Equal(120, Value(grid, 0, col));
                Assert.Equal(35, Value(grid, 5, col));
                // A saved but unlocked form shows a single space in label7.
                Assert.Equal(" ", Get<Label>("label7").Text);
            });
            LockAndReopen(1, "treeView1", node, month, 2013);
            app.Ui(() => AssertLocked(grid));
        }

        [Fact]
        public void FiveDeductionFormsAreSavedUderjIsTheirBalanceAndAllFiveLock()
        {
            string[] grids = { "dataGridView21", "dataGridView23", "dataGridView25", "dataGridView27", "dataGridView29" };
            // Only the first four pages are typed; the fifth holds the computed balance.
            Fill(1, "treeView1", "Uderj_stmp_ot", 8, 2013, 0, grids.Take(4).ToArray());
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 8, 2013);
                Open("treeView1", "Uderj_stmp_ot");
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(120 + i, Value(grids[i], 0, 0));
                    Assert.Equal(35 + i, Value(grids[i], 5, 0));
                }
                // Uderj = Uderjaniya + Shtrafi - VostUderj - VostShtraf
                Assert.Equal(120 + 121 - 122 - 123, Value(grids[4], 0, 0));
                // Pos 5 follows the same rule with 35 to 38: 35 + 36 - 37 - 38 = -4, just as pos 0
                // gives 120 + 121 - 122 - 123 = -4.
                Assert.Equal(35 + 36 - 37 - 38, Value(grids[4], 5, 0));
            });
            LockAndReopen(1, "treeView1", "Uderj_stmp_ot", 8, 2013);
            app.Ui(() =>
            {
                AssertLocked(grids[4]);
                // Every page of the form, typed or computed, must be read-only once it is locked.
                Assert.All(grids, g => Assert.True(Get<DataGridView>(g).ReadOnly));
            });
        }

        [Fact]
        public void SumPoSchetuPagesAreSavedAndTotalledFromTheAttachedPopulation()
        {
            // Both population forms of month 11 get 120 at pos 0 and 35 at pos 5, so the products
            // in dataGridView17 are 14400 and 1225.
            Fill(1, "treeView1", "SrChislPrNas_amp_ot", 11, 2013, 0, "dataGridView1");
            Fill(1, "treeView1", "PodushNorm_amp_ot", 11, 2013, 0, "dataGridView2");
            app.Ui(() =>
            {
                Choose(1, 11, 2013);
                Open("treeView1", "SumPoSchetu_amp_ot");
                // SumPoSchetuP = SrChisl * PodushNorm
                Assert.Equal(120 * 120, Value("dataGridView17", 0, 1));
                Assert.Equal(35 * 35, Value("dataGridView17", 5, 1));
                // Columns 2 and 3 of page P and column 1 of page NP are typed; they feed the total
                // page that is checked after reopening.
                Type("dataGridView17", 0, 2, "100");
                Type("dataGridView17", 5, 2, "50");
                Type("dataGridView17", 0, 3, "20");
                Type("dataGridView17", 5, 3, "10");
                Type("dataGridView18", 0, 1, "7");
                Type("dataGridView18", 5, 1, "3");
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 11, 2013);
                Open("treeView1", "SumPoSchetu_amp_ot");
                // the total page: NaSobstvDeyat and DlyaDrugih of page P, SumPoSchetuNP of page NP
                Assert.Equal(new[] { 100m, 20m, 7m, 50m, 10m, 3m }, new[] { Value("dataGridView3", 0, 1), Value("dataGridView3", 0, 2), Value("dataGridView3", 0, 3),
                    Value("dataGridView3", 5, 1), Value("dataGridView3", 5, 2), Value("dataGridView3", 5, 3) });
            });
            LockAndReopen(1, "treeView1", "SumPoSchetu_amp_ot", 11, 2013);
            app.Ui(() =>
            {
                // The NP page gets the full lock check, and the P page is checked only for
                // read-only.
                AssertLocked("dataGridView18");
                Assert.True(Get<DataGridView>("dataGridView17").ReadOnly);
            });
        }

        [Fact]
        public void AvansIsTheSumOfItsTwoPages()
        {
            app.Ui(() =>
            {
                Choose(1, 3, 2012);
                Open("treeView1", "Avans_amp_ot");
                Type("dataGridView19", 0, 0, "100");
                Type("dataGridView19", 5, 0, "40");
                Type("dataGridView20", 0, 0, "7");
                Type("dataGridView20", 5, 0, "2");
                // 100 + 7 at pos 0; the total is recomputed while the pages are typed, before any
                // save.
                Assert.Equal(107, Value("dataGridView5", 0, 0));
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 3, 2012);
                Open("treeView1", "Avans_amp_ot");
                Assert.Equal(100, Value("dataGridView19", 0, 0));
                Assert.Equal(2, Value("dataGridView20", 5, 0));
                Assert.Equal(107, Value("dataGridView5", 0, 0));
                // Pos 5 gives 40 + 2 = 42, computed again when the form is reloaded.
                Assert.Equal(42, Value("dataGridView5", 5, 0));
            });
            LockAndReopen(1, "treeView1", "Avans_amp_ot", 3, 2012);
            app.Ui(() => AssertLocked("dataGridView20"));
        }

        [Fact]
        public void DeductionPagesAreTotalledAndUderjIsTheBalance()
        {
            // P pages, NP pages and totals of Uderjaniya, Shtrafi, VostUderj, VostShtraf, Uderj
            string[] p = { "dataGridView21", "dataGridView23", "dataGridView25", "dataGridView27", "dataGridView29" };
            string[] np = { "dataGridView22", "dataGridView24", "dataGridView26", "dataGridView28", "dataGridView30" };
            string[] total = { "dataGridView7", "dataGridView8", "dataGridView9", "dataGridView10", "dataGridView11" };
            app.Ui(() =>
            {
                Choose(1, 4, 2012);
                Open("treeView1", "Uderj_amp_ot");
                for (int i = 0; i < 4; i++)
                {
                    // Page P of deduction i gets 100, 200, 300 and 400, and page NP gets 1, 2, 3
                    // and 4. The fifth pages are left to the form.
                    Type(p[i], 0, 0, (100 * (i + 1)).ToString());
                    Type(np[i], 0, 0, (i + 1).ToString());
                }
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 4, 2012);
                Open("treeView1", "Uderj_amp_ot");
                // Each total is P plus NP of its kind: 100 + 1, 200 + 2, and so on.
                Assert.Equal(new[] { 101m, 202m, 303m, 404m }, total.Take(4).Select(g => Value(g, 0, 0)));
                Assert.Equal(100 + 200 - 300 - 400, Value(p[4], 0, 0));
                Assert.Equal(1 + 2 - 3 - 4, Value(np[4], 0, 0));
                // The balance of the totals is 101 + 202 - 303 - 404 = -404.
                Assert.Equal(101 + 202 - 303 - 404, Value(total[4], 0, 0));
            });
            LockAndReopen(1, "treeView1", "Uderj_amp_ot", 4, 2012);
            app.Ui(() =>
            {
                Assert.Equal("Форма заблокирована", Get<Label>("label7").Text);
                Assert.False(Get<Button>("button1").Enabled);
                // Both sets of pages, including the computed balance pages, must be read-only.
                Assert.All(p.Concat(np), g => Assert.True(Get<DataGridView>(g).ReadOnly));
            });
        }

        [Fact]
        public void RestoredToTheFundIsTheSumOfDeductionsAndFines()
        {
            app.Ui(() =>
            {
                Choose(1, 5, 2012);
                Open("treeView1", "VosstanSMOvTF_amp_ot");
                Type("dataGridView14", 0, 0, "30");
                // Pos 0 and pos 5 use different columns, so each column's sum is checked: 30 + 12
                // = 42 in column 0, and 4 + 5 = 9 in column 1 of pos 5.
                Type("dataGridView14", 5, 1, "4");
                Type("dataGridView15", 0, 0, "12");
                Type("dataGridView15", 5, 1, "5");
                Assert.Equal(42, Value("dataGridView16", 0, 0));
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 5, 2012);
                Open("treeView1", "VosstanSMOvTF_amp_ot");
                Assert.Equal(30, Value("dataGridView14", 0, 0));
                Assert.Equal(5, Value("dataGridView15", 5, 1));
                Assert.Equal(42, Value("dataGridView16", 0, 0));
                Assert.Equal(9, Value("dataGridView16", 5, 1));
            });
            LockAndReopen(1, "treeView1", "VosstanSMOvTF_amp_ot", 5, 2012);
            app.Ui(() => AssertLocked("dataGridView16"));
        }

        [Theory]
        [InlineData("SumPoSchetu", "dataGridView4", "dataGridView2", 6)]
        [InlineData("Avans", "dataGridView19", "dataGridView2", 7)]
        [InlineData("PereplProshPer", "dataGridView6", "dataGridView6", 9)]
        [InlineData("Uderj", "dataGridView21", "dataGridView21", 10)]
        [InlineData("DebitZadolj", "dataGridView2", "dataGridView2", 8)]
        [InlineData("OkonchRasch", "dataGridView31", "dataGridView2", 12)]
        public void TotalOfDayHospitalsSumsItsThreeForms(string indicator, string leafGrid, string totalGrid, int month)
        {
            // The three sub-type leaves share the indicator prefix; the total node uses the suffix
            // _Vsego_dst_ot instead.
            string[] leaves = { "_prSt_dst_ot", "_prPol_dst_ot", "_naDom_dst_ot" };
            for (int i = 0; i < 3; i++)
            {
                app.Ui(() =>
                {
                    Choose(1, month, 2012);
                    Open("treeView1", indicator + leaves[i]);
                    // Leaf i gets 10, 20 and 30 at pos 0 and 1, 2 and 3 at pos 5, so the total
                    // expects 60 and 6.
                    Type(leafGrid, 0, 0, (10 * (i + 1)).ToString());
                    Type(leafGrid, 5, 0, (i + 1).ToString());
                    Save();
                });
                AssertSaved();
            }
            app.Ui(() =>
            {
                Choose(1, month, 2012);
                // For some indicators the total node shows a different grid from the leaves, as
                // the inline data gives.
                Open("treeView1", indicator + "_Vsego_dst_ot");
                Assert.Equal(60, Value(totalGrid, 0, 0));
                Assert.Equal(6, Value(totalGrid, 5, 0));
            });
        }

        [Fact]
        public void ReceivablesAreComputedSavedLockedAndCarriedIntoNextMonthsOverpayment()
        {
            // Seven month 9 sources, each with pos 0 and pos 5 rows, feed the receivable:
            // SumPoSchetu P and NP, Avans P and NP, Uderj P and NP, and PereplProshPer.
            Seed("SumPoSchetuP", 9, 2012, "NaSobstvDeyat", new object[] { 0, 100 }, new object[] { 5, 5 });
            Seed("SumPoSchetuNP", 9, 2012, "SumPoSchetuNP", new object[] { 0, 80 }, new object[] { 5, 1 });
            Seed("AvansP", 9, 2012, "AvansP", new object[] { 0, 60 }, new object[] { 5, 10 });
            Seed("AvansNP", 9, 2012, "AvansNP", new object[] { 0, 30 }, new object[] { 5, 5 });
            Seed("UderjP", 9, 2012, "UderjP", new object[] { 0, 30 }, new object[] { 5, 0 });
            Seed("UderjNP", 9, 2012, "UderjNP", new object[] { 0, 20 }, new object[] { 5, 0 });
            Seed("PereplProshPer", 9, 2012, "PereplProshPerP,PereplProshPerNP", new object[] { 0, 20, 40 }, new object[] { 5, 0, 0 });
            app.Ui(() =>
            {
                Choose(1, 9, 2012);
                Open("treeView1", "DebitZadolj_amp_ot");
                // debit = the shortfall of the balance, e.g. P: 100 - 60 - 30 - 20 = -10 gives 10
                Assert.Equal(new[] { 10m, 10m, 5m, 4m }, new[] { Value("dataGridView12", 0, 1), Value("dataGridView12", 0, 2), Value("dataGridView12", 5, 1), Value("dataGridView12", 5, 2) });
                Save();
            });
            AssertSaved();
            LockAndReopen(1, "treeView1", "DebitZadolj_amp_ot", 9, 2012);
            app.Ui(() =>
            {
                AssertLocked("dataGridView12");
                Choose(1, 10, 2012);
                Open("treeView1", "PereplProshPer_amp_ot");
                // Saving month 10's overpayment form without typing stores what it loaded from
                // month 9's receivables.
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 10, 2012);
                Open("treeView1", "PereplProshPer_amp_ot");
                // Column 0 is P plus NP: 10 + 10 = 20 at pos 0 and 5 + 4 = 9 at pos 5.
                Assert.Equal(new[] { 20m, 10m, 10m, 9m, 5m, 4m }, new[] { Value("dataGridView12", 0, 0), Value("dataGridView12", 0, 1), Value("dataGridView12", 0, 2),
                    Value("dataGridView12", 5, 0), Value("dataGridView12", 5, 1), Value("dataGridView12", 5, 2) });
            });
        }

        [Fact]
        public void SubTypeReceivablesBecomeNextMonthsOverpayment()
        {
            // Month 1's receivable is 120 at pos 0 and 35 at pos 5, which month 2's overpayment
            // form should show.
            Fill(1, "treeView1", "DebitZadolj_stmp_ot", 1, 2012, 0, "dataGridView2");
            app.Ui(() =>
            {
                Choose(1, 2, 2012);
                Open("treeView1", "PereplProshPer_stmp_ot");
                Assert.Equal(120, Value("dataGridView6", 0, 0));
                Assert.Equal(35, Value("dataGridView6", 5, 0));
                Save();
            });
            AssertSaved();
            LockAndReopen(1, "treeView1", "PereplProshPer_stmp_ot", 2, 2012);
            app.Ui(() =>
            {
                AssertLocked("dataGridView6");
                // The carried value remains after locking and reopening.
                Assert.Equal(120, Value("dataGridView6", 0, 0));
            });
        }

        [Fact]
        public void FinalSettlementTotalsArePositiveBalancesOfItsPages()
        {
            // Page P also gets NaSobstvDeyat and DlyaDrugih so the balance can subtract
            // DlyaDrugih. PereplProshPer has 20 in P and nothing in NP.
            Seed("SumPoSchetuP", 11, 2012, "SumPoSchetuP,NaSobstvDeyat,DlyaDrugih", new object[] { 0, 500, 450, 50 }, new object[] { 5, 10, 10, 0 });
            Seed("SumPoSchetuNP", 11, 2012, "SumPoSchetuNP", new object[] { 0, 80 }, new object[] { 5, 0 });
            Seed("AvansP", 11, 2012, "AvansP", new object[] { 0, 100 }, new object[] { 5, 30 });
            Seed("AvansNP", 11, 2012, "AvansNP", new object[] { 0, 30 }, new object[] { 5, 5 });
            Seed("UderjP", 11, 2012, "UderjP", new object[] { 0, 30 }, new object[] { 5, 0 });
            Seed("UderjNP", 11, 2012, "UderjNP", new object[] { 0, 10 }, new object[] { 5, 0 });
            Seed("PereplProshPer", 11, 2012, "PereplProshPerP,PereplProshPerNP", new object[] { 0, 20, 0 }, new object[] { 5, 0, 0 });
            app.Ui(() =>
            {
                Choose(1, 11, 2012);
                Open("treeView1", "OkonchRasch_amp_ot");
                // P: 500 - 50 - 100 - 30 - 20 = 300 and 10 - 30 = -20; NP: 80 - 30 - 10 = 40 and -5
                Assert.Equal(300, Value("dataGridView31", 0, 0));
                Assert.Equal(-20, Value("dataGridView31", 5, 0));
                // The expected texts use the same format in the current culture, so separators
                // need not be written out. textBox2 expects 300, which leaves out the -20 of pos
                // 5, and textBox1 expects 300 + 40 = 340.
                Assert.Equal(300m.ToString("0,0.00"), Get<TextBox>("textBox2").Text);
                Assert.Equal(40m.ToString("0,0.00"), Get<TextBox>("textBox3").Text);
                Assert.Equal(340m.ToString("0,0.00"), Get<TextBox>("textBox1").Text);
                Assert.True(Get<TextBox>("textBox1").Visible && Get<TextBox>("textBox2").Visible && Get<TextBox>("textBox3").Visible);
                // Column 1 takes text; it is checked after the lock to show it is saved as typed.
                Type("dataGridView31", 0, 1, "N-31");
                Save();
            });
            AssertSaved();
            LockAndReopen(1, "treeView1", "OkonchRasch_amp_ot", 11, 2012);
            app.Ui(() =>
            {
                // dataGridView32 gets the full lock check, and dataGridView31 is checked only for
                // read-only.
                AssertLocked("dataGridView32");
                Assert.True(Get<DataGridView>("dataGridView31").ReadOnly);
                Assert.Equal("N-31", Cell("dataGridView31", 0, 1).Value);
                Assert.Equal(340m.ToString("0,0.00"), Get<TextBox>("textBox1").Text);
            });
        }

        [Fact]
        public void MissingPeriodAsksForDates()
        {
            app.Ui(() =>
            {
                // Only the insurer is chosen, with no month or year, so opening a form asks for
                // dates.
                Get<ComboBox>("comboBox1").SelectedIndex = 1;
                Open("treeView1", "SrChislPrNas_amp_ot");
                Assert.Equal("Введите даты", Get<Label>("label7").Text);
                Get<ComboBox>("comboBox1").SelectedIndex = 0;
                Open("treeView2", "amp_ot");
                Assert.Equal("Введите даты", Get<Label>("label7").Text);
                Save();
            });
            // A save without a period yields exactly this one message and no success message.
            Assert.Equal(new[] { "Введите даты" }, app.TakeMessages());
        }

        /// <summary>
        /// Refreshes the overview grid 38 (insurers, VidPom 1) or 39 (fund) with button4; grid 39
        /// lists the fund's forms by submission month, so that becomes the chosen month.
        /// </summary>
        DataGridView Overview(bool fund)
        {
            if (fund)
            {
                // The fund overview follows the submission period, so comboBox2's month index and
                // comboBox4's year are copied into the report month and year.
                string year = Get<ComboBox>("comboBox4").Text;
                Get<ComboBox>("comboBox3").SelectedIndex = Get<ComboBox>("comboBox2").SelectedIndex;
                Get<ComboBox>("comboBox5").SelectedItem = year;
            }
            // radioButton4 selects the fund overview and radioButton1 the insurers' overview
            // before button4 refreshes it.
            Get<RadioButton>(fund ? "radioButton4" : "radioButton1").Checked = true;
            AppFixture.Call(main, "button4_Click", Get<Button>("button4"), EventArgs.Empty);
            return Get<DataGridView>(fund ? "dataGridView39" : "dataGridView38");
        }

        [Fact]
        public void FundFormsOfACareTypeAreSavedWithTheirTextsAndShownInTheOverview()
        {
            app.Ui(() =>
            {
                Choose(0, 12, 2013);
                Open("treeView2", "amp_ot");
                // Each fund care-type form keeps its own texts: textBox1 here, and textBox1 and
                // textBox3 for stmp_ot.
                Type("dataGridView2", 0, 0, "120");
                Type("dataGridView2", 5, 0, "35");
                Get<TextBox>("textBox1").Text = "A-12";
                Save();
                Open("treeView2", "stmp_ot");
                // the hospital grid is the one shown where the care-type grid was
                Panel panel = Get<Panel>("panel2");
                Assert.Same(Get<DataGridView>("dataGridView36"), panel.GetChildAtPoint(new Point(panel.Width / 2, panel.Height / 2), GetChildAtPointSkip.Invisible));
                Type("dataGridView36", 0, 0, "7");
                Type("dataGridView36", 0, 1, "8");
                Type("dataGridView36", 5, 1, "9");
                Get<TextBox>("textBox1").Text = "S-12";
                Get<TextBox>("textBox3").Text = "V-12";
                Save();
            });
            // Both saves run in one app.Ui call, so their two success messages are counted
            // together.
            Assert.Equal(2, app.TakeMessages().Count(m => m.StartsWith("Данные успешно сохранены")));
            Reopen();
            app.Ui(() =>
            {
                Choose(0, 12, 2013);
                Open("treeView2", "amp_ot");
                Assert.Equal(" ", Get<Label>("label7").Text);
                Assert.Equal(new[] { 120m, 35m }, new[] { Value("dataGridView2", 0, 0), Value("dataGridView2", 5, 0) });
                Assert.Equal("A-12", Get<TextBox>("textBox1").Text);
                Open("treeView2", "stmp_ot");
                Assert.Equal(new[] { 7m, 8m, 9m }, new[] { Value("dataGridView36", 0, 0), Value("dataGridView36", 0, 1), Value("dataGridView36", 5, 1) });
                Assert.Equal("S-12 V-12", Get<TextBox>("textBox1").Text + " " + Get<TextBox>("textBox3").Text);
                Open("treeView2", "amp_dt");
                // amp_dt was never saved for this period, so label7 reports it and the grid is
                // empty.
                Assert.Equal("Форма не заполнялась", Get<Label>("label7").Text);
                Assert.Null(Cell("dataGridView2", 0, 0).Value);
                // rows of grid 39 are PodVidPomIng: 1 Ambul, 2 Stac; c1 = a form of the main tariff
                DataGridView grid = Overview(true);
                // Rows 1 and 2 show "да" in cell 1, while row 3 stays empty.
                Assert.Equal("да", grid.Rows[1].Cells[1].Value);
                Assert.Equal("да", grid.Rows[2].Cells[1].Value);
                Assert.Equal("", grid.Rows[3].Cells[1].Value);
            });
        }

        [Fact]
        public void FundTotalOfDispensarisationSumsItsThreeForms()
        {
            string[] leaves = { "vn_disp_ot", "ds_disp_ot", "dpo_disp_ot" };
            app.Ui(() =>
            {
                // The fund uses month 1 of 2013 for both report and submission, and the three
                // leaves are saved in one call.
                Choose(0, 1, 2013);
                for (int i = 0; i < 3; i++)
                {
                    Open("treeView2", leaves[i]);
                    Type("dataGridView2", 0, 0, (10 * (i + 1)).ToString());
                    Type("dataGridView2", 5, 0, (i + 1).ToString());
                    Save();
                }
                Open("treeView2", "Vsego_disp_ot");
                // 10 + 20 + 30 = 60 at pos 0 and 1 + 2 + 3 = 6 at pos 5.
                Assert.Equal(60, Value("dataGridView2", 0, 0));
                Assert.Equal(6, Value("dataGridView2", 5, 0));
            });
        }

        [Fact]
        public void FundIncentivePaymentsLockAndShowInTheOverview()
        {
            app.Ui(() =>
            {
                Choose(0, 11, 2012);
                Open("treeView2", "vsh");
                Type("dataGridView21", 0, 0, "5");
                Type("dataGridView21", 0, 1, "1000");
                // The values sit at pos 0 in columns 0 and 1 and at pos 5 in column 3, and all are
                // read back after the lock.
                Type("dataGridView21", 5, 3, "70");
                Get<TextBox>("textBox1").Text = "Fs";
                Save();
            });
            AssertSaved();
            LockAndReopen(0, "treeView2", "vsh", 11, 2012);
            app.Ui(() =>
            {
                AssertLocked("dataGridView21");
                Assert.Equal(new[] { 5m, 1000m, 70m }, new[] { Value("dataGridView21", 0, 0), Value("dataGridView21", 0, 1), Value("dataGridView21", 5, 3) });
                Assert.Equal("Fs", Get<TextBox>("textBox1").Text);
                DataGridView grid = Overview(true);
                // Row 0 shows "да" in both cell 7 and cell 8 for the locked vsh form.
                Assert.Equal("да", grid.Rows[0].Cells[7].Value);
                Assert.Equal("да", grid.Rows[0].Cells[8].Value);
            });
        }

        [Fact]
        public void InsurersLockedFormShowsInTheOverview()
        {
            Fill(1, "treeView1", "SrChislPrNas_amp_ot", 12, 2012, 0, "dataGridView1");
            LockAndReopen(1, "treeView1", "SrChislPrNas_amp_ot", 12, 2012);
            app.Ui(() =>
            {
                // rows are PodVidPom (1 = amp); c1/c2 = the form exists / is locked, c13 on = the other insurer
                DataGridView grid = Overview(false);
                // Cell 13 stays empty because only insurer 1 filled the form.
                Assert.Equal(new object[] { "да", "да", "" }, new[] { grid.Rows[1].Cells[1].Value, grid.Rows[1].Cells[2].Value, grid.Rows[1].Cells[13].Value });
            });
        }
    

        [Fact]
        public void FundFormKeepsTheChosenSubmissionMonthWhateverTreeView1Holds()
        {
            app.Ui(() =>
            {
                // treeView1 gets a selected insurer node without opening it, so the fund form must
                // not take its period from that node.
                Get<TreeView>("treeView1").SelectedNode = Get<TreeView>("treeView1").Nodes.Find("SrChislPrNas_amp_ot", true)[0];
                Choose(0, 3, 2014);
                Open("treeView2", "amp_ot");
                // The submission combos must still show March 2014 after the form opens.
                Assert.Equal("Март 2014", Get<ComboBox>("comboBox2").Text + " " + Get<ComboBox>("comboBox4").Text);
                Type("dataGridView2", 0, 0, "44");
                Save();
            });
            AssertSaved();
            // dataV 3 in Ambul_Form proves that the save used the chosen submission month.
            Assert.Equal(3, Convert.ToInt32(app.Sql("select dataV from Ambul_Form where godV=2014 and VidPom=1 and PodVidPomIng=1")));
        }

        [Fact]
        public void FundCareTypeFormLocksAndUnlocks()
        {
            Fill(0, "treeView2", "dst_ot", 5, 2014, 0, "dataGridView2");
            LockAndReopen(0, "treeView2", "dst_ot", 5, 2014);
            app.Ui(() =>
            {
                AssertLocked("dataGridView2");
                // row 3 of grid 39 is DnSt; c2 = the main tariff's form is locked
                Assert.Equal("да", Overview(true).Rows[3].Cells[2].Value);
                Open("treeView2", "dst_ot");
                // Unticking unlocks the open form and enables button1 again.
                Get<CheckBox>("checkBox1").Checked = false;
                Assert.Equal("Форма разблокирована", Get<Label>("label7").Text);
                Assert.True(Get<Button>("button1").Enabled);
            });
            Reopen();
            app.Ui(() =>
            {
                Choose(0, 5, 2014);
                Open("treeView2", "dst_ot");
                Assert.Equal(" ", Get<Label>("label7").Text);
                // The unlock persists, because a new window shows the form unlocked.
                Assert.False(Get<CheckBox>("checkBox1").Checked);
            });
        }

        [Fact]
        public void NumbersTypedWithADecimalCommaAreReadAsRussianTextStaysText()
        {
            app.Ui(() =>
            {
                Choose(0, 6, 2014);
                Open("treeView2", "amp_ot");
                // The decimal comma in "1500,75" must be read as 1500.75 once saved, while the
                // text column of Avans_stmp_ot keeps "№ 12,3" as typed.
                Type("dataGridView2", 0, 0, "1500,75");
                Save();
                Choose(1, 6, 2014);
                Open("treeView1", "PodushNorm_amp_ot");
                Type("dataGridView2", 0, 0, "7,5");
                Save();
                Open("treeView1", "Avans_stmp_ot");
                Type("dataGridView19", 0, 0, "0,5");
                Type("dataGridView19", 0, 1, "№ 12,3");
                Save();
            });
            Reopen();
            app.Ui(() =>
            {
                Choose(0, 6, 2014);
                Open("treeView2", "amp_ot");
                // Value converts in the current culture, and the expected numbers are decimal
                // literals.
                Assert.Equal(1500.75m, Value("dataGridView2", 0, 0));
                Choose(1, 6, 2014);
                Open("treeView1", "PodushNorm_amp_ot");
                Assert.Equal(7.5m, Value("dataGridView2", 0, 0));
                Open("treeView1", "Avans_stmp_ot");
                Assert.Equal(0.5m, Value("dataGridView19", 0, 0));
                Assert.Equal("№ 12,3", Cell("dataGridView19", 0, 1).Value);
            });
        }

        [Fact]
        public void UderjTotalOfDayHospitalsFollowsEachInsurersRule()
        {
            const string rgs = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
            // per sub-type form: Uderjaniya 10, Shtrafi 2, VostUderj 3, VostShtraf 1
            string[] tables = { "Uderjaniya", "Shtrafi", "VostUderj", "VostShtraf" };
            decimal[] values = { 10, 2, 3, 1 };
            // 2 insurers × 4 tables × PodVidPom 4 to 6 make 24 forms, each with one pos 0 row.
            foreach (string smo in new[] { Astramed, rgs })
                for (int t = 0; t < 4; t++)
                    for (int podVidPom = 4; podVidPom <= 6; podVidPom++)
                    {
                        // submission month 4 follows report month 3
                        int id = Convert.ToInt32(app.Sql("INSERT INTO " + tables[t] + "_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok) VALUES (CURRENT_TIMESTAMP,4,2019,3,2019,@p0,1,@p1,0); SELECT SCOPE_IDENTITY()", smo, podVidPom));
                        // The same value goes into the main column and into MEK, MEE and EKMP.
                        app.Sql("INSERT INTO " + tables[t] + "_FinD (pos," + tables[t] + ",MEK,MEE,EKMP,FormId) VALUES (0,@p0,@p0,@p0,@p0,@p1)", values[t], id);
                    }
            app.Ui(() =>
            {
                Choose(1, 3, 2019);
                Open("treeView1", "Uderj_Vsego_dst_ot");
                // Insurer 1 sums three forms of each kind: 30 + 6 - 9 - 3 = 24.
                Assert.Equal(30 + 6 - 9 - 3, Value("dataGridView29", 0, 0));
                Choose(2, 3, 2019);
                Open("treeView1", "Uderj_Vsego_dst_ot");
                // Insurer 2 expects only Uderjaniya minus VostUderj: 30 - 9 = 21.
                Assert.Equal(30 - 9, Value("dataGridView29", 0, 0));
            });
        }

        [Fact]
        public void AfterUderjTheLockBoxRunsOnceAndLoadersWriteNoLock()
        {
            app.Ui(() =>
            {
                Choose(1, 7, 2019);
                Open("treeView1", "Uderj_amp_ot");
            });
            // Messages from opening the form are dropped, so only the lock's messages are checked.
            app.TakeMessages();
            app.Ui(() => Get<CheckBox>("checkBox1").Checked = true);
            // Exactly one "!!!" message shows that the lock handler ran once.
            Assert.Single(app.TakeMessages(), "!!!");
            app.Ui(() => Open("treeView1", "SumPoSchetu_stmp_ot"));
            // Opening another form must not raise the lock message again.
            Assert.DoesNotContain("!!!", app.TakeMessages());
        }

        [Fact]
        public void ASaveThatFailsOnTextInANumberCellStoresNothingAndTheNextSaveStoresEveryRow()
        {
            app.Ui(() =>
            {
                Choose(1, 1, 2016);
                Open("treeView1", "PodushNorm_amp_ot");
                Type("dataGridView2", 0, 0, "120");
                // Text at pos 3 of a numeric column makes the save throw through app.Ui.
                Type("dataGridView2", 3, 0, "abc");
                Type("dataGridView2", 5, 0, "35");
            });
            Assert.ThrowsAny<Exception>(() => app.Ui(Save));
            // No form row for month 1 of 2016 shows that the failed save stored nothing.
            Assert.Equal(0L, Convert.ToInt64(app.Sql("SELECT COUNT(*) FROM PodushNorm_Form WHERE dataZa=1 AND godZa=2016")));
            app.Ui(() =>
            {
                // The same window is still open; fixing pos 3 and saving stores all three rows.
                Type("dataGridView2", 3, 0, "7");
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 1, 2016);
                Open("treeView1", "PodushNorm_amp_ot");
                Assert.Equal(new[] { 120m, 7m, 35m }, new[] { Value("dataGridView2", 0, 0), Value("dataGridView2", 3, 0), Value("dataGridView2", 5, 0) });
            });
        }

        [Fact]
        public void AnInsurersTotalOfAdultDispensarisationStaysLocked()
        {
            app.Ui(() =>
            {
                Choose(1, 11, 2014);
                Open("treeView1", "Avans_Vsego_vn_disp_ot");
                // Nothing is typed; the save alone creates the form that is then locked.
                Save();
            });
            AssertSaved();
            LockAndReopen(1, "treeView1", "Avans_Vsego_vn_disp_ot", 11, 2014);
            app.Ui(() => AssertLocked("dataGridView2"));
        }

        [Fact]
        public void TotalOfDayHospitalsOfTheAdditionalTariffSumsItsOwnForms()
        {
            foreach (string leaf in new[] { "Uderj_prSt_dst_dt", "Uderj_prPol_dst_dt", "Uderj_naDom_dst_dt" })
            {
                // Each leaf gets 120 at pos 0 and 35 at pos 5 in the one grid, so the total
                // expects 3 × 120 = 360 and 3 × 35 = 105.
                Fill(1, "treeView1", leaf, 11, 2012, 0, "dataGridView21");
            }
            app.Ui(() =>
            {
                Choose(1, 11, 2012);
                Open("treeView1", "Uderj_Vsego_dst_dt");
                Assert.Equal(360, Value("dataGridView21", 0, 0));
                Assert.Equal(105, Value("dataGridView21", 5, 0));
            });
        }

        [Fact]
        public void TheBranchInsurersFinalSettlementPagesSaveWhatTheyShow()
        {
            app.Ui(() =>
            {
                // With insurer index 2, the final settlement pages are typed into dataGridView34
                // and dataGridView35.
                Choose(2, 12, 2013);
                Open("treeView1", "OkonchRasch_amp_ot");
                Type("dataGridView34", 0, 0, "31");
                Type("dataGridView35", 0, 0, "32");
                Save();
            });
            AssertSaved();
            foreach (string table in new[] { "OkonchRaschP", "OkonchRaschNP" })
            {
                // Each table's pos 0 value for December 2013 is read without an insurer filter: 31
                // in P and 32 in NP.
                Assert.Equal(table == "OkonchRaschP" ? 31m : 32m, Convert.ToDecimal(app.Sql("SELECT " + table + " FROM " + table + "_FinD JOIN " + table + "_Form ON " + table + "_Form.Id=FormId WHERE dataZa=12 AND godZa=2013 AND pos=0")));
            }
        }
    }
}
