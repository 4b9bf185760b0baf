/*
 * Loads and saves VostShtraf forms kept in two tables: VostShtraf_Form headers, keyed by SMO, two
 * period pairs (dataV/godV and dataZa/godZa), VidPom and PodVidPom, and VostShtraf_FinD rows,
 * keyed by FormId and pos. myselect10_3 maps the selected tree node to a VidPom/PodVidPom pair and
 * shows that header's zamok lock state. It then fills deductionFourthDstTable with per-pos sums of
 * VostShtraf, MEK, MEE and EKMP, taken from several sub-forms of the same period and SMO. save10_2
 * maps a node the same way, finds or creates the header row, and writes each data row of
 * deductionFourthSubTable inside one transaction. Both methods read their filter from comboBox1 to
 * comboBox5 and open their own connection, and in both directions grid row r holds pos r -
 * nHeaderRows.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.Util;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the grid for a totals node. The VidPom/PodVidPom pair chosen here only locates the
        /// totals form's own header, whose zamok value drives the lock UI. The sums are read from
        /// the sub-forms the node adds up, never from that header's FinD rows. The ifs are
        /// independent and the node names are distinct, so at most one of them sets the pair, and a
        /// node that matches none leaves both values at 0.
        /// </summary>
        private void myselect10_3()
        {
            int VidPom = 0;
            int PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot")
            {
                VidPom = 1;
                PodVidPom = 3;
            }
            // The vn_disp and onsov_profp totals nodes get a pair only when comboBox1 holds some
            // other value than the one tested here. For that value both variables stay 0, and the
            // zamok lookup runs with VidPom=0 and PodVidPom=0.
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot"))
            {
                VidPom = 1;
                PodVidPom = 9;
            }
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot"))
            {
                VidPom = 1;
                PodVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot")
            {
                VidPom = 1;
                PodVidPom = 24;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt")
            {
                VidPom = 2;
                PodVidPom = 3;
            }
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt"))
            {
                VidPom = 2;
                PodVidPom = 9;
            }
            if ((comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt"))
            {
                VidPom = 2;
                PodVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt")
            {
                VidPom = 2;
                PodVidPom = 24;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            {
                VidPom = 1;
                PodVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                VidPom = 2;
                PodVidPom = 19;
            }

            // Runs before the connection is opened, so both tables are cleared even when the
            // lookup below throws.
            deductionFourthSubTable.Clear(); deductionFourthDstTable.Clear();

            // Each call builds and opens its own connection. Connect Timeout=5 makes Open give up
            // after five seconds when the server can't be reached.
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The period values go straight into the text. SelectedIndex + 1 makes the first list
            // item 1, and Convert.ToInt32 on the year texts throws FormatException on non-numeric
            // text before any connection is opened. Only the SMO name is passed as a parameter.
            SqlCommand command = new SqlCommand("select zamok from VostShtraf_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom="+VidPom+" and PodVidPom="+PodVidPom, myConnection);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection.Open();
            // ExecuteScalar returns null when no header matches. Otherwise it returns the first
            // matching zamok value: a bool for a bit column, or DBNull when the column is NULL.
            Object result = command.ExecuteScalar();
            // Convert.ToBoolean(null) gives false, so a missing header counts as unlocked in zn.
            // The branch below tests result itself to tell that case apart from a stored false.
            bool zn = Convert.ToBoolean(result);
            // Detached so that setting checkBox1.Checked below does not run
            // checkBox1_CheckedChanged. It is reattached after the reader loop, also when an
            // exception ends the load.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            try
            {
            // The lock UI shows the zamok value that came back. With no form row the form is shown
            // as never filled.
            if (result is bool)
            {
                // The save button is disabled exactly while the header is locked.
                button1.Enabled = !zn;
                if (zn)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true. The gray text marks
                    // the lock for every user.
                    dataGridView27.ReadOnly = !suser;
                    dataGridView27.ForeColor = Color.Gray;                      
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView27.ReadOnly = false;
                    dataGridView27.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // Any result that isn't a bool, such as null for a missing header, is handed to
                // ShowLock together with the grid.
                ShowLock(result, dataGridView27);
            }
            //  команда на вывод строк, которые соответствуют строкам из myGrid
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt")
            {
            // Each node-specific query has the same shape. The last sub-form's VostShtraf_FinD
            // rows are the base, joined by pos to derived tables that hold the other sub-forms,
            // and each output column adds the same column across all of them. These are inner
            // joins, so a pos missing from any sub-form drops out, and under SQL arithmetic a NULL
            // in any summand makes that cell NULL. For dst the query adds PodVidPom 4 and 5 to
            // base 6: VostShtraf 100, 20 and 5 at pos 3 give prPR 125.
            command = new SqlCommand(@"select pvp4.pos,pvp4.VostShtraf+pvp5.VostShtraf +VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp4.MEK+pvp5.MEK, VostShtraf_FinD.MEE+pvp4.MEE+pvp5.MEE, VostShtraf_FinD.EKMP+pvp4.EKMP+pvp5.EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       join (select pos,VostShtraf, MEK, MEE, EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=4) as pvp4 on pvp4.pos=VostShtraf_FinD.pos
                                       join (select pos,VostShtraf, MEK, MEE, EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=5) as pvp5 on pvp5.pos=VostShtraf_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=6", myConnection);
            }
            // Sums forms 7 and 8 under the node's VidPom.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
              {
                  // VidPom comes from the node's suffix here and not from the variable, because
                  // for the comboBox1 value excluded above the variable stays 0. This way the sums
                  // still load: 2 for names ending in _dt, 1 for the rest. The base rows are
                  // PodVidPom 8.
                  command = new SqlCommand(@"select pvp4.pos,pvp4.VostShtraf +VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp4.MEK, VostShtraf_FinD.MEE+pvp4.MEE, VostShtraf_FinD.EKMP+pvp4.EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       join (select pos,VostShtraf, MEK, MEE, EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=7) as pvp4 on pvp4.pos=VostShtraf_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=8", myConnection);
              }
              // Sums forms 10 and 11 under the node's VidPom.
              if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
              {
                  // The base rows are PodVidPom 11 and the derived table pvp5 holds 10, so only
                  // positions present in both forms appear. The alias is only a name.
                  command = new SqlCommand(@"select pvp5.pos,pvp5.VostShtraf +VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp5.MEK, VostShtraf_FinD.MEE+pvp5.MEE, VostShtraf_FinD.EKMP+pvp5.EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       join (select pos,VostShtraf, MEK, MEE, EKMP 
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=10) as pvp5 on pvp5.pos=VostShtraf_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=11", myConnection);
              }
              // Sums forms 13 and 14 under the node's VidPom.
              if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
              {
            // The shape matches the ds query, with base PodVidPom 14 and the derived table holding
            // 13. A pos must exist in both to be shown.
            command = new SqlCommand(@"select pvp5.pos,pvp5.VostShtraf +VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp5.MEK, VostShtraf_FinD.MEE+pvp5.MEE, VostShtraf_FinD.EKMP+pvp5.EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       join (select pos,VostShtraf, MEK, MEE, EKMP 
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=13) as pvp5 on pvp5.pos=VostShtraf_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=14", myConnection);
              }
              // The disp total adds six sub-forms: PodVidPom 7, 8, 10, 11 and 13, with 14 as base.
              // These are the parts behind the vn_disp, ds_disp and dpo_disp totals, not those
              // totals (9, 12 and 15). A pos must exist in all six forms to appear.
              if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
              {
            // The text is built by concatenation, so each piece that starts a join or the where
            // clause begins with a space. Here the aliases pvp7 to pvp13 match the PodVidPom
            // values they read.
            command = new SqlCommand(@"select pvp7.pos,
                                       pvp7.VostShtraf+pvp8.VostShtraf+pvp10.VostShtraf+pvp11.VostShtraf+pvp13.VostShtraf+VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK+pvp13.MEK, 
                                       VostShtraf_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE+pvp13.MEE,
                                       VostShtraf_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP+pvp13.EKMP 
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                        join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom="+VidPom+" and PodVidPom=7) as pvp7 on pvp7.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=8) as pvp8 on pvp8.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=10) as pvp10 on pvp10.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=11) as pvp11 on pvp11.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=13) as pvp13 on pvp13.pos=VostShtraf_FinD.pos" +
                                        @" where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=14", myConnection);
              }
              // ovn_profp adds PodVidPom 17 through the alias pvp4 to base 18, both under the
              // variable VidPom.
              if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") 
              {
            command = new SqlCommand(@"select pvp4.pos,pvp4.VostShtraf +VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp4.MEK, VostShtraf_FinD.MEE+pvp4.MEE, VostShtraf_FinD.EKMP+pvp4.EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       join (select pos,VostShtraf, MEK, MEE, EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=17) as pvp4 on pvp4.pos=VostShtraf_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=18", myConnection);
              }
              // Sums forms 20, 21 and 22 under the node's VidPom through the aliases pvp4 and pvp5.
              if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
              {
            // As with vn_disp, VidPom comes from the suffix because the variable can stay 0 for
            // the excluded comboBox1 value. The base rows are PodVidPom 22.
            command = new SqlCommand(@"select pvp4.pos,pvp4.VostShtraf+pvp5.VostShtraf +VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp4.MEK+pvp5.MEK, VostShtraf_FinD.MEE+pvp4.MEE+pvp5.MEE, VostShtraf_FinD.EKMP+pvp4.EKMP+pvp5.EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       join (select pos,VostShtraf, MEK, MEE, EKMP
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=20) as pvp4 on pvp4.pos=VostShtraf_FinD.pos
                                       join (select pos,VostShtraf, MEK, MEE, EKMP 
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=21) as pvp5 on pvp5.pos=VostShtraf_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=22", myConnection);
              }
              // The profp total adds PodVidPom 17, 18, 20 and 21 to base 22. These are the parts
              // behind the ovn_profp (19) and onsov_profp (23) totals.
              if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt")
              {
            // The aliases pvp7, pvp8, pvp10 and pvp11 do not match the PodVidPom values they read,
            // which are 17, 18, 20 and 21. Only the joins on pos tie them together.
            command = new SqlCommand(@"select pvp7.pos,
                                       pvp7.VostShtraf+pvp8.VostShtraf+pvp10.VostShtraf+pvp11.VostShtraf+VostShtraf_FinD.VostShtraf as prPR,
                                       VostShtraf_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK, 
                                       VostShtraf_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE,
                                       VostShtraf_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP  
                                       from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                        join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=17) as pvp7 on pvp7.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=18) as pvp8 on pvp8.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=20) as pvp10 on pvp10.pos=VostShtraf_FinD.pos" +
                                        @" join (select pos,VostShtraf, MEK, MEE, EKMP
                                                from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=21) as pvp11 on pvp11.pos=VostShtraf_FinD.pos" +
                                        @" where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=22", myConnection);
              }
            
            // The five filter values are added once, after the branch, because every query text
            // uses the same names @p1 to @p5. VidPom and PodVidPom remain literal text.
            command.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
            command.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            command.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
            command.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            command.Parameters.AddWithValue("@p5", comboBox1.Text);

            // Each row has pos in column 0 and the four sums in columns 1 to 4, in the order prPR,
            // MEK, MEE, EKMP.
            SqlDataReader sqlReader = command.ExecuteReader();
            while (sqlReader.Read())
            {  //считали очередную строку
                // With nHeaderRows 2, pos 3 goes to grid row 5. This is the inverse of the mapping
                // used when saving.
                int j = sqlReader.GetInt32(0) + deductionFourthDstTable.nHeaderRows; //узнаем, в какую строку текущего грида поместить считанные данные
                for (int i = 1; i < sqlReader.FieldCount; i++)
                {
                    // Field i goes to column i + nHeaderColumns - 1, so prPR fills the first data
                    // column. With nHeaderColumns 1, EKMP (field 4) lands in column 4. Values are
                    // stored as read, so a NULL sum arrives as DBNull.Value.
                    deductionFourthDstTable.mycells[j, i + deductionFourthDstTable.nHeaderColumns - 1].Value = sqlReader[i];
                }  
            }
            sqlReader.Close();
            }
            finally
            {
                // This runs whether the load succeeds or fails, so checkBox1 is never left without
                // its handler, and the connection is closed in both cases.
                checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);
                myConnection.Close();
            }
            // The repaint runs only after a successful load. An exception leaves the method
            // through the finally block above.
            dataGridView27.Invalidate();
        }

        /// <summary>
        /// Saves the grid of the selected node as one form. It also maps the vn_disp, ds_disp,
        /// dpo_disp, disp, onsov_profp and ovn_profp totals nodes. Unlike the loader, it maps
        /// vn_disp and onsov_profp without the comboBox1 condition, so for the value the loader
        /// excludes, a save targets VidPom 1 or 2 while the lock lookup used 0 and 0.
        /// </summary>
        private void save10_2()
        {
            int VidPom = 0;
            int PodVidPom = 0;
            // As in the loader, at most one if matches. A node that matches none saves under
            // VidPom 0 and PodVidPom 0, and a new header is created with that pair.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
            {
                VidPom = 1;
                PodVidPom = 26;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
            {
                VidPom = 1;
                PodVidPom = 25;
            }

            // Each _dt node uses VidPom 2 with the same PodVidPom as its _ot counterpart.
            // Uderj_amp_dt takes PodVidPom 1.
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 1;
            }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 13;
            }
             if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 22;
            }
             if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
             {
                 VidPom = 2;
                 PodVidPom = 25;
             }


            // Uderj_smp is the only node given VidPom 3, paired with PodVidPom 0.
            if (treeView1.SelectedNode.Name == "Uderj_smp") 
            {
                 VidPom = 3;
                 PodVidPom = 0;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") 
            {
                 VidPom = 1;
                 PodVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") 
            {
                 VidPom = 2;
                 PodVidPom = 19;
            }



            // The connection string is the same as the loader's. The lookup below runs before the
            // transaction begins, so it is not part of it.
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Finds the header Id for this period, SMO and pair. ExecuteScalar yields the first Id
            // when several headers match and null when none does.
            SqlCommand command = new SqlCommand("select Id from VostShtraf_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom="+VidPom+" and PodVidPom="+PodVidPom, myConnection);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection.Open();
            Object result = command.ExecuteScalar();
            // Every command that writes must be given tr. SqlClient refuses to run a command
            // without it on a connection that has a pending local transaction.
            SqlTransaction tr = myConnection.BeginTransaction();
            try
            {
            SqlCommand cmd = new SqlCommand("", myConnection, tr);
            int k;
            // An int Id means the header already exists and its rows are updated in place. Any
            // other result, such as null, leads to an insert. The update path leaves the header's
            // date and zamok unchanged.
            if (result is int)
            {  // данные уже есть, обновляем
                cmd.CommandText = @"update VostShtraf_FinD set VostShtraf=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                k = (int)result;
            }
            else
            {  // такого объекта в таблице нет, добавляем
                // Creates the header with data set to the server's CURRENT_TIMESTAMP and zamok
                // taken from checkBox1. SCOPE_IDENTITY returns the new Id as a decimal, which
                // Convert.ToInt32 turns into k.
                cmd.CommandText = "INSERT INTO VostShtraf_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd.Parameters.AddWithValue("@p6", VidPom);
                cmd.Parameters.AddWithValue("@p7", PodVidPom);
                cmd.Parameters.AddWithValue("@p8", checkBox1.Checked);
                //Передаем значения и выполняем INSERT   
                k = Convert.ToInt32(cmd.ExecuteScalar());
                // The detail insert needs a fresh command. Otherwise the header's parameters @p1
                // to @p8 would stay in the collection, and the index-based writes in the loop
                // would hit them.
                cmd = new SqlCommand("", myConnection, tr);
                cmd.CommandText = "INSERT INTO VostShtraf_FinD (pos, VostShtraf, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // Both paths end up with the same parameter order: index 0 is @ps, 1 to 4 are @p1 to
            // @p4 as Decimal, and 5 is @fi. The loop addresses parameters by index, so it depends
            // on this order.
            cmd.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            for (int i=1; i<=4; i++)
            {
                cmd.Parameters.Add("@p"+i, System.Data.SqlDbType.Decimal);
            }
            // @fi is set once to k and holds for every row written below.
            cmd.Parameters.AddWithValue("@fi", k);
           
            
            // Writes one statement per data row in the transaction. An exception partway leaves
            // nothing saved. pos = i - nHeaderRows matches the
            // loader: with nHeaderRows=2, row 5 is pos 3.
            for (int i = deductionFourthSubTable.nHeaderRows; i < deductionFourthSubTable.nTotalRows; i++)
            {
                cmd.Parameters[0].Value = i-deductionFourthSubTable.nHeaderRows;
                for (int j = deductionFourthSubTable.nHeaderColumns; j < deductionFourthSubTable.nTotalColumns; j++)
                {
                    Object itemValue = deductionFourthSubTable.mycells[i, j].Value;
                    // Data column j feeds parameter j - nHeaderColumns + 1, so with nHeaderColumns
                    // 1, column 1 fills @p1 and column 4 fills @p4. The grid can have at most four
                    // data columns, because a fifth would overwrite @fi at index 5. An empty cell
                    // whose Value is null is written as 0.
                    cmd.Parameters[j-deductionFourthSubTable.nHeaderColumns+1].Value = itemValue == null ? 0 : itemValue;
                }
                // On the update path, a pos with no matching FinD row changes nothing and raises
                // no error.
                cmd.ExecuteNonQuery();
            }
            // Commits only after every row has been written, so a partial form is never saved.
            tr.Commit();
            }
            catch
            {
                // Rollback is called only while the transaction still has a connection. After a
                // commit or an earlier rollback, Connection is null and Rollback would throw.
                if (tr.Connection != null) tr.Rollback();
                myConnection.Close();
                // throw; rethrows the original exception with its stack trace, so the caller sees
                // the failure, and saveCount below is skipped.
                throw;
            }
            
            myConnection.Close();
            // saveCount grows only after a committed save, never after a rolled-back one.
            saveCount++;
        }
    }
}
