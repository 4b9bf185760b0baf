/*
 * Checks which grids the panels show after switching between forms, and the lock and unlock cycle
 * of the high-tech care forms over six report months of 2020.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    public partial class FormJobTests
    {
        [Fact]
        public void EachLayoutShowsItsOwnGridsWhateverWasOpenBefore()
        {
            app.Ui(() =>
            {
                Choose(1, 7, 2020);
                Open("treeView1", "SrChislPrNas_amp_ot");
                Open("treeView1", "VosstanSMOvTF_amp_ot");
                foreach (string grid in new[] { "dataGridView14", "dataGridView15", "dataGridView16" })
                {
                    // Each grid sits on a tab page of tabControl2, and a control on an unselected
                    // tab page does not report Visible as true.
                    Get<TabControl>("tabControl2").SelectedTab = (TabPage)Get<DataGridView>(grid).Parent;
                    Assert.True(Get<DataGridView>(grid).Visible, grid);
                }
                Type("dataGridView14", 0, 0, "30");
                Type("dataGridView15", 0, 0, "12");
                // 30 + 12 = 42 appears in the total grid without a save.
                Assert.Equal(42, Value("dataGridView16", 0, 0));
                Open("treeView1", "PodushNorm_amp_ot");
                Open("treeView1", "DebitZadolj_amp_ot");
                Panel panel = Get<Panel>("panel2");
                // GetChildAtPointSkip.Invisible skips hidden controls, so the grid found at the
                // panel's centre is the one actually displayed.
                Assert.Same(Get<DataGridView>("dataGridView12"), panel.GetChildAtPoint(new Point(panel.Width / 2, panel.Height / 2), GetChildAtPointSkip.Invisible));
            });
        }

        [Theory]
        [InlineData("SumPoSchetu_vstmp_ot", 1, 0, "dataGridView4")]
        [InlineData("Avans_vstmp_ot", 2, 0, "dataGridView19")]
        [InlineData("PereplProshPer_vstmp_ot", 3, 0, "dataGridView6")]
        [InlineData("Uderj_vstmp_ot", 4, 0, "dataGridView21,dataGridView23,dataGridView25,dataGridView27")]
        [InlineData("DebitZadolj_vstmp_ot", 5, 0, "dataGridView2")]
        [InlineData("OkonchRasch_vstmp_ot", 6, 1, "dataGridView31")]
        public void HighTechCareFormLocksAndUnlocks(string node, int month, int col, string grids)
        {
            // Splitting on commas gives one grid for most rows and four for the Uderj row; the
            // lock check uses only the first.
            Fill(1, "treeView1", node, month, 2020, col, grids.Split(','));
            LockAndReopen(1, "treeView1", node, month, 2020);
            app.Ui(() =>
            {
                AssertLocked(grids.Split(',')[0]);
                Get<CheckBox>("checkBox1").Checked = false;
                Assert.Equal("Форма разблокирована", Get<Label>("label7").Text);
                Assert.True(Get<Button>("button1").Enabled);
            });
        }
    }
}
