/*
 * Handles several report pages of the monitoring form: each page reads a lock flag and stored
 * amounts from a SQL Server header table and its detail table, saves edited amounts back, and
 * writes the lock flag. Every query is keyed by the same period and SMO values read from comboBox1
 * to comboBox5, plus a VidPom and PodVidPom pair chosen from the name of the node selected in
 * treeView1. The load methods put values into shared cell tables (PolicyTable, NonPolicyTable),
 * which the save methods read back using the same pos-to-row mapping, so load and save must stay
 * in step. Lock state is shared through checkBox1, label7 and button1, and the load methods detach
 * the checkbox handler while they set it. The totals page does not read amounts from the database;
 * it adds two other grids cell by cell.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        #region fun10_2
        /// <summary>
        /// Maps the selected tree node to a VidPom and PodVidPom pair, then writes the lock
        /// checkbox state to the matching VostShtraf header.
        /// </summary>
        private void zamok10_2()
        {
            // Each if is tested on its own and there is no else, so a node name that matches none
            // of them leaves vp and pvp at 0, and the update then targets headers stored with
            // VidPom 0 and PodVidPom 0. Names ending in "_ot" give VidPom 1, names ending in "_dt"
            // give VidPom 2, and "Uderj_smp" gives 3 with PodVidPom 0. For example,
            // "Uderj_d517_ds_disp_dt" yields vp 2 and pvp 11.
            int vp = 0; int pvp = 0;
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { vp = 1; pvp = 2;  }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { vp = 1; pvp = 26; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { vp = 1; pvp = 4;  }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { vp = 1; pvp = 5;  }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { vp = 1; pvp = 6;  }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { vp = 1; pvp = 7;  }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { vp = 1; pvp = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { vp = 1; pvp = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { vp = 1; pvp = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { vp = 1; pvp = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { vp = 1; pvp = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { vp = 1; pvp = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { vp = 1; pvp = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { vp = 1; pvp = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { vp = 1; pvp = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { vp = 1; pvp = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { vp = 1; pvp = 25; }
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { vp = 2; pvp = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { vp = 2; pvp = 2;  }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { vp = 2; pvp = 4;  }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { vp = 2; pvp = 5;  }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { vp = 2; pvp = 6;  }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { vp = 2; pvp = 7;  }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { vp = 2; pvp = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { vp = 2; pvp = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { vp = 2; pvp = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { vp = 2; pvp = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { vp = 2; pvp = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { vp = 2; pvp = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { vp = 2; pvp = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { vp = 2; pvp = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { vp = 2; pvp = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { vp = 2; pvp = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { vp = 2; pvp = 25; }
            if (treeView1.SelectedNode.Name == "Uderj_smp") { vp = 3; pvp = 0; }
            // The Vsego nodes use the same VidPom split but have their own PodVidPom values (9,
            // 12, 15, 16, 19, 23), so each of them locks its own header, separate from the headers
            // of the other nodes.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { vp = 1; pvp = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { vp = 1; pvp = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { vp = 1; pvp = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { vp = 1; pvp = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { vp = 2; pvp = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { vp = 2; pvp = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { vp = 2; pvp = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { vp = 2; pvp = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { vp = 1; pvp = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { vp = 2; pvp = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { vp = 1; pvp = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { vp = 2; pvp = 19; }
            try
            {
                // A new connection is opened on every call, using the server from Form2.Server and
                // the login and password from Form1. Connect Timeout=5 makes an unreachable server
                // fail after about five seconds, and the catch below shows that error in a message
                // box.
                SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                maincon1.Open();
                // The lock value goes into the SQL text as 'True' or 'False' from bool.ToString(),
                // and the load methods expect zamok to come back as a bool. Month keys are combo
                // indexes plus one, so the first item selected is stored as 1. Years are parsed
                // from the combo text, and a year that is not numeric throws a FormatException,
                // which the catch below reports.
                SqlCommand lockCommand = new SqlCommand("update VostShtraf_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                    " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
                lockCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                // When no header exists yet for this period and node, the update matches no rows
                // and raises no error, so the lock state is not stored anywhere.
                lockCommand.ExecuteNonQuery();
                // The label and button1 follow the value just written. The ReadOnly state of the
                // grid is not touched here; only the load methods set it.
                if (checkBox1.Checked)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                }
                // Gray text marks the locked state on dataGridView27, and black text marks the
                // unlocked state.
                dataGridView27.ForeColor = checkBox1.Checked ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
                maincon1.Close();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        #endregion

        #region fun27

        void Graf27()
        {
            // PolicyTable is the cell store that myselect27 fills and save27 reads, so the grid
            // prepared here must be built over that same table.
            PrepareGrid(dataGridView27, PolicyTable);
        }

        void myselect27()
        {
            // Only "Uderj_amp_ot" maps to vp 1 and pvp 1. Any other node keeps 0 and 0, and the
            // read loop below copies rows into the table only for that one node.
            int vp = 0; int pvp = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vp = 1; pvp = 1; }
            // The table is cleared before the lookup so that values from a previously shown period
            // or SMO do not remain when the new selection has no detail rows.
            PolicyTable.Clear();
            // Columns 2 and 3 are made editable again on every load. The whole-grid ReadOnly flag
            // set below can still block editing.
            dataGridView27.Columns[2].ReadOnly = false; dataGridView27.Columns[3].ReadOnly = false;
            SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand mysqlc1 = new SqlCommand("select zamok from VostShtrafP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
            mysqlc1.Parameters.AddWithValue("@smo", comboBox1.Text);
            maincon1.Open();
            bool t;
            // ExecuteScalar returns null when no header matches. Convert.ToBoolean(null) gives
            // false, and because null is not a bool, the "not filled" branch runs.
            object z = mysqlc1.ExecuteScalar();
            t = Convert.ToBoolean(z);
            // The handler is detached so that setting checkBox1.Checked to match the stored lock
            // does not run checkBox1_CheckedChanged. It is attached again near the end of the
            // method.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            if ((z is bool))
            {
                // button1 is enabled only while the form is unlocked. A locked grid stays editable
                // only when suser is true.
                button1.Enabled = !t;
                if (t)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView27.ReadOnly = !suser;
                    dataGridView27.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView27.ReadOnly = false;
                    dataGridView27.ForeColor = System.Drawing.Color.Black;
                    label7.Text = " ";
                }
                // The join returns the detail rows of the one header that matches this period, SMO
                // and node. Each row holds pos followed by four amounts in a fixed column order.
                SqlCommand mysqlc = new SqlCommand(@"select pos, VostShtrafP, MEK, MEE, EKMP 
                                from VostShtrafP_Form join VostShtrafP_FinD on VostShtrafP_Form.Id=VostShtrafP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
                mysqlc.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                mysqlc.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mysqlc.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                mysqlc.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mysqlc.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader sqlr = mysqlc.ExecuteReader();
                while (sqlr.Read())
                {
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // pos is a zero-based index of the data rows, and adding nHeaderRows skips
                        // the header rows. For example, with nHeaderRows 2, pos 0 goes to table
                        // row 2. Fields 1 to 4 go to columns nHeaderColumns through
                        // nHeaderColumns+3, which is the mapping that save27 reverses.
                        int r = sqlr.GetInt32(0) + PolicyTable.nHeaderRows;
                        for (int m = 1; m < sqlr.FieldCount; m++)
                        {
                            PolicyTable.mycells[r, m + PolicyTable.nHeaderColumns - 1].Value = sqlr[m];
                        }
                    }
                }
                sqlr.Close();

            }
            else
            {
                // With no header row, the controls are left unlocked and the table empty, so a new
                // form can be entered and saved. The save creates the header.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView27.ReadOnly = false;
                dataGridView27.ForeColor = System.Drawing.Color.Black;
                PolicyTable.Clear();
            }
            checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);
            // The values were written into PolicyTable cells rather than the grid, so the grid is
            // repainted to show them.
            dataGridView27.Invalidate();
            maincon1.Close();
        }

        void save27()
        {
            int vp = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                vp = 1;
                pvp = 1;
            }
            
            // The using block disposes the connection both after a successful save and when an
            // exception is rethrown from the catch below.
            using (SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
            {
                SqlCommand mysqlc1 = new SqlCommand(
                    "select Id from VostShtrafP_Form " +
                    "where smo=@smo " +
                    "and dataV=" + (comboBox2.SelectedIndex + 1) + " " +
                    "and godV=" + Convert.ToInt32(comboBox4.Text) + " " +
                    "and dataZa=" + (comboBox3.SelectedIndex + 1) + " " +
                    "and godZa=" + Convert.ToInt32(comboBox5.Text) + " " +
                    "and VidPom=" + vp + " " +
                    "and PodVidPom=" + pvp,
                    maincon1);
                mysqlc1.Parameters.AddWithValue("@smo", comboBox1.Text);
                maincon1.Open();
                // The header lookup runs before the transaction begins. It returns the Id as an
                // int when a header exists and null when it does not.
                object r = mysqlc1.ExecuteScalar();
                // The header and detail writes run in one transaction, so a failed save stores nothing.
                SqlTransaction tr = maincon1.BeginTransaction();
                try
                {
                SqlCommand mysqlc = new SqlCommand("", maincon1, tr);
                int Id;
                // For an existing header, only detail rows change; the header's zamok and data
                // columns stay as they are. The UPDATE matches only detail rows whose pos and
                // FormId already exist.
                if ((r is int))
                {
                    mysqlc.CommandText =
                        @"update VostShtrafP_FinD 
                        set VostShtrafP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 
                        where pos=@ps and FormId=@fi";
                    Id = (int)r;
                }
                else
                {
                    // For a new header, the insert stores the server's current time, the period
                    // keys, the SMO, the node pair and the current checkbox state. SELECT
                    // SCOPE_IDENTITY() returns the new Id as a decimal, which is why
                    // Convert.ToInt32 is used.
                    mysqlc.CommandText = "INSERT INTO VostShtrafP_Form " +
                        "(data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok) " +
                        "VALUES " +
                        "(CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); " +
                        "SELECT SCOPE_IDENTITY()";
                    mysqlc.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                    mysqlc.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                    mysqlc.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                    mysqlc.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                    mysqlc.Parameters.AddWithValue("@p5", comboBox1.Text);
                    mysqlc.Parameters.AddWithValue("@p6", vp);
                    mysqlc.Parameters.AddWithValue("@p7", pvp);
                    mysqlc.Parameters.AddWithValue("@p8", checkBox1.Checked);
                    Id = Convert.ToInt32(mysqlc.ExecuteScalar());
                    // A fresh command is created so that @p1 to @p8 from the header insert do not
                    // clash with the detail parameters, which are also named @p1 to @p4.
                    mysqlc = new SqlCommand("", maincon1, tr);
                    mysqlc.CommandText = @"INSERT INTO VostShtrafP_FinD 
                        (pos, VostShtrafP, MEK, MEE, EKMP, formID) 
                        VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
                }
                // The order of the parameters matters: index 0 is @ps, indexes 1 to 4 are @p1 to
                // @p4, and index 5 is @fi. The loop below addresses them only by index.
                mysqlc.Parameters.Add("@ps", System.Data.SqlDbType.Int);
                for (int t = 1; t <= 4; t++)
                    mysqlc.Parameters.Add("@p" + t, System.Data.SqlDbType.Decimal);
                mysqlc.Parameters.AddWithValue("@fi", Id);

                // Detail rows are written only for Uderj_amp_ot. For any other node, the
                // transaction commits with just a newly inserted header, or with no change at all.
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                {
                    for (int i = PolicyTable.nHeaderRows; i < PolicyTable.nTotalRows; i++)
                    {
                        // This reverses the load mapping: table row nHeaderRows is stored as pos
                        // 0, the next row as pos 1, and so on.
                        mysqlc.Parameters[0].Value = i - PolicyTable.nHeaderRows;
                        for (int j = PolicyTable.nHeaderColumns; j < PolicyTable.nTotalColumns; j++)
                        {
                            object pp = PolicyTable.mycells[i, j].Value;
                            // Column nHeaderColumns goes to index 1 (@p1) and the next three
                            // columns go to @p2 to @p4, which relies on exactly four data columns
                            // following the header columns. An empty cell is saved as 0, so a
                            // blank that is loaded and then saved comes back as 0.
                            mysqlc.Parameters[j - PolicyTable.nHeaderColumns + 1].Value = pp ?? 0;
                        }
                        mysqlc.ExecuteNonQuery();
                    }
                }
                tr.Commit();
                }
                catch
                {
                    // A transaction's Connection becomes null once it has committed or rolled
                    // back, so the rollback runs only while the transaction is still pending. The
                    // exception is then rethrown to the caller, which skips saveCount.
                    if (tr.Connection != null) tr.Rollback();
                    throw;
                }
                // saveCount is reached only when the commit succeeds.
                saveCount++;
            }
        }
        void zamok27()
        {
            try
            {
                int vp = 0; int pvp = 0;
                // The same single-node mapping as myselect27 is used here, so the lock written to
                // VostShtrafP_Form is for the header that myselect27 reads.
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vp = 1; pvp = 1; }
                SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                maincon1.Open();
                SqlCommand lockCommand = new SqlCommand("update VostShtrafP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                    " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
                lockCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                lockCommand.ExecuteNonQuery();
                if (checkBox1.Checked)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                }
                dataGridView27.ForeColor = checkBox1.Checked ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
                maincon1.Close();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion

        #region fun28

        void Graf28()
        {
            // NonPolicyTable is the cell store shared by myselect28 and save28, and works the same
            // way as PolicyTable on page 27.
            PrepareGrid(dataGridView28, NonPolicyTable);
        }

        void myselect28()
        {
            // This method follows myselect27 step for step, but uses the VostShtrafNP tables,
            // NonPolicyTable and dataGridView28. Only "Uderj_amp_ot" maps to 1 and 1; any other
            // node reads the header stored with 0 and 0.
            int vp = 0; int pvp = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vp = 1; pvp = 1; }
            NonPolicyTable.Clear();
            dataGridView28.Columns[2].ReadOnly = false; dataGridView28.Columns[3].ReadOnly = false;
            SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand mysqlc1 = new SqlCommand("select zamok from VostShtrafNP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
            mysqlc1.Parameters.AddWithValue("@smo", comboBox1.Text);
            maincon1.Open();
            bool t;
            object z = mysqlc1.ExecuteScalar();
            t = Convert.ToBoolean(z);
            // The handler is detached so that syncing checkBox1 with the stored lock does not run
            // checkBox1_CheckedChanged. It is attached again before the grid is repainted.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            if ((z is bool))
            {
                button1.Enabled = !t;
                if (t)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView28.ReadOnly = !suser;
                    dataGridView28.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView28.ReadOnly = false;
                    dataGridView28.ForeColor = System.Drawing.Color.Black;
                    label7.Text = " ";
                }
                // The detail columns are pos, VostShtrafNP, MEK, MEE and EKMP, in the order that
                // save28 uses for @ps and @p1 to @p4.
                SqlCommand mysqlc = new SqlCommand(@"select pos, VostShtrafNP, MEK, MEE, EKMP 
                                from VostShtrafNP_Form join VostShtrafNP_FinD on VostShtrafNP_Form.Id=VostShtrafNP_FinD.FormId  
                                 where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
                mysqlc.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                mysqlc.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mysqlc.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                mysqlc.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mysqlc.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader sqlr = mysqlc.ExecuteReader();
                while (sqlr.Read())
                {
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // pos plus nHeaderRows gives the table row, and fields 1 to 4 fill the
                        // four columns that start at nHeaderColumns.
                        int r = sqlr.GetInt32(0) + NonPolicyTable.nHeaderRows;
                        for (int m = 1; m < sqlr.FieldCount; m++)
                        {
                            NonPolicyTable.mycells[r, m + NonPolicyTable.nHeaderColumns - 1].Value = sqlr[m];
                        }
                    }
                }
                sqlr.Close();

            }
            else
            {
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView28.ReadOnly = false;
                dataGridView28.ForeColor = System.Drawing.Color.Black;
                NonPolicyTable.Clear();
            }
            checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);
            dataGridView28.Invalidate();
            maincon1.Close();
        }

        void save28()
        {
            int vp = 0; int pvp = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vp = 1; pvp = 1; }
            // Unlike save27, this method closes the connection itself, both in the catch and after
            // a successful commit.
            SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand mysqlc1 = new SqlCommand("select Id from VostShtrafNP_Form where smo=@smo and dataV=" +
                 (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                 " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
            mysqlc1.Parameters.AddWithValue("@smo", comboBox1.Text);
            maincon1.Open();
            object r = mysqlc1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = maincon1.BeginTransaction();
            try
            {
            SqlCommand mysqlc = new SqlCommand("", maincon1, tr);
            int Id;
            // An int result means a header already exists, and only its detail rows are updated. A
            // null result leads to inserting a new header and its detail rows in the same
            // transaction.
            if ((r is int))
            {
                mysqlc.CommandText = @"update VostShtrafNP_FinD set VostShtrafNP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                Id = (int)r;
            }
            else
            {
                mysqlc.CommandText = "INSERT INTO VostShtrafNP_Form " +
                    "(data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok) " +
                    "VALUES " +
                    "(CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                mysqlc.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                mysqlc.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mysqlc.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                mysqlc.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mysqlc.Parameters.AddWithValue("@p5", comboBox1.Text);
                mysqlc.Parameters.AddWithValue("@p6", vp);
                mysqlc.Parameters.AddWithValue("@p7", pvp);
                mysqlc.Parameters.AddWithValue("@p8", checkBox1.Checked);
                Id = Convert.ToInt32(mysqlc.ExecuteScalar());
                // A new command keeps the header's @p1 to @p8 separate from the detail parameters.
                mysqlc = new SqlCommand("", maincon1, tr);
                mysqlc.CommandText = @"INSERT INTO VostShtrafNP_FinD (pos, VostShtrafNP, MEK, MEE, EKMP, formID) VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // Index 0 is @ps, indexes 1 to 4 are the four amounts, and index 5 is @fi. The loop
            // below depends on this order.
            mysqlc.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            for (int t = 1; t <= 4; t++) mysqlc.Parameters.Add("@p" + t, System.Data.SqlDbType.Decimal);
            mysqlc.Parameters.AddWithValue("@fi", Id);
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = NonPolicyTable.nHeaderRows; i < NonPolicyTable.nTotalRows; i++)
                {
                    mysqlc.Parameters[0].Value = i - NonPolicyTable.nHeaderRows;
                    for (int j = NonPolicyTable.nHeaderColumns; j < NonPolicyTable.nTotalColumns; j++)
                    {
                        object pp = NonPolicyTable.mycells[i, j].Value;
                        // Each of the four data columns maps to @p1 to @p4 by offset from
                        // nHeaderColumns, and empty cells are stored as 0.
                        mysqlc.Parameters[j - NonPolicyTable.nHeaderColumns + 1].Value = pp ?? 0;
                    }
                    mysqlc.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // The rollback is skipped once the transaction has completed. The connection is
                // closed and the exception rethrown, so saveCount is not incremented.
                if (tr.Connection != null) tr.Rollback();
                maincon1.Close();
                throw;
            }
            maincon1.Close();
            saveCount++;
        }
        void zamok28()
        {
            try
            {
                int vp = 0; int pvp = 0;
                // The same node mapping as myselect28 is used, so this writes zamok on the
                // VostShtrafNP_Form header that myselect28 reads.
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vp = 1; pvp = 1; }
                SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                maincon1.Open();
                SqlCommand lockCommand = new SqlCommand("update VostShtrafNP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                    " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
                lockCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                lockCommand.ExecuteNonQuery();
                if (checkBox1.Checked)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                }
                dataGridView28.ForeColor = checkBox1.Checked ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
                maincon1.Close();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion

        #region fun11

        void Graf11()
        {
            PrepareGrid(dataGridView11, TotalsTable);
        }

        void myselect11()
        {
            int vp = 0; int pvp = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vp = 1; pvp = 1; }
            // The DarkSlateGray default text colour sets the computed totals apart from the
            // editable pages.
            dataGridView11.DefaultCellStyle.ForeColor = Color.DarkSlateGray;
            SqlConnection maincon1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The lock flag for this page comes from Uderj_Form, using the same period, SMO and
            // node keys as the other pages.
            SqlCommand mysqlc1 = new SqlCommand("select zamok from Uderj_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vp + " and PodVidPom=" + pvp, maincon1);
            mysqlc1.Parameters.AddWithValue("@smo", comboBox1.Text);
            maincon1.Open();
            bool t;
            object z = mysqlc1.ExecuteScalar();
            t = Convert.ToBoolean(z);
            // The handler stays detached through the lock sync and ShowLock, and is attached again
            // at the end of the method.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            if ((z is bool))
            {
                button1.Enabled = !t;
                if (t)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView11.ReadOnly = !suser;
                    dataGridView11.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView11.ReadOnly = false;
                    dataGridView11.ForeColor = System.Drawing.Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // When the lookup does not return a bool, ShowLock is given the raw value and the
                // grid.
                ShowLock(z, dataGridView11);
            }
            maincon1.Close();
            // Totals are computed only for Uderj_amp_ot: each cell is the sum of the same cell in
            // dataGridView29 and dataGridView30. Both loops start at 1, which skips row 0 and
            // column 0. Convert.ToDecimal turns a null cell into 0, so 120.50 plus an empty cell
            // gives 120.50. The bounds come from TotalsTable, so both source grids need at least
            // that many rows and columns.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = 1; i < TotalsTable.nTotalRows; i++)
                {
                    for (int j = 1; j < TotalsTable.nTotalColumns; j++)
                    {
                        dataGridView11.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView29.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView30.Rows[i].Cells[j].Value);
                    }
                }
            }
            // Whatever the lock branch set earlier, this grid always ends up read-only, because
            // its values are computed from the other two grids.
            dataGridView11.ReadOnly = true;
            dataGridView11.Invalidate();
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }
        #endregion

    }
}
