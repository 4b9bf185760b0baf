/*
 * Fills the spreadsheet template next to the executable with two per-position sums for one smo
 * over a year/month period, then hands Excel to the user. Each of five position ranges is queried
 * separately on one connection. The first query's sums go to column 9 and the second's to column
 * 10, on rows placed by rows and RangeStart. On an exception the message is shown, and CloseHidden
 * shuts Excel only if it was never made visible.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        private void Excel2(string smo, string VidPom)
        {
            Excel._Workbook wb;
            Excel._Worksheet ws;

            SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            Excel.Application xEx = null;

            try
            {
                // Открываем Excel

                xEx = new Excel.Application();


                wb = xEx.Workbooks.Open(Application.StartupPath + "\\Выгрузка_Скорая.xls");

                string a = "";
                // These are the first sheet rows of the five blocks, one per pos range in the
                // branches below.
                int[] rows = new int[5] { 11, 36, 49, 63, 69 };

                for (int num2 = 0; num2 <= 4; num2++)
                {
                    // The ranges leave out pos 24, 37, 51 and 57, so those positions are never
                    // read or written.
                    if (num2 == 0) { a = "and (pos>=0 and pos<=23)"; }
                    if (num2 == 1) { a = "and (pos>=25 and pos<=36)"; }
                    if (num2 == 2) { a = "and (pos>=38 and pos<=50)"; }
                    if (num2 == 3) { a = "and (pos>=52 and pos<=56)"; }
                    if (num2 == 4) { a = "and (pos>=58 and pos<=62)"; }

                    // Year and month are folded into one number, year*12 + month, so a single pair
                    // of comparisons bounds the period across year ends. Month index k stands for
                    // month k+1. Only positive OkonchRasch values add to each pos sum.
                    string sqlexpression = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=0)" + a + @"
                              group by pos
                              order by pos";

                    string sqlexpression2 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=0)" + a + @"
                              group by pos
                              order by pos";

                    // Every block writes to the same first sheet, so the header cells are
                    // rewritten on each pass.
                    ws = wb.Sheets[1];

                    ws.Cells[3, 1] = smo;
                    ws.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                    // The connection is opened and closed once per block; it must be closed at the
                    // end of each pass, or the next Open throws.
                    conn.Open();

                    SqlCommand command = new SqlCommand(sqlexpression, conn);
                    // A null smo is sent as an empty string.
                    command.Parameters.AddWithValue("@smo", (object)smo ?? "");

                    SqlDataReader dr = command.ExecuteReader();

                    // Each value is written on the block's first row plus its pos offset within
                    // the range, so a pos with no data leaves its row empty.
                    int i = rows[num2];
                    int j = 9;

                    while (dr.Read())
                    {
                        // For example, in block 1 (rows 36, RangeStart 25), pos 27 lands on row 36
                        // + 27 - 25 = 38.
                        i = rows[num2] + Convert.ToInt32(dr[0]) - RangeStart[num2];
                        ws.Cells[i, j] = dr[1];
                    }

                    // The first reader must be closed before the second command can run on the
                    // same connection.
                    dr.Close();

                    SqlCommand command2 = new SqlCommand(sqlexpression2, conn);
                    command2.Parameters.AddWithValue("@smo", (object)smo ?? "");

                    dr = command2.ExecuteReader();

                    i = rows[num2];
                    j = 10;

                    while (dr.Read())
                    {
                        i = rows[num2] + Convert.ToInt32(dr[0]) - RangeStart[num2];
                        ws.Cells[i, j] = dr[1];
                    }

                    dr.Close();
                    conn.Close();

                    // This is set after every block, so an exception in a later block leaves Excel
                    // open for the user.
                    xEx.Visible = true;
                    xEx.UserControl = true;
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, "Ошибка");
                // Excel may still be null here if starting it failed; CloseHidden then does
                // nothing.
                CloseHidden(xEx);
            }
        }

        /// <summary>
        /// The first pos of each of the five position ranges that the exports fill (0-23, 25-36,
        /// 38-50, 52-56 and 58-62): a pos goes to its range's first row plus pos - RangeStart[i].
        /// </summary>
        private static readonly int[] RangeStart = { 0, 25, 38, 52, 58 };

        /// <summary>
        /// After a failed export: closes the hidden Excel with its unsaved workbook, unless the
        /// workbook is already shown and so in the user's hands.
        /// </summary>
        private static void CloseHidden(Excel.Application excel)
        {
            if (excel != null && !excel.Visible)
            {
                // Turning alerts off lets Quit discard the unsaved workbook without a save prompt.
                excel.DisplayAlerts = false;
                excel.Quit();
            }
        }
    }
}
