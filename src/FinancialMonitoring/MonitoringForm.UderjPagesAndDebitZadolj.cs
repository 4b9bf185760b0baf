/*
 * Loads, computes, saves and locks several report grids of the monitoring form against the FinMon_
 * database. Pages 29 and 30 each have a Graf method that lays out the grid, a myselect loader that
 * shows the lock and computes the cells from other grids, a save method and a zamok method. Page
 * 12 has a Graf method and a loader that fills debitTable from a query joining six detail tables.
 * A *_Form row is keyed by the comboBox1 insurer, two index/year pairs from comboBox2–comboBox5,
 * and a vidpom/podvidpom pair chosen by the selected treeView1 node; AddFormFilter and
 * AddPeriodFilter bind that key. Loaders detach checkBox1's CheckedChanged handler while they set
 * the lock checkbox, and the zamok methods write the checkbox back to the zamok column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using FinancialMonitoring;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        Dictionary<string, HealthInsurer> insurers = new Dictionary<string, HealthInsurer>();
        /// <summary>
        /// Grid of the page-12 table: its layout comes from debitTable through Graf12, and
        /// myselect12 fills it.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView12;

        /// <summary>
        /// Grids 23, 25 and 27 are read as operands by myselect29, and grids 24, 26 and 28 by
        /// myselect30. Their cell values go through Convert.ToDecimal, so an empty (null) cell
        /// counts as 0.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView23;
        private System.Windows.Forms.DataGridView dataGridView24;
        private System.Windows.Forms.DataGridView dataGridView25;
        private System.Windows.Forms.DataGridView dataGridView26;
        private System.Windows.Forms.DataGridView dataGridView27;
        private System.Windows.Forms.DataGridView dataGridView28;
        private System.Windows.Forms.DataGridView dataGridView29;
        private System.Windows.Forms.DataGridView dataGridView30;
        /// <summary>
        /// Cell model behind dataGridView29. Its nHeaderRows, nHeaderColumns, nTotalRows and
        /// nTotalColumns bound the loops in myselect29 and save29, and save29 reads its mycells.
        /// </summary>
        private OtTable FinT29;
        /// <summary>
        /// Cell model behind dataGridView30, used by myselect30 and save30 the same way FinT29 is
        /// used for page 29.
        /// </summary>
        private NpTable FinT30;
        /// <summary>
        /// Cell model of dataGridView12. myselect12 clears it and then writes a debitP and a
        /// debitNP value into it for each returned pos.
        /// </summary>
        private DebitTable debitTable;
        /// <summary>
        /// Cleared together with debitTable at the start of each myselect12 call.
        /// </summary>
        private SummaryTable reportTable12Two;

        /// <summary>
        /// Binds the full key of a *_Form row. comboBox2's SelectedIndex + 1 makes the first list
        /// item bind as 1, and no selection (-1) bind as 0. Convert.ToInt32 throws FormatException
        /// on non-numeric comboBox4 text, so the caller fails before any query runs.
        /// </summary>
        private void AddFormFilter(SqlCommand command, int vidpom, int podvidpom)
        {
            command.Parameters.AddWithValue("@dataV", comboBox2.SelectedIndex + 1);
            command.Parameters.AddWithValue("@godV", Convert.ToInt32(comboBox4.Text));
            AddPeriodFilter(command, vidpom, podvidpom);
        }

        /// <summary>
        /// Binds only the period part of the key plus the insurer and the vidpom pair. myselect12
        /// calls it alone because its detail query has no dataV/godV condition.
        /// </summary>
        private void AddPeriodFilter(SqlCommand command, int vidpom, int podvidpom)
        {
            command.Parameters.AddWithValue("@dataZa", comboBox3.SelectedIndex + 1);
            command.Parameters.AddWithValue("@godZa", Convert.ToInt32(comboBox5.Text));
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            command.Parameters.AddWithValue("@vidpom", vidpom);
            command.Parameters.AddWithValue("@podvidpom", podvidpom);
        }

        /// <summary>
        /// Writes checkBox1's state into the zamok column of the Uderj_Form row for the selected
        /// node and updates the lock label, button1 and grid colour to match.
        /// </summary>
        private void zamok11_2()
        {
            // The node names are all distinct, so at most one of these ifs matches. Names ending
            // in _ot give vidpom 1 and those ending in _dt give vidpom 2. For example,
            // "Uderj_d04_ds_disp_dt" gives 2/10. A node not listed leaves 0/0, and the update then
            // targets rows keyed 0/0.
            int vidpom = 0; int podvidpom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { vidpom = 1; podvidpom = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { vidpom = 1; podvidpom = 26; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { vidpom = 1; podvidpom = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { vidpom = 1; podvidpom = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { vidpom = 1; podvidpom = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { vidpom = 1; podvidpom = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { vidpom = 1; podvidpom = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { vidpom = 1; podvidpom = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { vidpom = 1; podvidpom = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { vidpom = 1; podvidpom = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { vidpom = 1; podvidpom = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { vidpom = 1; podvidpom = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { vidpom = 1; podvidpom = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { vidpom = 1; podvidpom = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { vidpom = 1; podvidpom = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { vidpom = 1; podvidpom = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { vidpom = 1; podvidpom = 25; }


            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { vidpom = 2; podvidpom = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { vidpom = 2; podvidpom = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { vidpom = 2; podvidpom = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { vidpom = 2; podvidpom = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { vidpom = 2; podvidpom = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { vidpom = 2; podvidpom = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { vidpom = 2; podvidpom = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { vidpom = 2; podvidpom = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { vidpom = 2; podvidpom = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { vidpom = 2; podvidpom = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { vidpom = 2; podvidpom = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { vidpom = 2; podvidpom = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { vidpom = 2; podvidpom = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { vidpom = 2; podvidpom = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { vidpom = 2; podvidpom = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { vidpom = 2; podvidpom = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { vidpom = 2; podvidpom = 25; }

            // The only node here with vidpom 3, and it pairs with podvidpom 0.
            if (treeView1.SelectedNode.Name == "Uderj_smp") { vidpom = 3; podvidpom = 0; }



            // The Vsego nodes get their own podvidpom codes (9, 12, 15, 16, 19, 23), paired with
            // vidpom 1 or 2 by the same _ot/_dt suffix rule.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { vidpom = 1; podvidpom = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { vidpom = 1; podvidpom = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { vidpom = 1; podvidpom = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { vidpom = 1; podvidpom = 16; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { vidpom = 2; podvidpom = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { vidpom = 2; podvidpom = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { vidpom = 2; podvidpom = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { vidpom = 2; podvidpom = 16; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { vidpom = 1; podvidpom = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { vidpom = 2; podvidpom = 23; }


            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { vidpom = 1; podvidpom = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { vidpom = 2; podvidpom = 19; }

            // Failures are shown in a message box and not rethrown. These include a bad year text,
            // a connection timeout and an SQL error. Label, button and colour then stay as they
            // were.
            try
            {
                // Server comes from Form2.Server and credentials from Form1. Open throws if the
                // server is not reached within 5 seconds.
                SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                string sql;
                SqlCommand command;
                connection.Open();
                // When no form row matches the key, the update changes nothing without an error,
                // and the label and button below still switch.
                sql = "update Uderj_Form set zamok=@zamok" +
                            " where SMO=@smo" +
                                " and dataV=@dataV" +
                                " and godV=@godV" +
                                " and dataZa=@dataZa" +
                                " and godZa=@godZa" +
                                " and VidPom=@vidpom" +
                                " and PodVidPom=@podvidpom";
                command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@zamok", checkBox1.Checked);
                AddFormFilter(command, vidpom, podvidpom);
                command.ExecuteNonQuery();
                // A locked form disables button1, and unlocking enables it again.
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
                // The lock colour is applied to dataGridView29, the grid of the Uderj form it locks.
                dataGridView29.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                connection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Lays out dataGridView29 from FinT29 through PrepareGrid.
        /// </summary>
        private void Graf29()
        {
            PrepareGrid(dataGridView29, FinT29);
        }

        /// <summary>
        /// Shows the lock state of the UderjP_Form row and computes the page-29 cells from grids
        /// 21, 23, 25 and 27. It leaves the grid read-only.
        /// </summary>
        private void myselect29()
        {
            // Only the "Uderj_amp_ot" node maps to 1/1. Every other node leaves 0/0, and no cells
            // are computed for it below.
            int vidpom = 0; int podvidpom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vidpom = 1; podvidpom = 1; }
            // The default cell colour is set first. The lock branches below then set the grid's
            // own ForeColor.
            dataGridView29.DefaultCellStyle.ForeColor = Color.DarkSlateGray;
            string select = "select zamok from UderjP_Form where SMO=@smo" +
                                                   " and dataV=@dataV" +
                                                       " and godV=@godV" +
                                                       " and dataZa=@dataZa" +
                                                       " and godZa=@godZa" +
                                                       " and VidPom=@vidpom" +
                                                       " and PodVidPom=@podvidpom";
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand(select, connection);
            AddFormFilter(command, vidpom, podvidpom);
            connection.Open();
            // Null when no form row exists yet. Convert.ToBoolean then gives false, and the "is
            // bool" test below shows the form as never filled.
            object read = (object)command.ExecuteScalar();
            bool zamok1 = Convert.ToBoolean(read);
            // Setting checkBox1.Checked below would otherwise run checkBox1_CheckedChanged. The
            // handler is attached again at the end of the method.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            // read is a bool only when the row exists and zamok is not NULL. A database NULL
            // arrives as DBNull and takes the else branch like a missing row.
            if (read is bool)
            {
                button1.Enabled = !zamok1;
                if (zamok1)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView29.ReadOnly = !suser;
                    dataGridView29.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView29.ReadOnly = false;
                    dataGridView29.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // A missing row (null) or a NULL zamok (DBNull) is handed to ShowLock together
                // with the grid.
                ShowLock(read, dataGridView29);
            }
            connection.Close();

            // The cells are computed only for "Uderj_amp_ot". The loops start at 1, so row 0 and
            // column 0 are left as they are. Every operand grid must have at least FinT29's row
            // and column count, or Rows/Cells throws ArgumentOutOfRangeException.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = 1; i < FinT29.nTotalRows; i++)
                {
                    // One exact comboBox1 insurer name selects the two-operand formula. Any other
                    // text, including a small spelling difference, uses the four-operand one.
                    if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        for (int j = 1; j < FinT29.nTotalColumns; j++)
                        {
                            // Example: grid21 = 500 and grid25 = 120 give 380. A null operand cell
                            // converts to 0.
                            dataGridView29.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[j].Value) - Convert.ToDecimal(dataGridView25.Rows[i].Cells[j].Value);
                        }
                    }
                    else
                    {
                        for (int j = 1; j < FinT29.nTotalColumns; j++)
                        {
                            // Example: 500 + 40 − 120 − 30 = 390. Grids 23 and 27 are left out
                            // only in the branch above.
                            dataGridView29.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView23.Rows[i].Cells[j].Value) - Convert.ToDecimal(dataGridView25.Rows[i].Cells[j].Value) - Convert.ToDecimal(dataGridView27.Rows[i].Cells[j].Value);
                        }
                    }
                }
            }

            // The grid ends read-only in every case, overriding the ReadOnly values set in the
            // lock branches above.
            dataGridView29.ReadOnly = true;
            dataGridView29.Invalidate();
            // The handler detached above is attached again here. The delegate removed with new
            // EventHandler equals this one, so the handler is never attached twice.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }

        /// <summary>
        /// Writes FinT29's cells to UderjP_Form/UderjP_FinD. An existing header is updated row by
        /// row, and a missing one is inserted together with its detail rows. Errors are rethrown to
        /// the caller.
        /// </summary>
        private void save29()
        {
            int vidpom = 0; int podvidpom = 0;
            // Uses the same node mapping as myselect29, so only "Uderj_amp_ot" has a key other
            // than 0/0.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vidpom = 1; podvidpom = 1; }

            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Finds the existing header for this key. ExecuteScalar returns null when there is
            // none, which selects the insert branch below.
            string id0 = "select Id from UderjP_Form where smo=@smo" +
                                " and dataV=@dataV" +
                                    " and godV=@godV" +
                                    " and dataZa=@dataZa" +
                                    " and godZa=@godZa" +
                                    " and VidPom=@vidpom" +
                                    " and PodVidPom=@podvidpom";
            SqlCommand command0 = new SqlCommand(id0, connection);
            AddFormFilter(command0, vidpom, podvidpom);
            connection.Open();
            // This lookup runs on the same connection before the transaction starts, so it is not
            // part of it.
            object formID = command0.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            SqlCommand command = new SqlCommand("", connection, tr);
            int formID1;
            // An existing header keeps its Id, and detail rows are updated by pos and FormId. A
            // pos with no stored row matches nothing and is not added.
            if (formID is int)//обновление
            {
                command.CommandText = "update UderjP_FinD set " +
                        "UderjP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 " +
                            "where pos=@ps and FormId=@fi";
                formID1 = (int)formID;
            }
            else
            {
                // SCOPE_IDENTITY returns the Id just inserted in this batch as a numeric value,
                // hence the Convert.ToInt32 below.
                command.CommandText = "INSERT INTO UderjP_Form " +
                                                   "(data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                                            "VALUES " +
                                                   "(CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); " +
                                                   "SELECT SCOPE_IDENTITY()";
                command.Parameters.AddWithValue("@p1", (this.comboBox2.SelectedIndex + 1));
                command.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                command.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                command.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                command.Parameters.AddWithValue("@p5", comboBox1.Text);
                command.Parameters.AddWithValue("@p6", vidpom);
                command.Parameters.AddWithValue("@p7", podvidpom);
                // A new header starts with the lock state currently shown in checkBox1.
                command.Parameters.AddWithValue("@p8", checkBox1.Checked);
                formID1 = Convert.ToInt32(command.ExecuteScalar());
                // A new command is needed because the header command already holds @p1–@p8 with
                // other meanings. The new one stays enlisted in the same transaction.
                command = new SqlCommand("", connection, tr);
                command.CommandText = "INSERT INTO UderjP_FinD " +
                                          "(pos, UderjP, MEK, MEE, EKMP, formID)" +
                                    "VALUES " +
                                          "(@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // Parameter order is fixed: index 0 is @ps, 1–4 are @p1–@p4 (decimal) and 5 is @fi.
            // The loop below addresses them by index only.
            command.Parameters.Add("@ps", SqlDbType.Int);
            for (int j = 1; j <= 4; j++) command.Parameters.Add("@p" + j, SqlDbType.Decimal);
            command.Parameters.AddWithValue("@fi", formID1);
            // Detail rows are written only for "Uderj_amp_ot". For any other node the commit
            // stores at most a new header.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                // pos counts data rows from 0. For example, with nHeaderRows 2, grid row 2 is
                // saved as pos 0.
                for (int i = FinT29.nHeaderRows; i < FinT29.nTotalRows; i++)
                {
                    command.Parameters[0].Value = (i - FinT29.nHeaderRows);
                    for (int j = FinT29.nHeaderColumns; j < FinT29.nTotalColumns; j++)
                    {
                        object val = FinT29.mycells[i, j].Value;
                        // Column j goes to parameter j − nHeaderColumns + 1, so with
                        // nHeaderColumns 1, columns 1–4 fill @p1–@p4. The table is expected to
                        // have four data columns. An empty cell is saved as 0.
                        command.Parameters[j - FinT29.nHeaderColumns + 1].Value = val == null ? 0 : val;
                    }
                    command.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // tr.Connection is null once the transaction has completed or its connection is
                // lost, so Rollback runs only on a live transaction. The exception is rethrown to
                // the caller.
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                throw;
            }
            connection.Close();
            // Counted only after the commit, so a failed save leaves saveCount unchanged.
            saveCount++;
        }

        /// <summary>
        /// Same as zamok11_2 but on UderjP_Form. Only "Uderj_amp_ot" maps to a key other than 0/0.
        /// </summary>
        private void zamok29()
        {
            try
            {
                int vidpom = 0; int podvidpom = 0;
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vidpom = 1; podvidpom = 1; }

                SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                string sql;
                SqlCommand command;
                connection.Open();
                sql = "update UderjP_Form set zamok=@zamok" +
                            " where SMO=@smo" +
                                " and dataV=@dataV" +
                                " and godV=@godV" +
                                " and dataZa=@dataZa" +
                                " and godZa=@godZa" +
                                " and VidPom=@vidpom" +
                                " and PodVidPom=@podvidpom";
                command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@zamok", checkBox1.Checked);
                AddFormFilter(command, vidpom, podvidpom);
                command.ExecuteNonQuery();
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
                dataGridView29.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                connection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Lays out dataGridView30 from FinT30 through PrepareGrid.
        /// </summary>
        private void Graf30()
        {
            PrepareGrid(dataGridView30, FinT30);
        }

        /// <summary>
        /// Same as myselect29 but for UderjNP_Form, with dataGridView30 computed from grids 22, 24,
        /// 26 and 28.
        /// </summary>
        private void myselect30()
        {
            int vidpom = 0; int podvidpom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vidpom = 1; podvidpom = 1; }
            dataGridView30.DefaultCellStyle.ForeColor = Color.DarkSlateGray;
            string select = "select zamok from UderjNP_Form where SMO=@smo" +
                                                   " and dataV=@dataV" +
                                                       " and godV=@godV" +
                                                       " and dataZa=@dataZa" +
                                                       " and godZa=@godZa" +
                                                       " and VidPom=@vidpom" +
                                                       " and PodVidPom=@podvidpom";
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand(select, connection);
            AddFormFilter(command, vidpom, podvidpom);
            connection.Open();
            // Null when no UderjNP_Form row matches. The form is then shown as never filled.
            object read = (object)command.ExecuteScalar();
            // A null read (no row) converts to false, and the form is then treated as never
            // filled.
            bool zamok1 = Convert.ToBoolean(read);
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            if (read is bool)
            {
                // button1 follows the stored lock only when a real boolean was read.
                button1.Enabled = !zamok1;
                if (zamok1)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView30.ReadOnly = !suser;
                    dataGridView30.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView30.ReadOnly = false;
                    dataGridView30.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                ShowLock(read, dataGridView30);
            }
            connection.Close();

            // The cells are computed only for "Uderj_amp_ot". Row 0 and column 0 are skipped, and
            // the operand grids must be at least as large as FinT30.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = 1; i < FinT30.nTotalRows; i++)
                {
                    // One exact comboBox1 insurer name selects the two-operand formula.
                    if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        for (int j = 1; j < FinT30.nTotalColumns; j++)
                        {
                            // Example: grid22 = 800 and grid26 = 200 give 600.
                            dataGridView30.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView22.Rows[i].Cells[j].Value) - Convert.ToDecimal(dataGridView26.Rows[i].Cells[j].Value);
                        }
                    }
                    else
                    {
                        for (int j = 1; j < FinT30.nTotalColumns; j++)
                        {
                            // Example: 800 + 50 − 200 − 70 = 580.
                            dataGridView30.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView22.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView24.Rows[i].Cells[j].Value) - Convert.ToDecimal(dataGridView26.Rows[i].Cells[j].Value) - Convert.ToDecimal(dataGridView28.Rows[i].Cells[j].Value);
                        }
                    }
                }
            }

            // The grid ends read-only whatever the lock branch set above.
            dataGridView30.ReadOnly = true;
            dataGridView30.Invalidate();
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }

        /// <summary>
        /// Same as save29 but writes FinT30 to UderjNP_Form/UderjNP_FinD, with the first data
        /// column stored as UderjNP.
        /// </summary>
        private void save30()
        {
            int vidpom = 0; int podvidpom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vidpom = 1; podvidpom = 1; }

            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            string id0 = "select Id from UderjNP_Form where smo=@smo" +
                                " and dataV=@dataV" +
                                    " and godV=@godV" +
                                    " and dataZa=@dataZa" +
                                    " and godZa=@godZa" +
                                    " and VidPom=@vidpom" +
                                    " and PodVidPom=@podvidpom";
            SqlCommand command0 = new SqlCommand(id0, connection);
            AddFormFilter(command0, vidpom, podvidpom);
            connection.Open();
            // null means no header exists yet, so the insert branch runs.
            object formID = command0.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            SqlCommand command = new SqlCommand("", connection, tr);
            int formID1;
            if (formID is int)//обновление
            {
                command.CommandText = "update UderjNP_FinD set " +
                        "UderjNP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 " +
                            "where pos=@ps and FormId=@fi";
                formID1 = (int)formID;
            }
            else
            {
                command.CommandText = "INSERT INTO UderjNP_Form " +
                                                   "(data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                                            "VALUES " +
                                                   "(CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); " +
                                                   "SELECT SCOPE_IDENTITY()";
                command.Parameters.AddWithValue("@p1", (this.comboBox2.SelectedIndex + 1));
                command.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                command.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                command.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                command.Parameters.AddWithValue("@p5", comboBox1.Text);
                command.Parameters.AddWithValue("@p6", vidpom);
                command.Parameters.AddWithValue("@p7", podvidpom);
                command.Parameters.AddWithValue("@p8", checkBox1.Checked);
                formID1 = Convert.ToInt32(command.ExecuteScalar());
                // A fresh command keeps the header's @p1–@p8 apart from the detail parameters
                // while staying in the transaction.
                command = new SqlCommand("", connection, tr);
                command.CommandText = "INSERT INTO UderjNP_FinD " +
                                            "(pos, UderjNP, MEK, MEE, EKMP, formID)" +
                                      "VALUES " +
                                            "(@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // Parameters are addressed by index below: 0 is @ps, 1–4 are @p1–@p4 and 5 is @fi.
            command.Parameters.Add("@ps", SqlDbType.Int);
            for (int j = 1; j <= 4; j++) command.Parameters.Add("@p" + j, SqlDbType.Decimal);
            command.Parameters.AddWithValue("@fi", formID1);
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = FinT30.nHeaderRows; i < FinT30.nTotalRows; i++)
                {
                    command.Parameters[0].Value = (i - FinT30.nHeaderRows);
                    for (int j = FinT30.nHeaderColumns; j < FinT30.nTotalColumns; j++)
                    {
                        object val = FinT30.mycells[i, j].Value;
                        // An empty cell is stored as 0. The column maps to parameter j −
                        // nHeaderColumns + 1.
                        command.Parameters[j - FinT30.nHeaderColumns + 1].Value = val == null ? 0 : val;
                    }
                    command.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // Rolls back only a transaction still attached to a connection, then rethrows.
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                throw;
            }
            connection.Close();
            // Counted only after a successful commit.
            saveCount++;
        }


        /// <summary>
        /// Same as zamok29 but on UderjNP_Form and dataGridView30.
        /// </summary>
        private void zamok30()
        {
            try
            {
                int vidpom = 0; int podvidpom = 0;
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { vidpom = 1; podvidpom = 1; }

                SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                string sql;
                SqlCommand command;
                connection.Open();
                sql = "update UderjNP_Form set zamok=@zamok" +
                            " where SMO=@smo" +
                                " and dataV=@dataV" +
                                " and godV=@godV" +
                                " and dataZa=@dataZa" +
                                " and godZa=@godZa" +
                                " and VidPom=@vidpom" +
                                " and PodVidPom=@podvidpom";
                command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@zamok", checkBox1.Checked);
                AddFormFilter(command, vidpom, podvidpom);
                command.ExecuteNonQuery();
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
                dataGridView30.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                connection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Lays out dataGridView12 from debitTable through PrepareGrid.
        /// </summary>
        private void Graf12()
        {
            PrepareGrid(dataGridView12, debitTable);
        }

        /// <summary>
        /// Fills the page-12 grid with per-pos debitP and debitNP values computed in SQL, and shows
        /// the DebitZadolj_Form lock state.
        /// </summary>
        private void myselect12()
        {
            int vidpom = 0; int podvidpom = 0;
            // Two nodes are mapped here, giving 1/1 and 1/2. Any other node leaves 0/0 for both
            // the detail query and the lock query.
            if (treeView1.SelectedNode.Name == "DebitZadolj_amp_ot") { vidpom = 1; podvidpom = 1; }
            if (treeView1.SelectedNode.Name == "DebitZadolj_stmp_ot") { vidpom = 1; podvidpom = 2; }
            
            label7.Text = "";
            // Both tables are cleared first, so a pos that the query does not return shows no
            // value from an earlier load.
            debitTable.Clear();
            reportTable12Two.Clear();
            // Column 1 of the grid is made editable.
            dataGridView12.Columns[1].ReadOnly = false;
            // For each pos of SumPoSchetuP_FinD, the query joins the same pos from six other
            // detail sets of the same period, insurer and vidpom pair. All joins are inner, so a
            // pos missing from any set returns no row. debitP is the shortfall made positive: 100
            // − 80 − 30 − 0 = −10 gives 10, and a non-negative result gives 0. debitNP is computed
            // the same way.
            string select = "select SumPoSchetuP_FinD.pos," +
                               "\r\n(case when (NaSobstvDeyat-AvansP-UderjP-PereplProshPerP<0)then ((NaSobstvDeyat-AvansP-UderjP-PereplProshPerP)*(-1)) else 0 end) as debitP," +
                               "\r\n(case when (SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP<0)then ((SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP)*(-1)) else 0 end) as debitNP\r\n" +
                           "from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID\r\n" +
                           "\tjoin \r\n\t(select pos,SumPoSchetuNP\r\n\tfrom SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID\r\n\t" +
                               "where dataZa=@dataZa" +
                                   " and godZa=@godZa" +
                                   " and smo=@smo" +
                                   " and VidPom=@vidpom" +
                                   " and PodVidPom=@podvidpom)" +
                           "as SumNP on SumNP.pos=SumPoSchetuP_FinD.pos\r\n" +
                           "\tjoin \r\n\t(select pos,AvansP\r\n\tfrom AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID\r\n\t" +
                               "where dataZa=@dataZa" +
                                   " and godZa=@godZa" +
                                   " and smo=@smo" +
                                   " and VidPom=@vidpom" +
                                   " and PodVidPom=@podvidpom)" +
                           "as avp on avp.pos=SumPoSchetuP_FinD.pos\r\n" +
                            "\tjoin \r\n\t(select pos,UderjP\r\n\tfrom UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID\r\n\t" +
                               "where dataZa=@dataZa" +
                                   " and godZa=@godZa" +
                                   " and smo=@smo" +
                                   " and VidPom=@vidpom" +
                                   " and PodVidPom=@podvidpom)" +
                           "as uderjp on uderjp.pos=SumPoSchetuP_FinD.pos\r\n" +
                               "\tjoin \r\n\t(select pos,AvansNP\r\n\tfrom AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID\r\n\t" +
                                   "where dataZa=@dataZa" +
                                   " and godZa=@godZa" +
                                   " and smo=@smo" +
                                   " and VidPom=@vidpom" +
                                   " and PodVidPom=@podvidpom)" +
                           "as avnp on avnp.pos=SumPoSchetuP_FinD.pos\r\n" + 
                            "\tjoin \r\n\t(select pos,UderjNP\r\n\tfrom UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID\r\n\t" +
                               "where dataZa=@dataZa" +
                                   " and godZa=@godZa" +
                                   " and smo=@smo" +
                                   " and VidPom=@vidpom" +
                                   " and PodVidPom=@podvidpom)" +
                           "as uderjnp on uderjnp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                "    join \r\n\t(select pos,PereplProshPerP,PereplProshPerNP\r\n    from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID\r\n    " +
                                    "where dataZa=@dataZa" +
                                   " and godZa=@godZa" +
                                   " and smo=@smo" +
                                   " and VidPom=@vidpom" +
                                   " and PodVidPom=@podvidpom)" +
                            "as perepl on perepl.pos=SumPoSchetuP_FinD.pos\r\n" +
                            "where dataZa=@dataZa" +
                                " and godZa=@godZa" +
                                " and smo=@smo " +
                                " and VidPom=@vidpom" +
                                " and PodVidPom=@podvidpom";
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand(select, connection);
            // Only the period part of the key is bound, because none of the joined sets is
            // filtered by dataV/godV.
            AddPeriodFilter(command, vidpom, podvidpom);
            connection.Open();
            // The lock of the form that save12 writes and zamok12 sets is shown as in the other loaders.
            SqlCommand lockCommand = new SqlCommand("select zamok from DebitZadolj_Form where smo=@smo and dataV=@dataV and godV=@godV and dataZa=@dataZa and godZa=@godZa and VidPom=@vidpom and PodVidPom=@podvidpom", connection);
            AddFormFilter(lockCommand, vidpom, podvidpom);
            // null when no DebitZadolj_Form row exists for the full key.
            object zamok = lockCommand.ExecuteScalar();
            // Detached so that any change ShowLock makes to checkBox1 does not run
            // checkBox1_CheckedChanged.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            ShowLock(zamok, dataGridView12);
            // The reader is opened after the scalar query has finished, so the connection has only
            // one active command at a time.
            SqlDataReader r = command.ExecuteReader();
            while (r.Read())
            {
                // pos is zero-based over data rows. For example, with nHeaderRows 3, pos 0 lands
                // on table row 3.
                int rowIndex = r.GetInt32(0) + debitTable.nHeaderRows;
                for (int i = 1; i < r.FieldCount; i++)
                {
                    debitTable.mycells[rowIndex, i + debitTable.nHeaderColumns - 1].Value = r["debitP"];
                    debitTable.mycells[rowIndex, i + debitTable.nHeaderColumns].Value = r["debitNP"];
                }
            }
            r.Close();
            // Reattaches the handler detached above while checkBox1.Checked was set.
            checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);
            // Invalidate repaints the grid so it shows the new debitTable values.
            dataGridView12.Invalidate();
            connection.Close();
        }
    }
}
