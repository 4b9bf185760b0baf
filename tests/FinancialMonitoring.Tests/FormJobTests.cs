using System;
using System.Collections.Generic;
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
    public class FormJobTests : IDisposable
    {
        const string Astramed = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
        readonly AppFixture app;
        MonitoringForm main;

        public FormJobTests(AppFixture app)
        {
            this.app = app;
            main = app.OpenMain();
            app.TakeMessages();
        }

        public void Dispose()
        {
            app.Ui(() => main.Close());
        }

        T Get<T>(string name)
        {
            return AppFixture.Get<T>(main, name);
        }

        void Reopen()
        {
            app.Ui(() => main.Close());
            main = app.OpenMain();
        }

        /// <summary>Insurer (comboBox1 index) and report month and year; the fund also gets its submission period.</summary>
        void Choose(int insurer, int month, int year)
        {
            Get<ComboBox>("comboBox1").SelectedIndex = insurer;
            Get<ComboBox>("comboBox3").SelectedIndex = month - 1;
            Get<ComboBox>("comboBox5").SelectedItem = year.ToString();
            if (insurer == 0)
            {
                Get<ComboBox>("comboBox2").SelectedIndex = month - 1;
                Get<ComboBox>("comboBox4").SelectedItem = year.ToString();
            }
        }

        /// <summary>Selects the node of that Name in the tree and double-clicks it.</summary>
        void Open(string tree, string node)
        {
            TreeView t = Get<TreeView>(tree);
            TreeNode n = t.Nodes.Find(node, true)[0];
            t.SelectedNode = n;
            AppFixture.Call(main, tree + "_NodeMouseDoubleClick", t, new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 2, 0, 0));
        }

        /// <summary>The grid cell of data position pos and value column col (0 = first value column).</summary>
        DataGridViewCell Cell(string grid, int pos, int col)
        {
            DataGridView g = Get<DataGridView>(grid);
            FormTemplate t = Get<Dictionary<DataGridView, FormTemplate>>("gridTables")[g];
            return g.Rows[t.nHeaderRows + pos].Cells[t.nHeaderColumns + col];
        }

        void Type(string grid, int pos, int col, string text)
        {
            Cell(grid, pos, col).Value = text;
        }

        decimal Value(string grid, int pos, int col)
        {
            return Convert.ToDecimal(Cell(grid, pos, col).Value);
        }

        void Save()
        {
            AppFixture.Call(main, "button1_Click", Get<Button>("button1"), EventArgs.Empty);
        }

        void AssertSaved()
        {
            Assert.Contains(app.TakeMessages(), m => m.StartsWith("Данные успешно сохранены"));
        }

        void AssertLocked(string grid)
        {
            Assert.Equal("Форма заблокирована", Get<Label>("label7").Text);
            Assert.True(Get<CheckBox>("checkBox1").Checked);
            Assert.True(Get<DataGridView>(grid).ReadOnly);
            Assert.False(Get<Button>("button1").Enabled);
        }

        /// <summary>
        /// Saves typed values, reads them back in a new window, locks the form and opens it again.
        /// </summary>
        void RoundTrip(int insurer, string tree, string node, int month, params string[] grids)
        {
            app.Ui(() =>
            {
                Choose(insurer, month, 2013);
                Open(tree, node);
                for (int i = 0; i < grids.Length; i++)
                {
                    Type(grids[i], 0, 0, (120 + i).ToString());
                    Type(grids[i], 5, 0, (35 + i).ToString());
                }
                Save();
            });
            AssertSaved();
            Reopen();
            app.Ui(() =>
            {
                Choose(insurer, month, 2013);
                Open(tree, node);
                for (int i = 0; i < grids.Length; i++)
                {
                    Assert.Equal(120 + i, Value(grids[i], 0, 0));
                    Assert.Equal(35 + i, Value(grids[i], 5, 0));
                }
                Assert.Equal(" ", Get<Label>("label7").Text);
                Get<CheckBox>("checkBox1").Checked = true;
                Assert.Equal("Форма заблокирована", Get<Label>("label7").Text);
            });
            Assert.Contains("!!!", app.TakeMessages());
            Reopen();
            app.Ui(() =>
            {
                Choose(insurer, month, 2013);
                Open(tree, node);
                AssertLocked(grids[0]);
            });
        }

        [Theory]
        [InlineData("SrChislPrNas_amp_ot", 2, "dataGridView1")]
        [InlineData("PodushNorm_amp_ot", 3, "dataGridView2")]
        [InlineData("SumPoSchetu_stmp_ot", 4, "dataGridView4")]
        [InlineData("SumPoSchetu_smp", 5, "dataGridView37")]
        [InlineData("Avans_stmp_ot", 6, "dataGridView19")]
        [InlineData("PereplProshPer_stmp_ot", 7, "dataGridView6")]
        [InlineData("Uderj_stmp_ot", 8, "dataGridView21", "dataGridView23", "dataGridView25", "dataGridView27", "dataGridView29")]
        [InlineData("DebitZadolj_stmp_ot", 9, "dataGridView2")]
        [InlineData("OkonchRasch_stmp_ot", 10, "dataGridView31")]
        public void FormIsSavedReadBackAndLocked(string node, int month, params string[] grids)
        {
            RoundTrip(1, "treeView1", node, month, grids);
        }
    }
}
