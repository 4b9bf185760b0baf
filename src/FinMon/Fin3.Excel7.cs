using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using ExcelApp = Microsoft.Office.Interop.Excel;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        private void Excel7(string smo, string VidPom)
        {
            // Credentials come from static fields on Form1 and the server part from Form2.Server.
            // The catalog is fixed, and Connect Timeout=5 makes Open give up after five seconds.
            SqlConnection myConnection = new SqlConnection(Form2.Server + @";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            //Книга. 
            ExcelApp.Application ArApp = null;
            ExcelApp._Workbook ArWb;
            ExcelApp._Worksheet ArWs;
            try
            {
                // Starts a separate Excel process through COM; it stays hidden until Visible is
                // set at the end of a pass.
                ArApp = new ExcelApp.Application();
                // Opens the template workbook from the application's startup folder. Type.Missing
                // fills every optional argument of Workbooks.Open, so Excel defaults apply. A
                // missing file throws here and is reported by the catch block.
                ArWb = ArApp.Workbooks.Open(Application.StartupPath + "\\Выгрузка_МТР_ОТиДТиС.xls", Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                //Table 1
                string pos = "";
                // First worksheet row for each pos window. If every pos in a window returns a row,
                // window 0 (pos 0–23, 24 values) fills rows 12–35, window 1 (25–36) fills rows
                // 37–48, window 2 (38–50) fills rows 50–62, window 3 (52–56) fills rows 64–68 and
                // window 4 (58–62) fills rows 70–74.
                int[] HhRow = { 12, 37, 50, 64, 70 };
                // Five passes, one per pos window. The queries compare godV*12+dataV with a month
                // count: the year typed in textBox1 or textBox2 times 12, plus the combo box index
                // + 1. For example, year 10 with the third month selected (index 2) gives 10*12+3
                // = 123, and both bounds are inclusive. Non-numeric year text makes
                // Convert.ToInt32 throw, which lands in the catch block.
                for (int i = 0; i <= 4; i++)
                {
                    // Each fragment begins with "and" because it is appended directly after the
                    // PodVidPomIng condition in every query. Pos values 24, 37, 51 and 57 fall
                    // outside all five windows and are never queried.
                    if (i == 0) pos = "and (pos>=0 and pos<=23)";
                    if (i == 1) pos = "and (pos>=25 and pos<=36)";
                    if (i == 2) pos = "and (pos>=38 and pos<=50)";
                    if (i == 3) pos = "and (pos>=52 and pos<=56)";
                    if (i == 4) pos = "and (pos>=58 and pos<=62)";

                    //колонка 1
                    string s = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                    + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                    + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=0)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 2
                    string s1 = @"select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)
                              FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=1)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 3, 4
                    string s3 = @"select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)
                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=2)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 5
                    string s5 = @"select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)
                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=2)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 6
                    string s6 = @"select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)
                              FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=3)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 7
                    string s7 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=4)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 8
                    string s8 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=5)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 9
                    string s9 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=6)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 10
                    string s10 = @"select pos,sum(case when (Profp>0)then (Profp) else 0 end)
                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=8)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 11
                    string s11 = @"select pos,sum(case when (Profp>0)then (Profp) else 0 end)
                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=9)" + pos +
                              @"
                              group by pos
                              order by pos";
                    //колонка 13
                    string s13 = @"select pos,sum(case when (CZ>0)then (CZ) else 0 end)
                              FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                                                     + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                                                     + @" and (smo=@smo) and (" + VidPom + @") and (PodVidPomIng=11)" + pos +
                              @"
                              group by pos
                              order by pos";

                    //Таблица
                    ArWs = (ExcelApp._Worksheet)ArWb.Sheets[1];
                    //Колонка 1 общее
                    ArWs.Cells[3, 1] = smo; //smo
                    // A1 gets the start month's combo text, the start year and the word года; the
                    // end of the range is not shown. Both this cell and the smo cell are rewritten
                    // with the same values on every pass.
                    ArWs.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";//отчетный период

                    // The connection is opened per window and closed at the end of the same pass.
                    // Opening an already open SqlConnection throws, so the Close below must run
                    // before the next pass.
                    myConnection.Open();
                    //Колонка 1 расчет
                    SqlCommand cmd2 = new SqlCommand(s, myConnection);
                    // A null smo is sent as an empty string, so @smo always carries a value and
                    // matches only rows whose smo is empty.
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    // Every query returns pos plus a sum that adds only positive values of its
                    // measure, so negative or zero entries count as 0. Groups come back ordered by
                    // pos.
                    SqlDataReader reader22 = cmd2.ExecuteReader();
                    var requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    // Each column restarts at the window's first row. Values go one per returned
                    // group, so a pos with no matching rows leaves no gap: later values move up
                    // one row and the window's last rows stay unwritten.
                    int row = HhRow[i];
                    // The Skor query (PodVidPomIng 0) goes to column 22, to the right of all the
                    // other columns filled here.
                    int column = 22;
                    while (reader22.Read())
                    {
                        // Index 1 is the sum column. The value from the reader is assigned to the
                        // cell as is, and row++ moves to the next row after each assignment.
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    // The reader must be closed before the next ExecuteReader on the same
                    // connection, because a SqlConnection allows only one open reader unless
                    // multiple active result sets are enabled.
                    reader22.Close();
                    //Колонка 2 расчет
                    cmd2 = new SqlCommand(s1, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // The Ambul query (PodVidPomIng 1) fills column 9, the leftmost column this
                    // method writes.
                    column = 9;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 3 расчет
                    cmd2 = new SqlCommand(s3, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // s3 returns both the Stac and the VisTehnPom sums, but only index 1, the Stac
                    // sum, is written into column 10.
                    column = 10;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 4 расчет
                    cmd2 = new SqlCommand(s5, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // The VisTehnPom sum comes from the separate s5 query with the same filters as
                    // s3 and goes into column 11.
                    column = 11;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 5 расчет
                    cmd2 = new SqlCommand(s6, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // The DnSt query (PodVidPomIng 3) fills column 12. Columns 13, 14 and 18 are
                    // not written by this method, so whatever the template holds there stays.
                    column = 12;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 6 расчет
                    cmd2 = new SqlCommand(s7, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // The three Disp queries differ only in their PodVidPomIng code: 4, 5 and 6 go
                    // to columns 15, 16 and 17.
                    column = 15;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 7 расчет
                    cmd2 = new SqlCommand(s8, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    column = 16;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 8 расчет
                    cmd2 = new SqlCommand(s9, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    column = 17;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 9 расчет
                    cmd2 = new SqlCommand(s10, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // The two Profp queries use PodVidPomIng codes 8 and 9 and fill columns 19 and
                    // 20.
                    column = 19;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 10 расчет
                    cmd2 = new SqlCommand(s11, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    column = 20;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();
                    //Колонка 12 расчет
                    cmd2 = new SqlCommand(s13, myConnection);
                    cmd2.Parameters.AddWithValue("@smo", smo ?? "");
                    reader22 = cmd2.ExecuteReader();
                    requestsSumPeriodFact = reader22.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row = HhRow[i];
                    // The CZ query (PodVidPomIng 11) fills column 21, next to the Skor column 22.
                    column = 21;
                    while (reader22.Read())
                    {
                        ArWs.Cells[row++, column] = reader22[1];
                    }
                    reader22.Close();

                    // Closing here releases the connection so the Open at the start of the next
                    // pass succeeds.
                    myConnection.Close();
                    // Shows Excel and, with UserControl, hands the filled workbook to the user.
                    // The workbook is not saved by this method, so the user decides what to do
                    // with it. Both flags are set again on every pass, and Excel becomes visible
                    // after the first window is filled.
                    ArApp.Visible = true;
                    ArApp.UserControl = true;
                }
            }
            catch (System.Exception er)
            {
                // Any failure, whether the template is missing, a year field is not numeric, the
                // server cannot be reached or SQL is rejected, is reported only by its message.
                // The rest of the loop is skipped.
                MessageBox.Show(er.Message, "Ошибка");
                // ArApp is passed on as it stands, which may still be null if Excel could not be
                // started.
                CloseHidden(ArApp);
            }
        }
    }
}
