/*
 * Two FormJobTests cases on deduction pages opened from treeView1. The first checks that a month
 * never filled does not keep the gray grid colour of a locked month. The second checks that values
 * typed in dataGridView21 reach the table of the page opened last, whatever treeView2 shows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    public partial class FormJobTests
    {
        [Fact]
        public void UderjTotalTurnsBlackOnANeverFilledMonthAfterALockedOne()
        {
            Fill(1, "treeView1", "Uderj_amp_ot", 1, 2024, 0, "dataGridView21");
            LockAndReopen(1, "treeView1", "Uderj_amp_ot", 1, 2024);
            app.Ui(() =>
            {
                // A locked January shows dataGridView11 in gray; February, never filled, must show
                // it in black again.
                Assert.Equal(Color.Gray, Get<DataGridView>("dataGridView11").ForeColor);
                Choose(1, 2, 2024);
                Open("treeView1", "Uderj_amp_ot");
                Assert.Equal("Форма не заполнялась", Get<Label>("label7").Text);
                Assert.Equal(Color.Black, Get<DataGridView>("dataGridView11").ForeColor);
            });
        }

        [Fact]
        public void Grid21WritesTheTableOfTheChosenInsurerWhateverTheOtherTreeHolds()
        {
            app.Ui(() =>
            {
                Choose(0, 3, 2024);
                Open("treeView2", "vsh");
                Choose(1, 3, 2024);
                Open("treeView1", "Uderj_stmp_ot");
                Type("dataGridView21", 0, 0, "50");
                Assert.Equal(50, Value("dataGridView21", 0, 0));
                Assert.Equal(50, Value("dataGridView29", 0, 0));
                Save();
                Open("treeView1", "Uderj_amp_ot");
                Choose(0, 3, 2024);
                Open("treeView2", "vsh");
                Type("dataGridView21", 0, 1, "1000");
                Save();
            });
            // Both saves, of the Uderj_stmp_ot page and then of the vsh page, must report success;
            // the queries below check where each value went: 50 into Uderjaniya with PodVidPom 2,
            // and 1000 into ViplatiStimH's Uchast.
            Assert.Equal(2, app.TakeMessages().Count(m => m.StartsWith("Данные успешно сохранены")));
            Assert.Equal(50m, Convert.ToDecimal(app.Sql("SELECT Uderjaniya FROM Uderjaniya_FinD JOIN Uderjaniya_Form ON Uderjaniya_Form.Id=FormId WHERE dataZa=3 AND godZa=2024 AND PodVidPom=2 AND pos=0")));
            Assert.Equal(1000m, Convert.ToDecimal(app.Sql("SELECT Uchast FROM ViplatiStimH_FinD JOIN ViplatiStimH_Form ON ViplatiStimH_Form.Id=FormId WHERE godV=2024 AND pos=0")));
        }
    }
}
