/*
 * Checks that switching month on final settlement and incentive payment pages carries nothing over
 * from the previous month, neither typed values and notes nor text box contents. It also checks
 * that a locked total stays locked after comboBox3 moves away and back.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    public partial class FormJobTests
    {
        [Fact]
        public void TheBranchInsurersSettlementPageOfANewMonthIsEmptyAndStoresNothingOfTheLastOne()
        {
            app.Ui(() =>
            {
                Choose(2, 3, 2023);
                Open("treeView1", "OkonchRasch_amp_ot");
                Type("dataGridView33", 0, 0, "111");
                Type("dataGridView33", 0, 1, "NOTE-MARCH");
                Type("dataGridView33", 5, 1, "NOTE5-MARCH");
                Save();
            });
            AssertSaved();
            app.Ui(() =>
            {
                Choose(2, 4, 2023);
                Open("treeView1", "OkonchRasch_amp_ot");
                // April 2023 opens with all three cells typed for March empty.
                Assert.Equal(new object[] { null, null, null }, new[] { Cell("dataGridView33", 0, 0).Value, Cell("dataGridView33", 0, 1).Value, Cell("dataGridView33", 5, 1).Value });
                Save();
            });
            AssertSaved();
            // No April 2023 row may hold March's 111 or an NData note starting with NOTE.
            Assert.Equal(0L, Convert.ToInt64(app.Sql("SELECT COUNT(*) FROM OkonchRasch_FinD JOIN OkonchRasch_Form ON OkonchRasch_Form.Id=FormId WHERE dataZa=4 AND godZa=2023 AND (OkonchRasch=111 OR NData LIKE 'NOTE%')")));
        }

        [Fact]
        public void FinalSettlementTotalsStayLockedAfterAMonthChange()
        {
            foreach (string node in new[] { "OkonchRasch_Vsego_ovn_profp_dt", "OkonchRasch_Vsego_ds_disp_dt" })
            {
                app.Ui(() =>
                {
                    Choose(1, 5, 2023);
                    Open("treeView1", node);
                    Save();
                });
                AssertSaved();
                // Ticking checkBox1 raises a box whose text is exactly "!!!"; Contains compares
                // whole strings.
                app.Ui(() => Get<CheckBox>("checkBox1").Checked = true);
                Assert.Contains("!!!", app.TakeMessages());
                app.Ui(() =>
                {
                    // comboBox3 moves to index 5 and back to index 4, after which the page must
                    // still show the locked label and a ticked checkBox1.
                    Get<ComboBox>("comboBox3").SelectedIndex = 5;
                    Get<ComboBox>("comboBox3").SelectedIndex = 4;
                    // The node name is put in front of both sides, so a failure shows which of the
                    // two nodes it was.
                    Assert.Equal(node + " Форма заблокирована", node + " " + Get<Label>("label7").Text);
                    Assert.True(Get<CheckBox>("checkBox1").Checked);
                });
            }
        }

        [Fact]
        public void IncentivePaymentsOfAMonthWithoutAFormShowNoTextsOfTheLastMonth()
        {
            app.Ui(() =>
            {
                Choose(0, 4, 2023);
                Open("treeView2", "vsh");
                Get<TextBox>("textBox1").Text = "Fs-4";
                Get<TextBox>("textBox2").Text = "Uch-4";
                Get<TextBox>("textBox3").Text = "Ff-4";
                Save();
            });
            AssertSaved();
            app.Ui(() =>
            {
                Choose(0, 5, 2023);
                Open("treeView2", "vsh");
                // Joined with "|" so one assertion checks that all three boxes are empty.
                Assert.Equal("||", Get<TextBox>("textBox1").Text + "|" + Get<TextBox>("textBox2").Text + "|" + Get<TextBox>("textBox3").Text);
            });
        }
    }
}
