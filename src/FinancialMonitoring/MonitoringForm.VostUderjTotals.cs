/*
 * Loads and saves one form of recovered and withheld amounts (VostUderj, MEK, MEE, EKMP per
 * position) in the FinMon_ database, keyed by the SMO, two period pairs, a VidPom and a PodVidPom.
 * Both methods first turn the selected tree node name into that VidPom/PodVidPom pair: names
 * ending in _ot give VidPom 1, _dt give 2, and Uderj_smp gives 3. myselect9_3 handles the total
 * nodes: it reads the form's zamok flag to set up the lock UI, then fills TertiaryReportGrid with
 * per-position sums of the sub-forms that make up the chosen total. save9_2 takes the values from
 * SecondaryReportGrid and updates the detail rows of an existing form, or inserts a new header and
 * its details, all in one transaction. Both methods open their own connection from Form2.Server
 * and the Form1 credentials and close it before returning.
 */
namespace FinancialMonitoring
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Shows a total form read-only from the database: it sets the lock state from the zamok
        /// column, then fills TertiaryReportGrid with the sums of the sub-forms the total is built
        /// from. The PodVidPom of each total here matches the one save9_2 uses, so the lock lookup
        /// finds the same header row a save would write.
        /// </summary>
        private void myselect9_3()
        {
            // Both stay 0 when the node name matches no branch below. The lock lookup then
            // searches for VidPom 0 and PodVidPom 0.
            int vidPom = 0;
            int podVidPom = 0;
            // The branches are independent ifs, not else-ifs. Each tests a distinct node name, so
            // at most one of them assigns.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot")
            {
                vidPom = 1;
                podVidPom = 3;
            }
            // For one particular comboBox1 entry this branch and its three counterparts are
            // skipped. Those nodes then keep VidPom 0 and PodVidPom 0, and the later total query
            // is built with VidPom=0.
            if ((comboBox1.Text != "Отделение страховой компании \"Образец-Мед\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot"))
            {
                vidPom = 1;
                podVidPom = 9;
            }
            if ((comboBox1.Text != "Отделение страховой компании \"Образец-Мед\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot"))
            {
                vidPom = 1;
                // 0x17 is 23, the PodVidPom whose total query below adds sub-types 20, 21 and 22.
                // 0x18 (24) adds 17, 18, 20, 21 and 22.
                podVidPom = 0x17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt")
            {
                vidPom = 2;
                podVidPom = 3;
            }
            if ((comboBox1.Text != "Отделение страховой компании \"Образец-Мед\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt"))
            {
                vidPom = 2;
                podVidPom = 9;
            }
            if ((comboBox1.Text != "Отделение страховой компании \"Образец-Мед\"") && (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt"))
            {
                vidPom = 2;
                podVidPom = 0x17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x18;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            {
                vidPom = 1;
                podVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                vidPom = 2;
                podVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            {
                vidPom = 1;
                podVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                vidPom = 2;
                podVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            {
                vidPom = 1;
                podVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                vidPom = 2;
                podVidPom = 16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            {
                vidPom = 1;
                podVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                vidPom = 2;
                podVidPom = 19;
            }
            // Both grids are cleared before loading, so positions the query does not return stay
            // empty and hold no values from an earlier selection.
            this.SecondaryReportGrid.Clear();
            this.TertiaryReportGrid.Clear();
            // Connect Timeout=5 makes Open fail after five seconds when the server cannot be
            // reached.
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Reads only the lock flag of the single header row for this SMO, the two period pairs
            // and the VidPom/PodVidPom pair. The detail sums come from the second query.
            SqlCommand cmd = new SqlCommand("select zamok from VostUderj_Form where SMO=@smo and dataV=@dataV and godV=@godV and dataZa=@dataZa and godZa=@godZa and VidPom=@vidPom and PodVidPom=@podVidPom", connection);
            cmd.Parameters.AddWithValue("@smo", this.comboBox1.Text);
            // The selected index is turned into a 1-based number, for example index 0 gives 1. The
            // year combos are parsed with Convert.ToInt32, which throws before the connection is
            // opened if their text is not numeric.
            cmd.Parameters.AddWithValue("@dataV", this.comboBox2.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@godV", Convert.ToInt32(this.comboBox4.Text));
            cmd.Parameters.AddWithValue("@dataZa", this.comboBox3.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@godZa", Convert.ToInt32(this.comboBox5.Text));
            cmd.Parameters.AddWithValue("@vidPom", vidPom);
            cmd.Parameters.AddWithValue("@podVidPom", podVidPom);
            connection.Open();
            object scalar = cmd.ExecuteScalar();
            // When no form row matches, ExecuteScalar returns null, which converts to false. The
            // is-bool test below then shows the form as never filled.
            bool flag = Convert.ToBoolean(scalar);
            // The handler is detached before checkBox1.Checked is set from data, so loading the
            // lock state does not run the user's checkbox logic. The finally block reattaches it
            // exactly once, even when a query throws.
            this.checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            try
            {
            // A bool means a header row exists with a non-null zamok. A locked form disables
            // button1 and greys the grid, and an unlocked one restores the editable look.
            if (scalar is bool)
            {
                this.button1.Enabled = !flag;
                if (flag)
                {
                    this.label7.Text = "Форма заблокирована";
                    // When locked, the grid stays editable only when suser is true.
                    this.dataGridView25.ReadOnly = !this.suser;
                    this.dataGridView25.ForeColor = Color.Gray;
                    this.checkBox1.Checked = true;
                }
                else
                {
                    this.checkBox1.Checked = false;
                    this.dataGridView25.ReadOnly = false;
                    this.dataGridView25.ForeColor = Color.Black;
                    this.label7.Text = " ";
                }
            }
            else
            {
                // Reached when no header row matched or zamok is DBNull. The raw value and the
                // grid go to ShowLock.
                ShowLock(scalar, this.dataGridView25);
            }
            // Each total below is rebuilt on the fly by joining its sub-forms on pos. The base
            // table is the last sub-type, and each derived table is one more sub-type for the same
            // period, SMO and VidPom. Because these are inner joins, a pos appears only if every
            // sub-form has a detail row for it.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt"))
            {
                // The dst total (3) adds sub-types 4, 5 and 6 column by column. For example,
                // VostUderj values of 10, 20 and 5 at one pos give prPR 35. A NULL in any addend
                // makes that sum NULL.
                cmd = new SqlCommand("select pvp4.pos,pvp4.VostUderj+pvp5.VostUderj +VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp4.MEK+pvp5.MEK, VostUderj_FinD.MEE+pvp4.MEE+pvp5.MEE, VostUderj_FinD.EKMP+pvp4.EKMP+pvp5.EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=4) as pvp4 on pvp4.pos=VostUderj_FinD.pos\r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP \r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=5) as pvp5 on pvp5.pos=VostUderj_FinD.pos\r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=6", connection);
            }
            // The vn_disp total (9) adds sub-types 7 and 8. Here the alias pvp4 holds sub-type 7,
            // so alias names do not match the numbers they filter.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt"))
            {
                cmd = new SqlCommand("select pvp4.pos,pvp4.VostUderj +VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp4.MEK, VostUderj_FinD.MEE+pvp4.MEE, VostUderj_FinD.EKMP+pvp4.EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=7) as pvp4 on pvp4.pos=VostUderj_FinD.pos\r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=8", connection);
            }
            // The ds_disp total (12) adds sub-types 10 and 11.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt"))
            {
                cmd = new SqlCommand("select pvp5.pos,pvp5.VostUderj +VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp5.MEK, VostUderj_FinD.MEE+pvp5.MEE, VostUderj_FinD.EKMP+pvp5.EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP \r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=10) as pvp5 on pvp5.pos=VostUderj_FinD.pos\r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=11", connection);
            }
            // The dpo_disp total (15) adds sub-types 13 and 14.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt"))
            {
                cmd = new SqlCommand("select pvp5.pos,pvp5.VostUderj +VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp5.MEK, VostUderj_FinD.MEE+pvp5.MEE, VostUderj_FinD.EKMP+pvp5.EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP \r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=13) as pvp5 on pvp5.pos=VostUderj_FinD.pos\r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=14", connection);
            }
            // The disp total (16) adds all six sub-forms behind the vn, ds and dpo totals: 7, 8,
            // 10, 11, 13 and 14. It reads those leaf forms directly rather than the intermediate
            // totals.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt"))
            {
                cmd = new SqlCommand("select pvp7.pos,\r\n                                       pvp7.VostUderj+pvp8.VostUderj+pvp10.VostUderj+pvp11.VostUderj+pvp13.VostUderj+VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK+pvp13.MEK, \r\n                                       VostUderj_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE+pvp13.MEE,\r\n                                       VostUderj_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP+pvp13.EKMP \r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=7) as pvp7 on pvp7.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=8) as pvp8 on pvp8.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=10) as pvp10 on pvp10.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=11) as pvp11 on pvp11.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=13) as pvp13 on pvp13.pos=VostUderj_FinD.pos\r\n                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=14", connection);
            }
            // The ovn_profp total (19) adds sub-types 17 and 18.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt"))
            {
                cmd = new SqlCommand("select pvp4.pos,pvp4.VostUderj +VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp4.MEK, VostUderj_FinD.MEE+pvp4.MEE, VostUderj_FinD.EKMP+pvp4.EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=17) as pvp4 on pvp4.pos=VostUderj_FinD.pos\r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=18", connection);
            }
            // The onsov_profp total (23) adds sub-types 20, 21 and 22.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt"))
            {
                cmd = new SqlCommand("select pvp4.pos,pvp4.VostUderj+pvp5.VostUderj +VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp4.MEK+pvp5.MEK, VostUderj_FinD.MEE+pvp4.MEE+pvp5.MEE, VostUderj_FinD.EKMP+pvp4.EKMP+pvp5.EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=20) as pvp4 on pvp4.pos=VostUderj_FinD.pos\r\n                                       join (select pos,VostUderj, MEK, MEE, EKMP \r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=21) as pvp5 on pvp5.pos=VostUderj_FinD.pos\r\n                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=22", connection);
            }
            // The profp total (24) adds sub-types 17, 18, 20, 21 and 22, spanning both the ovn and
            // onsov groups. Despite their names, the aliases pvp7 through pvp11 filter 17, 18, 20
            // and 21.
            if ((this.treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot") || (this.treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt"))
            {
                cmd = new SqlCommand("select pvp7.pos,\r\n                                       pvp7.VostUderj+pvp8.VostUderj+pvp10.VostUderj+pvp11.VostUderj+VostUderj_FinD.VostUderj as prPR,\r\n                                       VostUderj_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK, \r\n                                       VostUderj_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE,\r\n                                       VostUderj_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP \r\n                                       from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=17) as pvp7 on pvp7.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=18) as pvp8 on pvp8.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=20) as pvp10 on pvp10.pos=VostUderj_FinD.pos\r\n                                        join (select pos,VostUderj, MEK, MEE, EKMP\r\n                                                from VostUderj_Form join VostUderj_FinD on VostUderj_Form.Id=VostUderj_FinD.FormId  \r\n                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=21) as pvp11 on pvp11.pos=VostUderj_FinD.pos\r\n                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidPom + " and PodVidPom=22", connection);
            }
            // Every total query shares these five parameters, while vidPom is concatenated into
            // the text as an int. They are added to whichever command the node branches above last
            // assigned.
            cmd.Parameters.AddWithValue("@p1", (int)(this.comboBox2.SelectedIndex + 1));
            cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(this.comboBox4.Text));
            cmd.Parameters.AddWithValue("@p3", (int)(this.comboBox3.SelectedIndex + 1));
            cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(this.comboBox5.Text));
            cmd.Parameters.AddWithValue("@p5", this.comboBox1.Text);
            // The reader runs on the same open connection as the lock query, which has already
            // finished because ExecuteScalar consumes its result.
            SqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // pos is a 0-based data row, shifted past the header rows. With 2 header rows, pos
                // 0 lands in grid row 2, the same offset save9_2 subtracts.
                int rowIndex = reader.GetInt32(0) + this.TertiaryReportGrid.nHeaderRows;
                for (int i = 1; i < reader.FieldCount; i++)
                {
                    // Result column 0 is pos, so columns 1 to 4 (prPR, MEK, MEE, EKMP) go to the
                    // first four data columns. For example, i=1 goes to column nHeaderColumns.
                    this.TertiaryReportGrid.mycells[rowIndex, (i + this.TertiaryReportGrid.nHeaderColumns) - 1].Value = reader[i];
                }
            }
            reader.Close();
            }
            finally
            {
                // Reattaching here pairs with the detach done before the try.
                this.checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                connection.Close();
            }
            // Forces a repaint so the colour and read-only changes made above show at once.
            this.dataGridView25.Invalidate();
        }
        /// <summary>
        /// Writes the values in SecondaryReportGrid to the form picked by the selected node. An
        /// existing header gets its detail rows updated, and a missing one gets a new header
        /// inserted plus one detail row per grid row. Either way the detail rows reference the
        /// header Id.
        /// </summary>
        private void save9_2()
        {
            // Nodes not listed below, including the dst and profp totals, leave both at 0, so the
            // save targets a form with VidPom 0 and PodVidPom 0.
            int vidPom = 0;
            int podVidPom = 0;
            // Each leaf node maps to one PodVidPom. These are the numbers the total queries in
            // myselect9_3 join on, for example 4, 5 and 6 for the dst total.
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            {
                vidPom = 1;
                podVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
            {
                vidPom = 1;
                // 0x1a is 26.
                podVidPom = 0x1a;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
            {
                vidPom = 1;
                podVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
            {
                vidPom = 1;
                podVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
            {
                vidPom = 1;
                podVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
            {
                vidPom = 1;
                podVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot")
            {
                vidPom = 1;
                podVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
            {
                vidPom = 1;
                podVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
            {
                vidPom = 1;
                podVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
            {
                vidPom = 1;
                podVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
            {
                vidPom = 1;
                podVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
            {
                vidPom = 1;
                podVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
            {
                vidPom = 1;
                podVidPom = 0x19;
            }
            // Uderj_amp_dt has PodVidPom 1. The matching _ot name is not in this list.
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt")
            {
                vidPom = 2;
                podVidPom = 1;
            }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt")
            {
                vidPom = 2;
                podVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
            {
                vidPom = 2;
                podVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
            {
                vidPom = 2;
                podVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
            {
                vidPom = 2;
                podVidPom = 6;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
            {
                vidPom = 2;
                podVidPom = 7;
            }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
            {
                vidPom = 2;
                podVidPom = 8;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
            {
                vidPom = 2;
                podVidPom = 10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
            {
                vidPom = 2;
                podVidPom = 11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
            {
                vidPom = 2;
                podVidPom = 13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
            {
                vidPom = 2;
                podVidPom = 14;
            }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x11;
            }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
            {
                vidPom = 2;
                podVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x16;
            }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
            {
                vidPom = 2;
                podVidPom = 0x19;
            }
            // Uderj_smp is the only node with VidPom 3, and it has no PodVidPom split.
            if (treeView1.SelectedNode.Name == "Uderj_smp")
            {
                vidPom = 3;
                podVidPom = 0;
            }
            // These total nodes are also saveable, with the same PodVidPom numbers myselect9_3
            // uses. Unlike there, no comboBox1 entry is excluded.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
            {
                vidPom = 1;
                podVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            {
                vidPom = 1;
                podVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            {
                vidPom = 1;
                podVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            {
                vidPom = 1;
                podVidPom = 0x10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            {
                vidPom = 2;
                podVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                vidPom = 2;
                podVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                vidPom = 2;
                podVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                vidPom = 2;
                podVidPom = 0x10;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x17;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            {
                vidPom = 1;
                podVidPom = 0x13;
            }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                vidPom = 2;
                podVidPom = 0x13;
            }
            // Connect Timeout=5 makes Open fail after five seconds when the server cannot be
            // reached.
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Finds the header Id for this exact key. Its result decides between the update and
            // insert paths.
            SqlCommand cmd = new SqlCommand("select Id from VostUderj_Form where smo=@smo and dataV=@dataV and godV=@godV and dataZa=@dataZa and godZa=@godZa and VidPom=@vidPom and PodVidPom=@podVidPom", connection);
            cmd.Parameters.AddWithValue("@smo", this.comboBox1.Text);
            cmd.Parameters.AddWithValue("@dataV", this.comboBox2.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@godV", Convert.ToInt32(this.comboBox4.Text));
            cmd.Parameters.AddWithValue("@dataZa", this.comboBox3.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@godZa", Convert.ToInt32(this.comboBox5.Text));
            cmd.Parameters.AddWithValue("@vidPom", vidPom);
            cmd.Parameters.AddWithValue("@podVidPom", podVidPom);
            connection.Open();
            // An int result means the header exists. Otherwise the value is null and a new header
            // is created.
            object scalar = cmd.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            // The new command is bound to the transaction, which is required once a transaction is
            // open on the connection.
            cmd = new SqlCommand("", connection, tr);
            int idForm;
            // The update path never touches the header, so zamok keeps its stored value whatever
            // checkBox1 shows.
            if (scalar is int)
            {
                // An update for a pos with no detail row changes nothing and raises no error.
                cmd.CommandText = "update VostUderj_FinD set VostUderj=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
                idForm = (int)scalar;
            }
            else
            {
                // SCOPE_IDENTITY() returns the Id generated by this insert within the same batch,
                // and the following detail rows use it.
                cmd.CommandText = "INSERT INTO VostUderj_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd.Parameters.AddWithValue("@p1", (int)(this.comboBox2.SelectedIndex + 1));
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(this.comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", (int)(this.comboBox3.SelectedIndex + 1));
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(this.comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", this.comboBox1.Text);
                cmd.Parameters.AddWithValue("@p6", vidPom);
                cmd.Parameters.AddWithValue("@p7", podVidPom);
                // A new header takes its lock flag from the checkbox as it is at save time.
                cmd.Parameters.AddWithValue("@p8", this.checkBox1.Checked);
                // SCOPE_IDENTITY() comes back as a numeric value, so it is converted to int.
                idForm = Convert.ToInt32(cmd.ExecuteScalar());
                // A fresh command is needed because this one already carries the header's @p1 to
                // @p8. Adding the detail parameters to it would duplicate names.
                cmd = new SqlCommand("", connection, tr);
                cmd.CommandText = "INSERT INTO VostUderj_FinD (pos, VostUderj, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }
            // The parameter order is fixed: @ps at index 0, @p1 to @p4 at indexes 1 to 4, and @fi
            // at index 5. The loop below addresses them by index.
            cmd.Parameters.Add("@ps", SqlDbType.Int);
            for (int k = 1; k <= 4; k++)
            {
                cmd.Parameters.Add("@p" + k, SqlDbType.Decimal);
            }
            // @fi stays the same for every row, either the existing Id or the newly inserted one.
            cmd.Parameters.AddWithValue("@fi", idForm);
            // One statement runs for each data row, with pos counting from 0 after the header
            // rows. With nHeaderRows 2, grid row 5 is saved as pos 3.
            for (int i = this.SecondaryReportGrid.nHeaderRows; i < this.SecondaryReportGrid.nTotalRows; i++)
            {
                // This offset is the inverse of the one myselect9_3 uses when it places rows by
                // pos.
                cmd.Parameters[0].Value = i - this.SecondaryReportGrid.nHeaderRows;
                for (int j = this.SecondaryReportGrid.nHeaderColumns; j < this.SecondaryReportGrid.nTotalColumns; j++)
                {
                    object cellValue = this.SecondaryReportGrid.mycells[i, j].Value;
                    // Data column 0 feeds @p1 (VostUderj), and so on up to @p4. Empty cells are
                    // stored as 0 instead of NULL.
                    cmd.Parameters[(j - this.SecondaryReportGrid.nHeaderColumns) + 1].Value = cellValue ?? 0;
                }
                // The same command is reused for every row, with only the parameter values
                // changing between executions.
                cmd.ExecuteNonQuery();
            }
            // Until this commit, no header or detail change is visible to other connections.
            tr.Commit();
            }
            catch
            {
                // Rollback runs only while the transaction still has its connection, meaning it
                // was not already completed or zombied. The error is then rethrown to the caller.
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                throw;
            }
            connection.Close();
            // This is reached only after a successful commit, so failed saves leave saveCount
            // unchanged.
            this.saveCount++;
        }
    }
}
