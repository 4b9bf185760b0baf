/*
 * Fills Excel report templates with sums read from SQL Server. Each method starts its own Excel
 * instance and opens an .xls template from the application folder. It builds a month-range filter
 * from the form's year text boxes and month combo boxes, then runs grouped queries for five blocks
 * of pos values. Each block's sums go into fixed columns, starting at a fixed row for that block.
 * Every block opens and closes the one SqlConnection and reads its queries in turn, and any
 * exception is shown in a message box and the Excel instance is passed to CloseHidden.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        /// <summary>
        /// Writes three sums per pos for the smo passed in: Uchast, FelFAP and FelSkor, counting
        /// only positive values, into columns 9 to 11. It also writes three per-form values into
        /// row 10.
        /// </summary>
        void Excel11(string smo, string VidPom)
        {
            string sql1, sql2, pos = "";
            // First sheet row for each of the five pos blocks. When no pos value is missing, pos p
            // lands on row p+11: pos 0 goes to row 11, 25 to 36 and 58 to 69. Rows 35, 48, 62 and
            // 68 line up with the pos values 24, 37, 51 and 57 that no block selects.
            int[] position = new int[] { 11, 36, 49, 63, 69 };
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkBook;
            Excel.Worksheet Sheets = null;

            // Server and credentials come from static members of Form2 and Form1, with a 5-second
            // connect timeout. This one connection is reused by every block.
            SqlConnection sc = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            try
            {
                // Excel is started inside the try so a failure to start is reported. In that case
                // xlApp is still null when the catch runs.
                xlApp = new Excel.Application();

                // The fifteen Type.Missing arguments fill the optional COM parameters of
                // Workbooks.Open so Excel's defaults apply. If the template is not found, control
                // jumps to the catch.
                xlWorkBook = xlApp.Workbooks.Open(Application.StartupPath + @"\Выгрузка_ВСХ.xls",
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing);

                // One pass per pos block; k indexes both the pos range chosen below and the start
                // row in position.
                for (int k = 0; k <= 4; k++)
                {
                    if (k == 0)
                    {
                        // The fragment is appended straight after "(PodVidPom=0)", so it has to
                        // begin with "and".
                        pos = "and (pos>=0 and pos<=23)";
                    }

                    if (k == 1)
                    {
                        pos = "and (pos>=25 and pos<=36)";
                    }

                    if (k == 2)
                    {
                        pos = "and (pos>=38 and pos<=50)";
                    }

                    if (k == 3)
                    {
                        pos = "and (pos>=52 and pos<=56)";
                    }

                    if (k == 4)
                    {
                        pos = "and (pos>=58 and pos<=62)";
                    }

                    // Year and month are compared as one number, year*12+month, so a range can
                    // cross a year boundary. For example, start year 3 with SelectedIndex 0 gives
                    // 37, and end year 4 with SelectedIndex 1 gives 50. A combo box with no
                    // selection has SelectedIndex -1, which becomes month 0. Convert.ToInt32
                    // throws on non-numeric text, and the catch handles it. VidPom is inserted as
                    // a raw SQL condition inside parentheses.
                    sql1 = @"select pos
                            ,sum(case when (Uchast>0)then (Uchast) else 0 end)
                            ,sum(case when (FelFAP>0)then (FelFAP) else 0 end)
                            ,sum(case when (FelSkor>0)then (FelSkor) else 0 end)
                            FROM ViplatiStimH_Form join ViplatiStimH_FinD on ViplatiStimH_FinD.FormID=ViplatiStimH_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPom=0)" + pos +
                              @"
                              group by pos
                              order by pos";

                    // This query does not use pos or k, so every pass returns the same rows and
                    // rewrites the same cells.
                    sql2 = @"select NDataUch, NDataFf, NDataFs 
                            FROM ViplatiStimH_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPom=0)";


                    // Row 1 column 1 shows the start month text, the start year and a fixed
                    // suffix; the end of the range is not written to the sheet.
                    Sheets = (Excel.Worksheet)xlWorkBook.Sheets[1];
                    Sheets.Cells[3, 1] = smo;
                    Sheets.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                    // Opening at the start of each block and closing at its end is needed because
                    // Open throws on a SqlConnection that is already open.
                    sc.Open();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand command = new SqlCommand(sql1, sc);
                    // smo is bound as the @smo parameter that both query texts use. Each
                    // SqlCommand needs its own parameter.
                    command.Parameters.AddWithValue("@smo", smo);
                    SqlDataReader read = command.ExecuteReader();

                    // Rows advance by one per returned group, in pos order, and are not addressed
                    // by the pos value. A pos with no data therefore shifts the later sums of the
                    // block up by one row.
                    int i = position[k], j = 9;//позиция ячеек
                    while (read.Read())
                    {
                        Sheets.Cells[i, j] = read[1];
                        Sheets.Cells[i, j + 1] = read[2];
                        Sheets.Cells[i, j + 2] = read[3];
                        i++;
                    }
                    // The reader has to be closed before the next command runs on the same
                    // connection. Without MARS, which this connection string does not enable, a
                    // connection allows only one open reader.
                    read.Close();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand com1 = new SqlCommand(sql2, sc);
                    com1.Parameters.AddWithValue("@smo", smo);
                    read = com1.ExecuteReader();

                    // Every returned row is written to row 10, columns 9 to 11. When several forms
                    // match, each overwrites the previous one, so the cells keep the last row
                    // returned. The query has no ORDER BY, so which row is last is not fixed. With
                    // no rows, the template's own cells stay.
                    i = 10; j = 9;
                    while (read.Read())
                    {
                        Sheets.Cells[i, j] = read[0];
                        Sheets.Cells[i, j + 1] = read[1];
                        Sheets.Cells[i, j + 2] = read[2];
                    }
                    read.Close();

                    sc.Close();

                    // Setting this inside the loop shows the workbook after the first block while
                    // later blocks are still being filled. UserControl true leaves Excel open for
                    // the user; this code never saves the workbook.
                    xlApp.Visible = true;
                    xlApp.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                // Covers every step in the try, including bad year text, a failed template open
                // and SQL errors.
                MessageBox.Show(ex.Message, "Ошибка");
                // xlApp is null here if the Excel instance could not be created.
                CloseHidden(xlApp);
            }
        }

        /// <summary>
        /// Ignores the smo argument and runs two passes, one for each of two fixed smo names. Per
        /// pos it writes the OkonchRasch and Avans sums into columns chosen by the pass, and the
        /// Skor sums into column 11.
        /// </summary>
        void Excel12(string smo, string VidPom)
        {
            string sql1, sql2, sql3, pos = "";
            // Start rows follow pos+17 when no pos is missing: pos 0 goes to row 17, 25 to 42, 38
            // to 55, 52 to 69 and 58 to 75.
            int[] position = new int[] { 17, 42, 55, 69, 75 };
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkBook;
            Excel.Worksheet Sheets = null;

            SqlConnection sc = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            try
            {
                xlApp = new Excel.Application();

                xlWorkBook = xlApp.Workbooks.Open(Application.StartupPath + @"\Выгрузка_АиРиИ_С.xls",
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing);
                // j picks the smo name and shifts the target columns by j. The name is placed as a
                // quoted literal in the SQL text, not bound as a parameter.
                for (int j = 0; j <= 1; j++)
                {
                    if (j == 0) smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
                    else smo = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
                    for (int k = 0; k <= 4; k++)
                    {
                        if (k == 0) pos = "and (pos>=0 and pos<=23)";
                        if (k == 1) pos = "and (pos>=25 and pos<=36)";
                        if (k == 2) pos = "and (pos>=38 and pos<=50)";
                        if (k == 3) pos = "and (pos>=52 and pos<=56)";
                        if (k == 4) pos = "and (pos>=58 and pos<=62)";
                        // OkonchRasch adds only positive values, while sql2 below sums Avans as
                        // stored, negative values included.
                        sql1 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo='" + smo + @"') and (" + VidPom + @") and (PodVidPom=0)" + pos +
                                 @"
                              group by pos
                              order by pos";

                        sql2 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo='" + smo + @"') and (" + VidPom + @") and (PodVidPom=0)" + pos +
                            @"
                              group by pos
                              order by pos";

                        // The Skor query has no smo condition and filters on PodVidPomIng, so both
                        // passes of j return the same values into the same column 11.
                        sql3 = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (" + VidPom + @") and (PodVidPomIng=0)" + pos +
                            @"
                              group by pos
                              order by pos";

                        Sheets = (Excel.Worksheet)xlWorkBook.Sheets[1];
                        // The second pass writes over this cell, so A3 ends with the second name.
                        Sheets.Cells[3, 1] = smo;
                        Sheets.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                        sc.Open();

                        /////ОСНОВНАЯ ЧАСТЬ//////
                        SqlCommand command = new SqlCommand(sql1, sc);
                        SqlDataReader read = command.ExecuteReader();

                        int i = position[k];
                        // Column 13 for the first name and 14 for the second.
                        int j1 = j + 13;

                        while (read.Read())
                        {
                            Sheets.Cells[i++, j1] = read[1];
                        }
                        read.Close();

                        /////ОСНОВНАЯ ЧАСТЬ//////
                        SqlCommand com1 = new SqlCommand(sql2, sc);
                        read = com1.ExecuteReader();

                        i = position[k];
                        // Column 16 for the first name and 17 for the second.
                        j1 = j + 16;

                        while (read.Read())
                        {
                            Sheets.Cells[i++, j1] = read[1];
                        }
                        read.Close();

                        /////ОСНОВНАЯ ЧАСТЬ//////
                        SqlCommand com3 = new SqlCommand(sql3, sc);
                        read = com3.ExecuteReader();

                        i = position[k];
                        j1 = 11;

                        while (read.Read())
                        {
                            Sheets.Cells[i++, j1] = read[1];
                        }
                        read.Close();

                        sc.Close();
                    }
                    // Excel becomes visible after all five blocks for the first name; the second
                    // pass keeps filling the visible workbook.
                    xlApp.Visible = true;
                    xlApp.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка");
                CloseHidden(xlApp);
            }
        }

        /// <summary>
        /// Sums both fixed smo names together in one pass: OkonchRasch into column 11, Avans into
        /// 12 and Skor into 10, starting at the same rows as Excel12.
        /// </summary>
        void Excel13(string smo, string VidPom)
        {
            string sql1, sql2, sql3, pos = "";
            int[] position = new int[] { 17, 42, 55, 69, 75 };
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkBook;
            Excel.Worksheet Sheets = null;

            SqlConnection sc = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            try
            {
                xlApp = new Excel.Application();

                xlWorkBook = xlApp.Workbooks.Open(Application.StartupPath + @"\Выгрузка_СМОиИ_С.xls",
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing);
                // Once placed between the quotes of "(smo='...')", this text becomes (smo='first'
                // or smo='second'). Rows for both names then fall into one group per pos. The smo
                // argument is overwritten.
                smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Меди" +
                    "цина\"";
                for (int k = 0; k <= 4; k++)
                {
                    if (k == 0) pos = "and (pos>=0 and pos<=23)";
                    if (k == 1) pos = "and (pos>=25 and pos<=36)";
                    if (k == 2) pos = "and (pos>=38 and pos<=50)";
                    if (k == 3) pos = "and (pos>=52 and pos<=56)";
                    if (k == 4) pos = "and (pos>=58 and pos<=62)";
                    sql1 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo='" + smo + @"') and (" + VidPom + @") and (PodVidPom=0)" + pos +
                                 @"
                              group by pos
                              order by pos";

                    sql2 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo='" + smo + @"') and (" + VidPom + @") and (PodVidPom=0)" + pos +
                            @"
                              group by pos
                              order by pos";

                    sql3 = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (" + VidPom + @") and (PodVidPomIng=0)" + pos +
                            @"
                              group by pos
                              order by pos";

                    Sheets = (Excel.Worksheet)xlWorkBook.Sheets[1];
                    // A3 receives this combined text exactly as built above.
                    Sheets.Cells[3, 1] = smo;
                    Sheets.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                    sc.Open();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand command = new SqlCommand(sql1, sc);
                    SqlDataReader read = command.ExecuteReader();

                    // Same row logic as the other methods: one row per returned pos group,
                    // starting at position[k].
                    int i = position[k];
                    int j = 11;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand com1 = new SqlCommand(sql2, sc);
                    read = com1.ExecuteReader();

                    i = position[k];
                    j = 12;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand com2 = new SqlCommand(sql3, sc);
                    read = com2.ExecuteReader();

                    i = position[k];
                    j = 10;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    // The connection is closed here so the next block's Open succeeds.
                    sc.Close();

                    xlApp.Visible = true;
                    xlApp.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка");
                CloseHidden(xlApp);
            }
        }

        /// <summary>
        /// Works like Excel13 with a fourth query added. Per pos, OkonchRasch goes to column 12,
        /// Avans to 13, Skor to 10, and FelSkor from the ViplatiStimH tables to 11.
        /// </summary>
        void Excel14(string smo, string VidPom)
        {
            string sql1, sql2, sql3, sql4, pos = "";
            int[] position = new int[] { 17, 42, 55, 69, 75 };
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkBook;
            Excel.Worksheet Sheets = null;

            SqlConnection sc = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");

            try
            {
                xlApp = new Excel.Application();

                xlWorkBook = xlApp.Workbooks.Open(Application.StartupPath + @"\Выгрузка_СМОиИиВ_С.xls",
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing);

                // Builds the same two-name OR condition as in Excel13 once it sits between the
                // quotes of the smo filter.
                smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Меди" +
                    "цина\"";

                for (int k = 0; k <= 4; k++)
                {
                    if (k == 0) pos = "and (pos>=0 and pos<=23)";
                    if (k == 1) pos = "and (pos>=25 and pos<=36)";
                    if (k == 2) pos = "and (pos>=38 and pos<=50)";
                    if (k == 3) pos = "and (pos>=52 and pos<=56)";
                    if (k == 4) pos = "and (pos>=58 and pos<=62)";
                    sql1 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo='" + smo + @"') and (" + VidPom + @") and (PodVidPom=0)" + pos +
                                 @"
                              group by pos
                              order by pos";

                    sql2 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (smo='" + smo + @"') and (" + VidPom + @") and (PodVidPom=0)" + pos +
                            @"
                              group by pos
                              order by pos";

                    // Skor filters on PodVidPomIng and has no smo condition, so it covers every
                    // smo.
                    sql3 = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (" + VidPom + @") and (PodVidPomIng=0)" + pos +
                            @"
                              group by pos
                              order by pos";

                    // FelSkor adds only positive values. It has no smo condition, filters on
                    // PodVidPom=0, and is limited by the same month range and pos block.
                    sql4 = @"select pos,sum(case when (FelSkor>0)then (FelSkor) else 0 end)
                            FROM ViplatiStimH_Form join ViplatiStimH_FinD on ViplatiStimH_FinD.FormID=ViplatiStimH_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and  (" + VidPom + @") and (PodVidPom=0)" + pos +
                                   @"
                              group by pos
                              order by pos";

                    Sheets = (Excel.Worksheet)xlWorkBook.Sheets[1];
                    Sheets.Cells[3, 1] = smo;
                    Sheets.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                    sc.Open();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand command = new SqlCommand(sql1, sc);
                    SqlDataReader read = command.ExecuteReader();

                    // Four readers run one after another on the one connection, each closed before
                    // the next command executes.
                    int i = position[k];
                    int j = 12;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand com1 = new SqlCommand(sql2, sc);
                    read = com1.ExecuteReader();

                    i = position[k];
                    j = 13;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand com2 = new SqlCommand(sql3, sc);
                    read = com2.ExecuteReader();

                    i = position[k];
                    j = 10;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    /////ОСНОВНАЯ ЧАСТЬ//////
                    SqlCommand com = new SqlCommand(sql4, sc);
                    read = com.ExecuteReader();

                    // Column 11 sits between the Skor column 10 and the OkonchRasch column 12.
                    i = position[k];
                    j = 11;

                    while (read.Read())
                    {
                        Sheets.Cells[i++, j] = read[1];
                    }
                    read.Close();

                    sc.Close();

                    // Shown after the first block; the remaining blocks fill while the user can
                    // already see the sheet.
                    xlApp.Visible = true;
                    xlApp.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка");
                // Reached for any failure in the loop; xlApp is null if Excel was never created.
                CloseHidden(xlApp);
            }
        }
    }
}
