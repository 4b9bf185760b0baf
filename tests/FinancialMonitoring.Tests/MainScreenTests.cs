/*
 * Drives the main window the way a user does, by setting the insurer, month and year combo boxes
 * through their selection properties and double-clicking tree nodes. The form's own event handlers
 * then decide which grid opens and which period is shown. xUnit builds a new instance for each
 * test, so every test gets a main window opened in the constructor and closed in Dispose. Period
 * reads the two combo boxes holding the submission period, which can differ from the chosen report
 * month depending on the node.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    /// <summary>
    /// The main window as a user drives it: insurer, period and a tree node chosen through the
    /// controls' own events.
    /// </summary>
    [Collection("app")]
    public class MainScreenTests : IDisposable
    {
        /// <summary>
        /// This must match an item of comboBox1 exactly, because Choose selects it through
        /// SelectedItem.
        /// </summary>
        const string Astramed = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
        readonly AppFixture app;
        readonly MonitoringForm main;

        public MainScreenTests(AppFixture app)
        {
            this.app = app;
            main = app.OpenMain();
            // The result is dropped, and tests check only what later calls return.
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

        /// <summary>Chooses insurer, report month and report year as the combo boxes' lists show them.</summary>
        void Choose(string insurer, int month, int year)
        {
            Get<ComboBox>("comboBox1").SelectedItem = insurer;
            // Months are zero-based in the list, so month 3 selects index 2.
            Get<ComboBox>("comboBox3").SelectedIndex = month - 1;
            Get<ComboBox>("comboBox5").SelectedItem = year.ToString();
        }

        /// <summary>Selects the node of that Name and double-clicks it.</summary>
        static TreeNode DoubleClick(TreeView tree, string name)
        {
            TreeNode node = tree.Nodes.Find(name, true)[0];
            tree.SelectedNode = node;
            // The protected OnNodeMouseDoubleClick is invoked by reflection with a two-click,
            // left-button event. This raises NodeMouseDoubleClick, so the form's handler runs.
            // Find's [0] throws if no node has that Name.
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            return node;
        }

        string Period()
        {
            return Get<ComboBox>("comboBox2").Text + " " + Get<ComboBox>("comboBox4").Text;
        }

        [Fact]
        public void OpeningANodeShowsItsGridForTheDerivedPeriod()
        {
            string path = app.Ui(() =>
            {
                Choose(Astramed, 3, 2014);
                return DoubleClick(Get<TreeView>("treeView1"), "SrChislPrNas_amp_ot").FullPath;
            });
            Assert.Empty(app.TakeMessages());
            app.Ui(() =>
            {
                Assert.Equal(path, Get<Label>("label6").Text);
                Assert.True(Get<Panel>("panel2").Visible);
                Assert.False(Get<PictureBox>("pictureBox1").Visible);
                Assert.True(Get<DataGridView>("dataGridView1").Visible);
                Assert.False(Get<ComboBox>("comboBox2").Enabled);
                // March 2014 on this node is submitted as April 2014, one month later, and the
                // period box is locked.
                Assert.Equal("Апрель 2014", Period());
                Assert.Equal("Форма не заполнялась", Get<Label>("label7").Text);
            });
        }

        /// <summary>
        /// Each row maps a report month to its submission month. Avans_amp_ot goes one month back
        /// across the year (January 2014 to December 2013), OkonchRasch_amp_ot goes one month on
        /// (December 2014 to January 2015), and Avans_smp stays in the same month.
        /// </summary>
        [Theory]
        [InlineData("Avans_amp_ot", 1, 2014, "Декабрь 2013")]
        [InlineData("OkonchRasch_amp_ot", 12, 2014, "Январь 2015")]
        [InlineData("Avans_smp", 1, 2014, "Январь 2014")]
        public void SubmissionPeriodFollowsTheNode(string node, int month, int year, string submitted)
        {
            Assert.Equal(submitted, app.Ui(() =>
            {
                Choose(Astramed, month, year);
                DoubleClick(Get<TreeView>("treeView1"), node);
                return Period();
            }));
        }

        [Fact]
        public void FromTwentyFifteenTheSecondTreeOpensTheSameForms()
        {
            app.Ui(() =>
            {
                Choose(Astramed, 3, 2015);
                TreeView tree1 = Get<TreeView>("treeView1"), tree3 = Get<TreeView>("treeView3");
                // From 2015, treeView3 replaces treeView1, and double-clicking a node there
                // selects the node of the same Name in treeView1.
                Assert.False(tree1.Visible);
                Assert.True(tree3.Visible);

                TreeNode node = DoubleClick(tree3, "PodushNorm_amp_ot");
                Assert.Equal("PodushNorm_amp_ot", tree1.SelectedNode.Name);
                Assert.Equal(node.FullPath, Get<Label>("label6").Text);
                Assert.True(Get<DataGridView>("dataGridView2").Visible);

                Get<ComboBox>("comboBox5").SelectedItem = "2014";
                Assert.True(tree1.Visible);
                Assert.False(tree3.Visible);
            });
            Assert.Empty(app.TakeMessages());
        }

        [Fact]
        public void FundTreeOnlyForTheFund()
        {
            app.Ui(() =>
            {
                Choose(Astramed, 3, 2014);
                DoubleClick(Get<TreeView>("treeView1"), "SrChislPrNas_amp_ot");
                TreeView tree2 = Get<TreeView>("treeView2");
                Assert.False(tree2.Visible);

                // Index 0 of comboBox1 shows treeView2 and unlocks comboBox2, and choosing the
                // insurer again hides it.
                Get<ComboBox>("comboBox1").SelectedIndex = 0;
                Assert.True(Get<ComboBox>("comboBox2").Enabled);
                Assert.True(tree2.Visible);

                Get<ComboBox>("comboBox1").SelectedItem = Astramed;
                Assert.False(tree2.Visible);
            });
        }
    }
}
