/*
 * Fills an Excel report template with financial sums from SQL Server for a chosen period, writing
 * them into fixed rows and columns of the first worksheet. The template is opened once. Then, for
 * each of two fixed insurer names and each of five position ranges, a set of aggregate queries is
 * built and run one after another on one connection. The second column of every result row is
 * copied down a worksheet column that starts at the block's first row. The period comes from
 * textBox1/comboBox1 and textBox2/comboBox2, credentials from Form1 and the server from Form2, and
 * Excel is left open for the user unless an exception sends control to the message box and
 * CloseHidden.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Excel=Microsoft.Office.Interop.Excel;
using System.Linq;

namespace FinMon
{
	public partial class Fin3:Form
	{
		/// <summary>
		/// The smo argument is overwritten at the top of the outer loop before it is ever read, so
		/// only VidPom from the caller affects the output. VidPom is pasted unchanged inside
		/// parentheses into every WHERE clause, so it must be a complete SQL predicate such as
		/// "VidPom=1". The header code further down recognises only that exact text and "VidPom=2".
		/// </summary>
		void Excel15(string smo,string VidPom)
 {
            // Holds the pos-range condition appended to every query. The five branches below cover
            // i from 0 to 4, so it is always replaced before any query is built.
            string a1 = "";
            // Gives the first worksheet row of each of the five output blocks, indexed by i. When
            // every pos is present, block 0 (pos 0–23, 24 values) fills rows 17–40, block 1 (12
            // values) fills 42–53, block 2 (13 values) fills 55–67, block 3 fills 69–73 and block
            // 4 fills 75–79. This leaves one untouched row between blocks.
            int[] iStr = new int[5] { 17, 42, 55, 69, 75 };
            // Starts as null so that the catch block can still pass it to CloseHidden when the
            // Excel constructor itself throws.
            Excel.Application xlApp5 = null;
            Excel._Workbook xlWorkBook5;
            Excel._Worksheet xlWorkSheet5;
            // One connection is reused for all ten passes; it is opened and closed inside each
            // inner iteration. The catalog is fixed, the user and password come from static fields
            // of Form1, and the five-second connect timeout makes an unreachable server fail
            // quickly into the catch block.
            SqlConnection myConnection5 = new SqlConnection(Form2.Server+";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password+";Connect Timeout=5;");
            // Opening Excel, every query and every cell write share this one try block. A failure
            // anywhere stops all remaining blocks and the remaining insurer.
            try
            {
                // Starts Excel through COM automation, so Excel must be installed on the machine.
                xlApp5 = new Excel.Application();
                // Opens the template from the application's start-up folder. Workbooks.Open takes
                // the file name plus fourteen optional arguments, all passed as Type.Missing to
                // keep Excel's defaults. The workbook is never saved here, so the filled values
                // exist only in the open Excel window.
                xlWorkBook5 = xlApp5.Workbooks.Open(System.Windows.Forms.Application.StartupPath + @"\Выгрузка_АиРиИ_ОТилиДТ.xls", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Makes two passes, one per insurer. k also shifts every insurer-specific column
                // by one: for the same query, k = 0 writes column 23 and k = 1 writes column 24,
                // so the two insurers sit side by side.
                for (int k = 0; k <= 1; k++ )
                {
                    // Replaces the caller's value. This exact text is embedded in SQL between
                    // single quotes and compared with smo later, so it must match the stored smo
                    // values character for character.
                    if (k == 0) { smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган"; }
                    else { smo = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""; }
                    // Each of the five blocks gets its own pos filter, its own starting row and
                    // freshly built query strings.
                    for (int i = 0; i <= 4; i++)
                    {
                        // None of the five ranges includes pos 24, 37, 51 or 57, so data for those
                        // positions never reaches the sheet.
                        if (i == 0) { a1 = "and (pos>=0 and pos<=23)"; }
                        if (i == 1) { a1 = "and (pos>=25 and pos<=36)"; }
                        if (i == 2) { a1 = "and (pos>=38 and pos<=50)"; }
                        if (i == 3) { a1 = "and (pos>=52 and pos<=56)"; }
                        if (i == 4) { a1 = "and (pos>=58 and pos<=62)"; }
                        
                        // The period is filtered by turning year and month into one month count,
                        // year*12 + month number. With textBox1 = 2015 and comboBox1 on its third
                        // item (index 2), the lower bound is 2015*12 + 3 = 24183, and a row with
                        // godV = 2015 and dataV = 3 gives the same number, so it is included. With
                        // no month selected the index is -1, and the bound equals December of the
                        // previous year. Non-numeric year text makes Convert.ToInt32 throw, which
                        // ends the export.
                        string b = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='"+smo+"') and (" + VidPom + ") and (PodVidPom=1)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // Avans queries sum every amount, negatives included. OkonchRasch queries
                        // such as b instead wrap the value in a CASE that drops amounts of zero or
                        // below. For amounts 200 and -50 at one pos, the CASE form returns 200 and
                        // a plain sum returns 150.
                        string c = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // Queries come in pairs: an OkonchRasch sum followed by an Avans sum with
                        // the same PodVidPom filter. The two results of a pair are written three
                        // columns apart, such as k+33 and k+36 for this PodVidPom=2 pair.
                        string d = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string e = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string f = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string g = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // PodVidPom 4, 5 and 6 are added together into one value per pos.
                        string n = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string o = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // This is a plain sum over PodVidPom 7 and 8, so negative amounts lower
                        // the total. It fills column k+83 when smo matches neither compared
                        // string, which is the case for the first insurer name.
                        string p = "select pos,sum(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string q = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // Replaces p in column k+83 for the second insurer name. It covers
                        // PodVidPom 9 only and keeps only positive amounts.
                        string r = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string s = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // The inner select groups by pos and amount, which collapses equal amounts
                        // at one pos before the outer sum. For example, amounts 100, 100 and 50 at
                        // pos 3 become rows (3,100) and (3,50) and add up to 150, not 250. There
                        // is no ORDER BY, so the pos order, and with it the sheet row each value
                        // lands on, is whatever order the server returns.
                        string t = "select pos,sum(OkonchRasch)\r\n                            from(\r\n                            select pos,(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + a1 + "\r\n                              group by pos,OkonchRasch)as qqq\r\n                            group by pos";
                        // Avans counterpart of t, with the same collapsing of equal amounts, but
                        // over PodVidPom 7 and 8 only.
                        string u = "SELECT pos,sum(Avans)\r\n                            from(\r\n                            select pos,Avans\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + a1 + "\r\n                              group by pos,Avans)as qqq\r\n                            group by pos";
                        // The v/w, x/y and z/aa pairs each select one PodVidPom value (12, 15 and
                        // 19). They are written to the column pairs k+93/k+96, k+103/k+106 and
                        // k+123/k+126.
                        string v = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string w = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string x = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string y = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string z = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string aa = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // Plain sum over PodVidPom 20 to 22; like p, it fills column k+133 for the
                        // first insurer name. ad (PodVidPom 23 only) serves the second name. af
                        // adds 23 to the range and collapses equal amounts the way t does.
                        string ab = "select pos,sum(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string ac = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string ad = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string ae = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string af = "select pos,sum(OkonchRasch)\r\n                            from(\r\n                            select pos,(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + a1 + "\r\n                              group by pos,OkonchRasch)as qqq\r\n                            group by pos";
                        string ag  = "SELECT pos,sum(Avans)\r\n                            from(\r\n                            select pos,Avans\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + a1 + "\r\n                              group by pos,Avans)as qqq\r\n                            group by pos";
                        // The PodVidPom=25 pair, written to columns k+143 and k+146.
                        string ah  = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string ai  = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // From here on, queries read other tables and filter on PodVidPomIng
                        // instead of PodVidPom, with no smo condition. Both passes of k therefore
                        // produce the same results for a block, and the second pass writes them
                        // again into the same fixed columns.
                        string aj  = "select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)\r\n                              FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=1)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // This query selects two sums, but only column index 1, the Stac sum, is
                        // copied. The VisTehnPom sum reaches the sheet through am instead.
                        string al  = "select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string am  = "select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string ao  = "select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)\r\n                              FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=3)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // aq, as and at read the same Disp table and differ only in PodVidPomIng
                        // (4, 5 and 6). They go to columns 81, 91 and 101.
                        string aq  = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=4)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string @as  = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=5)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string at  = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=6)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // au and aw read Profp with PodVidPomIng 8 and 9 and go to columns 121 and
                        // 131; ax reads CZ with PodVidPomIng 11 and goes to column 141.
                        string au  = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=8)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string aw  = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=9)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        string ax  = "select pos,sum(case when (CZ>0)then (CZ) else 0 end)\r\n                              FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID\r\n                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=11)" + a1 + "\r\n                              group by pos\r\n                              order by pos";
                        // Sheets uses one-based indexing, so index 1 is the first sheet. It is
                        // fetched again on every pass but always refers to the same sheet.
                        xlWorkSheet5 = (Excel._Worksheet)xlWorkBook5.Sheets[1];
                        // Written on every pass, so after both passes cell A3 holds the second
                        // insurer name.
                        xlWorkSheet5.Cells[3, 1] = smo;
                        // The title shows only the displayed text of comboBox1 and the start year.
                        // The end of the period is not written anywhere.
                        xlWorkSheet5.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";

                        // Only these two exact predicate strings set the tariff header in row 7
                        // and the total label in row 11, column 8. Any other VidPom leaves the
                        // template's text in those cells.
                        if (VidPom == "VidPom=1") { xlWorkSheet5.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ"; xlWorkSheet5.Cells[11, 8] = "ВСЕГО - основной  тариф"; }
                        if (VidPom == "VidPom=2") { xlWorkSheet5.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ"; xlWorkSheet5.Cells[11, 8] = "ВСЕГО - дополнительный  тариф"; }

                        // Opened here and closed at the end of the same iteration. Opening a
                        // SqlConnection that is already open throws, so the close at the end of
                        // each pass is what lets the next pass reach this point.
                        myConnection5.Open();

                        // Every result is copied the same way. f1 starts at the block's first row
                        // and moves down one row per record, and reader column 1 (the sum) goes
                        // into column j1. Because pos itself is not written, a pos with no data
                        // shifts every later value of the block up one row. For example, with i =
                        // 0 and k = 1 the lowest pos returned lands in row 17, column 24.
                        SqlCommand cmd = new SqlCommand(b, myConnection5);
                        // Each reader is closed before the next command runs. Without multiple
                        // active result sets, which this connection string does not enable, a
                        // SqlConnection allows only one open reader at a time.
                        SqlDataReader myReader5 = cmd.ExecuteReader();
                        int f1 = iStr[i];
                        int j1 = k + 23;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(c, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        // f1 is reset to the block start before each query. Without the reset, the
                        // next result would continue below the previous one instead of filling its
                        // own column from the top.
                        f1 = iStr[i];
                        j1 = k + 26;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(d, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        // The PodVidPom=2 pair starts here: d goes to column k+33 and e to column
                        // k+36.
                        j1 = k + 33;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        cmd = new SqlCommand(e, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 36;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        cmd = new SqlCommand(f, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        // f and g (PodVidPom 26) fill columns k+43 and k+46; n and o (PodVidPom
                        // 4–6) then fill columns k+53 and k+56.
                        j1 = k + 43;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        cmd = new SqlCommand(g, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 46;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        cmd = new SqlCommand(n, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 53;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        cmd = new SqlCommand(o, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 56;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        // Chooses the query for column k+83 by comparing smo with fixed strings.
                        // With the names assigned at the top of the outer loop, the second name (k
                        // = 1) matches the else-if and runs r. The first name (k = 0) matches
                        // neither and runs p.
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(t, myConnection5); }
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(r, myConnection5); }
                        else { cmd = new SqlCommand(p, myConnection5); }

                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 83;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();

                        // The same choice for the Avans column k+86: s runs for the second insurer
                        // name and q for the first. u is the query paired with t.
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(u, myConnection5); }
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(s, myConnection5); }
                        else { cmd = new SqlCommand(q, myConnection5); }
                        
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 86;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // v/w, x/y and z/aa run unconditionally, one after another, into their
                        // column pairs.
                        cmd = new SqlCommand(v, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 93;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(w, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 96;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(x, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 103;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(y, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 106;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(z, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 123;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(aa, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 126;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // Chooses the query for column k+133: ad for the second insurer name, ab
                        // for the first. af is paired with ag.
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(af, myConnection5); }
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(ad, myConnection5); }
                        else { cmd = new SqlCommand(ab, myConnection5); }

                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 133;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // Chooses the query for column k+136: ae for the second insurer name, ac
                        // for the first.
                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(ag, myConnection5); }
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { cmd = new SqlCommand(ae, myConnection5); }
                        else { cmd = new SqlCommand(ac, myConnection5); }
                    
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 136;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(ah, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 143;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(ai, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = k + 146;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // From here on, j1 is an absolute column that does not depend on k,
                        // because these queries have no smo filter. The columns used are 21, 31,
                        // 41, 51, 81, 91, 101, 121, 131 and 141.
                        cmd = new SqlCommand(aj, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 21;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // Stac sums for PodVidPomIng 2 go to column 31.
                        cmd = new SqlCommand(al, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 31;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // VisTehnPom sums for the same PodVidPomIng 2 rows go to column 41, next
                        // to the Stac column.
                        cmd = new SqlCommand(am, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 41;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(ao, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 51;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(aq, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 81;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(@as , myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 91;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(at, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 101;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(au, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 121;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(aw, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 131;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        cmd = new SqlCommand(ax, myConnection5);
                        myReader5 = cmd.ExecuteReader();
                        f1 = iStr[i];
                        j1 = 141;
                        while (myReader5.Read())
                        {
                            xlWorkSheet5.Cells[f1++, j1] = myReader5[1];
                        }
                        myReader5.Close();
                        // Closed here so that the next pass can reopen the connection. If any
                        // query throws earlier, control jumps to the catch block and this line
                        // never runs for that pass.
                        myConnection5.Close();
                      
                        // Visible makes the Excel window appear and UserControl hands it to the
                        // user, so Excel stays open after the program releases its reference. Both
                        // are set on every pass, so the window appears after the first block and
                        // keeps changing as later blocks are written.
                        xlApp5.Visible = true;
                        xlApp5.UserControl = true;
                    }
                }
               
                
            }
            catch (Exception er)
            {
                // Shows only the exception message, with a fixed caption. Values written before
                // the failure stay in the open workbook.
                System.Windows.Forms.MessageBox.Show(er.Message, "Ошибка");
                // Receives the Excel instance, which is still null if the Excel constructor was
                // the call that failed.
                CloseHidden(xlApp5);
            }
        }
	}
}
