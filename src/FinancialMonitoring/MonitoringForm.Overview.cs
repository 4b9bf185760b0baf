/*
 * Shows, for a chosen month and year, which reporting-form rows exist and which have zamok set to
 * 'True', in one of two grids. Graf38 and Graf39 build the fixed column layouts of dataGridView38
 * and dataGridView39. They must run before myselect38 or myselect39 fills the grid, because the
 * SQL aliases sn, c1, c2… reach the cells only through each column's DataPropertyName.
 * button4_Click picks the grid from radioButton4 and requeries it using the month index in
 * comboBox3 and the year text in comboBox5, and myselect38 also reads radioButton1–3.
 * dataGridView38_Paint draws two group labels over its header, and SelectedData derives comboBox2
 * and comboBox4 from comboBox3 and comboBox5 according to the selected tree node's name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using ReportExportForm = FinMon.Fin3;
using System.Windows.Forms.DataVisualization.Charting;

using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Eval;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Sets a month in comboBox2 and a year in comboBox4 from the month in comboBox3 and the
        /// year in comboBox5, chosen by the selected tree node's Name. Years are moved by list
        /// position, so the code treats the same index in comboBox4 and comboBox5 as the same year.
        /// </summary>
        private void SelectedData()
        {
            // With no node selected, neither combo box changes.
            if (treeView1.SelectedNode != null)
            {

                // "Avans_smp" is tested before "Avans" because every name containing "Avans_smp"
                // also contains "Avans". With the branches swapped, those nodes would fall into
                // the previous-month branch.
                if (treeView1.SelectedNode.Name.Contains("Avans_smp"))
                {

                    // Same month and same year, copied by index.
                    comboBox2.SelectedIndex = comboBox3.SelectedIndex;
                    comboBox4.SelectedIndex = comboBox5.SelectedIndex;

                }
                else if (treeView1.SelectedNode.Name.Contains("Avans"))
                {
                    // Previous month with wrap: January (index 0) becomes December (index 11) of
                    // the year one entry earlier.
                    if (comboBox3.SelectedIndex == 0)
                    {
                        comboBox2.SelectedIndex = 11;
                        // If comboBox5 is on index 0, this gives -1, which leaves comboBox4 with
                        // no selection.
                        comboBox4.SelectedIndex = comboBox5.SelectedIndex - 1;
                    }
                    else
                    {
                        // Other months step back one within the same year; for example, comboBox3
                        // on 4 gives comboBox2 3, and the year index stays the same.
                        comboBox2.SelectedIndex = comboBox3.SelectedIndex - 1;
                        comboBox4.SelectedIndex = comboBox5.SelectedIndex;
                    }
                }
                else
                {

                    // Next month with wrap: December (index 11) becomes January (index 0) of the
                    // year one entry later, while May (4) becomes June (5). If comboBox5 is on its
                    // last entry, the year index would pass the end of comboBox4's list, so
                    // comboBox4 is left with no selection.
                    if (comboBox3.SelectedIndex == 11)
                    {
                        comboBox2.SelectedIndex = 0;
                        comboBox4.SelectedIndex = comboBox5.SelectedIndex + 1 < comboBox4.Items.Count ? comboBox5.SelectedIndex + 1 : -1;
                    }
                    else
                    {
                        comboBox2.SelectedIndex = comboBox3.SelectedIndex + 1;
                        comboBox4.SelectedIndex = comboBox5.SelectedIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Each click creates and shows a new non-modal instance of the form aliased as
        /// ReportExportForm. Show returns at once, so several instances can be open together.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            ReportExportForm f1 = new ReportExportForm();
            f1.Show();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // radioButton4 chooses between the two grids. Only the grid that becomes visible is
            // requeried, so the hidden one keeps whatever it last showed.
            if (radioButton4.Checked == true)
            {
                dataGridView38.Visible = false;
                dataGridView39.Visible = true;
                myselect39();
            }
            else
            {
                dataGridView38.Visible = true;
                dataGridView39.Visible = false;
                myselect38();
            }
        }

        /// <summary>
        /// Builds the 25 fixed columns of dataGridView38 and their look. AutoGenerateColumns is
        /// false, so query results appear only through these columns, and this must run once before
        /// myselect38 binds data. A second call would add another 25 columns.
        /// </summary>
        void Graf38()
        {
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // ReadOnly is switched off here and set back to true by dataGridView38_Paint on every
            // paint.
            dataGridView38.ReadOnly = false;
            dataGridView38.AutoGenerateColumns = false;
            // Every column gets the same name "JanWin", so the code below reaches columns only by
            // index 0 to 24.
            dataGridView38.Columns.Add("JanWin", "Виды \nпомощи\n");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", "з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");
            dataGridView38.Columns.Add("JanWin", "д");
            dataGridView38.Columns.Add("JanWin", " з");


            // These values must match the aliases sn and c1 to c24 in myselect38's query. A column
            // whose DataPropertyName matches no alias stays empty after binding.
            dataGridView38.Columns[0].DataPropertyName = "sn";
            dataGridView38.Columns[1].DataPropertyName = "c1";
            dataGridView38.Columns[2].DataPropertyName = "c2";
            dataGridView38.Columns[3].DataPropertyName = "c3";
            dataGridView38.Columns[4].DataPropertyName = "c4";
            dataGridView38.Columns[5].DataPropertyName = "c5";
            dataGridView38.Columns[6].DataPropertyName = "c6";
            dataGridView38.Columns[7].DataPropertyName = "c7";
            dataGridView38.Columns[8].DataPropertyName = "c8";
            dataGridView38.Columns[9].DataPropertyName = "c9";
            dataGridView38.Columns[10].DataPropertyName = "c10";
            dataGridView38.Columns[11].DataPropertyName = "c11";
            dataGridView38.Columns[12].DataPropertyName = "c12";
            dataGridView38.Columns[13].DataPropertyName = "c13";
            dataGridView38.Columns[14].DataPropertyName = "c14";
            dataGridView38.Columns[15].DataPropertyName = "c15";
            dataGridView38.Columns[16].DataPropertyName = "c16";
            dataGridView38.Columns[17].DataPropertyName = "c17";
            dataGridView38.Columns[18].DataPropertyName = "c18";
            dataGridView38.Columns[19].DataPropertyName = "c19";
            dataGridView38.Columns[20].DataPropertyName = "c20";
            dataGridView38.Columns[21].DataPropertyName = "c21";
            dataGridView38.Columns[22].DataPropertyName = "c22";
            dataGridView38.Columns[23].DataPropertyName = "c23";
            dataGridView38.Columns[24].DataPropertyName = "c24";

            dataGridView38.Columns[0].ToolTipText = "";
            // Tooltips are set on odd columns only. Columns 13 to 24 repeat the labels of 1 to 12
            // because the query's second half repeats the same six tables for s2.
            dataGridView38.Columns[1].ToolTipText = "средняя месячная численность прикрепленного  населения";
            dataGridView38.Columns[2].ToolTipText = "";
            dataGridView38.Columns[3].ToolTipText = "подушевой норматив";
            dataGridView38.Columns[4].ToolTipText = "";
            dataGridView38.Columns[5].ToolTipText = "сумма по счету";
            dataGridView38.Columns[6].ToolTipText = "";
            dataGridView38.Columns[7].ToolTipText = "аванс";
            dataGridView38.Columns[8].ToolTipText = "";
            dataGridView38.Columns[9].ToolTipText = "переплата за прошлый период";
            dataGridView38.Columns[10].ToolTipText = "";
            dataGridView38.Columns[11].ToolTipText = "удержано";
            dataGridView38.Columns[12].ToolTipText = "";

            dataGridView38.Columns[13].ToolTipText = "средняя месячная численность прикрепленного  населения";
            dataGridView38.Columns[14].ToolTipText = "";
            dataGridView38.Columns[15].ToolTipText = "подушевой норматив";
            dataGridView38.Columns[16].ToolTipText = "";
            dataGridView38.Columns[17].ToolTipText = "сумма по счету";
            dataGridView38.Columns[18].ToolTipText = "";
            dataGridView38.Columns[19].ToolTipText = "аванс";
            dataGridView38.Columns[20].ToolTipText = "";
            dataGridView38.Columns[21].ToolTipText = "переплата за прошлый период";
            dataGridView38.Columns[22].ToolTipText = "";
            dataGridView38.Columns[23].ToolTipText = "удержано";
            dataGridView38.Columns[24].ToolTipText = "";

            // Total width is 400 + 24 × 20 = 880 pixels. dataGridView38_Paint sums these widths to
            // place its labels, so changing a width also moves the painted labels.
            dataGridView38.Columns[0].Width = 400;
            for (int i = 1; i <= 24; i++)
            {
                dataGridView38.Columns[i].Width = 20;
            }

            dataGridView38.DefaultCellStyle.BackColor = Color.MintCream;
            // i runs 1, 3, …, 23, so in each pair (i, i+1) the first cell gets a yellow background
            // and the second gets red text. i+1 ends at 24, the last column.
            for (int i = 1; i < 24; i = i + 2)
            {
                dataGridView38.Columns[i].DefaultCellStyle.BackColor = Color.LightYellow;
                dataGridView38.Columns[i + 1].DefaultCellStyle.ForeColor = Color.IndianRed;
            }
            // Bottom alignment keeps the column captions below the 45-pixel band that
            // dataGridView38_Paint draws from y = 2.
            dataGridView38.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;
            // The header height is fixed at 60 pixels while resizing is enabled, then user
            // resizing is turned off. This leaves room for the painted band above the captions.
            dataGridView38.ColumnHeadersHeightSizeMode =
                DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dataGridView38.ColumnHeadersHeight = 60;
            dataGridView38.ColumnHeadersHeightSizeMode =
                DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            // Header clicks don't reorder rows, so rows stay in the order the query returns them.
            foreach (DataGridViewColumn column in dataGridView38.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            dataGridView38.DoubleBuffered(true);
        }

        /// <summary>
        /// Queries one row per PodVidPom entry with 24 flag columns and binds it to dataGridView38.
        /// Any failure is shown in a message box instead of propagating, including a non-numeric
        /// year in comboBox5 or a connection that doesn't open within the 5-second timeout.
        /// </summary>
        void myselect38()
        {
            try
            {
                // Binding an empty table first clears the old rows. If anything below throws, the
                // grid shows nothing rather than the previous month's flags.
                DataTable table = new DataTable();
                dataGridView38.DataSource = table;
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();
                // s1 rows feed c1 to c12 and s2 rows feed c13 to c24. dataGridView38_Paint paints
                // the same two texts as group labels.
                string s1 = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
                string s2 = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
                // buttn becomes the VidPom filter in every join. If none of radioButton1–3 is
                // checked, it stays 0 and all joins compare VidPom to 0.
                int buttn = 0;

                if (radioButton1.Checked == true)
                {
                    buttn = 1;
                }
                if (radioButton2.Checked == true)
                {
                    buttn = 2;
                }
                if (radioButton3.Checked == true)
                {
                    buttn = 3;
                }

                // Each of six form tables is left-joined twice by PodVidPom ID, year godZa (from
                // comboBox5), month dataZa (comboBox3 index + 1, so index 0 gives 1), VidPom and
                // smo. Odd columns read 'да' when a matching row exists, and even columns when its
                // zamok equals 'True'. For example, an s1 Avans_Form row with zamok 'False' gives
                // c7 'да' and an empty c8. A PodVidPom entry with several matches in one table
                // appears once per combination.
                string sql = @"
                select PodVidPom.Opisanie as sn,
                    case when SrChislPrNas_Form.zamok is null then '' else 'да' end as c1, 
                    case when SrChislPrNas_Form.zamok= 'True' then 'да' else '' end as c2,
                    case when PodushNorm_Form.zamok is null then '' else 'да' end as c3, 
                    case when PodushNorm_Form.zamok= 'True' then 'да' else '' end as c4,
                    case when SumPoSchetu_Form.zamok is null then '' else 'да' end as c5, 
                    case when SumPoSchetu_Form.zamok= 'True' then 'да' else '' end as c6,
                    case when Avans_Form.zamok is null then '' else 'да' end as c7, 
                    case when Avans_Form.zamok= 'True' then 'да' else '' end as c8,
                    case when PereplProshPer_Form.zamok is null then '' else 'да' end as c9, 
                    case when PereplProshPer_Form.zamok = 'True' then 'да' else '' end as c10,
                    case when Uderj_Form.zamok is null then '' else 'да' end as c11, 
                    case when Uderj_Form.zamok= 'True' then 'да' else '' end as c12,

                    case when SrChislPrNas_Form1.zamok is null then '' else 'да' end as c13, 
                    case when SrChislPrNas_Form1.zamok= 'True' then 'да' else '' end as c14,
                    case when PodushNorm_Form1.zamok is null then '' else 'да' end as c15, 
                    case when PodushNorm_Form1.zamok= 'True' then 'да' else '' end as c16,
                    case when SumPoSchetu_Form1.zamok is null then '' else 'да' end as c17, 
                    case when SumPoSchetu_Form1.zamok= 'True' then 'да' else '' end as c18,
                    case when Avans_Form1.zamok is null then '' else 'да' end as c19, 
                    case when Avans_Form1.zamok= 'True' then 'да' else '' end as c20,
                    case when PereplProshPer_Form1.zamok is null then '' else 'да' end as c21, 
                    case when PereplProshPer_Form1.zamok = 'True' then 'да' else '' end as c22,
                    case when Uderj_Form1.zamok is null then '' else 'да' end as c23, 
                    case when Uderj_Form1.zamok= 'True' then 'да' else '' end as c24
                from PodVidPom 
                    left join 
                        SrChislPrNas_Form on PodVidPom.ID=SrChislPrNas_Form.PodVidPom and 
                        SrChislPrNas_Form.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "SrChislPrNas_Form.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        SrChislPrNas_Form.VidPom=" + buttn + " and SrChislPrNas_Form.smo='" + s1 + @"'
                    left join 
                        PodushNorm_Form on PodVidPom.ID=PodushNorm_Form.PodVidPom and 
                        PodushNorm_Form.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "PodushNorm_Form.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        PodushNorm_Form.VidPom=" + buttn + " and PodushNorm_Form.smo='" + s1 + @"'
                    left join 
                        SumPoSchetu_Form on PodVidPom.ID=SumPoSchetu_Form.PodVidPom and 
                        SumPoSchetu_Form.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "SumPoSchetu_Form.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        SumPoSchetu_Form.VidPom=" + buttn + " and SumPoSchetu_Form.smo='" + s1 + @"'
                    left join
                        Avans_Form on PodVidPom.ID=Avans_Form.PodVidPom and 
                        Avans_Form.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "Avans_Form.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Avans_Form.VidPom=" + buttn + " and Avans_Form.smo='" + s1 + @"'
                    left join 
                        PereplProshPer_Form on PodVidPom.ID=PereplProshPer_Form.PodVidPom and 
                        PereplProshPer_Form.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "PereplProshPer_Form.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        PereplProshPer_Form.VidPom=" + buttn + " and PereplProshPer_Form.smo='" + s1 + @"'
                    left join 
                        Uderj_Form on PodVidPom.ID=Uderj_Form.PodVidPom and 
                        Uderj_Form.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "Uderj_Form.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Uderj_Form.VidPom=" + buttn + " and Uderj_Form.smo='" + s1 + @"'
                            
                    left join 
                        SrChislPrNas_Form as SrChislPrNas_Form1 on PodVidPom.ID=SrChislPrNas_Form1.PodVidPom and 
                        SrChislPrNas_Form1.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "SrChislPrNas_Form1.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        SrChislPrNas_Form1.VidPom=" + buttn + " and SrChislPrNas_Form1.smo='" + s2 + @"'
                    left join 
                        PodushNorm_Form as PodushNorm_Form1 on PodVidPom.ID=PodushNorm_Form1.PodVidPom and 
                        PodushNorm_Form1.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "PodushNorm_Form1.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        PodushNorm_Form1.VidPom=" + buttn + " and PodushNorm_Form1.smo='" + s2 + @"'
                    left join 
                        SumPoSchetu_Form as SumPoSchetu_Form1 on PodVidPom.ID=SumPoSchetu_Form1.PodVidPom and 
                        SumPoSchetu_Form1.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "SumPoSchetu_Form1.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        SumPoSchetu_Form1.VidPom=" + buttn + " and SumPoSchetu_Form1.smo='" + s2 + @"'
                    left join
                        Avans_Form as Avans_Form1 on PodVidPom.ID=Avans_Form1.PodVidPom and 
                        Avans_Form1.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "Avans_Form1.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Avans_Form1.VidPom=" + buttn + " and Avans_Form1.smo='" + s2 + @"'
                    left join 
                        PereplProshPer_Form as PereplProshPer_Form1 on PodVidPom.ID=PereplProshPer_Form1.PodVidPom and 
                        PereplProshPer_Form1.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "PereplProshPer_Form1.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        PereplProshPer_Form1.VidPom=" + buttn + " and PereplProshPer_Form1.smo='" + s2 + @"'
                    left join 
                        Uderj_Form as Uderj_Form1 on PodVidPom.ID=Uderj_Form1.PodVidPom and 
                        Uderj_Form1.godZa=" + Convert.ToInt32(comboBox5.Text) + " and " + "Uderj_Form1.dataZa=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Uderj_Form1.VidPom=" + buttn + " and Uderj_Form1.smo='" + s2 + @"'";


                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand myCommand = new SqlCommand(sql, myConnection);

                myCommand.Parameters.AddWithValue("@p1", this.comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", this.comboBox1.Text);


                da.SelectCommand = myCommand;

                DataSet ds = new DataSet();
                // Fill runs on the connection already opened above. The first result table is
                // bound, and its columns reach the grid through the DataPropertyName values set in
                // Graf38.
                da.Fill(ds);
                dataGridView38.DataSource = ds.Tables[0];
                myConnection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// On every paint, draws two labels across the top 45 pixels of the 60-pixel header, one
        /// over the s1 columns and one over the s2 columns. It paints after the grid has drawn its
        /// own headers, so the labels cover them.
        /// </summary>
        private void dataGridView38_Paint(object sender, PaintEventArgs e)
        {
            StringFormat centerFormat = new StringFormat();
            centerFormat.Alignment = StringAlignment.Center;
            centerFormat.LineAlignment = StringAlignment.Center;

            // Find the bounds of the header group spanning the first insurer's columns
            Rectangle headerBounds;

            // The starting 2 offsets the bands by two pixels. With Graf38's widths, the first band
            // starts at x = 2 + 400 = 402 and spans columns 1 to 11, which is 11 × 20 = 220
            // pixels.
            int width = 2;
            int width2 = 0;
            for (int i = 0; i < 1; i++)
            {
                width += dataGridView38.Columns[i].Width;
            }
            for (int i = 1; i < 12; i++)
            {
                width2 += dataGridView38.Columns[i].Width;
            }
            // Subtracting HorizontalScrollingOffset moves the bands with the columns when the grid
            // scrolls sideways.
            headerBounds = new Rectangle(width - dataGridView38.HorizontalScrollingOffset, 2, width2, 45);

            // Paint the background color for this new header cell
            e.Graphics.FillRectangle(new SolidBrush(dataGridView38.ColumnHeadersDefaultCellStyle.BackColor), headerBounds);

            // Draw the text over this new header cell
            e.Graphics.DrawString("Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган\n",
                dataGridView38.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dataGridView38.ColumnHeadersDefaultCellStyle.ForeColor), headerBounds, centerFormat);

            // Second band: x = 2 + 400 + 12 × 20 = 642, and its width covers columns 13 to 24,
            // which is 12 × 20 = 240 pixels.
            width = 2;
            width2 = 0;
            for (int i = 0; i < 13; i++)
            {
                width += dataGridView38.Columns[i].Width;
            }
            for (int i = 13; i < 25; i++)
            {
                width2 += dataGridView38.Columns[i].Width;
            }
            headerBounds = new Rectangle(width - dataGridView38.HorizontalScrollingOffset, 2, width2, 45);
            e.Graphics.FillRectangle(new SolidBrush(dataGridView38.ColumnHeadersDefaultCellStyle.BackColor), headerBounds);
            e.Graphics.DrawString("Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"",
                 dataGridView38.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dataGridView38.ColumnHeadersDefaultCellStyle.ForeColor), headerBounds, centerFormat);
            // Both are set on every paint. Column 0 stays in place while the other columns scroll,
            // and the grid becomes read-only again after Graf38 left it editable.
            dataGridView38.Columns[0].Frozen = true;
            dataGridView38.ReadOnly = true;
        }

        /// <summary>
        /// Builds the nine fixed columns of dataGridView39: a 400-pixel label column plus eight
        /// 60-pixel columns, 880 pixels in all. It follows the same steps as Graf38 and must run
        /// once before myselect39 binds data. A second call would add another nine columns.
        /// </summary>
        void Graf39()
        {
            SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            dataGridView39.ReadOnly = false;
            dataGridView39.AutoGenerateColumns = false;
            dataGridView39.Columns.Add("JanWin", "Виды \nпомощи\n");
            dataGridView39.Columns.Add("JanWin", "д");
            dataGridView39.Columns.Add("JanWin", "з");
            dataGridView39.Columns.Add("JanWin", "д");
            dataGridView39.Columns.Add("JanWin", " з");
            dataGridView39.Columns.Add("JanWin", "д");
            dataGridView39.Columns.Add("JanWin", " з");
            dataGridView39.Columns.Add("JanWin", "д");
            dataGridView39.Columns.Add("JanWin", " з");

            // Must match the aliases sn and c1 to c8 in myselect39's query.
            dataGridView39.Columns[0].DataPropertyName = "sn";
            dataGridView39.Columns[1].DataPropertyName = "c1";
            dataGridView39.Columns[2].DataPropertyName = "c2";
            dataGridView39.Columns[3].DataPropertyName = "c3";
            dataGridView39.Columns[4].DataPropertyName = "c4";
            dataGridView39.Columns[5].DataPropertyName = "c5";
            dataGridView39.Columns[6].DataPropertyName = "c6";
            dataGridView39.Columns[7].DataPropertyName = "c7";
            dataGridView39.Columns[8].DataPropertyName = "c8";

            dataGridView39.Columns[0].Width = 400;
            for (int i = 1; i <= 8; i++)
            {
                dataGridView39.Columns[i].Width = 60;
            }

            dataGridView39.DefaultCellStyle.BackColor = Color.MintCream;
            // i takes 1, 3, 5 and 7, so i+1 ends at column 8, the last one.
            for (int i = 1; i < 8; i = i + 2)
            {
                dataGridView39.Columns[i].DefaultCellStyle.BackColor = Color.LightYellow;
                dataGridView39.Columns[i + 1].DefaultCellStyle.ForeColor = Color.IndianRed;
            }
            dataGridView39.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;
            dataGridView39.ColumnHeadersHeightSizeMode =
                DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // Same fixed 60-pixel header height as dataGridView38, locked against user resizing.
            dataGridView39.ColumnHeadersHeight = 60;
            dataGridView39.ColumnHeadersHeightSizeMode =
                DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            foreach (DataGridViewColumn column in dataGridView39.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            dataGridView39.DoubleBuffered(true);
        }

        /// <summary>
        /// Queries one row per PodVidPomIng entry with eight flag columns and binds it to
        /// dataGridView39. Unlike myselect38, it ignores radioButton1–3 and matches on godV and
        /// dataV with a single fixed smo value. Errors are shown in a message box.
        /// </summary>
        void myselect39()
        {
            try
            {
                // Clears the grid first, so a failed query leaves it empty.
                DataTable table = new DataTable();
                dataGridView39.DataSource = table;
                SqlConnection myConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                myConnection.Open();

                // c1 to c4 each concatenate six CASE results, so every matching table adds one
                // 'да'. Rows in Ambul_Form and Stac_Form only give c1 'дада', and no rows give an
                // empty string. Each CASE returns '' rather than NULL, so a concatenation never
                // turns NULL. c1/c2 use VidPom 1, c3/c4 use the same tables aliased with 1 and
                // VidPom 2, c5/c6 use Skor_Form with 3, and c7/c8 use ViplatiStimH_Form with 4,
                // matched through its PodVidPom column.
                string sql = @"select PodVidPomIng.Opisanie as sn,
                            (case when Ambul_Form.zamok is null then '' else 'да' end
                            +case when Stac_Form.zamok is null then '' else 'да' end
                            +case when DnSt_Form.zamok is null then '' else 'да' end
                            +case when Disp_Form.zamok is null then '' else 'да' end
                            +case when ProfP_Form.zamok is null then '' else 'да' end
                            +case when CZ_Form.zamok is null then '' else 'да' end) as c1, 
                            (case when Ambul_Form.zamok= 'True' then 'да' else '' end
                            +case when Stac_Form.zamok= 'True' then 'да' else '' end 
                            +case when DnSt_Form.zamok= 'True' then 'да' else '' end  
                            +case when Disp_Form.zamok= 'True' then 'да' else '' end  
                            +case when ProfP_Form.zamok= 'True' then 'да' else '' end
                            +case when CZ_Form.zamok = 'True' then 'да' else '' end) as c2,
                            (case when Ambul_Form1.zamok is null then '' else 'да' end
                            +case when Stac_Form1.zamok is null then '' else 'да' end
                            +case when DnSt_Form1.zamok is null then '' else 'да' end
                            +case when Disp_Form1.zamok is null then '' else 'да' end
                            +case when ProfP_Form1.zamok is null then '' else 'да' end
                            +case when CZ_Form1.zamok is null then '' else 'да' end) as c3, 
                            (case when Ambul_Form1.zamok= 'True' then 'да' else '' end
                            +case when Stac_Form1.zamok= 'True' then 'да' else '' end 
                            +case when DnSt_Form1.zamok= 'True' then 'да' else '' end  
                            +case when Disp_Form1.zamok= 'True' then 'да' else '' end  
                            +case when ProfP_Form1.zamok= 'True' then 'да' else '' end
                            +case when CZ_Form1.zamok = 'True' then 'да' else '' end) as c4,
                            case when Skor_Form.zamok is null then '' else 'да' end as c5,
                            case when Skor_Form.zamok = 'True' then 'да' else '' end as c6,
                            case when ViplatiStimH_Form.zamok is null then '' else 'да' end as c7,
                            case when ViplatiStimH_Form.zamok = 'True' then 'да' else '' end as c8

                        from PodVidPomIng 
                        left join 
                        Ambul_Form on PodVidPomIng.ID=Ambul_Form.PodVidPomIng and 
                        Ambul_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Ambul_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Ambul_Form.VidPom=1 and Ambul_Form.smo='ТФ ОМС Курганской области'
                        left join 
                        Stac_Form on PodVidPomIng.ID=Stac_Form.PodVidPomIng and 
                        Stac_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Stac_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Stac_Form.VidPom=1 and Stac_Form.smo='ТФ ОМС Курганской области'
                        left join 
                        DnSt_Form on PodVidPomIng.ID=DnSt_Form.PodVidPomIng and 
                        DnSt_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "DnSt_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        DnSt_Form.VidPom=1 and DnSt_Form.smo='ТФ ОМС Курганской области'
                        left join 
                        Disp_Form on PodVidPomIng.ID=Disp_Form.PodVidPomIng and 
                        Disp_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Disp_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Disp_Form.VidPom=1 and Disp_Form.smo='ТФ ОМС Курганской области'
                        left join 
                        ProfP_Form on PodVidPomIng.ID=ProfP_Form.PodVidPomIng and 
                        ProfP_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "ProfP_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        ProfP_Form.VidPom=1 and ProfP_Form.smo='ТФ ОМС Курганской области'
                        left join 
                        CZ_Form on PodVidPomIng.ID=CZ_Form.PodVidPomIng and 
                        CZ_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "CZ_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        CZ_Form.VidPom=1 and CZ_Form.smo='ТФ ОМС Курганской области'

                        left join 
                        Ambul_Form as Ambul_Form1 on PodVidPomIng.ID=Ambul_Form1.PodVidPomIng and 
                        Ambul_Form1.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Ambul_Form1.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Ambul_Form1.VidPom=2 and Ambul_Form1.smo='ТФ ОМС Курганской области'
                        left join 
                        Stac_Form as Stac_Form1 on PodVidPomIng.ID=Stac_Form1.PodVidPomIng and 
                        Stac_Form1.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Stac_Form1.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Stac_Form1.VidPom=2 and Stac_Form1.smo='ТФ ОМС Курганской области'
                        left join 
                        DnSt_Form as DnSt_Form1 on PodVidPomIng.ID=DnSt_Form1.PodVidPomIng and 
                        DnSt_Form1.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "DnSt_Form1.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        DnSt_Form1.VidPom=2 and DnSt_Form1.smo='ТФ ОМС Курганской области'
                        left join 
                        Disp_Form as Disp_Form1 on PodVidPomIng.ID=Disp_Form1.PodVidPomIng and 
                        Disp_Form1.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Disp_Form1.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Disp_Form1.VidPom=2 and Disp_Form1.smo='ТФ ОМС Курганской области'
                        left join 
                        ProfP_Form as ProfP_Form1 on PodVidPomIng.ID=ProfP_Form1.PodVidPomIng and 
                        ProfP_Form1.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "ProfP_Form1.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        ProfP_Form1.VidPom=2 and ProfP_Form1.smo='ТФ ОМС Курганской области'
                        left join 
                        CZ_Form as CZ_Form1 on PodVidPomIng.ID=CZ_Form1.PodVidPomIng and 
                        CZ_Form1.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "CZ_Form1.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        CZ_Form1.VidPom=2 and CZ_Form1.smo='ТФ ОМС Курганской области'

                        left join 
                        Skor_Form on PodVidPomIng.ID=Skor_Form.PodVidPomIng and 
                        Skor_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "Skor_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        Skor_Form.VidPom=3 and Skor_Form.smo='ТФ ОМС Курганской области'
                        left join 
                        ViplatiStimH_Form on PodVidPomIng.ID=ViplatiStimH_Form.PodVidPom and 
                        ViplatiStimH_Form.godV=" + Convert.ToInt32(comboBox5.Text) + " and " + "ViplatiStimH_Form.dataV=" + (comboBox3.SelectedIndex + 1) + @" and 
                        ViplatiStimH_Form.VidPom=4 and ViplatiStimH_Form.smo='ТФ ОМС Курганской области'";

                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand myCommand = new SqlCommand(sql, myConnection);

                myCommand.Parameters.AddWithValue("@p1", this.comboBox2.SelectedIndex + 1);
                myCommand.Parameters.AddWithValue("@p2", this.comboBox1.Text);

                da.SelectCommand = myCommand;

                DataSet ds = new DataSet();
                // The first result table is bound, and its columns reach the grid through the
                // DataPropertyName values set in Graf39.
                da.Fill(ds);
                dataGridView39.DataSource = ds.Tables[0];
                myConnection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



    }
}
