/*
 * Loads, saves and locks advance-payment report forms. Each form is a header row in Avans_Form,
 * AvansP_Form or AvansNP_Form, with one detail row per table line in the matching _FinD table. The
 * header is keyed by the SMO text in comboBox1, two month/year pairs from comboBox2–comboBox5, and
 * the VidPom/PodVidPom codes chosen from the selected tree node's name. The myselect methods read
 * the header's zamok flag to set the lock controls, then copy the detail rows into the grid's
 * backing table. The save methods find or create the header and write every table line in one
 * transaction, while the zamok methods change only the flag and the lock controls. Each call opens
 * its own connection, built from Form2.Server and Form1's login and password.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Writes the table52 lines for the selected Avans node as one form. If a header with this
        /// key exists, its detail rows are updated; otherwise a header and new detail rows are
        /// inserted. The success message appears only after the commit.
        /// </summary>
        private void save5_2()
        {
            // Each node name below matches at most one test, so the chain sets a single
            // VidPom/PodVidPom pair. A node not listed keeps 0 and 0, and a null SelectedNode
            // throws here. Names ending _ot take VidPom 1, _dt names take 2, and Avans_smp takes
            // 3.
            int PV = 0, PPV = 0;
            if (treeView1.SelectedNode.Name == "Avans_stmp_ot") { PV = 1; PPV = 2; }
            if (treeView1.SelectedNode.Name == "Avans_vstmp_ot") { PV = 1; PPV = 26; }
            if (treeView1.SelectedNode.Name == "Avans_prSt_dst_ot") { PV = 1; PPV = 4; }
            if (treeView1.SelectedNode.Name == "Avans_prPol_dst_ot") { PV = 1; PPV = 5; }
            if (treeView1.SelectedNode.Name == "Avans_naDom_dst_ot") { PV = 1; PPV = 6; }
            if (treeView1.SelectedNode.Name == "Avans_Ie_vn_disp_ot") { PV = 1; PPV = 7; }
            if (treeView1.SelectedNode.Name == "Avans_IIe_vn_disp_ot") { PV = 1; PPV = 8; }
            if (treeView1.SelectedNode.Name == "Avans_d04_ds_disp_ot") { PV = 1; PPV = 10; }
            if (treeView1.SelectedNode.Name == "Avans_d517_ds_disp_ot") { PV = 1; PPV = 11; }
            if (treeView1.SelectedNode.Name == "Avans_d04_dpo_disp_ot") { PV = 1; PPV = 13; }
            if (treeView1.SelectedNode.Name == "Avans_d517_dpo_disp_ot") { PV = 1; PPV = 14; }
            if (treeView1.SelectedNode.Name == "Avans_m_ovn_profp_ot") { PV = 1; PPV = 17; }
            if (treeView1.SelectedNode.Name == "Avans_j_ovn_profp_ot") { PV = 1; PPV = 18; }
            if (treeView1.SelectedNode.Name == "Avans_profilak_onsov_profp_ot") { PV = 1; PPV = 20; }
            if (treeView1.SelectedNode.Name == "Avans_predv_onsov_profp_ot") { PV = 1; PPV = 21; }
            if (treeView1.SelectedNode.Name == "Avans_period_onsov_profp_ot") { PV = 1; PPV = 22; }
            if (treeView1.SelectedNode.Name == "Avans_cz_ot") { PV = 1; PPV = 25; }

            if (treeView1.SelectedNode.Name == "Avans_amp_dt") { PV = 2; PPV = 1; }
            if (treeView1.SelectedNode.Name == "Avans_stmp_dt") { PV = 2; PPV = 2; }
            if (treeView1.SelectedNode.Name == "Avans_prSt_dst_dt") { PV = 2; PPV = 4; }
            if (treeView1.SelectedNode.Name == "Avans_prPol_dst_dt") { PV = 2; PPV = 5; }
            if (treeView1.SelectedNode.Name == "Avans_naDom_dst_dt") { PV = 2; PPV = 6; }
            if (treeView1.SelectedNode.Name == "Avans_Ie_vn_disp_dt") { PV = 2; PPV = 7; }
            if (treeView1.SelectedNode.Name == "Avans_IIe_vn_disp_dt") { PV = 2; PPV = 8; }
            if (treeView1.SelectedNode.Name == "Avans_d04_ds_disp_dt") { PV = 2; PPV = 10; }
            if (treeView1.SelectedNode.Name == "Avans_d517_ds_disp_dt") { PV = 2; PPV = 11; }
            if (treeView1.SelectedNode.Name == "Avans_d04_dpo_disp_dt") { PV = 2; PPV = 13; }
            if (treeView1.SelectedNode.Name == "Avans_d517_dpo_disp_dt") { PV = 2; PPV = 14; }
            if (treeView1.SelectedNode.Name == "Avans_m_ovn_profp_dt") { PV = 2; PPV = 17; }
            if (treeView1.SelectedNode.Name == "Avans_j_ovn_profp_dt") { PV = 2; PPV = 18; }
            if (treeView1.SelectedNode.Name == "Avans_profilak_onsov_profp_dt") { PV = 2; PPV = 20; }
            if (treeView1.SelectedNode.Name == "Avans_predv_onsov_profp_dt") { PV = 2; PPV = 21; }
            if (treeView1.SelectedNode.Name == "Avans_period_onsov_profp_dt") { PV = 2; PPV = 22; }
            if (treeView1.SelectedNode.Name == "Avans_cz_dt") { PV = 2; PPV = 25; }

            if (treeView1.SelectedNode.Name == "Avans_smp") { PV = 3; PPV = 0; }

            // Total (Vsego) nodes keep the same VidPom rule with their own PodVidPom codes; for
            // example, Avans_Vsego_ds_disp_dt gives 2 and 12.
            if (treeView1.SelectedNode.Name == "Avans_Vsego_vn_disp_ot") { PV = 1; PPV = 9; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ds_disp_ot") { PV = 1; PPV = 12; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_dpo_disp_ot") { PV = 1; PPV = 15; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_disp_ot") { PV = 1; PPV = 16; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_vn_disp_dt") { PV = 2; PPV = 9; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ds_disp_dt") { PV = 2; PPV = 12; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_dpo_disp_dt") { PV = 2; PPV = 15; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_disp_dt") { PV = 2; PPV = 16; }

            if (treeView1.SelectedNode.Name == "Avans_Vsego_onsov_profp_ot") { PV = 1; PPV = 23; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_onsov_profp_dt") { PV = 2; PPV = 23; }

            if (treeView1.SelectedNode.Name == "Avans_Vsego_ovn_profp_ot") { PV = 1; PPV = 19; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ovn_profp_dt") { PV = 2; PPV = 19; }

            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Months are stored 1-based from the combo index, so index 0 gives 1. Years are parsed
            // from the combo text, so a non-numeric year throws FormatException before the
            // connection opens.
            SqlCommand myCommand = new SqlCommand("select Id from Avans_Form where smo=@p5"
                  + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
                  + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);
            myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

            myConnection.Open();
            // ExecuteScalar returns null when no header matches, and the is-int test below treats
            // that as a new form. This lookup runs before the transaction begins.
            Object returnValue = myCommand.ExecuteScalar();
            
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection.BeginTransaction();
            try
            {
            SqlCommand myCommand1 = new SqlCommand("", myConnection, tr);
            int formId;

            if (returnValue is int)
            {
                // For an existing form, only detail rows whose pos already exists are changed. A
                // table line with no row at that pos is not added, and the header's zamok and
                // timestamp stay as they were.
                myCommand1.CommandText = "update Avans_FinD set NData=@p1, Avans=@p2  where pos=@ps and FormId=@fi";
                formId = (int)returnValue;
            }
            else
            {
                // SCOPE_IDENTITY returns the new Id as a decimal, hence Convert.ToInt32 below
                // rather than a cast. The new header stores the current state of checkBox1 as its
                // lock flag.
                myCommand1.CommandText = "INSERT INTO Avans_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)"
                    + "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                myCommand1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand1.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand1.Parameters.AddWithValue("@p6", PV);
                myCommand1.Parameters.AddWithValue("@p7", PPV);
                myCommand1.Parameters.AddWithValue("@p8", checkBox1.Checked);

                formId = Convert.ToInt32(myCommand1.ExecuteScalar());

                // A fresh command is needed because this one already holds @p1–@p8. Reusing it
                // would add @p1 and @p2 a second time and shift the indices the loop writes to.
                myCommand1 = new SqlCommand("", myConnection, tr);
                myCommand1.CommandText = "INSERT INTO Avans_FinD (pos, NData,Avans, formID)" +
                "VALUES (@ps, @p1, @p2,@fi)";
            }

            // Parameters go in as @ps, @p1, @p2, @fi, and the loop sets them by index 0–2, so this
            // order and the loop must stay in step.
            myCommand1.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            myCommand1.Parameters.Add("@p1", System.Data.SqlDbType.NVarChar);
            myCommand1.Parameters.Add("@p2", System.Data.SqlDbType.Decimal);
            myCommand1.Parameters.AddWithValue("@fi", formId);

            // Only rows after the header rows are saved, and pos counts from 0. With nHeaderRows
            // 2, table row 2 is saved as pos 0 and row 5 as pos 3.
            for (int i = table52.nHeaderRows; i < table52.nTotalRows; i++)
            {
                myCommand1.Parameters[0].Value = i - table52.nHeaderRows;

                // Column 2 is stored as NData and column 1 as Avans.
                Object NDataValue = table52.mycells[i, 2].Value;

                Object AvansValue = table52.mycells[i, 1].Value;

                // An empty cell is stored as 0 in either column, not as NULL.
                myCommand1.Parameters[2].Value = (AvansValue ?? (Object)0);
                myCommand1.Parameters[1].Value = (NDataValue ?? (Object)0);

                myCommand1.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                // SqlTransaction.Connection becomes null once the transaction has completed, so
                // rollback is tried only while it is still pending. The exception is rethrown
                // after the connection closes, so no success message is shown.
                if (tr.Connection != null) tr.Rollback();
                myConnection.Close();
                throw;
            }
            myConnection.Close();

            MessageBox.Show("Данные успешно сохранены!");

        }

        /// <summary>
        /// Sets the zamok flag on the Avans_Form header found by the same key save5_2 uses, then
        /// updates label7, button1 and the grid colour. Errors go to a message box and are not
        /// rethrown.
        /// </summary>
        private void zamok5_2()
        {
            int PV = 0, PPV = 0;
            if (treeView1.SelectedNode.Name == "Avans_stmp_ot") { PV = 1; PPV = 2; }
            if (treeView1.SelectedNode.Name == "Avans_vstmp_ot") { PV = 1; PPV = 26; }
            if (treeView1.SelectedNode.Name == "Avans_prSt_dst_ot") { PV = 1; PPV = 4; }
            if (treeView1.SelectedNode.Name == "Avans_prPol_dst_ot") { PV = 1; PPV = 5; }
            if (treeView1.SelectedNode.Name == "Avans_naDom_dst_ot") { PV = 1; PPV = 6; }
            if (treeView1.SelectedNode.Name == "Avans_Ie_vn_disp_ot") { PV = 1; PPV = 7; }
            if (treeView1.SelectedNode.Name == "Avans_IIe_vn_disp_ot") { PV = 1; PPV = 8; }
            if (treeView1.SelectedNode.Name == "Avans_d04_ds_disp_ot") { PV = 1; PPV = 10; }
            if (treeView1.SelectedNode.Name == "Avans_d517_ds_disp_ot") { PV = 1; PPV = 11; }
            if (treeView1.SelectedNode.Name == "Avans_d04_dpo_disp_ot") { PV = 1; PPV = 13; }
            if (treeView1.SelectedNode.Name == "Avans_d517_dpo_disp_ot") { PV = 1; PPV = 14; }
            if (treeView1.SelectedNode.Name == "Avans_m_ovn_profp_ot") { PV = 1; PPV = 17; }
            if (treeView1.SelectedNode.Name == "Avans_j_ovn_profp_ot") { PV = 1; PPV = 18; }
            if (treeView1.SelectedNode.Name == "Avans_profilak_onsov_profp_ot") { PV = 1; PPV = 20; }
            if (treeView1.SelectedNode.Name == "Avans_predv_onsov_profp_ot") { PV = 1; PPV = 21; }
            if (treeView1.SelectedNode.Name == "Avans_period_onsov_profp_ot") { PV = 1; PPV = 22; }
            if (treeView1.SelectedNode.Name == "Avans_cz_ot") { PV = 1; PPV = 25; }

            if (treeView1.SelectedNode.Name == "Avans_amp_dt") { PV = 2; PPV = 1; }
            if (treeView1.SelectedNode.Name == "Avans_stmp_dt") { PV = 2; PPV = 2; }
            if (treeView1.SelectedNode.Name == "Avans_prSt_dst_dt") { PV = 2; PPV = 4; }
            if (treeView1.SelectedNode.Name == "Avans_prPol_dst_dt") { PV = 2; PPV = 5; }
            if (treeView1.SelectedNode.Name == "Avans_naDom_dst_dt") { PV = 2; PPV = 6; }
            if (treeView1.SelectedNode.Name == "Avans_Ie_vn_disp_dt") { PV = 2; PPV = 7; }
            if (treeView1.SelectedNode.Name == "Avans_IIe_vn_disp_dt") { PV = 2; PPV = 8; }
            if (treeView1.SelectedNode.Name == "Avans_d04_ds_disp_dt") { PV = 2; PPV = 10; }
            if (treeView1.SelectedNode.Name == "Avans_d517_ds_disp_dt") { PV = 2; PPV = 11; }
            if (treeView1.SelectedNode.Name == "Avans_d04_dpo_disp_dt") { PV = 2; PPV = 13; }
            if (treeView1.SelectedNode.Name == "Avans_d517_dpo_disp_dt") { PV = 2; PPV = 14; }
            if (treeView1.SelectedNode.Name == "Avans_m_ovn_profp_dt") { PV = 2; PPV = 17; }
            if (treeView1.SelectedNode.Name == "Avans_j_ovn_profp_dt") { PV = 2; PPV = 18; }
            if (treeView1.SelectedNode.Name == "Avans_profilak_onsov_profp_dt") { PV = 2; PPV = 20; }
            if (treeView1.SelectedNode.Name == "Avans_predv_onsov_profp_dt") { PV = 2; PPV = 21; }
            if (treeView1.SelectedNode.Name == "Avans_period_onsov_profp_dt") { PV = 2; PPV = 22; }
            if (treeView1.SelectedNode.Name == "Avans_cz_dt") { PV = 2; PPV = 25; }
            if (treeView1.SelectedNode.Name == "Avans_smp") { PV = 3; PPV = 0; }

            // The total nodes get the same codes that save5_2 stores their forms under.
            if (treeView1.SelectedNode.Name == "Avans_Vsego_vn_disp_ot") { PV = 1; PPV = 9; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ds_disp_ot") { PV = 1; PPV = 12; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_dpo_disp_ot") { PV = 1; PPV = 15; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_disp_ot") { PV = 1; PPV = 16; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_vn_disp_dt") { PV = 2; PPV = 9; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ds_disp_dt") { PV = 2; PPV = 12; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_dpo_disp_dt") { PV = 2; PPV = 15; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_disp_dt") { PV = 2; PPV = 16; }

            // The onsov_profp total nodes take the same codes as in save5_2.
            if (treeView1.SelectedNode.Name == "Avans_Vsego_onsov_profp_ot") { PV = 1; PPV = 23; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_onsov_profp_dt") { PV = 2; PPV = 23; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ovn_profp_ot") { PV = 1; PPV = 19; }
            if (treeView1.SelectedNode.Name == "Avans_Vsego_ovn_profp_dt") { PV = 2; PPV = 19; }

            try
            {
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();

                // Checked.ToString() gives 'True' or 'False', which SQL Server converts to a bit.
                // If no header matches, no row changes, but the label and button below still
                // switch.
                SqlCommand myCommand = new SqlCommand("update Avans_Form set zamok='" + checkBox1.Checked.ToString()
                     + "' where SMO=@p5"
                     + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
                     + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                      + " and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

                myCommand.ExecuteNonQuery();

                // A locked form disables button1 and an unlocked one enables it, matching what
                // myselect19 sets on load.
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
                // Text turns gray when locked and black when unlocked; dataGridView19 is the grid
                // recolored here.
                dataGridView19.ForeColor = (checkBox1.Checked ? Color.Gray : Color.Black);
                myConnection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }

    /// <summary>
    /// Hands dataGridView19 and its backing table19 to PrepareGrid.
    /// </summary>
    private void Graf19()
    {
        PrepareGrid(dataGridView19, table19);
    }

    /// <summary>
    /// Loads the AvansP form for the current key into table19 and sets the lock controls. Only
    /// Avans_amp_ot has codes (1, 1); any other node is looked up with 0 and 0.
    /// </summary>
    private void myselect19()
    {
        table19.Clear();
        int PV = 0, PPV = 0;
        if (treeView1.SelectedNode.Name == "Avans_amp_ot") { PV = 1; PPV = 1; }
  

        // Value columns 1 and 2 are made editable again on every load, while the grid's overall
        // ReadOnly is set below.
        dataGridView19.Columns[1].ReadOnly = false;
        dataGridView19.Columns[2].ReadOnly = false;

        SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

        SqlCommand myCommand = new SqlCommand("select zamok from AvansP_Form where SMO=@p5"
            + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
            + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);
        myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

        myConnection.Open();
        Object returnValue = myCommand.ExecuteScalar();
        // With no header, returnValue is null and Convert.ToBoolean gives false. It is the is-bool
        // test below, not this value, that decides whether the form exists.
        bool zamok = Convert.ToBoolean(returnValue);

        // The handler is detached so that setting checkBox1.Checked during loading does not run
        // checkBox1_CheckedChanged; it is reattached near the end.
        checkBox1.CheckedChanged -= checkBox1_CheckedChanged;       
       
        if (returnValue is bool)
        {

            
            button1.Enabled = (zamok ? false : true);
            if (zamok)
            {
                label7.Text = "Форма заблокирована";

                // A locked form stays editable only when suser is true; otherwise the whole grid
                // is read-only.
                dataGridView19.ReadOnly = !suser;
                dataGridView19.ForeColor = Color.Gray;
                checkBox1.Checked = true;
            }
            else
            {
                checkBox1.Checked = false;
                dataGridView19.ReadOnly = false;
                dataGridView19.ForeColor = Color.Black;
                label7.Text = " ";
            }

            // The key is repeated here because the join returns detail rows only for the header
            // matching the lookup above.
            myCommand = new SqlCommand(@"select pos,AvansP, NData 
                                from AvansP_Form join AvansP_FinD on AvansP_Form.Id=AvansP_FinD.FormId  
                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);

            myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

            SqlDataReader thisReader = myCommand.ExecuteReader();

            while (thisReader.Read())
            {
                // Rows are copied only for Avans_amp_ot; for any other node the reader is read
                // through without filling the table.
                if (treeView1.SelectedNode.Name == "Avans_amp_ot")
                {
                    // Stored pos is 0-based, so it is shifted past the header rows. With
                    // nHeaderRows 2, pos 0 lands in table row 2, the reverse of the shift in
                    // save19.
                    int p = thisReader.GetInt32(0) + table19.nHeaderRows;
                    for (int i = 1; i < thisReader.FieldCount; i++)
                    {
                        // Field 1 (AvansP) and field 2 (NData) go to columns nHeaderColumns and
                        // nHeaderColumns+1. With nHeaderColumns 1, these are columns 1 and 2, the
                        // ones save19 reads back as AvansP and NData.
                        table19.mycells[p, i + table19.nHeaderColumns - 1].Value = thisReader[i];
                    }

                }
            }
            thisReader.Close();
        }
        else
        {
            // No header exists, so the form is shown as never filled, unlocked and empty.
            label7.Text = "Форма не заполнялась";
            checkBox1.Checked = false;
            button1.Enabled = true;
            dataGridView19.ReadOnly = false;
            dataGridView19.ForeColor = Color.Black;

            table19.Clear();            
        }

        checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        // Invalidate repaints the grid so the reloaded cell values and colour appear.
        dataGridView19.Invalidate();
        myConnection.Close();


    }

    /// <summary>
    /// Saves table19 as an AvansP form using the same find-or-create and transaction steps as
    /// save5_2, keyed by the codes of the selected node.
    /// </summary>
    private void save19()
        {
        int PV = 0, PPV = 0;
        if (treeView1.SelectedNode.Name == "Avans_amp_ot") { PV = 1; PPV = 1; }
        

        SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
        SqlCommand myCommand = new SqlCommand("select Id from AvansP_Form where smo=@p5"
      + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
      + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);
        myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

        myConnection.Open();
        // A null result means no header yet, which sends the code to the insert branch below.
        Object returnValue = myCommand.ExecuteScalar();

        // The header and detail writes run in one transaction, so a failed save stores nothing.
        SqlTransaction tr = myConnection.BeginTransaction();
        try
        {
        SqlCommand myCommand1 = new SqlCommand("", myConnection, tr);
        int formId;
        if (returnValue is int)
        {
            // Only detail rows whose pos already exists for this form are updated; no new rows are
            // added on this path.
            myCommand1.CommandText = "update AvansP_FinD set NData=@p1, AvansP=@p2  where pos=@ps and FormId=@fi";

            formId = (int)returnValue;

        }
        else
        {
            myCommand1.CommandText = "INSERT INTO AvansP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)"
                + "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
            myCommand1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            myCommand1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            myCommand1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            myCommand1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            myCommand1.Parameters.AddWithValue("@p5", comboBox1.Text);
            myCommand1.Parameters.AddWithValue("@p6", PV);
            myCommand1.Parameters.AddWithValue("@p7", PPV);
            myCommand1.Parameters.AddWithValue("@p8", checkBox1.Checked);

            // The SCOPE_IDENTITY decimal is converted to the int Id that the detail rows
            // reference.
            formId = Convert.ToInt32(myCommand1.ExecuteScalar());

            // A fresh command keeps the detail parameters at indices 0–3, clear of the header's
            // @p1–@p8.
            myCommand1 = new SqlCommand("", myConnection, tr);
            myCommand1.CommandText = "INSERT INTO AvansP_FinD (pos, NData,AvansP, formID)" +
            "VALUES (@ps, @p1, @p2,@fi)";
        }

        myCommand1.Parameters.Add("@ps", System.Data.SqlDbType.Int);
        myCommand1.Parameters.Add("@p1", System.Data.SqlDbType.NVarChar);
        myCommand1.Parameters.Add("@p2", System.Data.SqlDbType.Decimal);
        myCommand1.Parameters.AddWithValue("@fi", formId);


        // Detail rows are written only for Avans_amp_ot. For other nodes, the transaction commits
        // with just the header, if one was inserted.
        if (treeView1.SelectedNode.Name == "Avans_amp_ot")
        {

            for (int i = table19.nHeaderRows; i < table19.nTotalRows; i++)
            {
                // pos is the row index minus nHeaderRows; with nHeaderRows 2, row 3 becomes pos 1.
                myCommand1.Parameters[0].Value = i - table19.nHeaderRows;

                Object NDataValue = table19.mycells[i, 2].Value;

                Object AvansValue = table19.mycells[i, 1].Value;

                // Column 1 goes to AvansP and column 2 to NData, and empty cells become 0.
                myCommand1.Parameters[2].Value = (AvansValue ?? (Object)0);
                myCommand1.Parameters[1].Value = (NDataValue ?? (Object)0);

                myCommand1.ExecuteNonQuery();
            }
        }
        tr.Commit();
        }
        catch
        {
            // Rollback runs only while the transaction is still pending. The error is then
            // rethrown to the caller.
            if (tr.Connection != null) tr.Rollback();
            myConnection.Close();
            throw;
        }
        myConnection.Close();
        MessageBox.Show("Данные успешно сохранены!");
    }

    /// <summary>
    /// Sets the zamok flag of the AvansP_Form header for the current key, with the same
    /// lock-control updates and message-box error handling as zamok5_2.
    /// </summary>
    private void zamok19()
    {
        int PV = 0, PPV = 0;
        if (treeView1.SelectedNode.Name == "Avans_amp_ot") { PV = 1; PPV = 1; }


        try
        {
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            myConnection.Open();

            // The flag is written as the text 'True' or 'False', which the bit column accepts.
            SqlCommand myCommand = new SqlCommand("update AvansP_Form set zamok='" + checkBox1.Checked.ToString()
                 + "' where SMO=@p5"
                 + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
                 + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)+ "and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);
            myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

            myCommand.ExecuteNonQuery();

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
            dataGridView19.ForeColor = (checkBox1.Checked ? Color.Gray : Color.Black);
            myConnection.Close();
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
        }

    }

    /// <summary>
    /// Hands dataGridView20 and its backing advanceTable to PrepareGrid.
    /// </summary>
    private void Graf20()
    {
        PrepareGrid(dataGridView20, advanceTable);
    }
    /// <summary>
    /// Loads the AvansNP form for the current key into advanceTable, following the same steps as
    /// myselect19 with the AvansNP tables and dataGridView20.
    /// </summary>
    private void myselect20()
    {
        advanceTable.Clear();
        int PV = 0, PPV = 0;
        if (treeView1.SelectedNode.Name == "Avans_amp_ot") { PV = 1; PPV = 1; }


        dataGridView20.Columns[1].ReadOnly = false;
        dataGridView20.Columns[2].ReadOnly = false;

        SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

        SqlCommand myCommand = new SqlCommand("select zamok from AvansNP_Form where SMO=@p5"
            + " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
            + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);
        myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

        myConnection.Open();
        Object returnValue = myCommand.ExecuteScalar();
        // A missing header gives null and therefore false here; the is-bool test below decides
        // whether the form was ever saved.
        bool zamok = Convert.ToBoolean(returnValue);

        // Detached so that loading the lock state into checkBox1 does not run
        // checkBox1_CheckedChanged; it is reattached at the end.
        checkBox1.CheckedChanged -= checkBox1_CheckedChanged;

        if (returnValue is bool)
        {
            button1.Enabled = (zamok ? false : true);
            if (zamok)
            {
                label7.Text = "Форма заблокирована";

                // When locked, dataGridView20 is editable only if suser is true.
                dataGridView20.ReadOnly = !suser;
                dataGridView20.ForeColor = Color.Gray;
                checkBox1.Checked = true;
            }
            else
            {
                checkBox1.Checked = false;
                dataGridView20.ReadOnly = false;
                dataGridView20.ForeColor = Color.Black;
                label7.Text = " ";
            }

            myCommand = new SqlCommand(@"select pos,AvansNP, NData 
                                   from AvansNP_Form join AvansNP_FinD on AvansNP_Form.Id=AvansNP_FinD.FormId  
                            where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + PV + " and PodVidPom=" + PPV, myConnection);

            myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

            SqlDataReader thisReader = myCommand.ExecuteReader();

            while (thisReader.Read())
            {
                if (treeView1.SelectedNode.Name == "Avans_amp_ot")
                {
                    // The 0-based pos is shifted past the header rows, and AvansNP then NData go
                    // to columns nHeaderColumns and nHeaderColumns+1.
                    int p = thisReader.GetInt32(0) + advanceTable.nHeaderRows;
                    for (int i = 1; i < thisReader.FieldCount; i++)
                    {
                        advanceTable.mycells[p, i + advanceTable.nHeaderColumns - 1].Value = thisReader[i];
                    }

                }
            }
            thisReader.Close();
        }
        else
        {
            label7.Text = "Форма не заполнялась";
            checkBox1.Checked = false;
            button1.Enabled = true;
            dataGridView20.ReadOnly = false;
            dataGridView20.ForeColor = Color.Black;

            // advanceTable was already cleared at the start of the method; here it is cleared
            // again for Avans_amp_ot.
            if (treeView1.SelectedNode.Name == "Avans_amp_ot")
            {
                advanceTable.Clear();

            }
        }
        // Reattaching here restores the user-driven lock toggle after the programmatic changes
        // above.
        checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        dataGridView20.Invalidate();
        myConnection.Close();
       
    }




    }
}
