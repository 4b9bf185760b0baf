/*
 * Saves, locks and loads a deduction-recovery form: a header row in VostShtraf_Form with detail
 * rows in VostShtraf_FinD linked by FormId. Each database method turns the selected tree node name
 * into two codes, podvidrp for the VidPom column and ves for PodVidPom. Those codes, together with
 * the two month indexes, the two years and the SMO text in comboBox1, pick out one header. save10
 * finds or creates that header and writes one detail row per grid data row, numbering pos from
 * zero. myselect10_2 reads the lock flag and the detail rows back into the grid model at the same
 * offsets, and zamok10 changes only the lock flag and the controls that show it.
 */
namespace FinancialMonitoring
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MonitoringForm : Form
    {
        private DataGridView dataGridView10;
        /// <summary>
        /// Grid model that save10 writes when the Uderj_amp_ot node is selected; its data cells
        /// start after nHeaderRows rows and nHeaderColumns columns.
        /// </summary>
        private DeductionFourthTable ambulatoryTable;
        /// <summary>
        /// Grid model that save10 writes for Uderj_stmp_ot and that myselect10_2 fills for every
        /// node it maps; Graf10_2 binds it to dataGridView27.
        /// </summary>
        private DeductionFourthSubTable deductionFourthSubTable;
        /// <summary>
        /// Grid model that only Graf10_6 uses here, binding it to dataGridView27.
        /// </summary>
        private DeductionFourthDstTable deductionFourthDstTable;

        /// <summary>
        /// Updates or creates the header for the current selection and writes its detail rows in
        /// one transaction, raising saveCount only after the commit. Only Uderj_amp_ot and
        /// Uderj_stmp_ot set nonzero codes and write detail rows; any other node keeps the codes
        /// 0/0, and then the transaction holds at most the header insert.
        /// </summary>
        private void save10()
        {
            // podvidrp is written to VidPom and ves to PodVidPom; for example, Uderj_stmp_ot gives
            // VidPom=1 and PodVidPom=2.
            int podvidrp = 0;
            int ves = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                podvidrp = 1;
                ves = 1;
            }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                podvidrp = 1;
                ves = 2;
            }
            // The server comes from Form2 and the credentials from Form1, with catalog FinMon_ and
            // a five-second connect timeout; each database method here builds the same string
            // again.
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Months are the combo box index plus one, so index 0 is month 1, and years are parsed
            // from the combo text, so a non-numeric year throws before the connection opens.
            SqlCommand cmd = new SqlCommand("select Id from VostShtraf_Form where smo=@smo and dataV=" + (this.comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(this.comboBox4.Text) + " and dataZa=" + (this.comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(this.comboBox5.Text) + " and VidPom=" + podvidrp + " and PodVidPom=" + ves, con);
            cmd.Parameters.AddWithValue("@smo", this.comboBox1.Text);
            con.Open();
            // ok holds the Id of the matching header, or null when there is none, and it decides
            // between updating and inserting.
            object ok = cmd.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = con.BeginTransaction();
            try
            {
            SqlCommand cmd1 = new SqlCommand("", con, tr);
            int formId;
            // With an existing header, only detail rows already stored under that FormId and pos
            // are changed; the header, including zamok, stays as it is.
            if (ok is int)
            {
                cmd1.CommandText = "update VostShtraf_FinD set VostShtraf=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                formId = (int)ok;
            }
            else
            {
                // The batch stamps data with the server's current time, takes zamok from checkBox1
                // and returns the new identity through SCOPE_IDENTITY on the same command.
                cmd1.CommandText = "INSERT INTO VostShtraf_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd1.Parameters.AddWithValue("@p1", this.comboBox2.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p2", Convert.ToInt32(this.comboBox4.Text));
                cmd1.Parameters.AddWithValue("@p3", this.comboBox3.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p4", Convert.ToInt32(this.comboBox5.Text));
                cmd1.Parameters.AddWithValue("@p5", this.comboBox1.Text);
                cmd1.Parameters.AddWithValue("@p6", podvidrp);
                cmd1.Parameters.AddWithValue("@p7", ves);
                cmd1.Parameters.AddWithValue("@p8", this.checkBox1.Checked);
                // SCOPE_IDENTITY comes back as a decimal, so it is converted to int before it is
                // used as FormId.
                formId = Convert.ToInt32(cmd1.ExecuteScalar());
                // A new command is needed because cmd1 already holds @p1..@p8 from the header
                // insert, and the detail insert reuses @p1..@p4 with other types.
                cmd1 = new SqlCommand("", con, tr);
                cmd1.CommandText = "INSERT INTO VostShtraf_FinD (pos, VostShtraf, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // The loops below set parameters by position, so the order matters: index 0 is @ps,
            // indexes 1 to 4 are @p1 to @p4, and @fi comes last.
            cmd1.Parameters.Add("@ps", SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
            {
                cmd1.Parameters.Add("@p" + i, SqlDbType.Decimal);
            }
            // @fi is set once, and every row in this save links to the same header.
            cmd1.Parameters.AddWithValue("@fi", formId);
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                // Grid row i is stored as pos i - nHeaderRows; with 2 header rows, grid row 2
                // becomes pos 0 and row 3 becomes pos 1.
                for (int i = ambulatoryTable.nHeaderRows; i < ambulatoryTable.nTotalRows; i++)
                {
                    cmd1.Parameters[0].Value = i - ambulatoryTable.nHeaderRows;
                    // Data column j feeds parameter j - nHeaderColumns + 1, so four data columns
                    // fill @p1 to @p4 in the order VostShtraf, MEK, MEE, EKMP.
                    for (int j = ambulatoryTable.nHeaderColumns; j < ambulatoryTable.nTotalColumns; j++)
                    {
                        var val = ambulatoryTable.mycells[i, j].Value;
                        // An empty cell is stored as 0, not as NULL.
                        cmd1.Parameters[j - ambulatoryTable.nHeaderColumns + 1].Value = val == null ? 0 : val;
                    }
                    // One statement runs per grid row, reusing the same command with new parameter
                    // values, all inside the transaction.
                    cmd1.ExecuteNonQuery();
                }
            }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                // Same row and column mapping as the ambulatory branch, read from
                // deductionFourthSubTable.
                for (int i = deductionFourthSubTable.nHeaderRows; i < deductionFourthSubTable.nTotalRows; i++)
                {
                    cmd1.Parameters[0].Value = i - deductionFourthSubTable.nHeaderRows;
                    for (int j = deductionFourthSubTable.nHeaderColumns; j < deductionFourthSubTable.nTotalColumns; j++)
                    {
                        var val = deductionFourthSubTable.mycells[i, j].Value;
                        cmd1.Parameters[j - deductionFourthSubTable.nHeaderColumns + 1].Value = val == null ? 0 : val;
                    }
                    cmd1.ExecuteNonQuery();
                }
            }
            // Nothing from this save is visible in the database until this commit succeeds.
            tr.Commit();
            }
            catch
            {
                // Rollback is tried only while the transaction still has a connection, since
                // Connection becomes null once the transaction has ended. The exception is then
                // passed on to the caller.
                if (tr.Connection != null) tr.Rollback();
                con.Close();
                throw;
            }
            con.Close();
            // saveCount grows only after a successful commit.
            saveCount++;
        }

        /// <summary>
        /// Writes checkBox1's state to zamok on the matching header and shows it through label7,
        /// button1 and the text colour of dataGridView10. Any exception is shown in a message box
        /// and is not passed on.
        /// </summary>
        private void zamok10()
        {
            try
            {
                // Only Uderj_amp_ot sets codes here (1/1); every other node matches the header
                // with VidPom 0 and PodVidPom 0.
                int podvidrp = 0;
                int ves = 0;
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                {
                    podvidrp = 1;
                    ves = 1;
                }
                SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                con.Open();
                // If no header matches, the update changes no row and reports nothing, and the
                // controls below still switch.
                SqlCommand com = new SqlCommand("update VostShtraf_Form set zamok=@zamok where SMO=@smo and dataV=" + (this.comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(this.comboBox4.Text) + " and dataZa=" + (this.comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(this.comboBox5.Text) + " and VidPom=" + podvidrp + " and PodVidPom=" + ves, con);
                com.Parameters.AddWithValue("@zamok", this.checkBox1.Checked);
                com.Parameters.AddWithValue("@smo", this.comboBox1.Text);
                com.ExecuteNonQuery();
                // A locked form disables button1 and sets the locked text; unlocking enables it
                // again.
                if (this.checkBox1.Checked == true)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                }
                // Gray text marks the locked state, and black marks the unlocked state.
                dataGridView10.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                con.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Binds dataGridView27 to deductionFourthSubTable through PrepareGrid; Graf10_6 binds the
        /// same grid to another table, so the grid shows whichever of the two was called last.
        /// </summary>
        private void Graf10_2()
        {
            PrepareGrid(dataGridView27, deductionFourthSubTable);
        }

        /// <summary>
        /// Binds dataGridView27 to deductionFourthDstTable through PrepareGrid, replacing whatever
        /// Graf10_2 bound.
        /// </summary>
        private void Graf10_6()
        {
            PrepareGrid(dataGridView27, deductionFourthDstTable);
        }

        /// <summary>
        /// Loads the lock state and detail values for the selected node into
        /// deductionFourthSubTable and sets the lock controls for dataGridView27. The node checks
        /// run one after another with no else, and a node not listed keeps the codes 0/0.
        /// </summary>
        private void myselect10_2()
        {
            int podvidrp = 0;
            int ves = 0;
            // Nodes ending in _ot give VidPom 1 and nodes ending in _dt give VidPom 2, with the
            // same PodVidPom for the same prefix; for example, Uderj_d04_ds_disp_dt gives 2/10.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                podvidrp = 1;
                ves = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
            {
                podvidrp = 1;
                ves = 26;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
            {
                podvidrp = 1;
                ves = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
            {
                podvidrp = 1;
                ves = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
            {
                podvidrp = 1;
                ves = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
            {
                podvidrp = 1;
                ves = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot")
            {
                podvidrp = 1;
                ves = 8;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
            {
                podvidrp = 1;
                ves = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
            {
                podvidrp = 1;
                ves = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
            {
                podvidrp = 1;
                ves = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
            {
                podvidrp = 1;
                ves = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
            {
                podvidrp = 1;
                ves = 17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
            {
                podvidrp = 1;
                ves = 18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
            {
                podvidrp = 1;
                ves = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
            {
                podvidrp = 1;
                ves = 21;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
            {
                podvidrp = 1;
                ves = 22;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
            {
                podvidrp = 1;
                ves = 25;
            }
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt")
            {
                podvidrp = 2;
                ves = 1;
            }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt")
            {
                podvidrp = 2;
                ves = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
            {
                podvidrp = 2;
                ves = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
            {
                podvidrp = 2;
                ves = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
            {
                podvidrp = 2;
                ves = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
            {
                podvidrp = 2;
                ves = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
            {
                podvidrp = 2;
                ves = 8;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
            {
                podvidrp = 2;
                ves = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
            {
                podvidrp = 2;
                ves = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
            {
                podvidrp = 2;
                ves = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
            {
                podvidrp = 2;
                ves = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
            {
                podvidrp = 2;
                ves = 17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
            {
                podvidrp = 2;
                ves = 18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
            {
                podvidrp = 2;
                ves = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
            {
                podvidrp = 2;
                ves = 21;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
            {
                podvidrp = 2;
                ves = 22;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
            {
                podvidrp = 2;
                ves = 25;
            }
            // Uderj_smp is the one node with VidPom 3, and its PodVidPom is 0.
            if (treeView1.SelectedNode.Name == "Uderj_smp")
            {
                podvidrp = 3;
                ves = 0;
            }
            // The Vsego_vn_disp nodes get PodVidPom 9 only when comboBox1 holds this one SMO name;
            // for any other SMO they keep 0/0.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
            {
                podvidrp = 1;
                ves = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            {
                podvidrp = 1;
                ves = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            {
                podvidrp = 1;
                ves = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            {
                podvidrp = 1;
                ves = 16;
            }
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            {
                podvidrp = 2;
                ves = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                podvidrp = 2;
                ves = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                podvidrp = 2;
                ves = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                podvidrp = 2;
                ves = 16;
            }
            // The Vsego_onsov_profp nodes get PodVidPom 23 only for the same SMO name; otherwise
            // they stay at 0/0.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
                {
                    podvidrp = 1;
                    ves = 23;
                }
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
                {
                    podvidrp = 2;
                    ves = 23;
                }
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            {
                podvidrp = 1;
                ves = 19;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                podvidrp = 2;
                ves = 19;
            }
            // The table is cleared first, so any position that the query does not return shows as
            // empty.
            this.deductionFourthSubTable.Clear();
            dataGridView27.Columns[2].ReadOnly = false;
            dataGridView27.Columns[3].ReadOnly = false;
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand cmd = new SqlCommand("select zamok from VostShtraf_Form where SMO=@smo and dataV=" + (this.comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(this.comboBox4.Text) + " and dataZa=" + (this.comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(this.comboBox5.Text) + " and VidPom=" + podvidrp + " and PodVidPom=" + ves, con);
            cmd.Parameters.AddWithValue("@smo", this.comboBox1.Text);
            con.Open();
            object ok = cmd.ExecuteScalar();
            // Convert.ToBoolean(null) gives false, so flag is also false when no header exists;
            // the ok is bool test below separates that case from an unlocked header.
            bool flag = Convert.ToBoolean(ok);
            // The handler is detached so that setting checkBox1.Checked from stored data does not
            // run checkBox1_CheckedChanged; the finally block reattaches it even if loading
            // throws.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            try
            {
            if (ok is bool)
            {
                button1.Enabled = !flag;
                if (flag)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true.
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
                // The join uses the same key as the lock query and returns columns in the order
                // pos, VostShtraf, MEK, MEE, EKMP.
                SqlCommand cmd1 = new SqlCommand("select pos, VostShtraf, MEK, MEE, EKMP " +
                                "from VostShtraf_Form join VostShtraf_FinD on VostShtraf_Form.Id=VostShtraf_FinD.FormId  " +
                                "where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + podvidrp + " and PodVidPom=" + ves, con);
                cmd1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd1.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader sdr = cmd1.ExecuteReader();
                while (sdr.Read())
                {
                    // This reverses save10's numbering: pos 0 goes to the first row after the
                    // header rows.
                    int row = sdr.GetInt32(0) + deductionFourthSubTable.nHeaderRows;
                    // Field i goes to column nHeaderColumns + i - 1; with one header column, MEK
                    // (field 2) lands in column 2.
                    for (int i = 1; i < sdr.FieldCount; i++)
                    {
                        deductionFourthSubTable.mycells[row, i + deductionFourthSubTable.nHeaderColumns - 1].Value = sdr[i];
                    }
                }
                sdr.Close();
            }
            else
            {
                // No header means the form was never saved, so everything is left editable and the
                // table is cleared.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView27.ReadOnly = false;
                dataGridView27.ForeColor = System.Drawing.Color.Black;
                this.deductionFourthSubTable.Clear();
            }
            }
            finally
            {
                checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
                con.Close();
            }
            // Repaints the grid because its model cells changed outside the grid's own editing.
            dataGridView27.Invalidate();
        }
    }
}
