/*
 * Fills two Excel report templates from SQL Server for one smo value, a caller-supplied SQL
 * condition and a month range taken from the form's year text boxes and month combo boxes. Excel5
 * and Excel6 each open their .xls template from the executable's folder. For each of five pos
 * ranges they run per-pos grouped sums and write them into consecutive rows beginning at a fixed
 * row for that range, plus single values into a fixed row. One SqlConnection per call is opened
 * and closed once per range, and Excel is left visible and unsaved for the user. Exceptions raised
 * inside the try are shown in a message box and the Excel instance is passed to CloseHidden.
 */
#pragma warning disable 1591

using System;

namespace FinMon {
    /// <summary>
    /// Fin3
    /// </summary>
    public partial class Fin3 : global::System.Windows.Forms.Form
    {

        /// <summary>
        /// Builds the first report: ten grouped queries fill columns 9 to 21 of the first sheet for
        /// each pos range, and five scalar queries fill row 12 of columns 9, 11, 12, 15 and 19.
        /// </summary>
        private void Excel5(string smo, string VidPom)
        {
            // Starts as null so that the catch block can pass it to CloseHidden even when creating
            // the Excel instance fails.
            Microsoft.Office.Interop.Excel.Application ExcelApp = null;
            Microsoft.Office.Interop.Excel._Workbook ExcelWorkBook;
            Microsoft.Office.Interop.Excel._Worksheet ExcelWorkSheet;
            // The connection string is assembled from the static Form2.Server, Form1.login and
            // Form1.password values with a five-second connect timeout; it is built before the
            // try, so an exception here reaches the caller rather than the message box.
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            try
            {
                ExcelApp = new Microsoft.Office.Interop.Excel.Application();
                // The template must sit beside the executable; every optional Open argument is
                // passed as Type.Missing, so Excel's defaults apply.
                ExcelWorkBook = ExcelApp.Workbooks.Open(System.Windows.Forms.Application.StartupPath + @"\Выгрузка_МТР_ОТилиДТ.xls", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                string s1 = "";
                // Start rows of the five blocks, paired by index with the pos ranges below; when
                // every pos is returned the row equals pos + 13, e.g. pos 0 to 23 land in rows 13
                // to 36 and pos 25 lands in row 38.
                int[] startCalCell = { 13, 38, 51, 65, 71 };
                // Each pass handles one pos range and reruns every query with that range appended;
                // pos 24, 37, 51 and 57 are never selected, which leaves rows 37, 50, 64 and 70
                // untouched.
                for (int i = 0; i <= 4; i++)
                {
                    // s1 has no leading space but follows a closing parenthesis, so it still forms
                    // valid SQL.
                    if (i == 0) s1 = "and (pos>=0 and pos<=23)";
                    if (i == 1) s1 = "and (pos>=25 and pos<=36)";
                    if (i == 2) s1 = "and (pos>=38 and pos<=50)";
                    if (i == 3) s1 = "and (pos>=52 and pos<=56)";
                    if (i == 4) s1 = "and (pos>=58 and pos<=62)";
                    // The period filter folds year and month into one index, year*12 + month, so a
                    // range can cross a year boundary; a year of 7 with month index 2 gives 7*12 +
                    // 2 + 1 = 87. Convert.ToInt32 throws on non-numeric text, which lands in the
                    // catch. VidPom is inserted as raw SQL inside parentheses. The CASE adds only
                    // positive values, so Ambul values 5, -2 and NULL sum to 5.
                    string selectCommandText00 = @"select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)
                              FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and ("+ VidPom+") and (PodVidPomIng=1)"+s1+@"
                              group by pos
                              order by pos";
                    // Has no pos filter and no aggregate, so every pass writes the same value;
                    // ExecuteScalar keeps only the first column of the first row.
                    string selectCommandText01 = @"select NData
                              FROM Ambul_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=1)";
                    // Selects two sums, but only the second column (index 1, the Stac sum) is
                    // read; the VisTehnPom sum is written by the next query.
                    string selectCommandText20 = @"select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)
                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=2)" + s1 + @"
                              group by pos
                              order by pos";
                    // Same filters as the query above, returning only the VisTehnPom sum so it can
                    // go into column 11.
                    string selectCommandText21 = @"select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)
                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=2)" + s1 + @"
                              group by pos
                              order by pos";
                    // Reads NDataVkP rather than NData, still limited to the first row by
                    // ExecuteScalar.
                    string selectCommandText22 = @"select NDataVkP
                              FROM Stac_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=2)";
                    string selectCommandText30 = @"select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)
                              FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=3)" + s1 + @"
                              group by pos
                              order by pos";
                    string selectCommandText31 = @"select NData
                              FROM DnSt_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=3)";
                    // The three Disp queries differ only in PodVidPomIng 4, 5 and 6 and feed
                    // columns 15, 16 and 17 respectively.
                    string selectCommandText40 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=4)" + s1 + @"
                              group by pos
                              order by pos";
                    string selectCommandText41 = @"select NData
                              FROM Disp_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=4)";
                    string selectCommandText42 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=5)" + s1 + @"
                              group by pos
                              order by pos";
                    string selectCommandText50 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=6)" + s1 + @"
                              group by pos
                              order by pos";
                    // The two Profp queries differ only in PodVidPomIng 8 and 9 and feed columns
                    // 19 and 20.
                    string selectCommandText60 = @"select pos,sum(case when (Profp>0)then (Profp) else 0 end)
                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=8)" + s1 + @"
                              group by pos
                              order by pos";
                    string selectCommandText61 = @"select NData
                              FROM Profp_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=8)";
                    string selectCommandText62 = @"select pos,sum(case when (Profp>0)then (Profp) else 0 end)
                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=9)" + s1 + @"
                              group by pos
                              order by pos";
                    string selectCommandText70 = @"select pos,sum(case when (CZ>0)then (CZ) else 0 end)
                              FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=11)" + s1 + @"
                              group by pos
                              order by pos";
                    // Sheets and Cells are 1-based in Excel interop, so this is the first sheet;
                    // the header cells are rewritten on every pass with the same values.
                    ExcelWorkSheet = ExcelWorkBook.Sheets[1];
                    ExcelWorkSheet.Cells[3, 1] = smo;
                    // The title uses only the start month's name and start year; the end of the
                    // range does not appear.
                    ExcelWorkSheet.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                    // The connection is closed at the end of each pass, so reopening here is
                    // required; Open on an already open connection throws.
                    cnn.Open();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand00 = new System.Data.SqlClient.SqlCommand(selectCommandText00, cnn);
                    // A null smo is sent as an empty string, so the query matches rows whose smo
                    // is empty rather than failing on a null parameter.
                    cmdSelectCommand00.Parameters.AddWithValue("@smo", smo ?? "");
                    System.Data.SqlClient.SqlDataReader dr00 = cmdSelectCommand00.ExecuteReader();
                    // Rows are filled in result order, not by pos value: if one pos in the range
                    // returns no row, every later value moves up one row.
                    int sc00 = startCalCell[i];
                    int gf00 = 9;
                    while (dr00.Read())
                    {
                        // dr00[1] is the summed column; index 0 is pos, used only for ordering.
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    // The reader must be closed before the next command runs on the same
                    // connection, since one connection allows only one open reader by default.
                    dr00.Close();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand01 = new System.Data.SqlClient.SqlCommand(selectCommandText01, cnn);
                    cmdSelectCommand01.Parameters.AddWithValue("@smo", smo ?? "");
                    // Row 12, one row above the first block, holds the scalar values; sc00++ after
                    // the write has no later use.
                    sc00 = 12;
                    gf00 = 9;
                    object val00 = cmdSelectCommand01.ExecuteScalar();
                    // Convert.ToString turns a missing row (null) or DBNull into an empty string,
                    // so the cell is cleared rather than an exception being thrown.
                    ExcelWorkSheet.Cells[sc00++, gf00] = Convert.ToString(val00);
                    System.Data.SqlClient.SqlCommand cmdSelectCommand20 = new System.Data.SqlClient.SqlCommand(selectCommandText20, cnn);
                    cmdSelectCommand20.Parameters.AddWithValue("@smo", smo ?? "");
                    // The same reader variable is reused for each query, which is why each read
                    // loop ends with Close before the next ExecuteReader.
                    dr00 = cmdSelectCommand20.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 10;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand21 = new System.Data.SqlClient.SqlCommand(selectCommandText21, cnn);
                    cmdSelectCommand21.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand21.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 11;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand22 = new System.Data.SqlClient.SqlCommand(selectCommandText22, cnn);
                    cmdSelectCommand22.Parameters.AddWithValue("@smo", smo ?? "");
                    sc00 = 12;
                    gf00 = 11;
                    // The NDataVkP value goes to row 12 of column 11, above the VisTehnPom sums.
                    val00 = cmdSelectCommand22.ExecuteScalar();
                    ExcelWorkSheet.Cells[sc00++, gf00] = Convert.ToString(val00);
                    System.Data.SqlClient.SqlCommand cmdSelectCommand30 = new System.Data.SqlClient.SqlCommand(selectCommandText30, cnn);
                    cmdSelectCommand30.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand30.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 12;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand31 = new System.Data.SqlClient.SqlCommand(selectCommandText31, cnn);
                    cmdSelectCommand31.Parameters.AddWithValue("@smo", smo ?? "");
                    sc00 = 12;
                    gf00 = 12;
                    val00 = cmdSelectCommand31.ExecuteScalar();
                    ExcelWorkSheet.Cells[sc00++, gf00] = Convert.ToString(val00);
                    // Columns 13, 14 and 18 are never written by this method, so whatever the
                    // template holds there is kept.
                    System.Data.SqlClient.SqlCommand cmdSelectCommand40 = new System.Data.SqlClient.SqlCommand(selectCommandText40, cnn);
                    cmdSelectCommand40.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand40.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 15;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand41 = new System.Data.SqlClient.SqlCommand(selectCommandText41, cnn);
                    cmdSelectCommand41.Parameters.AddWithValue("@smo", smo ?? "");
                    sc00 = 12;
                    gf00 = 15;
                    val00 = cmdSelectCommand41.ExecuteScalar();
                    ExcelWorkSheet.Cells[sc00++, gf00] = Convert.ToString(val00);
                    // No scalar query accompanies this column or the following Disp and CZ
                    // columns, so row 12 of columns 16, 17, 20 and 21 keeps the template's
                    // content.
                    System.Data.SqlClient.SqlCommand cmdSelectCommand42 = new System.Data.SqlClient.SqlCommand(selectCommandText42, cnn);
                    cmdSelectCommand42.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand42.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 16;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();

                    System.Data.SqlClient.SqlCommand cmdSelectCommand50 = new System.Data.SqlClient.SqlCommand(selectCommandText50, cnn);
                    cmdSelectCommand50.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand50.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 17;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();

                    System.Data.SqlClient.SqlCommand cmdSelectCommand60 = new System.Data.SqlClient.SqlCommand(selectCommandText60, cnn);
                    cmdSelectCommand60.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand60.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 19;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();
                    System.Data.SqlClient.SqlCommand cmdSelectCommand61 = new System.Data.SqlClient.SqlCommand(selectCommandText61, cnn);
                    cmdSelectCommand61.Parameters.AddWithValue("@smo", smo ?? "");
                    sc00 = 12;
                    gf00 = 19;
                    val00 = cmdSelectCommand61.ExecuteScalar();
                    ExcelWorkSheet.Cells[sc00++, gf00] = Convert.ToString(val00);
                    System.Data.SqlClient.SqlCommand cmdSelectCommand62 = new System.Data.SqlClient.SqlCommand(selectCommandText62, cnn);
                    cmdSelectCommand62.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand62.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 20;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();

                    // The CZ query uses PodVidPomIng 11 and is the last of the pass, filling
                    // column 21.
                    System.Data.SqlClient.SqlCommand cmdSelectCommand70 = new System.Data.SqlClient.SqlCommand(selectCommandText70, cnn);
                    cmdSelectCommand70.Parameters.AddWithValue("@smo", smo ?? "");
                    dr00 = cmdSelectCommand70.ExecuteReader();
                    sc00 = startCalCell[i];
                    gf00 = 21;
                    while (dr00.Read())
                    {
                        ExcelWorkSheet.Cells[sc00++, gf00] = dr00[1];
                    }
                    dr00.Close();
                    // Closing here lets the next pass open the connection again; if a query
                    // throws, the jump to the catch skips this close.
                    cnn.Close();
                    // Set on every pass, so Excel is shown once the first block is written;
                    // UserControl keeps the instance open after the program's references are gone,
                    // and the workbook is not saved.
                    ExcelApp.Visible = true; ExcelApp.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                // Convert, SQL and Excel failures all end here; the first failure stops the
                // remaining passes, and blocks already written stay on the sheet.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Ошибка");
                // ExcelApp may still be null when the Excel instance could not be created.
                CloseHidden(ExcelApp);
            }
        }

        /// <summary>
        /// Builds the second report from a different template with a single grouped query written
        /// to column 8 and a single scalar written to row 11 of that column, using the same five
        /// pos ranges and period filter as Excel5.
        /// </summary>
        private void Excel6(string smo, string VidPom)
        {
            Microsoft.Office.Interop.Excel.Application ExcelApp = null;
            Microsoft.Office.Interop.Excel._Workbook ExcelWorkBook;
            Microsoft.Office.Interop.Excel._Worksheet ExcelWorkSheet;
            System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            try
            {
                ExcelApp = new Microsoft.Office.Interop.Excel.Application();
                // A separate template file; its layout is shifted one row and one column relative
                // to Excel5.
                ExcelWorkBook = ExcelApp.Workbooks.Open(System.Windows.Forms.Application.StartupPath + @"\Выгрузка_МТР_Скорая.xls", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                string s1 = "";
                // One row lower than Excel5's start rows, so with every pos present the row equals
                // pos + 12, e.g. pos 58 lands in row 70.
                int[] startCalCell = { 12, 37, 50, 64, 70 };
                for (int i = 0; i <= 4; i++)
                {
                    if (i == 0) s1 = "and (pos>=0 and pos<=23)";
                    if (i == 1) s1 = "and (pos>=25 and pos<=36)";
                    if (i == 2) s1 = "and (pos>=38 and pos<=50)";
                    if (i == 3) s1 = "and (pos>=52 and pos<=56)";
                    if (i == 4) s1 = "and (pos>=58 and pos<=62)";
                    // Only Skor rows with PodVidPomIng 0 are summed, and as in Excel5 only
                    // positive Skor values count.
                    string selectCommandText00 = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=0)" + s1 + @"
                              group by pos
                              order by pos";
                    // Like Excel5's scalar queries this ignores s1, so each of the five passes
                    // writes the same cell with the same value.
                    string selectCommandText01 = @"select NData
                            FROM Skor_Form
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + @" and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPomIng=0)";

                    ExcelWorkSheet = ExcelWorkBook.Sheets[1];
                    ExcelWorkSheet.Cells[3, 1] = smo;
                    ExcelWorkSheet.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                    cnn.Open();
                    // The connection must be open and no other reader active when this reader
                    // starts, which the open at the top of the pass and the close at its end
                    // guarantee.
                    System.Data.SqlClient.SqlCommand cmdSQL30 = new System.Data.SqlClient.SqlCommand(selectCommandText00, cnn);
                    cmdSQL30.Parameters.AddWithValue("@smo", smo ?? "");
                    System.Data.SqlClient.SqlDataReader dr30 = cmdSQL30.ExecuteReader();
                    int sc30 = startCalCell[i];
                    int gf30 = 8;
                    while (dr30.Read())
                    {
                        ExcelWorkSheet.Cells[sc30++, gf30] = dr30[1];
                    }
                    dr30.Close();
                    System.Data.SqlClient.SqlCommand cmdSQL31 = new System.Data.SqlClient.SqlCommand(selectCommandText01, cnn);
                    cmdSQL31.Parameters.AddWithValue("@smo", smo ?? "");
                    // Row 11 sits directly above the first block, which starts at row 12.
                    sc30 = 11;
                    gf30 = 8;
                    object val30 = cmdSQL31.ExecuteScalar();
                    ExcelWorkSheet.Cells[sc30++, gf30] = Convert.ToString(val30);
                    // Required before the next pass because that pass calls Open again.
                    cnn.Close();
                    ExcelApp.Visible = true; ExcelApp.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                // Handled as in Excel5: the message is shown, the remaining passes are skipped and
                // the Excel instance is handed to CloseHidden.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Ошибка");
                CloseHidden(ExcelApp);
            }
        }
    }
}

#pragma warning restore 1591
