/*
 * Loads, saves and locks DebitZadolj values for one form. A form is keyed by the SMO text in
 * comboBox1, the dataV/godV period from comboBox2 and comboBox4, the dataZa/godZa period from
 * comboBox3 and comboBox5, and a VidPom/PodVidPom pair taken from the selected tree node's name.
 * myselect12_3 reads the form's zamok flag to set up the grid, label and checkbox, then fills
 * reportTable12Two with per-position totals that SQL sums from the component PodVidPom forms.
 * save12_2 writes reportTable12Two back in one transaction, creating the DebitZadolj_Form header
 * first when none exists. zamok12_2 updates zamok, and myselect13 picks which of two grids to show
 * and fill, depending on comboBox1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        #region TreeView_stuff

        /// <summary>
        /// Shows a total node: it looks up the lock flag of the form for the node's
        /// VidPom/PodVidPom pair, then fills reportTable12Two with each position's sum over the
        /// component PodVidPom forms, computed in SQL. Names ending in _ot give VidPom 1 and names
        /// ending in _dt give VidPom 2.
        /// </summary>
        private void myselect12_3()
        {
            // v and p stay 0 when no test below matches, and the lock lookup then asks for VidPom
            // 0, PodVidPom 0.
            int v = 0;
            int p = 0;

            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dst_ot")//Child1
            {
                v = 1;
                p = 3;
            }
            // The vn_disp and onsov_profp names are mapped only when comboBox1 is not the branch
            // quoted here; for that branch these four names leave v and p at 0.
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_vn_disp_ot"))//Child1
            {
                v = 1;
                p = 9;
            }
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_onsov_profp_ot"))//Child1
            {
                v = 1;
                p = 23;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_profp_ot")//Child1
            {
                v = 1;
                p = 24;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dst_dt")//Child2
            {
                v = 2;
                p = 3;
            }
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_vn_disp_dt"))//Child2
            {
                v = 2;
                p = 9;
            }
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_onsov_profp_dt"))//Child2
            {
                v = 2;
                p = 23;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_profp_dt")//Child2
            {
                v = 2;
                p = 24;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ds_disp_ot")
            {
                v = 1;
                p = 12;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ds_disp_dt")
            {
                v = 2;
                p = 12;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dpo_disp_ot")
            {
                v = 1;
                p = 15;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dpo_disp_dt")
            {
                v = 2;
                p = 15;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_disp_ot")
            {
                v = 1;
                p = 16;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_disp_dt")
            {
                v = 2;
                p = 16;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ovn_profp_ot")
            {
                v = 1;
                p = 19;
            }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ovn_profp_dt")
            {
                v = 2;
                p = 19;
            }

            // Reset so a message from the previously shown node does not remain in the case where
            // neither lock branch below sets it.
            label7.Text = "";

            // Called before loading, because the reader loop below writes only the positions the
            // query returns.
            this.reportTable12Two.Clear();

            // Column 1 is made editable here; the lock branches below then set ReadOnly on the
            // grid as a whole.
            dataGridView2.Columns[1].ReadOnly = false;
            // The connection string is built from the server part in Form2.Server and the
            // credentials in Form1, with a 5-second connect timeout; save12_2 and zamok12_2 build
            // the same string.
            SqlConnection r = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Only the SMO text is a parameter; the period parts, v and p are integers
            // concatenated into the text. The period values are combo indexes plus one, so index 0
            // gives 1, and Convert.ToInt32 throws FormatException if a year box holds non-numeric
            // text.
            SqlCommand sql = new SqlCommand("select zamok from DebitZadolj_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + v + " and PodVidPom=" + p + "", r);
            sql.Parameters.AddWithValue("@smo", comboBox1.Text);
            r.Open();

            object zamok = sql.ExecuteScalar();
            // ExecuteScalar gives null when no form matches. Convert.ToBoolean(null) is false, and
            // the is Boolean test below then shows the form as never filled.
            bool b = Convert.ToBoolean(zamok);

            // Detached so that setting checkBox1.Checked below, to mirror the stored flag, does
            // not run the handler; it is reattached once the grid is filled.
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);

            // A stored flag comes back as Boolean. Any other value, such as the null returned for
            // a missing form, goes to ShowLock together with the grid.
            if (zamok is Boolean)
            {
                // The save button is enabled only while the form is not locked.
                button1.Enabled = (b == false) ? true : false;
                if (b == true)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable when suser is true; for everyone else the grid
                    // becomes read-only.
                    dataGridView2.ReadOnly = !suser;
                    dataGridView2.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView2.ReadOnly = false;
                    dataGridView2.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                ShowLock(zamok, dataGridView2);
            }
            #region Child1
            // PodVidPom 3 totals: for each pos, the sum of the values stored in the PodVidPom 4, 5
            // and 6 forms of the same SMO, periods and VidPom. The inner joins on pos keep only
            // positions present in all three forms, so a position missing from any one of them is
            // absent from the result and its cell is not written. A NULL in any part makes the SQL
            // sum NULL.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dst_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dst_dt")//Child1
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+pvp5.DebitZadolj +DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj  \r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=4) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n" +
                                     "                                        join (select pos,DebitZadolj  \r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=5) as pvp5 on pvp5.pos=DebitZadolj_FinD.pos\r\n" +
                                     "                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=6", r);
            }
            #endregion
            #region Child2
            // PodVidPom 9 is built the same way from PodVidPom 7 and 8 for each pos.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_vn_disp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_vn_disp_dt")//Child2
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=7) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=8", r);
            }
            #endregion
            #region Child3
            // PodVidPom 12 is the per-position sum of PodVidPom 10 and 11.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ds_disp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ds_disp_dt")//Child3
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=10) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=11", r);
            }
            #endregion
            #region Child4
            // PodVidPom 15 is the per-position sum of PodVidPom 13 and 14.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dpo_disp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dpo_disp_dt")//Child4
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=13) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=14", r);
            }
            #endregion
            #region Child5
            // PodVidPom 16 adds the six component subtypes 7, 8, 10, 11, 13 and 14 directly rather
            // than the stored totals 9, 12 and 15, so it does not depend on those totals having
            // been saved. For example, pos 0 holding 100, 50, 0, 20, 5 and 5 gives 180.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_disp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_disp_dt")//Child5
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+pvp5.DebitZadolj+pvp6.DebitZadolj+pvp7.DebitZadolj+pvp8.DebitZadolj+DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=7) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=8) as pvp5 on pvp5.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=10) as pvp6 on pvp6.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=11) as pvp7 on pvp7.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=13) as pvp8 on pvp8.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=14", r);
            }
            #endregion
            #region Child6
            // PodVidPom 19 is the per-position sum of PodVidPom 17 and 18.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ovn_profp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ovn_profp_dt")//Child6
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=17) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=18", r);
            }
            #endregion
            #region Child7
            // PodVidPom 23 is the per-position sum of PodVidPom 20, 21 and 22. VidPom here is 2
            // for a name ending in _dt and 1 otherwise, not v, so it is 1 or 2 even where the
            // branch tests above left v at 0.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_onsov_profp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_onsov_profp_dt")//Child7
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+pvp5.DebitZadolj +DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj  \r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + " and PodVidPom=20) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n" +
                                     "                                        join (select pos,DebitZadolj  \r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + " and PodVidPom=21) as pvp5 on pvp5.pos=DebitZadolj_FinD.pos\r\n" +
                                     "                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + " and PodVidPom=22", r);
            }
            #endregion
            #region Child8
            // PodVidPom 24 adds the component subtypes 17, 18, 20, 21 and 22 rather than the
            // totals 19 and 23.
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_profp_ot" || treeView1.SelectedNode.Name == "DebitZadolj_Vsego_profp_dt")//Child8
            {
                sql = new SqlCommand("select pvp4.pos,pvp4.DebitZadolj+pvp5.DebitZadolj+pvp6.DebitZadolj+pvp7.DebitZadolj+DebitZadolj_FinD.DebitZadolj as prPR\r\n" +
                                     "                                        from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                        join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=17) as pvp4 on pvp4.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=18) as pvp5 on pvp5.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=20) as pvp6 on pvp6.pos=DebitZadolj_FinD.pos\r\n                                        " +
                                        "join (select pos,DebitZadolj\r\n" +
                                     "                                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n" +
                                     "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=21) as pvp7 on pvp7.pos=DebitZadolj_FinD.pos \r\n                                        " +
                                        "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + v + " and PodVidPom=22", r);
            }
            #endregion
            // The branches above replace sql, so these parameters go to the chosen total query,
            // not to the lock query. Every subquery reuses the names @p1 to @p5, so one value
            // serves all of its WHERE clauses.
            sql.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            sql.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            sql.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            sql.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            sql.Parameters.AddWithValue("@p5", comboBox1.Text);

            // Runs on the connection opened for the lock lookup.
            SqlDataReader sdr = sql.ExecuteReader();
            while (sdr.Read())
            {
                // Column 0 is pos, which maps to table row pos + nHeaderRows; for example, pos 3
                // with 2 header rows lands in row 5.
                int row = sdr.GetInt32(0) + reportTable12Two.nHeaderRows;
                // Field 1, prPR, goes to the first data column at index nHeaderColumns. A NULL sum
                // arrives as DBNull.Value and is stored as it is.
                for (int i = 1; i < sdr.FieldCount; i++)
                {

                    reportTable12Two.mycells[row,  i + reportTable12Two.nHeaderColumns-1].Value = sdr[i];
                    
                }
            }
            sdr.Close();

            // Reattached only after the checkbox has been set, so that later user clicks reach the
            // handler again.
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // Repaints the grid so the new values and text colour show.
            dataGridView2.Invalidate();
            r.Close();

        }

        /// <summary>
        /// Writes reportTable12Two back for the selected node. It finds the form header by SMO,
        /// periods and the node's VidPom/PodVidPom, then updates that form's detail rows if the
        /// header exists, or inserts a header and then the detail rows. Leaf nodes map to their own
        /// PodVidPom and the listed total nodes to the total codes, so saving a total node stores
        /// the summed values shown by myselect12_3 as a form of its own.
        /// </summary>
        private void save12_2()
        {
            // The node names tested below are distinct, so at most one test matches; with none, v
            // and p stay 0 and the save goes to a VidPom 0, PodVidPom 0 form.
            int v = 0;
            int p = 0;
            //----------------------------------profCHG
            if (treeView1.SelectedNode.Name == "DebitZadolj_stmp_ot") { v = 1; p = 2; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_vstmp_ot") { v = 1; p = 26; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_prSt_dst_ot") { v = 1; p = 4; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_prPol_dst_ot") { v = 1; p = 5; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_naDom_dst_ot") { v = 1; p = 6; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Ie_vn_disp_ot") { v = 1; p = 7; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_IIe_vn_disp_ot") { v = 1; p = 8; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d04_ds_disp_ot") { v = 1; p = 10; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d517_ds_disp_ot") { v = 1; p = 11; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d04_dpo_disp_ot") { v = 1; p = 13; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d517_dpo_disp_ot") { v = 1; p = 14; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_m_ovn_profp_ot") { v = 1; p = 17; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_j_ovn_profp_ot") { v = 1; p = 18; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_profilak_onsov_profp_ot") { v = 1; p = 20; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_predv_onsov_profp_ot") { v = 1; p = 21; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_period_onsov_profp_ot") { v = 1; p = 22; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_cz_ot") { v = 1; p = 25; }
            //dobCHG
            if (treeView1.SelectedNode.Name == "DebitZadolj_amp_dt") { v = 2; p = 1; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_stmp_dt") { v = 2; p = 2; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_prSt_dst_dt") { v = 2; p = 4; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_prPol_dst_dt") { v = 2; p = 5; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_naDom_dst_dt") { v = 2; p = 6; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Ie_vn_disp_dt") { v = 2; p = 7; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_IIe_vn_disp_dt") { v = 2; p = 8; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d04_ds_disp_dt") { v = 2; p = 10; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d517_ds_disp_dt") { v = 2; p = 11; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d04_dpo_disp_dt") { v = 2; p = 13; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_d517_dpo_disp_dt") { v = 2; p = 14; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_m_ovn_profp_dt") { v = 2; p = 17; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_j_ovn_profp_dt") { v = 2; p = 18; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_profilak_onsov_profp_dt") { v = 2; p = 20; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_predv_onsov_profp_dt") { v = 2; p = 21; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_period_onsov_profp_dt") { v = 2; p = 22; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_cz_dt") { v = 2; p = 25; }
            //----------------------------------profCHG
            if (treeView1.SelectedNode.Name == "DebitZadolj_smp") { v = 3; p = 0; }
            //usl_kollCHG
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_vn_disp_ot") { v = 1; p = 9; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ds_disp_ot") { v = 1; p = 12; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dpo_disp_ot") { v = 1; p = 15; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_disp_ot") { v = 1; p = 16; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_vn_disp_dt") { v = 2; p = 9; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ds_disp_dt") { v = 2; p = 12; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_dpo_disp_dt") { v = 2; p = 15; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_disp_dt") { v = 2; p = 16; }
            //-------------------------------------profCHG
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_onsov_profp_ot") { v = 1; p = 23; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_onsov_profp_dt") { v = 2; p = 23; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ovn_profp_ot") { v = 1; p = 19; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_Vsego_ovn_profp_dt") { v = 2; p = 19; }
            //-------------------------------------profCHG
            SqlConnection r = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Same key as the lock lookup in myselect12_3. The result counts as an existing form
            // only if it comes back as Int32.
            SqlCommand sql = new SqlCommand("select Id from DebitZadolj_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + v + " and PodvidPom=" + p + "", r);
            sql.Parameters.AddWithValue("@smo", comboBox1.Text);
            r.Open();

            // This lookup runs outside the transaction that follows.
            object id = sql.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = r.BeginTransaction();
            try
            {
            // Bound to the transaction, because SqlClient rejects a command on a connection that
            // has an open transaction unless the command names that transaction; the detail
            // command below is created with tr for the same reason.
            SqlCommand sql2 = new SqlCommand("", r, tr);
            int id2;
            if (id is Int32)
            {
                // For an existing form only the detail values change, and the header, including
                // zamok and its timestamp, stays as it was. A position with no detail row is not
                // added by this update.
                sql2.CommandText = @"update DebitZadolj_FinD set DebitZadolj=@p2 where pos=@p1 and FormId=@p3";
                id2 = (int)id;
            }
            else
            {
                // For a new form the header is stamped with CURRENT_TIMESTAMP and takes zamok from
                // checkBox1. SCOPE_IDENTITY returns the new Id as a numeric value, hence
                // Convert.ToInt32.
                sql2.CommandText = @"INSERT INTO DebitZadolj_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                sql2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                sql2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                sql2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                sql2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                sql2.Parameters.AddWithValue("@p5", comboBox1.Text);
                sql2.Parameters.AddWithValue("@p6", v);
                sql2.Parameters.AddWithValue("@p7", p);
                sql2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                id2 = Convert.ToInt32(sql2.ExecuteScalar());
                // A fresh command, because the header command's @p1 to @p8 parameters would
                // otherwise stay attached.
                sql2 = new SqlCommand("", r, tr);
                sql2.CommandText = @"INSERT INTO DebitZadolj_FinD (pos, DebitZadolj, formID)VALUES (@p1, @p2, @p3)";
            }
            // @p1 (pos) and @p2 (value) are reassigned for each row by index 0 and 1, while @p3
            // stays fixed to the form Id. Parameters bind by name, so their order in the SQL text
            // does not matter.
            sql2.Parameters.Add("@p1", SqlDbType.Int);
            sql2.Parameters.Add("@p2", SqlDbType.Decimal);
            sql2.Parameters.AddWithValue("@p3", id2);
            // Rows from nHeaderRows up to nTotalRows map back to pos 0, 1, 2 and so on, the
            // inverse of the row = pos + nHeaderRows mapping used when loading.
            for (int row = reportTable12Two.nHeaderRows; row < reportTable12Two.nTotalRows; row++)
            {
                sql2.Parameters[0].Value = row - reportTable12Two.nHeaderRows;
                for (int col = reportTable12Two.nHeaderColumns; col < reportTable12Two.nTotalColumns; col++)
                {
                    object value = reportTable12Two.mycells[row, col].Value;
                    // The first data column, col = nHeaderColumns, lands on index 1, which is @p2.
                    // A null cell is saved as 0; DBNull.Value is not null, so it passes through
                    // unchanged and is written as NULL.
                    sql2.Parameters[col - reportTable12Two.nHeaderColumns + 1].Value = value ?? (object)0;
                }
                // One statement per row, all in the save's transaction.
                sql2.ExecuteNonQuery();
            }
            // Commits only after every row succeeded, so a newly inserted header becomes visible
            // together with its details.
            tr.Commit();
            }
            catch
            {
                // Once a transaction is no longer usable its Connection is null and Rollback would
                // throw, so the check skips the rollback then. The exception is rethrown, so the
                // success message below is not shown.
                if (tr.Connection != null) tr.Rollback();
                r.Close();
                throw;
            }
            r.Close();
            // Reached only when no exception escaped the save.
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Sets zamok on the insurer's form of both periods with the VidPom and PodVidPom that
        /// save12_2 writes for the selected node (CareCode). A
        /// bool concatenated into the text becomes 'True' or 'False', which SQL Server converts to
        /// bit 1 or 0. If no form exists yet, no row changes, but the label and the button still
        /// switch.
        /// </summary>
        private void zamok12_2()
        {
            int v, p;
            // v and p come back from CareCode through out parameters for the prefix given.
            CareCode("DebitZadolj", out v, out p);
            // Any failure, including opening the connection or parsing a year, is shown in a
            // message box and is not rethrown, unlike in save12_2.
            try
            {
                SqlConnection r = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                r.Open();
                // Only the SMO and the VidPom/PodVidPom pair are parameters; the periods and zamok
                // are concatenated into the text.
                SqlCommand sql = new SqlCommand("update DebitZadolj_Form set zamok='" + checkBox1.Checked + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=@vidpom and PodVidPom=@podvidpom", r);
                sql.Parameters.AddWithValue("@smo", comboBox1.Text);
                sql.Parameters.AddWithValue("@vidpom", v);
                sql.Parameters.AddWithValue("@podvidpom", p);
                // The number of rows affected is not checked.
                sql.ExecuteNonQuery();
                if (checkBox1.Checked == true)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                }
                // Grey text marks a locked form, the same colour myselect12_3 uses.
                dataGridView2.ForeColor = (checkBox1.Checked == true) ? Color.Gray : Color.Black;
                r.Close();
            }
            catch (Exception exc) { MessageBox.Show(exc.Message); }
        }

        /// <summary>
        /// Prepares dataGridView13 with primaryGrid through PrepareGrid; myselect13 uses it for
        /// every SMO except the one branch it tests.
        /// </summary>
        private void Graf13()
        {
            PrepareGrid(dataGridView13, primaryGrid);
        }

        /// <summary>
        /// Prepares dataGridView33 with settlementSummaryTable through PrepareGrid, used only for
        /// the branch tested in myselect13.
        /// </summary>
        private void Graf13_1()
        {
            PrepareGrid(dataGridView33, settlementSummaryTable);

        }

        /// <summary>
        /// Chooses between two grids by the SMO in comboBox1. The quoted branch gets
        /// dataGridView33, prepared by Graf13_1 and filled by myselect13_1; every other SMO gets
        /// dataGridView13, prepared by Graf13 and filled by myselect13_0. Each path hides the other
        /// grid so that only one is visible.
        /// </summary>
        private void myselect13()
        {
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                dataGridView33.Visible = true;
                dataGridView13.Visible = false;
                Graf13_1();
                myselect13_1();
                // Returning here keeps the other grid's setup from running after the branch case.
                return;
            }
            dataGridView33.Visible = false;
            dataGridView13.Visible = true;
            Graf13();
            myselect13_0();
        }
        #endregion
    }
}
