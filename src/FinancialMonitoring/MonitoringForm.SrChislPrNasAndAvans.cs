/*
 * Loads, saves and locks the monthly report forms for account sums (table63 shown in
 * dataGridView37) and advances (table5 shown in dataGridView5), and holds one more lock routine
 * for the sums forms chosen in the tree. Every query finds a form header by five values: the
 * insurer text in comboBox1, the month indexes of comboBox2 and comboBox3 plus one, the years
 * typed in comboBox4 and comboBox5, and a VidPom/PodVidPom pair taken from the selected tree
 * node's name. The myselect methods fill the in-memory table from header and detail tables. The
 * save methods create or reuse the header and write its detail rows in one transaction. The zamok
 * methods write the header's lock flag and update label7, button1 and the grid colour to match.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes checkBox1's state as the lock flag of the sums form for the selected tree node,
        /// then updates the lock label, the save button and dataGridView4's colour to match.
        /// </summary>
        private void zamok4()
        {
            try
            {

                // The pair stays 0/0 when no name below matches, so the update then targets a
                // header keyed VidPom=0 and PodVidPom=0. Each check is a separate if with its own
                // distinct name, so at most one of them sets the pair.
                int vidpom = 0; int podvidpom = 0;
                if (treeView1.SelectedNode.Name == "SumPoSchetu_stmp_ot")                         // Стоматология постановка на учет
                { vidpom = 1; podvidpom = 2; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_vstmp_ot")                        //Второй этап стоматология
                { vidpom = 1; podvidpom = 26; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_prSt_dst_ot")                        //Стоматология приведниы в порядок
                { vidpom = 1; podvidpom = 4; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_prPol_dst_ot")                  // стоматология
                { vidpom = 1; podvidpom = 5; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_naDom_dst_ot")                        // на дому
                { vidpom = 1; podvidpom = 6; }
                // The two child-dispensary codes 7 and 8 are mapped only when comboBox1 holds some
                // other insurer. For that one branch, these nodes leave the pair at 0/0.
                if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                
                    if (treeView1.SelectedNode.Name == "SumPoSchetu_Ie_vn_disp_ot")                            // дети сироты 1-й этап
                    { vidpom = 1; podvidpom = 7; }
                    if (treeView1.SelectedNode.Name == "SumPoSchetu_IIe_vn_disp_ot")                      // 2-й этап дисп. (1 окт. 2011)
                    { vidpom = 1; podvidpom = 8; }
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_m_ovn_profp_ot")                      // проф. осмотр всего
                { vidpom = 1; podvidpom = 17; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_j_ovn_profp_ot")                          // проф. осмотр жен.
                { vidpom = 1; podvidpom = 18; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_profilak_onsov_profp_ot")                 //Проф осмотр ОНСОВ
                { vidpom = 1; podvidpom = 20; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_predv_onsov_profp_ot")                        //ОНСОВ предварительный
                { vidpom = 1; podvidpom = 21; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_period_onsov_profp_ot")                        //ОНСОВ периодический
                { vidpom = 1; podvidpom = 22; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_cz_ot")                         //COVID-19
                { vidpom = 1; podvidpom = 25; }


                // The _ot or _dt suffix picks VidPom 1 or 2, and the PodVidPom codes are shared
                // between them. For example, "SumPoSchetu_prPol_dst_dt" gives VidPom 2 and
                // PodVidPom 5.
                if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_dt")                         // Обычное обращение
                { vidpom = 2; podvidpom = 1; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_stmp_dt")                         // Стоматология постановка на учет
                { vidpom = 2; podvidpom = 2; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_prSt_dst_dt")                        //Стоматология приведниы в порядок
                { vidpom = 2; podvidpom = 4; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_prPol_dst_dt")                  // стоматология
                { vidpom = 2; podvidpom = 5; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_naDom_dst_dt")                        // на дому
                { vidpom = 2; podvidpom = 6; }
                if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    if (treeView1.SelectedNode.Name == "SumPoSchetu_Ie_vn_disp_dt")                            // дети сироты 1-й этап
                    { vidpom = 2; podvidpom = 7; }
                    if (treeView1.SelectedNode.Name == "SumPoSchetu_IIe_vn_disp_dt")                      // 2-й этап дисп. (1 окт. 2011)
                    { vidpom = 2; podvidpom = 8; }
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_m_ovn_profp_dt")                      // проф. осмотр всего
                { vidpom = 2; podvidpom = 17; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_j_ovn_profp_dt")                          // проф. осмотр жен.
                { vidpom = 2; podvidpom = 18; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_profilak_onsov_profp_dt")                 //Проф осмотр ОНСОВ
                { vidpom = 2; podvidpom = 20; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_predv_onsov_profp_dt")                        //ОНСОВ предварительный
                { vidpom = 2; podvidpom = 21; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_period_onsov_profp_dt")                        //ОНСОВ периодический
                { vidpom = 2; podvidpom = 22; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_cz_dt")                         //COVID-19
                { vidpom = 2; podvidpom = 25; }

                // The SMP node is the only one with VidPom 3, and its PodVidPom is 0.
                if (treeView1.SelectedNode.Name=="SumPoSchetu_smp")                                  //СМП
                { vidpom = 3; podvidpom = 0; } 

                // The total nodes use their own aggregate codes (9, 12, 15, 16, 19, 23) and are
                // not sums of the codes above.
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_ot")                            // всего дисп. взросл
                { vidpom = 1; podvidpom = 9; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_ot")                       // всего дисп. детей
                { vidpom = 1; podvidpom = 12; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_ot")                       // всего дисп. детей ПОР
                { vidpom = 1; podvidpom = 15; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_ot")                             // всего диспансеризация
                { vidpom = 1; podvidpom = 16; }
              
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_dt")                           // всего дисп. взросл
                { vidpom = 2; podvidpom = 9; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_dt")                      // всего дисп. детей
                { vidpom = 2; podvidpom = 12; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_dt")                       // всего дисп. детей ПОР
                { vidpom = 2; podvidpom = 15; }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_dt")                         // всего диспансеризация
                { vidpom = 2; podvidpom = 16; }



                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_ot")                 // всего ОНСОВ
                { vidpom = 1; podvidpom = 23; }

                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_dt")                 // всего ОНСОВ
                { vidpom = 2; podvidpom = 23; }


                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_ot")                   //Всего проф. осмотр
                { vidpom = 1; podvidpom = 19; }

                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_dt")                   //Всего проф. осмотр
                { vidpom = 2; podvidpom = 19; }



                // The connection string is built from Form2.Server and the login saved in Form1.
                // Here the timeout is 4 seconds, while the other methods use 5.
                SqlConnection con3 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=4;");
                   con3.Open();
                   // Only the insurer and the flag are parameters; the period numbers and the pair
                   // are joined into the text as integers. A month is SelectedIndex + 1, so index
                   // 0 stands for month 1. Non-numeric year text makes Convert.ToInt32 throw
                   // FormatException, which the catch below shows.
                   SqlCommand com3 = new SqlCommand("update SumPoSchetu_Form set zamok=@zamok" +
                          " where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" +
                          Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" +
                          Convert.ToInt32(comboBox5.Text)+ " and VidPom="+vidpom+" and PodVidPom="+podvidpom
                           , con3);
                com3.Parameters.AddWithValue("@zamok", checkBox1.Checked);
                com3.Parameters.AddWithValue("@smo", comboBox1.Text);
                // If no header matches, zero rows change and no error is raised.
                com3.ExecuteNonQuery();

                // The label and button follow the checkbox, not the number of rows the update
                // changed.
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
                    dataGridView4.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                   con3.Close();
            }
            catch (Exception ex)
            {
                // Any failure, including a failed Open or a bad year, ends here as a message box,
                // and the UI is left as it was.
                MessageBox.Show(ex.Message);
            }


        }
        



        /// <summary>
        /// Binds dataGridView37 to table63.
        /// </summary>
        private void Graf63()
        {
            PrepareGrid(dataGridView37, table63);
            // "N0" shows column 2 as a whole number with group separators.
            dataGridView37.Columns[2].DefaultCellStyle.Format = "N0";
        }


        /// <summary>
        /// Refills table63 for the selected node and period. It reads the lock state first and
        /// loads the data only when a header with a lock value exists.
        /// </summary>
        private void myselect63()
        {
            // Only the SMP node gets 3/0; every other node reads the header keyed 0/0.
            int vidpom = 0; int podvidpom = 0;

            if (treeView1.SelectedNode.Name == "SumPoSchetu_smp")                                  //СМП
            { vidpom = 3; podvidpom = 0; }

            table63.Clear();
            dataGridView37.Columns[1].ReadOnly=false;
            SqlConnection conn15 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand sql15 = new SqlCommand("select zamok from SumPoSchetu_Form " +
            "where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
            " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text)+ " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom, conn15);
            sql15.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn15.Open();
            // ExecuteScalar returns null when no header row matches, and Convert.ToBoolean(null)
            // gives false.
            object oj = sql15.ExecuteScalar();
            bool z = System.Convert.ToBoolean(oj);

            // Detaching the handler lets the code below set Checked without running
            // checkBox1_CheckedChanged. It is attached again after both branches.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged; //Отключаем событие
            // oj is a Boolean only when a header exists and its lock column has a bit value; in
            // every other case the "not filled" branch runs.
            if (oj is Boolean)
            {
                button1.Enabled = !z;
                if (z)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true.
                    dataGridView37.ReadOnly = suser ? false : true;
                    dataGridView37.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView37.ReadOnly = false;
                    dataGridView37.ForeColor = Color.Black;
                    label7.Text = " ";
                }
                

                // Column 2 comes from a different form family: the average-count rows at pos 23 or
                // below of the VidPom 1/PodVidPom 1 form for the same insurer and period.
                SqlCommand sql6 = new SqlCommand(
                "select pos, SrChisl   \r\n                                       from SrChislPrNas_Form join SrChislPrNas_FinD on SrChislPrNas_Form.Id=SrChislPrNas_FinD.FormId  \r\n                where pos<=23 and dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=1 and PodVidPom=1", conn15);

                sql6.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                sql6.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                sql6.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                sql6.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text)); ;
                sql6.Parameters.AddWithValue("@p5", comboBox1.Text);
                 SqlDataReader rdr18 = sql6.ExecuteReader();


                while (rdr18.Read())
                {
                    // The grid row is pos plus primaryGrid2.nHeaderRows; for example, pos 0 with 2
                    // header rows lands in row 2. A load followed by save63 lines up only while
                    // this count equals table63.nHeaderRows.
                    int row = rdr18.GetInt32(0) + primaryGrid2.nHeaderRows;
                    for (int col = 1; col < rdr18.FieldCount; col++)
                    {
                        table63.mycells[row, 2].Value = rdr18["SrChisl"]; 
                    }
                }
                rdr18.Close();

                // Row 47 gets the sum of pos 38 to 50. If no rows match, SUM still returns one row
                // holding NULL, so the cell gets DBNull.Value.
                SqlCommand c45 = new SqlCommand(
"select sum(SrChisl)   \r\n                                       from SrChislPrNas_Form join SrChislPrNas_FinD on SrChislPrNas_Form.Id=SrChislPrNas_FinD.FormId  \r\n                where pos>=38 and pos<=50 and dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=1 and PodVidPom=1", conn15);

                c45.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                c45.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                c45.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                c45.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text)); ;
                c45.Parameters.AddWithValue("@p5", comboBox1.Text);
                rdr18 = c45.ExecuteReader();
                while (rdr18.Read())
                {
                    table63.mycells[47, 2].Value = rdr18[0];
                    
                }
                rdr18.Close();

                // Row 56 gets the sum of pos 52 to 56, with the same NULL result when no rows
                // match.
                SqlCommand c56 = new SqlCommand(
  "select sum(SrChisl)   \r\n                                       from SrChislPrNas_Form join SrChislPrNas_FinD on SrChislPrNas_Form.Id=SrChislPrNas_FinD.FormId  \r\n                where pos>=52 and pos<=56 and dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=1 and PodVidPom=1", conn15);

                c56.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                c56.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                c56.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                c56.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text)); ;
                c56.Parameters.AddWithValue("@p5", comboBox1.Text);
                rdr18 = c56.ExecuteReader();
                while (rdr18.Read())
                {
                    table63.mycells[56, 2].Value = rdr18[0];

                }
                rdr18.Close();

                // Columns 1, 3 and 4 are filled from this form's own detail rows, using the same
                // row offset as column 2.
                SqlCommand sql = new SqlCommand(
                                "select pos, SumPoSchetu, SrMesChislPrNas, PodushNormSkor, NData   \r\n" +
                                "                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  \r\n" +
                                "                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom="+vidpom+" and PodVidPom="+podvidpom, conn15);
                sql.Parameters.AddWithValue("@p1",(comboBox2.SelectedIndex + 1));
                sql.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                sql.Parameters.AddWithValue("@p3",(comboBox3.SelectedIndex + 1));
                sql.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text)); ;
                sql.Parameters.AddWithValue("@p5",comboBox1.Text);
                rdr18 = sql.ExecuteReader();
                while (rdr18.Read())
                {
                    int row = rdr18.GetInt32(0) + primaryGrid2.nHeaderRows;
                    for (int col = 1; col < rdr18.FieldCount; col++)
                    {
                        table63.mycells[row, 1].Value = rdr18["SumPoSchetu"];
                        table63.mycells[row, 3].Value = rdr18["PodushNormSkor"];
                        table63.mycells[row, 4].Value = rdr18["NData"];
                    }
                }
                rdr18.Close();



            }
            else
            {
                // With no header, the form is shown empty and unlocked so that it can be filled
                // and saved.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView37.ReadOnly = false;
                dataGridView37.ForeColor = Color.Black;
                table63.Clear();
            }
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;//Включаем обработку события
            // Invalidate redraws the grid from the refilled table63.
            dataGridView37.Invalidate();
           
           

            conn15.Close();

        }
        /// <summary>
        /// Saves table63 to the sums form for the selected node and period. It inserts the header
        /// when none exists and otherwise updates that header's detail rows. It shows a success
        /// message only after the commit.
        /// </summary>
        private void save63()
        {
            int vidpom = 0; int podvidpom = 0;

            // This uses the same pair as myselect63, so a save goes to the form that was loaded.
            if (treeView1.SelectedNode.Name == "SumPoSchetu_smp")                                  //СМП
            { vidpom = 3; podvidpom = 0; }

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand sql = new SqlCommand(
                                "select Id from SumPoSchetu_Form where " +
                                "smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) +" and VidPom=" + vidpom + " and PodVidPom=" + podvidpom
                                , conn);
            sql.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            // pr holds the int Id when the header exists and null otherwise; the check below
            // chooses between update and insert on this.
            object pr = sql.ExecuteScalar();


            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            SqlCommand sql1 = new SqlCommand("", conn, tr);
            int newForm;
                // For an existing header, detail rows are updated by pos. A pos that has no detail
                // row is not added, because that update matches nothing.
                if (pr is int)
                {
                    sql1.CommandText = "update SumPoSchetu_FinD set NData=@p5,SumPoSchetu=@p2,SrMesChislPrNas=@p3,PodushNormSkor=@p4 where pos=@p1 and FormId=@p6";
                    newForm = (int)pr;
                }
                else
                {
                    // The new header takes its lock flag from checkBox1. SCOPE_IDENTITY returns a
                    // numeric value, which is why Convert.ToInt32 is used on the result below.
                    sql1.CommandText = "INSERT INTO SumPoSchetu_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" +
                            "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p63,@p7,@p8); SELECT SCOPE_IDENTITY()";

                sql1.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                sql1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                sql1.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                sql1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                sql1.Parameters.AddWithValue("@p5", comboBox1.Text);
                sql1.Parameters.AddWithValue("@p63", (vidpom));
                sql1.Parameters.AddWithValue("@p7", (podvidpom));
                sql1.Parameters.AddWithValue("@p8", checkBox1.Checked);

                    newForm = Convert.ToInt32(sql1.ExecuteScalar());
                    // A fresh command replaces the header insert, so the header's @p1–@p8 values
                    // do not carry over into the detail parameters.
                    sql1 = new SqlCommand("", conn, tr);
                    sql1.CommandText = "INSERT INTO SumPoSchetu_FinD (pos, SumPoSchetu, SrMesChislPrNas, PodushNormSkor, NData, formID)" +
                                       "VALUES (@p1, @p2, @p3, @p4, @p5, @p6)";
                }

                // The order of Add matters because the loop sets values by index: 0 is pos, 1 to 4
                // are cell columns and 5 is the form Id. The SQL binds by name, so the update's
                // different name order in its text still works.
                sql1.Parameters.Add("@p1", SqlDbType.Int);
                sql1.Parameters.Add("@p2", SqlDbType.Decimal);
                sql1.Parameters.Add("@p3", SqlDbType.Int);
                 sql1.Parameters.Add("@p4", SqlDbType.Decimal );
                 sql1.Parameters.Add("@p5", SqlDbType.NVarChar);
                sql1.Parameters.AddWithValue("@p6", newForm);
                for (int i = this.table63.nHeaderRows; i < this.table63.nTotalRows; i++)
                {
                    // pos is the data-row index; for example, row i = 2 with 2 header rows is
                    // saved as pos 0.
                    sql1.Parameters[0].Value = i - this.table63.nHeaderRows;
                    for (int j = this.table63.nHeaderColumns; j < this.table63.nTotalColumns; j++)
                    {
                        object r18 = this.table63.mycells[i, j].Value;
                        // Parameter index j - nHeaderColumns + 1 maps cells to parameters. With
                        // one header column, grid columns 1 to 4 go to @p2..@p5 (SumPoSchetu,
                        // SrMesChislPrNas, PodushNormSkor, NData). Empty cells are saved as 0.
                        sql1.Parameters[j - this.table63.nHeaderColumns + 1].Value =r18 ?? 0;
                    }
                    sql1.ExecuteNonQuery();
                }
            tr.Commit();
            }
            catch
            {
                // After a commit or a rollback the transaction's Connection is null, so this check
                // keeps Rollback from being called on a finished transaction. The rethrow passes
                // the error to the caller.
                if (tr.Connection != null) tr.Rollback();
                conn.Close();
                throw;
            }

                conn.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }
        /// <summary>
        /// Works like zamok4, but maps only the SMP node (3/0) and grays dataGridView37.
        /// </summary>
        private void zamok63()
        {
            try
            {

               int vidpom = 0; int podvidpom = 0;

               if (treeView1.SelectedNode.Name == "SumPoSchetu_smp")                               //СМП
               { vidpom = 3; podvidpom = 0; }


            SqlConnection con3 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            con3.Open();
            SqlCommand com3 = new SqlCommand("update SumPoSchetu_Form set zamok=@zamok" +
                   " where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" +
                   Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" +
                   Convert.ToInt32(comboBox5.Text)+ " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom
                    , con3);
            com3.Parameters.AddWithValue("@zamok", checkBox1.Checked);
            com3.Parameters.AddWithValue("@smo", comboBox1.Text);
            com3.ExecuteNonQuery();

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
                dataGridView37.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                con3.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Binds dataGridView5 to table5.
        /// </summary>
        private void Graf5()
        {
            PrepareGrid(dataGridView5, table5);
        }


        /// <summary>
        /// Builds the advance form without reading the database: each data row is the sum of column
        /// 1 in dataGridView19 and dataGridView20 for the same row index.
        /// </summary>
        private void myselect5()
        {
            table5.Clear();
            table52.Clear();

            // Both source grids need at least table5.nTotalRows rows. Convert.ToDecimal(null)
            // gives 0, so an empty cell counts as zero; for example, 120.50 and an empty cell give
            // 120.50.
            for (int i = table5.nHeaderRows; i < table5.nTotalRows; i++)
            {
                Decimal val = Convert.ToDecimal(dataGridView19.Rows[i].Cells[1].Value)+Convert.ToDecimal(dataGridView20.Rows[i].Cells[1].Value);
                dataGridView5.Rows[i].Cells[1].Value = val;
            }
            dataGridView5.Invalidate();
        }




        /// <summary>
        /// Saves column 1 of table5 as the advance form for the selected node and period. It
        /// follows the same steps as save63: find the header, insert it if missing, then write the
        /// detail rows in one transaction.
        /// </summary>
        private void save5()
        {

            int vidpom = 0; int podvidpom = 0;
            // Only the "Avans_amp_ot" node gets 1/1; every other node uses the header keyed 0/0.
            if (treeView1.SelectedNode.Name == "Avans_amp_ot")                         // Обычное обращение
            { vidpom = 1; podvidpom = 1; }

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand sql = new SqlCommand(
                                "select Id from Avans_Form where " +
                                "smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                                " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom
                                , conn);
            sql.Parameters.AddWithValue("@smo", comboBox1.Text);
            conn.Open();
            object pr = sql.ExecuteScalar();


            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = conn.BeginTransaction();
            try
            {
            SqlCommand sql1 = new SqlCommand("", conn, tr);
            int newForm;
            // For an existing header, only the Avans value of each matching pos is updated.
            if (pr is int)
            {
                sql1.CommandText = "update Avans_FinD set Avans=@p1  where pos=@ps and FormId=@fi";
                newForm = (int)pr;
            }
            else
            {
                // The new header takes its lock flag from checkBox1, and its identity becomes the
                // FormId of the detail rows.
                sql1.CommandText = "INSERT INTO Avans_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)" +
                        "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";

                sql1.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                sql1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                sql1.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                sql1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                sql1.Parameters.AddWithValue("@p5", comboBox1.Text);
                sql1.Parameters.AddWithValue("@p6", vidpom);
                sql1.Parameters.AddWithValue("@p7", podvidpom);

                sql1.Parameters.AddWithValue("@p8", checkBox1.Checked);

                    newForm = Convert.ToInt32(sql1.ExecuteScalar());
                    sql1 = new SqlCommand("", conn, tr);
                    sql1.CommandText = "INSERT INTO Avans_FinD (pos,Avans, formID)" +
                                       "VALUES (@ps, @p1,@fi)";
                }

                // The loop sets values by index, so @ps must stay at index 0 and @p1 at index 1;
                // @fi holds the form Id for every row.
                sql1.Parameters.Add("@ps", SqlDbType.Int);
                sql1.Parameters.Add("@p1", SqlDbType.Decimal);

                sql1.Parameters.AddWithValue("@fi", newForm);


                // Detail rows are written only for "Avans_amp_ot". For any other node, a newly
                // inserted header is still committed, with no detail rows.
                if (treeView1.SelectedNode.Name == "Avans_amp_ot")
                { for (int i = this.table5.nHeaderRows; i < this.table5.nTotalRows; i++)
                    {
                        // pos is the data-row index, only grid column 1 is saved, and an empty
                        // cell is stored as 0.
                        sql1.Parameters[0].Value = i - this.table5.nHeaderRows;
                        object r5 = this.table5.mycells[i, 1].Value;
                        sql1.Parameters[1].Value = r5 ?? 0;
                        sql1.ExecuteNonQuery();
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
        /// Writes checkBox1's state as the lock flag of the advance form, then updates the label,
        /// the save button and dataGridView5's colour to match.
        /// </summary>
        private void zamok5()
        {
            try
            {
                int vidpom = 0; int podvidpom = 0;
                // Only "Avans_amp_ot" maps to 1/1; every other node updates the header keyed 0/0.
                if (treeView1.SelectedNode.Name == "Avans_amp_ot")                         // Обычное обращение
                { vidpom = 1; podvidpom = 1; }

                SqlConnection con3 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            con3.Open();
            SqlCommand com3 = new SqlCommand("update Avans_Form set zamok=@zamok" +
                   " where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" +
                   Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" +
                   Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + podvidpom
                    , con3);
            com3.Parameters.AddWithValue("@zamok", checkBox1.Checked);
            com3.Parameters.AddWithValue("@smo", comboBox1.Text);
            com3.ExecuteNonQuery();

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
                dataGridView5.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                con3.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Binds dataGridView19 to table52; myselect5 reads column 1 of this grid.
        /// </summary>
        private void Graf5_2()
        {
            PrepareGrid(dataGridView19, table52);
        }
        /// <summary>
        /// Binds dataGridView2 to table5Part6.
        /// </summary>
        private void Graf5_6()
        {
           PrepareGrid(dataGridView2, table5Part6);
        }
    }
}
