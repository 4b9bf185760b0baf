/*
 * Loads, saves and locks several deduction forms in SQL Server for the current SMO (comboBox1),
 * the two month/year pairs (comboBox2 to comboBox5) and a vidpom/podvidpom pair taken from the
 * selected tree node. Each myselect method reads a form's zamok flag, sets checkBox1, button1,
 * label7 and the grid state from it, and then loads detail values into a table object. The
 * matching save method writes that table back in one transaction, and each zamok method writes
 * checkBox1 back as the lock flag. myselect9 reads only a lock flag and fills its grid with the
 * sums of two other grids. While loading, the checkBox1 handler is detached so that setting the
 * box from data does not run it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.SqlClient;
using System.Threading;
using System.Security;
using NPOI.HPSF;
using NPOI.HSSF;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS;
using NPOI.Util;
using NPOI.SS.Util;
 
namespace FinancialMonitoring
{
    public partial class MonitoringForm: Form
    {
        /// <summary>
        /// Turns the selected tree node name into a vidpom/podvidpom pair. It then writes
        /// checkBox1's state as the zamok flag of the matching Shtrafi_Form row and shows the new
        /// state in label7, button1 and the colour of dataGridView23.
        /// </summary>
        private void zamok8_2()
{
    // Both stay 0 when the node name matches none of the names below. The update then targets rows
    // whose VidPom and PodVidPom are 0.
    int vidpom = 0;
    int podvidpom = 0;


    // Each name is tested by its own if, not else-if, but all the names differ, so at most one
    // branch sets the pair. Where a name has both an _ot and a _dt form, _ot gives vidpom 1 and
    // _dt gives vidpom 2, with the same podvidpom. For example, Uderj_prSt_dst_ot gives (1, 4) and
    // Uderj_prSt_dst_dt gives (2, 4).
    if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
    {
        vidpom = 1; podvidpom = 2;
    }
    if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
    {
        vidpom = 1; podvidpom = 26;
    }
    if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
    {
        vidpom = 1; podvidpom = 4;
    }
    if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
    {
        vidpom = 1; podvidpom = 5;
    }
    if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
    {
        vidpom = 1; podvidpom = 6;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
    {
        vidpom = 1; podvidpom = 7;
    }
    if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot")
    {
        vidpom = 1; podvidpom = 8;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
    {
        vidpom = 1; podvidpom = 10;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
    {
        vidpom = 1; podvidpom = 11;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
    {
        vidpom = 1; podvidpom = 13;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
    {
        vidpom = 1; podvidpom = 14;
    }
    if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
    {
        vidpom = 1; podvidpom = 17;
    }
    if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
    {
        vidpom = 1; podvidpom = 18;
    }
    if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
    {
        vidpom = 1; podvidpom = 20;
    }
    if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
    {
        vidpom = 1; podvidpom = 21;
    }
    if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
    {
        vidpom = 1; podvidpom = 22;
    }
    if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
    {
        vidpom = 1; podvidpom = 25;
    }


    if (treeView1.SelectedNode.Name == "Uderj_amp_dt")
    {
        vidpom = 2; podvidpom = 1;
    }
    if (treeView1.SelectedNode.Name == "Uderj_stmp_dt")
    {
        vidpom = 2; podvidpom = 2;
    }
    if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
    {
        vidpom = 2; podvidpom = 4;
    }
    if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
    {
        vidpom = 2; podvidpom = 5;
    }
    if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
    {
        vidpom = 2; podvidpom = 6;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
    {
        vidpom = 2; podvidpom = 7;
    }
    if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
    {
        vidpom = 2; podvidpom = 8;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
    {
        vidpom = 2; podvidpom = 10;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
    {
        vidpom = 2; podvidpom = 11;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
    {
        vidpom = 2; podvidpom = 13;
    }
    if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
    {
        vidpom = 2; podvidpom = 14;
    }
    if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
    {
        vidpom = 2; podvidpom = 17;
    }
    if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
    {
        vidpom = 2; podvidpom = 18;
    }
    if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
    {
        vidpom = 2; podvidpom = 20;
    }
    if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
    {
        vidpom = 2; podvidpom = 21;
    }
    if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
    {
        vidpom = 2; podvidpom = 22;
    }
    if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
    {
        vidpom = 2; podvidpom = 25;
    }

    // Uderj_smp is the only name with neither an _ot nor a _dt ending, and the only one giving
    // vidpom 3.
    if (treeView1.SelectedNode.Name == "Uderj_smp")
    {
        vidpom = 3; podvidpom = 0;
    }

    // The Vsego codes sit just after those of the nodes they follow. Uderj_Vsego_vn_disp_ot gives
    // 9, after 7 and 8 for Uderj_Ie_vn_disp_ot and Uderj_IIe_vn_disp_ot. Uderj_Vsego_ds_disp_ot
    // gives 12, after 10 and 11.
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
    {
        vidpom = 1; podvidpom = 9;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
    {
        vidpom = 1; podvidpom = 12;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
    {
        vidpom = 1; podvidpom = 15;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
    {
        vidpom = 1; podvidpom = 16;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
    {
        vidpom = 2; podvidpom = 9;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
    {
        vidpom = 2; podvidpom = 12;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
    {
        vidpom = 2; podvidpom = 15;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
    {
        vidpom = 2; podvidpom = 16;
    }


    if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
    {
        vidpom = 1; podvidpom = 23;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
    {
        vidpom = 2; podvidpom = 23;
    }


    if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
    {
        vidpom = 1; podvidpom = 19;
    }
    if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
    {
        vidpom = 2; podvidpom = 19;
    }

    // Any failure is caught and shown in a message box, and label7, button1 and the grid colour
    // are then left unchanged. Failures include a server that does not answer within the
    // five-second Connect Timeout and year text that is not a number.
    try
    {
        // The connection string is built from Form2.Server and the login and password fields on
        // Form1, against the FinMon_ catalog. Every method in this part builds the same string
        // again.
        SqlConnection mySqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
        mySqlConnection.Open();
        // Month values are combo indexes plus one, so the first entry becomes 1. Years are parsed
        // from the combo text. The flag is written as the text of checkBox1.Checked, which is True
        // or False. Only the SMO value goes in as a parameter.
        SqlCommand blockcommand = new SqlCommand(@"update Shtrafi_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
        blockcommand.Parameters.AddWithValue("@smo", comboBox1.Text);
        // If no form row matches, nothing is changed in the database, yet the controls below still
        // change to match the checkbox.
        blockcommand.ExecuteNonQuery();
        // A locked form disables button1 and the label reads that the form is locked. Unlocking
        // enables button1 again, and the label reads that the form is unlocked.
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
        dataGridView23.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
        mySqlConnection.Close();
    }
    catch (Exception ex)
    {
        MessageBox.Show(ex.Message);
    }
}

        /// <summary>
        /// Pairs dataGridView23 with deductionSecondMainTable through PrepareGrid. myselect23 and
        /// save23 then read and write that table's mycells, within its nHeaderRows, nHeaderColumns,
        /// nTotalRows and nTotalColumns bounds.
        /// </summary>
        private void Graf23()
        {
            PrepareGrid(dataGridView23, deductionSecondMainTable);
        }

        /// <summary>
        /// Loads the ShtrafiP form for the current SMO, months and years. The zamok flag comes
        /// first and decides checkBox1, button1, label7 and whether dataGridView23 can be edited.
        /// The detail rows then fill deductionSecondMainTable. Only the Uderj_amp_ot node gets the
        /// pair (1, 1). Any other node queries with (0, 0) and fills no cells even when rows come
        /// back.
        /// </summary>
        private void myselect23()
        {
            int vidpom=0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            { vidpom = 1; podvidpom = 1; }

            // The table is emptied first, so no values from the previous selection remain when the
            // query returns fewer rows or none.
            deductionSecondMainTable.Clear();
            // Columns 2 and 3 are made editable here. Setting the whole grid's ReadOnly to true
            // below still makes every cell read-only for a locked form.
            dataGridView23.Columns[2].ReadOnly = false;
            dataGridView23.Columns[3].ReadOnly = false;

            SqlConnection mySqlConnection = new SqlConnection(Form2.Server +";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand blockselect = new SqlCommand(@"select zamok from ShtrafiP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
            blockselect.Parameters.AddWithValue("@smo", comboBox1.Text);
            mySqlConnection.Open();
            // ExecuteScalar returns null when no form row matches, and Convert.ToBoolean turns
            // null into false. zamokok is therefore false both for an unlocked form and for a
            // missing one, and the is Boolean test below tells those two cases apart.
            object zamok = blockselect.ExecuteScalar();



            bool zamokok = Convert.ToBoolean(zamok);
            // The handler is detached while checkBox1 is set from the database, so these
            // assignments do not run checkBox1_CheckedChanged. It is attached again after both
            // branches.
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            if (zamok is Boolean)
            {
                // A locked form disables button1 and greys the grid. The grid stays editable only
                // when suser is true, and otherwise it becomes read-only.
                button1.Enabled = !zamokok;
                if (zamokok == true)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView23.ReadOnly = !suser;
                    dataGridView23.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView23.ReadOnly = false;
                    dataGridView23.ForeColor = Color.Black;
                    label7.Text = " ";
                }

                   
                // Detail rows are joined to their form through FormId and filtered by the same
                // keys as the lock query, here passed as @p1 to @p5.
                SqlCommand mySqlCommand1 = new SqlCommand(@"select pos, ShtrafiP, MEK, MEE, EKMP 
                                from ShtrafiP_Form join ShtrafiP_FinD on ShtrafiP_Form.Id=ShtrafiP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
                mySqlCommand1.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                mySqlCommand1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mySqlCommand1.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                mySqlCommand1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mySqlCommand1.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader sReader = mySqlCommand1.ExecuteReader();
                while (sReader.Read())
                {
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // pos plus the header row count gives the grid row; with two header rows,
                        // pos 3 lands in row 5. Reader columns 1 to 4 (ShtrafiP, MEK, MEE, EKMP)
                        // fill the data columns from nHeaderColumns onward, so t = 1 goes to
                        // column nHeaderColumns.
                        int year = sReader.GetInt32(0) + deductionSecondMainTable.nHeaderRows;
                        for (int t = 1; t < sReader.FieldCount; t++)
                        {
                            deductionSecondMainTable.mycells[year, t + deductionSecondMainTable.nHeaderColumns - 1].Value = sReader[t];
                        }
                    }
                }
                sReader.Close();
            }
            else
            {
                // With no form row, the label says the form was never filled, and the checkbox,
                // button and grid are reset to the editable, unlocked state.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView23.ReadOnly = false;
                dataGridView23.ForeColor = Color.Black;
                deductionSecondMainTable.Clear();
            }
            checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);

            // Repaints the grid so the values just written into the table show.
            dataGridView23.Invalidate();
            mySqlConnection.Close();
        }

        /// <summary>
        /// Saves deductionSecondMainTable as ShtrafiP detail rows. It looks up the form Id for the
        /// current keys. If the form exists, each row updates its detail by pos and FormId.
        /// Otherwise a form row is inserted with checkBox1 as its zamok, and new detail rows go
        /// under the new Id. saveCount grows only after a commit.
        /// </summary>
        private void save23()
        {

            int vidpom = 0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            { vidpom = 1; podvidpom = 1; }

            SqlConnection mySqlConnection = new SqlConnection(Form2.Server +";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand mySqlCommand = new SqlCommand(@"select Id from ShtrafiP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
            mySqlCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            mySqlConnection.Open();
            // This runs before the transaction starts. An Int32 result means the form exists,
            // while null means it must be created.
            object ID = mySqlCommand.ExecuteScalar();

            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = mySqlConnection.BeginTransaction();
            try
            {
            // The command starts with empty text and takes its SQL from whichever branch runs.
            SqlCommand mySqlFCommand = new SqlCommand("", mySqlConnection, tr);

            int FormID;
            if (ID is Int32)
            {
                mySqlFCommand.CommandText = "update ShtrafiP_FinD set ShtrafiP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                // On this path the form row itself, including its zamok flag, is left as it is,
                // and only detail values change.
                FormID = (Int32)ID;
            }
            else
            {
                // SCOPE_IDENTITY returns the new Id as a decimal, so Convert.ToInt32 is needed to
                // read it.
                mySqlFCommand.CommandText = "INSERT INTO ShtrafiP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podVidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                mySqlFCommand.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                mySqlFCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mySqlFCommand.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                mySqlFCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mySqlFCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                mySqlFCommand.Parameters.AddWithValue("@p6", vidpom);
                mySqlFCommand.Parameters.AddWithValue("@p7", podvidpom);
                mySqlFCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                FormID = Convert.ToInt32(mySqlFCommand.ExecuteScalar());

                // A fresh command is used because the old one already holds @p1 to @p8 for the
                // form insert. The detail insert reuses the names @p1 to @p4 with other meanings
                // and needs an empty parameter list.
                mySqlFCommand = new SqlCommand("", mySqlConnection, tr);
                mySqlFCommand.CommandText = "INSERT INTO ShtrafiP_FinD (pos, ShtrafiP, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }

            // Order matters because the loop below sets values by index. @ps is index 0, @p1 to
            // @p4 are indexes 1 to 4 and @fi is index 5, on both paths.
            mySqlFCommand.Parameters.Add("@ps", SqlDbType.Int);

            for (int t = 1; t <= 4; t++)
            {
                mySqlFCommand.Parameters.Add("@p" + t.ToString(), SqlDbType.Decimal);
            }

            mySqlFCommand.Parameters.AddWithValue("@fi", FormID);

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                // Each grid row below the header becomes one statement. Row nHeaderRows is pos 0
                // and the next row is pos 1, the reverse of the mapping in myselect23.
                for (int i = deductionSecondMainTable.nHeaderRows; i < deductionSecondMainTable.nTotalRows; i++)
                {
                    mySqlFCommand.Parameters[0].Value = i - deductionSecondMainTable.nHeaderRows;
                    for (int j = deductionSecondMainTable.nHeaderColumns; j < deductionSecondMainTable.nTotalColumns; j++)
                    {
                        object value = deductionSecondMainTable.mycells[i, j].Value;

                        // Data column nHeaderColumns goes to index 1 (@p1), the next column to
                        // @p2, and so on. An empty cell is sent as 0, so it reads back as 0 on the
                        // next load.
                        mySqlFCommand.Parameters[j - deductionSecondMainTable.nHeaderColumns + 1].Value = value ?? 0;
                    }

                    mySqlFCommand.ExecuteNonQuery();
                }
            }

            // The commit runs only after every row has been written. An exception from any
            // statement skips it and goes to the rollback.
            tr.Commit();
            }
            catch
            {
                // Rollback is called only while tr.Connection is still set, that is, while the
                // transaction can still be rolled back. The exception is then rethrown to the
                // caller, so saveCount is not incremented.
                if (tr.Connection != null) tr.Rollback();
                mySqlConnection.Close();
                throw;
            }
            mySqlConnection.Close();

            saveCount++;
        }

        /// <summary>
        /// Writes checkBox1's state as the zamok flag of the ShtrafiP_Form row for the current
        /// keys. The key pair is (1, 1) for Uderj_amp_ot and (0, 0) otherwise, the same as
        /// myselect23 and save23. The lock state is then shown on label7, button1 and
        /// dataGridView23, and errors are shown in a message box.
        /// </summary>
        private void zamok23()
        {
            try
            {
                int vidpom = 0;
                int podvidpom = 0;

                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                { vidpom = 1; podvidpom = 1; }


                SqlConnection mySqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                mySqlConnection.Open();
                SqlCommand blockcommand = new SqlCommand(@"update ShtrafiP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
                blockcommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                blockcommand.ExecuteNonQuery();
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
                dataGridView23.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                mySqlConnection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Pairs dataGridView24 with deductionSecondTotalTable, the table that myselect24 fills and
        /// save24 writes.
        /// </summary>
        private void Graf24()
        {
            PrepareGrid(dataGridView24, deductionSecondTotalTable);
        }

        /// <summary>
        /// Follows the same steps as myselect23 for the ShtrafiNP tables, filling
        /// deductionSecondTotalTable and controlling dataGridView24. Reader column 1 is ShtrafiNP
        /// instead of ShtrafiP. Cells are again filled only for Uderj_amp_ot.
        /// </summary>
        private void myselect24()
        {
            int vidpom = 0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            { vidpom = 1; podvidpom = 1; }

            deductionSecondTotalTable.Clear();
            dataGridView24.Columns[2].ReadOnly = false;
            dataGridView24.Columns[3].ReadOnly = false;

            SqlConnection mySqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            SqlCommand blockselect = new SqlCommand(@"select zamok from ShtrafiNP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
            blockselect.Parameters.AddWithValue("@smo", comboBox1.Text);
            // With no ShtrafiNP_Form row, the scalar is null, zamokok is false and the not-filled
            // branch runs.
            mySqlConnection.Open();
            object zamok = blockselect.ExecuteScalar();


            bool zamokok = Convert.ToBoolean(zamok);
            checkBox1.CheckedChanged -= new System.EventHandler(checkBox1_CheckedChanged);
            if (zamok is Boolean)
            {
                button1.Enabled = !zamokok;
                if (zamokok == true)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView24.ReadOnly = !suser;
                    dataGridView24.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView24.ReadOnly = false;
                    dataGridView24.ForeColor = Color.Black;
                    label7.Text = " ";
                }


                SqlCommand mySqlCommand1 = new SqlCommand(@"select pos, ShtrafiNP, MEK, MEE, EKMP 
                                from ShtrafiNP_Form join ShtrafiNP_FinD on ShtrafiNP_Form.Id=ShtrafiNP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
                mySqlCommand1.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                mySqlCommand1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mySqlCommand1.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                mySqlCommand1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mySqlCommand1.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader sReader = mySqlCommand1.ExecuteReader();
                while (sReader.Read())
                {
                    if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                    {
                        // Same mapping as in myselect23: the row is pos plus the header rows, and
                        // reader columns 1 to 4 fill the data columns from nHeaderColumns onward.
                        int year = sReader.GetInt32(0) + deductionSecondTotalTable.nHeaderRows;
                        for (int t = 1; t < sReader.FieldCount; t++)
                        {
                            deductionSecondTotalTable.mycells[year, t + deductionSecondTotalTable.nHeaderColumns - 1].Value = sReader[t];
                        }
                    }
                }
                sReader.Close();
            }
            else
            {
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView24.ReadOnly = false;
                dataGridView24.ForeColor = Color.Black;
                deductionSecondTotalTable.Clear();
            }
            checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);

            dataGridView24.Invalidate();
            mySqlConnection.Close();
        }

        /// <summary>
        /// Follows the same steps as save23 for ShtrafiNP_Form and ShtrafiNP_FinD, reading values
        /// from deductionSecondTotalTable. Rows are written only for Uderj_amp_ot, inside one
        /// transaction that is rolled back and rethrown on failure.
        /// </summary>
        private void save24()
        {

            int vidpom = 0;
            int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            { vidpom = 1; podvidpom = 1; }

            SqlConnection mySqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand mySqlCommand = new SqlCommand(@"select Id from ShtrafiNP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
            mySqlCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            mySqlConnection.Open();
            object ID = mySqlCommand.ExecuteScalar();

            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = mySqlConnection.BeginTransaction();
            try
            {
            SqlCommand mySqlFCommand = new SqlCommand("", mySqlConnection, tr);

            int FormID;
            // An existing form Id leads to updates of its detail rows. A null result leads to a
            // form insert followed by detail inserts under the new identity.
            if (ID is Int32)
            {
                mySqlFCommand.CommandText = "update ShtrafiNP_FinD set ShtrafiNP=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                FormID = (Int32)ID;
            }
            else
            {
                mySqlFCommand.CommandText = "INSERT INTO ShtrafiNP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                mySqlFCommand.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                mySqlFCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                mySqlFCommand.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                mySqlFCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                mySqlFCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                mySqlFCommand.Parameters.AddWithValue("@p6", vidpom);
                mySqlFCommand.Parameters.AddWithValue("@p7", podvidpom);
                mySqlFCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                FormID = Convert.ToInt32(mySqlFCommand.ExecuteScalar());

                mySqlFCommand = new SqlCommand("", mySqlConnection, tr);
                mySqlFCommand.CommandText = "INSERT INTO ShtrafiNP_FinD (pos, ShtrafiNP, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }

            mySqlFCommand.Parameters.Add("@ps", SqlDbType.Int);

            for (int t = 1; t <= 4; t++)
            {
                mySqlFCommand.Parameters.Add("@p" + t.ToString(), SqlDbType.Decimal);
            }

            mySqlFCommand.Parameters.AddWithValue("@fi", FormID);

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = deductionSecondTotalTable.nHeaderRows; i < deductionSecondTotalTable.nTotalRows; i++)
                {
                    // Grid row nHeaderRows is stored as pos 0, matching the read mapping in
                    // myselect24.
                    mySqlFCommand.Parameters[0].Value = i - deductionSecondTotalTable.nHeaderRows;
                    for (int j = deductionSecondTotalTable.nHeaderColumns; j < deductionSecondTotalTable.nTotalColumns; j++)
                    {
                        object value = deductionSecondTotalTable.mycells[i, j].Value;

                        // Data columns fill @p1 onward in order, and empty cells are stored as 0.
                        mySqlFCommand.Parameters[j - deductionSecondTotalTable.nHeaderColumns + 1].Value = value ?? 0;
                    }

                    mySqlFCommand.ExecuteNonQuery();
                }
            }

            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                mySqlConnection.Close();
                throw;
            }
            mySqlConnection.Close();

            saveCount++;
        }

        /// <summary>
        /// Writes checkBox1's state as the zamok flag of the ShtrafiNP_Form row for the current
        /// keys. It then shows the lock state on label7, button1 and dataGridView24, and shows
        /// errors in a message box.
        /// </summary>
        private void zamok24()
        {
            try
            {
                int vidpom = 0;
                int podvidpom = 0;

                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                { vidpom = 1; podvidpom = 1; }


                SqlConnection mySqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                mySqlConnection.Open();
                SqlCommand blockcommand = new SqlCommand(@"update ShtrafiNP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
                blockcommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                blockcommand.ExecuteNonQuery();
                if (checkBox1.Checked == true)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована"; button1.Enabled = true;
                }
                dataGridView24.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                mySqlConnection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Pairs dataGridView9 with MainReportGrid. The size of MainReportGrid bounds the summing
        /// loop in myselect9 for the Uderj_amp_ot node.
        /// </summary>
        private void Graf9()
        {
            PrepareGrid(dataGridView9, MainReportGrid);
            
        }

        /// <summary>
        /// Reads the VostUderj_Form lock flag to set checkBox1, button1, label7 and the grid state.
        /// It then fills dataGridView9 with the cell-by-cell sum of dataGridView25 and
        /// dataGridView26. It loads no detail rows from the database.
        /// </summary>
        private void myselect9()
        {

            int vidpom = 0;
            int podvidpom = 0;

            // Two nodes are recognised here: Uderj_amp_ot gives (1, 1) and Uderj_stmp_ot gives (1,
            // 2). Any other node gives (0, 0) and leaves the sums unfilled.
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            { vidpom = 1; podvidpom = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            { vidpom = 1; podvidpom = 2; }
            // Both report tables are cleared, and which one bounds the summing loop depends on the
            // node.
            MainReportGrid.Clear();
            SecondaryReportGrid.Clear();
            dataGridView9.Columns[2].ReadOnly = false;
            dataGridView9.Columns[3].ReadOnly = false;
            // Cell text starts dark slate grey, while the lock branch below sets the grid's own
            // ForeColor.
            dataGridView9.DefaultCellStyle.ForeColor = Color.DarkSlateGray;

            SqlConnection mySqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            
            SqlCommand blockselect = new SqlCommand(@"select zamok from VostUderj_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, mySqlConnection);
            blockselect.Parameters.AddWithValue("@smo", comboBox1.Text);
            mySqlConnection.Open();
            object zamok = blockselect.ExecuteScalar();
            bool zamokok = Convert.ToBoolean(zamok);
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
            // A missing form row shows the form as never filled, as in myselect23.
            if (zamok is Boolean)
            {
                button1.Enabled = !zamokok;
                if (zamokok == true)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView9.ReadOnly = !suser;
                    dataGridView9.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView9.ReadOnly = false;
                    dataGridView9.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // ShowLock receives the raw scalar, which is null when no form row exists,
                // together with the grid.
                ShowLock(zamok, dataGridView9);
            }
            mySqlConnection.Close();
            // The handler is reattached only after the lock state has been shown and the
            // connection closed.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;

            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                // Row 0 and column 0 are skipped. Convert.ToDecimal turns a null cell into 0, so
                // 120.50 in grid 25 and an empty cell in grid 26 give 120.50. A cell whose text is
                // not a number throws.
                for (int i = 1; i < MainReportGrid.nTotalRows; i++)
                    for (int j = 1; j < MainReportGrid.nTotalColumns; j++)
                        dataGridView9.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView25.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView26.Rows[i].Cells[j].Value);
            }

            // For Uderj_stmp_ot the same sum runs over SecondaryReportGrid's row and column counts
            // instead.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                for (int i = 1; i < SecondaryReportGrid.nTotalRows; i++)
                    for (int j = 1; j < SecondaryReportGrid.nTotalColumns; j++)
                        dataGridView9.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView25.Rows[i].Cells[j].Value) + Convert.ToDecimal(dataGridView26.Rows[i].Cells[j].Value);
            }
            dataGridView8.Invalidate();
            // Whatever the lock branch set, grid 9 ends read-only, so its summed values cannot be
            // edited here.
            dataGridView9.ReadOnly = true;

        }
    }
}
