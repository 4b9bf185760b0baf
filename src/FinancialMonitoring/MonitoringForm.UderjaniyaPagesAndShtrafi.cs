/*
 * Loads, saves and locks several deduction and penalty forms of MonitoringForm in a SQL Server
 * database. Every query is keyed by the SMO in comboBox1, two month indexes and two years from
 * comboBox2 to comboBox5, and a VidPom/PodVidPom pair chosen from the selected tree node's name.
 * The myselect methods read a header row's zamok flag, set checkBox1, label7, button1 and grid
 * state from it, and then fill a cell table from detail rows joined on FormId. The save methods
 * write that table back inside one transaction, and the zamok methods store checkBox1's state in
 * the header row. Every database method builds, opens and closes its own connection, and myselect8
 * fills its grid by adding up two other grids.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;


namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Writes checkBox1's state to the zamok column of the Uderjaniya_Form header row that
        /// matches the current selection, then updates label7, button1 and dataGridView21 to match.
        /// </summary>
        private void zamok7_2()
        {
            // A node name that matches none of the tests below leaves both codes at 0, and the
            // UPDATE then targets VidPom=0 and PodVidPom=0.
            int VidPom = 0, PodVidPom = 0;
            // Each test is independent and the names are distinct, so at most one pair of
            // assignments takes effect.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { VidPom = 1; PodVidPom = 2; }

            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { VidPom = 1; PodVidPom = 26; }

            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { VidPom = 1; PodVidPom = 4; }

            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { VidPom = 1; PodVidPom = 5; }

            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { VidPom = 1; PodVidPom = 6; }

            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { VidPom = 1; PodVidPom = 7; }

            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { VidPom = 1; PodVidPom = 8; }

            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { VidPom = 1; PodVidPom = 10; }

            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { VidPom = 1; PodVidPom = 11; }

            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { VidPom = 1; PodVidPom = 13; }

            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { VidPom = 1; PodVidPom = 14; }

            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { VidPom = 1; PodVidPom = 17; }

            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { VidPom = 1; PodVidPom = 18; }

            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { VidPom = 1; PodVidPom = 20; }

            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { VidPom = 1; PodVidPom = 21; }

            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { VidPom = 1; PodVidPom = 22; }

            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { VidPom = 1; PodVidPom = 25; }



            // Names ending in _dt get VidPom 2 and reuse the same PodVidPom numbers as their _ot
            // counterparts, for example Uderj_stmp_dt gives 2/2 where Uderj_stmp_ot gives 1/2.
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { VidPom = 2; PodVidPom = 1; }

            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { VidPom = 2; PodVidPom = 2; }

            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { VidPom = 2; PodVidPom = 4; }

            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { VidPom = 2; PodVidPom = 5; }

            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { VidPom = 2; PodVidPom = 6; }

            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { VidPom = 2; PodVidPom = 7; }

            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { VidPom = 2; PodVidPom = 8; }

            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { VidPom = 2; PodVidPom = 10; }

            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { VidPom = 2; PodVidPom = 11; }

            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { VidPom = 2; PodVidPom = 13; }

            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { VidPom = 2; PodVidPom = 14; }

            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { VidPom = 2; PodVidPom = 17; }

            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { VidPom = 2; PodVidPom = 18; }

            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { VidPom = 2; PodVidPom = 20; }

            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { VidPom = 2; PodVidPom = 21; }

            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { VidPom = 2; PodVidPom = 22; }

            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { VidPom = 2; PodVidPom = 25; }



            // Uderj_smp is the one node here mapped to VidPom 3, and its PodVidPom stays 0.
            if (treeView1.SelectedNode.Name == "Uderj_smp") { VidPom = 3; PodVidPom = 0; }



            // These Vsego nodes use PodVidPom codes (9, 12, 15, 16, 19, 23) that none of the tests
            // above assign, so each one selects its own header row.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { VidPom = 1; PodVidPom = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { VidPom = 1; PodVidPom = 12; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { VidPom = 1; PodVidPom = 15; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { VidPom = 1; PodVidPom = 16; }


            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { VidPom = 2; PodVidPom = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { VidPom = 2; PodVidPom = 12; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { VidPom = 2; PodVidPom = 15; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { VidPom = 2; PodVidPom = 16; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { VidPom = 1; PodVidPom = 23; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { VidPom = 2; PodVidPom = 23; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { VidPom = 1; PodVidPom = 19; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { VidPom = 2; PodVidPom = 19; }



            try
            {
                // The same connection string is rebuilt in every database method, from
                // Form2.Server, the FinMon_ catalog and Form1's login and password, with a
                // 5-second connect timeout.
                var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                sqlConnection.Open();

                // The month filters are the combo index plus one (index 0 gives 1), and the years
                // are parsed from the combo text, where a non-numeric year throws a
                // FormatException. The zamok value is the bool's text, True or False. Only SMO
                // goes in as a parameter; every other value is written into the SQL text.
                var cmd = new SqlCommand("update Uderjaniya_Form set zamok='" + checkBox1.Checked +
                                        "' where SMO=@smo" +
                                         " and dataV=" + (comboBox2.SelectedIndex + 1) +
                                         " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                         " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                                         " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                                         "and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

                cmd.ExecuteNonQuery();

                // The UI reflects the checkbox rather than the rows affected, so label7 shows the
                // new state even when no header row matched.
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

                // Grey text marks a locked grid and black an editable one, the same colours the
                // myselect methods use.
                dataGridView21.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                sqlConnection.Close();
            }
            catch (Exception ex)
            {
                // Every failure (year parsing, connecting or the UPDATE) ends up here, and a
                // failure before the UI block leaves label7 and button1 unchanged.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Hands dataGridView21 and deductionMainTable to PrepareGrid; myselect21 and save21 then
        /// read and write deductionMainTable's cells by header offsets.
        /// </summary>
        private void Graf21()
        {
            PrepareGrid(dataGridView21, deductionMainTable);
        }

        /// <summary>
        /// Loads the UderjaniyaP form for the current selection into deductionMainTable and sets
        /// the lock controls from its zamok flag. Exceptions are not caught here.
        /// </summary>
        private void myselect21()
        {
            // Only Uderj_amp_ot maps to a pair (1/1); any other node queries VidPom 0 and
            // PodVidPom 0.
            int VidPom = 0, PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }

            // The table is emptied first, so a selection with no stored rows never shows values
            // left from the previous one.
            deductionMainTable.Clear();
            dataGridView21.Columns[2].ReadOnly = false;
            dataGridView21.Columns[3].ReadOnly = false;

            var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The zamok query both tells whether a header row exists and gives its lock state.
            var cmd = new SqlCommand("select zamok from UderjaniyaP_Form where SMO=@smo" +
                                         " and dataV=" + (comboBox2.SelectedIndex + 1) +
                                         " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                         " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                                         " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                                         " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

            sqlConnection.Open();

            // ExecuteScalar returns null when no header row matches, and Convert.ToBoolean(null)
            // gives false. The result is bool test below is what separates a saved form from a
            // missing one.
            object result = cmd.ExecuteScalar();
            bool v = Convert.ToBoolean(result);

            // The handler is detached while checkBox1.Checked is set from stored data, so loading
            // a form does not run checkBox1_CheckedChanged. It is attached again after both
            // branches.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (result is bool)
            {

                button1.Enabled = !v;
                if (v == true)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true; button1 is disabled
                    // either way.
                    dataGridView21.ReadOnly = !suser;
                    dataGridView21.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {

                    checkBox1.Checked = false;

                    dataGridView21.ReadOnly = false;
                    dataGridView21.ForeColor = Color.Black;
                    label7.Text = " ";
                }

                // Reads every detail row of the matching header. Column 0 is the position, and
                // columns 1 to 4 are the four stored amounts.
                var cmd2 = new SqlCommand("select pos, UderjaniyaP, MEK, MEE, EKMP " +
                                " from UderjaniyaP_Form join UderjaniyaP_FinD on UderjaniyaP_Form.Id=UderjaniyaP_FinD.FormId  " +
                                " where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
                cmd2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd2.Parameters.AddWithValue("@p5", comboBox1.Text);

                var reader = cmd2.ExecuteReader();
                while (reader.Read())
                {
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // Stored positions start at 0 below the header rows. With 2 header rows,
                        // pos 0 lands in grid row 2, and reader field 1 lands in the first data
                        // column, nHeaderColumns.
                        int rowPos = reader.GetInt32(0) + deductionMainTable.nHeaderRows;
                        for (int i = 1; i < reader.FieldCount; i++)
                        {
                            deductionMainTable.mycells[rowPos, i + deductionMainTable.nHeaderColumns - 1].Value = reader[i];
                        }
                    }
                }

                reader.Close();
            }
            else
            {
                // With no header row, the form counts as never filled: it is unlocked, editable
                // and blank.
                label7.Text = "Форма не заполнялась";

                checkBox1.Checked = false;

                button1.Enabled = true;
                dataGridView21.ReadOnly = false;
                dataGridView21.ForeColor = Color.Black;

                deductionMainTable.Clear();
            }
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;

            // Invalidate forces a repaint so the grid shows the cell values that were just written
            // to the table.
            dataGridView21.Invalidate();

            sqlConnection.Close();

        }

        /// <summary>
        /// Saves deductionMainTable under one header row in UderjaniyaP_Form, creating that header
        /// on first save. Exceptions reach the caller.
        /// </summary>
        private void save21()
        {
            // The VidPom/PodVidPom pair must match the one myselect21 uses, or the save lands
            // under a different header row.
            int VidPom = 0, PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }

            var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Looks up the header Id outside the transaction. A null result means the form has
            // never been saved, and that choice decides between updating and inserting below.
            var cmdId = new SqlCommand("select Id from UderjaniyaP_Form where smo=@smo" +
                " and dataV=" + (comboBox2.SelectedIndex + 1) +
                " and godV=" + Convert.ToInt32(comboBox4.Text) +
                " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
            cmdId.Parameters.AddWithValue("@smo", comboBox1.Text);
            sqlConnection.Open();
            object id = cmdId.ExecuteScalar();


            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = sqlConnection.BeginTransaction();
            try
            {
            // The command is bound to the transaction, and SqlClient requires that for commands
            // running on a connection that has an open transaction.
            var cmd = new SqlCommand("", sqlConnection, tr);
            int formId;
            // Existing form: the detail rows are updated by pos and FormId. Only positions already
            // stored are matched, and an UPDATE that finds no row changes nothing.
            if (id is int)
            {
                cmd.CommandText = "update UderjaniyaP_FinD set UderjaniyaP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                formId = (int)id;
            }
            else
            {
                // New form: inserts the header with the current server time and checkBox1's lock
                // state. SCOPE_IDENTITY returns the new Id as a decimal, hence the
                // Convert.ToInt32.
                cmd.CommandText = "INSERT INTO UderjaniyaP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                            "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";

                cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd.Parameters.AddWithValue("@p6", VidPom);
                cmd.Parameters.AddWithValue("@p7", PodVidPom);
                cmd.Parameters.AddWithValue("@p8", checkBox1.Checked);

                formId = Convert.ToInt32(cmd.ExecuteScalar());

                // A fresh command replaces the header insert, so the detail parameters added next
                // do not clash with the header's @p1 to @p8.
                cmd = new SqlCommand("", sqlConnection, tr);
                cmd.CommandText = "INSERT INTO UderjaniyaP_FinD (pos, UderjaniyaP, MEK, MEE, EKMP, formID)" +
                                                " VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";

            }
            // Both branches get the same parameter set: @ps for the position, @p1 to @p4 as
            // decimals for the four amounts, and @fi for the header Id.
            cmd.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
            {
                cmd.Parameters.Add("@p" + i, System.Data.SqlDbType.Decimal);
            }
            cmd.Parameters.AddWithValue("@fi", formId);

            // Detail rows are written only for Uderj_amp_ot. Any other node commits a header with
            // no details, or changes nothing on update.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = deductionMainTable.nHeaderRows; i < deductionMainTable.nTotalRows; i++)
                {
                    // The grid row is turned back into a zero-based position, the inverse of the
                    // mapping in myselect21: with 2 header rows, grid row 2 is stored as pos 0.
                    cmd.Parameters["@ps"].Value = i - deductionMainTable.nHeaderRows;
                    for (int j = deductionMainTable.nHeaderColumns; j < deductionMainTable.nTotalColumns; j++)
                    {
                        object w = deductionMainTable.mycells[i, j].Value;
                        // Data column j feeds @p(j - nHeaderColumns + 1), so only four data
                        // columns have a parameter to fill. An empty cell is saved as 0.
                        cmd.Parameters["@p" + (j - deductionMainTable.nHeaderColumns + 1)].Value = w ?? 0;
                    }
                    cmd.ExecuteNonQuery();
                }
            }

            tr.Commit();
            }
            catch
            {
                // Connection is null once the transaction has already completed, so Rollback is
                // attempted only while it is still open. The original exception is then rethrown
                // to the caller.
                if (tr.Connection != null) tr.Rollback();
                sqlConnection.Close();
                throw;
            }
            sqlConnection.Close();
            // saveCount goes up only after a successful commit.
            saveCount++;
        }

        /// <summary>
        /// Same lock update as zamok7_2, but on UderjaniyaP_Form, with the pair derived the way
        /// myselect21 and save21 derive it.
        /// </summary>
        private void zamok21()
        {
            try
            {
                int VidPom = 0, PodVidPom = 0;
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }

                var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                sqlConnection.Open();

                var cmd = new SqlCommand("update UderjaniyaP_Form set zamok='" + checkBox1.Checked +
                                        "' where SMO=@smo" +
                                         " and dataV=" + (comboBox2.SelectedIndex + 1) +
                                         " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                         " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                                         " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                                         "and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

                cmd.ExecuteNonQuery();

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

                dataGridView21.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                sqlConnection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Hands dataGridView22 and deductionTotalTable to PrepareGrid, for use by myselect22 and
        /// save22.
        /// </summary>
        private void Graf22()
        {
            PrepareGrid(dataGridView22, deductionTotalTable);
        }

        /// <summary>
        /// Same load sequence as myselect21, run against UderjaniyaNP_Form and UderjaniyaNP_FinD
        /// and filling deductionTotalTable and dataGridView22. Exceptions propagate.
        /// </summary>
        private void myselect22()
        {
            int VidPom = 0, PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }

            deductionTotalTable.Clear();
            dataGridView22.Columns[2].ReadOnly = false;
            dataGridView22.Columns[3].ReadOnly = false;

            var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            var cmd = new SqlCommand("select zamok from UderjaniyaNP_Form where SMO=@smo" +
                                         " and dataV=" + (comboBox2.SelectedIndex + 1) +
                                         " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                         " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                                         " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                                         " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

            sqlConnection.Open();

            object result = cmd.ExecuteScalar();
            bool v = Convert.ToBoolean(result);

            // Detached so that restoring checkBox1 from the stored zamok value does not fire the
            // change handler.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (result is bool)
            {

                button1.Enabled = !v;
                if (v == true)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView22.ReadOnly = !suser;
                    dataGridView22.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {

                    checkBox1.Checked = false;

                    dataGridView22.ReadOnly = false;
                    dataGridView22.ForeColor = Color.Black;
                    label7.Text = " ";
                }

                var cmd2 = new SqlCommand("select pos, UderjaniyaNP, MEK, MEE, EKMP " +
                                " from UderjaniyaNP_Form join UderjaniyaNP_FinD on UderjaniyaNP_Form.Id=UderjaniyaNP_FinD.FormId  " +
                                " where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
                cmd2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd2.Parameters.AddWithValue("@p5", comboBox1.Text);

                var reader = cmd2.ExecuteReader();
                while (reader.Read())
                {
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // Same position mapping as myselect21: stored pos plus nHeaderRows gives
                        // the grid row.
                        int rowPos = reader.GetInt32(0) + deductionTotalTable.nHeaderRows;
                        for (int i = 1; i < reader.FieldCount; i++)
                        {
                            deductionTotalTable.mycells[rowPos, i + deductionTotalTable.nHeaderColumns - 1].Value = reader[i];
                        }
                    }
                }

                reader.Close();
            }
            else
            {
                label7.Text = "Форма не заполнялась";

                checkBox1.Checked = false;

                button1.Enabled = true;
                dataGridView22.ReadOnly = false;
                dataGridView22.ForeColor = Color.Black;

                deductionTotalTable.Clear();
            }
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;

            dataGridView22.Invalidate();

            sqlConnection.Close();

        }

        /// <summary>
        /// Same insert-or-update transaction as save21, writing deductionTotalTable to the
        /// UderjaniyaNP tables. The pair must match myselect22's.
        /// </summary>
        private void save22()
        {
            int VidPom = 0, PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }

            var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            var cmdId = new SqlCommand("select Id from UderjaniyaNP_Form where smo=@smo" +
                " and dataV=" + (comboBox2.SelectedIndex + 1) +
                " and godV=" + Convert.ToInt32(comboBox4.Text) +
                " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
            cmdId.Parameters.AddWithValue("@smo", comboBox1.Text);
            sqlConnection.Open();
            object id = cmdId.ExecuteScalar();


            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = sqlConnection.BeginTransaction();
            try
            {
            var cmd = new SqlCommand("", sqlConnection, tr);
            int formId;
            if (id is int)
            {
                cmd.CommandText = "update UderjaniyaNP_FinD set UderjaniyaNP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                formId = (int)id;
            }
            else
            {
                cmd.CommandText = "INSERT INTO UderjaniyaNP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                            "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";

                cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd.Parameters.AddWithValue("@p6", VidPom);
                cmd.Parameters.AddWithValue("@p7", PodVidPom);
                cmd.Parameters.AddWithValue("@p8", checkBox1.Checked);

                formId = Convert.ToInt32(cmd.ExecuteScalar());

                cmd = new SqlCommand("", sqlConnection, tr);
                cmd.CommandText = "INSERT INTO UderjaniyaNP_FinD (pos, UderjaniyaNP, MEK, MEE, EKMP, formID)" +
                                                " VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";

            }
            cmd.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
            {
                cmd.Parameters.Add("@p" + i, System.Data.SqlDbType.Decimal);
            }
            cmd.Parameters.AddWithValue("@fi", formId);

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = deductionTotalTable.nHeaderRows; i < deductionTotalTable.nTotalRows; i++)
                {
                    cmd.Parameters["@ps"].Value = i - deductionTotalTable.nHeaderRows;
                    for (int j = deductionTotalTable.nHeaderColumns; j < deductionTotalTable.nTotalColumns; j++)
                    {
                        object w = deductionTotalTable.mycells[i, j].Value;
                        // Four data columns at most, as in save21; a null cell is stored as 0.
                        cmd.Parameters["@p" + (j - deductionTotalTable.nHeaderColumns + 1)].Value = w ?? 0;
                    }
                    cmd.ExecuteNonQuery();
                }
            }

            tr.Commit();
            }
            catch
            {
                // Rollback runs only for a transaction that is still open, and the exception is
                // rethrown after the connection is closed.
                if (tr.Connection != null) tr.Rollback();
                sqlConnection.Close();
                throw;
            }
            sqlConnection.Close();
            saveCount++;
        }

        /// <summary>
        /// Same lock update as zamok21, applied to UderjaniyaNP_Form and dataGridView22.
        /// </summary>
        private void zamok22()
        {
            try
            {
                int VidPom = 0, PodVidPom = 0;
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }

                var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                sqlConnection.Open();

                var cmd = new SqlCommand("update UderjaniyaNP_Form set zamok='" + checkBox1.Checked +
                                        "' where SMO=@smo" +
                                         " and dataV=" + (comboBox2.SelectedIndex + 1) +
                                         " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                         " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                                         " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                                         "and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

                cmd.ExecuteNonQuery();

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

                dataGridView22.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                sqlConnection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }



        /// <summary>
        /// Hands dataGridView8 and deductionSecondTable to PrepareGrid; myselect8 then writes
        /// computed values into that grid.
        /// </summary>
        private void Graf8()
        {
            PrepareGrid(dataGridView8, deductionSecondTable);
        }

        /// <summary>
        /// Sets the lock controls from Shtrafi_Form's zamok flag, then fills dataGridView8 with
        /// cell-by-cell sums of dataGridView23 and dataGridView24. Nothing is read from detail
        /// rows.
        /// </summary>
        private void myselect8()
        {
            // Two nodes map here: Uderj_amp_ot gives 1/1 and Uderj_stmp_ot gives 1/2. Any other
            // node leaves 0/0 and skips both summing loops.
            int VidPom = 0, PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { VidPom = 1; PodVidPom = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { VidPom = 1; PodVidPom = 2; }

            deductionSecondTable.Clear();
            deductionSecondSubTable.Clear();
            dataGridView8.Columns[2].ReadOnly = false;
            dataGridView8.Columns[3].ReadOnly = false;
            // Unlike the other grids, the default cell colour is set as well, separate from the
            // grid-level ForeColor set below.
            dataGridView8.DefaultCellStyle.ForeColor = Color.DarkSlateGray;

            var sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            var cmd = new SqlCommand("select zamok from Shtrafi_Form where SMO=@smo" +
                                         " and dataV=" + (comboBox2.SelectedIndex + 1) +
                                         " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                         " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                                         " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                                         " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, sqlConnection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

            sqlConnection.Open();

            // As in myselect21, a missing header row yields null, which fails the result is bool
            // test.
            object result = cmd.ExecuteScalar();
            bool v = Convert.ToBoolean(result);

            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (result is bool)
            {

                button1.Enabled = !v;
                if (v == true)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView8.ReadOnly = !suser;
                    dataGridView8.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {

                    checkBox1.Checked = false;

                    dataGridView8.ReadOnly = false;
                    dataGridView8.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // With no header row, ShowLock receives the raw result and the grid.
                ShowLock(result, dataGridView8);
            }
            sqlConnection.Close();
            // Re-attached only after the connection is closed, and never re-attached if anything
            // above throws.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            deductionSecondTable.Clear();

            // Starts at index 1 on both axes, so row 0 and column 0 are never overwritten. The
            // bounds come from deductionSecondTable's sizes.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = 1; i < deductionSecondTable.nTotalRows; i++)
                {
                    for (int j = 1; j < deductionSecondTable.nTotalColumns; j++)
                    {
                        // Each cell is the sum of the same cell in the two source grids, and a
                        // null value converts to 0. For example, 100.50 and 20 give 120.50.
                        dataGridView8.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView23.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView24.Rows[i].Cells[j].Value);
                    }
                }
            }

            // The stmp node uses deductionSecondSubTable's dimensions but writes to the same
            // dataGridView8 from the same two source grids.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                for (int i = 1; i < deductionSecondSubTable.nTotalRows; i++)
                {
                    for (int j = 1; j < deductionSecondSubTable.nTotalColumns; j++)
                    {
                        dataGridView8.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView23.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView24.Rows[i].Cells[j].Value);
                    }
                }
            }
            dataGridView8.Invalidate();
            // The grid always ends read-only because its values are computed, which overrides the
            // ReadOnly state set from the lock flag above.
            dataGridView8.ReadOnly = true;
        }


    }
}
