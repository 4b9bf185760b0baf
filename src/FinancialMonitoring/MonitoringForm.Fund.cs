using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using FinMon;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        // Filter of one insurer's form as AddFormFilter fills it; the sub-type code follows.
        const string FormKey = "smo=@smo and dataV=@dataV and godV=@godV and dataZa=@dataZa and godZa=@godZa and VidPom=@vidpom and PodVidPom";
        // The fund's forms have no dataZa/godZa and keep their care type in PodVidPomIng.
        const string FundKey = "smo=@smo and dataV=@dataV and godV=@godV and VidPom=@vidpom and PodVidPomIng";

        // PodVidPom of each care type by the stem of a treeView1 node name (0 is smp).
        static readonly string[] careStems = { "smp", "amp", "stmp", "Vsego_dst", "prSt_dst", "prPol_dst", "naDom_dst",
            "Ie_vn_disp", "IIe_vn_disp", "Vsego_vn_disp", "d04_ds_disp", "d517_ds_disp", "Vsego_ds_disp",
            "d04_dpo_disp", "d517_dpo_disp", "Vsego_dpo_disp", "Vsego_disp", "m_ovn_profp", "j_ovn_profp",
            "Vsego_ovn_profp", "profilak_onsov_profp", "predv_onsov_profp", "period_onsov_profp",
            "Vsego_onsov_profp", "Vsego_profp", "cz", "vstmp" };

        // The fund's forms by the stem of a treeView2 node name: PodVidPomIng is the index, the
        // table the one grid 39 and the export screen read for that care type.
        static readonly string[] fundStems = { "smp", "amp", "stmp", "dst", "vn_disp", "ds_disp", "dpo_disp", "Vsego_disp", "ovn_profp", "onsov_profp", "Vsego_profp", "cz" };
        static readonly string[] fundTables = { "Skor", "Ambul", "Stac", "DnSt", "Disp", "Disp", "Disp", "Disp", "Profp", "Profp", "Profp", "CZ" };

        /// <summary>
        /// The VidPom (_ot 1, _dt 2, smp 3) and PodVidPom of the selected treeView1 node of one
        /// indicator, as save5_2 and save12_2 list them; 0 and 0 for any other name.
        /// </summary>
        private void CareCode(string indicator, out int vidPom, out int podVidPom)
        {
            string name = treeView1.SelectedNode.Name;
            int v = name == indicator + "_smp" ? 3 : name.EndsWith("_ot") ? 1 : name.EndsWith("_dt") ? 2 : 0;
            int p = v == 3 ? 0 : v == 0 || !name.StartsWith(indicator + "_") ? -1
                : Array.IndexOf(careStems, name.Substring(indicator.Length + 1, name.Length - indicator.Length - 4));
            vidPom = p < 0 ? 0 : v;
            podVidPom = p < 0 ? 0 : p;
        }

        /// <summary>
        /// The sub-types whose forms make up a total (as in myselect12_3): 3 = 4 + 5 + 6, 9 = 7 + 8,
        /// 12 = 10 + 11, 15 = 13 + 14, 16 = 7, 8, 10, 11, 13, 14, 19 = 17 + 18, 23 = 20 + 21 + 22 and
        /// 24 = 17, 18, 20, 21, 22.
        /// </summary>
        private static int[] SubTypes(int total)
        {
            switch (total)
            {
                case 3: return new[] { 4, 5, 6 };
                case 9: return new[] { 7, 8 };
                case 12: return new[] { 10, 11 };
                case 15: return new[] { 13, 14 };
                case 16: return new[] { 7, 8, 10, 11, 13, 14 };
                case 19: return new[] { 17, 18 };
                case 23: return new[] { 20, 21, 22 };
                case 24: return new[] { 17, 18, 20, 21, 22 };
                default: return new int[0];
            }
        }

        /// <summary>
        /// The per-pos sum of one column over the sub-type forms @s0, @s1 ... of a table. As in the
        /// other total loaders the forms are joined on pos, so a pos missing from one of them gives
        /// no row. key is FormKey or FundKey.
        /// </summary>
        private static string SumOfForms(string table, string column, string key, int count)
        {
            string sum = "", from = "";
            for (int k = 0; k < count; k++)
            {
                sum += (k == 0 ? "" : "+") + "s" + k + "." + column;
                from += (k == 0 ? "" : " join ") + "(select pos," + column + " from " + table + "_Form join " + table + "_FinD on " + table + "_Form.Id=" + table + "_FinD.FormId where " + key + "=@s" + k + ") as s" + k + (k == 0 ? "" : " on s" + k + ".pos=s0.pos");
            }
            return "select s0.pos," + sum + " as prPR from " + from;
        }

        /// <summary>
        /// Shows a form's lock flag (the result of "select zamok") on checkBox1, button1, label7 and
        /// the grid, as the other loaders do; the caller detaches checkBox1's handler. Returns
        /// whether the form exists.
        /// </summary>
        private bool ShowLock(object zamok, DataGridView grid)
        {
            bool locked = zamok is bool && (bool)zamok;
            checkBox1.Checked = locked;
            button1.Enabled = !locked;
            grid.ReadOnly = locked && !suser;
            grid.ForeColor = locked ? Color.Gray : Color.Black;
            label7.Text = locked ? "Форма заблокирована" : zamok is bool ? " " : "Форма не заполнялась";
            return zamok is bool;
        }

        /// <summary>
        /// Reads "select pos, value..." into table: pos goes below the header rows, the values
        /// into the columns from column on.
        /// </summary>
        private static void ReadRows(SqlCommand command, FormTemplate table, int column)
        {
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                for (int i = 1; i < reader.FieldCount; i++)
                {
                    table.mycells[reader.GetInt32(0) + table.nHeaderRows, column + i - 1].Value = reader[i];
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Loads one insurer's form of the table name for the selected treeView1 node: its lock,
        /// then its columns into table from column on. For a total node (total true) the values are
        /// the sums of the sub-type forms, shown whether or not the total's own form exists.
        /// </summary>
        private void LoadForm(string name, string columns, bool total, FormTemplate table, DataGridView grid, int column)
        {
            int vidPom, podVidPom;
            CareCode(name, out vidPom, out podVidPom);
            table.Clear();
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select zamok from " + name + "_Form where " + FormKey + "=@podvidpom", connection);
            AddFormFilter(command, vidPom, podVidPom);
            connection.Open();
            object zamok = command.ExecuteScalar();
            checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
            bool found = ShowLock(zamok, grid);
            int[] sub = SubTypes(podVidPom);
            if (total && sub.Length > 0)
            {
                command.CommandText = SumOfForms(name, columns, FormKey, sub.Length);
                for (int k = 0; k < sub.Length; k++)
                {
                    command.Parameters.AddWithValue("@s" + k, sub[k]);
                }
                ReadRows(command, table, column);
            }
            else if (found && !total)
            {
                command.CommandText = "select pos," + columns + " from " + name + "_Form join " + name + "_FinD on " + name + "_Form.Id=" + name + "_FinD.FormId where " + FormKey + "=@podvidpom";
                ReadRows(command, table, column);
            }
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            grid.Invalidate();
            connection.Close();
        }

        /// <summary>
        /// Avans of a care type (Avans2): dataGridView19 from table52, column 1 Avans and column 2
        /// NData, as save5_2 writes them.
        /// </summary>
        private void myselect5_2()
        {
            LoadForm("Avans", "Avans,NData", false, table52, dataGridView19, 1);
        }

        /// <summary>
        /// Avans total of a group of care types (Avans3): dataGridView2 from table5Part6.
        /// </summary>
        private void myselect5_3()
        {
            LoadForm("Avans", "Avans", true, table5Part6, dataGridView2, table5Part6.nHeaderColumns);
        }

        /// <summary>
        /// DebitZadolj of a care type (DebitZadolj2): dataGridView2 from reportTable12Two, which
        /// save12_2 writes back.
        /// </summary>
        private void myselect12_2()
        {
            LoadForm("DebitZadolj", "DebitZadolj", false, reportTable12Two, dataGridView2, reportTable12Two.nHeaderColumns);
        }

        /// <summary>
        /// Saves the receivables that myselect12 computes for DebitZadolj_amp_ot: debitP and debitNP
        /// as DebitZadoljP and DebitZadoljNP, their sum as DebitZadolj. myselect6 carries them into
        /// the next month's overpayment form. Like the other saves, an existing form only has its
        /// stored rows updated.
        /// </summary>
        private void save12()
        {
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select Id from DebitZadolj_Form where " + FormKey + "=@podvidpom", connection);
            AddFormFilter(command, 1, 1);
            connection.Open();
            object id = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            command.Transaction = tr;
            int formId;
            if (id is int)
            {
                formId = (int)id;
                command = new SqlCommand("update DebitZadolj_FinD set DebitZadolj=@p2, DebitZadoljP=@p3, DebitZadoljNP=@p4 where pos=@p1 and FormId=@p5", connection, tr);
            }
            else
            {
                command.CommandText = "INSERT INTO DebitZadolj_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok) VALUES (CURRENT_TIMESTAMP,@dataV,@godV,@dataZa,@godZa,@smo,@vidpom,@podvidpom,@zamok); SELECT SCOPE_IDENTITY()";
                command.Parameters.AddWithValue("@zamok", checkBox1.Checked);
                formId = Convert.ToInt32(command.ExecuteScalar());
                command = new SqlCommand("INSERT INTO DebitZadolj_FinD (pos, DebitZadolj, DebitZadoljP, DebitZadoljNP, formID) VALUES (@p1, @p2, @p3, @p4, @p5)", connection, tr);
            }
            command.Parameters.Add("@p1", SqlDbType.Int);
            command.Parameters.Add("@p2", SqlDbType.Decimal);
            command.Parameters.Add("@p3", SqlDbType.Decimal);
            command.Parameters.Add("@p4", SqlDbType.Decimal);
            command.Parameters.AddWithValue("@p5", formId);
            for (int row = debitTable.nHeaderRows; row < debitTable.nTotalRows; row++)
            {
                // myselect12's last pass leaves debitP and debitNP in the second and third columns.
                object p = debitTable.mycells[row, debitTable.nHeaderColumns + 1].Value;
                object np = debitTable.mycells[row, debitTable.nHeaderColumns + 2].Value;
                p = p == null || p is DBNull ? 0m : Convert.ToDecimal(p);
                np = np == null || np is DBNull ? 0m : Convert.ToDecimal(np);
                command.Parameters[0].Value = row - debitTable.nHeaderRows;
                command.Parameters[1].Value = (decimal)p + (decimal)np;
                command.Parameters[2].Value = p;
                command.Parameters[3].Value = np;
                command.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                throw;
            }
            connection.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>
        /// Locks or unlocks the DebitZadolj_amp_ot form that save12 writes.
        /// </summary>
        private void zamok12()
        {
            SetLock("DebitZadolj", FormKey, 1, 1, dataGridView12);
        }

        /// <summary>
        /// Sets zamok of the form of the table name that key (FormKey or FundKey) finds to
        /// checkBox1, and shows it on label7, button1 and the grid, as the other zamok methods do.
        /// </summary>
        private void SetLock(string name, string key, int vidPom, int podVidPom, DataGridView grid)
        {
            try
            {
                SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                connection.Open();
                SqlCommand command = new SqlCommand("update " + name + "_Form set zamok=@zamok where " + key + "=@podvidpom", connection);
                command.Parameters.AddWithValue("@zamok", checkBox1.Checked);
                AddFormFilter(command, vidPom, podVidPom);
                command.ExecuteNonQuery();
                label7.Text = checkBox1.Checked ? "Форма заблокирована" : "Форма разблокирована";
                button1.Enabled = !checkBox1.Checked;
                grid.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;
                connection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// The fund's table, VidPom and PodVidPomIng of the selected treeView2 node; null for the
        /// group nodes ot and dt and for vsh (ViplatiStimH, see myselect7_4).
        /// </summary>
        private string FundForm(out int vidPom, out int podVidPomIng)
        {
            string name = treeView2.SelectedNode.Name;
            vidPom = name == "smp" ? 3 : name.EndsWith("_ot") ? 1 : name.EndsWith("_dt") ? 2 : 0;
            podVidPomIng = Array.IndexOf(fundStems, vidPom == 1 || vidPom == 2 ? name.Substring(0, name.Length - 3) : name);
            return vidPom == 0 || podVidPomIng < 0 ? null : fundTables[podVidPomIng];
        }

        /// <summary>
        /// Loads the fund's form of the selected treeView2 node into table: its lock, NData in
        /// textBox1 (Stac also NDataVkP in textBox3) and its values. For a total node (total true)
        /// the values are the sums of the sub-type forms of the same table.
        /// </summary>
        private void LoadFund(FormTemplate table, DataGridView grid, bool total)
        {
            int vidPom, podVidPomIng;
            string name = FundForm(out vidPom, out podVidPomIng);
            table.Clear();
            textBox1.Text = "";
            textBox3.Text = "";
            if (name != null)
            {
                bool stac = name == "Stac";
                SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                SqlCommand command = new SqlCommand("select zamok, NData, " + (stac ? "NDataVkP" : "''") + " from " + name + "_Form where " + FundKey + "=@podvidpom", connection);
                AddFormFilter(command, vidPom, podVidPomIng);
                connection.Open();
                object zamok = null;
                SqlDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    zamok = reader[0];
                    textBox1.Text = reader[1].ToString();
                    textBox3.Text = reader[2].ToString();
                }
                reader.Close();
                checkBox1.CheckedChanged -= checkBox1_CheckedChanged;
                bool found = ShowLock(zamok, grid);
                int count = 0;
                for (int k = 0; total && k < podVidPomIng; k++)
                {
                    if (fundTables[k] == name) command.Parameters.AddWithValue("@s" + count++, k);
                }
                if (count > 0)
                {
                    command.CommandText = SumOfForms(name, name, FundKey, count);
                    ReadRows(command, table, table.nHeaderColumns);
                }
                else if (found)
                {
                    command.CommandText = "select pos," + (stac ? "Stac,VisTehnPom" : name) + " from " + name + "_Form join " + name + "_FinD on " + name + "_Form.Id=" + name + "_FinD.FormId where " + FundKey + "=@podvidpom";
                    ReadRows(command, table, table.nHeaderColumns);
                }
                checkBox1.CheckedChanged += checkBox1_CheckedChanged;
                connection.Close();
            }
            grid.Invalidate();
        }

        /// <summary>
        /// Saves table as the fund's form of the selected treeView2 node, with textBox1 as NData
        /// (Stac also textBox3 as NDataVkP). An existing form gets its texts and stored rows
        /// updated; otherwise the header and one row per data row are inserted.
        /// </summary>
        private void SaveFund(FormTemplate table)
        {
            int vidPom, podVidPomIng;
            string name = FundForm(out vidPom, out podVidPomIng);
            bool stac = name == "Stac";
            string[] columns = stac ? new[] { "Stac", "VisTehnPom" } : new[] { name };
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            SqlCommand command = new SqlCommand("select Id from " + name + "_Form where " + FundKey + "=@podvidpom", connection);
            AddFormFilter(command, vidPom, podVidPomIng);
            command.Parameters.AddWithValue("@nd", textBox1.Text);
            command.Parameters.AddWithValue("@vkp", textBox3.Text);
            command.Parameters.AddWithValue("@zamok", checkBox1.Checked);
            connection.Open();
            object id = command.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = connection.BeginTransaction();
            try
            {
            command.Transaction = tr;
            int formId;
            string rows;
            if (id is int)
            {
                formId = (int)id;
                command.CommandText = "update " + name + "_Form set NData=@nd" + (stac ? ", NDataVkP=@vkp" : "") + " where Id=@fi";
                command.Parameters.AddWithValue("@fi", formId);
                command.ExecuteNonQuery();
                rows = "update " + name + "_FinD set " + columns[0] + "=@v0" + (stac ? ", " + columns[1] + "=@v1" : "") + " where pos=@ps and FormId=@fi";
            }
            else
            {
                command.CommandText = "INSERT INTO " + name + "_Form (data,dataV,godV,smo,NData," + (stac ? "NDataVkP," : "") + "VidPom,PodVidPomIng,zamok) VALUES (CURRENT_TIMESTAMP,@dataV,@godV,@smo,@nd," + (stac ? "@vkp," : "") + "@vidpom,@podvidpom,@zamok); SELECT SCOPE_IDENTITY()";
                formId = Convert.ToInt32(command.ExecuteScalar());
                rows = "INSERT INTO " + name + "_FinD (pos," + string.Join(",", columns) + ",formID) VALUES (@ps,@v0" + (stac ? ",@v1" : "") + ",@fi)";
            }
            command = new SqlCommand(rows, connection, tr);
            command.Parameters.Add("@ps", SqlDbType.Int);
            command.Parameters.AddWithValue("@fi", formId);
            for (int c = 0; c < columns.Length; c++)
            {
                command.Parameters.Add("@v" + c, SqlDbType.Decimal);
            }
            for (int row = table.nHeaderRows; row < table.nTotalRows; row++)
            {
                command.Parameters["@ps"].Value = row - table.nHeaderRows;
                for (int c = 0; c < columns.Length; c++)
                {
                    command.Parameters["@v" + c].Value = table.mycells[row, table.nHeaderColumns + c].Value ?? 0;
                }
                command.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                connection.Close();
                throw;
            }
            connection.Close();
            MessageBox.Show("Данные успешно сохранены!");
        }

        /// <summary>Ambul: the fund's form of a care type in dataGridView2.</summary>
        private void myselect12_4()
        {
            LoadFund(reportTable12Two, dataGridView2, false);
        }

        /// <summary>Ambul2: the fund's totals Vsego_disp_* and Vsego_profp_* in dataGridView2.</summary>
        private void myselect12_44()
        {
            LoadFund(reportTable12Two, dataGridView2, true);
        }

        /// <summary>Stac: the fund's hospital form (Stac, VisTehnPom) in dataGridView36.</summary>
        private void myselect14_4()
        {
            LoadFund(reserveDetailTable, dataGridView36, false);
        }

        private void save12_4()
        {
            SaveFund(reportTable12Two);
        }

        /// <summary>
        /// Locks or unlocks the fund's form of the selected treeView2 node, found as LoadFund finds it.
        /// </summary>
        private void LockFund()
        {
            int vidPom, podVidPomIng;
            string name = FundForm(out vidPom, out podVidPomIng);
            if (name != null) SetLock(name, FundKey, vidPom, podVidPomIng, name == "Stac" ? dataGridView36 : dataGridView2);
        }

        private void save14_4()
        {
            SaveFund(reserveDetailTable);
        }

        /// <summary>
        /// Opens a node of the fund's tree with the same reset as treeView1's double-click, and
        /// routes it as comboBox2_SelectedIndexChanged refreshes it: vsh to ShowIncentivePayments,
        /// stmp to Stac, the totals and dt to Ambul2, the others to Ambul (those only for the fund).
        /// </summary>
        private void treeView2_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            panel2.Visible = true;
            label8.Visible = label9.Visible = label10.Visible = label11.Visible = label12.Visible = label13.Visible = false;
            textBox1.Visible = textBox2.Visible = textBox3.Visible = false;
            button2.Enabled = true;
            pictureBox1.Visible = false;
            comboBox2.Enabled = comboBox4.Enabled = comboBox1.Text == "ТФ ОМС Курганской области";
            if (comboBox1.SelectedIndex != -1 && comboBox2.SelectedIndex != -1 && comboBox3.SelectedIndex != -1 && comboBox4.SelectedIndex != -1 && comboBox5.SelectedIndex != -1)
            {
                string s = treeView2.SelectedNode.Name;
                if (s == "vsh")
                {
                    label8.Visible = label12.Visible = label13.Visible = true;
                    textBox1.Visible = textBox2.Visible = textBox3.Visible = true;
                    ShowIncentivePayments();
                }
                else if (comboBox1.SelectedIndex == 0 && (s == "stmp_ot" || s == "stmp_dt"))
                {
                    label8.Visible = label13.Visible = textBox1.Visible = textBox3.Visible = true;
                    Stac();
                }
                else if (comboBox1.SelectedIndex == 0 && (s == "dt" || s.StartsWith("Vsego_")))
                {
                    label8.Visible = textBox1.Visible = true;
                    Ambul2();
                }
                else if (comboBox1.SelectedIndex == 0)
                {
                    label8.Visible = textBox1.Visible = true;
                    Ambul();
                }
            }
            else
            {
                label7.Text = "Введите даты";
            }
        }
    }
}
