/*
 * Fills an Excel report template with money sums read from the FinMon_ SQL Server database for a
 * range of months chosen on the form. The work runs as two tariff passes (VidPom=1, then
 * VidPom=2), each split into five blocks by ranges of the pos column. Every block runs 22 SQL
 * queries in a fixed order on one shared SqlConnection and writes each result set down one column
 * of sheet 1, starting at the block's row from stroka. The tariff pass shifts most target columns
 * 42 to the right, so the second pass fills a second copy of the column layout. Any exception ends
 * the whole report and shows its message.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
using System.Data.SqlClient;
using Application = System.Windows.Forms.Application;
using DataTable = System.Data.DataTable;
using ListViewItem = System.Windows.Forms.ListViewItem;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        /// <summary>
        /// Builds the whole report in one call. The smo and VidPom arguments are overwritten before
        /// use, so the values passed in never reach the queries. Each of the ten passes (2 tariff
        /// kinds × 5 pos ranges) does the same steps in order: it rebuilds every query string from
        /// the current form values, opens the connection, runs the queries one after another,
        /// writes their rows into the sheet and closes the connection again. Readers are strictly
        /// sequential: each is closed before the next command executes, because they all share one
        /// connection.
        /// </summary>
        private void Excel22(string smo, string VidPom)
        {
            // Holds the pos-range filter for the current block. One of the j branches below sets
            // it before any query string is built. It is appended right after the PodVidPom or
            // PodVidPomIng condition, which is why each value begins with "and".
            string podvidpom = "";
            // Entry j is the first sheet row of block j, and results go down from it one row per
            // returned record. With every pos present, block 0 (pos 0..23, 24 values) covers rows
            // 17..40 and block 1 (25..36) covers rows 42..53. Block 2 (38..50) covers rows 55..67,
            // block 3 (52..56) rows 69..73 and block 4 (58..62) rows 75..79, so the five blocks
            // never overlap.
            int[] stroka = new int[] { 17, 42, 55, 69, 75 };//строки, в которые вставляется информация
            // Starts as null so that the catch block can still pass it on if the Excel constructor
            // itself throws.
            Microsoft.Office.Interop.Excel.Application oXL = null; //создали приложение
            _Workbook oWB; //рабочая книга
            // Fetched again as sheet 1 at the start of every block's writing step. All blocks and
            // both tariff passes write into this same sheet.
            _Worksheet oSheet; //лист
            //открытие подключения
            SqlConnection sqlConnection1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";"
                + "Password=" + Form1.password + ";Connect Timeout=5;");
            //попытка сформулировать отчёт
            try
            {
                //параметры книги
                oXL = new Microsoft.Office.Interop.Excel.Application();
                // Opens the template from the folder the program started in, with Type.Missing for
                // every optional argument of Workbooks.Open. The method writes into this workbook
                // and then shows it, with no save call, so the filled copy exists only in the
                // Excel window until the user saves it. A missing template throws here and goes
                // straight to the catch block.
                oWB = (_Workbook)oXL.Workbooks.Open(Application.StartupPath + (@"\Выгрузка_СМОиИ_ОТиДТиС.xls"), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                //запрос выборки smo
                smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
                //два цикла на выявление СМО и ИНОГОРОДНИХ
                for (int k = 0; k <= 42; k = k + 42)
                {
                    // The outer loop runs exactly twice, with k = 0 and then k = 42. k chooses the
                    // tariff fragment for the queries and is also added to every per-tariff column
                    // number, so column 60 on the first pass becomes 102 on the second. At this
                    // point smo holds two names joined by ' or smo=', so once spliced into
                    // (smo='...') each query matches rows of either name.
                    if (k == 0)
                    {//если с начала     
                        // This is a ready SQL fragment, not a number. It is pasted into the
                        // queries as (VidPom=1) and compared as text at the header step further
                        // down.
                        VidPom = "VidPom=1";
                    }
                    // This is tested separately from k == 0. Since k only takes the values 0 and
                    // 42, exactly one of the two branches sets VidPom on each pass.
                    if (k == 42)
                    {//если с места начала
                        // Second pass. The fragment has the same form, so the same queries now
                        // select VidPom=2 rows and write their results 42 columns further right.
                        VidPom = "VidPom=2";
                    }
                    //построчный цикл на заполнение каждой отдельной таблицы
                    for (int j = 0; j <= 4; j++)
                    {
                        //сравнение значений цикла, чтобы вставлять в разные строки нужной таблицы
                        if (j == 0)
                        {
                            // Block 0 covers pos 0 to 23 inclusive and is written from row
                            // stroka[0] = 17, using up to 24 rows.
                            podvidpom = "and (pos>=0 and pos<=23)";
                        }
                        if (j == 1)
                        {
                            // Block 1 covers pos 25 to 36, using up to 12 rows from row 42. pos 24
                            // lies between this range and block 0 and is read by no block; the
                            // same holds for pos 37, 51 and 57 between the later ranges.
                            podvidpom = "and (pos>=25 and pos<=36)";
                        }
                        if (j == 2)
                        {
                            // Block 2 covers pos 38 to 50, using up to 13 rows from row 55.
                            podvidpom = "and (pos>=38 and pos<=50)";
                        }
                        if (j == 3)
                        {
                            // Block 3 covers pos 52 to 56, using up to 5 rows from row 69.
                            podvidpom = "and (pos>=52 and pos<=56)";
                        }
                        if (j == 4)
                        {
                            // Block 4 covers pos 58 to 62, using up to 5 rows from row 75. The
                            // inner loop bound keeps j in 0..4, so one of these five branches
                            // always sets podvidpom.
                            podvidpom = "and (pos>=58 and pos<=62)";
                        }

                        //стационар по подоб. с дневными
                        string zems1 = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (VidPom=3) and (PodVidPom=0)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (VidPom=3) and (PodVidPom=0)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        //s++
                        string zems11 = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Each of these joined queries adds the final payment (ok) to the advance
                        // (av) per pos. Negative final payments count as 0 in the sum. The full join
                        // keeps a pos that has only an advance or only a final payment, the
                        // missing sum counting as 0.
                        string sr = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // As in every query here, a record passes the date test when godV*12+dataV
                        // lies between two inclusive bounds, each computed as year*12 +
                        // (SelectedIndex+1). For example, start year 2020 with comboBox1 index 2
                        // gives 24243, and end year 2020 with comboBox2 index 11 gives 24252, so
                        // months 3 to 12 of 2020 are counted. A non-numeric year makes
                        // Convert.ToInt32 throw while the strings are built. This query has the
                        // same joined ok+av shape as sr, filtered to PodVidPom 26.
                        string t = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Same joined shape, with PodVidPom codes 4, 5 and 6 summed together into
                        // one value per pos, written to column k+69.
                        string dz = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Codes 7 and 8 together. zb below covers 7, 8 and 9, and bz covers 9
                        // alone. Only one of the three runs per block, picked by the smo test
                        // before column k+78 is written.
                        string zj = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Code 9 alone, one of the three candidates for column k+78.
                        string bz = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Codes 7, 8 and 9 together, the union of what zj and bz read.
                        string zb = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Code 12, written to column k+81.
                        string zk = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Code 15, written to column k+84.
                        string s1 = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Code 19, written to column k+90.
                        string bh = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Codes 20, 21 and 22. Together with hk (23) and s3 (20 to 23) this forms
                        // a second three-way choice for column k+93, made by the same smo test as
                        // the first.
                        string hj = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Code 23 alone.
                        string hk = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Codes 20 to 23 together, the union of what hj and hk read.
                        string s3 = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Code 25, the last joined query of the pass, written to column k+96.
                        string sa = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n                                        " +
                                      "from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n                              " +
                                      "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + podvidpom + "\r\n                              " +
                                      "group by pos)as ok\r\n                                full join \r\n                                " +
                                      "(SELECT pos,sum(Avans) as av\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + podvidpom + "\r\n                              " +
                                      "group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        //пункт 6.1-Скорая
                        string fw = "select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)\r\n                              " +
                                      "FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=1)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";

                        //пункт 6.2- стационар
                        string zsd = "select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n                              " +
                                      "FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        //p.6.2.1 --дневной
                        string wer = "select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n                              " +
                                      "FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";

                        //6.3 дн.стации
                        string we = "select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)\r\n                              " +
                                      "FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=3)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";

                        //6.4- поликл
                        string df = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              " +
                                      "FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=4)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        //6.5. поликл-диагн пункт
                        string sas = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              " +
                                      "FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=5)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        //пункт 6.6- поликл-групп
                        string ad = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              " +
                                      "FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=6)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        //proF
                        string pf = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n                              " +
                                      "FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=8)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";

                        // Same as pf over the Profp tables, but with PodVidPomIng=9 instead of 8.
                        // These single-table queries return pos in column 0 and the sum in column
                        // 1. They have no smo condition and drop negative amounts through their
                        // case expression.
                        string sdq = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n                              " +
                                      "FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=9)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        //CZ
                        string xz = "select pos,sum(case when (CZ>0)then (CZ) else 0 end)\r\n                              " +
                                      "FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=11)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        // Unlike the other single-table queries, xc does not use the tariff
                        // fragment. It is fixed to VidPom=3 and PodVidPomIng=0, so both passes
                        // read the same rows, though it still applies the block's pos range.
                        string xc = "select pos,sum(case when (Skor>0)then (Skor) else 0 end)\r\n                              " +
                                      "FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID\r\n                              " +
                                      "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12+(comboBox1.SelectedIndex + 1)) + " and \r\n                                    " +
                                      "godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12+(comboBox2.SelectedIndex + 1)) + " and (VidPom=3) and (PodVidPomIng=0)" + podvidpom + "\r\n                              " +
                                      "group by pos\r\n                              order by pos";
                        //заполнение файла значениями--------------------------------
                        oSheet = (_Worksheet)oWB.Sheets[1]; //делаем активной первую страницу               
                        // Writes smo as it stands at this point into A3, meaning the two-name
                        // string that contains ' or smo='. It is rewritten on every block.
                        oSheet.Cells[3, 1] = smo;//вставка СМО                  
                        // Only the start of the range goes into A1: the text of comboBox1 and the
                        // year from textBox1, followed by " года". For example, start year 2020
                        // gives "<month text> 2020 года". The end month and year do not appear in
                        // the sheet here.
                        oSheet.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";//вставка даты

                        // The texts in A7 and H11 depend on the tariff pass. Both passes write the
                        // same cells of the same sheet, so once the loop ends these cells hold the
                        // VidPom=2 texts.
                        if (VidPom == "VidPom=1")
                        {
                            // A7 takes the tariff title, and H11 the label of the total row.
                            oSheet.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ";//в случае, если основной тариф
                            oSheet.Cells[11, 8] = "ВСЕГО - основной  тариф";
                        }
                        if (VidPom == "VidPom=2")
                        {
                            oSheet.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ";//если дополнительный
                            oSheet.Cells[11, 8] = "ВСЕГО - дополнительный  тариф";
                        }
                        // Opened once per block and closed at its end, so a report goes through
                        // ten open/close cycles. The 5-second connect timeout from the connection
                        // string applies to each Open.
                        sqlConnection1.Open();
                        //стационар
                        SqlCommand a1 = new SqlCommand(zems11, sqlConnection1);//запрос
                        // The connection string has no MultipleActiveResultSets setting, so
                        // SqlConnection allows only one open reader at a time. That is why each
                        // reader below is closed before the next command executes.
                        var reader12 = a1.ExecuteReader();//чтение его
                        reader12.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        // YET123 is the row cursor. It starts at the block's first row and grows
                        // by one for each record written.
                        int YET123 = stroka[j];//строка для вписывания данных
                        // YET124 is the target column: 60 (BH) on the first pass and 102 (CX) on
                        // the second. The joined queries fill columns k+60, 63, 66, 69, 78, 81,
                        // 84, 90, 93 and 96.
                        int YET124 = k + 60;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader12.Read())
                        {
                            // Index [0] is the single ok+av column of the joined query.
                            oSheet.Cells[YET123++, YET124] = reader12[0];//запись данных из запроса в книгу
                        }
                        // Closing the reader frees the connection for the next ExecuteReader. If
                        // it stayed open, the next command on this connection would throw
                        // InvalidOperationException.
                        reader12.Close();//закрытие
                        //вставка данных цикла и построчно
                        SqlCommand asd11 = new SqlCommand(sr, sqlConnection1);//запрос
                        var reader13 = asd11.ExecuteReader();//чтение его
                        reader13.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        // The row cursor goes back to the block's start row before every query.
                        // All queries of a block therefore fill the same rows side by side, each
                        // in its own column.
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+63 receives the PodVidPom 2 sums from sr.
                        YET124 = k + 63;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader13.Read())
                        {
                            // The value is written as returned. Because of isnull in the query it
                            // is 0 rather than null when only one side of the join has data for
                            // that pos.
                            oSheet.Cells[YET123++, YET124] = reader13[0];//запись данных из запроса в книгу
                        }
                        reader13.Close();//закрытие
                        SqlCommand asd12 = new SqlCommand(t, sqlConnection1);//запрос
                        var reader14 = asd12.ExecuteReader();//чтение его
                        reader14.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+66 receives PodVidPom 26 from t.
                        YET124 = k + 66;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader14.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader14[0];//запись данных из запроса в книгу
                        }
                        reader14.Close();//закрытие
                        SqlCommand a2 = new SqlCommand(dz, sqlConnection1);//запрос
                        var reader15 = a2.ExecuteReader();//чтение его
                        reader15.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+69 receives PodVidPom 4 to 6 from dz.
                        YET124 = k + 69;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader15.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader15[0];//запись данных из запроса в книгу
                        }
                        reader15.Close();//закрытие
                        //дневной
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            // smo still holds the combined two-name string set at the start of the
                            // method, so this branch picks zb (codes 7 to 9). a1 is reused for
                            // this and later commands, and the reader of its earlier command is
                            // already closed.
                            a1 = new SqlCommand(zb, sqlConnection1);
                        }
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            // This matches only when smo is the second name alone, and then reads
                            // code 9 alone through bz.
                            a1 = new SqlCommand(bz, sqlConnection1);
                        }
                        //остальные
                        else
                        {
                            // Any other smo value reads codes 7 and 8 through zj.
                            a1 = new SqlCommand(zj, sqlConnection1);
                        }
                        // reader12 is reused as well; the reader it held before was closed after
                        // column k+60 was written.
                        reader12 = a1.ExecuteReader();//чтение его
                        reader12.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+78 receives the result of whichever of zb, bz or zj was chosen.
                        YET124 = k + 78;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader12.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader12[0];//запись данных из запроса в книгу
                        }
                        reader12.Close();//закрытие
                        SqlCommand asd13 = new SqlCommand(zk, sqlConnection1);//запрос
                        var reader16 = asd13.ExecuteReader();//чтение его
                        reader16.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+81 receives PodVidPom 12 from zk.
                        YET124 = k + 81;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader16.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader16[0];//запись данных из запроса в книгу
                        }
                        reader16.Close();//закрытие
                        SqlCommand aqsd13 = new SqlCommand(s1, sqlConnection1);//запрос
                        var reader17 = aqsd13.ExecuteReader();//чтение его
                        reader17.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+84 receives PodVidPom 15 from s1.
                        YET124 = k + 84;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader17.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader17[0];//запись данных из запроса в книгу
                        }
                        reader17.Close();//закрытие
                        //вечерний
                        a1 = new SqlCommand(bh, sqlConnection1);
                        // bh (PodVidPom 19) runs on the reused a1 command variable.
                        reader12 = a1.ExecuteReader();//чтение его
                        reader12.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+90. Columns k+86 to k+89, like k+71 to k+77, are not written by
                        // this method.
                        YET124 = k + 90;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader12.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader12[0];//запись данных из запроса в книгу
                        }
                        reader12.Close();//закрытие
                        //заочный
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            // Same smo test as before column k+78. The combined string selects s3,
                            // codes 20 to 23.
                            a1 = new SqlCommand(s3, sqlConnection1);
                        }
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            // The second name alone reads code 23 through hk.
                            a1 = new SqlCommand(hk, sqlConnection1);
                        }
                        //другие
                        else
                        {
                            // Any other smo value reads codes 20 to 22 through hj.
                            a1 = new SqlCommand(hj, sqlConnection1);
                        }
                        reader12 = a1.ExecuteReader();//чтение его
                        reader12.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+93 receives the result of whichever of s3, hk or hj was chosen.
                        YET124 = k + 93;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader12.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader12[0];//запись данных из запроса в книгу
                        }
                        reader12.Close();//закрытие
                        SqlCommand a3 = new SqlCommand(sa, sqlConnection1);//запрос
                        var reader18 = a3.ExecuteReader();//чтение его
                        reader18.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+96 receives PodVidPom 25 from sa. The single-table queries
                        // follow, each placed one column to the right of a joined one (k+61 beside
                        // k+60, k+64 beside k+63, and so on).
                        YET124 = k + 96;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader18.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader18[0];//запись данных из запроса в книгу
                        }
                        reader18.Close();//закрытие
                        // From here on, each query reads one table and returns pos in column 0 and
                        // the summed amount in column 1. fw reads Ambul with PodVidPomIng=1.
                        SqlCommand asd14 = new SqlCommand(fw, sqlConnection1);//запрос
                        var reader19 = asd14.ExecuteReader();//чтение его
                        reader19.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+61, next to the k+60 column filled from zems11.
                        YET124 = k + 61;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader19.Read())
                        {
                            // Index 1 skips the pos column and writes the Ambul sum.
                            oSheet.Cells[YET123++, YET124] = reader19[1];//запись данных из запроса в книгу
                        }
                        reader19.Close();//закрытие
                        SqlCommand asd15 = new SqlCommand(zsd, sqlConnection1);//запрос
                        var reader110 = asd15.ExecuteReader();//чтение его
                        reader110.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+64 receives the Stac result from zsd.
                        YET124 = k + 64;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader110.Read())
                        {
                            // zsd returns three columns: pos, the Stac sum and the VisTehnPom sum.
                            // Only index 1, the Stac sum, is written here; the VisTehnPom sum
                            // reaches the sheet through wer at column k+67.
                            oSheet.Cells[YET123++, YET124] = reader110[1];//запись данных из запроса в книгу
                        }
                        reader110.Close();//закрытие
                        SqlCommand aqssd15 = new SqlCommand(wer, sqlConnection1);//запрос
                        var reader111 = aqssd15.ExecuteReader();//чтение его
                        reader111.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+67 receives the VisTehnPom sum from wer, which reads the same
                        // Stac rows with PodVidPomIng=2 as zsd.
                        YET124 = k + 67;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader111.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader111[1];//запись данных из запроса в книгу
                        }
                        reader111.Close();//закрытие
                        SqlCommand aasd16 = new SqlCommand(we, sqlConnection1);//запрос
                        var reader112 = aasd16.ExecuteReader();//чтение его
                        reader112.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+70 receives DnSt with PodVidPomIng=3.
                        YET124 = k + 70;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader112.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader112[1];//запись данных из запроса в книгу
                        }
                        reader112.Close();//закрытие
                        SqlCommand aasd17 = new SqlCommand(df, sqlConnection1);//запрос
                        var reader113 = aasd17.ExecuteReader();//чтение его
                        reader113.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+79 receives Disp with PodVidPomIng=4. sas and ad read the same
                        // Disp tables with codes 5 and 6.
                        YET124 = k + 79;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader113.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader113[1];//запись данных из запроса в книгу
                        }
                        reader113.Close();//закрытие
                        SqlCommand aasd18 = new SqlCommand(sas, sqlConnection1);//запрос
                        var reader114 = aasd18.ExecuteReader();//чтение его
                        reader114.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+82 receives Disp code 5.
                        YET124 = k + 82;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader114.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader114[1];//запись данных из запроса в книгу
                        }
                        reader114.Close();//закрытие
                        SqlCommand aasd19 = new SqlCommand(ad, sqlConnection1);//запрос
                        var reader115 = aasd19.ExecuteReader();//чтение его
                        reader115.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+85 receives Disp code 6.
                        YET124 = k + 85;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader115.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader115[1];//запись данных из запроса в книгу
                        }
                        reader115.Close();//закрытие
                        SqlCommand aasd20 = new SqlCommand(pf, sqlConnection1);//запрос
                        var reader116 = aasd20.ExecuteReader();//чтение его
                        reader116.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+91 receives Profp with PodVidPomIng=8.
                        YET124 = k + 91;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader116.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader116[1];//запись данных из запроса в книгу
                        }
                        reader116.Close();//закрытие
                        SqlCommand aasd21 = new SqlCommand(sdq, sqlConnection1);//запрос
                        var reader117 = aasd21.ExecuteReader();//чтение его
                        reader117.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+94 receives Profp with PodVidPomIng=9.
                        YET124 = k + 94;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader117.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader117[1];//запись данных из запроса в книгу
                        }
                        reader117.Close();//закрытие
                        SqlCommand aasd22 = new SqlCommand(xz, sqlConnection1);//запрос
                        var reader118 = aasd22.ExecuteReader();//чтение его
                        reader118.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column k+97 receives CZ with PodVidPomIng=11. It is the rightmost
                        // per-tariff column: 97 on the first pass and 139 on the second.
                        YET124 = k + 97;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader118.Read())
                        {
                            oSheet.Cells[YET123++, YET124] = reader118[1];//запись данных из запроса в книгу
                        }
                        reader118.Close();//закрытие
                        // zems1 is a joined ok+av query like the others, but it is fixed to
                        // VidPom=3 and PodVidPom=0 instead of the pass's tariff fragment. Both
                        // passes therefore get the same values from it.
                        SqlCommand aasd24 = new SqlCommand(zems1, sqlConnection1);//запрос
                        var reader120 = aasd24.ExecuteReader();//чтение его
                        reader120.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column 12 (L) does not depend on k, so the second pass writes the same
                        // rows with the same values again.
                        YET124 = 12;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader120.Read())
                        {
                            // Index 0, because zems1 returns only the summed column.
                            oSheet.Cells[YET123++, YET124] = reader120[0];//запись данных из запроса в книгу
                        }
                        reader120.Close();//закрытие
                        SqlCommand aasd25 = new SqlCommand(xc, sqlConnection1);//запрос
                        var reader121 = aasd25.ExecuteReader();//чтение его
                        reader121.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));//выполнение запроса
                        YET123 = stroka[j];//строка для вписывания данных
                        // Column 13 (M) is also independent of k and receives the fixed VidPom=3
                        // rows of xc.
                        YET124 = 13;//столбец для вписывания данных
                        //построчная вставка данных в столбик
                        while (reader121.Read())
                        {
                            // Index 1 skips pos and writes the Skor sum.
                            oSheet.Cells[YET123++, YET124] = reader121[1];//запись данных из запроса в книгу
                        }
                        reader121.Close();//закрытие
                        // Closes the connection opened at the start of this block; the next block
                        // opens it again before its first query.
                        sqlConnection1.Close();//закрытие подключения
                        // This runs on every block, so Excel becomes visible after the first block
                        // is written and the remaining blocks fill in while the window is showing.
                        oXL.Visible = true;//видимость отчёта
                        // With UserControl set to true, Excel is under the user's control and
                        // stays open after this method returns and its object references are
                        // released.
                        oXL.UserControl = true;//права пользователя
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure (a non-numeric year in textBox1 or textBox2, a missing template, a
                // login error or a timeout) ends the whole report at that point. A workbook not yet
                // shown is closed with the hidden Excel instance.
                System.Windows.Forms.MessageBox.Show(exception.Message, "Ошибка");//попытка 
                // oXL is still null here if creating the Excel instance was what failed.
                CloseHidden(oXL);
            }
        }
    }
}
