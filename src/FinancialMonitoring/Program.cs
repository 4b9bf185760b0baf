/*
 * Shows and saves per-position sums of financial monitoring forms held in two SQL Server tables:
 * SumPoSchetu_Form holds one header per branch, period and type-code pair, with a lock flag, and
 * SumPoSchetu_FinD holds that header's amounts by position. The name of the node selected in
 * treeView1 picks the type codes, comboBox1 gives the branch, and comboBox2 to comboBox5 give the
 * two periods. myselect4_2 reads the lock flag and fills the detail table with per-position totals
 * added up from sub-type forms. save4 writes the primary grid's rows into the matching form,
 * creating its header when none exists. Each method opens and closes its own connection. Main
 * starts the application on the login form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Reads the lock flag of the selected total form and fills column 1 of detailTable with
        /// each position's total, computed in SQL from the sub-type forms of the same branch and
        /// periods. The lock state is set on the controls before the sums are loaded.
        /// </summary>
        private void myselect4_2()
        {
            detailTable.Clear();
            int m = 0; int n = 0;     
            // m is VidPom (1 for the _ot nodes, 2 for _dt) and n is the PodVidPom of the total
            // form. n is used only for the lock lookup; the sums below name their sub-type codes
            // directly. Nodes not listed leave both at 0 for the lock lookup; m is taken from the
            // node name's suffix before the sums.
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dst_ot")
            {
                // Example: the dst _ot total looks up its lock under VidPom 1, PodVidPom 3, while
                // its sum below reads PodVidPom 4, 5 and 6.
                m = 1; n = 3;
            }
            // When comboBox1 holds this one branch name, the vn_disp and onsov_profp totals get no
            // codes here, so the lock lookup runs with VidPom 0 and PodVidPom 0; their sums below
            // still run, because those tests check only the node name.
            if (comboBox1.Text != @"Филиал ООО ""РГС-Медицина""-""Росгосстрах-Курган-Медицина""" && treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_ot")
            {
                m = 1; n = 9;
            }
            if (comboBox1.Text != @"Филиал ООО ""РГС-Медицина""-""Росгосстрах-Курган-Медицина""" && treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_ot")
            {
                m = 1; n = 23;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_profp_ot")
            {
                m = 1; n = 24;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dst_dt")
            {
                m = 2; n = 3;
            }
            if (comboBox1.Text != @"Филиал ООО ""РГС-Медицина""-""Росгосстрах-Курган-Медицина""" && treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_dt")
            {
                m = 2; n = 9;
            }
            if (comboBox1.Text != @"Филиал ООО ""РГС-Медицина""-""Росгосстрах-Курган-Медицина""" && treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_dt")
            {
                m = 2; n = 23;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_profp_dt")
            {
                m = 2; n = 24;
            }
            // Each node name matches at most one of these tests, so the order of the checks does
            // not matter.
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_ot")
            {
                m = 1; n = 12;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_dt")
            {
                m = 2; n = 12;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_ot")
            {
                m = 1; n = 15;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_dt")
            {
                m = 2; n = 15;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_ot")
            {
                m = 1; n = 16;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_dt")
            {
                m = 2; n = 16;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_ot")
            {
                m = 1; n = 19;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_dt")
            {
                m = 2; n = 19;
            }

            // Column 1 is where the totals are written; the grid-wide ReadOnly set below decides
            // whether the user may edit it.
            dataGridView2.Columns[1].ReadOnly = false;
            // The connection string joins the server string from Form2 with the login and password
            // held on Form1; a server that does not answer within 5 seconds makes Open throw.
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The period values are month indexes shifted to 1-based (index 0 becomes 1) and years
            // parsed from the combo text; Convert.ToInt32 throws FormatException if a year box
            // holds non-numeric text.
            SqlCommand command = new SqlCommand(@"select zamok from SumPoSchetu_Form where SMO=@smo and dataV=" +
                (comboBox2.SelectedIndex + 1) + @" and godV=" + Convert.ToInt32(comboBox4.Text) +
                @" and dataZa=" + (comboBox3.SelectedIndex + 1) + @" and godZa=" + Convert.ToInt32(comboBox5.Text) +
                @" and VidPom=" + m + @" and PodVidPom=" + n + @"", connection);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            connection.Open();
            // ExecuteScalar returns the first column of the first row, or null when no header
            // matches these keys.
            object a = command.ExecuteScalar();
            // Convert.ToBoolean(null) yields false, so c is false when no form exists; c is read
            // only inside the bool branch below.
            bool c = Convert.ToBoolean(a);
            // The handler is detached so that setting checkBox1.Checked from the stored flag does
            // not run checkBox1_CheckedChanged; it is attached again after the reader closes.
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
            // Only an existing form with a bit value is shown locked or unlocked. With no form, it
            // is shown as never filled.
            if (a is bool)
            {
                // Saving is turned off while the form is locked and turned on when it is unlocked.
                button1.Enabled = !c;
                if (c == true)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true; it is greyed in either
                    // case.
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
                ShowLock(a, dataGridView2);
            }
            // Example: SumPoSchetu_Vsego_vn_disp_dt under the excluded branch looked up its lock
            // with 0 and 0, but here it gets VidPom 2 for the sum.
            if (m == 0)
            {
                if (treeView1.SelectedNode.Name.EndsWith("_ot")) m = 1;
                if (treeView1.SelectedNode.Name.EndsWith("_dt")) m = 2;
            }
            //ДСТ
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dst_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dst_dt")
            {
                // DST total per position: PodVidPom 4 + 5 + 6. The inner joins on pos keep only
                // positions present in all three forms, and a NULL in any part makes prPR NULL.
                // Example: pos 0 holding 100.50, 20 and 5 gives 125.50.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+pvp5.SumPoSchetu +SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=4) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=5) as pvp5 on pvp5.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=6", connection);
            }
            //ВНД
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_dt")
            {
                // Total of PodVidPom 7 and 8 for each position present in both forms.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=7) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=8", connection);
            }
            //ДВН
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_dt")
            {
                // Total of PodVidPom 10 and 11, joined on pos like the others.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=10) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=11", connection);
            }
            //ДПО
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_dt")
            {
                // Total of PodVidPom 13 and 14, joined on pos like the others.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=13) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=14", connection);
            }
            //Всего ДИСП
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_dt")
            {
                // Adds the six parts of the three totals above (7 + 8, 10 + 11 and 13 + 14), not
                // the stored totals 9, 12 and 15; a position must exist in all six forms to
                // appear.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+pvp5.SumPoSchetu+pvp6.SumPoSchetu+pvp7.SumPoSchetu+pvp8.SumPoSchetu+SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=7) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=8) as pvp5 on pvp5.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=10) as pvp6 on pvp6.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=11) as pvp7 on pvp7.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=13) as pvp8 on pvp8.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=14",
connection);
            }
            //Всего ОНВ ПРОФ
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_dt")
            {
                // Total of PodVidPom 17 and 18.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=17) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=18", connection);
            }
            //Всего ОНС ПРОФ
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_dt")
            {
                // Total of PodVidPom 20, 21 and 22.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+pvp5.SumPoSchetu +SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=20) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=21) as pvp5 on pvp5.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=22", connection);
            }
            //ВСЕГО ПРОФ
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_profp_ot" || treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_profp_dt")
            {
                // Adds the parts of the two profp totals above, PodVidPom 17 and 18 plus 20, 21
                // and 22, per position.
                command = new SqlCommand(
@"select pvp4.pos,pvp4.SumPoSchetu+pvp5.SumPoSchetu+pvp6.SumPoSchetu+pvp7.SumPoSchetu+SumPoSchetu_FinD.SumPoSchetu as prPR
                                        from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=17) as pvp4 on pvp4.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=18) as pvp5 on pvp5.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=20) as pvp6 on pvp6.pos=SumPoSchetu_FinD.pos
                                        join (select pos,SumPoSchetu, NData 
                                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=21) as pvp7 on pvp7.pos=SumPoSchetu_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + m + @" and PodVidPom=22",
                 connection);
            }

            // Each sum query uses @p1 to @p5 both in its outer filter and in every subquery, so
            // this one set of values serves all of them. The values match the ones in the lock
            // lookup.
            command.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            command.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            command.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            command.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            command.Parameters.AddWithValue("@p5", comboBox1.Text);

            // The command still runs on the connection opened for the lock lookup.
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                // The grid row is the stored position plus the header row count; for example, with
                // 3 header rows, pos 0 lands in row 3. save4 uses the same offset in reverse.
                int rowIndex = reader.GetInt32(0) + detailTable.nHeaderRows;
                // Every sum query returns two columns, pos and prPR, so this loop runs once per
                // row and writes prPR by name.
                for (int i = 1; i < reader.FieldCount; i++)
                {
                    detailTable.mycells[rowIndex, 1].Value = reader["prPR"];
                }
            }
            // The reader must be closed before the connection can run anything else.
            reader.Close();
            // User clicks on checkBox1 reach the handler again from here.
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // Forces a repaint so the newly written cell values show.
            dataGridView2.Invalidate();

            connection.Close();
        }
        /// <summary>
        /// Writes the position rows of primaryGrid2 into the form that matches the selected node,
        /// branch and periods, updating rows of an existing header or inserting a new header and
        /// its rows. Here n is VidPom and m is PodVidPom, the reverse of their roles in
        /// myselect4_2. A node that none of the checks matches is saved under 0 and 0.
        /// </summary>
        private void save4()
        {
            //определяем код вида помощи
            int n = 0; int m = 0;
            if (treeView1.SelectedNode.Name == "SumPoSchetu_stmp_ot")
            {
                n = 1; m = 2;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_vstmp_ot")
            {
                n = 1; m = 26;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prSt_dst_ot")
            {
                n = 1; m = 4;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prPol_dst_ot")
            {
                n = 1; m = 5;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_naDom_dst_ot")
            {
                n = 1; m = 6;
            }
            // Under this one comboBox1 branch name, the Ie and IIe vn_disp nodes get no codes and
            // fall through to 0 and 0.
            if (comboBox1.Text != @"Филиал ООО ""РГС-Медицина""-""Росгосстрах-Курган-Медицина""")
            {
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Ie_vn_disp_ot")
                {
                    n = 1; m = 7;
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_IIe_vn_disp_ot")
                {
                    n = 1; m = 8;
                }
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_m_ovn_profp_ot")
            {
                n = 1; m = 17;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_j_ovn_profp_ot")
            {
                n = 1; m = 18;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_profilak_onsov_profp_ot")
            {
                n = 1; m = 20;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_predv_onsov_profp_ot")
            {
                n = 1; m = 21;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_period_onsov_profp_ot")
            {
                n = 1; m = 22;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_cz_ot")
            {
                n = 1; m = 25;
            }


            // The _dt nodes use VidPom 2 with the same PodVidPom codes as their _ot counterparts.
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_dt")
            {
                n = 2; m = 1;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_stmp_dt")
            {
                n = 2; m = 2;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prSt_dst_dt")
            {
                n = 2; m = 4;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prPol_dst_dt")
            {
                n = 2; m = 5;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_naDom_dst_dt")
            {
                n = 2; m = 6;
            }
            if (comboBox1.Text != @"Филиал ООО ""РГС-Медицина""-""Росгосстрах-Курган-Медицина""")
            {
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Ie_vn_disp_dt")
                {
                    n = 2; m = 7;
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_IIe_vn_disp_dt")
                {
                    n = 2; m = 8;
                }
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_m_ovn_profp_dt")
            {
                n = 2; m = 17;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_j_ovn_profp_dt")
            {
                n = 2; m = 18;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_profilak_onsov_profp_dt")
            {
                n = 2; m = 20;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_predv_onsov_profp_dt")
            {
                n = 2; m = 21;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_period_onsov_profp_dt")
            {
                n = 2; m = 22;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_cz_dt")
            {
                n = 2; m = 25;
            }

            // This node has no _ot/_dt split and is stored under VidPom 3, PodVidPom 0.
            if (treeView1.SelectedNode.Name == "SumPoSchetu_smp")
            {
                n = 3; m = 0;
            }
            // Total nodes are saved under the same code pairs that myselect4_2 uses for their lock
            // lookup, so the lock shown and the saved rows share a header. Unlike there, no branch
            // exception applies to these totals.
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_ot")
            {
                n = 1; m = 9;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_ot")
            {
                n = 1; m = 12;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_ot")
            {
                n = 1; m = 15;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_ot")
            {
                n = 1; m = 16;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_dt")
            {
                n = 2; m = 9;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_dt")
            {
                n = 2; m = 12;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_dt")
            {
                n = 2; m = 15;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_dt")
            {
                n = 2; m = 16;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_ot")
            {
                n = 1; m = 23;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_dt")
            {
                n = 2; m = 23;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_ot")
            {
                n = 1; m = 19;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_dt")
            {
                n = 2; m = 19;
            }
            //обращаемся к базе данных
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=4;");
            // Looks for an existing header with the same six keys that the insert below writes;
            // the timeout here is 4 seconds.
            SqlCommand command = new SqlCommand(@"select Id from SumPoSchetu_Form where smo=@smo and dataV=" +
                (comboBox2.SelectedIndex + 1) + @" and godV=" + Convert.ToInt32(comboBox4.Text) +
                @" and dataZa=" + (comboBox3.SelectedIndex + 1) + @" and godZa=" + Convert.ToInt32(comboBox5.Text) +
                @" and VidPom=" + n + @" and PodVidPom=" + m + @"", connection);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);

            connection.Open();
            // This lookup runs before the transaction starts and returns null when there is no
            // header yet.
            object a = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            // A command on a connection with an open transaction must carry that transaction,
            // otherwise executing it throws InvalidOperationException.
            command = new SqlCommand("", connection, tr);

            int Id;
            // A header Id returned as an int selects the update path; any other result creates a
            // new header.
            if (a is int)
            {
                // Rows are matched by position and header; a position that has no stored row
                // matches nothing, so it is not added.
                command.CommandText = @"update SumPoSchetu_FinD set SumPoSchetu=@p1, NData=@p2  where pos=@ps and FormId=@fi";
                Id = Convert.ToInt32(a);
            }


            else
            {
                // The header gets the server's current time and takes its lock flag from
                // checkBox1; SCOPE_IDENTITY in the same batch returns the new Id.
                command.CommandText = @"INSERT INTO SumPoSchetu_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                command.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                command.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                command.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                command.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                command.Parameters.AddWithValue("@p5", comboBox1.Text);
                command.Parameters.AddWithValue("@p6", n);
                command.Parameters.AddWithValue("@p7", m);
                command.Parameters.AddWithValue("@p8", checkBox1.Checked);
                // SCOPE_IDENTITY comes back as a decimal, so it is converted to int for FormId.
                Id = Convert.ToInt32(command.ExecuteScalar());

                // A fresh command drops the header parameters, so the detail parameters added next
                // sit at indexes 0 to 2 in both paths.
                command = new SqlCommand("", connection, tr);
                command.CommandText = "INSERT INTO SumPoSchetu_FinD (pos,SumPoSchetu,NData, formID)VALUES (@ps, @p1,@p2,@fi)";
            }

            // The loop sets values by index: 0 is @ps, 1 is @p1, 2 is @p2. @fi is added last and
            // keeps the same Id for every row.
            command.Parameters.Add("@ps", SqlDbType.Int);
            command.Parameters.Add("@p1", SqlDbType.Decimal);
            command.Parameters.Add("@p2", SqlDbType.NVarChar);
            command.Parameters.AddWithValue("@fi", Id);

            // Example: with 2 header rows and 12 total rows, rows 2 to 11 are written as positions
            // 0 to 9, giving ten statements.
            for (int i = primaryGrid2.nHeaderRows; i < primaryGrid2.nTotalRows; i++)
            {
                // Reverses the row offset used when loading, so a position read back lands on the
                // row it was saved from.
                command.Parameters[0].Value = i - primaryGrid2.nHeaderRows;

                object dataValue = primaryGrid2.mycells[i, 1].Value;
                object dataValue2 = primaryGrid2.mycells[i, 2].Value;
                // Empty cells are stored as 0 rather than NULL, for both the amount and the text
                // column.
                command.Parameters[1].Value = dataValue ?? 0;
                command.Parameters[2].Value = dataValue2 ?? 0;
                // The statements commit together. An exception partway rolls back the form and the
                // rows, and the success message is not shown.
                command.ExecuteNonQuery();
            }
            // Runs only after every row statement has succeeded.
            tr.Commit();
            }
            catch
            {
                // tr.Connection is null once the transaction has already ended, so Rollback is
                // called only while it is still open.
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                // Rethrowing passes the error to the caller, and no success message is shown.
                throw;
            }

            // Reached only after Commit, so the message confirms a stored save.
            connection.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }
    }

    /// <summary>
    /// Entry point of the application.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The program starts at the login form; the main window opens from it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be turned on before any control is created.
            Application.EnableVisualStyles();
            // This must run before the first window is created; calling it later throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            // Run keeps the message loop going until Form1 closes; Main then returns and the
            // process ends.
            Application.Run(new Form1());
        }
    }
}
