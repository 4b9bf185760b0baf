/*
 * Computes, shows and stores per-position settlement figures for the period, insurer (comboBox1)
 * and tree node chosen in the form. The period comes from comboBox2 and comboBox3, each as the
 * 1-based index of the selected item, and from comboBox4 and comboBox5 as integers. The tree node
 * name picks a VidPom/PodVidPom pair. myselect31 fills reportTable31 or alternateReportTable:
 * column 1 from arithmetic over four source tables, textBox2 from a clamped total, and column 2
 * plus the lock state (checkBox1, button1, label7) from OkonchRaschP tables. save31 and save13_2
 * write the cells back as a header row plus one detail row per position, so a grid must be loaded
 * before it is saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Saves reportTable into the OkonchRasch tables under the key built from the combo boxes
        /// and the selected tree node. It reuses the header row if one exists, otherwise creates
        /// one, and then writes one detail row per data row of the table.
        /// </summary>
        private void save13_2()
        {
            // Both stay 0 when the selected node name matches none of the checks below, and the
            // save then runs under the pair 0/0.
            int VidPom = 0;
            int PodVidPom = 0;
            // Each check is independent and compares the whole node name, so with distinct names
            // at most one assignment runs. For example, "OkonchRasch_d04_ds_disp_dt" gives VidPom
            // 2, PodVidPom 10. Names ending in _ot set VidPom 1, names ending in _dt set 2, and
            // "OkonchRasch_smp" sets 3 with PodVidPom 0.
            if (treeView1.SelectedNode.Name == "OkonchRasch_stmp_ot") { VidPom = 1; PodVidPom = 2; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_vstmp_ot") { VidPom = 1; PodVidPom = 26; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_prSt_dst_ot") { VidPom = 1; PodVidPom = 4; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_prPol_dst_ot") { VidPom = 1; PodVidPom = 5; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_naDom_dst_ot") { VidPom = 1; PodVidPom = 6; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Ie_vn_disp_ot") { VidPom = 1; PodVidPom = 7; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_IIe_vn_disp_ot") { VidPom = 1; PodVidPom = 8; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_ds_disp_ot") { VidPom = 1; PodVidPom = 10; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_ds_disp_ot") { VidPom = 1; PodVidPom = 11; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_dpo_disp_ot") { VidPom = 1; PodVidPom = 13; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_dpo_disp_ot") { VidPom = 1; PodVidPom = 14; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_m_ovn_profp_ot") { VidPom = 1; PodVidPom = 17; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_j_ovn_profp_ot") { VidPom = 1; PodVidPom = 18; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_profilak_onsov_profp_ot") { VidPom = 1; PodVidPom = 20; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_predv_onsov_profp_ot") { VidPom = 1; PodVidPom = 21; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_period_onsov_profp_ot") { VidPom = 1; PodVidPom = 22; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_cz_ot") { VidPom = 1; PodVidPom = 25; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_dt") { VidPom = 2; PodVidPom = 1; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_stmp_dt") { VidPom = 2; PodVidPom = 2; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_prSt_dst_dt") { VidPom = 2; PodVidPom = 4; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_prPol_dst_dt") { VidPom = 2; PodVidPom = 5; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_naDom_dst_dt") { VidPom = 2; PodVidPom = 6; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Ie_vn_disp_dt") { VidPom = 2; PodVidPom = 7; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_IIe_vn_disp_dt") { VidPom = 2; PodVidPom = 8; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_ds_disp_dt") { VidPom = 2; PodVidPom = 10; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_ds_disp_dt") { VidPom = 2; PodVidPom = 11; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_dpo_disp_dt") { VidPom = 2; PodVidPom = 13; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_dpo_disp_dt") { VidPom = 2; PodVidPom = 14; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_m_ovn_profp_dt") { VidPom = 2; PodVidPom = 17; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_j_ovn_profp_dt") { VidPom = 2; PodVidPom = 18; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_profilak_onsov_profp_dt") { VidPom = 2; PodVidPom = 20; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_predv_onsov_profp_dt") { VidPom = 2; PodVidPom = 21; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_period_onsov_profp_dt") { VidPom = 2; PodVidPom = 22; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_cz_dt") { VidPom = 2; PodVidPom = 25; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_smp") { VidPom = 3; PodVidPom = 0; }

            // These nodes share the same pattern: the _ot/_dt suffix fixes VidPom, and each name
            // carries its own PodVidPom (9, 12, 15, 16 here, and 23 and 19 further down).
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_ot") { VidPom = 1; PodVidPom = 9; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_ot") { VidPom = 1; PodVidPom = 12; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_ot") { VidPom = 1; PodVidPom = 15; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_ot") { VidPom = 1; PodVidPom = 16; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_dt") { VidPom = 2; PodVidPom = 9; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_dt") { VidPom = 2; PodVidPom = 12; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_dt") { VidPom = 2; PodVidPom = 15; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_dt") { VidPom = 2; PodVidPom = 16; }


            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_ot") { VidPom = 1; PodVidPom = 23; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_dt") { VidPom = 2; PodVidPom = 23; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_ot") { VidPom = 1; PodVidPom = 19; }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_dt") { VidPom = 2; PodVidPom = 19; }

           
            // Each method opens its own connection from the shared Form2.Server value and the
            // Form1.login and Form1.password credentials. A server that does not answer within 5
            // seconds makes Open throw.
            SqlConnection conNorthwind =
            new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            // Finds the header Id for the exact key smo, dataV, godV, dataZa, godZa, VidPom and
            // PodVidPom. Convert.ToInt32 throws here when comboBox4 or comboBox5 does not hold a
            // number, and nothing is saved.
            SqlCommand cmdCountRows = new SqlCommand(
                  "select Id from OkonchRasch_Form where smo=@smo and dataV="
                    + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
                    + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                    + " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + "", conNorthwind);
            cmdCountRows.Parameters.AddWithValue("@smo", comboBox1.Text);
            conNorthwind.Open();
            // ExecuteScalar yields the first Id, or null when no header matches. This lookup runs
            // before the transaction starts, so it needs no transaction on its command.
            object v3 = cmdCountRows.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conNorthwind.BeginTransaction();
            try
            {
            // The command is bound to tr because SqlClient refuses to run a command on a
            // connection that has a pending local transaction unless the command carries that
            // transaction.
            SqlCommand cmdInsertBalans = new SqlCommand("", conNorthwind, tr);
            int idForm;
            // An int Id means the form was saved before, so only its detail rows are updated. Any
            // other result means header and details must be inserted.
            if (v3 is int)
            {
                // Rows are matched by pos and FormId. A pos with no existing detail row matches
                // nothing, so that value is not stored on this path.
                cmdInsertBalans.CommandText = "update OkonchRasch_FinD set NData=@p1, OkonchRasch=@p2  where pos=@ps and FormId=@fi";
                idForm = (int)v3;
            }
            else
            {
                // The header gets the server's current time and the current lock checkbox state.
                // SCOPE_IDENTITY returns the new Id as a decimal, which Convert.ToInt32 turns into
                // the int used as FormId.
                cmdInsertBalans.CommandText =
                  "INSERT INTO OkonchRasch_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" +
                  "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmdInsertBalans.Parameters.AddWithValue("@p1", (int)comboBox2.SelectedIndex + 1);  //dataV
                cmdInsertBalans.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));  //godV
                cmdInsertBalans.Parameters.AddWithValue("@p3", (int)comboBox3.SelectedIndex + 1);  //dataZa
                cmdInsertBalans.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));  //godZa
                cmdInsertBalans.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmdInsertBalans.Parameters.AddWithValue("@p6", VidPom);
                cmdInsertBalans.Parameters.AddWithValue("@p7", PodVidPom);
                cmdInsertBalans.Parameters.AddWithValue("@p8", checkBox1.Checked);
                idForm = Convert.ToInt32(cmdInsertBalans.ExecuteScalar());
                // A fresh command drops @p1..@p8. Otherwise the @p1/@p2 names added below would
                // collide with the header parameters, and the index-based assignments in the loop
                // would hit the wrong parameters.
                cmdInsertBalans = new SqlCommand("", conNorthwind, tr);
                cmdInsertBalans.CommandText =
                "INSERT INTO OkonchRasch_FinD (pos, NData,OkonchRasch, formID)" +
                    "VALUES (@ps, @p1, @p2,@fi)";
            }


            // The order of these adds matters. On both paths the command starts empty, so index 0
            // is @ps, 1 is @p1 (NVarChar) and 2 is @p2 (Decimal), and the loop writes through
            // those indices.
            cmdInsertBalans.Parameters.Add("@ps", SqlDbType.Int);
            cmdInsertBalans.Parameters.Add("@p1", SqlDbType.NVarChar);
            cmdInsertBalans.Parameters.Add("@p2", SqlDbType.Decimal);
            cmdInsertBalans.Parameters.AddWithValue("@fi", idForm);

            // Only data rows are written, and pos counts from 0. With nHeaderRows 3 and nTotalRows
            // 10, rows 3..9 are stored as pos 0..6.
            for (int i =  this.reportTable.nHeaderRows;i< this.reportTable.nTotalRows;i++)
            {
                cmdInsertBalans.Parameters[0].Value = i - this.reportTable.nHeaderRows;
                object p1 = this.reportTable.mycells[i, 1].Value;
                object p2 = this.reportTable.mycells[i, 2].Value;
                
                    // Column 1 goes through @p2 into OkonchRasch and column 2 through @p1 into
                    // NData. An empty (null) cell is stored as 0.
                    cmdInsertBalans.Parameters[2].Value = p1 == null ? 0 : p1;
                    cmdInsertBalans.Parameters[1].Value = p2 == null ? 0 : p2;


                cmdInsertBalans.ExecuteNonQuery();
            }
            // The commit makes the header and all detail rows visible together.
            tr.Commit();
            }
            catch
            {
                // tr.Connection is null once the transaction has completed or the server has
                // already rolled it back, and calling Rollback then would throw and hide the
                // original exception. The exception is rethrown after the connection closes.
                if (tr.Connection != null) tr.Rollback();
                conNorthwind.Close();
                throw;
            }
            conNorthwind.Close();
            // Reached only after a successful commit.
            MessageBox.Show("Данные успешно сохранены!");


        }
        /// <summary>
        /// Sets the zamok flag and updates the lock display to match checkBox1. Errors are shown in
        /// a message box instead of being thrown.
        /// </summary>
        private void zamok13_2()
        {
            try
            {
                SqlConnection conNorthwind =
                new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

                conNorthwind.Open();
                // The filter leaves out VidPom and PodVidPom, so every OkonchRasch_Form header of
                // this insurer and period gets the same flag. The bool is sent as the text 'True'
                // or 'False', which SQL Server converts to bit.
                SqlCommand cmdInsertBalans = new SqlCommand(
                     "update OkonchRasch_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV="
                      + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
                      + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "", conNorthwind);
                cmdInsertBalans.Parameters.AddWithValue("@smo", comboBox1.Text);
                cmdInsertBalans.ExecuteNonQuery();
                // The labels, button and grid colour change after the update even if no header
                // matched.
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
                // A grey text colour signals a locked form in dataGridView31.
                dataGridView31.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                conNorthwind.Close();
            }
            catch (Exception ex)
            {
                // Any failure, including a bad year text or a refused connection, only produces
                // this message, and the UI keeps its previous lock display.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Passes dataGridView31 and reportTable31 to PrepareGrid, the pair used for every insurer
        /// except the one singled out in myselect31.
        /// </summary>
        private void Graf31()
        {
            PrepareGrid(dataGridView31,this.reportTable31);
        }
        /// <summary>
        /// Same as Graf31, but for dataGridView34 and alternateReportTable.
        /// </summary>
        private void Graf31_1()
        {
            PrepareGrid(dataGridView34,this.alternateReportTable);
        }
        /// <summary>
        /// Chooses which grid and table to show and fill, based on comboBox1. Only the matching
        /// grid stays visible.
        /// </summary>
        private void myselect31()
        {

            // Exact, case-sensitive text comparison against one insurer name; any other text, even
            // with slightly different spacing or quotes, takes the dataGridView31 path.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                dataGridView34.Visible = true;
                dataGridView31.Visible = false;
                Graf31_1();
                myselect31_1();
                return;
            }
            dataGridView34.Visible = false;
            dataGridView31.Visible = true;
            Graf31();

            myselect31_0();
        }
        /// <summary>
        /// Fills alternateReportTable column 1 and textBox2 the same way myselect31_0 does, but it
        /// reads no lock state and no saved column 2.
        /// </summary>
        private void myselect31_1()
        {
            int VidPom = 0;
            int PodVidPom=0;
            // Only this node sets a non-zero key. Every other node runs the queries with VidPom 0
            // and PodVidPom 0.
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { VidPom = 1; PodVidPom = 1; }

            // The table is cleared before refilling so that values from a previous selection do
            // not remain.
            alternateReportTable.Clear();
            // This unlocks column 1 of dataGridView31, although this path shows dataGridView34.
            dataGridView31.Columns[1].ReadOnly = false; //столбец
            
            SqlConnection conNorthwind =
                new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // For each pos it computes ok_Raschet = SumPoSchetuP - DlyaDrugih - AvansP - UderjP -
            // PereplProshPerP, for example 1000 - 100 - 300 - 50 - 20 = 530. A negative result is
            // kept. The inner joins keep a pos only if all of the AvansP, UderjP and
            // PereplProshPer sources have a row for it in this period.
            SqlCommand cmdSelect = new SqlCommand(
                          @"select SumPoSchetuP_FinD.pos,SumPoSchetuP-DlyaDrugih-AvansP-UderjP-PereplProshPerP as ok_Raschet
            from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID
            join 
            (select pos,AvansP
            from AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as av on av.pos=SumPoSchetuP_FinD.pos" +
                    @"
            join 
            (select pos,UderjP
            from UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as uderj  on uderj.pos=SumPoSchetuP_FinD.pos " +
                    @" 
            join 
            (select pos,PereplProshPerP
            from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as perepl  on perepl.pos=SumPoSchetuP_FinD.pos " +
                    @"                       
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + "", conNorthwind);
            cmdSelect.Parameters.AddWithValue("@smo", comboBox1.Text);

            decimal PolForm;
            conNorthwind.Open();
            SqlDataReader myReader;
            myReader = cmdSelect.ExecuteReader();
            // Rows are written only when the amp_ot node is selected. For other nodes the results
            // are read and discarded.
            while (myReader.Read())
            {

                if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
                {

                    // Turns the stored pos into a table row by adding the header height, the
                    // reverse of the pos computed in the save loops.
                    int pos = myReader.GetInt32(0)+this.alternateReportTable.nHeaderRows;
                    this.alternateReportTable.mycells[pos, 1].Value = myReader["ok_Raschet"];
                }
            }
            myReader.Close();


            // Sums ok_Raschet after clamping each negative value to 0 and dropping positions 24,
            // 37, 51, 57, 63 and 64 in the subqueries, so the inner joins drop them too. For
            // example, values 530, -40 and 200 give 730.
            SqlCommand cmdKOplate = new SqlCommand(
                          @"select sum(ok_Raschet)as kOplate
                                   from(
                                   select (case when SumPoSchetuP-DlyaDrugih-AvansP-UderjP-PereplProshPerP>0 
		                                   then SumPoSchetuP-DlyaDrugih-AvansP-UderjP-PereplProshPerP else 0 end) as ok_Raschet
                                               from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID
                                               join 
                                               (select pos,AvansP
                                               from AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID
                                               where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + @"
                                       and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as av on av.pos=SumPoSchetuP_FinD.pos
                                               join 
                                               (select pos,UderjP
                                               from UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID
                                               where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + @"
                                       and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderj  on uderj.pos=SumPoSchetuP_FinD.pos 
                                               join 
                                               (select pos,PereplProshPerP
                                               from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
                                               where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + @"
                                       and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as perepl  on perepl.pos=SumPoSchetuP_FinD.pos                                    
                                    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as qqq", conNorthwind);
            cmdKOplate.Parameters.AddWithValue("@smo", comboBox1.Text);

            PolForm = 0;
            myReader = cmdKOplate.ExecuteReader();
            while (myReader.Read())
            {
                // SUM over no rows returns NULL, which arrives as DBNull, and PolForm then stays
                // 0.
                if (myReader[0] is DBNull) break;
                PolForm = (decimal)Convert.ToDecimal(myReader[0]);
            }
            myReader.Close();
            // Uses digit grouping with two decimals, so 1234.5 shows as 1,234.50 when the comma is
            // the current culture's group separator.
            textBox2.Text = PolForm.ToString("0,0.00");
            dataGridView31.Invalidate();
            conNorthwind.Close();

        }
        /// <summary>
        /// Loads dataGridView31's table for the current key. Column 1 and the textBox2 total are
        /// computed from the source tables. The lock state and the saved column 2 come from the
        /// OkonchRaschP tables written by save31_0.
        /// </summary>
        private void myselect31_0()
        {

            int VidPom = 0;
            int PodVidPom = 0;
            // As in myselect31_1, only the amp_ot node gives VidPom 1 and PodVidPom 1; every other
            // node reads under 0/0.
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { VidPom = 1; PodVidPom = 1; }

            reportTable31.Clear();
            // Both value columns are unlocked here; the lock branch below can then make the whole
            // grid read-only.
            dataGridView31.Columns[1].ReadOnly = false; //столбец
            dataGridView31.Columns[2].ReadOnly = false; //столбец
            SqlConnection conNorthwind =
                new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Same per-position query as in myselect31_1, so the two grids show identical column 1
            // values for the same key.
            SqlCommand cmdSelect = new SqlCommand(
                          @"select SumPoSchetuP_FinD.pos,SumPoSchetuP-DlyaDrugih-AvansP-UderjP-PereplProshPerP as ok_Raschet
            from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID
            join 
            (select pos,AvansP
            from AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as av on av.pos=SumPoSchetuP_FinD.pos" +
                    @"
            join 
            (select pos,UderjP
            from UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as uderj  on uderj.pos=SumPoSchetuP_FinD.pos " +
                    @" 
            join 
            (select pos,PereplProshPerP
            from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as perepl  on perepl.pos=SumPoSchetuP_FinD.pos " +
                    @"                          
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + "", conNorthwind);
            cmdSelect.Parameters.AddWithValue("@smo", comboBox1.Text);


            decimal PolForm;
            conNorthwind.Open();
            SqlDataReader myReader;
            myReader = cmdSelect.ExecuteReader();
            while (myReader.Read())
            {

                if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
                {

                    // Stored pos 0 lands on the first row after the header rows, matching the pos
                    // that save31_0 writes.
                    int pos = myReader.GetInt32(0)+this.reportTable31.nHeaderRows;
                    this.reportTable31.mycells[pos, 1].Value = myReader["ok_Raschet"];
                }
            }
            myReader.Close();


            // Same clamped total as in myselect31_1, with the same six positions left out.
            SqlCommand cmdKOplate = new SqlCommand(
                          @"select sum(ok_Raschet)as kOplate
                                   from(
                                   select (case when SumPoSchetuP-DlyaDrugih-AvansP-UderjP-PereplProshPerP>0 
		                                   then SumPoSchetuP-DlyaDrugih-AvansP-UderjP-PereplProshPerP else 0 end) as ok_Raschet
                                               from SumPoSchetuP_FinD join SumPoSchetuP_Form on SumPoSchetuP_FinD.FormID=SumPoSchetuP_Form.ID
                                               join 
                                               (select pos,AvansP
                                               from AvansP_FinD join AvansP_Form on AvansP_FinD.FormID=AvansP_Form.ID
                                               where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + @"
                                       and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as av on av.pos=SumPoSchetuP_FinD.pos
                                               join 
                                               (select pos,UderjP
                                               from UderjP_FinD join UderjP_Form on UderjP_Form.ID=UderjP_FinD.FormID
                                               where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + @"
                                       and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderj  on uderj.pos=SumPoSchetuP_FinD.pos 
                                               join 
                                               (select pos,PereplProshPerP
                                               from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
                                               where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + @"
                                       and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as perepl  on perepl.pos=SumPoSchetuP_FinD.pos                                    
                                    where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + ")as qqq", conNorthwind);
            cmdKOplate.Parameters.AddWithValue("@smo", comboBox1.Text);

            PolForm = 0;
            myReader = cmdKOplate.ExecuteReader();
            while (myReader.Read())
            {
                if (myReader[0] is DBNull) break;
                PolForm = (decimal)Convert.ToDecimal(myReader[0]);
            }
            myReader.Close();
            textBox2.Text = PolForm.ToString("0,0.00");

            // Reads the lock flag of the saved OkonchRaschP header for the full key, including
            // VidPom and PodVidPom.
            SqlCommand cmdZamok = new SqlCommand("select zamok from OkonchRaschP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + "", conNorthwind);
            cmdZamok.Parameters.AddWithValue("@smo", comboBox1.Text);
            object v3 = cmdZamok.ExecuteScalar();
            // v3 is null when no saved form exists. The form is then shown as never filled, and
            // column 2 is not loaded.
            bool zam = Convert.ToBoolean(v3);
            // Detached so that setting checkBox1.Checked below does not run
            // checkBox1_CheckedChanged. It is reattached at the end of the method, and only if
            // every query above succeeds.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (v3 is bool)
            {
                // A saved form enables the save button only while it is unlocked.
                button1.Enabled = !zam;
                if (zam)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true, but it is greyed and
                    // shows the locked text in either case.
                    dataGridView31.ReadOnly = !suser;
                    dataGridView31.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView31.ReadOnly = false;
                    dataGridView31.ForeColor = Color.Black;
                    label7.Text = " ";
                }
                // Loads the saved NData values into column 2. Column 1 is not read back from the
                // saved rows, because it was already computed above.
                SqlCommand cmdSelect14 = new SqlCommand(
                          @"select pos, NData  
                                from OkonchRaschP_Form join OkonchRaschP_FinD on OkonchRaschP_Form.Id=OkonchRaschP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom="+VidPom+" and PodVidPom=" + PodVidPom + ""
                           , conNorthwind);
                cmdSelect14.Parameters.AddWithValue("@p1", (int)comboBox2.SelectedIndex + 1);  //data_v;
                cmdSelect14.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));  //god_v;
                cmdSelect14.Parameters.AddWithValue("@p3", (int)comboBox3.SelectedIndex + 1);  //data_za;
                cmdSelect14.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));  //god_za;
                cmdSelect14.Parameters.AddWithValue("@p5", comboBox1.Text);


                myReader = cmdSelect14.ExecuteReader();

                while (myReader.Read())
                {

                    // Same pos-to-row mapping as for column 1. The saved form and the grid must
                    // use the same header height.
                    int pos = myReader.GetInt32(0)+this.reportTable31.nHeaderRows;

                    this.reportTable31.mycells[pos, 2].Value = myReader["NData"];
                }
                myReader.Close();
            }
            else
            {
                // With no saved header, v3 and the grid go to ShowLock, and column 2 is left
                // empty.
                ShowLock(v3, dataGridView31);
            }
            dataGridView31.Invalidate();
            conNorthwind.Close();

            // Reattached only after the checkbox has reached its final state for this key.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }
        /// <summary>
        /// Sends the save to save31_1 for the same insurer text that myselect31 routes to
        /// dataGridView34, and to save31_0 for every other insurer, so each save writes the table
        /// that was loaded.
        /// </summary>
        private void save31()
        {
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
               
                save31_1();
                return;
            }
            save31_0();
        }
        /// <summary>
        /// Saves reportTable31 into OkonchRaschP_Form/OkonchRaschP_FinD, the tables myselect31_0
        /// reads back. The steps and transaction handling are the same as in save13_2.
        /// </summary>
        private void save31_0()
        {
            int VidPom = 0;
            int PodVidPom = 0;
            // The key must match the one myselect31_0 used, or the save creates a separate header
            // instead of updating the loaded one.
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot") { VidPom = 1; PodVidPom = 1; }

            SqlConnection conNorthwind =
                new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Looks up the existing header Id under the same key that cmdZamok in myselect31_0
            // uses.
            SqlCommand cmdCountRows = new SqlCommand("select Id from OkonchRaschP_Form where smo=@smo and dataV="
                    + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text)
                    + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)
                    + " and VidPom=" + VidPom + " and PodvidPom="+PodVidPom+"", conNorthwind);
            cmdCountRows.Parameters.AddWithValue("@smo", comboBox1.Text);
            conNorthwind.Open();
            object v3 = cmdCountRows.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conNorthwind.BeginTransaction();
            try
            {
            // Bound to the transaction for the same reason as in save13_2.
            SqlCommand cmdInsertBalans = new SqlCommand("", conNorthwind, tr);
            int idForm;
            if (v3 is int)
            {
                // The update path changes only detail rows that already exist. A pos missing from
                // the saved form is not added.
                cmdInsertBalans.CommandText = "update OkonchRaschP_FinD set NData=@p1, OkonchRaschP=@p2  where pos=@ps and FormId=@fi";
                idForm = (int)v3;
            }
            else
            {
                // The new header takes its lock value from checkBox1, so a form that is locked at
                // its first save is stored as locked.
                cmdInsertBalans.CommandText =
                  "INSERT INTO OkonchRaschP_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" +
                  "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmdInsertBalans.Parameters.AddWithValue("@p1", (int)comboBox2.SelectedIndex + 1);  //dataV
                cmdInsertBalans.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));  //godV
                cmdInsertBalans.Parameters.AddWithValue("@p3", (int)comboBox3.SelectedIndex + 1);  //dataZa
                cmdInsertBalans.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));  //godZa
                cmdInsertBalans.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmdInsertBalans.Parameters.AddWithValue("@p6", VidPom);
                cmdInsertBalans.Parameters.AddWithValue("@p7", PodVidPom);
                cmdInsertBalans.Parameters.AddWithValue("@p8", checkBox1.Checked);
                idForm = Convert.ToInt32(cmdInsertBalans.ExecuteScalar());
                // A new command clears the header parameters so that indices 0..2 below refer to
                // @ps, @p1 and @p2.
                cmdInsertBalans = new SqlCommand("", conNorthwind, tr);
                cmdInsertBalans.CommandText =
                "INSERT INTO OkonchRaschP_FinD (pos, NData,OkonchRaschP, formID)" +
                    "VALUES (@ps, @p1, @p2,@fi)";
            }
            // The loop sets these parameters by position, so the order of these adds must not
            // change.
            cmdInsertBalans.Parameters.Add("@ps", SqlDbType.Int);
            cmdInsertBalans.Parameters.Add("@p1", SqlDbType.NVarChar);
            cmdInsertBalans.Parameters.Add("@p2", SqlDbType.Decimal);
            cmdInsertBalans.Parameters.AddWithValue("@fi", idForm);



            // For any other node no detail rows are written. On the insert path only the header is
            // committed, and a later load still finds it and treats the form as saved.
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                for (int i =  this.reportTable31.nHeaderRows;i< this.reportTable31.nTotalRows;i++)
                {
                    cmdInsertBalans.Parameters[0].Value = i - this.reportTable31.nHeaderRows;
                    object p1 = this.reportTable31.mycells[i, 1].Value;
                    object p2 = this.reportTable31.mycells[i, 2].Value;
                   
                        // Column 1 (the computed ok_Raschet) goes into OkonchRaschP and column 2
                        // into NData, which myselect31_0 loads back into column 2. Null cells
                        // become 0.
                        cmdInsertBalans.Parameters[2].Value = p1 == null ? 0 : p1;
                        cmdInsertBalans.Parameters[1].Value = p2 == null ? 0 : p2;
                    
                    cmdInsertBalans.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // Rolls back the header and any detail rows written so far, so a partial save
                // leaves nothing behind, then rethrows to the caller.
                if (tr.Connection != null) tr.Rollback();
                conNorthwind.Close();
                throw;
            }
            conNorthwind.Close();
            // Shown only after the commit and the closing of the connection have succeeded.
            MessageBox.Show("Данные успешно сохранены!");

        }


    }

}
