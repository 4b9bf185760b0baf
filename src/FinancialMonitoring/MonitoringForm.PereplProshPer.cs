/*
 * Reads, saves and locks monthly report forms for one insurer in SQL Server. Each form is a header
 * row in a *_Form table, keyed by insurer, dataV/godV, dataZa/godZa, VidPom and PodVidPom, with
 * detail rows in a *_FinD table keyed by FormId and pos. The myselect methods read the header's
 * zamok flag to set checkBox1, label7, button1 and the grid's editability. They then fill the grid
 * with the previous month's DebitZadolj rows. The save methods write header and detail rows in one
 * transaction, and the zamok methods write checkBox1 back to the flag. All of them read the filter
 * combo boxes and treeView1's selected node, so these must be set before any call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Saves advanceTable as an AvansNP form. It looks up the header Id for the current
        /// filters, then in one transaction either updates the detail rows of that form or inserts
        /// a new header and its detail rows. The key is VidPom 1, PodVidPom 1 only for the
        /// Avans_amp_ot node. For any other node both are 0 and no detail rows are written, so at
        /// most a new header is stored. Exceptions reach the caller after rollback.
        /// </summary>
        private void save20()
        {
            int varVidPom = 0;
            int varPodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Avans_amp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 1;
            }
            // Each method here builds its own connection from Form2.Server and the Form1 login
            // fields, and closes it before returning.
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Months are SelectedIndex + 1, so index 0 of the month lists is month 1. Years are
            // parsed from the combo text, and Convert.ToInt32 throws FormatException when that
            // text is not a number.
            SqlCommand com = new SqlCommand("select Id from AvansNP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) +
                    " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                    " and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
            com.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            // ExecuteScalar returns the first matching Id, or null when no header matches; the
            // type test below separates the two cases.
            object oFormID = com.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = con.BeginTransaction();
            try
            {
            SqlCommand cmd = new SqlCommand("", con, tr);
            int formID;
            // An existing header takes the UPDATE path only. A pos that has no detail row yet
            // stays absent, because UPDATE changes only rows that already exist.
            if (oFormID is int)
            {
                // есть такая форма - делаем Update
                cmd.CommandText = "update AvansNP_FinD set NData=@p1, AvansNP=@p2" +
                    "  where pos=@ps and FormId=@fi";
                formID = (int)oFormID;
            }
            else
            {
                // нету такой формы - делаем INSERT - новую форму
                cmd.CommandText = "INSERT INTO AvansNP_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd.Parameters.AddWithValue("@p6", varVidPom);
                cmd.Parameters.AddWithValue("@p7", varPodVidPom);
                cmd.Parameters.AddWithValue("@p8", checkBox1.Checked);
                // SCOPE_IDENTITY returns a numeric value, so it is converted rather than cast. It
                // gives the Id generated by this INSERT within this batch.
                formID = Convert.ToInt32(cmd.ExecuteScalar());
                // A fresh command is needed because the header's @p1..@p8 would stay attached, and
                // the detail text reuses @p1 and @p2 with other types.
                cmd = new SqlCommand("", con, tr);
                cmd.CommandText = "INSERT INTO AvansNP_FinD (pos, NData,AvansNP, formID)VALUES (@ps, @p1, @p2,@fi)";
            }
            // The parameters are added in the order @ps, @p1, @p2, @fi, and the loop sets them by
            // index. So Parameters[1] is @p1 (NData) and Parameters[2] is @p2 (AvansNP).
            cmd.Parameters.Add("@ps", SqlDbType.Int);
            cmd.Parameters.Add("@p1", SqlDbType.NVarChar);
            cmd.Parameters.Add("@p2", SqlDbType.Decimal);
            cmd.Parameters.AddWithValue("@fi", formID);
            if (treeView1.SelectedNode.Name == "Avans_amp_ot")
            {
                // Each data row becomes one detail row, and pos counts from 0 at the first row
                // after the header rows. For example, with 2 header rows, table row 5 is saved as
                // pos 3.
                for (int i = advanceTable.nHeaderRows; i < advanceTable.nTotalRows; i++)
                {
                    cmd.Parameters[0].Value = i - advanceTable.nHeaderRows;
                    object val = advanceTable.mycells[i, 1].Value;
                    object val1 = advanceTable.mycells[i, 2].Value;
                    
                    // Cell column 1 goes to AvansNP and cell column 2 to NData, the reverse of the
                    // parameter names' order. An empty (null) cell is sent as 0.
                    cmd.Parameters[2].Value = val??0;
                    cmd.Parameters[1].Value = val1 ?? 0;
                    cmd.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // A SqlTransaction's Connection becomes null once it has been committed or rolled
                // back, so this check avoids rolling back twice. Rethrowing skips the success
                // message and lets the caller see the failure.
                if (tr.Connection != null) tr.Rollback();
                con.Close();
                throw;
            }
            con.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Writes checkBox1's state to the zamok column of the matching AvansNP_Form header and
        /// mirrors it in label7, button1 and dataGridView20. Any error, including a failed
        /// connection or a year that is not a number, is shown in a message box and not rethrown.
        /// </summary>
        private void zamok20()
        {
            try
            {
                int varVidPom = 0;
                int varPodVidPom = 0;
                if (treeView1.SelectedNode.Name == "Avans_amp_ot")
                {
                    varVidPom = 1;
                    varPodVidPom = 1;
                }
                SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                con.Open();
                // checkBox1.Checked is concatenated as the text True or False, which SQL Server
                // converts to bit 1 or 0. If no header matches, no row changes, but the label,
                // button and colour below still switch.
                SqlCommand com = new SqlCommand("update AvansNP_Form set zamok='" + checkBox1.Checked + "' where SMO=@smo" +
                    " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                    " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                    "and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
                com.Parameters.AddWithValue("@smo", comboBox1.Text);
                com.ExecuteNonQuery();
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

                // Gray text marks the grid as locked; its ReadOnly setting is not changed here.
                dataGridView20.ForeColor = checkBox1.Checked ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
               
                con.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Pairs dataGridView12 with primaryTable, the table that myselect6 fills and save6 reads.
        /// </summary>
        private void Graf6()
        {
            PrepareGrid(dataGridView12, primaryTable);
        }
        /// <summary>
        /// Loads PereplProshPer state for the current filters into dataGridView12 and primaryTable.
        /// The header's lock flag sets checkBox1, label7, button1 and the grid's editability and
        /// colour. primaryTable is then filled with DebitZadolj, DebitZadoljP and DebitZadoljNP
        /// from the previous month. Apart from the lock flag, nothing is read from the
        /// PereplProshPer tables here.
        /// </summary>
        private void myselect6()
        {
            int varVidPom = 0;
            int varPodVidPom = 0;
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 1;
            }
            // Clearing first stops cells from an earlier selection from surviving into this one;
            // column 1 is reopened for editing on every load.
            primaryTable.Clear();
            dataGridView12.Columns[1].ReadOnly = false;
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand com = new SqlCommand("select zamok from PereplProshPer_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) +
                    " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + 
                    " and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
            com.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            // No matching header gives null, which Convert.ToBoolean turns into false. The is-bool
            // test on the raw value still tells an unlocked form from one that was never saved.
            object varZamok = com.ExecuteScalar();
            bool zamok = Convert.ToBoolean(varZamok);
            // The handler is detached while checkBox1 is set from the database, so these
            // assignments do not run checkBox1_CheckedChanged. It is reattached after the grid is
            // filled.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (varZamok is bool)
            {
                button1.Enabled = !zamok;
                if (zamok)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true; for other users the
                    // grid becomes read-only.
                    dataGridView12.ReadOnly = !suser;
                    dataGridView12.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView12.ReadOnly = false;
                    dataGridView12.ForeColor = System.Drawing.Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // The form was never saved, so everything is left editable and the save button
                // stays on.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView12.ReadOnly = false;
                dataGridView12.ForeColor = System.Drawing.Color.Black;
                primaryTable.Clear();
            }
            // Receivables from the previous month's DebitZadolj form with the same insurer,
            // VidPom and PodVidPom are carried into this grid, whether or not this month's form
            // exists.
            SqlCommand com2 = new SqlCommand("select pos, DebitZadolj,DebitZadoljP, DebitZadoljNP  \r\n                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
            // PD/PDm and SD/SDm move dataV/godV and dataZa/godZa back one month. SelectedIndex is
            // the month minus 1, so it already names the previous month, except at index 0. There
            // the month becomes 12 and the year drops by one. For example, index 4 with year N
            // queries month 4 of year N, while index 0 with year N queries month 12 of year N−1.
            int PD = 0;
            int PDm = 0;
            int SD = 0;
            int SDm = 0;
            if (comboBox2.SelectedIndex == 0)
            {
                PD = 12;
                PDm = -1;
            }
            if (comboBox3.SelectedIndex == 0)
            {
                SD = 12;
                SDm = -1;
            }
            com2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + PD);
            com2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text) + PDm);
            com2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + SD);
            com2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text) + SDm);
            com2.Parameters.AddWithValue("@p5", comboBox1.Text);
            SqlDataReader sqlread = com2.ExecuteReader();
            while (sqlread.Read()) // построчно считываем данные
            {
                // pos plus the header rows gives the table row. Reader column k lands in data
                // column k−1, so DebitZadolj fills the first data column, DebitZadoljP the second
                // and DebitZadoljNP the third. Values are stored as read, DBNull included.
                int i = sqlread.GetInt32(0) + primaryTable.nHeaderRows;
                for (int k = 1; k < sqlread.FieldCount; k++)
                {
                    primaryTable.mycells[i, k + primaryTable.nHeaderColumns - 1].Value = sqlread[k];
                }
            }
            sqlread.Close();
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // The values were written to primaryTable cells rather than to the grid, so the grid
            // is invalidated to repaint them.
            dataGridView12.Invalidate();
            con.Close();
        }
        /// <summary>
        /// Same save pattern as save20, for primaryTable into PereplProshPer_Form and
        /// PereplProshPer_FinD. Here every data row and column is written whatever the node; only
        /// the VidPom/PodVidPom key depends on the node.
        /// </summary>
        private void save6()
        {
            int varVidPom = 0;
            int varPodVidPom = 0;
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 1;
            }
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand com = new SqlCommand("select Id from PereplProshPer_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) +
                    " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                    " and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con); 
            com.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            object oFormID = com.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = con.BeginTransaction();
            try
            {
            SqlCommand cmd = new SqlCommand("", con, tr);
            int formID;
            if (oFormID is int)
            {
                // есть такая форма - делаем Update
                cmd.CommandText = "update PereplProshPer_FinD set PereplProshPer=@p2 ,PereplProshPerP=@p3,PereplProshPerNP=@p4 where pos=@p1 and FormId=@p5";
                formID = (int)oFormID;
            }
            else
            {
                // нету такой формы - делаем INSERT - новую форму
                cmd.CommandText = "INSERT INTO PereplProshPer_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd.Parameters.AddWithValue("@p6", varVidPom);
                cmd.Parameters.AddWithValue("@p7", varPodVidPom);
                cmd.Parameters.AddWithValue("@p8", checkBox1.Checked);
                formID = Convert.ToInt32(cmd.ExecuteScalar());
                // A new command is needed because the header's @p5 is the insurer, while the
                // detail text's @p5 is the form Id.
                cmd = new SqlCommand("", con, tr);
                cmd.CommandText = "INSERT INTO PereplProshPer_FinD (pos, PereplProshPer,PereplProshPerP,PereplProshPerNP, formID)VALUES (@p1, @p2, @p3, @p4, @p5)";
            }
            // Parameters[0] is @p1 (pos), [1] to [3] are @p2 to @p4 (the three decimal amounts),
            // and [4] is @p5 (form Id). The update and insert texts both use these names.
            cmd.Parameters.Add("@p1", SqlDbType.Int);
            cmd.Parameters.Add("@p2", SqlDbType.Decimal);
            cmd.Parameters.Add("@p3", SqlDbType.Decimal);
            cmd.Parameters.Add("@p4", SqlDbType.Decimal);
            cmd.Parameters.AddWithValue("@p5", formID);
            for (int i = primaryTable.nHeaderRows; i < primaryTable.nTotalRows; i++)
            {
                cmd.Parameters[0].Value = i - primaryTable.nHeaderRows;
                for (int j = primaryTable.nHeaderColumns; j < primaryTable.nTotalColumns; j++)
                {
                    object val = primaryTable.mycells[i, j].Value;
                    // Data column j maps to parameter j − nHeaderColumns + 1, so the first data
                    // column goes to @p2 and the third to @p4. This relies on exactly three data
                    // columns, since a fourth would reach Parameters[4], the form Id.
                    cmd.Parameters[j - primaryTable.nHeaderColumns + 1].Value = val ?? 0; // если значения нет вставляем 0, если есть - вставляем само значение
                }
                // One row is executed only after all three amounts for that row have been set.
                cmd.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                con.Close();
                throw;
            }
            con.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Same as zamok20, but for PereplProshPer_Form and dataGridView12. The VidPom key is
        /// worked out before the try block. Errors are shown and not rethrown.
        /// </summary>
        private void zamok6()
        {
            int varVidPom = 0;
            int varPodVidPom = 0;
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 1;
            }
            try
            {
                SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                con.Open();
                // The key must match the one myselect6 and save6 use for the same node and
                // filters, or the update changes no row.
                SqlCommand com = new SqlCommand("update PereplProshPer_Form set zamok='" + checkBox1.Checked + "' where SMO=@smo" +
                    " and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                    " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                    "and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
                com.Parameters.AddWithValue("@smo", comboBox1.Text);
                com.ExecuteNonQuery();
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
              
                dataGridView12.ForeColor = checkBox1.Checked ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
               
                con.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// dataGridView6 is shared: Graf6_2 pairs it with inputGrid, the table myselect6_2 fills,
        /// while Graf6_3 passes resultGrid.
        /// </summary>
        private void Graf6_2()
        {
            PrepareGrid(dataGridView6, inputGrid);
        }

        private void Graf6_3()
        {
            PrepareGrid(dataGridView6, resultGrid);
        }

        /// <summary>
        /// A variant of myselect6 for dataGridView6 and inputGrid that serves many tree nodes. It
        /// maps the selected node to a VidPom/PodVidPom pair and reads the lock flag. It then
        /// carries over only the previous month's DebitZadolj column.
        /// </summary>
        private void myselect6_2()
        {
            // Node names ending in _ot set VidPom 1 and those ending in _dt set VidPom 2, with
            // matching PodVidPom numbers: PereplProshPer_amp_ot gives 1/1 and
            // PereplProshPer_amp_dt gives 2/1. PereplProshPer_smp gives 3/0, and any unlisted node
            // keeps 0/0. The checks are independent ifs, but all the names are distinct, so at
            // most one sets the pair.
            int varVidPom = 0;
            int varPodVidPom = 0;
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 1;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_stmp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_vstmp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 26;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prSt_dst_ot")
            {
                varVidPom = 1;
                varPodVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prPol_dst_ot")
            {
                varVidPom = 1;
                varPodVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_naDom_dst_ot")
            {
                varVidPom = 1;
                varPodVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Ie_vn_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_IIe_vn_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_ds_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_ds_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_dpo_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_dpo_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_m_ovn_profp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_j_ovn_profp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_profilak_onsov_profp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_predv_onsov_profp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_period_onsov_profp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_cz_ot")
            {
                varVidPom = 1;
                varPodVidPom = 25;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_amp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 1;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_stmp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prSt_dst_dt")
            {
                varVidPom = 2;
                varPodVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_prPol_dst_dt")
            {
                varVidPom = 2;
                varPodVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_naDom_dst_dt")
            {
                varVidPom = 2;
                varPodVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Ie_vn_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_IIe_vn_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_ds_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_ds_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d04_dpo_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_d517_dpo_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_m_ovn_profp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_j_ovn_profp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_profilak_onsov_profp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_predv_onsov_profp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_period_onsov_profp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_cz_dt")
            {
                varVidPom = 2;
                varPodVidPom = 25;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_smp")
            {
                varVidPom = 3;
                varPodVidPom = 0;
            }
            // The Vsego_vn_disp nodes get PodVidPom 9 only when comboBox1 holds the one insurer
            // name compared here. For any other insurer they keep 0/0.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 16;
            }
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "PereplProshPer_Vsego_vn_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ds_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_dpo_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_disp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 16;
            }
            // The same insurer condition gates PodVidPom 23 for the Vsego_onsov_profp nodes, while
            // Vsego_ovn_profp below gets 19 for every insurer.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_ot")
                {
                    varVidPom = 1;
                    varPodVidPom = 23;
                }
                if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_onsov_profp_dt")
                {
                    varVidPom = 2;
                    varPodVidPom = 23;
                }
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_ot")
            {
                varVidPom = 1;
                varPodVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "PereplProshPer_Vsego_ovn_profp_dt")
            {
                varVidPom = 2;
                varPodVidPom = 19;
            }
            inputGrid.Clear();
            dataGridView6.Columns[1].ReadOnly = false;
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand com = new SqlCommand("select zamok from PereplProshPer_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) +
                    " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +
                    " and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
            com.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            // As in myselect6, null (no header) becomes false, and the raw value's type decides
            // between unlocked and never saved.
            object varZamok = com.ExecuteScalar();
            bool zamok = Convert.ToBoolean(varZamok);
            // Detached so the lock flag loaded below can be shown in checkBox1 without running
            // checkBox1_CheckedChanged.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (varZamok is bool)
            {
                button1.Enabled = !zamok;
                if (zamok)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true.
                    dataGridView6.ReadOnly = !suser;
                    dataGridView6.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView6.ReadOnly = false;
                    dataGridView6.ForeColor = System.Drawing.Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView6.ReadOnly = false;
                dataGridView6.ForeColor = System.Drawing.Color.Black;
                inputGrid.Clear();
            }
            // As in myselect6, carry-over is loaded even when this month's form was never filled;
            // unlike it, only the DebitZadolj column is read. inputGrid.Clear() above runs before this,
            // so these values stay in the grid.
            SqlCommand com2 = new SqlCommand("select pos, DebitZadolj \r\n                                from DebitZadolj_Form join DebitZadolj_FinD on DebitZadolj_Form.Id=DebitZadolj_FinD.FormId  \r\n                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + varVidPom + " and PodVidPom=" + varPodVidPom, con);
            int PD = 0;
            int PDm = 0;
            int SD = 0;
            int SDm = 0;
            if (comboBox2.SelectedIndex == 0)
            {
                PD = 12;
                PDm = -1;
            }
            if (comboBox3.SelectedIndex == 0)
            {
                SD = 12;
                SDm = -1;
            }
            // Same one-month step back as in myselect6, including month 12 of the year before when
            // index 0 is selected.
            com2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + PD);
            com2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text) + PDm);
            com2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + SD);
            com2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text) + SDm);
            com2.Parameters.AddWithValue("@p5", comboBox1.Text);
            SqlDataReader sqlread = com2.ExecuteReader();
            while (sqlread.Read()) // построчно считываем данные
            {
                // Only pos and DebitZadolj are selected, so FieldCount is 2 and only the first
                // data column of each matched row is written.
                int i = sqlread.GetInt32(0) + inputGrid.nHeaderRows;
                for (int k = 1; k < sqlread.FieldCount; k++)
                {
                    inputGrid.mycells[i, k + inputGrid.nHeaderColumns - 1].Value = sqlread[k];
                }
            }
            sqlread.Close();

            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // Repaints dataGridView6 after its values were set through inputGrid's cells.
            dataGridView6.Invalidate();
            con.Close();
        }
    }
}
