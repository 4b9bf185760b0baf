/*
 * Fills a spreadsheet template with payment totals read from SQL Server. For each of two tariffs
 * and five pos groups it runs a fixed set of aggregate queries and writes each result set down one
 * column of the first sheet. Excel is driven through COM Interop. One SqlConnection is opened and
 * closed once per group, so each reader has to be closed before the next command runs on it. The
 * reporting period comes from two year text boxes and two month combo boxes on the form, turned
 * into a month count that every query compares with godV*12+dataV.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;
using NPOI;
using NPOI.HSSF;
using NPOI.SS;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;



namespace FinMon
{
    public partial class Fin3 : Form
    {
        
        /// <summary>
        /// Exports the totals for the period chosen on the form. Both parameters are reassigned
        /// before any query is built: smo at the start of the try block and VidPom at the top of
        /// each tariff pass. So the values a caller passes in reach neither the SQL nor the sheet.
        /// The method reads textBox1, textBox2, comboBox1 and comboBox2 directly, and every query
        /// string is rebuilt from them on each pass.
        /// </summary>
        private void Excel21(string smo, string VidPom)
        {
            // Extra SQL condition for the current pos group. It is set at the top of each inner
            // pass and appended to every WHERE clause, so each query only sees that group's pos
            // values.
            string pos = "";
            // First sheet row for each of the five pos groups, indexed by the inner loop counter
            // i. Each group gets one row per pos value, and the starts are chosen so that row =
            // pos + 17 throughout: pos 0 lands on row 17, pos 25 on 42, pos 38 on 55, pos 52 on 69
            // and pos 58 on 75. The pos values the groups skip (24, 37, 51, 57) correspond to rows
            // 41, 54, 68 and 74, which are never written.
            int[] px = new int[] { 17, 42, 55, 69, 75};
            // Declared outside the try block and set to null so the catch block can hand it to
            // CloseHidden even when creating the Excel application is what threw.
            Microsoft.Office.Interop.Excel.Application excel = null;
            _Workbook wb;
            _Worksheet w;
            // Builds the connection string from the server part in Form2.Server and the login and
            // password stored in Form1, against the FinMon_ database with a 5-second connect
            // timeout. The constructor runs before the try block, so an exception it raises goes
            // to the caller instead of the message box.
            SqlConnection cn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            try
            {
                // Starts a new Excel instance through COM. It stays hidden until the first pos
                // group has been written, when Visible is set at the end of that pass.
                excel = new Microsoft.Office.Interop.Excel.Application();
                // Opens the template workbook from the executable's folder. Every optional Open
                // argument is passed as Type.Missing, so Excel applies its defaults. A missing
                // file raises a COM exception that ends in the catch block.
                wb = excel.Workbooks.Open(System.Windows.Forms.Application.StartupPath + @"\Выгрузка_СМОиИ_ОТиДТ.xls", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The literal closes the quote after the first name and adds ' or smo=' before the
                // second. Once placed inside (smo='...') in the queries, the condition matches
                // either of two values. The same string is written to A3 and compared in the two
                // three-way query choices further down.
                smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";

                //выгрузка обоих тарифов: n=0 - основной тариф, n=42 - дополнительный (сдвиг столбцов)
                for (int n = 0; n <= 42; n += 42)
                {
                    // VidPom carries a whole SQL condition, not a value. It is pasted into every
                    // WHERE clause as (VidPom=1) or (VidPom=2), and the header labels are chosen
                    // by comparing this exact string.
                    if (n == 0) { VidPom = "VidPom=1"; }
                    if (n == 42) { VidPom = "VidPom=2"; }

                    // One pass per pos group. Each pass opens the connection, runs every query
                    // with the group's pos filter, fills that group's block of rows in all report
                    // columns and closes the connection again.
                    for (int i = 0; i < 5; i++)
                    {
                        // Both ends of each range are inclusive, so group 0 covers 24 pos values,
                        // group 1 twelve, group 2 thirteen and groups 3 and 4 five each. The
                        // leading 'and' lets the string follow the PodVidPom condition directly.
                        if (i == 0) { pos = "and (pos>=0 and pos<=23)"; }
                        if (i == 1) { pos = "and (pos>=25 and pos<=36)"; }
                        if (i == 2) { pos = "and (pos>=38 and pos<=50)"; }
                        if (i == 3) { pos = "and (pos>=52 and pos<=56)"; }
                        if (i == 4) { pos = "and (pos>=58 and pos<=62)"; }

                        // Settlement queries add the positive final settlements to all advances
                        // for each pos. The full join keeps a pos that has rows in either table,
                        // a missing sum counting as 0. Each query returns one value per pos, with
                        // no pos column, in pos order.
                        string stac_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Same shape as stac_ok; only the PodVidPom condition changes, here to 2,
                        // with results going to column n + 57. The period test turns year and
                        // month into one month count. With textBox1 = 2015 and the third month
                        // picked (SelectedIndex 2), the lower bound is 2015*12+2+1 = 24183, which
                        // a row with godV 2015 and dataV 3 meets exactly. Both bounds are
                        // inclusive. A non-numeric year text makes Convert.ToInt32 throw while the
                        // string is built, before any SQL runs.
                        string DsSetiObr_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Restricted to PodVidPom 26; its values go to column n + 60.
                        string Dn_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // Sums the three PodVidPom codes 4, 5 and 6 into one value per pos,
                        // because both subqueries apply the same OR list before grouping. Results
                        // go to column n + 63.
                        string SpDispNar_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 7 and 8 only. It is one of the three alternatives for column n
                        // + 72, picked by comparing smo further down.
                        string MpDisp_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 9 only. It is the alternative for column n + 72 used when smo
                        // equals the string tested in the else-if branch.
                        string AdDisp_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 7, 8 and 9 together. Because the sums are additive, its value
                        // for a pos equals the MpDisp_ok value plus the AdDisp_ok value for that
                        // pos, with a missing row counting as 0.
                        string Disp_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 12; results fill column n + 75.
                        string DnAmbul_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 15; results fill column n + 78.
                        string StacRez_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 19; results fill column n + 84.
                        string BSMP_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 20, 21 and 22. It is one of the three alternatives for column
                        // n + 87.
                        string Stac_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 23 only; the alternative for column n + 87 used when smo
                        // equals the else-if string.
                        string PodVid23_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 20 to 23. For each pos it equals the Stac_ok value plus the
                        // PodVid23_ok value, with a missing row counting as 0.
                        string GosP_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // PodVidPom 25; results fill column n + 90.
                        string GorB_ok = "select isnull(ok.ok,0)+isnull(av.av,0)\r\n" +
"                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok\r\n" +
"                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + pos + "\r\n" +
"                              group by pos)as ok\r\n" +
"                                full join \r\n" +
"                                (SELECT pos,sum(Avans) as av\r\n" +
"                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + pos + "\r\n" +
"                              group by pos)as av on ok.pos=av.pos order by isnull(ok.pos,av.pos)";
                        // The incoming queries differ from the settlement ones. Each reads one
                        // form table, filters on PodVidPomIng instead of PodVidPom, and has no smo
                        // condition, so each sum covers every record in the period for the tariff
                        // and pos group. Negative amounts count as 0: Ambul values 500 and -200
                        // for one pos give 500. The pos column comes back first, which is why the
                        // readers for these queries take index 1.
                        string Amb = "select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)\r\n" +
"                              FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=1)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        // PodVidPomIng 2, returning pos, the positive Stac sum and the positive
                        // VisTehnPom sum. Its writer takes index 1, the Stac sum, into column n +
                        // 58. The VisTehnPom total for column n + 61 comes from StacVmp.
                        string Stac1 = "select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n" +
"                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        // Same table and PodVidPomIng 2 filter as Stac1, reduced to a single sum
                        // of positive VisTehnPom values.
                        string StacVmp = "select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n" +
"                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        // DnSt table with PodVidPomIng 3; results fill column n + 64.
                        string StOb = "select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)\r\n" +
"                              FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=3)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        // Disp, Dn and Dn1 read the same Disp table and differ only in
                        // PodVidPomIng (4, 5 and 6). They feed columns n + 73, n + 76 and n + 79.
                        string Disp = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n" +
"                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=4)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        string Dn = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n" +
"                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=5)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        string Dn1 = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n" +
"                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=6)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        // Prof and ProfInogSmo share the Profp table and differ only in
                        // PodVidPomIng (8 and 9). They fill columns n + 85 and n + 88.
                        string Prof = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n" +
"                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=8)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        string ProfInogSmo = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n" +
"                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=9)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";
                        // CZ table with PodVidPomIng 11; results fill column n + 91.
                        string Cz = "select pos,sum(case when (CZ>0)then (CZ) else 0 end)\r\n" +
"                              FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID\r\n" +
"                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + comboBox1.SelectedIndex + 1) + " and \r\n                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + comboBox2.SelectedIndex + 1) + "  and (" + VidPom + ") and (PodVidPomIng=11)" + pos + "\r\n" +
"                              group by pos\r\n" +
"                              order by pos";


                        // Fetched on every pass, but it is always the first sheet (Excel's Sheets
                        // collection is 1-based). So both tariff passes and all five groups write
                        // into one sheet, and only the column offset n keeps the tariffs apart.
                        w = wb.Sheets[1];

                        // A3 receives the smo string as built at the start. A1 receives the start
                        // month's combo text and the start year; the end of the period is not
                        // written to the sheet here.
                        w.Cells[3, 1] = smo;
                        w.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                        // Rewritten on each of a tariff's five group passes. Because both tariffs
                        // share one sheet, the VidPom=2 pass writes A7 and H11 last, so the
                        // finished sheet carries its labels.
                        if (VidPom == "VidPom=1")
                        { w.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ"; w.Cells[11, 8] = "ВСЕГО - основной  тариф"; }
                        if (VidPom == "VidPom=2")
                        { w.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ"; w.Cells[11, 8] = "ВСЕГО - дополнительный  тариф"; }

                        // Opened here and closed at the end of the same group pass. Opening a
                        // SqlConnection that is already open throws, so this call and the Close at
                        // the bottom have to stay paired.
                        cn.Open();
                        // Every command on this connection gets its own reader. Each reader is
                        // closed before the next ExecuteReader, since a SqlConnection without MARS
                        // allows only one open reader at a time.
                        SqlCommand command = new SqlCommand(stac_ok, cn);
                        SqlDataReader sqlReader = command.ExecuteReader();

                        // row starts at the group's first row and moves down one per result row.
                        // Placement therefore follows result order and count, not the pos value.
                        // If a pos has no data in either table, every later pos of that group
                        // lands one row above pos + 17.
                        int row = px[i];
                        // Settlement columns start at 54, and the incoming column for the same
                        // category sits one to the right (54/55, 57/58, up to 90/91). For the
                        // additional tariff n is 42, so this column becomes 96 and its partner 97.
                        int coll = n + 54;

                        while (sqlReader.Read())
                        {
                            // The settlement query returns only the summed value, so index 0 is
                            // the number. Because of isnull in its SELECT it is never DBNull.
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();

                        command = new SqlCommand(DsSetiObr_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        // Column n + 57; the same row reset is needed before every block because
                        // row was left past the end of the previous one.
                        coll = n + 57;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();

                        command = new SqlCommand(Dn_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 60;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();                    
                    
                        command = new SqlCommand(SpDispNar_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 63;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();
                    
                        // The query is chosen by exact comparison with smo as set at the start of
                        // the method. The combined two-value string selects Disp_ok (PodVidPom 7
                        // to 9), the else-if string alone selects AdDisp_ok (9), and anything else
                        // selects MpDisp_ok (7 and 8). Whichever runs, its values fill column n +
                        // 72.
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""){command = new SqlCommand(Disp_ok, cn);}
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""){command = new SqlCommand(AdDisp_ok, cn);}
                        else {command = new SqlCommand(MpDisp_ok, cn);}
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 72;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();
                   
                        command = new SqlCommand(DnAmbul_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 75;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();                    
                    
                        command = new SqlCommand(StacRez_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 78;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();
                    
                        command = new SqlCommand(BSMP_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 84;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close(); 
                    
                        // Same three-way choice for column n + 87. The combined string picks
                        // GosP_ok (PodVidPom 20 to 23), the else-if string picks PodVid23_ok (23),
                        // and anything else picks Stac_ok (20 to 22).
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""){command = new SqlCommand(GosP_ok, cn);}
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""){command = new SqlCommand(PodVid23_ok, cn);}
                        else {command = new SqlCommand(Stac_ok, cn);}
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 87;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close(); 
                    
                        command = new SqlCommand(GorB_ok, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 90;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[0];
                        }
                        sqlReader.Close();  
                
                        // From here the incoming queries fill the column just right of each
                        // settlement column, starting from the same group row, so both halves of a
                        // pair align only when both return the same pos values.
                        command = new SqlCommand(Amb, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 55;

                        while (sqlReader.Read())
                        {
                            // Index 1 skips the pos column. The value is a number, not DBNull,
                            // because every grouped row has at least one record and the CASE turns
                            // each amount into a number.
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();  
                    
                        // The Stac sum goes next to the PodVidPom=2 settlement column, at n + 58.
                        command = new SqlCommand(Stac1, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 58;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();

                        // VisTehnPom totals go to n + 61, beside the PodVidPom=26 settlement
                        // column.
                        command = new SqlCommand(StacVmp, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 61;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();         
                    
                        // DnSt totals go to n + 64, beside the PodVidPom 4 to 6 column.
                        command = new SqlCommand(StOb, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 64;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();

                        // PodVidPomIng 4 goes beside the three-way choice at n + 72.
                        command = new SqlCommand(Disp, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 73;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();
                
                        // PodVidPomIng 5 goes to n + 76, beside the PodVidPom=12 column.
                        command = new SqlCommand(Dn, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 76;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();  
                    
                        // PodVidPomIng 6 goes to n + 79, beside the PodVidPom=15 column.
                        command = new SqlCommand(Dn1, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 79;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();
                    
                        // PodVidPomIng 8 goes to n + 85, beside the PodVidPom=19 column.
                        command = new SqlCommand(Prof, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 85;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();   
                    
                        // PodVidPomIng 9 goes to n + 88, beside the three-way choice at n + 87.
                        command = new SqlCommand(ProfInogSmo, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 88;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();   
                    
                        // CZ totals go to n + 91, the rightmost column of each tariff block; for n
                        // = 42 that is column 133.
                        command = new SqlCommand(Cz, cn);
                        sqlReader = command.ExecuteReader();

                        row = px[i];
                        coll = n + 91;

                        while (sqlReader.Read())
                        {
                            w.Cells[row++, coll] = sqlReader[1];
                        }
                        sqlReader.Close();

                        // Closing after the last reader lets the next group pass open the same
                        // connection again.
                        cn.Close();
                        // Set on every group pass. After the first group, Excel is shown and the
                        // remaining cells fill in on screen.
                        excel.Visible = true;
                        // Hands the visible instance over to the user, who keeps the filled
                        // workbook open; this method never saves or closes it.
                        excel.UserControl = true;
                    }
                }
                //тариф end
            }
            catch (Exception ex)
            {
                // Every failure, whether SQL, Excel or input conversion, ends the export with only
                // its message. A workbook not yet shown is closed with the hidden Excel instance.
                MessageBox.Show(ex.Message, "Ошибка");
                // excel is still null here if creating the Excel application itself threw.
                CloseHidden(excel);
            }
        }
    }
}
