/*
 * Checks that changing the report month in comboBox3 reloads whichever form was opened by
 * double-click. It also checks that a locked form stays locked through such changes, even after a
 * fund form has been visited.
 */
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    /// <summary>A form opened by double-click, then another month chosen in comboBox3.</summary>
    public partial class FormJobTests
    {
        [Theory]
        [InlineData(1, "SumPoSchetu_amp_dt")]
        [InlineData(1, "SumPoSchetu_Vsego_ds_disp_dt")]
        [InlineData(1, "SumPoSchetu_Vsego_ovn_profp_ot")]
        [InlineData(2, "SumPoSchetu_Vsego_onsov_profp_ot")]
        public void AMonthChangeReloadsTheOpenFormThroughItsDoubleClicksLoader(int insurer, string node)
        {
            Fill(insurer, "treeView1", node, 9, 2021, 0, "dataGridView4");
            app.Ui(() =>
            {
                // Index 9 is month 10, which has no saved form, so the grid is cleared and label7
                // reports it. Index 8 returns to month 9 with the 120 typed by Fill.
                Get<ComboBox>("comboBox3").SelectedIndex = 9;
                Assert.Equal("Форма не заполнялась", Get<Label>("label7").Text);
                Assert.Null(Cell("dataGridView4", 0, 0).Value);
                Get<ComboBox>("comboBox3").SelectedIndex = 8;
                Assert.Equal(120, Value("dataGridView4", 0, 0));
            });
        }

        [Fact]
        public void ALockedInsurersFormStaysLockedWithoutTheFundsFieldsAfterAMonthChange()
        {
            Fill(1, "treeView1", "SumPoSchetu_stmp_ot", 3, 2022, 0, "dataGridView4");
            app.Ui(() => Get<CheckBox>("checkBox1").Checked = true);
            Assert.Contains("!!!", app.TakeMessages());
            app.Ui(() =>
            {
                // Switching to month 4 and back to month 3 reloads the locked form instead of
                // keeping it as it was opened.
                Get<ComboBox>("comboBox3").SelectedIndex = 3;
                Get<ComboBox>("comboBox3").SelectedIndex = 2;
                AssertLocked("dataGridView4");
                // Insurer index 0 opens the fund's vsh form; the insurer form is then opened
                // again, so the next reload follows a fund visit.
                Choose(0, 3, 2022);
                Open("treeView2", "vsh");
                Choose(1, 3, 2022);
                Open("treeView1", "SumPoSchetu_stmp_ot");
                Get<ComboBox>("comboBox3").SelectedIndex = 3;
                Get<ComboBox>("comboBox3").SelectedIndex = 2;
                AssertLocked("dataGridView4");
                Assert.False(Get<TextBox>("textBox2").Visible);
            });
        }
    }
}
