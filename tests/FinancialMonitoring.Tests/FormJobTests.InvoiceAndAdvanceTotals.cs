/*
 * Tests for the SumPoSchetu total page, the Avans total, the carry of a receivable into the next
 * month's PereplProshPer form, and locking within one DebitZadolj day-hospital group. Each test
 * drives the window inside app.Ui and saves with button1. It then checks either the grid in a new
 * window or the tables through app.Sql.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    public partial class FormJobTests
    {
        [Fact]
        public void InvoiceTotalPageStartsClearedAndShowsItsSavedSumAndItogoAfterARestart()
        {
            app.Ui(() =>
            {
                Choose(1, 4, 2025);
                Open("treeView1", "SumPoSchetu_amp_ot");
                Type("dataGridView3", 0, 0, "999");
                Type("dataGridView3", 3, 0, "777");
                Type("dataGridView3", 0, 4, "555");
                Save();
                // Month 2 must not show the 999, 777 and 555 typed for month 4.
                Choose(2, 4, 2025);
                Open("treeView1", "SumPoSchetu_amp_ot");
                Assert.Equal(new object[] { null, null, null }, new[] { Cell("dataGridView3", 0, 0).Value, Cell("dataGridView3", 3, 0).Value, Cell("dataGridView3", 0, 4).Value });
            });
            AssertSaved();
            // A new window shows that the values come from storage.
            Reopen();
            app.Ui(() =>
            {
                Choose(1, 4, 2025);
                Open("treeView1", "SumPoSchetu_amp_ot");
                Assert.Equal(new[] { 999m, 777m, 555m }, new[] { Value("dataGridView3", 0, 0), Value("dataGridView3", 3, 0), Value("dataGridView3", 0, 4) });
            });
        }

        [Fact]
        public void AdvanceTotalIsRecomputedWhenThePPageIsTyped()
        {
            app.Ui(() =>
            {
                Choose(1, 5, 2025);
                Open("treeView1", "Avans_amp_ot");
                Type("dataGridView20", 0, 0, "7");
                // The other page is typed first, so 107 appears only when typing dataGridView19
                // recomputes the total: 100 + 7.
                Type("dataGridView19", 0, 0, "100");
                Assert.Equal(107, Value("dataGridView5", 0, 0));
                Save();
            });
            AssertSaved();
            Assert.Equal(107m, Convert.ToDecimal(app.Sql("SELECT Avans FROM Avans_FinD JOIN Avans_Form ON Avans_Form.Id=FormId WHERE dataZa=5 AND godZa=2025 AND smo=@p0 AND pos=0", Astramed)));
        }

        [Fact]
        public void NewMonthsOverpaymentShowsAndSavesLastMonthsReceivablesOnTheFirstSave()
        {
            // the receivable of report month 1, submitted in month 2
            int id = Convert.ToInt32(app.Sql("INSERT INTO DebitZadolj_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok) VALUES (CURRENT_TIMESTAMP,2,2026,1,2026,@p0,1,1,0); SELECT SCOPE_IDENTITY()", Astramed));
            // One pos 0 row holds total 150, P 100 and NP 50.
            app.Sql("INSERT INTO DebitZadolj_FinD (pos,DebitZadolj,DebitZadoljP,DebitZadoljNP,FormId) VALUES (0,150,100,50,@p0)", id);
            app.Ui(() =>
            {
                Choose(1, 2, 2026);
                Open("treeView1", "PereplProshPer_amp_ot");
                // Columns 0, 1 and 2 show the previous month's total, P and NP receivable.
                Assert.Equal(new[] { 150m, 100m, 50m }, new[] { Value("dataGridView12", 0, 0), Value("dataGridView12", 0, 1), Value("dataGridView12", 0, 2) });
                Save();
            });
            AssertSaved();
            // The P column of month 2 holds the 100 carried from the seeded receivable.
            Assert.Equal(100m, Convert.ToDecimal(app.Sql("SELECT PereplProshPerP FROM PereplProshPer_FinD JOIN PereplProshPer_Form ON PereplProshPer_Form.Id=FormId WHERE dataZa=2 AND godZa=2026 AND smo=@p0 AND pos=0", Astramed)));
        }

        [Fact]
        public void LockingOneReceivableFormLeavesTheOthersOfThePeriodOpen()
        {
            Fill(1, "treeView1", "DebitZadolj_prSt_dst_ot", 6, 2026, 0, "dataGridView2");
            // prPol is filled last, so it is the form still open when checkBox1 is ticked.
            Fill(1, "treeView1", "DebitZadolj_prPol_dst_ot", 6, 2026, 0, "dataGridView2");
            app.Ui(() =>
            {
                Get<CheckBox>("checkBox1").Checked = true;
                Open("treeView1", "DebitZadolj_prSt_dst_ot");
                // A single space in label7 marks the prSt form as unlocked.
                Assert.Equal(" ", Get<Label>("label7").Text);
                Open("treeView1", "DebitZadolj_prPol_dst_ot");
                Assert.Equal("Форма заблокирована", Get<Label>("label7").Text);
            });
        }
    }
}
