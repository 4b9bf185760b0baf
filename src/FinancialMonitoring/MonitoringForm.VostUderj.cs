/*
 * Saves, locks and loads one kind of monthly form, kept in SQL Server as a header row in
 * VostUderj_Form and detail rows in VostUderj_FinD. A header is identified by comboBox1 (bound as
 * @smo), the two period pairs from comboBox2/4 and comboBox3/5, and a VidPom/PodVidPom pair chosen
 * from the selected tree node. save9 writes grid cells into detail rows. zamok9 stores checkBox1
 * as the header's zamok flag. myselect9_2 reads that flag and the detail rows back into
 * SecondaryReportGrid. Each method opens its own connection from Form2.Server and the Form1 login,
 * and a locked header disables button1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Windows.Forms.DataVisualization.Charting;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {

        /// <summary>
        /// Stores the grid for the selected node as one header plus one detail row per data row. It
        /// updates an existing header's detail rows, or inserts a new header and new detail rows.
        /// saveCount grows only when the whole save succeeds.
        /// </summary>
        void save9()
        {
            // c and e become the VidPom and PodVidPom values. For any node other than the two
            // checked below, they stay 0 and no grid rows are written.
            int c = 0, e = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            { c = 1; e = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            { c = 1; e = 2; }
            

            SqlConnection cn = new SqlConnection(Form2.Server + ";" + "Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Period months come from the combo index plus one, so SelectedIndex 0 is stored as 1.
            // The years are parsed from the combo text, so non-numeric text throws before the
            // connection opens.
            SqlCommand cm0 = new SqlCommand(
                "select Id from VostUderj_Form where smo=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1)
                + " and godV=" + Convert.ToInt32(comboBox4.Text)
                + " and dataZa=" + (comboBox3.SelectedIndex + 1)
                + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom=" + c + " and PodVidPom=" + e, cn);
            cm0.Parameters.AddWithValue("@smo", comboBox1.Text);

            cn.Open();
            // An int result means a matching header already exists. Anything else, such as null
            // when no row matches, takes the insert path.
            object obj_id = cm0.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = cn.BeginTransaction();
            try
            {
            SqlCommand cm = new SqlCommand("", cn, tr);
            int id;
            if (obj_id is int)
            {
                // The update path only changes detail rows that already exist for a given pos and
                // FormId. It inserts no rows that are missing.
                cm.CommandText = "update VostUderj_FinD set VostUderj=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                id = (int)obj_id;
            }
            else
            {
                // SCOPE_IDENTITY returns the new header Id in the same batch. This lets the detail
                // rows reference the new header inside the same transaction.
                cm.CommandText = "INSERT INTO VostUderj_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cm.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cm.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cm.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cm.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cm.Parameters.AddWithValue("@p5", comboBox1.Text);
                cm.Parameters.AddWithValue("@p6", c);
                cm.Parameters.AddWithValue("@p7", e);
                cm.Parameters.AddWithValue("@p8", checkBox1.Checked);
                 // SCOPE_IDENTITY comes back as a decimal, so Convert.ToInt32 turns it into the
                 // int key.
                 id = Convert.ToInt32(cm.ExecuteScalar());

                // A fresh command replaces the header insert, so the detail parameters added below
                // start at index 0 on both paths.
                cm = new SqlCommand("", cn, tr);
                cm.CommandText = "INSERT INTO VostUderj_FinD (pos, VostUderj, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";

            }
            // Parameters are added in the order @ps, @p1 to @p4, then @fi. The loops below address
            // them by index: 0 is pos, and 1 to 4 are the data columns in order.
            cm.Parameters.Add("@ps", SqlDbType.Int);
            for (int i = 1; i <= 4; i++)
                cm.Parameters.Add("@p" + i, SqlDbType.Decimal);

            // Every detail row in this save uses the same header Id.
            cm.Parameters.AddWithValue("@fi", id);


            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                for (int i = MainReportGrid.nHeaderRows; i < MainReportGrid.nTotalRows; i++)
                {
                    // pos is the row number counted from the first data row. With nHeaderRows = 2,
                    // grid row 2 is stored as pos 0.
                    cm.Parameters[0].Value = i - MainReportGrid.nHeaderRows;
                    for (int k = MainReportGrid.nHeaderColumns; k < MainReportGrid.nTotalColumns; k++)
                    {
                        object s = MainReportGrid.mycells[i, k].Value;
                        // The first data column goes to parameter 1 (@p1), the next to 2, and so
                        // on. Empty cells are written as 0 rather than NULL.
                        cm.Parameters[k - MainReportGrid.nHeaderColumns + 1].Value = s ?? 0;
                    }

                    cm.ExecuteNonQuery();
                }
            }
            // Same row-to-pos mapping as above, but read from SecondaryReportGrid for the second
            // node.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                for (int i = SecondaryReportGrid.nHeaderRows; i < SecondaryReportGrid.nTotalRows; i++)
                {
                    cm.Parameters[0].Value = i - SecondaryReportGrid.nHeaderRows;
                    for (int k = SecondaryReportGrid.nHeaderColumns; k < SecondaryReportGrid.nTotalColumns; k++)
                    {
                        object s = SecondaryReportGrid.mycells[i, k].Value;
                        cm.Parameters[k - SecondaryReportGrid.nHeaderColumns + 1].Value = s ?? 0;
                    }

                    cm.ExecuteNonQuery();
                }
            }
            // Nothing is visible to other connections until this commit. The header and every
            // detail row become permanent together.
            tr.Commit();
            }
            catch
            {
                // A transaction that has already completed reports a null Connection, so Rollback
                // is only called while it is still active. The exception is rethrown, which skips
                // saveCount.
                if (tr.Connection != null) tr.Rollback();
                cn.Close();
                throw;
            }
            cn.Close();
            saveCount++;
        }

        /// <summary>
        /// Writes checkBox1's state into the matching header's zamok column, then mirrors the lock
        /// in the UI. Errors are shown in a message box rather than thrown.
        /// </summary>
        void zamok9()
        {
            try
            {
                // Only the amp node sets c and e here. Any other selection matches headers stored
                // with VidPom 0 and PodVidPom 0.
                int c = 0, e = 0;
                if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
                { c = 1; e = 1; }

                SqlConnection cn = new SqlConnection(Form2.Server + ";" + "Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                cn.Open();
                // The flag is written as the text of the bool. If no header matches, nothing
                // changes in the table, but the UI below still switches.
                SqlCommand cm = new SqlCommand("update VostUderj_Form set zamok='" + checkBox1.Checked.ToString()
                + "' where SMO=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1)
                + " and godV=" + Convert.ToInt32(comboBox4.Text)
                + " and dataZa=" + (comboBox3.SelectedIndex + 1)
                + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom="+ c+ " and PodVidPom="+e, cn);
                cm.Parameters.AddWithValue("@smo", comboBox1.Text);
                cm.ExecuteNonQuery();

                // A locked form disables button1, and unlocking enables it again.
                if (checkBox1.Checked)
                {
                    label7.Text = "Форма заблокирована"; button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована"; button1.Enabled = true;
                }
                // Grey text marks dataGridView9 as locked, and black marks it as editable.
                dataGridView9.ForeColor = (checkBox1.Checked ? Color.Gray : Color.Black);
                cn.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Graf9_2 and Graf9_6 differ only in which report grid they pass to PrepareGrid together
        /// with dataGridView25.
        /// </summary>
        void Graf9_2()
        { PrepareGrid(dataGridView25, SecondaryReportGrid); }
        void Graf9_6()
        { PrepareGrid(dataGridView25, TertiaryReportGrid); }

        /// <summary>
        /// Loads the lock flag and the detail rows for the selected node into SecondaryReportGrid
        /// and sets the lock UI. Nothing is written back.
        /// </summary>
        void myselect9_2()
        {
            // Every if below is evaluated and none uses else, so the last matching node name
            // decides c and e. For example, "Uderj_stmp_dt" gives c = 2, e = 2. An unmatched node
            // leaves 0 and 0.
            int c = 0, e = 0;
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            { c = 1; e = 2;}
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
            { c = 1; e = 26; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
            { c = 1; e = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
            { c = 1; e = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
            { c = 1; e = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
            { c = 1; e = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot")
            { c = 1; e = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
            { c = 1; e = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
            { c = 1; e = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
            { c = 1; e = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
            { c = 1; e = 14; }

            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
            { c = 1; e = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
            { c = 1; e = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
            { c = 1; e = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
            { c = 1; e = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
            { c = 1; e = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
            { c = 1; e = 25; }


            if (treeView1.SelectedNode.Name == "Uderj_amp_dt")
            { c = 2; e = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt")
            { c = 2; e = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
            { c = 2; e = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
            { c = 2; e = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
            { c = 2; e = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
            { c = 2; e = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
            { c = 2; e = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
            { c = 2; e = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
            { c = 2; e = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
            { c = 2; e = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
            { c = 2; e = 14; }

            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
            { c = 2; e = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
            { c = 2; e = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
            { c = 2; e = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
            { c = 2; e = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
            { c = 2; e = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
            { c = 2; e = 25; }

            if (treeView1.SelectedNode.Name == "Uderj_smp")
            { c = 3; e = 0; }

            // This node and a few below are mapped only when comboBox1 holds this exact text. For
            // any other comboBox1 value they keep c = 0, e = 0.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
            { c = 1; e = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            { c = 1; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            { c = 1; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            { c = 1; e = 16; }

            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            { c = 2; e = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            { c = 2; e = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            { c = 2; e = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            { c = 2; e = 16; }

            // Both the ot and dt variants of this node share e = 23 and differ only in c.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
                { c = 1; e = 23; }
                if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
                { c = 2; e = 23; }
            }

            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            { c = 1; e = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            { c = 2; e = 19; }





            // The grid is emptied first, so a node without stored rows shows no values from the
            // previous selection.
            SecondaryReportGrid.Clear();
            dataGridView25.Columns[2].ReadOnly = false;
            dataGridView25.Columns[3].ReadOnly = false;
            SqlConnection cn = new SqlConnection(Form2.Server + ";" + "Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand cm0 = new SqlCommand("select zamok from VostUderj_Form where SMO=@smo"
                + " and dataV=" + (comboBox2.SelectedIndex + 1)
                + " and godV=" + Convert.ToInt32(comboBox4.Text)
                + " and dataZa=" + (comboBox3.SelectedIndex + 1)
                + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                + " and VidPom=" + c + " and PodVidPom=" + e, cn);
            cm0.Parameters.AddWithValue("@smo", comboBox1.Text);
             
            cn.Open();
            object obj0 = cm0.ExecuteScalar();
            // Convert.ToBoolean gives false for a null result, so a missing header is read as
            // unlocked. The obj0 type check below tells a missing header apart from an unlocked
            // one.
            bool zm = Convert.ToBoolean(obj0);
            // The handler is detached while checkBox1 is set from the database, so loading a form
            // does not run the handler. The finally block reattaches it even if loading fails.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            try
            {
           
            if (obj0 is bool)
            {
                button1.Enabled = !zm;
                if (zm)
                {
                    label7.Text = "Форма заблокирована";
                    // When locked, the grid stays editable only if suser is true, but it is greyed
                    // for every user.
                    dataGridView25.ReadOnly = !suser; dataGridView25.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {checkBox1.Checked = false; dataGridView25.ReadOnly = false; dataGridView25.ForeColor = Color.Black; label7.Text = " ";
               }
                // Detail columns are selected in the same order save9 writes them, so field 1 is
                // VostUderj and fields 2 to 4 follow.
                SqlCommand cm = new SqlCommand(@"select pos, VostUderj, MEK, MEE, EKMP 
                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  
                               where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom="+c +" and PodVidPom="+e, cn);

                cm.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                cm.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cm.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                cm.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cm.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader rd = cm.ExecuteReader();
                while (rd.Read())
                {
                    // Stored pos is turned back into a grid row. With nHeaderRows = 2, pos 0 lands
                    // on row 2. Field i goes to column i + nHeaderColumns - 1, so field 1 fills
                    // the first data column.
                    int r = rd.GetInt32(0) + SecondaryReportGrid.nHeaderRows;
                    for (int i = 1; i < rd.FieldCount; i++)
                        SecondaryReportGrid.mycells[r, i + SecondaryReportGrid.nHeaderColumns - 1].Value = rd[i];
                }
                rd.Close();

            }
            else
            {
               // No header exists for this key, so the form is shown as unlocked and empty with
               // saving enabled.
               label7.Text = "Форма не заполнялась"; checkBox1.Checked = false; button1.Enabled = true;
                dataGridView25.ReadOnly = false; dataGridView25.ForeColor = Color.Black;
                SecondaryReportGrid.Clear();
                
            }
            }
            finally
            {
                checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                cn.Close();
            }
            // Forces dataGridView25 to repaint with the values just loaded into
            // SecondaryReportGrid.
            dataGridView25.Invalidate();
        }
    }
}
