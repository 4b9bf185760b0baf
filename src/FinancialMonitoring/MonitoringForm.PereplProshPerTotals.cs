/*
 * Reads and writes PereplProshPer forms for the node selected in treeView1. Each form is keyed by
 * the smo text in comboBox1, two period indexes, two years, and a VidPom/PodVidPom code pair.
 * myselect6_3 serves total nodes: it maps the node to the total's codes, reads that form's lock
 * flag to set up dataGridView6, label7, button1 and checkBox1, then sums the component forms per
 * pos into resultGrid. save6_2 maps a node to its codes, finds or creates the PereplProshPer_Form
 * header, and writes one PereplProshPer_FinD row per inputGrid data row inside a transaction. Both
 * open their own connection and close it before returning, and both map grid row to pos by the
 * header row count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {

        /// <summary>
        /// Grid read by save6_2. Data row i is stored as pos i minus nHeaderRows, and its first
        /// data column supplies the stored amount.
        /// </summary>
        private InputTable inputGrid;
        /// <summary>
        /// Grid filled by myselect6_3 with summed totals, one grid row per returned pos, offset by
        /// nHeaderRows.
        /// </summary>
        private ResultTable resultGrid;

        /// <summary>
        /// Shows a total form. It chooses the total's VidPom and PodVidPom from the node name,
        /// applies that form's lock state to the UI, then runs one of eight summing queries and
        /// writes its results into resultGrid. The selection combo boxes must hold valid values,
        /// since their text and indexes go straight into the queries.
        /// </summary>
        private void myselect6_3()
        {
            // Both codes stay 0 when the node name matches none of the checks below.
            int VidPom = 0;
            int PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dst_ot")
            {
                // Names ending in _ot take VidPom 1 and names ending in _dt take VidPom 2.
                // PodVidPom is the code of the total form itself (here 3), not of the components
                // summed later.
                VidPom = 1;
                PodVidPom = 3;
            }
            // When comboBox1 holds exactly this one branch name, this check and the three like it
            // (vn_disp and onsov_profp, both _ot and _dt) leave the codes at 0. For any other name
            // they set the total's codes.
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 9;
            }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_ot")
            {
                VidPom = 1;
                PodVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_profp_ot")
            {
                VidPom = 1;
                PodVidPom = 24;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dst_dt")
            {
                VidPom = 2;
                PodVidPom = 3;
            }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 9;
            }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_dt")
            {
                VidPom = 2;
                PodVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_profp_dt")
            {
                VidPom = 2;
                PodVidPom = 24;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_ot")
            {
                VidPom = 1;
                PodVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_dt")
            {
                VidPom = 2;
                PodVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_ot")
            {
                VidPom = 1;
                PodVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_dt")
            {
                VidPom = 2;
                PodVidPom = 19;
            }
            // Runs before any query. The read loop below writes only the cells of positions the
            // query returns.
            resultGrid.Clear();
            // Column 1 is made writable here, before the lock state below sets ReadOnly for the
            // whole grid.
            dataGridView6.Columns[1].ReadOnly = false;
            // Connect Timeout=5 makes Open give up after five seconds. Server, login and password
            // come from static members of Form2 and Form1.
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Reads the lock flag of the total form itself, using the codes chosen above.
            // comboBox2 and comboBox3 give their index plus one, so the first item is 1. comboBox4
            // and comboBox5 must hold integer text, or Convert.ToInt32 throws FormatException.
            SqlCommand cmd = new SqlCommand("select zamok from PereplProshPer_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, connection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            connection.Open();
            // ExecuteScalar returns null when no form row matches the selection.
            object o = cmd.ExecuteScalar();
            // Convert.ToBoolean turns a null result into false, so zamok alone cannot tell "no
            // record" from "unlocked". The is-bool test below separates the two cases.
            bool zamok = Convert.ToBoolean(o);
            // The handler is detached while Checked is set from the database, so loading a form
            // does not run checkBox1_CheckedChanged. It is attached again after the cells are
            // filled.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            // The lock state is applied when a record was found. With no record, the form is shown
            // as never filled.
            if (o is bool)
            {
                // Saving is enabled only for an unlocked form.
                button1.Enabled = !zamok;
                if (zamok)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only while suser is true. The grey text marks
                    // it as locked either way.
                    dataGridView6.ReadOnly = !suser;
                    dataGridView6.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    // Changing Checked here does not run the handler because it was detached
                    // above.
                    checkBox1.Checked = false;
                    dataGridView6.ReadOnly = false;
                    dataGridView6.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // ShowLock receives the raw scalar result and the grid for the no-record case.
                ShowLock(o, dataGridView6);
            }
            // Total 3 is the per-pos sum of components 4, 5 and 6 for the same VidPom, smo and
            // periods. For example, pos 0 holding 10, 20 and 5 in those forms shows 35. The joins
            // are inner joins on pos, so a pos missing from any one of the three forms is left out
            // of the result.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dst_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dst_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+pvp5.PereplProshPer +PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=4) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=5) as pvp5 on pvp5.pos=PereplProshPer_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=6", connection);
            }
            // Total 9 adds components 7 and 8 per pos. For example, 12 and 3 give 15.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=7) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos\n                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=8", connection);
            }
            // Total 12 adds components 10 and 11 per pos.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=10) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos\n                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=11", connection);
            }
            // Total 15 adds components 13 and 14 per pos.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=13) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos\n                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=14", connection);
            }
            // Total 16 adds the six components 7, 8, 10, 11, 13 and 14. Per pos it therefore
            // equals totals 9, 12 and 15 added together: with pairs (1,2), (3,4) and (5,6) it
            // shows 21.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+pvp5.PereplProshPer+pvp6.PereplProshPer+pvp7.PereplProshPer+pvp8.PereplProshPer+PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=7) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=8) as pvp5 on pvp5.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=10) as pvp6 on pvp6.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=11) as pvp7 on pvp7.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=13) as pvp8 on pvp8.pos=PereplProshPer_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=14", connection);
            }
            // Total 19 adds components 17 and 18 per pos.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=17) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos\n                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=18", connection);
            }
            // Total 23 adds components 20, 21 and 22 per pos.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+pvp5.PereplProshPer +PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=20) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer 
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=21) as pvp5 on pvp5.pos=PereplProshPer_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=22", connection);
            }
            // Total 24 adds components 17, 18, 20, 21 and 22, so per pos it equals total 19 plus
            // total 23.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_profp_ot" || treeView1.SelectedNode.Name == "PereplProshPer_Vsego_profp_dt")
            {
                cmd = new SqlCommand(@"select pvp4.pos,pvp4.PereplProshPer+pvp5.PereplProshPer+pvp6.PereplProshPer+pvp7.PereplProshPer+PereplProshPer_FinD.PereplProshPer as prPR
                                        from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=17) as pvp4 on pvp4.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=18) as pvp5 on pvp5.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=20) as pvp6 on pvp6.pos=PereplProshPer_FinD.pos
                                        join (select pos,PereplProshPer  
                                                from PereplProshPer_Form join PereplProshPer_FinD on PereplProshPer_Form.Id=PereplProshPer_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + @" and PodVidPom=21) as pvp7 on pvp7.pos=PereplProshPer_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=22", connection);
            }
            // Every query variant above names the same five parameters. They carry the selection
            // values used in the lock query, bound by name instead of concatenated.
            cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
            // The reader shares the open connection, which stays open until the reader is closed
            // and the method ends.
            SqlDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                // Column 0 is pos, and the grid row is pos plus the header rows. With 2 header
                // rows, pos 0 lands in row 2. This mirrors save6_2, which stores grid row i as pos
                // i minus nHeaderRows.
                int row = reader.GetInt32(0) + resultGrid.nHeaderRows;
                // Each variant returns two columns, so only prPR is copied, into the first column
                // after the header columns.
                for (int i = 1; i < reader.FieldCount; i++)
                {
                    // The reader's object is stored as is, so a SQL NULL sum arrives in the cell
                    // as DBNull.Value.
                    resultGrid.mycells[row, i + resultGrid.nHeaderColumns - 1].Value = reader[i];
                }
            }
            reader.Close();
            // Reattached only after checkBox1 and the grid reflect the loaded form.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // Asks dataGridView6 to repaint with the new values and the colour chosen from the
            // lock state.
            dataGridView6.Invalidate();
            connection.Close();
        }
        /// <summary>
        /// Stores inputGrid as the form chosen in treeView1. It maps the node to VidPom and
        /// PododVidPom, looks up the matching header, then either updates that form's detail rows
        /// or inserts a new header followed by one detail row per data row. All writes share one
        /// transaction, and the success message appears only after it commits.
        /// </summary>
        private void save6_2()
        {
            // Node names matched by none of the checks below keep both codes at 0.
            int VidPom = 0;
            int PododVidPom = 0;
            // Leaf nodes get the component codes that myselect6_3 sums. For example, prSt, prPol
            // and naDom under dst give 4, 5 and 6, which make up total 3.
            if (treeView1.SelectedNode.Name == "PereplProshPer_stmp_ot")
            {
                VidPom = 1;
                PododVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_vstmp_ot")
            {
                VidPom = 1;
                PododVidPom = 26;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prSt_dst_ot")
            {
                VidPom = 1;
                PododVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prPol_dst_ot")
            {
                VidPom = 1;
                PododVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_naDom_dst_ot")
            {
                VidPom = 1;
                PododVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Ie_vn_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_IIe_vn_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_ds_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_ds_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_dpo_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_dpo_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_m_ovn_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_j_ovn_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_profilak_onsov_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_predv_onsov_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_period_onsov_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_cz_ot")
            {
                VidPom = 1;
                PododVidPom = 25;
            }
            // The _dt leaf names repeat the _ot codes with VidPom 2, and amp_dt adds PododVidPom
            // 1.
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_dt")
            {
                VidPom = 2;
                PododVidPom = 1;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_stmp_dt")
            {
                VidPom = 2;
                PododVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prSt_dst_dt")
            {
                VidPom = 2;
                PododVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prPol_dst_dt")
            {
                VidPom = 2;
                PododVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_naDom_dst_dt")
            {
                VidPom = 2;
                PododVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Ie_vn_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_IIe_vn_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_ds_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_ds_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_dpo_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_dpo_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_m_ovn_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_j_ovn_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_profilak_onsov_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_predv_onsov_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_period_onsov_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_cz_dt")
            {
                VidPom = 2;
                PododVidPom = 25;
            }
            // This node has its own VidPom 3 with PododVidPom 0.
            if (treeView1.SelectedNode.Name == "PereplProshPer_smp")
            {
                VidPom = 3;
                PododVidPom = 0;
            }
            // Totals 9, 12, 15, 16, 23 and 19 can be saved directly, with no comboBox1 test. The
            // dst total (3) and profp total (24) are not matched here and fall through to the zero
            // codes.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_ot")
            {
                VidPom = 1;
                PododVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_dt")
            {
                VidPom = 2;
                PododVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 23;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_ot")
            {
                VidPom = 1;
                PododVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_dt")
            {
                VidPom = 2;
                PododVidPom = 19;
            }
            // Same connection settings as myselect6_3, with a five-second connect timeout.
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Looks up the header Id for this smo, period pair and code pair. Its presence decides
            // between the update and insert paths below.
            SqlCommand cmd = new SqlCommand("select Id from PereplProshPer_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VidPom + " and PodVidPom=" + PododVidPom, connection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            connection.Open();
            // ExecuteScalar returns only the first column of the first row, or null when no header
            // exists.
            object o = cmd.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            // cmd2 is tied to tr. While the transaction is pending, SqlClient rejects commands on
            // this connection that lack it.
            SqlCommand cmd2 = new SqlCommand("", connection, tr);
            int form;
            // A found Id means the header exists, so only the detail amounts change and the
            // header's lock flag and timestamp stay as stored. The update touches only pos rows
            // already stored for that FormId and adds none.
            if (o is int)
            {
                cmd2.CommandText = "update PereplProshPer_FinD set PereplProshPer=@p2 where pos=@p1 and FormId=@p3";
                form = (int)o;
            }
            else
            {
                // A new header takes the server time, the selection values, both codes and the
                // current checkBox1 state as its lock flag. SCOPE_IDENTITY in the same batch
                // returns the Id just created.
                cmd2.CommandText = "INSERT INTO PereplProshPer_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" +
                    "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd2.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd2.Parameters.AddWithValue("@p6", VidPom);
                cmd2.Parameters.AddWithValue("@p7", PododVidPom);
                cmd2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                // SCOPE_IDENTITY yields a decimal, hence the conversion to int.
                form = Convert.ToInt32(cmd2.ExecuteScalar());
                // A fresh command drops the header's eight parameters, so the detail insert starts
                // with none, just like the update path.
                cmd2 = new SqlCommand("", connection, tr);
                cmd2.CommandText = "INSERT INTO PereplProshPer_FinD (pos, PereplProshPer, formID)VALUES (@p1, @p2, @p3)";
            }
            // Both paths use @p1 for pos, @p2 for the amount and @p3 for the form Id. They are
            // added in that order, so they sit at indexes 0, 1 and 2.
            cmd2.Parameters.Add("@p1", System.Data.SqlDbType.Int);
            cmd2.Parameters.Add("@p2", System.Data.SqlDbType.Decimal);
            cmd2.Parameters.AddWithValue("@p3", form);
            // One statement per data row. Grid row nHeaderRows+3 is stored as pos 3, which
            // myselect6_3 reads back into the same row.
            for (int i = inputGrid.nHeaderRows; i < inputGrid.nTotalRows; i++)
            {
                cmd2.Parameters["@p1"].Value = i - inputGrid.nHeaderRows;
                for (int j = inputGrid.nHeaderColumns; j < inputGrid.nTotalColumns; j++)
                {
                    object value = inputGrid.mycells[i, j].Value;
                    // The first data column (j equal to nHeaderColumns) writes index 1, which is
                    // @p2. An empty cell is stored as 0 rather than NULL.
                    cmd2.Parameters[j - inputGrid.nHeaderColumns + 1].Value = value == null ? 0 : value;
                }
                // The statements commit together. If a later row fails, the form record and
                // earlier rows written by this save are rolled back.
                cmd2.ExecuteNonQuery();
            }
            // Reached only after every row's statement has run without an exception.
            tr.Commit();
            }
            catch
            {
                // SqlTransaction.Connection becomes null once the transaction is committed or
                // rolled back, so Rollback is tried only while it is still open.
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                // Rethrown after cleanup, so the caller sees the failure and the success message
                // is skipped.
                throw;
            }
            connection.Close();
            // Shown only on the path where Commit ran and the connection was closed.
            MessageBox.Show("Данные успешно сохранены!");
        }
    }
}
