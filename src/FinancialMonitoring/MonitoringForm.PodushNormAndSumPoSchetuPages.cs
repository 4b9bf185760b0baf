/*
 * Loads, saves and locks tabular report forms stored in SQL Server, each as one header row in a
 * *_Form table plus per-position rows in a *_FinD table linked by FormId. A form is picked by the
 * SMO text in comboBox1, dataV/godV from comboBox2 and comboBox4, dataZa/godZa from comboBox3 and
 * comboBox5, and VidPom/PodVidPom, which are 1 and 1 for the "_amp_ot" tree node and 0 otherwise.
 * The myselect methods fill an in-memory table and set the lock controls label7, button1,
 * checkBox1 and the grid colour. The save methods write that table back in one transaction, and
 * the zamok methods store checkBox1 as the lock flag.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Loads the PodushNorm form for the current keys into podushnormTable and sets the lock
        /// controls. The zamok scalar picks the branch. A Boolean means the header row exists, so
        /// its details are read. A null result, which ExecuteScalar returns when no header matches,
        /// leads to the "not filled" state with an empty, editable table.
        /// </summary>
        private void myselect2()
        {
            //Форма2
            int f1 = 0;
            int f2 = 0;
            // The "PodushNorm_amp_ot" node selects VidPom=1 and PodVidPom=1, and every other node
            // keeps 0 and 0. The two variants are therefore separate headers for otherwise equal
            // keys.
            if (treeView1.SelectedNode.Name == "PodushNorm_amp_ot")  //аМП и ОТ
            {
                f1 = 1;
                f2 = 1;
            }
            // Cleared before the query so that cells from the previous selection do not survive
            // when the new selection has fewer or no stored positions.
            podushnormTable.Clear();
            dataGridView2.Columns[1].ReadOnly = false; 
            // A new connection is built on each call from Form2.Server and the Form1 login and
            // password, and the finally block closes it.
            SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Only the SMO text is a parameter, and the other keys are appended as numbers. The
            // month combo indices are shifted by one, so index 0 becomes 1. The year combos must
            // hold integer text, or Convert.ToInt32 throws before the connection opens.
            SqlCommand myCommand = new SqlCommand(@"select zamok from PodushNorm_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            // Opened before the try, so a failed Open throws before the handler is touched.
            myConnection2.Open();
            try
            {
            Object o = myCommand.ExecuteScalar();
            // Convert.ToBoolean turns a null result (no header) into false, so f only matters
            // inside the o is Boolean branch.
            Boolean f = Convert.ToBoolean(o);

            // Detached while checkBox1.Checked is set from the database, so loading does not raise
            // checkBox1_CheckedChanged.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            if (o is Boolean)
            {
                // A stored lock disables button1. The grid turns gray and stays editable only when
                // suser is true.
                button1.Enabled = !f;
                if (f)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView2.ReadOnly = !suser;
                    dataGridView2.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView2.ReadOnly = false;
                    dataGridView2.ForeColor = Color.Black;
                    label7.Text = " ";
                }
                //существует
                SqlCommand cmd = new SqlCommand(@"select pos, PodushNorm 
                             from PodushNorm_Form join PodushNorm_FinD on PodushNorm_Form.Id=PodushNorm_FinD.FormId  
                             where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
                // The join returns one row per stored position: pos and its PodushNorm value, for
                // the header matching all keys.
                cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd.Parameters.AddWithValue("@p5", comboBox1.Text);
                
                SqlDataReader dr;
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // pos is zero-based, and adding nHeaderRows skips the header rows. For
                    // example, with nHeaderRows of 2, pos 0 lands in table row 2.
                    Int32 i = dr.GetInt32(0) + podushnormTable.nHeaderRows;
                    for (int j = 1; j < dr.FieldCount; j++)
                    {
                        // Reader column j goes to table column j + nHeaderColumns - 1, so reader
                        // column 1 (PodushNorm) lands in the first data column.
                        podushnormTable.mycells[i, j + podushnormTable.nHeaderColumns - 1].Value = dr[j];
                    }
                }
                dr.Close();
            }
            else
            {
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView2.ReadOnly = false;
                dataGridView2.ForeColor = Color.Black;
                // Cleared again so a form without a header shows a blank table.
                podushnormTable.Clear(); 


            }
            }
            finally
            {
            // Removing once more before adding leaves a single subscription whether or not the
            // detach inside the try ran. For example, if ExecuteScalar threw, the handler was
            // still attached and would otherwise be added a second time.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // Repaints the grid so it shows the refreshed table and colours.
            dataGridView2.Invalidate();
            myConnection2.Close();
            }
            
        }
        //Изменение ячеек формы 2
        private void save2()
        {
            
            // Writes podushnormTable back for the current keys. The Id lookup decides between
            // updating the stored detail rows and inserting a new header with fresh detail rows.
            int f1 = 0;
            int f2 = 0;
            if (treeView1.SelectedNode.Name == "PodushNorm_amp_ot")  //аМП и ОТ
            {
                f1 = 1;
                f2 = 1;
            }
            SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // This lookup runs before the transaction starts. Its result, an Int32 Id or null,
            // picks the branch below.
            SqlCommand myCommand = new SqlCommand(@"select Id from PodushNorm_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection2.Open();
            Object o = myCommand.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection2.BeginTransaction();
            try
            {
            // The command is bound to tr, because SqlClient refuses to run a command on a
            // connection with a pending local transaction unless the command is enlisted in it.
            SqlCommand myCommand2 = new SqlCommand("", myConnection2, tr);
            Int32 i;

            if (o is Int32)
            {
                // Update path: only detail rows already stored under this Id change. The header,
                // including its zamok, stays as it is.
                myCommand2.CommandText = "update PodushNorm_FinD set PodushNorm=@p2 where pos=@p1 and FormId=@p3";
                i = (Int32)o;
            }
            else
            {
                // Insert path: the header gets CURRENT_TIMESTAMP and the current checkBox1 state
                // as zamok. SCOPE_IDENTITY returns the new Id as a decimal, hence Convert.ToInt32.
                myCommand2.CommandText = "INSERT INTO PodushNorm_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" + "VALUES (CURRENT_TIMESTAMP, " +
                "@p1" + "," + "@p2" + "," + "@p3" + "," + "@p4" + "," + "@p5" + "," + "@p6" + "," + "@p7" + "," + "@p8" + "); SELECT SCOPE_IDENTITY()";
                myCommand2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand2.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand2.Parameters.AddWithValue("@p6", f1);
                myCommand2.Parameters.AddWithValue("@p7", f2);
                myCommand2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                
                i = Convert.ToInt32(myCommand2.ExecuteScalar());

                // A fresh command drops the header's @p1 to @p8, so the detail parameters added
                // below can reuse the names @p1 to @p3 with new meanings.
                myCommand2 = new SqlCommand("", myConnection2, tr);
                myCommand2.CommandText = "INSERT INTO PodushNorm_FinD (pos, PodushNorm, formID)" + "VALUES (@p1, @p2, @p3)";
            }
            // Added in index order: @p1 (pos) at 0, @p2 (value) at 1, @p3 (form Id) at 2. The loop
            // addresses them by index while SQL matches them by name, so the order of placeholders
            // in the update text does not matter.
            myCommand2.Parameters.Add("@p1", SqlDbType.Int);
            myCommand2.Parameters.Add("@p2", SqlDbType.Decimal);
            myCommand2.Parameters.AddWithValue("@p3", i);

            // One statement per data row. pos is the row index minus nHeaderRows, so rows
            // nHeaderRows through nTotalRows - 1 become positions 0 upward.
            for (int j = podushnormTable.nHeaderRows; j < podushnormTable.nTotalRows ; j++)
            {
                myCommand2.Parameters[0].Value = j - podushnormTable.nHeaderRows;
                for (int k = podushnormTable.nHeaderColumns; k < podushnormTable.nTotalColumns ; k++)
                {
                    Object v = podushnormTable.mycells[j, k].Value;
                    // Data column k maps to parameter index k - nHeaderColumns + 1, so the first
                    // data column gives index 1, which is @p2. Empty cells are sent as 0.
                    myCommand2.Parameters[k - podushnormTable.nHeaderColumns+1].Value = v ?? 0;
                }
                myCommand2.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                // tr.Connection is null once the transaction has ended, so Rollback is called only
                // on a transaction that is still open. The exception is rethrown after closing, so
                // the success message is skipped.
                if (tr.Connection != null) tr.Rollback();
                myConnection2.Close();
                throw;
            }
            myConnection2.Close();
            // Reached only after Commit succeeded.
            MessageBox.Show("Данные успешно сохранены!");
        }

        private void zamok2()
        {
            /*Здесь код, заносящий в БД информацию о том, оформился ли документ*/

            try
            {
                // Stores checkBox1 as the zamok flag of the matching header and mirrors it on
                // label7, button1 and the grid colour. Any failure, such as no selected tree node
                // or non-numeric year text, is shown as a message instead of being thrown.
                int f1 = 0;
                int f2 = 0;
                if (treeView1.SelectedNode.Name == "PodushNorm_amp_ot")  //аМП и ОТ
                {
                    f1 = 1;
                    f2 = 1;
                }
                SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection2.Open();

                // bool.ToString gives "True" or "False", which SQL Server converts to bit 1 or 0.
                // When no header matches, no row changes, but the controls below still follow
                // checkBox1.
                SqlCommand zamokCommand = new SqlCommand(@"update PodushNorm_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom="+f1+" and PodVidPom="+f2, myConnection2);
                zamokCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                zamokCommand.ExecuteNonQuery();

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
                dataGridView2.ForeColor = (checkBox1.Checked) ? Color.Gray : Color.Black;
                myConnection2.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //3 форма
        private void Graf3()
        {
            // Hands dataGridView3 and its backing table to PrepareGrid. Graf17 and Graf18 do the
            // same for their own grids.
            PrepareGrid(dataGridView3, sumPoSchetuTable);
        }
        private void myselect3()
        {
            int f1, f2;
            // CareCode fills f1 and f2 from "SumPoSchetu", and they are then passed with cmd to
            // AddFormFilter.
            CareCode("SumPoSchetu", out f1, out f2);
            // The table is cleared first, then gets the SumPoSchetu and Itogo that save3 wrote.
            sumPoSchetuTable.Clear();
            SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The WHERE text compares FormKey with @podvidpom, which this method never adds
            // itself. That parameter has to come from AddFormFilter.
            SqlCommand cmd = new SqlCommand("select pos, SumPoSchetu from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId where " + FormKey + "=@podvidpom", myConnection2);
            AddFormFilter(cmd, f1, f2);
            myConnection2.Open();
            ReadRows(cmd, sumPoSchetuTable, 1);
            // Only CommandText changes. The parameters added by AddFormFilter stay on cmd and
            // serve the Itogo query on the same open connection.
            cmd.CommandText = "select pos, Itogo from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId where " + FormKey + "=@podvidpom";
            ReadRows(cmd, sumPoSchetuTable, 5);
            myConnection2.Close();
            // Grid columns 2 to 4 of each data row are overwritten from the displayed grids 17 and
            // 18, one row up: row j reads their row j - 1. The last table row is outside the loop.
            // Convert.ToDecimal turns a null cell into 0. No database read happens here, so the
            // values are whatever those grids hold when this runs.
            for (int j = sumPoSchetuTable.nHeaderRows; j < sumPoSchetuTable.nTotalRows - 1; j++)
            {
                dataGridView3.Rows[j].Cells[2].Value = Convert.ToDecimal(dataGridView17.Rows[j - 1].Cells[3].Value);
                dataGridView3.Rows[j].Cells[3].Value = Convert.ToDecimal(dataGridView17.Rows[j - 1].Cells[4].Value);
                dataGridView3.Rows[j].Cells[4].Value = Convert.ToDecimal(dataGridView18.Rows[j - 1].Cells[2].Value);
            }
            // Row 66 is drawn in Firebrick, so the grid needs at least 67 rows for this index.
            dataGridView3.Rows[66].DefaultCellStyle.ForeColor = Color.Firebrick;
            dataGridView3.Invalidate();
        }
        private void save3()
        {
            // Same flow as save2 for SumPoSchetu_Form and SumPoSchetu_FinD, with five decimal
            // values per position.
            int f1 = 0;
            int f2 = 0;
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")  //аМП и ОТ
            {
                f1 = 1;
                f2 = 1;
            }
            SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand myCommand = new SqlCommand(@"select Id from SumPoSchetu_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection2.Open();
            Object o = myCommand.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection2.BeginTransaction();
            try
            {
            SqlCommand myCommand2 = new SqlCommand("", myConnection2, tr);
            Int32 i;

            if (o is Int32)
            {
                // The position and form Id use @ps and @fi, which keeps @p1 to @p5 free for the
                // five value columns.
                myCommand2.CommandText = "update SumPoSchetu_FinD set SumPoSchetu=@p1, NaSobstvDeyat=@p2, DlyaDrugih=@p3, IzDrugih=@p4, Itogo=@p5 \r\n                                      where pos=@ps and FormId=@fi";
                i = (Int32)o;
            }
            else
            {
                myCommand2.CommandText = "INSERT INTO SumPoSchetu_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" + "VALUES (CURRENT_TIMESTAMP, " +
                "@p1" + "," + "@p2" + "," + "@p3" + "," + "@p4" + "," + "@p5" + "," + "@p6" + "," + "@p7" + "," + "@p8" + "); SELECT SCOPE_IDENTITY()";
                myCommand2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand2.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand2.Parameters.AddWithValue("@p6", f1);
                myCommand2.Parameters.AddWithValue("@p7", f2);
                myCommand2.Parameters.AddWithValue("@p8", checkBox1.Checked);

                i = Convert.ToInt32(myCommand2.ExecuteScalar());

                // A new command so that the header's @p1 to @p8 do not collide with the detail @p1
                // to @p5.
                myCommand2 = new SqlCommand("", myConnection2, tr);
                myCommand2.CommandText = "INSERT INTO SumPoSchetu_FinD (pos, SumPoSchetu, NaSobstvDeyat, DlyaDrugih, IzDrugih, Itogo, formID)" + "VALUES (@ps, @p1, @p2,@p3,@p4,@p5,@fi)";
            }

            myCommand2.Parameters.Add("@ps", SqlDbType.Int);
            // Index order is @ps at 0, @p1 to @p5 at 1 to 5, and @fi at 6.
            for (int q = 1; q <= 5; q++) myCommand2.Parameters.Add("@p" + q, SqlDbType.Decimal);
            myCommand2.Parameters.AddWithValue("@fi", i);

            for (int j = sumPoSchetuTable.nHeaderRows; j < sumPoSchetuTable.nTotalRows ; j++)
            {
                myCommand2.Parameters[0].Value = j - sumPoSchetuTable.nHeaderRows;
                for (int k = sumPoSchetuTable.nHeaderColumns; k < sumPoSchetuTable.nTotalColumns ; k++)
                {
                    Object v = sumPoSchetuTable.mycells[j, k].Value;
                    // The first data column maps to index 1 (@p1, SumPoSchetu). The fifth, k =
                    // nHeaderColumns + 4, maps to index 5 (@p5, Itogo). Null cells become 0.
                    myCommand2.Parameters[k - sumPoSchetuTable.nHeaderColumns + 1].Value = v ?? 0;
                }
                myCommand2.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                myConnection2.Close();
                throw;
            }
            myConnection2.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }
        private void zamok3()
        {
            /*Здесь код, заносящий в БД информацию о том, оформился ли документ*/

            try
            {
                // Same as zamok2, but for SumPoSchetu_Form and dataGridView3.
                int f1 = 0;
                int f2 = 0;
                if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")  //аМП и ОТ
                {
                    f1 = 1;
                    f2 = 1;
                }
                SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection2.Open();
              
                SqlCommand zamokCommand = new SqlCommand(@"update SumPoSchetu_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
                zamokCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                zamokCommand.ExecuteNonQuery();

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
                dataGridView3.ForeColor = (checkBox1.Checked) ? Color.Gray : Color.Black;
                myConnection2.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //17
        private void Graf17()
        {
            PrepareGrid(dataGridView17, sumPoSchetuPTable);
        }
        private void myselect17()
        {
            // Loads form 17 into sumPoSchetuPTable in three steps. First the lock state comes from
            // SumPoSchetuP_Form, then column 2 is computed from the SrChislPrNas and PodushNorm
            // forms, then columns 1, 3 and 4 come from the stored form. The computed step runs in
            // every branch, so a form never saved still shows computed values.
            int f1 = 0;
            int f2 = 0;
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")  //аМП и ОТ
            {
                f1 = 1;
                f2 = 1;
            }
            sumPoSchetuPTable.Clear();
            // Grid columns 1 and 2 are opened for editing on each load.
            dataGridView17.Columns[1].ReadOnly = false;
            dataGridView17.Columns[2].ReadOnly = false;

            
            SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=17;");
            SqlCommand myCommand = new SqlCommand(@"select zamok from SumPoSchetuP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection2.Open();
            try
            {
            Object o = myCommand.ExecuteScalar();
            Boolean f = Convert.ToBoolean(o);

            // Detached while checkBox1 is set from the database; the finally block re-attaches it
            // once.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            if (o is Boolean)
            {
                button1.Enabled = !f;
                if (f)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView17.ReadOnly = !suser;
                    dataGridView17.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView17.ReadOnly = false;
                    dataGridView17.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // Never-filled state: button1 is enabled, and the table is emptied before the
                // computed column is filled below.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView17.ReadOnly = false;
                dataGridView17.ForeColor = Color.Black;
                sumPoSchetuPTable.Clear();
            }
            //SrChisl*PodushNorm при условии, что в обеих формах в одной форме совпадают смо, дата, год, дата за, год за
                SqlCommand myCommand3 = new SqlCommand(@"select SrChislPrNas_FinD.pos,SrChisl*PodushNorm as vs
                                       from SrChislPrNas_FinD join SrChislPrNas_Form on SrChislPrNas_FinD.FormID=SrChislPrNas_Form.ID
                                     join (select pos,PodushNorm
	                                       from PodushNorm_FinD join PodushNorm_Form on PodushNorm_FinD.FormID=PodushNorm_Form.ID
	                                       where dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + f1 + " and PodVidPom=" + f2 + ") as pd on pd.pos=SrChislPrNas_FinD.pos\r\n                                     where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
                // The SrChislPrNas header is matched on all five keys, but the PodushNorm subquery
                // only on dataZa, godZa, smo and the type values, so a PodushNorm header with any
                // dataV/godV joins. A pos present in only one of the two forms yields no row.
                myCommand3.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand3.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand3.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand3.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand3.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader dr3;
                dr3 = myCommand3.ExecuteReader();
                while (dr3.Read())
                {
                    // With two selected columns the inner loop runs once and writes vs into column
                    // 2 of the row for pos. When several joined rows share a pos, the last one
                    // read stays.
                    Int32 i = dr3.GetInt32(0) + sumPoSchetuPTable.nHeaderRows;
                    for (int j = 1; j < dr3.FieldCount; j++)
                    {
                        sumPoSchetuPTable.mycells[i, 2].Value = dr3["vs"];
                    }
                }
                // Closed before the next reader opens, since a connection without MARS allows only
                // one open reader.
                dr3.Close();


            SqlCommand myCommand2 = new SqlCommand(@"select pos, NData,NaSobstvDeyat,DlyaDrugih  
                                from SumPoSchetuP_Form join SumPoSchetuP_FinD on SumPoSchetuP_Form.Id=SumPoSchetuP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + f1 + " and PodVidPom=" + f2 + "order by pos", myConnection2);
            myCommand2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
            myCommand2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
            myCommand2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            myCommand2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
            myCommand2.Parameters.AddWithValue("@p5", comboBox1.Text);
            SqlDataReader dr2;
            dr2 = myCommand2.ExecuteReader();
            while (dr2.Read())
            {
                // Same row mapping as in myselect2: pos plus nHeaderRows.
                Int32 i = dr2.GetInt32(0) + sumPoSchetuPTable.nHeaderRows;
               
                // NData (column 1), NaSobstvDeyat (column 3) and DlyaDrugih (column 4) come from the
                // stored form.
                // Column 2 keeps the value computed above.
                sumPoSchetuPTable.mycells[i, 1].Value = dr2["NData"];
                sumPoSchetuPTable.mycells[i, 3].Value = dr2["NaSobstvDeyat"];
                sumPoSchetuPTable.mycells[i, 4].Value = dr2["DlyaDrugih"];                
            }
            dr2.Close();
            }
            finally
            {
            // Leaves one subscription of the handler, whether or not the detach in the try ran.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            dataGridView17.Invalidate();
            myConnection2.Close();
            }

        }
        //Изменение ячеек формы 17
        private void save17()
        {
            // Writes the four table columns of form 17, including the computed column 2 as
            // SumPoSchetuP, using the same update-or-insert transaction as save2.
            int f1 = 0;
            int f2 = 0;
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")  //аМП и ОТ
            {
                f1 = 1;
                f2 = 1;
            }
            SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=17;");
            SqlCommand myCommand = new SqlCommand(@"select Id from SumPoSchetuP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection2.Open();
            Object o = myCommand.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection2.BeginTransaction();
            try
            {
            SqlCommand myCommand2 = new SqlCommand("", myConnection2, tr);
            Int32 i;

            if (o is Int32)
            {
                myCommand2.CommandText = "update SumPoSchetuP_FinD set NData=@p1, SumPoSchetuP=@p2, NaSobstvDeyat=@p3, DlyaDrugih=@p4   where pos=@ps and FormId=@fi";
                i = (Int32)o;
            }
            else
            {
                myCommand2.CommandText = "INSERT INTO SumPoSchetuP_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)" + "VALUES (CURRENT_TIMESTAMP, " +
                "@p1" + "," + "@p2" + "," + "@p3" + "," + "@p4" + "," + "@p5" + "," + "@p6" + "," + "@p7" + "," + "@p8" + "); SELECT SCOPE_IDENTITY()";
                myCommand2.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand2.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand2.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand2.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand2.Parameters.AddWithValue("@p6", f1);
                myCommand2.Parameters.AddWithValue("@p7", f2);
                myCommand2.Parameters.AddWithValue("@p8", checkBox1.Checked);

                i = Convert.ToInt32(myCommand2.ExecuteScalar());

                myCommand2 = new SqlCommand("", myConnection2, tr);
                myCommand2.CommandText = "INSERT INTO SumPoSchetuP_FinD (pos, NData,SumPoSchetuP,NaSobstvDeyat,DlyaDrugih, formID)" + "VALUES (@ps, @p1, @p2, @p3, @p4, @fi)";
            }
            myCommand2.Parameters.Add("@ps", SqlDbType.Int);
            // NData is sent as NVarChar, and an empty cell still reaches it as 0 through the ??
            // below.
            myCommand2.Parameters.Add("@p1", SqlDbType.NVarChar);
            myCommand2.Parameters.Add("@p2", SqlDbType.Decimal);
            myCommand2.Parameters.Add("@p3", SqlDbType.Decimal);
            myCommand2.Parameters.Add("@p4", SqlDbType.Decimal);
            myCommand2.Parameters.AddWithValue("@fi", i);

            for (int j = sumPoSchetuPTable.nHeaderRows; j < sumPoSchetuPTable.nTotalRows; j++)
            {
                // Cells 1 to 4 are read by fixed index, so this mapping does not depend on
                // nHeaderColumns: cell 1 goes to @p1 (NData), cell 2 to @p2 (SumPoSchetuP), cells
                // 3 and 4 to @p3 and @p4.
                myCommand2.Parameters[0].Value = j - sumPoSchetuPTable.nHeaderRows;

                    Object v1 = sumPoSchetuPTable.mycells[j, 1].Value;
                    Object v2 = sumPoSchetuPTable.mycells[j, 2].Value;
                    Object v3 = sumPoSchetuPTable.mycells[j, 3].Value;
                    Object v4 = sumPoSchetuPTable.mycells[j, 4].Value;
                myCommand2.Parameters[1].Value = v1 ?? 0;
                myCommand2.Parameters[2].Value = v2 ?? 0;
                myCommand2.Parameters[3].Value = v3 ?? 0;
                myCommand2.Parameters[4].Value = v4 ?? 0;

                myCommand2.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                // Rolls back only a still-open transaction, then rethrows so the success message
                // is not shown.
                if (tr.Connection != null) tr.Rollback();
                myConnection2.Close();
                throw;
            }
            myConnection2.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }
        private void zamok17()
        {
            /*Здесь код, заносящий в БД информацию о том, оформился ли документ*/

            try
            {
                // Same as zamok2, but for SumPoSchetuP_Form and dataGridView17.
                int f1 = 0;
                int f2 = 0;
                if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")  //аМП и ОТ
                {
                    f1 = 1;
                    f2 = 1;
                }
                SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=17;");
                myConnection2.Open();

                SqlCommand zamokCommand = new SqlCommand(@"update SumPoSchetuP_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
                zamokCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                zamokCommand.ExecuteNonQuery();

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
                dataGridView17.ForeColor = (checkBox1.Checked) ? Color.Gray : Color.Black;
                myConnection2.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //18
        private void Graf18()
        {
            PrepareGrid(dataGridView18, section18Table);
        }
        private void myselect18()
        {
            // Loads SumPoSchetuNP_Form into section18Table the way myselect2 loads its form. The
            // type values follow the "SumPoSchetu_amp_ot" node.
            int f1 = 0;
            int f2 = 0;
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")  //аМП и ОТ
            {
                f1 = 1;
                f2 = 1;
            }

                section18Table.Clear();
                dataGridView18.Columns[1].ReadOnly = false;
                dataGridView18.Columns[2].ReadOnly = false;

                SqlConnection myConnection2 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;" + "User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=18;");
                SqlCommand myCommand = new SqlCommand(@"select zamok from SumPoSchetuNP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
                myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
                myConnection2.Open();
                try
                {
                Object o = myCommand.ExecuteScalar();
                Boolean f = Convert.ToBoolean(o);

                // Detached so that setting checkBox1 below does not raise
                // checkBox1_CheckedChanged.
                checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
                if (o is Boolean)
                {
                    button1.Enabled = !f;
                    if (f)
                    {
                        label7.Text = "Форма заблокирована";
                        // A locked form keeps the grid editable only when suser is true.
                        dataGridView18.ReadOnly = !suser;
                        dataGridView18.ForeColor = Color.Gray;
                        checkBox1.Checked = true;
                    }
                    else
                    {
                        checkBox1.Checked = false;
                        dataGridView18.ReadOnly = false;
                        dataGridView18.ForeColor = Color.Black;
                        label7.Text = " ";
                    }
                    //существует
                    SqlCommand cmd = new SqlCommand(@"select pos, NData,SumPoSchetuNP 
                                from SumPoSchetuNP_Form join SumPoSchetuNP_FinD on SumPoSchetuNP_Form.Id=SumPoSchetuNP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + f1 + " and PodVidPom=" + f2, myConnection2);
                    cmd.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                    cmd.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                    cmd.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                    cmd.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                    cmd.Parameters.AddWithValue("@p5", comboBox1.Text);

                    SqlDataReader dr;
                    dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        // pos plus nHeaderRows gives the row. Reader columns 1 and 2 (NData,
                        // SumPoSchetuNP) go to table columns nHeaderColumns and nHeaderColumns +
                        // 1.
                        Int32 i = dr.GetInt32(0) + section18Table.nHeaderRows;
                        for (int j = 1; j < dr.FieldCount; j++)
                        {
                            section18Table.mycells[i, j + section18Table.nHeaderColumns - 1].Value = dr[j];
                        }
                    }
                    dr.Close();
                }
                else
                {
                    label7.Text = "Форма не заполнялась";
                    checkBox1.Checked = false;
                    button1.Enabled = true;
                    dataGridView18.ReadOnly = false;
                    dataGridView18.ForeColor = Color.Black;
                    // Emptied so a form without a header shows no leftover cells.
                    section18Table.Clear();
                }
                }
                finally
                {
                // Remove-then-add leaves a single subscription whatever happened in the try.
                checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
                checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
                dataGridView18.Invalidate();
                myConnection2.Close();
                }

        }
    }
}
