/*
 * Loads, saves and toggles the zamok flag for the Uderjaniya forms, and toggles the same flag for
 * PereplProshPer forms. Each method turns treeView1's selected node name into a VidPom/PodVidPom
 * pair, left at 0/0 when no name matches. It then combines that pair with comboBox1 as SMO, the
 * month indexes of comboBox2 and comboBox3 plus one, and the years typed in comboBox4 and
 * comboBox5 to pick one form row. The myselect methods read that row's zamok flag to set
 * checkBox1, label7, button1 and grid colours, with checkBox1_CheckedChanged detached meanwhile;
 * save7 writes deductionTable back in a transaction and the zamok methods store checkBox1's state.
 * Detail rows are keyed by pos, the grid row index minus the header row count, both when saving
 * and when loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.SqlClient;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Counts the save7 calls that reached the end; a save that throws leaves it unchanged.
        /// </summary>
        int saveCount;
        /// <summary>
        /// When true, a form whose zamok flag is set still gets an editable grid, because the lock
        /// branches set ReadOnly to !suser.
        /// </summary>
        bool suser;
        #region controls
        private Button button1;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox5;
        private ComboBox comboBox4;
        private System.Windows.Forms.TreeView treeView1;
        private CheckBox checkBox1;
        private Label label7;
        private DataGridView dataGridView7;
        private DataGridView dataGridView6;
        private DataGridView dataGridView21;
        private DataGridView dataGridView22;
        /// <summary>
        /// Cell model for dataGridView7; save7 reads its mycells from nHeaderRows and
        /// nHeaderColumns up to nTotalRows and nTotalColumns.
        /// </summary>
        DeductionTable deductionTable;
        /// <summary>
        /// Cell model for dataGridView21, filled by myselect7_2 from the Uderjaniya_FinD rows.
        /// </summary>
        DeductionSubTable deductionSubTable;
        /// <summary>
        /// Second cell model that Graf7_6 attaches to dataGridView21.
        /// </summary>
        DeductionDstTable deductionDstTable;
        #endregion

        /// <summary>
        /// Writes checkBox1's state into the zamok column of the PereplProshPer_Form row chosen by
        /// the selected node and the combo boxes, then updates label7, button1 and dataGridView6's
        /// colour to match. The ifs are independent, but each tests a different name, so at most
        /// one of them assigns the pair.
        /// </summary>
        void zamok6_2()
        {
            // Both stay 0 when the node name matches none of the ifs below, so the update then
            // targets rows with VidPom 0 and PodVidPom 0.
            int VidId = 0;
            int PodVidId = 0;
            //формы оказанной мед помощи
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_ot")
            {
                VidId = 1;
                PodVidId = 1;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_stmp_ot")
            {
                VidId = 1;
                PodVidId = 2;
            }

            if (treeView1.SelectedNode.Name == "PereplProshPer_vstmp_ot")
            {
                VidId = 1;
                PodVidId = 26;
            }

            if (treeView1.SelectedNode.Name == "PereplProshPer_prSt_dst_ot")
            {
                VidId = 1;
                PodVidId = 4;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prPol_dst_ot")
            {
                VidId = 1;
                PodVidId = 5;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_naDom_dst_ot")
            {
                VidId = 1;
                PodVidId = 6;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Ie_vn_disp_ot")
            {
                VidId = 1;
                PodVidId = 7;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_IIe_vn_disp_ot")
            {
                VidId = 1;
                PodVidId = 8;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_ds_disp_ot")
            {
                VidId = 1;
                PodVidId = 10;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_ds_disp_ot")
            {
                VidId = 1;
                PodVidId = 11;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_dpo_disp_ot")
            {
                VidId = 1;
                PodVidId = 13;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_dpo_disp_ot")
            {
                VidId = 1;
                PodVidId = 14;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_m_ovn_profp_ot")
            {
                VidId = 1;
                PodVidId = 17;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_j_ovn_profp_ot")
            {
                VidId = 1;
                PodVidId = 18;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_profilak_onsov_profp_ot")
            {
                VidId = 1;
                PodVidId = 20;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_predv_onsov_profp_ot")
            {
                VidId = 1;
                PodVidId = 21;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_period_onsov_profp_ot")
            {
                VidId = 1;
                PodVidId = 22;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_cz_ot")
            {
                VidId = 1;
                PodVidId = 25;
            }
            
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_dt")
            {
                VidId = 2;
                PodVidId = 1;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_stmp_dt")
            {
                VidId = 2;
                PodVidId = 2;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prSt_dst_dt")
            {
                VidId = 2;
                PodVidId = 4;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prPol_dst_dt")
            {
                VidId = 2;
                PodVidId = 5;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_naDom_dst_dt")
            {
                VidId = 2;
                PodVidId = 6;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Ie_vn_disp_dt")
            {
                VidId = 2;
                PodVidId = 7;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_IIe_vn_disp_dt")
            {
                VidId = 2;
                PodVidId = 8;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_ds_disp_dt")
            {
                VidId = 2;
                PodVidId = 10;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_ds_disp_dt")
            {
                VidId = 2;
                PodVidId = 11;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_dpo_disp_dt")
            {
                VidId = 2;
                PodVidId = 13;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_dpo_disp_dt")
            {
                VidId = 2;
                PodVidId = 14;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_m_ovn_profp_dt")
            {
                VidId = 2;
                PodVidId = 17;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_j_ovn_profp_dt")
            {
                VidId = 2;
                PodVidId = 18;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_profilak_onsov_profp_dt")
            {
                VidId = 2;
                PodVidId = 20;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_predv_onsov_profp_dt")
            {
                VidId = 2;
                PodVidId = 21;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_period_onsov_profp_dt")
            {
                VidId = 2;
                PodVidId = 22;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_cz_dt")
            {
                VidId = 2;
                PodVidId = 25;
            }
            
            // This node is the only one here whose PodVidPom is 0, paired with VidPom 3.
            if (treeView1.SelectedNode.Name == "PereplProshPer_smp")
            {
                VidId = 3;
                PodVidId = 0;
            }

            // These names give the PodVidPom values 9, 12, 15, 16, 19 and 23, which none of the
            // nodes above use, each paired with VidPom 1 for the _ot names or 2 for the _dt names.
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_ot")
            {
                VidId = 1;
                PodVidId = 9;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_ot")
            {
                VidId = 1;
                PodVidId = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_ot")
            {
                VidId = 1;
                PodVidId = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_ot")
            {
                VidId = 1;
                PodVidId = 16;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_dt")
            {
                VidId = 2;
                PodVidId = 9;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_dt")
            {
                VidId = 2;
                PodVidId = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_dt")
            {
                VidId = 2;
                PodVidId = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_dt")
            {
                VidId = 2;
                PodVidId = 16;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_ot")
            {
                VidId = 1;
                PodVidId = 23;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_dt")
            {
                VidId = 2;
                PodVidId = 23;
            }

            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_ot")
            {
                VidId = 1;
                PodVidId = 19;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_dt")
            {
                VidId = 2;
                PodVidId = 19;
            }

            try
            {
                using (SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
                {
                    myConnection.Open();
                    // checkBox1.Checked.ToString() yields 'True' or 'False', which SQL Server
                    // converts to a bit. If no row matches, ExecuteNonQuery changes nothing and
                    // raises no error, so the labels below are still updated.
                    SqlCommand myCommandU1 = new System.Data.SqlClient.SqlCommand(
                   "update PereplProshPer_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + VidId + " and PodVidPom=" + PodVidId + "", myConnection);
                    myCommandU1.Parameters.AddWithValue("@smo", comboBox1.Text);
                    myCommandU1.ExecuteNonQuery();

                    // The UI follows the checkbox rather than the number of rows updated, so it
                    // shows the new state even when no form row exists.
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
                    dataGridView6.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                    myConnection.Close();
                }
            }
            catch (Exception er)
            {
                // Unlike save7, failures here are shown in a message box and not rethrown, so the
                // caller carries on.
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Attaches deductionTable to dataGridView7 through PrepareGrid.
        /// </summary>
        void Graf7()
        {
            PrepareGrid(dataGridView7, deductionTable);
        }
        /// <summary>
        /// Reads the zamok flag of the Uderjaniya_Form row for the selection and sets the controls
        /// from it, then fills dataGridView7 with the cell-by-cell sum of dataGridView21 and
        /// dataGridView22 when the node is Uderj_amp_ot. Nothing is read from Uderjaniya_FinD here.
        /// </summary>
        void myselect7()
        {
            int VidId = 0;
            int PodVidId = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                VidId = 1;
                PodVidId = 1;
            }

            // Both models are cleared, so dataGridView21 is blank as well until myselect7_2 loads
            // it again.
            deductionTable.Clear();
            deductionSubTable.Clear();
            // Only columns 2 and 3 are opened for editing; the other columns keep their current
            // ReadOnly setting.
            dataGridView7.Columns[2].ReadOnly = false;
            dataGridView7.Columns[3].ReadOnly = false;
            dataGridView7.DefaultCellStyle.ForeColor = Color.DarkSlateGray;

            using (SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
            {
                SqlCommand myCommandZam = new System.Data.SqlClient.SqlCommand(
               "select zamok from Uderjaniya_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VidId + " and PodVidPom=" + PodVidId + "", myConnection);
                myCommandZam.Parameters.AddWithValue("@smo", comboBox1.Text);
                myConnection.Open();
                // ExecuteScalar returns null when no form row matches, and Convert.ToBoolean turns
                // null into false.
                object obj = myCommandZam.ExecuteScalar();
                bool zamok = Convert.ToBoolean(obj);
                // Detached so that setting checkBox1.Checked from stored data doesn't run
                // checkBox1_CheckedChanged; it is attached again after the connection block.
                checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
                // Only a real bool result drives the lock branches; any other result, such as null
                // for a missing row, goes to ShowLock.
                if (obj is bool)
                {
                    button1.Enabled = !zamok;

                    if (zamok)
                    {
                        label7.Text = "Форма заблокирована";
                        // A locked form stays editable only for suser, but this ReadOnly value is
                        // overridden at the end of the method.
                        dataGridView7.ReadOnly = !suser;
                        dataGridView7.ForeColor = Color.Gray;
                        checkBox1.Checked = true;
                    }
                    else
                    {
                        checkBox1.Checked = false;
                        dataGridView7.ReadOnly = false;
                        dataGridView7.ForeColor = Color.Black;
                        label7.Text = " ";
                    }
                }
                else
                {
                    // ShowLock receives the raw scalar and the grid, and handles the results that
                    // are not bool.
                    ShowLock(obj, dataGridView7);
                }
                myConnection.Close();
            }
            // Attached again before the summing, so later user clicks on checkBox1 reach the
            // handler.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            deductionTable.Clear();
            // Row 0 and column 0 are skipped, so the sum starts at index 1 in both directions.
            // Both source grids must have at least nTotalRows rows and nTotalColumns columns.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = 1; i < deductionTable.nTotalRows; i++)
                    for (int j = 1; j < deductionTable.nTotalColumns; j++)
                    {
                        // Convert.ToDecimal turns a null cell into 0, so a cell of 2.5 in
                        // dataGridView21 and an empty cell in dataGridView22 give 2.5.
                        dataGridView7.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView22.Rows[i].Cells[j].Value);
                    }
            }
            dataGridView7.Invalidate();
            // The grid always ends read-only here, whatever the lock branches set earlier.
            dataGridView7.ReadOnly = true;
        }
        /// <summary>
        /// Writes deductionTable under the Uderjaniya_Form that matches the current insurer,
        /// periods and node. The first save creates the form row and its detail rows; later saves
        /// update the detail rows. Only Uderj_amp_ot maps to a kind here; any other node is saved
        /// as VidPom 0, PodVidPom 0. Exceptions propagate, so saveCount only grows after a
        /// save that ran to the end.
        /// </summary>
        void save7()
        {
            int VidId = 0;
            int PodVidId = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                VidId = 1;
                PodVidId = 1;
            }
            using (SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
            {
                SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(
                    "select Id from Uderjaniya_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VidId + " and PodVidPom=" + PodVidId + "", myConnection);
                myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);

                myConnection.Open();
                // An int Id means the form row already exists and its detail rows get updated.
                // Null means this is the first save, which inserts both the form row and its
                // detail rows.
                object objId = myCommand.ExecuteScalar();
                // The header and detail writes run in one transaction, so a failed save stores nothing.
                SqlTransaction tr = myConnection.BeginTransaction();
                try
                {
                // SqlClient requires every command on a connection with a pending transaction to
                // carry that transaction, so each command here is built with tr.
                SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand("", myConnection, tr);
                int formId;

                // The update relies on the detail rows inserted by the first save; a pos that has
                // no row is left unchanged without error.
                if (objId is int)
                {
                    myCommand2.CommandText = "update Uderjaniya_FinD set Uderjaniya=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                    formId = (int)objId;

                }
                else
                {
                    // SCOPE_IDENTITY returns the Id of the form row just inserted in this scope.
                    // The new row stores checkBox1's current state as its zamok flag.
                    myCommand2.CommandText = "INSERT INTO Uderjaniya_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";

                    myCommand2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                    myCommand2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                    myCommand2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                    myCommand2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                    myCommand2.Parameters.AddWithValue("@p5", comboBox1.Text);
                    myCommand2.Parameters.AddWithValue("@p6", VidId);
                    myCommand2.Parameters.AddWithValue("@p7", PodVidId);
                    myCommand2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                    // SCOPE_IDENTITY comes back as a numeric, which is why Convert.ToInt32 is used
                    // rather than a cast.
                    formId = Convert.ToInt32(myCommand2.ExecuteScalar());
                    // A fresh command is needed because the form insert already holds @p1 to @p8
                    // with other values and types, and re-adding @p1 to @p4 to it would clash.
                    myCommand2 = new System.Data.SqlClient.SqlCommand("", myConnection, tr); 
                    myCommand2.CommandText = "INSERT INTO Uderjaniya_FinD (pos, Uderjaniya, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
                }
                // The positions matter, because the loop sets values by index: 0 is @ps, 1 to 4
                // are @p1 to @p4, and 5 is @fi. The four data columns fill indices 1 to 4.
                myCommand2.Parameters.Add("@ps", SqlDbType.Int);
                for (int i = 1; i <= 4; i++)
                    myCommand2.Parameters.Add("@p" + i, SqlDbType.Decimal);
                myCommand2.Parameters.AddWithValue("@fi", formId);
                // pos counts data rows from 0; with 2 header rows, grid row 2 is stored as pos 0
                // and row 5 as pos 3. myselect7_2 adds nHeaderRows back when it loads.
                for (int i = deductionTable.nHeaderRows; i < deductionTable.nTotalRows; i++)
                {
                    myCommand2.Parameters[0].Value = i - deductionTable.nHeaderRows;
                    for (int j = deductionTable.nHeaderColumns; j < deductionTable.nTotalColumns; j++)
                    {
                        var value = deductionTable.mycells[i, j].Value;
                        // The first data column goes to @p1 (Uderjaniya), the next to @p2 (MEK),
                        // then MEE and EKMP. An empty cell is stored as 0, not NULL.
                        myCommand2.Parameters[j - deductionTable.nHeaderColumns + 1].Value = value != null ? value : 0;
                    }
                    // One statement runs per data row, with the same parameter objects reused.
                    myCommand2.ExecuteNonQuery();
                }
                tr.Commit();
                }
                catch
                {
                    // A committed or rolled-back transaction has a null Connection, so this guard
                    // rolls back only a transaction that is still open.
                    if (tr.Connection != null) tr.Rollback();
                    myConnection.Close();
                    throw;
                }
                myConnection.Close();
                // Reached only after Commit, so a failed save never increments the counter.
                saveCount++;
            }
        }
        /// <summary>
        /// Same flow as zamok6_2 but for Uderjaniya_Form and dataGridView7. Only Uderj_amp_ot maps
        /// to a non-zero pair here; every other node updates the row with VidPom 0 and PodVidPom 0.
        /// </summary>
        void zamok7()
        {
            try
            {
                int VidId = 0;
                int PodVidId = 0;
                //формы оказанной мед помощи
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                {
                    VidId = 1;
                    PodVidId = 1;
                }

                using (SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
                {
                    myConnection.Open();
                    // 'True' or 'False' is stored as a bit; an update that matches no row is not
                    // reported.
                    SqlCommand myCommandU1 = new System.Data.SqlClient.SqlCommand(
                   "update Uderjaniya_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + VidId + " and PodVidPom=" + PodVidId + "", myConnection);
                    myCommandU1.Parameters.AddWithValue("@smo", comboBox1.Text);
                    myCommandU1.ExecuteNonQuery();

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
                    // Only the colour follows the flag here; dataGridView7's ReadOnly is left as
                    // it was.
                    dataGridView7.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                    myConnection.Close();
                }
            }
            catch (Exception er)
            {
                // Errors, including a bad year in comboBox4 or comboBox5, are shown and swallowed.
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Attaches deductionSubTable to dataGridView21.
        /// </summary>
        void Graf7_2()
        {
            PrepareGrid(dataGridView21, deductionSubTable);
        }
        /// <summary>
        /// Attaches deductionDstTable to the same dataGridView21 that Graf7_2 uses.
        /// </summary>
        void Graf7_6()
        {
            PrepareGrid(dataGridView21, deductionDstTable);
        }
        /// <summary>
        /// Maps the selected node to a VidPom/PodVidPom pair, reads that form's zamok flag, and
        /// when a flag exists loads its detail rows into deductionSubTable; otherwise it marks the
        /// form as not filled and leaves the grid editable.
        /// </summary>
        void myselect7_2()
        {
            int VidId = 0;
            int PodVidId = 0;
            
            // The ifs are independent, but the names differ, so at most one assigns the pair; an
            // unmatched node keeps 0/0.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                VidId = 1; PodVidId = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
            {
                VidId = 1; PodVidId = 26;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
            {
                VidId = 1; PodVidId = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
            {
                VidId = 1; PodVidId = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
            {
                VidId = 1; PodVidId = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
            {
                VidId = 1; PodVidId = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot")
            {
                VidId = 1; PodVidId = 8;
            }
            
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
            {
                VidId = 1; PodVidId = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
            {
                VidId = 1; PodVidId = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
            {
                VidId = 1; PodVidId = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
            {
                VidId = 1; PodVidId = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
            {
                VidId = 1; PodVidId = 17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
            {
                VidId = 1; PodVidId = 18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
            {
                VidId = 1; PodVidId = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
            {
                VidId = 1; PodVidId = 21;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
            {
                VidId = 1; PodVidId = 22;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
            {
                VidId = 1; PodVidId = 25;
            }
            

            if (treeView1.SelectedNode.Name == "Uderj_amp_dt")
            {
                VidId = 2; PodVidId = 1;
            }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt")
            {
                VidId = 2; PodVidId = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
            {
                VidId = 2; PodVidId = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
            {
                VidId = 2; PodVidId = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
            {
                VidId = 2; PodVidId = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
            {
                VidId = 2; PodVidId = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
            {
                VidId = 2; PodVidId = 8;
            }
            
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
            {
                VidId = 2; PodVidId = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
            {
                VidId = 2; PodVidId = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
            {
                VidId = 2; PodVidId = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
            {
                VidId = 2; PodVidId = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
            {
                VidId = 2; PodVidId = 17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
            {
                VidId = 2; PodVidId = 18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
            {
                VidId = 2; PodVidId = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
            {
                VidId = 2; PodVidId = 21;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
            {
                VidId = 2; PodVidId = 22;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
            {
                VidId = 2; PodVidId = 25;
            }
            
            // This node alone gets PodVidPom 0, paired with VidPom 3.
            if (treeView1.SelectedNode.Name == "Uderj_smp")
            {
                VidId = 3; PodVidId = 0;
            }

            // This pair and the _dt one below are assigned only when comboBox1 holds this exact
            // text; for any other SMO these nodes stay at 0/0.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
            {
                VidId = 1; PodVidId = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            {
                VidId = 1; PodVidId = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            {
                VidId = 1; PodVidId = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            {
                VidId = 1; PodVidId = 16;
            }
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            {
                VidId = 2; PodVidId = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                VidId = 2; PodVidId = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                VidId = 2; PodVidId = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                VidId = 2; PodVidId = 16;
            }
            
            // The two _onsov_profp totals are gated on the same comboBox1 text as the two
            // conditions above.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
                {
                    VidId = 1; PodVidId = 23;
                }
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
                {
                    VidId = 2; PodVidId = 23;
                }
            }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            {
                VidId = 1; PodVidId = 19;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                VidId = 2; PodVidId = 19;
            }

            // Cleared before loading, so positions missing from the database don't keep the
            // previous selection's values.
            deductionSubTable.Clear();

            using (SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
            {
                SqlCommand myCommandZam = new System.Data.SqlClient.SqlCommand(
               "select zamok from Uderjaniya_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VidId + " and PodVidPom=" + PodVidId + "", myConnection);
                myCommandZam.Parameters.AddWithValue("@smo", comboBox1.Text);
                myConnection.Open();
                // Null when no form row matches, in which case Convert.ToBoolean yields false and
                // the not-filled branch runs.
                object obj = myCommandZam.ExecuteScalar();
                bool zamok = Convert.ToBoolean(obj);
                // Detached so that setting Checked from stored data doesn't run
                // checkBox1_CheckedChanged; the finally block attaches it again.
                checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
                // The finally block reattaches the handler and closes the connection even if a
                // query or a cell write throws.
                try
                {
                if (obj is bool)
                {
                    button1.Enabled = !zamok;

                    if (zamok)
                    {
                        label7.Text = "Форма заблокирована";
                        // A locked form stays editable only when suser is true.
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
                    // VidPom and PodVidPom come from the mapping above; the other filters are
                    // parameters. Field 0 is pos and fields 1 to 4 are the values.
                    SqlCommand myCommand1 = new System.Data.SqlClient.SqlCommand(
                   @"select pos, Uderjaniya, MEK, MEE, EKMP 
                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidId + " and PodVidPom=" + PodVidId + "", myConnection);
                    myCommand1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                    myCommand1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                    myCommand1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                    myCommand1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                    myCommand1.Parameters.AddWithValue("@p5", comboBox1.Text);
                    SqlDataReader dr = myCommand1.ExecuteReader();
                    while (dr.Read())
                    {
                        // The inverse of save7's pos: with 2 header rows, pos 0 lands on row 2.
                        int i = dr.GetInt32(0) + deductionSubTable.nHeaderRows;
                        for (int j = 1; j < dr.FieldCount; j++)
                        {
                            // Field j goes to column j + nHeaderColumns - 1, so Uderjaniya lands
                            // on the first data column, which is the column save7 writes to @p1.
                            deductionSubTable.mycells[i, j + deductionSubTable.nHeaderColumns - 1].Value = dr[j];
                        }
                    }
                    dr.Close();
                }
                else
                {
                    // No form row exists yet: the form is shown unlocked and editable, so the
                    // first save7 will insert it.
                    label7.Text = "Форма не заполнялась";
                    checkBox1.Checked = false;
                    button1.Enabled = true;

                    dataGridView21.ReadOnly = false;
                    dataGridView21.ForeColor = Color.Black;
                    deductionSubTable.Clear();
                }
                }
                finally
                {
                    // Runs on both the normal and the exception path.
                    checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                    myConnection.Close();
                }
                // Redraws the grid from the updated cell model once the connection work is done.
                dataGridView21.Invalidate();
            }
        }
    }
}
