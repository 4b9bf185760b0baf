/*
 * Loads, saves and locks the settlement report forms 3.1, 3.2 and 1.4 against the FinMon_ SQL
 * Server database. Each stored form is a header row in a *_Form table, found by insurer
 * (comboBox1), the report period (dataV/godV from comboBox2 and comboBox4), the covered period
 * (dataZa/godZa from comboBox3 and comboBox5) and, for forms 3.1 and 3.2, VidPom/PodVidPom from
 * the selected tree node. Its values live in *_FinD rows keyed by pos and FormId. The load methods
 * fill an in-memory table shown in a grid and set the lock label, checkBox1 and button1. The save
 * methods find or create the header and write one detail row per table row inside a transaction,
 * and the zamok methods flip the header's lock flag.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        #region Form31
        /// <summary>
        /// Сохранение формы 3.1
        /// </summary>
        private void save31_1()
        {
            // Only the OkonchRasch_amp_ot node gives kind 1 and subkind 1. Any other node leaves
            // both at 0, and these values are part of the header key used for lookup and insert.
            int vidpom = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                vidpom = 1;
                pvp = 1;
            }


            SqlConnection sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The combo box indexes are 0-based, so 1 is added to each. ExecuteScalar returns null
            // when no header matches, and the first Id when one or more match.
            SqlCommand myCommand1 = new SqlCommand("select Id from OkonchRaschP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodvidPom=" + pvp, sq);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);
            sq.Open();


            // The existing header Id is read on the open connection before the transaction starts.
            // It picks the update or insert path below.
            object id = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = sq.BeginTransaction();
            try
            {
            SqlCommand myCommand = new SqlCommand("", sq, tr);
            int zapId;

            // A null result means no header exists yet, so the insert path runs.
            if (id is int)
            {
                // On this path no rows are added. Each pos changes only if a detail row for it is
                // already stored under this header.
                myCommand.CommandText = "update OkonchRaschP_FinD set OkonchRaschP=@p1  where pos=@ps and FormId=@fi";
                zapId = (int)id;
            }
            else
            {
                // The header gets the current server time and the lock state from checkBox1.
                // SCOPE_IDENTITY() comes back as a numeric value, so it is converted to an int for
                // use as FormId.
                myCommand.CommandText = "INSERT INTO OkonchRaschP_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                myCommand.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", vidpom);
                myCommand.Parameters.AddWithValue("@p7", pvp);
                myCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                zapId = Convert.ToInt32(myCommand.ExecuteScalar());



                // A fresh command is needed because the header command already holds @p1 to @p8.
                // Reusing it would clash with the detail @p1 and shift the parameter indexes the
                // loop relies on.
                myCommand = new SqlCommand("", sq, tr);
                myCommand.CommandText = "INSERT INTO OkonchRaschP_FinD (pos, OkonchRaschP, formID)VALUES (@ps, @p1, @fi)";
            }

            // Parameters are added in a fixed order because the loop sets them by index: 0 is @ps,
            // 1 is @p1 and 2 is @fi.
            myCommand.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            myCommand.Parameters.Add("@p1", System.Data.SqlDbType.Decimal);
            myCommand.Parameters.AddWithValue("@fi", zapId);


            // Detail rows are written only for the OkonchRasch_amp_ot node. For any other node the
            // transaction commits with at most a new header and no detail rows.
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                for (int row = alternateReportTable.nHeaderRows; row < alternateReportTable.nTotalRows; row++)
                {
                    // pos is the 0-based row below the header rows. For example, with 3 header
                    // rows, table row 5 is saved as pos 2. Loaders reverse this by adding
                    // nHeaderRows back.
                    myCommand.Parameters[0].Value = row - alternateReportTable.nHeaderRows;

                    object val = alternateReportTable.mycells[row, 1].Value;
                    // An empty cell is stored as 0, not as NULL.
                    myCommand.Parameters[1].Value = val ?? 0;

                    myCommand.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                // The rollback is attempted only while the transaction still has a connection,
                // because a finished transaction reports none. The exception is rethrown, so the
                // success message is not shown.
                if (tr.Connection != null) tr.Rollback();
                sq.Close();
                throw;
            }
            sq.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Блокировка/Разблокировка формы
        /// </summary>
        private void zamok31()
        {

            // Any failure here, including a bad year in comboBox4 or comboBox5, is shown as a
            // message box and not passed to the caller.
            try
            {
                SqlConnection sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                sq.Open();
                // The bool is concatenated as 'True' or 'False', which SQL Server converts to a
                // bit. The filter has no VidPom or PodVidPom, so every 3.1 header for this insurer
                // and these two periods is locked or unlocked together.
                SqlCommand myCommand2 = new SqlCommand("update OkonchRaschP_Form set zamok='" + checkBox1.Checked + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "", sq);
                myCommand2.Parameters.AddWithValue("@smo", comboBox1.Text);
                myCommand2.ExecuteNonQuery();

                // Save is disabled while the form is locked, so button1 tracks the new lock state.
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

                // Only dataGridView31 is recoloured. Gray marks a locked form and black an
                // unlocked one.
                if (checkBox1.Checked)
                    dataGridView31.ForeColor = Color.Gray;
                else
                    dataGridView31.ForeColor = Color.Black;
                sq.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion



        #region Form32
        /// <summary>
        /// Подготовка таблицы для формы 3.2
        /// </summary>
        private void Graf32()
        {
            // Form 3.2 uses dataGridView32 and settlementTotalTable for every insurer except the
            // one tested in myselect32.
            PrepareGrid(dataGridView32, settlementTotalTable);
        }

        /// <summary>
        /// Подготовка таблицы для формы 3.2 фил
        /// </summary>
        private void Graf32_1()
        {
            // The single insurer tested in myselect32 and save32 gets dataGridView35 backed by
            // settlementDetailTotalTable.
            PrepareGrid(dataGridView35, settlementDetailTotalTable);
        }

        /// <summary>
        /// Picks the grid and loader by an exact match on the insurer text in comboBox1. save32
        /// uses the same test, so each table is saved by the method that matches its loader. Only
        /// the chosen grid stays visible.
        /// </summary>
        private void myselect32()
        {
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                dataGridView35.Visible = true;
                dataGridView32.Visible = false;
                Graf32_1();
                myselect32_1();
            }
            else
            {
                dataGridView35.Visible = false;
                dataGridView32.Visible = true;

                Graf32();
                myselect32_0();
            }
        }

        /// <summary>
        /// Fills settlementTotalTable for form 3.2. Column 1 is computed from four other forms, and
        /// column 2 holds stored NData text. The method also sets the total in textBox3 and the
        /// lock state of the window.
        /// </summary>
        private void myselect32_0()
        {
            int vidpom = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                vidpom = 1;
                pvp = 1;
            }

            // The table is cleared first, so a pos the queries do not return stays empty and does
            // not keep a value from an earlier selection.
            settlementTotalTable.Clear();
            dataGridView32.Columns[1].ReadOnly = false;
            dataGridView32.Columns[2].ReadOnly = false;

            SqlConnection Sq;
            SqlCommand Scomm;
            Sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // For each pos, the result is SumPoSchetuNP minus AvansNP, UderjNP and
            // PereplProshPerNP, for example 1000 - 200 - 50 - 0 = 750. Negative results are kept
            // as they are. The source forms are matched on the covered period only, not on
            // dataV/godV. Because these are inner joins, a pos missing from any of the four forms
            // produces no row.
            Scomm = new SqlCommand(@"select SumPoSchetuNP_FinD.pos,SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP as ok_Raschet
            from SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID
            join 
            (select pos,AvansNP
            from AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @")as av on av.pos=SumPoSchetuNP_FinD.pos
            join 
            (select pos,UderjNP
            from UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @")as uderj  on uderj.pos=SumPoSchetuNP_FinD.pos 
            join 
            (select pos,PereplProshPerNP
            from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @")as perepl  on perepl.pos=SumPoSchetuNP_FinD.pos 
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + "", Sq);
            Scomm.Parameters.AddWithValue("@smo", comboBox1.Text);

            Sq.Open();
            SqlDataReader myReader = Scomm.ExecuteReader();




            while (myReader.Read())
            {
                // Values are placed only for the OkonchRasch_amp_ot node. For other nodes the rows
                // are read and ignored.
                if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
                {

                    // The stored pos is shifted past the header rows. This is the inverse of the
                    // row-to-pos mapping used when saving.
                    int row = myReader.GetInt32(0) + settlementTotalTable.nHeaderRows;
                    settlementTotalTable.mycells[row, 1].Value = myReader["ok_Raschet"];

                }
            }

            myReader.Close();




            //Итого
            SqlCommand myCommand1 = new SqlCommand(@"select sum(ok_Raschet)as kOplate
                                    from(
                select (case when SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP>0 then SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP else 0 end) as ok_Raschet
                from SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID
                     join 
                     (select pos,AvansNP
                     from AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID
                     where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @"
                     and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as av on av.pos=SumPoSchetuNP_FinD.pos
                     join 
                     (select pos,UderjNP
                     from UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID
                     where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @"
                     and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderj  on uderj.pos=SumPoSchetuNP_FinD.pos 
                     join 
                     (select pos,PereplProshPerNP
                     from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
                     where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @"
                     and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as perepl  on perepl.pos=SumPoSchetuNP_FinD.pos 
                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + ")as qqq", Sq);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);


            decimal itog = 0;
            myReader = myCommand1.ExecuteReader();

            while (myReader.Read())
            {
                // SUM over no rows yields NULL, in which case the total stays 0.
                if (myReader[0] is System.DBNull)
                    break;
                itog = Convert.ToDecimal(myReader[0]);
            }
            myReader.Close();

            // The total is shown with group separators and two decimals in the current culture, so
            // 1234.5 appears as 1,234.50 where the separators are comma and dot.
            textBox3.Text = itog.ToString("0,0.00");


            // The lock is read with the full 3.2 key, including both periods and the kind, which
            // is the same key save32_0 and save32_1 use to find the header.
            SqlCommand zamCommand = new SqlCommand("select zamok from OkonchRaschNP_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodVidPom=" + pvp, Sq);
            zamCommand.Parameters.AddWithValue("@smo", comboBox1.Text);
            object zam32 = zamCommand.ExecuteScalar();
            // With no header, ExecuteScalar returns null and Convert.ToBoolean gives false.
            bool x = Convert.ToBoolean(zam32);
            // The handler is detached so that setting checkBox1.Checked below does not fire it. It
            // is reattached at the end of the method.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            // With no header row, the form is shown as never filled and left editable, and column
            // 2 stays blank.
            if (zam32 is bool)
            {
                button1.Enabled = !x;

                if (x)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked grid stays editable only when suser is true.
                    dataGridView32.ReadOnly = !suser;
                    dataGridView32.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView32.ReadOnly = false;
                    dataGridView32.ForeColor = Color.Black;
                    label7.Text = " ";
                }

                // Stored NData text is loaded only when a header exists, using the same key as the
                // lock lookup, and goes into column 2 at pos plus the header rows.
                SqlCommand myCommand = new SqlCommand(@"select pos, NData  
                                from OkonchRaschNP_Form join OkonchRaschNP_FinD on OkonchRaschNP_Form.Id=OkonchRaschNP_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + vidpom + " and PodVidPom=" + pvp + "", Sq);
                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

                myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    int row = myReader.GetInt32(0) + settlementTotalTable.nHeaderRows;
                    settlementTotalTable.mycells[row, 2].Value = myReader["NData"];
                }
                myReader.Close();
            }
            else
            {
                // Without a header, ShowLock sets the view from the null lock value and this grid.
                ShowLock(zam32, dataGridView32);
            }

            dataGridView32.Invalidate();
            Sq.Close();
            // Reattaches the handler detached above, so user clicks on checkBox1 reach it again.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }

        /// <summary>
        /// Same computed column and total as myselect32_0, but for settlementDetailTotalTable in
        /// dataGridView35. No lock state or NData is read, so checkBox1, button1 and label7 keep
        /// whatever they showed before.
        /// </summary>
        private void myselect32_1()
        {
            int vidpom = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                vidpom = 1;
                pvp = 1;
            }

            // Only column 1 is made editable, because this variant has no NData column.
            settlementDetailTotalTable.Clear();
            dataGridView35.Columns[1].ReadOnly = false;

            SqlConnection Sq;
            SqlCommand Scomm;
            Sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            Scomm = new SqlCommand(@"select SumPoSchetuNP_FinD.pos,SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP as ok_Raschet
            from SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID
            join 
            (select pos,AvansNP
            from AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @")as av on av.pos=SumPoSchetuNP_FinD.pos
            join 
            (select pos,UderjNP
            from UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @")as uderj  on uderj.pos=SumPoSchetuNP_FinD.pos 
            join 
            (select pos,PereplProshPerNP
            from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @")as perepl  on perepl.pos=SumPoSchetuNP_FinD.pos 
            where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + "", Sq);
            Scomm.Parameters.AddWithValue("@smo", comboBox1.Text);

            Sq.Open();
            SqlDataReader myReader = Scomm.ExecuteReader();




            while (myReader.Read())
            {
                if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
                {

                    int row = myReader.GetInt32(0) + settlementDetailTotalTable.nHeaderRows;
                    settlementDetailTotalTable.mycells[row, 1].Value = myReader["ok_Raschet"];

                }
            }

            myReader.Close();




            //Итого
            SqlCommand myCommand1 = new SqlCommand(@"select sum(ok_Raschet)as kOplate
                                    from(
                select (case when SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP>0 then SumPoSchetuNP-AvansNP-UderjNP-PereplProshPerNP else 0 end) as ok_Raschet
                from SumPoSchetuNP_FinD join SumPoSchetuNP_Form on SumPoSchetuNP_FinD.FormID=SumPoSchetuNP_Form.ID
                     join 
                     (select pos,AvansNP
                     from AvansNP_FinD join AvansNP_Form on AvansNP_FinD.FormID=AvansNP_Form.ID
                     where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @"
                     and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as av on av.pos=SumPoSchetuNP_FinD.pos
                     join 
                     (select pos,UderjNP
                     from UderjNP_FinD join UderjNP_Form on UderjNP_Form.ID=UderjNP_FinD.FormID
                     where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @"
                     and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as uderj  on uderj.pos=SumPoSchetuNP_FinD.pos 
                     join 
                     (select pos,PereplProshPerNP
                     from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
                     where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + @"
                     and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64)as perepl  on perepl.pos=SumPoSchetuNP_FinD.pos 
                where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and smo=@smo and VidPom=" + vidpom + " and PodVidPom=" + pvp + ")as qqq", Sq);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);


            decimal itog = 0;
            myReader = myCommand1.ExecuteReader();

            while (myReader.Read())
            {
                if (myReader[0] is System.DBNull)
                    break;
                itog = Convert.ToDecimal(myReader[0]);
            }
            myReader.Close();

            textBox3.Text = itog.ToString("0,0.00");


            dataGridView35.Invalidate();
            Sq.Close();
        }

        /// <summary>
        /// Сохранение формы 3.2
        /// </summary>
        private void save32()
        {
            // Uses the same exact insurer match as myselect32, so the table that was loaded is the
            // one that gets saved.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                save32_1();
            }
            else
            {
                save32_0();
            }
        }
        /// <summary>
        /// Сохранение формы 3.2
        /// </summary>
        private void save32_0()
        {
            int vidpom = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                vidpom = 1;
                pvp = 1;
            }


            SqlConnection sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");


            // Looks up the header with the key myselect32_0 uses to read the lock and NData.
            SqlCommand myCommand1 = new SqlCommand("select Id from OkonchRaschNP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodvidPom=" + pvp, sq);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);
            sq.Open();

            object id = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = sq.BeginTransaction();
            try
            {
            SqlCommand myCommand = new SqlCommand("", sq, tr);
            int zapId;

            if (id is int)
            {
                // Updates both the NData text and the amount for each pos already stored under
                // this header.
                myCommand.CommandText = "update OkonchRaschNP_FinD set NData=@p1, OkonchRaschNP=@p2  where pos=@ps and FormId=@fi";
                zapId = (int)id;
            }
            else
            {
                myCommand.CommandText = "INSERT INTO OkonchRaschNP_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                myCommand.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", vidpom);
                myCommand.Parameters.AddWithValue("@p7", pvp);
                myCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                zapId = Convert.ToInt32(myCommand.ExecuteScalar());



                myCommand = new SqlCommand("", sq, tr);
                myCommand.CommandText = "INSERT INTO OkonchRaschNP_FinD (pos, NData,OkonchRaschNP, formID)VALUES (@ps, @p1, @p2,@fi)";
            }

            // The order fixes the indexes used in the loop: 0 is @ps, 1 is @p1 (NData text), 2 is
            // @p2 (amount) and 3 is @fi.
            myCommand.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            myCommand.Parameters.Add("@p1", System.Data.SqlDbType.NVarChar);
            myCommand.Parameters.Add("@p2", System.Data.SqlDbType.Decimal);
            myCommand.Parameters.AddWithValue("@fi", zapId);


            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                for (int row = settlementTotalTable.nHeaderRows; row < settlementTotalTable.nTotalRows; row++)
                {
                    myCommand.Parameters[0].Value = row - settlementTotalTable.nHeaderRows;

                    object val = settlementTotalTable.mycells[row, 1].Value;
                    object val1 = settlementTotalTable.mycells[row, 2].Value;
                    // Column 1 (the amount) goes to index 2, and column 2 (the text) goes to index
                    // 1. An empty text cell is sent as 0, which the NVarChar parameter stores as
                    // the text "0".
                    myCommand.Parameters[2].Value = val ?? 0;
                    myCommand.Parameters[1].Value = val1 ?? 0;

                    myCommand.ExecuteNonQuery();
                }
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                sq.Close();
                throw;
            }
            sq.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Сохранение формы 3.2
        /// </summary>
        private void save32_1()
        {
            // Shares the OkonchRaschNP_Form header with save32_0, so both variants find the same
            // header for one key. Only the amount is written: NData is left as it is on update and
            // left out on insert.
            int vidpom = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                vidpom = 1;
                pvp = 1;
            }


            SqlConnection sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand myCommand1 = new SqlCommand("select Id from OkonchRaschNP_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + vidpom + " and PodvidPom=" + pvp, sq);
            myCommand1.Parameters.AddWithValue("@smo", comboBox1.Text);
            sq.Open();


            object id = myCommand1.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = sq.BeginTransaction();
            try
            {
            SqlCommand myCommand = new SqlCommand("", sq, tr);
            int zapId;

            if (id is int)
            {
                myCommand.CommandText = "update OkonchRaschNP_FinD set OkonchRaschNP=@p1  where pos=@ps and FormId=@fi";
                zapId = (int)id;
            }
            else
            {
                myCommand.CommandText = "INSERT INTO OkonchRaschNP_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                myCommand.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);
                myCommand.Parameters.AddWithValue("@p6", vidpom);
                myCommand.Parameters.AddWithValue("@p7", pvp);
                myCommand.Parameters.AddWithValue("@p8", checkBox1.Checked);
                zapId = Convert.ToInt32(myCommand.ExecuteScalar());



                myCommand = new SqlCommand("", sq, tr);
                myCommand.CommandText = "INSERT INTO OkonchRaschNP_FinD (pos, OkonchRaschNP, formID)VALUES (@ps, @p1, @fi)";
            }

            myCommand.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            myCommand.Parameters.Add("@p1", System.Data.SqlDbType.Decimal);
            myCommand.Parameters.AddWithValue("@fi", zapId);


            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                // Rows are read from settlementDetailTotalTable, the table myselect32_1 fills, and
                // pos is computed the same way as in the other save methods.
                for (int row = settlementDetailTotalTable.nHeaderRows; row < settlementDetailTotalTable.nTotalRows; row++)
                {
                    myCommand.Parameters[0].Value = row - settlementDetailTotalTable.nHeaderRows;

                    object val = settlementDetailTotalTable.mycells[row, 1].Value;
                    myCommand.Parameters[1].Value = val ?? 0;

                    myCommand.ExecuteNonQuery();
                }
            }





            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                sq.Close();
                throw;
            }
            sq.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }



        /// <summary>
        /// Блокировка/Разблокировка формы
        /// </summary>
        private void zamok32()
        {

            try
            {
                SqlConnection sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                sq.Open();
                // Same lock toggle as zamok31, but on OkonchRaschNP_Form and again without
                // VidPom/PodVidPom in the filter.
                SqlCommand myCommand2 = new SqlCommand("update OkonchRaschNP_Form set zamok='" + checkBox1.Checked + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "", sq);
                myCommand2.Parameters.AddWithValue("@smo", comboBox1.Text);
                myCommand2.ExecuteNonQuery();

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

                // Only dataGridView32 is recoloured, even when dataGridView35 is the grid on
                // screen.
                if (checkBox1.Checked)
                    dataGridView32.ForeColor = Color.Gray;
                else
                    dataGridView32.ForeColor = Color.Black;
                sq.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion




        #region Form14
        /// <summary>
        /// Подготовка таблицы для формы 1.4
        /// </summary>
        private void Graf14()
        {
            // Form 1.4 uses dataGridView14 backed by reportTable14.
            PrepareGrid(dataGridView14, reportTable14);
        }

        private void myselect14()
        {
            int vidpom = 0;
            int pvp = 0;
            if (treeView1.SelectedNode.Name == "VosstanSMOvTF_amp_ot")
            {
                vidpom = 1;
                pvp = 1;
            }
            if (treeView1.SelectedNode.Name == "VosstanSMOvTF_stmp_ot")
            {
                vidpom = 1;
                pvp = 2;
            }

            // The table is cleared and columns 2 and 3 are made editable before loading. Columns
            // whose pos is not stored stay empty.
            reportTable14.Clear();
            dataGridView14.Columns[2].ReadOnly = false;
            dataGridView14.Columns[3].ReadOnly = false;



            SqlConnection Sq;
            SqlCommand Scomm;
            // The query finds the header by insurer and both periods only. VidPom and PodVidPom
            // are not part of the key, so there is one 1.4 header per insurer and period pair.
            Sq = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The header is found by insurer and both periods, as save14 and zamok14 find it.
            Scomm = new SqlCommand(@"select zamok from UderjVostSMOvTF_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) +
                    " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "", Sq);
            Scomm.Parameters.AddWithValue("@smo", comboBox1.Text);
            Sq.Open();
            object zam14 = Scomm.ExecuteScalar();
            bool x = Convert.ToBoolean(zam14);
            // Detached so that the Checked changes below do not fire the lock handler.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            // A null result, meaning no header, takes the else branch. A stored bit arrives as a
            // bool.
            if (zam14 is bool)
            {
                button1.Enabled = !x;
                if (x)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView14.ReadOnly = !suser;
                    dataGridView14.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView14.ReadOnly = false;
                    dataGridView14.ForeColor = Color.Black;
                    label7.Text = " ";
                }

                // Reads the deduction and the MEK, MEE and EKMP values for each pos under the
                // selected header.
                SqlCommand myCommand = new SqlCommand(@"select pos, UderjVostSMOvTF, MEK, MEE, EKMP 
                                from UderjVostSMOvTF_Form join UderjVostSMOvTF_FinD on UderjVostSMOvTF_Form.Id=UderjVostSMOvTF_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5", Sq);
                myCommand.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                myCommand.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                myCommand.Parameters.AddWithValue("@p5", comboBox1.Text);

                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    int row = myReader.GetInt32(0) + reportTable14.nHeaderRows;
                    // Field col lands in column col + nHeaderColumns - 1. With two header columns,
                    // UderjVostSMOvTF goes to column 2, MEK to 3, MEE to 4 and EKMP to 5.
                    for (int col = 1; col < myReader.FieldCount; col++)
                    {
                        reportTable14.mycells[row, col + reportTable14.nHeaderColumns - 1].Value = myReader[col];
                    }
                }
                myReader.Close();
            }
            else
            {
                // With no stored header, the form is marked as never filled, unlocked and
                // editable, so a first save can create the header.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;

                button1.Enabled = true;
                dataGridView14.ReadOnly = false;
                dataGridView14.ForeColor = Color.Black;

                reportTable14.Clear();
            }

            // Reattaches the handler now that checkBox1 reflects the loaded lock state.
            checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);

            // The grid is repainted so it shows the refilled table and its new colour.
            dataGridView14.Invalidate();
            Sq.Close();
        }
        #endregion





    }
}
