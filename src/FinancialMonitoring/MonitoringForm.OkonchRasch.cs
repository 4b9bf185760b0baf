/*
 * Loads, totals and saves the end-of-period settlement figures for the OkonchRasch forms on the
 * FinMon_ database, per selected smo, period and assistance kind. Both load paths derive each
 * position's value in SQL from several other forms' detail tables joined on pos. They write it
 * into a grid's cell by pos offset by the header rows, and put a clamped, position-filtered total
 * into textBox1. myselect13_1 also reads the form's lock flag and the saved NData column. save13
 * picks one of two transactional writers, which create the OkonchRasch_Form header on first save
 * and then write one detail row per grid row. zamok13 stores the checkBox1 lock flag and updates
 * the controls to match.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        #region 13

        /// <summary>
        /// Fills column 1 of primaryGrid with a per-position ok_Raschet computed from the P and NP
        /// form families, then shows their total, unless comboBox1 holds the one branch name that
        /// save13 also routes to save13_1.
        /// </summary>
        private void myselect13_0()
        {
            // Both kind codes are 1 for the OkonchRasch_amp_ot tree node and 0 otherwise; every
            // query and the saved header are filtered by this pair.
            int vidPom = 0, podvidPom = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { vidPom = 1; podvidPom = 1; }

            primaryGrid.Clear();
            // Column 1 is opened for editing because it holds the values save13_0 later writes
            // back.
            dataGridView13.Columns[1].ReadOnly = false;
            #region payment_registry

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // For the excluded branch name nothing is queried; the connection is then never
            // opened, and the Close below has nothing to close.
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                // ok_Raschet reduces to max(0, NaSobstvDeyat-AvansP-UderjP-PereplProshPerP) +
                // max(0, SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP), because each CASE adds
                // back a negative part. Example: P side 100-30-10-70 = -10 gives 0, NP side
                // 50-20-5-5 = 20, result 20. The joins are inner, so a pos missing from any joined
                // form yields no row at all.
                SqlCommand command2 = new SqlCommand(
                                            "select SumPoSchetuP_FinD.pos,NaSobstvDeyat+SumPoSchetuNP-(AvansP+AvansNP)-(UderjP+UderjNP)+\r\n" +
                                            "(case when (NaSobstvDeyat-AvansP-UderjP-PereplProshPerP<0)then ((NaSobstvDeyat-AvansP-UderjP-PereplProshPerP)*(-1)) else 0 end) +\r\n" +
                                            "(case when (SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP<0)then ((SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP)*(-1)) else 0 end)\r\n" +
                                            "-PereplProshPerP-PereplProshPerNP as ok_Raschet\r\n" +
                                            "from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID\r\n" +
                                            "    join \r\n" +
                                            "    (select pos,SumPoSchetuNP\r\n" +
                                            "    from SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID\r\n" +
                                            "    where dataZa="+(comboBox3.SelectedIndex + 1)+" and godZa="+Convert.ToInt32(comboBox5.Text)+" and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as SumNP on SumNP.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "    join \r\n" +
                                            "    (select pos,AvansP\r\n" +
                                            "    from AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID\r\n" +
                                            "    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as avp on avp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "    join \r\n" +
                                            "    (select pos,UderjP\r\n" +
                                            "    from UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID\r\n" +
                                            "    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as uderjp on uderjp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "    join \r\n" +
                                            "    (select pos,AvansNP\r\n" +
                                            "    from AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID\r\n" +
                                            "    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as avnp on avnp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "    join \r\n" +
                                            "    (select pos,UderjNP\r\n" +
                                            "    from UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID\r\n" +
                                            "    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as uderjnp on uderjnp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "\tjoin \r\n" +
                                            "    (select pos,PereplProshPerP,PereplProshPerNP\r\n" +
                                            "    from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID\r\n" +
                                            "    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + ")as perepl on perepl.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "where dataZa=" + (comboBox3.SelectedIndex + 1)+" and godZa="+Convert.ToInt32(comboBox5.Text)+" and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom, conn);
                // Only smo is bound as a parameter; the month, year and kind codes are
                // concatenated into the text.
                command2.Parameters.AddWithValue("@smo", comboBox1.Text);
                conn.Open();
                SqlDataReader drow = command2.ExecuteReader();
                while (drow.Read())
                {
                    if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
                    {
                        // pos is read as an int and shifted past the header rows, e.g. with 3
                        // header rows pos 5 lands in grid row 8; save13_0 undoes this with n -
                        // nHeaderRows.
                        int t = drow.GetInt32(0) + primaryGrid.nHeaderRows;
                        primaryGrid.mycells[t, 1].Value = drow["ok_Raschet"];
                    }
                }
                drow.Close();
                // This total leaves out pos 24, 37, 51, 57, 63 and 64, so it need not equal the sum
                // of column 1 as shown.
                SqlCommand command_sum = new SqlCommand("\r\n" +
                                            "select sum(pol)\r\n" +
                                            "from(\r\n" +
                                            "        select (case when ok_Raschet>0 then ok_Raschet else 0 end)as pol\r\n" +
                                            "        from(\r\n" +
                                            "                select SumPoSchetuP_FinD.pos,NaSobstvDeyat+SumPoSchetuNP-(AvansP+AvansNP)-(UderjP+UderjNP)+\r\n" +
                                            "                (case when (NaSobstvDeyat-AvansP-UderjP-PereplProshPerP<0)then ((NaSobstvDeyat-AvansP-UderjP-PereplProshPerP)*(-1)) else 0 end) +\r\n" +
                                            "                (case when (SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP<0)then ((SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP)*(-1)) else 0 end)\r\n" +
                                            "                -PereplProshPerP-PereplProshPerNP as ok_Raschet\r\n" +
                                            "                from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID\r\n" +
                                            "                join \r\n" +
                                            "                (select pos,SumPoSchetuNP\r\n" +
                                            "                from SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID\r\n" +
                                            "                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                            "                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as SumNP on SumNP.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "                join \r\n" +
                                            "                (select pos,AvansP\r\n" +
                                            "                from AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID\r\n" +
                                            "                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                            "                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as avp on avp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "                join \r\n" +
                                            "                (select pos,UderjP\r\n" +
                                            "                from UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID\r\n" +
                                            "                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                            "                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderjp on uderjp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "                join \r\n" +
                                            "                (select pos,AvansNP\r\n" +
                                            "                from AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID\r\n" +
                                            "                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                            "                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as avnp on avnp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "                join \r\n" +
                                            "                (select pos,UderjNP\r\n" +
                                            "                from UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID\r\n" +
                                            "                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                            "                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderjnp on uderjnp.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "\t            join \r\n" +
                                            "                (select pos,PereplProshPerP,PereplProshPerNP\r\n" +
                                            "                from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID\r\n" +
                                            "                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                            "                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as perepl on perepl.pos=SumPoSchetuP_FinD.pos\r\n" +
                                            "       where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + ") as qqq) as www", conn);
                command_sum.Parameters.AddWithValue("@smo", comboBox1.Text);
            
                // SUM returns a single row, which is NULL when no positions match; summa then
                // stays 0.
                decimal summa=0M;
                drow = command_sum.ExecuteReader();
                while (drow.Read())
                {
                    // DBNull is checked first because Convert.ToDecimal throws on it.
                    if (drow[0] is DBNull) { break; }
                    summa = Convert.ToDecimal(drow[0]);
                }
                drow.Close();
                // Custom format with group separators and two decimals, e.g. 1234.5 shows as
                // 1,234.50 under a culture using comma grouping.
                textBox1.Text = summa.ToString("0,0.00");
            }
            dataGridView13.Invalidate();
            conn.Close();
            #endregion payment_registry
        }

        /// <summary>
        /// Fills settlementSummaryTable column 1 with an unclamped per-position balance and column
        /// 2 with NData saved earlier, shows the clamped total, then loads the form's lock state
        /// into the controls.
        /// </summary>
        private void myselect13_1()
        {
            int vidPom = 0, podvidPom = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { vidPom = 1; podvidPom = 1; }
            #region payment_registry_1

            // Column 1 is made editable here because save13_1 writes it back along with column 2.
            settlementSummaryTable.Clear();
            dataGridView33.Columns[1].ReadOnly = false;
            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            
            conn.Open();
            // Here a position's value is
            // SumPoSchetu-DlyaDrugih+IzDrugih-Avans-Uderj-PereplProshPerP-PereplProshPerNP and may
            // be negative; e.g. 500-0+0-300-50-100-100 gives -50.
            SqlCommand command2 = new SqlCommand(
                                        "select SumPoSchetu_FinD.pos,(SumPoSchetu-DlyaDrugih+IzDrugih-Avans-Uderj-PereplProshPerP-PereplProshPerNP) as ok_Raschet\r\n" +
                                        "from SumPoSchetu_FinD join SumPoSchetu_Form on SumPoSchetu_FinD.FormID=SumPoSchetu_Form.ID\r\n" +
                                        "        join \r\n" +
                                        "        (select pos,Avans\r\n" +
                                        "        from Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                                        "        where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as av on av.pos=SumPoSchetu_FinD.pos\r\n" +
                                        "        join \r\n" +
                                        "        (select pos,Uderj\r\n" +
                                        "        from Uderj_FinD join Uderj_Form on Uderj_Form.ID=Uderj_FinD.FormID\r\n" +
                                        "        where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom+")as uderj  on uderj.pos=SumPoSchetu_FinD.pos \r\n" +
                                        "        join \r\n" +
						                "\t\t(select pos,PereplProshPerP,PereplProshPerNP\r\n" +
						                "\t\tfrom PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID\r\n" +
						                "\t\twhere dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + ")as perepl  on perepl.pos=SumPoSchetu_FinD.pos \r\n" +
                                        "where dataZa=" + (comboBox3.SelectedIndex + 1)+" and godZa="+Convert.ToInt32(comboBox5.Text)+" and smo=@smo and VidPom="+vidPom+" and PodVidPom="+podvidPom, conn);
            command2.Parameters.AddWithValue("@smo", comboBox1.Text);

            SqlDataReader drow = command2.ExecuteReader();
            while (drow.Read())
            {
                if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
                {
                    int t = drow.GetInt32(0) + settlementSummaryTable.nHeaderRows;
                    settlementSummaryTable.mycells[t, 1].Value = drow["ok_Raschet"];
                }
            }
            drow.Close();

            #region sum_buhg
            // The total clamps each row at zero before summing and drops the listed positions, so
            // the -50 row in the example above adds nothing.
            SqlCommand command_sum = new SqlCommand("\r\n" +
                                        "                    select sum(ok_Raschet)as kOplate\r\n" +
                                        "                    from(\r\n" +
                                        "                        select (case when SumPoSchetu-DlyaDrugih+IzDrugih-Avans-Uderj-PereplProshPerP-PereplProshPerNP >0 \r\n" +
                                        "                                then SumPoSchetu-DlyaDrugih+IzDrugih-Avans-Uderj-PereplProshPerP-PereplProshPerNP else 0 end) as ok_Raschet\r\n" +
                                        "                        from SumPoSchetu_FinD join SumPoSchetu_Form on SumPoSchetu_FinD.FormID=SumPoSchetu_Form.ID\r\n" +
                                        "                        join \r\n" +
                                        "                        (select pos,Avans\r\n" +
                                        "                        from Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                                        "                        where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                        "                        and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as av on av.pos=SumPoSchetu_FinD.pos\r\n" +
                                        "                        join \r\n" +
                                        "                        (select pos,Uderj\r\n" +
                                        "                        from Uderj_FinD join Uderj_Form on Uderj_Form.ID=Uderj_FinD.FormID\r\n" +
                                        "                        where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                        "                        and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderj  on uderj.pos=SumPoSchetu_FinD.pos \r\n" +
                                        "                        join \r\n" +
						                "\t\t(select pos,PereplProshPerP,PereplProshPerNP\r\n" +
						                "\t\tfrom PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID\r\n" +
						                "\t\twhere dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + "\r\n" +
                                        "                        and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as perepl  on perepl.pos=SumPoSchetu_FinD.pos \r\n" +
                                        "                    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + vidPom + " and PodVidPom=" + podvidPom + ")as qqq", conn);
            command_sum.Parameters.AddWithValue("@smo", comboBox1.Text);

            decimal summa = 0;
            drow = command_sum.ExecuteReader();
            while (drow.Read())
            {
                if (drow[0] is DBNull) { break; }
                summa = Convert.ToDecimal(drow[0]);
            }
            drow.Close();
            textBox1.Text = summa.ToString("0,0.00");
            #endregion sum_buhg

            #region check_closed
            // The lock row is matched on both the report period (dataV, godV) and the covered
            // period (dataZa, godZa) plus the kind codes.
            SqlCommand commandZamok = new SqlCommand("select zamok from OkonchRasch_Form where SMO=@smo and dataV="+(comboBox2.SelectedIndex+1)+" and godV="+Convert.ToInt32(comboBox4.Text)+" and dataZa="+(comboBox3.SelectedIndex+1)+" and godZa="+Convert.ToInt32(comboBox5.Text)+" and VidPom="+vidPom+" and PodVidPom="+podvidPom,conn);
            commandZamok.Parameters.AddWithValue("@smo", comboBox1.Text);
            // With no matching form ExecuteScalar returns null, and Convert.ToBoolean(null) gives
            // false, so a never-saved form counts as unlocked.
            bool zZamok = Convert.ToBoolean(commandZamok.ExecuteScalar());
            // The handler is detached so setting checkBox1.Checked below does not run
            // checkBox1_CheckedChanged.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            button1.Enabled = !zZamok;
            if (zZamok)
            {
                label7.Text = "Форма заблокирована";
                // A locked form stays editable only when suser is true; the save button is
                // disabled either way.
                dataGridView33.ReadOnly = !suser;
                dataGridView33.ForeColor = Color.Gray;
                checkBox1.Checked = true;
            }
            else
            {
                checkBox1.Checked = false;
                dataGridView33.ReadOnly = false;
                dataGridView33.ForeColor = Color.Black;
                label7.Text = " ";
            }
            #endregion check_closed
            
            // NData comes from the saved detail rows of this exact form and goes to column 2 by
            // the same pos-plus-header mapping.
            SqlCommand command3 = new SqlCommand(
                "select pos, NData  \r\n" +
                "                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  \r\n" +
                "                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom="+vidPom+" and PodVidPom="+podvidPom, conn);
            command3.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            command3.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            command3.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            command3.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            command3.Parameters.AddWithValue("@p5", comboBox1.Text);
            drow = command3.ExecuteReader();
            while (drow.Read())
            {
                int t = drow.GetInt32(0) + settlementSummaryTable.nHeaderRows;
                settlementSummaryTable.mycells[t, 2].Value = drow["NData"];
            }
            drow.Close();
            dataGridView33.Invalidate();
            conn.Close();
            #endregion payment_registry_1
            // The handler is reattached only after the whole load, so a user's later click on
            // checkBox1 reaches checkBox1_CheckedChanged again.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }

        /// <summary>
        /// The branch name that myselect13_0 skips is saved with save13_1, which also writes NData;
        /// every other smo uses save13_0.
        /// </summary>
        private void save13()
        {
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                save13_1();
                return;
            }

            save13_0();
        }

        /// <summary>
        /// Writes primaryGrid column 1 as OkonchRasch per position, updating an existing form or
        /// creating header and detail rows if none exists yet.
        /// </summary>
        private void save13_0()
        {
            int vidPom = 0, podvidPom = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { vidPom = 1; podvidPom = 1; }

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select Id from OkonchRasch_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom="+vidPom+" and PodvidPom="+podvidPom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            // The header is looked up outside the transaction; an int Id means the form exists,
            // while null (no row) sends it to the insert branch.
            Object formId = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            SqlCommand command2 = new SqlCommand("", conn, tr);
            int formIdI;
            if (formId is int)
            {
                // The update branch only changes detail rows that already exist; a pos with no
                // stored row is left unwritten.
                command2.CommandText = "update OkonchRasch_FinD set  OkonchRasch=@p1  where pos=@ps and FormId=@fi";
                formIdI = (int)formId;
            }
            else
            {
                // A new header stores the current server time and the current checkBox1 state as
                // zamok; SCOPE_IDENTITY returns the new Id as a decimal, hence Convert.ToInt32.
                command2.CommandText = "INSERT INTO OkonchRasch_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                command2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                command2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                command2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                command2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                command2.Parameters.AddWithValue("@p5", comboBox1.Text);
                command2.Parameters.AddWithValue("@p6", vidPom);
                command2.Parameters.AddWithValue("@p7", podvidPom);
                command2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                formIdI = Convert.ToInt32(command2.ExecuteScalar());
                // A fresh command is needed because the header parameters, including @p1, are
                // already attached to the old one.
                command2 = new SqlCommand("", conn, tr);
                command2.CommandText = "INSERT INTO OkonchRasch_FinD (pos,OkonchRasch, formID)VALUES (@ps, @p1, @fi)";
            }
            // The loop sets parameters by index, so @ps must be added first and @p1 second in both
            // branches.
            command2.Parameters.Add("@ps", SqlDbType.Int);
            command2.Parameters.Add("@p1", SqlDbType.Decimal);
            command2.Parameters.AddWithValue("@fi", formIdI);
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                // Only the OkonchRasch_amp_ot node writes detail rows; for other nodes the commit
                // stores just the header, if one was inserted.
                for (int n = primaryGrid.nHeaderRows; n < primaryGrid.nTotalRows; n++)
                {
                    command2.Parameters[0].Value = n - primaryGrid.nHeaderRows;
                    Object o = primaryGrid.mycells[n, 1].Value;
                    // An empty cell is saved as 0 instead of NULL.
                    command2.Parameters[1].Value = (o == null ? 0 : o);
                    command2.ExecuteNonQuery();
                }
            }

            tr.Commit();
            }
            catch
            {
                // Connection is null on a transaction that has already finished, so Rollback is
                // only called while it is still active; the exception is rethrown to the caller.
                if (tr.Connection != null) tr.Rollback();
                conn.Close();
                throw;
            }
            conn.Close();
            // The success message appears only after Commit has returned.
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Same flow as save13_0, over settlementSummaryTable, but each detail row also carries
        /// NData from column 2.
        /// </summary>
        private void save13_1()
        {
            int vidPom = 0, podvidPom = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { vidPom = 1; podvidPom = 1; }

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select Id from OkonchRasch_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidPom + " and PodvidPom=" + podvidPom, conn);
            command.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            Object formId = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            SqlCommand command2 = new SqlCommand("", conn, tr);
            int formIdI;
            if (formId is int)
            {
                // Updated rows get both OkonchRasch and NData; rows whose pos is not stored are
                // not created here.
                command2.CommandText = "update OkonchRasch_FinD set  OkonchRasch=@p1, NData=@p2  where pos=@ps and FormId=@fi";
                formIdI = (int)formId;
            }
            else
            {
                command2.CommandText = "INSERT INTO OkonchRasch_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                command2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                command2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                command2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                command2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                command2.Parameters.AddWithValue("@p5", comboBox1.Text);
                command2.Parameters.AddWithValue("@p6", vidPom);
                command2.Parameters.AddWithValue("@p7", podvidPom);
                command2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                formIdI = Convert.ToInt32(command2.ExecuteScalar());
                command2 = new SqlCommand("", conn, tr);
                command2.CommandText = "INSERT INTO OkonchRasch_FinD (pos,OkonchRasch,NData, formID)VALUES (@ps, @p1,@p2, @fi)";
            }

            command2.Parameters.Add("@ps", SqlDbType.Int);
            command2.Parameters.Add("@p1", SqlDbType.Decimal);
            // The index order @ps, @p1, @p2 is what Parameters[0], [1] and [2] in the loop rely
            // on.
            command2.Parameters.Add("@p2", SqlDbType.NVarChar);
            command2.Parameters.AddWithValue("@fi", formIdI);
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                for (int n = settlementSummaryTable.nHeaderRows; n < settlementSummaryTable.nTotalRows; n++)
                {
                    command2.Parameters[0].Value = n - settlementSummaryTable.nHeaderRows;
                    Object o = settlementSummaryTable.mycells[n, 1].Value;
                    Object d = settlementSummaryTable.mycells[n, 2].Value;
                    // An empty NData cell is sent as the number 0 into the NVarChar parameter.
                    command2.Parameters[2].Value = (d == null ? 0 : d);
                    command2.Parameters[1].Value = (o == null ? 0 : o);
                    command2.ExecuteNonQuery();
                }
            }

            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                conn.Close();
                throw;
            }
            conn.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Stores checkBox1 as the zamok flag of the matching form and mirrors it in label7,
        /// button1 and the grid's text colour; any error is only shown in a message box.
        /// </summary>
        private void zamok13()
        {
            try
            {
                SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                conn.Open();
                // Checked.ToString() yields True or False, which SQL Server converts to a bit
                // value; if no form row matches, nothing is updated.
                SqlCommand command = new SqlCommand("update OkonchRasch_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text), conn);
                command.Parameters.AddWithValue("@smo", comboBox1.Text);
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
                // Locked forms are drawn in gray and unlocked ones in black, matching the colours
                // myselect13_1 sets.
                dataGridView13.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                conn.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Both Graf methods only pass a grid and its table to PrepareGrid.
        /// </summary>
        private void Graf13_2()
        {
            PrepareGrid(dataGridView31, this.reportTable);
        }

        private void Graf13_3()
        {
            PrepareGrid(dataGridView2, this.tertiaryGrid);
        }
        #endregion 13
    }
}
