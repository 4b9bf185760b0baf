/*
 * Loads, saves and locks forms 14, 15 and 16 and payment form 7.4, all kept in SQL Server as a
 * header row plus detail rows numbered by pos. The myselect methods read the header's zamok flag,
 * set the grid's read-only state and colour, label7, button1 and checkBox1, and copy stored detail
 * rows into the form's report table. The save methods look up the header Id and then, in one
 * transaction, either update the existing detail rows or insert a new header with its rows. The
 * zamok methods write checkBox1's state back to the header. Form 16 shows the cell-by-cell sum of
 * grids 14 and 15, so those grids must already hold their data.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
       
        #region Форма14

        /// <summary>
        /// Saves the form-14 grid. It finds the UderjVostSMOvTF_Form header for the selected SMO
        /// and both periods, then, in one transaction, either updates each detail row of that
        /// header by pos or inserts a new header with one detail row per grid row. The success
        /// message appears only after commit. Any failure rolls back, closes the connection and
        /// rethrows to the caller.
        /// </summary>
        private void save14()
        {
            // VidPom and PodVidPom stay 0 unless the selected treeView1 node is Uderj_amp_ot. Only
            // the insert statement writes them, so an existing form keeps the kind it was stored
            // with.
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                VidPom = 1; PodVidPom = 1;
            }
            // The connection string is built from the server set on Form2 and the login and
            // password held on Form1, with catalog FinMon_ and a five-second connect timeout.
            SqlConnection myConnection1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            // Period values go straight into the SQL text. Months are SelectedIndex + 1, so the
            // first list item is 1 and no selection gives 0. Years pass through Convert.ToInt32,
            // which throws FormatException on non-numeric text before anything is written.
            SqlCommand myCommand1 = new SqlCommand("select Id from UderjVostSMOvTF_Form where smo=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                        " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection1);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);

            myConnection1.Open();
            // ExecuteScalar returns null when no header exists, and that sends control to the
            // insert branch below.
            object o = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection1.BeginTransaction();
            try
            {
            Int32 myNewID;
            SqlCommand myCommand;

            // An Int32 Id means the form was saved before. Only the detail rows are updated,
            // matched by pos and FormId, and the header row, including zamok, is left unchanged.
            if (o is Int32)
            {
                myCommand = new SqlCommand("update UderjVostSMOvTF_FinD set UderjVostSMOvTF=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi", myConnection1, tr);
                myNewID = (Int32)o;
            }
            else
            {
                myCommand = new SqlCommand("INSERT INTO UderjVostSMOvTF_Form (data,dataV,godV,dataZa,godZa,smo,zamok)" +
                          "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6); SELECT SCOPE_IDENTITY()", myConnection1, tr);

                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", checkBox1.Checked);
                // SCOPE_IDENTITY comes back as a decimal, hence Convert.ToInt32. The new Id then
                // links every detail row through @fi.
                myNewID = Convert.ToInt32(myCommand.ExecuteScalar());


                // A fresh command replaces the header insert, so the detail parameters added below
                // don't collide with the header's @p1–@p6.
                myCommand = new SqlCommand("", myConnection1, tr);
                myCommand.CommandText =
                   "INSERT INTO UderjVostSMOvTF_FinD (pos, UderjVostSMOvTF, MEK, MEE, EKMP, formID,VidPom,PodVidPom)" +
                   "VALUES (@ps, @p1, @p2,@p3,@p4,@fi,@vp, @pvp)";
            }

            // Parameter order matters: index 0 is @ps and indexes 1–4 are @p1–@p4. The loop below
            // fills them by position, not by name.
            myCommand.Parameters.Add("@ps", SqlDbType.Int);
            for (int patch = 1; patch <= 4; patch++)
            {
                myCommand.Parameters.Add("@p" + patch, SqlDbType.Decimal);
            }
            myCommand.Parameters.AddWithValue("@fi", myNewID);
            myCommand.Parameters.AddWithValue("@vp", VidPom);
            myCommand.Parameters.AddWithValue("@pvp", PodVidPom);
            // Each data row is stored as pos = row - nHeaderRows. With two header rows, for
            // example, grid row 2 is stored as pos 0, and myselect reverses this when reading.
            for (int i = reportTable14.nHeaderRows; i < reportTable14.nTotalRows; i++)
            {
                myCommand.Parameters[0].Value = i - reportTable14.nHeaderRows;

                for (int dba = reportTable14.nHeaderColumns; dba < reportTable14.nTotalColumns; dba++)
                {
                    object number = reportTable14.mycells[i, dba].Value;
                    // Data column dba maps to parameter dba - nHeaderColumns + 1. With
                    // nHeaderColumns = 1, columns 1–4 fill @p1–@p4, so the table is expected to
                    // hold exactly four data columns. An empty (null) cell is written as 0.
                    myCommand.Parameters[dba - reportTable14.nHeaderColumns + 1].Value = number ?? 0;
                }
                myCommand.ExecuteNonQuery();
            }
            // Commit runs only after every row's statement has succeeded. Only this path reaches
            // the success message.
            tr.Commit();
            }
            catch
            {
                // After a commit or rollback the transaction's Connection is null, so this check
                // skips rolling back a transaction that has already finished.
                if (tr.Connection != null) tr.Rollback();
                myConnection1.Close();
                throw;
            }
            myConnection1.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }
        /// <summary>
        /// Writes checkBox1's state to zamok on the matching UderjVostSMOvTF_Form header, then
        /// updates label7, button1 and the grid colour to match. Checked.ToString() gives 'True' or
        /// 'False', which SQL Server converts to a bit. If no header matches, no row changes but
        /// the UI still switches. Any error, including a non-numeric year, is shown in a message
        /// box instead of being thrown.
        /// </summary>
        private void zamok14()
        {
            try
            {
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand("update UderjVostSMOvTF_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" +
                     (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                     " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection);
                myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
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

                dataGridView14.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                myConnection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        #endregion

        #region форма15


        /// <summary>
        /// Prepares dataGridView15 with reportTable15 through the shared PrepareGrid helper.
        /// </summary>
        private void Graf15()
        {
            PrepareGrid(dataGridView15, reportTable15);

        }
        /// <summary>
        /// Loads form 15 for the selected SMO and periods. It reads the header's zamok flag and
        /// sets the lock UI. When a header exists, it copies that header's ShtrafVostSMOvTF detail
        /// rows into reportTable15; otherwise it marks the form as never filled and leaves the
        /// table empty.
        /// </summary>
        private void myselect15()
        {
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "VosstanSMOvTF_amp_ot")
            {
                VidPom = 1; PodVidPom = 1;
            }

            if (treeView1.SelectedNode.Name == "VosstanSMOvTF_stmp_ot")
            {
                VidPom = 1; PodVidPom = 2;
            }

            // The table is cleared first, so any position without a stored detail row shows empty.
            reportTable15.Clear();
            dataGridView15.Columns[2].ReadOnly = false;
            dataGridView15.Columns[3].ReadOnly = false;
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            SqlCommand myCommand = new SqlCommand("select zamok from ShtrafVostSMOvTF_Form where SMO=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection.Open();
            object o = myCommand.ExecuteScalar();
            // Convert.ToBoolean(null) is false, so a missing header also gives flag = false. The o
            // is bool test below is what tells an unlocked form apart from one never saved.
            bool flag = Convert.ToBoolean(o);
            // The CheckedChanged handler is detached while checkBox1 is set from the database, so
            // loading doesn't run checkBox1_CheckedChanged. It is reattached once the grid is
            // filled.
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (o is bool)
            {
                button1.Enabled = !flag;

                if (flag)
                {
                    label7.Text = "Форма заблокирована";

                    // On a locked form the grid stays editable only when suser is true. button1 is
                    // disabled either way.
                    dataGridView15.ReadOnly = !suser;
                    dataGridView15.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView15.ReadOnly = false;
                    dataGridView15.ForeColor = Color.Black;
                    label7.Text = " ";
                }


                // This detail query filters only by SMO and both periods, so it loads every detail
                // row of the matching header.
                myCommand = new SqlCommand("select pos, ShtrafVostSMOvTF, MEK, MEE, EKMP \r\n" +
                                "                                from ShtrafVostSMOvTF_Form join ShtrafVostSMOvTF_FinD on ShtrafVostSMOvTF_Form.Id=ShtrafVostSMOvTF_FinD.FormId  \r\n" +
                                "                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5", myConnection);


                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    // This is the inverse of save15. pos 0 lands on the first row after the
                    // headers, and reader field n (1–4) goes to column n + nHeaderColumns - 1.
                    // With one header column, for example, field 1 goes to column 1.
                    int i = myReader.GetInt32(0) + reportTable15.nHeaderRows;
                    for (int n = 1; n < myReader.FieldCount; n++)
                    {
                        reportTable15.mycells[i, n + reportTable15.nHeaderColumns - 1].Value = myReader[n];
                    }

                }
                myReader.Close();
            }
            else
            {
                // Reached when no header was found. button1 is enabled and the grid made writable,
                // so a first save can create the header.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;

                button1.Enabled = true;
                dataGridView15.ReadOnly = false;
                dataGridView15.ForeColor = Color.Black;

                reportTable15.Clear();




            }
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            this.dataGridView15.Invalidate();
            myConnection.Close();


        }
        /// <summary>
        /// Runs the same transactional save as save14, against ShtrafVostSMOvTF_Form and
        /// ShtrafVostSMOvTF_FinD with values from reportTable15. VidPom and PodVidPom are nonzero
        /// only when the selected node is Uderj_amp_ot.
        /// </summary>
        private void save15()
        {
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                VidPom = 1; PodVidPom = 1;
            }
            SqlConnection myConnection1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            SqlCommand myCommand1 = new SqlCommand("select Id from ShtrafVostSMOvTF_Form where smo=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                        " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection1);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);

            myConnection1.Open();
            object o = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection1.BeginTransaction();
            try
            {
            Int32 myNewID;
            SqlCommand myCommand;

            // For an existing header, rows are updated in place. A grid row whose pos has no
            // stored detail row updates nothing.
            if (o is Int32)
            {
                myCommand = new SqlCommand("update ShtrafVostSMOvTF_FinD set ShtrafVostSMOvTF=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi", myConnection1, tr);
                myNewID = (Int32)o;
            }
            else
            {
                myCommand = new SqlCommand("INSERT INTO ShtrafVostSMOvTF_Form (data,dataV,godV,dataZa,godZa,smo,zamok)" +
                          "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6); SELECT SCOPE_IDENTITY()", myConnection1, tr);

                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", checkBox1.Checked);
                myNewID = Convert.ToInt32(myCommand.ExecuteScalar());


                myCommand = new SqlCommand("", myConnection1, tr);
                myCommand.CommandText =
                   "INSERT INTO ShtrafVostSMOvTF_FinD (pos, ShtrafVostSMOvTF, MEK, MEE, EKMP, formID,VidPom,PodVidPom)" +
                   "VALUES (@ps, @p1, @p2,@p3,@p4,@fi,@vp, @pvp)";
            }

            myCommand.Parameters.Add("@ps", SqlDbType.Int);
            for (int patch = 1; patch <= 4; patch++)
            {
                myCommand.Parameters.Add("@p" + patch, SqlDbType.Decimal);
            }
            myCommand.Parameters.AddWithValue("@fi", myNewID);
            myCommand.Parameters.AddWithValue("@vp", VidPom);
            myCommand.Parameters.AddWithValue("@pvp", PodVidPom);
            // Rows and columns map to @ps and @p1–@p4 exactly as in save14, with empty cells sent
            // as 0.
            for (int i = reportTable15.nHeaderRows; i < reportTable15.nTotalRows; i++)
            {
                myCommand.Parameters[0].Value = i - reportTable15.nHeaderRows;

                for (int dba = reportTable15.nHeaderColumns; dba < reportTable15.nTotalColumns; dba++)
                {
                    object number = reportTable15.mycells[i, dba].Value;
                    myCommand.Parameters[dba - reportTable15.nHeaderColumns + 1].Value = number ?? 0;
                }
                myCommand.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                myConnection1.Close();
                throw;
            }
            myConnection1.Close();
            MessageBox.Show("Данные успешно сохранены!");





        }
        /// <summary>
        /// Form-15 version of the lock toggle. It writes checkBox1's state to ShtrafVostSMOvTF_Form
        /// and recolours dataGridView15, and errors go to a message box.
        /// </summary>
        private void zamok15()
        {
            try
            {
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand("update ShtrafVostSMOvTF_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" +
                     (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                     " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection);
                myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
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

                dataGridView15.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                myConnection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        #endregion

        #region Форма16

        /// <summary>
        /// Prepares dataGridView16 with reportTable16 through PrepareGrid.
        /// </summary>
        private void Graf16()
        {
            PrepareGrid(dataGridView16, reportTable16);

        }
        /// <summary>
        /// Sets form 16's lock state from VosstanSMOvTF_Form. It then fills dataGridView16 with the
        /// cell-wise sum of dataGridView14 and dataGridView15 instead of loading stored detail
        /// rows, and leaves the grid read-only.
        /// </summary>
        private void myselect16()
        {
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "VosstanSMOvTF_amp_ot")
            {
                VidPom = 1; PodVidPom = 1;
            }

            if (treeView1.SelectedNode.Name == "VosstanSMOvTF_stmp_ot")
            {
                VidPom = 1; PodVidPom = 2;
            }
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            SqlCommand myCommand = new SqlCommand("select zamok from VosstanSMOvTF_Form where SMO=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection.Open();
            object o = myCommand.ExecuteScalar();
            // As in myselect15, flag is false when no header exists, and o is bool is the real
            // existence test.
            bool flag = Convert.ToBoolean(o);
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (o is bool)
            {
                button1.Enabled = !flag;

                if (flag)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView16.ReadOnly = !suser;
                    dataGridView16.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView16.ReadOnly = false;
                    dataGridView16.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // With no header, the raw scalar and the grid are passed to ShowLock to set the
                // lock display.
                ShowLock(o, dataGridView16);
            }
            // The connection is closed before the sum loop, which touches only in-memory grids.
            myConnection.Close();




            // Row 0 and column 0 are skipped, and every other cell within reportTable16's size is
            // summed; 10 in grid 14 plus 2.5 in grid 15 gives 12.5. Convert.ToDecimal turns a null
            // cell into 0. Grids 14 and 15 must be at least this large, and whatever they hold at
            // this moment is what gets added.
            for (int i = 1; i < reportTable16.nTotalRows; i++)
                for (int j = 1; j < reportTable16.nTotalColumns; j++)
                {
                    dataGridView16.Rows[i].Cells[j].Value = Convert.ToDecimal(dataGridView14.Rows[i].Cells[j].Value) +
                        Convert.ToDecimal(dataGridView15.Rows[i].Cells[j].Value);
                }

            // Set after the sums whatever the lock state or suser, so it overrides the ReadOnly
            // chosen above.
            dataGridView16.ReadOnly = true;
            this.dataGridView16.Invalidate();


            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }
        /// <summary>
        /// Runs the same transactional save as save14, against VosstanSMOvTF_Form and
        /// VosstanSMOvTF_FinD, storing the cell values of reportTable16.
        /// </summary>
        private void save16()
        {
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                VidPom = 1; PodVidPom = 1;
            }
            SqlConnection myConnection1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            SqlCommand myCommand1 = new SqlCommand("select Id from VosstanSMOvTF_Form where smo=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                        " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection1);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);

            myConnection1.Open();
            object o = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection1.BeginTransaction();
            try
            {
            Int32 myNewID;
            SqlCommand myCommand;

            if (o is Int32)
            {
                myCommand = new SqlCommand("update VosstanSMOvTF_FinD set VosstanSMOvTF=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi", myConnection1, tr);
                myNewID = (Int32)o;
            }
            else
            {
                myCommand = new SqlCommand("INSERT INTO VosstanSMOvTF_Form (data,dataV,godV,dataZa,godZa,smo,zamok)" +
                          "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6); SELECT SCOPE_IDENTITY()", myConnection1, tr);

                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", checkBox1.Checked);
                myNewID = Convert.ToInt32(myCommand.ExecuteScalar());


                myCommand = new SqlCommand("", myConnection1, tr);
                myCommand.CommandText =
                   "INSERT INTO VosstanSMOvTF_FinD (pos, VosstanSMOvTF, MEK, MEE, EKMP, formID,VidPom,PodVidPom)" +
                   "VALUES (@ps, @p1, @p2,@p3,@p4,@fi,@vp, @pvp)";
            }

            myCommand.Parameters.Add("@ps", SqlDbType.Int);
            for (int patch = 1; patch <= 4; patch++)
            {
                myCommand.Parameters.Add("@p" + patch, SqlDbType.Decimal);
            }
            myCommand.Parameters.AddWithValue("@fi", myNewID);
            myCommand.Parameters.AddWithValue("@vp", VidPom);
            myCommand.Parameters.AddWithValue("@pvp", PodVidPom);
            for (int i = reportTable16.nHeaderRows; i < reportTable16.nTotalRows; i++)
            {
                myCommand.Parameters[0].Value = i - reportTable16.nHeaderRows;

                for (int dba = reportTable16.nHeaderColumns; dba < reportTable16.nTotalColumns; dba++)
                {
                    object number = reportTable16.mycells[i, dba].Value;
                    myCommand.Parameters[dba - reportTable16.nHeaderColumns + 1].Value = number ?? 0;
                }
                myCommand.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                myConnection1.Close();
                throw;
            }
            myConnection1.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }
        /// <summary>
        /// Form-16 version of the lock toggle, writing to VosstanSMOvTF_Form and recolouring
        /// dataGridView16.
        /// </summary>
        private void zamok16()
        {
            try
            {
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand("update VosstanSMOvTF_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" +
                     (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) +
                     " and godZa=" + Convert.ToInt32(comboBox5.Text), myConnection);
                myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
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

                dataGridView16.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                myConnection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        #endregion

        #region Форма 7.4
        /// <summary>
        /// Prepares dataGridView21 with deductionVshTable through the same PrepareGrid helper.
        /// </summary>
        private void Graf7_4()
        {
            PrepareGrid(dataGridView21, deductionVshTable);

        }
        /// <summary>
        /// Loads form 7.4 from ViplatiStimH_Form, which is keyed by SMO, dataV, godV and the
        /// VidPom/PodVidPom pair instead of a second period. Detail values go into
        /// deductionVshTable, and the header fields NDataUch, NDataFf and NDataFs go into three
        /// text boxes.
        /// </summary>
        private void myselect7_4()
        {
            dataGridView21.Rows[0].Height = 70;
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            // Only treeView2's vsh node sets a kind, (4, 0); otherwise both stay 0. Name here is
            // the form's own Control.Name property, which this assignment changes.
            if (treeView2.SelectedNode.Name == "vsh")
            {
                VidPom = 4; PodVidPom = 0; Name = "VSH";

            }

            deductionVshTable.Clear();
            // The three header text boxes are cleared, so a period with no stored data shows them
            // empty.
            textBox1.Text = "";
            textBox2.Text = "";
            textBox3.Text = "";
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            // This lock lookup has no dataZa/godZa terms, because this form is keyed by one month
            // and year plus the kind pair.
            SqlCommand myCommand = new SqlCommand("select zamok from ViplatiStimH_Form where SMO=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                        " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, myConnection);
            myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            myConnection.Open();
            object o = myCommand.ExecuteScalar();
            bool flag = Convert.ToBoolean(o);
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            if (o is bool)
            {
                button1.Enabled = !flag;

                if (flag)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView21.ReadOnly = !suser;
                    dataGridView21.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView21.ReadOnly = false;
                    dataGridView21.ForeColor = Color.Black;
                    label7.Text = " ";
                }


                // Because NDataUch, NDataFf and NDataFs belong to the header, the join repeats
                // them on every detail row.
                myCommand = new SqlCommand("select pos, Viplati, Uchast, FelFAP, FelSkor,NDataUch,NDataFf,NDataFs  \r\n" +
                                "                                from ViplatiStimH_Form join ViplatiStimH_FinD on ViplatiStimH_Form.Id=ViplatiStimH_FinD.FormId  \r\n" +
                                "                                where dataV=@p1 and godV=@p2 and smo=@p5 and VidPom="+VidPom+
                                " and PodVidPom=" + PodVidPom, myConnection);


                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    // Unlike forms 15 and 16, the four values go to fixed columns 1–4 whatever
                    // nHeaderColumns is.
                    int i = myReader.GetInt32(0) + deductionVshTable.nHeaderRows;


                    deductionVshTable.mycells[i, 1].Value = myReader[1];
                    deductionVshTable.mycells[i, 2].Value = myReader[2];
                    deductionVshTable.mycells[i, 3].Value = myReader[3];
                    deductionVshTable.mycells[i, 4].Value = myReader[4];
                    // textBox2 holds NDataUch, textBox3 holds NDataFf and textBox1 holds NDataFs,
                    // the same pairing save7_4 uses. Every row carries identical header values, so
                    // the boxes end up with that single set.
                    textBox2.Text = myReader[5].ToString();
                    textBox3.Text = myReader[6].ToString();
                    textBox1.Text = myReader[7].ToString();


                }
                myReader.Close();
            }
            else
            {
                // No header exists for this SMO, month, year and kind. The table is cleared and
                // editing enabled so a first save can create the header.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;

                button1.Enabled = true;
                dataGridView21.ReadOnly = false;
                dataGridView21.ForeColor = Color.Black;

                deductionVshTable.Clear();




            }
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            this.dataGridView21.Invalidate();
            myConnection.Close();


        }

        /// <summary>
        /// Saves form 7.4 in one transaction. For an existing header, each detail row and the
        /// header's three text fields are updated. Otherwise a new header is inserted with the
        /// text-box fields, kind and lock flag, followed by one detail row per grid row.
        /// </summary>
        private void save7_4()
        {
            Int32 VidPom = 0;
            Int32 PodVidPom = 0;
            if (treeView2.SelectedNode.Name == "vsh")
            {
                VidPom = 4; PodVidPom = 0; Name = "VSH";

            }
            SqlConnection myConnection1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            SqlCommand myCommand1 = new SqlCommand("select Id from ViplatiStimH_Form where smo=@smo and dataV=" +
                        (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                        " and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom, myConnection1);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);

            myConnection1.Open();
            object o = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = myConnection1.BeginTransaction();
            try
            {
            Int32 myNewID;
            SqlCommand myCommand;

            if (o is Int32)
            {
                // This command holds two statements, so each loop iteration updates one detail row
                // and rewrites the header's three fields with the same text-box values.
                myCommand = new SqlCommand("update ViplatiStimH_FinD set Viplati=@p1, Uchast=@p2, FelFAP=@p3, FelSkor=@p4 where pos=@ps and FormId=@fi \r\n" +
                                      "update ViplatiStimH_Form set NDataUch=@p5,NDataFf=@p6,NDataFs=@p7 where ID=@fi", myConnection1, tr);
                myNewID = (Int32)o;
            }
            else
            {
                // Parameter names don't follow column order: dataV=@p1, godV=@p2, smo=@p5,
                // NDataUch/NDataFf/NDataFs = @p9/@p10/@p11, vidpom=@p6, podvidpom=@p7 and
                // zamok=@p8.
                myCommand = new SqlCommand("INSERT INTO ViplatiStimH_Form (data,dataV,godV,smo,NDataUch,NDataFf,NDataFs,vidpom,podvidpom,zamok)" +
                          "VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p5,@p9,@p10,@p11,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()", myConnection1, tr);

                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
              
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

                myCommand.Parameters.AddWithValue("@p9", textBox2.Text);
                myCommand.Parameters.AddWithValue("@p10", textBox3.Text);
                myCommand.Parameters.AddWithValue("@p11", textBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", VidPom);
                myCommand.Parameters.AddWithValue("@p7", PodVidPom);
                myCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                myNewID = Convert.ToInt32(myCommand.ExecuteScalar());


                myCommand = new SqlCommand("", myConnection1, tr);
                myCommand.CommandText =
                   "INSERT INTO ViplatiStimH_FinD (pos, Viplati, Uchast, FelFAP, FelSkor, formID)" +
                   "VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }

            // The loop relies on this layout: [0] @ps, [1] @p1 typed Int for Viplati, [2]–[4]
            // @p2–@p4 typed Decimal, then @fi and @p5–@p7 for the header fields, which only the
            // update statement reads.
            myCommand.Parameters.Add("@ps", SqlDbType.Int);
            myCommand.Parameters.Add("@p1", SqlDbType.Int);
            myCommand.Parameters.Add("@p2", SqlDbType.Decimal);
            myCommand.Parameters.Add("@p3", SqlDbType.Decimal);
            myCommand.Parameters.Add("@p4", SqlDbType.Decimal);
            myCommand.Parameters.AddWithValue("@fi", myNewID);
            myCommand.Parameters.AddWithValue("@p5", textBox2.Text);
            myCommand.Parameters.AddWithValue("@p6", textBox3.Text);
            myCommand.Parameters.AddWithValue("@p7", textBox1.Text);
            for (int i = deductionVshTable.nHeaderRows; i < deductionVshTable.nTotalRows; i++)
            {
                myCommand.Parameters[0].Value = i - deductionVshTable.nHeaderRows;

                for (int dba = deductionVshTable.nHeaderColumns; dba < deductionVshTable.nTotalColumns; dba++)
                {
                    object number = deductionVshTable.mycells[i, dba].Value;
                    // With four data columns, column indexes map to parameters 1–4, and a null
                    // cell is sent as 0.
                    myCommand.Parameters[dba - deductionVshTable.nHeaderColumns + 1].Value = number ?? 0;
                }
                myCommand.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                myConnection1.Close();
                throw;
            }
            myConnection1.Close();
            MessageBox.Show("Данные успешно сохранены!");





        }
        /// <summary>
        /// Writes checkBox1's state to zamok on ViplatiStimH_Form. The filter has only SMO, dataV
        /// and godV, so every VidPom/PodVidPom row for that SMO and month gets the same flag.
        /// </summary>
        private void zamok7_4()
        {
            try
            {
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand("update ViplatiStimH_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" +
                     (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text), myConnection);
                myCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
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

                dataGridView21.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                myConnection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }



        #endregion


        /// <summary>
        /// Prepares dataGridView2 with reportTable12Two through the same PrepareGrid helper.
        /// </summary>
        private void Graf12_2()
        {
            PrepareGrid(dataGridView2, reportTable12Two);
        }

    }
}
