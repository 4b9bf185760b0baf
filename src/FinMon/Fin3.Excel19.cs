/*
 * Fills the first sheet of an Excel template with sums read from the FinMon_ database. For each of
 * two tariff headers, two insurer names and five position ranges, it runs three summing queries
 * over the month span chosen on the form. It writes the results into fixed row blocks: columns 9
 * or 10 for settlements plus advances, 11 for Skor and 12 for FelSkor. After the first block is
 * written, Excel is shown and handed to the user. Any exception is reported in a message box and
 * the Excel instance is passed to CloseHidden.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        /// <summary>
        /// The loops assign smo and VidPom before either is read, so the values passed in are
        /// replaced. VidPom only chooses the header texts; the queries filter on their own VidPom
        /// constants.
        /// </summary>
        private void Excel19(string smo,string VidPom)
        {
            string pos = "";
            // Start rows of the five output blocks, indexed by the position range i. For example,
            // range 0..23 starts at row 13 and can fill rows 13 to 36, and range 25..36 starts at
            // row 38.
            int[] jj = { 13, 38, 51, 65, 71 };
            Excel.Application xsh = null; Excel._Workbook xb; Excel._Worksheet xl;
            // The connection string takes the server from Form2 and the login and password from
            // Form1.
            System.Data.SqlClient.SqlConnection conn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            try
            {
                xsh = new Excel.Application();
                // The template must sit beside the executable; if it is missing, Open throws and
                // the catch reports it.
                xb = xsh.Workbooks.Open(System.Windows.Forms.Application.StartupPath + @"\Выгрузка_АиРиИиВ_СиВ.xls");
                // Runs exactly twice, with ii equal to 0 and then 56; ii is only compared, never
                // used as an offset.
                for (int ii = 0; ii <= 56; ii = ii + 56)
                {
                    if (ii == 0) { VidPom = "VidPom=1"; }
                    if (ii == 56) { VidPom = "VidPom=2"; }
                    {
                        for (int iO = 0; iO <= 1; iO++)
                        {
                            // iO picks the insurer name and also the target column 9+iO for the
                            // settlement-plus-advance sums.
                            if (iO == 0) { smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган"; ; } else { smo = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""; }
                            {
                                // Each i pairs a pos filter with jj[i]; positions 24, 37, 51 and
                                // 57 fall in no range.
                                for (int i = 0; i <= 4; i++)
                                {
                                    if (i == 0) pos = "and (pos>=0 and pos<=23)";
                                    if (i == 1) pos = "and (pos>=25 and pos<=36)";
                                    if (i == 2) pos = "and (pos>=38 and pos<=50)";
                                    if (i == 3) pos = "and (pos>=52 and pos<=56)";
                                    if (i == 4) pos = "and (pos>=58 and pos<=62)";
                                    // Months are compared as year*12+month; for example, March
                                    // 2015 gives 2015*12+3 = 24183. The SelectedIndex is
                                    // zero-based, so 1 is added. The full join keeps positions
                                    // that have a settlement or an advance row; a missing sum counts as 0.
                                    string select_ape = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + ((Convert.ToInt32(textBox1.Text) * 12) + ((comboBox1.SelectedIndex + 1))) + " and " + @"
                                    godV*12+dataV<="
                                      + ((Convert.ToInt32(textBox2.Text) * 12) + ((comboBox2.SelectedIndex + 1))) + " and (smo='" + smo + @"') and (VidPom=3) and (PodVidPom=0)" + pos + @"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="
                                      + ((Convert.ToInt32(textBox1.Text) * 12) + ((comboBox1.SelectedIndex + 1))) + " and " + @"
                                    godV*12+dataV<="
                                      + ((Convert.ToInt32(textBox2.Text) * 12) + ((comboBox2.SelectedIndex + 1))) + " and (smo='" + smo + @"') and (VidPom=3) and (PodVidPom=0)" + pos + @"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                                    // Unlike select_ape, this query has no smo filter, so both iO
                                    // passes write the same totals into column 11. Only positive
                                    // Skor values are summed.
                                    string select_ws = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + ((Convert.ToInt32(textBox1.Text) * 12) + ((comboBox1.SelectedIndex + 1))) + " and " + @"
                                    godV*12+dataV<="
                                      + ((Convert.ToInt32(textBox2.Text) * 12) + ((comboBox2.SelectedIndex + 1))) + " and (VidPom=3) and (PodVidPomIng=0)" + pos + @"
                              group by pos
                              order by pos";
                                    // Sums the positive FelSkor values per pos for VidPom=4, also
                                    // without an smo filter; the results go to column 12.
                                    string select = @"select pos,sum(case when (FelSkor>0)then (FelSkor) else 0 end)
                            FROM ViplatiStimH_Form join ViplatiStimH_FinD on ViplatiStimH_FinD.FormID=ViplatiStimH_Form.ID
                              where godV*12+dataV>=" + ((Convert.ToInt32(textBox1.Text) * 12) + ((comboBox1.SelectedIndex + 1))) + " and " + @"
                                    godV*12+dataV<="
                                      + ((Convert.ToInt32(textBox2.Text) * 12) + ((comboBox2.SelectedIndex + 1))) + @" and  (VidPom=4) and (PodVidPom=0)" + pos + @"
                              group by pos
                              order by pos";

                                    // Every pass writes into the same first sheet, so each later
                                    // pass overwrites the header cells and any rows it shares with
                                    // earlier passes.
                                    xl = xb.Sheets[1];
                                    xl.Cells[3, 1] = smo;
                                    xl.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                                    if (VidPom == "VidPom=1") { xl.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ"; xl.Cells[11, 8] = "ВСЕГО - основной  тариф"; }
                                    if (VidPom == "VidPom=2") { xl.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ"; xl.Cells[11, 8] = "ВСЕГО - дополнительный  тариф"; }
                                    //*ДОХОДЫ 1 СТР*
                                    conn.Open();
                                    SqlCommand cmd1 = new SqlCommand(select_ape, conn);
                                    SqlDataReader u1 = cmd1.ExecuteReader();
                                     int pn1 = jj[i];
                                       int wn1 = 9 + iO;
                                       // One row is written per returned record, in pos order
                                       // starting at jj[i], not at a row taken from pos. A
                                       // position with no data therefore moves the later values
                                       // up.
                                       while (u1.Read()) { xl.Cells[pn1++, wn1] = u1[0]; }
                                    // Each reader is closed before the next ExecuteReader, because
                                    // a connection without MARS allows only one open reader.
                                    u1.Close();
                                    SqlCommand cmd = new SqlCommand(select_ws, conn);
                                    u1 = cmd.ExecuteReader();
                                         pn1 = jj[i];
                                         wn1 = 11;
                                         // Field 1 of this reader is the sum; field 0 is pos.
                                         while (u1.Read()) { xl.Cells[pn1++, wn1] = u1[1]; }
                                    u1.Close();

                                    SqlCommand cmd2 = new SqlCommand(select, conn);
                                    u1 = cmd2.ExecuteReader();
                                    pn1 = jj[i];
                                    wn1 = 12;
                                    while (u1.Read()) { xl.Cells[pn1, wn1] = u1[1]; pn1++; }
                                    u1.Close();
                                    conn.Close();
                                    // Set on every pass, so the workbook is visible while filling
                                    // continues.
                                    xsh.Visible = true;
                                    xsh.UserControl = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception msg)
            {
                // xsh may still be null here if Excel could not be started.
                MessageBox.Show(msg.Message, "Ошибка");
                CloseHidden(xsh);
            }
        }
    }
}
