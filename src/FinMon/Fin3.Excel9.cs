/*
 * Fills an Excel template with sums of final settlements and advance payments for two insurers
 * over a month range chosen on the form. For each insurer and each of five position ranges, it
 * runs two grouped SQL queries and writes each returned sum into the sheet row derived from its
 * position, with the insurer choosing the column. The connection is opened and closed around each
 * pair of queries. Any failure is shown in a message box, and CloseHidden is then given the Excel
 * instance.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        void Excel9(string smo, string VidPom)
        {
            string s, p = "";
            // Start rows on the sheet for the five position ranges, indexed by the same counter i
            // that picks the range filter below.
            int[] n = new int[] { 14, 39, 52, 66, 72}; 

            Microsoft.Office.Interop.Excel.Application App = null;
            Microsoft.Office.Interop.Excel._Workbook prw;
            Microsoft.Office.Interop.Excel._Worksheet pl;
            string connectionString = Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;";
            SqlConnection cnn = new SqlConnection(connectionString);
            try
            {
                App = new Microsoft.Office.Interop.Excel.Application();
                // The template is read from the application's startup folder; if it is missing,
                // Open throws and the catch block reports it.
                prw = App.Workbooks.Open(Application.StartupPath + "\\" + "Выгрузка_АиР_С.xls");
                // j picks the insurer, 0 for the first and 1 for the second, and the smo argument
                // is replaced on every pass.
                for (int j = 0; j <= 1; j++)
                {
                    if (j == 0)
                    {
                        smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
                    }
                    else
                    {
                        smo = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
                    }
                    for (int i = 0; i <= 4; i++)
                    {
                        // The ranges leave out positions 24, 37, 51 and 57, so those positions are
                        // never queried.
                        if (i == 0) { p = "and (pos>=0 and pos<=23)"; }
                        if (i == 1) { p = "and (pos>=25 and pos<=36)"; }
                        if (i == 2) { p = "and (pos>=38 and pos<=50)"; }
                        if (i == 3) { p = "and (pos>=52 and pos<=56)"; }
                        if (i == 4) { p = "and (pos>=58 and pos<=62)"; }
                        // Months are compared as year*12+month. For example, year 2013 with the
                        // third month selected gives 2013*12+3 = 24159, so a range that spans
                        // years still compares correctly. Only positive OkonchRasch values add to
                        // the sum.
                        s = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n " +
                                "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                                "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) +
                                " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=0)" + p + "\r\n" +
                                "group by pos\r\n" +
                                "order by pos";
                        string a = "SELECT pos,sum(Avans)\r\n " +
                             "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                             "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) +
                             " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=0)" + p + "\r\n" +
                             "group by pos\r\n" +
                             "order by pos";
                        pl = prw.Sheets[1];
                        pl.Cells[3, 1] = smo;
                        pl.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                        // The connection is opened here and closed at the end of each inner pass;
                        // it has to be closed before the next Open, because opening an already
                        // open SqlConnection throws.
                        cnn.Open();
                        SqlCommand command2 = new SqlCommand(s, cnn);
                        command2.Parameters.AddWithValue("@smo", smo);
                        SqlDataReader reader5 = command2.ExecuteReader();
                        // Each value goes to the row given by its pos, so a pos that has no data
                        // leaves its row empty and the rows below it still line up with the
                        // template labels.
                        int x = n[i];
                        // Final settlement sums go to column 12 for the first insurer and column
                        // 13 for the second.
                        int y = j + 12;
                        while (reader5.Read())
                        {
                            pl.Cells[x + Convert.ToInt32(reader5[0]) - RangeStart[i], y] = reader5[1];
                        }
                        reader5.Close();
                        SqlCommand command3 = new SqlCommand(a, cnn);
                        command3.Parameters.AddWithValue("@smo", smo);
                        reader5 = command3.ExecuteReader();
                        x = n[i];
                        // Advance sums go three columns further right, to column 15 or 16.
                        y = j + 15;
                        while (reader5.Read())
                        {
                            pl.Cells[x + Convert.ToInt32(reader5[0]) - RangeStart[i], y] = reader5[1];
                        }
                        reader5.Close();
                        cnn.Close();
                        // Runs on every pass and leaves Excel visible and under the user's control
                        // once data has been written.
                        App.Visible = true;
                        App.UserControl = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from Excel, the database or converting textBox1 and textBox2 to numbers
                // all end up here.
                MessageBox.Show(e.Message, "Ошибка");
                CloseHidden(App);
            }
        }
    }
}
