/*
 * Saves, locks and reloads Uderj report forms in the FinMon_ SQL Server database, driven by the
 * selected tree node, the insurer in comboBox1, the two month/year pairs in comboBox2-5 and the
 * lock box checkBox1. Each method first turns the node name into a (c, e) pair, written as VidPom
 * and PodVidPom, and uses it with the insurer and periods to find one Uderj_Form header row. The
 * save methods reuse that header's Id or insert a new header, then write one Uderj_FinD row per
 * data row of a report table inside a single transaction, and add one to saveCount when the commit
 * succeeds. The select methods read the header's zamok flag to set the lock controls, then fill
 * dataGridView29 cell by cell from dataGridView21, 23, 25 and 27. zamok11 writes checkBox1's state
 * into zamok for the matching header.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;  //провайдер
using System.Data.SqlClient;  //провайдер
using System.Drawing;
using NPOI.HSSF.UserModel;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Saves TotalsTable or stmpReportTable, chosen by the selected node name, as the detail
        /// rows of one Uderj_Form header. It updates the rows of an existing header or creates a
        /// header and inserts its rows.
        /// </summary>
        void save11()
        {
            // Both stay 0 when the node is neither of the two names below, so the lookup then
            // searches for VidPom=0 and PodVidPom=0.
            int c = 0;
            int e = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { c = 1; e = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { c = 1; e = 2; }
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Month numbers come from the combo indexes plus one, so index 0 gives 1. Years are
            // parsed from the combo text, and a non-numeric year throws FormatException here,
            // before any connection opens.
            SqlCommand cmd = new SqlCommand("select Id from Uderj_Form where smo=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom=" + c + " and PodVidPom=" + e, con);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            // ExecuteScalar returns null when no header matches, and that sends the code to the
            // insert branch below. This lookup runs before the transaction begins.
            con.Open(); object r = cmd.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = con.BeginTransaction();
            try
            {
            SqlCommand cmdw = new SqlCommand("", con, tr);
            int b;
            // An int Id means the header already exists. Only its detail rows are updated, matched
            // by pos and FormId, and rows missing for a pos are left as they are.
            if (r is int)
            { cmdw.CommandText = "update Uderj_FinD set Uderj=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi"; b = (int)r; }
            else
            {
                // The batch inserts the header and, in the same round trip, returns the new
                // identity value through SCOPE_IDENTITY.
                cmdw.CommandText = "INSERT INTO Uderj_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                                    "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmdw.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                cmdw.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmdw.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                cmdw.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmdw.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmdw.Parameters.AddWithValue("@p6", c);
                cmdw.Parameters.AddWithValue("@p7", e);
                // The current lock box state is stored as zamok on the new header.
                cmdw.Parameters.AddWithValue("@p8", checkBox1.Checked);
                // SCOPE_IDENTITY returns a numeric value, not an int, so it is converted before
                // use as FormId.
                b = Convert.ToInt32(cmdw.ExecuteScalar());
                // A fresh command drops the eight header parameters, so the @p1-@p4 names added
                // below don't collide with the header's @p1-@p8.
                cmdw = new SqlCommand("", con, tr);
                cmdw.CommandText = "INSERT INTO Uderj_FinD (pos, Uderj, MEK, MEE, EKMP, formID)" +
                                    "VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // Parameter positions are fixed from here on: index 0 is @ps, indexes 1-4 are @p1-@p4
            // (Uderj, MEK, MEE, EKMP in that order), and index 5 is @fi. The loops below address
            // them by index, so this order must not change.
            cmdw.Parameters.Add("@ps", SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
                cmdw.Parameters.Add("@p" + i, SqlDbType.Decimal);
            // @fi holds the header Id in both branches, either the found one or the newly inserted
            // one.
            cmdw.Parameters.AddWithValue("@fi", b);
            // The two node checks are separate ifs, but each name picks only one table. Any other
            // node writes no detail rows, yet still commits the header and counts the save.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                for (int row = TotalsTable.nHeaderRows; row < TotalsTable.nTotalRows; row++)
                {
                    // pos counts data rows from zero. For example, with two header rows, table row
                    // 2 is stored as pos 0 and row 3 as pos 1.
                    cmdw.Parameters[0].Value = row - TotalsTable.nHeaderRows;
                    for (int i = TotalsTable.nHeaderColumns; i < TotalsTable.nTotalColumns; ++i)
                    {
                        object valu = TotalsTable.mycells[row, i].Value;
                        // A column's offset past the header columns picks the parameter. If
                        // nHeaderColumns were 1, column 1 fills @p1 (Uderj) and column 4 fills @p4
                        // (EKMP). Empty (null) cells are stored as 0.
                        cmdw.Parameters[i - TotalsTable.nHeaderColumns + 1].Value = valu == null ? (object)0 : valu;
                    }
                    // One statement runs per row on the same open connection and transaction.
                    cmdw.ExecuteNonQuery();
                }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
                for (int row = stmpReportTable.nHeaderRows; row < stmpReportTable.nTotalRows; row++)
                {
                    cmdw.Parameters[0].Value = row - stmpReportTable.nHeaderRows;
                    for (int i = stmpReportTable.nHeaderColumns; i < stmpReportTable.nTotalColumns; ++i)
                    {
                        object valu = stmpReportTable.mycells[row, i].Value;
                        cmdw.Parameters[i - stmpReportTable.nHeaderColumns + 1].Value = valu == null ? (object)0 : valu;
                    }
                    cmdw.ExecuteNonQuery();
                }
            // Nothing written since BeginTransaction is kept unless this commit runs.
            tr.Commit();
            }
            catch
            {
                // A transaction that has already ended has a null Connection, so Rollback is
                // called only while it is still live.
                if (tr.Connection != null) tr.Rollback();
                con.Close();
                // The exception goes on to the caller after the rollback and close, so saveCount
                // below is not raised for a failed save.
                throw;
            }
            con.Close();
            // saveCount grows by one for each committed save.
            saveCount += 1;
        }

        /// <summary>
        /// Writes checkBox1's state into the zamok column of the matching header, then updates
        /// label7, button1 and the colour of dataGridView11. Any exception is shown in a message
        /// box instead of being thrown.
        /// </summary>
        void zamok11()
        {
            try
            {
                int c = 0;
                int e = 0;
                // Only the Uderj_amp_ot node gets a non-zero pair here. For any other node the
                // update targets headers with VidPom=0 and PodVidPom=0.
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot") { c = 1; e = 1; }
                SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                con.Open();
                // Checked.ToString() produces "True" or "False", and SQL Server converts those
                // strings to a bit value.
                SqlCommand cmdw = new SqlCommand("update Uderj_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo"
                    + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                    + "and VidPom=" + c + " and PodVidPom=" + e
                    , con);
                cmdw.Parameters.AddWithValue("@smo", comboBox1.Text);

                cmdw.ExecuteNonQuery();
                // A locked form disables button1, and an unlocked one enables it again. label7
                // shows the matching text.
                if (checkBox1.Checked)
                { label7.Text = "Форма заблокирована"; button1.Enabled = false; }
                else
                { label7.Text = "Форма разблокирована"; button1.Enabled = true; }
                // Grey text marks the grid as locked, and black marks it as editable.
                dataGridView11.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                con.Close();
            }
            catch (Exception ex)
            {
                // Errors from any step, the connection included, end here, so the UI updates above
                // are skipped when the database write fails.
                MessageBox.Show(ex.Message);
            }
        }


        //запуск графиков
        void Graf11_2()
        {
            // Prepares dataGridView29 from stmpReportTable through PrepareGrid.
            PrepareGrid(dataGridView29, stmpReportTable);
        }
        void Graf11_6()
        {
            // Prepares the same grid dataGridView29 from profpReportTable instead.
            PrepareGrid(dataGridView29, profpReportTable);
        }

        //выбор вируслучая из формы и подсчет делитильного графика
        void myselect11_2()
        {
            // Reads the lock state for the node's header and fills dataGridView29 from four source
            // grids. The loop bounds come from stmpReportTable.
            int c = 0;
            int e = 0;
            // The names are all distinct, so at most one of these ifs matches, and the order of
            // the list doesn't matter. With no match, c and e stay 0.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { c = 1; e = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { c = 1; e = 26; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { c = 1; e = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { c = 1; e = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { c = 1; e = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { c = 1; e = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { c = 1; e = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { c = 1; e = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { c = 1; e = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { c = 1; e = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { c = 1; e = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { c = 1; e = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { c = 1; e = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { c = 1; e = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { c = 1; e = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { c = 1; e = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { c = 1; e = 25; }

            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { c = 2; e = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { c = 2; e = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { c = 2; e = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { c = 2; e = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { c = 2; e = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { c = 2; e = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { c = 2; e = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { c = 2; e = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { c = 2; e = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { c = 2; e = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { c = 2; e = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { c = 2; e = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { c = 2; e = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { c = 2; e = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { c = 2; e = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { c = 2; e = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { c = 2; e = 25; }

            if (treeView1.SelectedNode.Name == "Uderj_smp") { c = 3; e = 0; }
            // This if and the one at the next total node apply only when comboBox1 holds this
            // insurer's exact text. For other insurers these nodes keep (0, 0) here and get their
            // pair in myselect11_3.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { c = 1; e = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { c = 1; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { c = 1; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { c = 1; e = 16; }
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { c = 2; e = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { c = 2; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { c = 2; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { c = 2; e = 16; }

            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { c = 1; e = 23; }
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { c = 2; e = 23; }
            }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { c = 1; e = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { c = 2; e = 19; }
            // The table is cleared before the grid is refilled.
            stmpReportTable.Clear();
            dataGridView29.DefaultCellStyle.ForeColor = Color.DarkSlateGray;

            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand cmd = new SqlCommand("select zamok from Uderj_Form where SMO=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom=" + c + " and PodVidPom=" + e
                , con);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            // r is null when no header exists for this node, insurer and period.
            object r = cmd.ExecuteScalar();
            // Convert.ToBoolean gives false for null, so a form not stored yet reads as unlocked.
            // The else branch below then shows it as never filled.
            bool b = Convert.ToBoolean(r);
            // Setting checkBox1.Checked below would otherwise run checkBox1_CheckedChanged. The
            // finally block attaches it again, so the handler stays attached once.
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
            try
            {
            // A bool result means a stored header exists. Its zamok value decides whether the form
            // shows as locked or open.
            if (r is bool)
            {
                button1.Enabled = !b;
                if (b)
                {
                    label7.Text = "Форма заблокирована";
                    // When locked, the grid's editability follows suser for this step. The derived
                    // grid is still left read-only at the end of the method, whichever branch runs
                    // here.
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
                // For a missing header, ShowLock receives the raw result and the grid.
                ShowLock(r, dataGridView29);
            }
            // The connection is only needed for the lock lookup, so it closes before the grid
            // fill. The finally block's second Close does no harm.
            con.Close();

            // Row 0 and column 0 are skipped. dataGridView29 and the four source grids need at
            // least as many rows and columns as stmpReportTable reports.
            for (int i = 1; i < stmpReportTable.nTotalRows; i++)
            {
                if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    for (int k = 1; k < stmpReportTable.nTotalColumns; k++)
                    {
                        // Convert.ToDecimal turns a null cell value into 0, so empty source cells
                        // count as zero.
                        dataGridView29.Rows[i].Cells[k].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[k].Value)
                            - Convert.ToDecimal(dataGridView25.Rows[i].Cells[k].Value);
                    }
                }
                else
                {
                    for (int k = 1; k < stmpReportTable.nTotalColumns; k++)
                    {
                        // Example: with the four cells at 100, 20, 30 and 5, the result is 100 +
                        // 20 - 30 - 5 = 85. For the named insurer above, the same cells give 100 -
                        // 30 = 70.
                        dataGridView29.Rows[i].Cells[k].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[k].Value)
                            + Convert.ToDecimal(dataGridView23.Rows[i].Cells[k].Value)
                            - Convert.ToDecimal(dataGridView25.Rows[i].Cells[k].Value)
                            - Convert.ToDecimal(dataGridView27.Rows[i].Cells[k].Value);
                    }
                }
            }
            // Invalidate repaints the grid with the new values.
            dataGridView29.ReadOnly = true; dataGridView29.Invalidate();
            }
            finally
            {
                // Runs even when the fill throws, so checkBox1 gets its handler back.
                checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                con.Close();
            }
        }

        //выбор видлечения и подсчет графиков
        void myselect11_3()
        {
            // Handles the total nodes, including the two that myselect11_2 takes only for the
            // named insurer. It clears both report tables and then fills dataGridView29 using
            // profpReportTable's bounds.
            int c = 0;
            int e = 0;
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot") { c = 1; e = 3; }
            // The inverted insurer check leaves these two total nodes at (0, 0) for the named
            // insurer here, since myselect11_2 maps them for it.
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { c = 1; e = 9; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { c = 1; e = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot") { c = 1; e = 24; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt") { c = 2; e = 3; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { c = 2; e = 9; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { c = 2; e = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt") { c = 2; e = 24; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { c = 1; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { c = 2; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { c = 1; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { c = 2; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { c = 1; e = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { c = 2; e = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { c = 1; e = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { c = 2; e = 19; }

            // Both tables are cleared, but only profpReportTable's size drives the loop below.
            stmpReportTable.Clear();
            profpReportTable.Clear();
            dataGridView29.DefaultCellStyle.ForeColor = Color.DarkSlateGray;

            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand cmd = new SqlCommand("select zamok from Uderj_Form where SMO=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom=" + c + " and PodVidPom=" + e
                , con);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            object r = cmd.ExecuteScalar();
            // As in myselect11_2, a missing header gives null, which converts to false.
            bool b = Convert.ToBoolean(r);
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
            try
            {
            // The lock handling is the same as in myselect11_2, and the grid still ends read-only
            // after the fill.
            if (r is bool)
            {
                button1.Enabled = !b;
                if (b)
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
                ShowLock(r, dataGridView29);
            }
            con.Close();

            // Rows and columns run from 1 to profpReportTable's totals, so dataGridView29 and the
            // source grids must be at least that large.
            for (int i = 1; i < profpReportTable.nTotalRows; i++)
            {
                // As in myselect11_2, the named insurer gets 21 minus 25, and other insurers get
                // all four grids.
                if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    for (int k = 1; k < profpReportTable.nTotalColumns; k++)
                    {
                        dataGridView29.Rows[i].Cells[k].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[k].Value)
                            - Convert.ToDecimal(dataGridView25.Rows[i].Cells[k].Value);
                    }
                }
                else
                {
                    for (int k = 1; k < profpReportTable.nTotalColumns; k++)
                    {
                        dataGridView29.Rows[i].Cells[k].Value = Convert.ToDecimal(dataGridView21.Rows[i].Cells[k].Value)
                            + Convert.ToDecimal(dataGridView23.Rows[i].Cells[k].Value)
                            - Convert.ToDecimal(dataGridView25.Rows[i].Cells[k].Value)
                            - Convert.ToDecimal(dataGridView27.Rows[i].Cells[k].Value);
                    }
                }
            }
            // The grid always ends read-only because its values are derived from the other grids.
            dataGridView29.ReadOnly = true; dataGridView29.Invalidate();
            }
            finally
            {
                // The handler is attached again and the connection closed even if a conversion in
                // the loop throws.
                checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                con.Close();
            }
        }

        //сохранение введенных данных в базу
        void save11_2()
        {
            // Saves stmpReportTable as the detail rows of the header chosen by the node name,
            // using the same find-or-insert and transaction steps as save11.
            int c = 0;
            int e = 0;

            // Uderj_amp_ot does not appear here and keeps (0, 0); save11 handles that node.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { c = 1; e = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { c = 1; e = 26; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { c = 1; e = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { c = 1; e = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { c = 1; e = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { c = 1; e = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { c = 1; e = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { c = 1; e = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { c = 1; e = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { c = 1; e = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { c = 1; e = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { c = 1; e = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { c = 1; e = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { c = 1; e = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { c = 1; e = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { c = 1; e = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { c = 1; e = 25; }

            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { c = 2; e = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { c = 2; e = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { c = 2; e = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { c = 2; e = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { c = 2; e = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { c = 2; e = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { c = 2; e = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { c = 2; e = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { c = 2; e = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { c = 2; e = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { c = 2; e = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { c = 2; e = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { c = 2; e = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { c = 2; e = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { c = 2; e = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { c = 2; e = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { c = 2; e = 25; }

            if (treeView1.SelectedNode.Name == "Uderj_smp") { c = 3; e = 0; }
            
            // Unlike myselect11_2, no insurer check applies to these total nodes, so every insurer
            // gets the same pair for them.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { c = 1; e = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { c = 1; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { c = 1; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { c = 1; e = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { c = 2; e = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { c = 2; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { c = 2; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { c = 2; e = 16; }

            // These two nodes also map for every insurer here, with no insurer check.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { c = 1; e = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { c = 2; e = 23; }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { c = 1; e = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { c = 2; e = 19; }
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The header is found by insurer, both periods and the (c, e) pair, as in save11.
            SqlCommand cmd = new SqlCommand("select Id from Uderj_Form where smo=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom=" + c + " and PodVidPom=" + e, con);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open(); object r = cmd.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = con.BeginTransaction();
            try
            {
            SqlCommand cmdw = new SqlCommand("", con, tr);
            int b;
            // An existing header updates the detail rows by pos and FormId. Otherwise a header is
            // inserted and its rows are inserted after it.
            if (r is int)
            { cmdw.CommandText = "update Uderj_FinD set Uderj=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi"; b = (int)r; }
            else
            {
                cmdw.CommandText = "INSERT INTO Uderj_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                                    "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmdw.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                cmdw.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmdw.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                cmdw.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmdw.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmdw.Parameters.AddWithValue("@p6", c);
                cmdw.Parameters.AddWithValue("@p7", e);
                cmdw.Parameters.AddWithValue("@p8", checkBox1.Checked);
                b = Convert.ToInt32(cmdw.ExecuteScalar());
                // A fresh command clears the header parameters before the detail parameters are
                // added, as in save11.
                cmdw = new SqlCommand("", con, tr);
                cmdw.CommandText = "INSERT INTO Uderj_FinD (pos, Uderj, MEK, MEE, EKMP, formID)" +
                                    "VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            cmdw.Parameters.Add("@ps", SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
                cmdw.Parameters.Add("@p" + i, SqlDbType.Decimal);
            cmdw.Parameters.AddWithValue("@fi", b);
                // stmpReportTable is saved whatever node is selected. pos starts at 0 on the first
                // row after the header rows, and null cells are stored as 0.
                for (int row = stmpReportTable.nHeaderRows; row < stmpReportTable.nTotalRows; row++)
                {
                    cmdw.Parameters[0].Value = row - stmpReportTable.nHeaderRows;
                    for (int i = stmpReportTable.nHeaderColumns; i < stmpReportTable.nTotalColumns; ++i)
                    {
                        object valu = stmpReportTable.mycells[row, i].Value;
                        cmdw.Parameters[i - stmpReportTable.nHeaderColumns + 1].Value = valu == null ? (object)0 : valu;
                    }
                    cmdw.ExecuteNonQuery();
                }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                con.Close();
                throw;
            }
            // The save is counted only when the commit above succeeds. The catch path throws
            // before reaching this line.
            con.Close();  saveCount += 1;
        }
    }
}
