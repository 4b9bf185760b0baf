/*
 * Reads and writes rows of the Shtrafi_Form header table and its Shtrafi_FinD detail table in the
 * FinMon_ database. Rows are keyed by the text in comboBox1, two index/year pairs from comboBox2
 * to comboBox5, and a VidPom/PodVidPom pair picked from the selected tree node's name. myselect8_3
 * handles total nodes: it reads the total's own zamok flag to set the lock display, then adds the
 * Shtrafi, MEK, MEE and EKMP values of the part rows position by position and writes them into
 * deductionSecondDstTable. save8_2 stores the cells of deductionSecondSubTable under the node's
 * pair in one transaction, updating detail rows when a header exists and inserting a header and
 * details otherwise. Both map detail position pos to grid row pos plus the table's nHeaderRows.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Fills the totals grid for a selected "Uderj_Vsego_..." node and updates the lock
        /// controls. It needs treeView1.SelectedNode to be non-null, and comboBox4 and comboBox5
        /// must hold integer text, since Convert.ToInt32 runs on them before any query.
        /// </summary>
        void myselect8_3()
        {
            // c1 and c2 are the VidPom and PodVidPom of the total's own header row, used only for
            // the zamok lookup and for the disp and profp total queries. A node name that matches
            // none of the checks leaves both at 0.
            int c1 = 0, c2 = 0;
            // Each check is a separate if rather than an else-if chain. Node names are distinct,
            // so at most one check matches and its pair wins.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot") { c1 = 1; c2 = 3; }
            // While comboBox1 holds this one branch name, the vn_disp and onsov_profp nodes do not
            // set c1 and c2. The zamok lookup then runs with VidPom=0 and PodVidPom=0, but the
            // totals query below still uses vp.
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { c1 = 1; c2 = 9; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { c1 = 1; c2 = 23; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot") { c1 = 1; c2 = 24; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { c1 = 1; c2 = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { c1 = 1; c2 = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { c1 = 1; c2 = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { c1 = 1; c2 = 19; }

            // The "_dt" block mirrors the "_ot" block above with c1 = 2 and the same PodVidPom
            // numbers. For example, Uderj_Vsego_disp_dt gives (2, 16) and Uderj_Vsego_disp_ot
            // gives (1, 16).
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt") { c1 = 2; c2 = 3; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { c1 = 2; c2 = 9; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { c1 = 2; c2 = 23; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt") { c1 = 2; c2 = 24; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { c1 = 2; c2 = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { c1 = 2; c2 = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { c1 = 2; c2 = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { c1 = 2; c2 = 19; }
            // VidPom of the summed parts: 1 for "_ot" nodes and 2 for "_dt" nodes.
            int vp = treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1;

            // Both tables are cleared before loading. Only deductionSecondDstTable is filled
            // below, so positions that return no row stay empty.
            deductionSecondSubTable.Clear();
            deductionSecondDstTable.Clear();
            // The connection string is assembled from the server part in Form2.Server and the
            // login and password held in Form1, with a 5-second connect timeout.
            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" +
                Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The month-like values are SelectedIndex + 1, so the first list item is stored as 1
            // and the third as 3. The years are the combo texts parsed as integers.
            SqlCommand Command = new SqlCommand("select zamok from Shtrafi_Form where SMO=@smo and dataV=" +
                (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" +
                Convert.ToInt32(comboBox5.Text) + " and VidPom=" + c1 + " and PodVidPom=" + c2, conn);
            Command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            // ExecuteScalar returns the zamok value of the first matching row, or null when no
            // header row exists for this key.
            var res = Command.ExecuteScalar();
            // Convert.ToBoolean on null yields false, so an absent row reads as unlocked here. The
            // branch below still tells the two cases apart by checking res itself.
            bool zamok = Convert.ToBoolean(res);
            // The handler is detached so that setting checkBox1.Checked in code does not trigger
            // checkBox1_CheckedChanged. The finally block reattaches it on every exit path,
            // including exceptions.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            try
            {
            // The lock display follows the row. With no row, the form is shown as never filled.
            if (res is bool)
            {
                // Saving through button1 is only possible while the stored flag is false.
                button1.Enabled = !zamok;
                if (zamok)
                {
                    label7.Text = "Форма заблокирована";
                    // On a locked form, the grid stays editable only when suser is true. The gray
                    // text and the ticked checkbox show the lock either way.
                    dataGridView23.ReadOnly = !suser; dataGridView23.ForeColor = System.Drawing.Color.Gray; checkBox1.Checked = true;
                }
                else
                {
                    // An unlocked row resets every lock control, so state left over from a
                    // previously shown locked node does not carry over.
                    checkBox1.Checked = false; dataGridView23.ReadOnly = false;
                    dataGridView23.ForeColor = System.Drawing.Color.Black; label7.Text = " ";
                }
            }
            else
            {
                // Reached when res is not a bool, which includes null when no header row matched;
                // ShowLock receives res and the grid.
                ShowLock(res, dataGridView23);
            }
            // Each total query starts from the detail rows of one part PodVidPom and inner-joins
            // the other parts on pos, then adds the four value columns. For dst, the parts are 6,
            // 4 and 5, so a position with Shtrafi 10, 20 and 5 shows 35. A position missing from
            // any part is dropped by the inner joins.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt")
            {
                // Result column 0 is pos; columns 1 to 4 are the summed Shtrafi, MEK, MEE and
                // EKMP, in the order the reader loop writes them to the grid.
                Command = new SqlCommand("select pvp4.pos,pvp4.Shtrafi+pvp5.Shtrafi +Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp4.MEK+pvp5.MEK, Shtrafi_FinD.MEE+pvp4.MEE+pvp5.MEE, Shtrafi_FinD.EKMP+pvp4.EKMP+pvp5.EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=4) as pvp4 on pvp4.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP \r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=5) as pvp5 on pvp5.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=6", conn);
            }
            // The vn_disp total adds parts 8 and 7, filtered by vp, which comes from the node
            // suffix and not from c1.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            {
                Command = new SqlCommand("select pvp4.pos,pvp4.Shtrafi +Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp4.MEK, Shtrafi_FinD.MEE+pvp4.MEE, Shtrafi_FinD.EKMP+pvp4.EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=7) as pvp4 on pvp4.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=8", conn);
            }
            // The ds_disp total adds parts 11 and 10.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                Command = new SqlCommand("select pvp5.pos,pvp5.Shtrafi +Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp5.MEK, Shtrafi_FinD.MEE+pvp5.MEE, Shtrafi_FinD.EKMP+pvp5.EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP \r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=10) as pvp5 on pvp5.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=11", conn);
            }
            // The dpo_disp total adds parts 14 and 13.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                Command = new SqlCommand("select pvp5.pos,pvp5.Shtrafi +Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp5.MEK, Shtrafi_FinD.MEE+pvp5.MEE, Shtrafi_FinD.EKMP+pvp5.EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP \r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=13) as pvp5 on pvp5.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=14", conn);
            }
            // The overall disp total adds six parts: 14, 7, 8, 10, 11 and 13. These are the same
            // parts that the vn_disp, ds_disp and dpo_disp totals add separately. This query
            // filters with c1, which equals vp for both disp nodes.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                Command = new SqlCommand("select pvp7.pos,\r\n" +
                                       "                                       pvp7.Shtrafi+pvp8.Shtrafi+pvp10.Shtrafi+pvp11.Shtrafi+pvp13.Shtrafi+Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK+pvp13.MEK, \r\n" +
                                       "                                       Shtrafi_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE+pvp13.MEE,\r\n" +
                                       "                                       Shtrafi_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP+pvp13.EKMP \r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=7) as pvp7 on pvp7.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=8) as pvp8 on pvp8.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=10) as pvp10 on pvp10.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=11) as pvp11 on pvp11.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=13) as pvp13 on pvp13.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=14", conn);
            }
            // The ovn_profp total adds parts 18 and 17.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                Command = new SqlCommand("select pvp4.pos,pvp4.Shtrafi +Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp4.MEK, Shtrafi_FinD.MEE+pvp4.MEE, Shtrafi_FinD.EKMP+pvp4.EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=17) as pvp4 on pvp4.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=18", conn);
            }
            // The onsov_profp total adds parts 22, 20 and 21.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
            {
                Command = new SqlCommand("select pvp4.pos,pvp4.Shtrafi+pvp5.Shtrafi +Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp4.MEK+pvp5.MEK, Shtrafi_FinD.MEE+pvp4.MEE+pvp5.MEE, Shtrafi_FinD.EKMP+pvp4.EKMP+pvp5.EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=20) as pvp4 on pvp4.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       join (select pos,Shtrafi, MEK, MEE, EKMP \r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=21) as pvp5 on pvp5.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=22", conn);
            }
            // The profp total adds parts 22, 17, 18, 20 and 21, which covers every part of the
            // ovn_profp and onsov_profp totals. It filters with c1, which matches vp for both
            // profp nodes.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt")
            {
                Command = new SqlCommand("select pvp7.pos,\r\n" +
                                       "                                       pvp7.Shtrafi+pvp8.Shtrafi+pvp10.Shtrafi+pvp11.Shtrafi+Shtrafi_FinD.Shtrafi as prPR,\r\n" +
                                       "                                       Shtrafi_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK, \r\n" +
                                       "                                       Shtrafi_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE,\r\n" +
                                       "                                       Shtrafi_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP \r\n" +
                                       "                                       from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=17) as pvp7 on pvp7.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=18) as pvp8 on pvp8.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=20) as pvp10 on pvp10.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        join (select pos,Shtrafi, MEK, MEE, EKMP\r\n" +
                                       "                                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  \r\n" +
                                       "                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=21) as pvp11 on pvp11.pos=Shtrafi_FinD.pos\r\n" +
                                       "                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c1 + " and PodVidPom=22", conn);
            }

            // @p1 to @p5 are added after the branch choice because every total query uses the same
            // five placeholders with the same values as the zamok lookup.
            Command.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1); Command.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            Command.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1); Command.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            Command.Parameters.AddWithValue("@p5", comboBox1.Text);
            SqlDataReader sqlreader;
            // The reader runs on the same still-open connection. The scalar command above has
            // already completed, so no other reader is active on it.
            sqlreader = Command.ExecuteReader();
            while (sqlreader.Read())
            {
                // Detail position pos lands on grid row pos + nHeaderRows. With two header rows,
                // pos 0 goes to row 2.
                int n = sqlreader.GetInt32(0) + deductionSecondDstTable.nHeaderRows;
                for (int c = 1; c < sqlreader.FieldCount; c++)
                {
                    // Result column c goes to grid column c + nHeaderColumns − 1, so the first
                    // summed value lands in the first non-header column. Values are stored as
                    // returned, and a DBNull sum stays DBNull.
                    deductionSecondDstTable.mycells[n, c + deductionSecondDstTable.nHeaderColumns - 1].Value = sqlreader[c];
                }
            }
            // The reader is closed inside try, so an exception while reading skips this line and
            // leaves the reader to the connection close in finally.
            sqlreader.Close();
            }
            finally
            {
                // Reattaching the handler here keeps it from being left detached or added twice.
                // It was removed exactly once before the try.
                checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                conn.Close();
            }
            // The grid is repainted after all cells are set, so the new values appear even when
            // assigning cell values alone does not trigger a redraw.
            dataGridView23.Invalidate();
        }

        /// <summary>
        /// Saves the editable grid for the selected node as one Shtrafi_Form header and one
        /// Shtrafi_FinD row per data row. The same selection keys used by myselect8_3 must be
        /// valid, and comboBox4 and comboBox5 must hold integers.
        /// </summary>
        void save8_2()
        {
            // The node name picks the VidPom and PodVidPom of the target header. Uderj_smp maps to
            // (3, 0), and any unlisted node leaves (0, 0), which is then used as a real key.
            int c1 = 0, c2 = 0;
            // Parts and totals share one table, told apart only by PodVidPom. Saving under a part
            // number such as 4 is what the dst total query later joins on.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { c1 = 1; c2 = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { c1 = 1; c2 = 26; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { c1 = 1; c2 = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { c1 = 1; c2 = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { c1 = 1; c2 = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { c1 = 1; c2 = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { c1 = 1; c2 = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { c1 = 1; c2 = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { c1 = 1; c2 = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { c1 = 1; c2 = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { c1 = 1; c2 = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { c1 = 1; c2 = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { c1 = 1; c2 = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { c1 = 1; c2 = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { c1 = 1; c2 = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { c1 = 1; c2 = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { c1 = 1; c2 = 25; }

            // Only the "_dt" side has Uderj_amp_dt mapped to PodVidPom 1, and only the "_ot" side
            // has Uderj_vstmp_ot mapped to 26.
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { c1 = 2; c2 = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { c1 = 2; c2 = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { c1 = 2; c2 = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { c1 = 2; c2 = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { c1 = 2; c2 = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { c1 = 2; c2 = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { c1 = 2; c2 = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { c1 = 2; c2 = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { c1 = 2; c2 = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { c1 = 2; c2 = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { c1 = 2; c2 = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { c1 = 2; c2 = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { c1 = 2; c2 = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { c1 = 2; c2 = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { c1 = 2; c2 = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { c1 = 2; c2 = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { c1 = 2; c2 = 25; }

            if (treeView1.SelectedNode.Name == "Uderj_smp") { c1 = 3; c2 = 0; }
            // The total nodes listed here can also be saved; they store their own rows under the
            // total's pair. The read side sums part rows and takes the zamok flag from this pair.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { c1 = 1; c2 = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { c1 = 1; c2 = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { c1 = 1; c2 = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { c1 = 1; c2 = 16; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { c1 = 2; c2 = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { c1 = 2; c2 = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { c1 = 2; c2 = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { c1 = 2; c2 = 16; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { c1 = 1; c2 = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { c1 = 2; c2 = 23; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { c1 = 1; c2 = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { c1 = 2; c2 = 19; }


            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" +
                Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            // This looks up the header Id for the full key. The result decides between updating
            // existing details and inserting a new header with its details.
            SqlCommand Command = new SqlCommand("select Id from Shtrafi_Form where smo=@smo" +
                " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                " and VidPom=" + c1 + " and PodVidPom=" + c2, conn);
            Command.Parameters.AddWithValue("@smo", comboBox1.Text);
            // The lookup runs before the transaction begins. The header check and the writes are
            // therefore not covered by the same transaction.
            conn.Open();
            // An int result is the existing header's Id. Null, meaning no row, sends the code down
            // the insert path.
            object res = Command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            // Every command must carry tr, because ADO.NET rejects commands on a connection with a
            // pending transaction unless they are enlisted in it.
            SqlCommand BigCommand = new SqlCommand("", conn, tr);
            int fid;
            if (res is int)
            {
                // The update path rewrites the four values for each position of the existing form.
                // ExecuteNonQuery's row count is not checked, so a position with no stored row
                // stays absent.
                BigCommand.CommandText = "update Shtrafi_FinD set Shtrafi=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                // The existing Id becomes @fi for every detail row.
                fid = (int)res;
            }
            else
            {
                // The new header stores the current server time, the key values, and
                // checkBox1.Checked as zamok. SCOPE_IDENTITY returns the Id generated by this
                // insert in the same scope.
                BigCommand.CommandText = "INSERT INTO Shtrafi_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podVidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                BigCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1); BigCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                BigCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1); BigCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                BigCommand.Parameters.AddWithValue("@p5", comboBox1.Text); BigCommand.Parameters.AddWithValue("@p6", c1);
                BigCommand.Parameters.AddWithValue("@p7", c2); BigCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                // SCOPE_IDENTITY comes back as a decimal, so Convert.ToInt32 is used rather than a
                // cast.
                fid = Convert.ToInt32(BigCommand.ExecuteScalar());

                // A fresh command replaces the header insert, so its @p1 to @p8 values do not
                // collide with the detail parameters added next.
                BigCommand = new SqlCommand("", conn, tr);
                BigCommand.CommandText = "INSERT INTO Shtrafi_FinD (pos, Shtrafi, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // Parameters are added in a fixed order: index 0 is @ps, 1 to 4 are @p1 to @p4, and 5
            // is @fi. The loops below address them by index, so this order must not change.
            BigCommand.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            // @p1 to @p4 are typed as Decimal and map, in order, to the Shtrafi, MEK, MEE and EKMP
            // columns of both SQL texts.
            for (int i = 1; i <= 4; i++) { BigCommand.Parameters.Add("@p" + i, System.Data.SqlDbType.Decimal); }
            BigCommand.Parameters.AddWithValue("@fi", fid);

            // One detail row is written per non-header grid row. For nHeaderRows = 2 and
            // nTotalRows = 7, positions 0 to 4 are saved.
            for (int i = deductionSecondSubTable.nHeaderRows; i < deductionSecondSubTable.nTotalRows; i++)
            {
                // The stored pos is the grid row minus the header rows, matching the pos +
                // nHeaderRows mapping that the read side uses.
                BigCommand.Parameters[0].Value = i - deductionSecondSubTable.nHeaderRows;

                // Data column j fills parameter j − nHeaderColumns + 1, so the first data column
                // goes to @p1. The loop expects exactly four data columns, which fill @p1 to @p4.
                for (int j = deductionSecondSubTable.nHeaderColumns; j < deductionSecondSubTable.nTotalColumns; j++)
                {
                    object t = deductionSecondSubTable.mycells[i, j].Value;
                    // Empty cells are saved as 0, so a blank grid row still produces a detail row
                    // of zeros.
                    BigCommand.Parameters[j - deductionSecondSubTable.nHeaderColumns + 1].Value = t ?? 0;
                }
                // The same command is executed once per row with only the parameter values
                // changed.
                BigCommand.ExecuteNonQuery();
            }
            // Commit makes the header and all detail rows visible together. An exception before
            // this point leaves nothing stored.
            tr.Commit();
            }
            catch
            {
                // After a commit or rollback has completed, SqlTransaction.Connection is null. The
                // check avoids a second rollback that would throw and hide the original exception.
                if (tr.Connection != null) tr.Rollback();
                conn.Close();
                // The original exception is rethrown, so saveCount is not incremented for a failed
                // save.
                throw;
            }
            // The connection closes only after a successful commit; the failure path closes it in
            // the catch block.
            conn.Close();
            // saveCount counts completed saves.
            saveCount++;
        }
    }
}
