/*
 * Loads, saves and locks three monitoring grids, each backed by a header row in a "_Form" table
 * and, for two of them, by detail rows in a "_FinD" table linked through FormId and pos. A header
 * is found by SMO (comboBox1), two period pairs built from comboBox2–comboBox5, and a
 * VidPom/PodVidPom pair chosen from the name of the node selected in treeView1. For grids 25 and
 * 26, Graf prepares the grid, myselect reads the lock flag and copies detail rows into the backing
 * table's cells, save writes those cells back in one transaction, and zamok stores checkBox1 as
 * the lock flag. myselect10 reads only the lock flag, then fills dataGridView10 with sums of
 * dataGridView27 and dataGridView28. All methods share checkBox1, label7 and button1 as the lock
 * display and the save button, so the last method run decides their state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Extractor;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.POIFS.FileSystem;


namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Turns the selected node's name into a VidPom/PodVidPom pair, then stores checkBox1's
        /// state as the lock flag of the matching VostUderj_Form header. Names ending in "_ot" give
        /// VidPom 1, names ending in "_dt" give 2, "Uderj_smp" gives 3 with PodVidPom 0, and any
        /// other name leaves both codes at 0.
        /// </summary>
        private void zamok9_2()
        {
            // Both codes stay 0 when no branch below matches. The update then targets a header
            // with VidPom=0 and PodVidPom=0.
            int vidpom = 0;
            int podvidpom = 0;

            // Every comparison runs, but the names differ, so at most one branch sets the pair.
            // For example, "Uderj_d517_ds_disp_ot" yields 1 and 11.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { vidpom = 1; podvidpom = 2; };
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot") { vidpom = 1; podvidpom = 26; };
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot") { vidpom = 1; podvidpom = 4; };
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot") { vidpom = 1; podvidpom = 5; };
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot") { vidpom = 1; podvidpom = 6; };
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot") { vidpom = 1; podvidpom = 7; };
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot") { vidpom = 1; podvidpom = 8; };
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot") { vidpom = 1; podvidpom = 10; };
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot") { vidpom = 1; podvidpom = 11; };
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot") { vidpom = 1; podvidpom = 13; };
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot") { vidpom = 1; podvidpom = 14; };
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot") { vidpom = 1; podvidpom = 17; };
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot") { vidpom = 1; podvidpom = 18; };
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot") { vidpom = 1; podvidpom = 20; };
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot") { vidpom = 1; podvidpom = 21; };
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot") { vidpom = 1; podvidpom = 22; };
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot") { vidpom = 1; podvidpom = 25; };

            if (treeView1.SelectedNode.Name == "Uderj_amp_dt") { vidpom = 2; podvidpom = 1; };
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt") { vidpom = 2; podvidpom = 2; };
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt") { vidpom = 2; podvidpom = 4; };
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt") { vidpom = 2; podvidpom = 5; };
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt") { vidpom = 2; podvidpom = 6; };
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt") { vidpom = 2; podvidpom = 7; };
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt") { vidpom = 2; podvidpom = 8; };
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt") { vidpom = 2; podvidpom = 10; };
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt") { vidpom = 2; podvidpom = 11; };
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt") { vidpom = 2; podvidpom = 13; };
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt") { vidpom = 2; podvidpom = 14; };
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt") { vidpom = 2; podvidpom = 17; };
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt") { vidpom = 2; podvidpom = 18; };
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt") { vidpom = 2; podvidpom = 20; };
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt") { vidpom = 2; podvidpom = 21; };
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt") { vidpom = 2; podvidpom = 22; };
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt") { vidpom = 2; podvidpom = 25; };

            if (treeView1.SelectedNode.Name == "Uderj_smp") { vidpom = 3; podvidpom = 0; };

            // The "Vsego" nodes get their own PodVidPom codes (9, 12, 15, 16 here, and 19 and 23
            // below). These are separate from the codes of the single lines above.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") { vidpom = 1; podvidpom = 9; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") { vidpom = 1; podvidpom = 12; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") { vidpom = 1; podvidpom = 15; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") { vidpom = 1; podvidpom = 16; };

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt") { vidpom = 2; podvidpom = 9; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt") { vidpom = 2; podvidpom = 12; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt") { vidpom = 2; podvidpom = 15; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt") { vidpom = 2; podvidpom = 16; };

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") { vidpom = 1; podvidpom = 23; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt") { vidpom = 2; podvidpom = 23; };

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") { vidpom = 1; podvidpom = 19; };
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt") { vidpom = 2; podvidpom = 19; };



            try
            {
                // Each call opens its own connection from Form2.Server and the login and password
                // held by Form1. The 5-second connect timeout makes an unreachable server fail
                // quickly into the catch below.
                SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                conn.Open();
                // Checked.ToString() gives "True" or "False", which SQL Server converts to a bit.
                // Period parts come from the combo boxes: SelectedIndex is turned 1-based (index 0
                // gives 1), and years are parsed from text. Only SMO is bound as a parameter. When
                // no header matches all keys, nothing changes and no error is raised.
                SqlCommand cmd = new SqlCommand("update VostUderj_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + "and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
                cmd.ExecuteNonQuery();

                // The label and save button follow the checkbox only after the update has run. A
                // failure jumps to the message box and leaves them as they were.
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

                // Grey text marks a locked form, and black marks an unlocked one, matching what
                // myselect25 shows on load.
                dataGridView25.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                conn.Close();
            }
            catch (Exception err)
            {
                // Any failure is shown to the user instead of being thrown, including a year box
                // that does not parse as an integer.
                MessageBox.Show(err.Message);
            }




        }
        /// <summary>
        /// Binds dataGridView25 to deductionThirdMainTable through PrepareGrid. myselect25 and
        /// save25 then read and write that table's mycells.
        /// </summary>
        private void Graf25()
        {
            PrepareGrid(dataGridView25, deductionThirdMainTable);
        }

        /// <summary>
        /// Loads the VostUderjP form for the current selection into deductionThirdMainTable. It
        /// first reads the header's lock flag and sets checkbox, label, button and grid state from
        /// it. When a header exists, it then copies each detail row into the table.
        /// </summary>
        private void myselect25()
        {
            int vidpom = 0;
            int podvidpom = 0;

            // Only "Uderj_amp_ot" sets a pair here, (1, 1). Any other node queries with 0 and 0,
            // and the fill loop below copies nothing for it.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                vidpom = 1;
                podvidpom = 1;

            }

            //очистка*************************************
            deductionThirdMainTable.Clear();

            // Columns 2 and 3 are made editable again on every load, before the lock state decides
            // whether the whole grid is read-only.
            dataGridView25.Columns[2].ReadOnly = false;
            dataGridView25.Columns[3].ReadOnly = false;

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select zamok from VostUderjP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            // ExecuteScalar returns null when no header matches, and Convert.ToBoolean(null) gives
            // false. So o is false both for a missing header and for an unlocked one, and the "is
            // bool" test below tells the two apart.
            object zamocked = command.ExecuteScalar();
            bool o = Convert.ToBoolean(zamocked);

            // The handler is detached while the checkbox is set from the database, so setting
            // Checked here does not run checkBox1_CheckedChanged. It is attached again once
            // loading is done.
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);

            if (zamocked is bool)
            {
                button1.Enabled = !o;

                if (o)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true; for everyone else the
                    // grid becomes read-only.
                    dataGridView25.ReadOnly = !suser;
                    dataGridView25.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView25.ReadOnly = false;
                    dataGridView25.ForeColor = Color.Black;
                    label7.Text = " ";
                }


                // Detail rows join to their header through FormId and are filtered by the same
                // period, SMO and code pair as the lock query. This query is parameterised apart
                // from the two codes.
                SqlCommand zapros = new SqlCommand("select pos, VostUderjP, MEK, MEE, EKMP " +
                @"from VostUderjP_Form join VostUderjP_FinD on VostUderjP_Form.Id=VostUderjP_FinD.FormId " +
                @" where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
                zapros.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                zapros.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                zapros.Parameters.AddWithValue("@p5", comboBox1.Text);

                SqlDataReader reader = zapros.ExecuteReader();

                //цикл
                while (reader.Read())
                {

                    //линейки
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // pos counts data rows from zero, just after the header rows. With
                        // nHeaderRows 2, pos 0 lands in table row 2 and pos 3 in row 5. Reader
                        // columns 1 to 4 (VostUderjP, MEK, MEE, EKMP) go to table columns
                        // nHeaderColumns through nHeaderColumns+3; with nHeaderColumns 1,
                        // VostUderjP lands in column 1.
                        int row = reader.GetInt32(0) + deductionThirdMainTable.nHeaderRows;
                        for (int i = 1; i < reader.FieldCount; i++)
                        {
                            deductionThirdMainTable.mycells[row, i + deductionThirdMainTable.nHeaderColumns - 1].Value = reader[i];
                        }
                    }
                }

                // The reader must be closed before the connection is closed below, and before any
                // other command runs on this connection.
                reader.Close();
            }
            else
            {
                // No header exists, so the form reads as never filled: it is unlocked and
                // editable, with an empty table.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView25.ReadOnly = false;
                dataGridView25.ForeColor = Color.Black;
                deductionThirdMainTable.Clear();
            }
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);

            // Invalidate repaints the grid so the values just written into the table's cells are
            // shown.
            dataGridView25.Invalidate();
            conn.Close();
        }

        /// <summary>
        /// Writes deductionThirdMainTable back as a VostUderjP form. The header is looked up first.
        /// When it exists, only the detail rows are updated; otherwise a header is inserted with
        /// the current lock state, and the detail rows are inserted under its new Id.
        /// </summary>
        private void save25()
        {
            int vidpom = 0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                vidpom = 1;
                podvidpom = 1;

            }
            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // This lookup runs before the transaction begins, so it is not part of it.
            SqlCommand command = new SqlCommand("select Id from VostUderjP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            int formId = 0;
            // An existing header's Id comes back as a boxed int. A missing header gives null,
            // which takes the insert branch.
            object id = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            SqlCommand zapros = new SqlCommand("", conn, tr);





            if (id is int)
            {
                // On this path the header row, including its lock flag, is not written. Only the
                // four values of each detail row, matched by pos and FormId, change.
                zapros.CommandText = "update VostUderjP_FinD set VostUderjP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                formId = (int)id;
            }
            else
            {
                // SCOPE_IDENTITY() returns the Id generated by this insert in this scope. It comes
                // back as a decimal, hence Convert.ToInt32 below.
                zapros.CommandText = "INSERT INTO VostUderjP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                zapros.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                zapros.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                zapros.Parameters.AddWithValue("@p5", comboBox1.Text);
                zapros.Parameters.AddWithValue("@p6", vidpom);
                zapros.Parameters.AddWithValue("@p7", podvidpom);
                zapros.Parameters.AddWithValue("@p8", checkBox1.Checked);

                formId = Convert.ToInt32(zapros.ExecuteScalar());
                // A fresh command on the same transaction is needed here. The old one already
                // holds @p1 to @p8 for the header, which would clash with the detail parameters
                // added below.
                zapros = new SqlCommand("", conn, tr);
                zapros.CommandText = "INSERT INTO VostUderjP_FinD (pos, VostUderjP, MEK, MEE, EKMP, formID)" +
                "VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";

            }



            // Parameter order matters: @ps is index 0 and @p1 to @p4 are indexes 1 to 4, which the
            // index arithmetic in the loop relies on. @fi is index 5 and keeps the same value for
            // every row.
            zapros.Parameters.Add("@ps", SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
            {
                zapros.Parameters.Add("@p" + i, SqlDbType.Decimal);
            }
            zapros.Parameters.AddWithValue("@fi", formId);

            //линейки
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                // One statement runs per table row, with pos = row - nHeaderRows. This is the
                // inverse of the load mapping: table row 2 with nHeaderRows 2 is saved as pos 0.
                for (int r = deductionThirdMainTable.nHeaderRows; r < deductionThirdMainTable.nTotalRows; r++)
                {
                    zapros.Parameters[0].Value = r - deductionThirdMainTable.nHeaderRows;

                    for (int c = deductionThirdMainTable.nHeaderColumns; c < deductionThirdMainTable.nTotalColumns; c++)
                    {
                        object ob = deductionThirdMainTable.mycells[r, c].Value;
                        // Column c fills parameter c - nHeaderColumns + 1. With nHeaderColumns 1,
                        // column 1 fills @p1 (VostUderjP) and column 4 fills @p4 (EKMP). The
                        // mapping holds for four data columns past the headers. An empty cell is
                        // written as 0.
                        zapros.Parameters[c - deductionThirdMainTable.nHeaderColumns + 1].Value = ob ?? (object)0;
                    }

                    zapros.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // After a commit or a lost connection, tr.Connection is null and Rollback would
                // throw, so the check lets the original exception through. The connection is
                // closed and the error rethrown to the caller, so nothing is stored.
                if (tr.Connection != null) tr.Rollback();
                conn.Close();
                throw;
            }
            conn.Close();
            // saveCount grows only after a committed save, since any failure leaves through the
            // rethrow above.
            saveCount += 1;
        }

        /// <summary>
        /// Performs the same lock update as zamok9_2, but on VostUderjP_Form and only with the
        /// "Uderj_amp_ot" pair (1, 1). Other nodes target codes 0 and 0.
        /// </summary>
        private void zamok25()
        {
            try
            {
                int vidpom = 0;
                int podvidpom = 0;

                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                {
                    vidpom = 1;
                    podvidpom = 1;

                }
                SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                conn.Open();
                // The lock flag goes into the header only. This update changes nothing until
                // save25 has created the header for this selection.
                SqlCommand cmd = new SqlCommand("update VostUderjP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + "and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
                cmd.ExecuteNonQuery();

                // The label and button change only after ExecuteNonQuery returned. An exception
                // skips straight to the message box.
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

                // Only dataGridView25 is greyed here; its ReadOnly state is left as the last load
                // set it.
                dataGridView25.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                conn.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }




        }



        /// <summary>
        /// Binds dataGridView26 to deductionThirdTotalTable through PrepareGrid, for use by
        /// myselect26 and save26.
        /// </summary>
        private void Graf26()
        {
            PrepareGrid(dataGridView26, deductionThirdTotalTable);
        }

        /// <summary>
        /// Mirrors myselect25 against VostUderjNP_Form and VostUderjNP_FinD, filling
        /// deductionThirdTotalTable shown in dataGridView26. Lock handling and the pos-to-row
        /// mapping are the same.
        /// </summary>
        private void myselect26()
        {
            int vidpom = 0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                vidpom = 1;
                podvidpom = 1;

            }

            //очистка*************************************
            deductionThirdTotalTable.Clear();

            dataGridView26.Columns[2].ReadOnly = false;
            dataGridView26.Columns[3].ReadOnly = false;

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select zamok from VostUderjNP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            // Null here means no VostUderjNP header for this selection. It converts to false but
            // fails the "is bool" test below, so the never-filled branch runs.
            object zamocked = command.ExecuteScalar();
            bool o = Convert.ToBoolean(zamocked);

            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);

            // The checkbox handler was detached just above and is attached again only after both
            // branches finish.
            if (zamocked is bool)
            {
                button1.Enabled = !o;

                if (o)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView26.ReadOnly = !suser;
                    dataGridView26.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView26.ReadOnly = false;
                    dataGridView26.ForeColor = Color.Black;
                    label7.Text = " ";
                }


                SqlCommand zapros = new SqlCommand("select pos, VostUderjNP, MEK, MEE, EKMP " +
                @"from VostUderjNP_Form join VostUderjNP_FinD on VostUderjNP_Form.Id=VostUderjNP_FinD.FormId " +
                @" where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
                zapros.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                zapros.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                zapros.Parameters.AddWithValue("@p5", comboBox1.Text);

                SqlDataReader reader = zapros.ExecuteReader();

                //цикл
                while (reader.Read())
                {

                    //линейки
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // pos 0 maps to the first row after the header rows. Reader column i maps
                        // to table column i + nHeaderColumns - 1; with nHeaderColumns 1, MEK
                        // (reader column 2) lands in column 2.
                        int row = reader.GetInt32(0) + deductionThirdTotalTable.nHeaderRows;
                        for (int i = 1; i < reader.FieldCount; i++)
                        {
                            deductionThirdTotalTable.mycells[row, i + deductionThirdTotalTable.nHeaderColumns - 1].Value = reader[i];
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
                dataGridView26.ReadOnly = false;
                dataGridView26.ForeColor = Color.Black;
                deductionThirdTotalTable.Clear();
            }
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);

            dataGridView26.Invalidate();
            conn.Close();
        }

        /// <summary>
        /// Mirrors save25 on the VostUderjNP tables and deductionThirdTotalTable. It updates
        /// details when the header exists and otherwise inserts header and details in one
        /// transaction.
        /// </summary>
        private void save26()
        {
            int vidpom = 0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                vidpom = 1;
                podvidpom = 1;

            }
            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select Id from VostUderjNP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            int formId = 0;
            object id = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            SqlCommand zapros = new SqlCommand("", conn, tr);





            // A boxed int means the header exists. Null sends the save down the insert path that
            // creates it.
            if (id is int)
            {
                zapros.CommandText = "update VostUderjNP_FinD set VostUderjNP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                formId = (int)id;
            }
            else
            {
                zapros.CommandText = "INSERT INTO VostUderjNP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                zapros.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                zapros.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                zapros.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                zapros.Parameters.AddWithValue("@p5", comboBox1.Text);
                zapros.Parameters.AddWithValue("@p6", vidpom);
                zapros.Parameters.AddWithValue("@p7", podvidpom);
                zapros.Parameters.AddWithValue("@p8", checkBox1.Checked);

                // ExecuteScalar returns the result of the trailing SELECT SCOPE_IDENTITY(), which
                // is the new header's Id.
                formId = Convert.ToInt32(zapros.ExecuteScalar());
                zapros = new SqlCommand("", conn, tr);
                zapros.CommandText = "INSERT INTO VostUderjNP_FinD (pos, VostUderjNP, MEK, MEE, EKMP, formID)" +
                "VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";

            }



            zapros.Parameters.Add("@ps", SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
            {
                zapros.Parameters.Add("@p" + i, SqlDbType.Decimal);
            }
            zapros.Parameters.AddWithValue("@fi", formId);

            //линейки
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int r = deductionThirdTotalTable.nHeaderRows; r < deductionThirdTotalTable.nTotalRows; r++)
                {
                    zapros.Parameters[0].Value = r - deductionThirdTotalTable.nHeaderRows;

                    for (int c = deductionThirdTotalTable.nHeaderColumns; c < deductionThirdTotalTable.nTotalColumns; c++)
                    {
                        object ob = deductionThirdTotalTable.mycells[r, c].Value;
                        // Cells map to @p1..@p4 by their offset past nHeaderColumns. A null cell
                        // is stored as 0, so an untouched row is saved as zeros rather than
                        // skipped.
                        zapros.Parameters[c - deductionThirdTotalTable.nHeaderColumns + 1].Value = ob ?? (object)0;
                    }

                    zapros.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // Rollback runs only while the transaction is still bound to a connection. The
                // exception is then rethrown, so saveCount below is not incremented.
                if (tr.Connection != null) tr.Rollback();
                conn.Close();
                throw;
            }
            conn.Close();
            saveCount += 1;
        }

        /// <summary>
        /// Stores checkBox1 as the lock flag of the matching VostUderjNP_Form header and updates
        /// label7, button1 and the text colour of dataGridView26 to match.
        /// </summary>
        private void zamok26()
        {
            try
            {
                int vidpom = 0;
                int podvidpom = 0;

                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                {
                    vidpom = 1;
                    podvidpom = 1;

                }
                SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                conn.Open();
                // "True"/"False" text is converted by SQL Server to the bit column. Keys other
                // than SMO are written into the statement text.
                SqlCommand cmd = new SqlCommand("update VostUderjNP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + "and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
                cmd.ExecuteNonQuery();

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

                dataGridView26.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                conn.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }

        /// <summary>
        /// Binds dataGridView10 to ambulatoryTable through PrepareGrid.
        /// </summary>
        private void Graf10()
        {
            PrepareGrid(dataGridView10, ambulatoryTable);
        }

        /// <summary>
        /// Sets checkbox, label and button from the VostShtraf_Form lock flag. It then fills
        /// dataGridView10 with cell-by-cell sums of dataGridView27 and dataGridView28 and leaves
        /// the grid read-only. No detail rows are read.
        /// </summary>
        private void myselect10()
        {
            int vidpom = 0;
            int podvidpom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                vidpom = 1;
                podvidpom = 1;

            }
            // Unlike the other loaders, this one also recognises "Uderj_stmp_ot", with the pair
            // (1, 2).
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot") { vidpom = 1; podvidpom = 2; }

            //очистка*************************************
            ambulatoryTable.Clear();
            deductionFourthSubTable.Clear();

            dataGridView10.Columns[2].ReadOnly = false;
            dataGridView10.Columns[3].ReadOnly = false;

            // The default cell colour is set on the cell style, separately from the grid's
            // ForeColor set by the lock branch below.
            dataGridView10.DefaultCellStyle.ForeColor = Color.DarkSlateGray;

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select zamok from VostShtraf_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + (Convert.ToInt32(comboBox4.Text)) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + (Convert.ToInt32(comboBox5.Text)) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            object zamocked = command.ExecuteScalar();
            bool o = Convert.ToBoolean(zamocked);

            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);

            // When no VostShtraf_Form row exists, the form is shown as never filled.
            if (zamocked is bool)
            {
                button1.Enabled = !o;

                if (o)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView10.ReadOnly = !suser;
                    dataGridView10.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView10.ReadOnly = false;
                    dataGridView10.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // The null scalar of a missing header is handed to ShowLock together with the
                // grid, in place of the never-filled branch used by the other loaders.
                ShowLock(zamocked, dataGridView10);
            }
            conn.Close();
            // The handler is reattached only after the connection is closed, so the lock display
            // above never triggers it.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;

            // The table is cleared again after the lock step, so the sums below are written over
            // empty cells.
            ambulatoryTable.Clear();

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                // The loops start at 1, skipping row 0 and column 0, and take their bounds from
                // ambulatoryTable. Each cell becomes the value from grid 27 plus the value from
                // grid 28 at the same position; for example, 100 and 25.5 give 125.5.
                // Convert.ToDecimal of null gives 0, so an empty source cell counts as zero.
                for (int i = 1; i < ambulatoryTable.nTotalRows; i++)
                {
                    for (int j = 1; j < ambulatoryTable.nTotalColumns; j++)
                    {
                        dataGridView10.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView27.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView28.Rows[i].Cells[j].Value);
                    }
                }
            }

            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                // For "Uderj_stmp_ot", the bounds come from deductionFourthSubTable instead, while
                // the sums still go into dataGridView10.
                for (int i = 1; i < deductionFourthSubTable.nTotalRows; i++)
                {
                    for (int j = 1; j < deductionFourthSubTable.nTotalColumns; j++)
                    {
                        dataGridView10.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView27.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView28.Rows[i].Cells[j].Value);
                    }
                }
            }


            dataGridView10.Invalidate();
            // This is set last, so the grid stays read-only whatever the lock branch chose above,
            // even for suser. Its values are derived sums rather than typed input.
            dataGridView10.ReadOnly = true;

        }





    }
}
