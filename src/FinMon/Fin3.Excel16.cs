/*
 * Fills an Excel report from the FinMon_ database. The single method opens a template workbook and
 * makes five passes over the position ranges. Each pass builds a fixed set of grouped SQL queries
 * and writes each sum into the first sheet. The month window comes from two year text boxes and
 * two month combo boxes, folded into one month count so that it can span a year end. Each result
 * row goes to the block's start row plus its pos minus RangeStart for that block, in a column
 * fixed per query. Excel is shown after a block is written, and any exception shows a message box
 * and hands the Excel instance to CloseHidden.
 */
namespace FinMon
{
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class Fin3 : Form
    {
        /// <summary>
        /// Fills the first sheet of the report template with final-settlement and advance totals
        /// per position, one block of rows per position range, for the month range picked on the
        /// form. Each query is sent to the server as built text, and each result row goes into the
        /// sheet at the row of its position. Any exception, whether from parsing the year
        /// boxes, opening the template, connecting or running a query, ends the fill and is shown
        /// to the user as a message box.
        /// </summary>
        private void Excel16(string smo, string VidPom)
        {
            // Holds the extra SQL condition that limits pos to the current block's range. It is
            // set at the start of each pass and appended to every query built in that pass.
            string str = "";
            // First sheet row of each of the five blocks, indexed by the loop counter: 17, 42, 55,
            // 69 and 75 in decimal. A result row lands at this row plus its pos minus RangeStart
            // for the same block.
            int[] numArray = new int[] { 0x11, 0x2a, 0x37, 0x45, 0x4b };
            // The connection string joins the server part kept on Form2 with the login and
            // password kept on Form1, against the FinMon_ catalog with a 5-second connect timeout.
            // Creating the object does not connect; the connection is opened inside the loop.
            SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Starts as null so that the catch block can pass it on even when creating Excel
            // itself throws.
            Microsoft.Office.Interop.Excel.Application application = null;
            try
            {
                // A new Excel instance starts hidden and becomes visible only once a block has
                // been written.
                application = new Microsoft.Office.Interop.Excel.Application();
                // The template is opened from the application's startup folder, with every
                // optional argument of Open passed as Type.Missing. A missing file throws here and
                // goes straight to the catch block before any query runs.
                Microsoft.Office.Interop.Excel._Workbook workbook = application.Workbooks.Open(Application.StartupPath + @"\Выгрузка_СМОиИ_ОТилиДТ.xls", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The incoming smo argument is replaced. This text holds a closing quote, then or
                // smo=, then an opening quote, so inside (smo='...') it forms a condition that
                // matches rows of either of the two named branches. The same text is written to
                // the sheet and compared in the branch tests below.
                smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
                // Five passes, one per position range and per entry of numArray. Each pass writes
                // one block of rows to the same sheet.
                for (int i = 0; i <= 4; i++)
                {
                    // The ranges 0-23, 25-36, 38-50, 52-56 and 58-62 leave positions 24, 37, 51
                    // and 57 out of every query. The condition text begins with and and is glued
                    // right after a closing parenthesis, which SQL accepts without a space.
                    if (i == 0)
                    {
                        str = "and (pos>=0 and pos<=23)";
                    }
                    if (i == 1)
                    {
                        str = "and (pos>=25 and pos<=36)";
                    }
                    if (i == 2)
                    {
                        str = "and (pos>=38 and pos<=50)";
                    }
                    if (i == 3)
                    {
                        str = "and (pos>=52 and pos<=56)";
                    }
                    if (i == 4)
                    {
                        str = "and (pos>=58 and pos<=62)";
                    }
                    // Months are compared as year*12+month so that the window can cross a year
                    // end. For example, year 5 with the third month picked (index 2) gives 5*12+3
                    // = 63, and year 6 with the first month gives 73, so a row with godV 5 and
                    // dataV 11 scores 71 and falls inside. A year box that is not a number makes
                    // Convert.ToInt32 throw before the first query runs. This query sums only
                    // positive final-settlement amounts for PodVidPom 1, so amounts of 100 and -30
                    // give 100.
                    string cmdText = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Sums advances under the same filter as the settlement query above and is
                    // written one column to its right. Unlike most settlement queries, it does not
                    // drop negative amounts.
                    string str3 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=1)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // The same positive-only settlement sum, restricted to PodVidPom 2.
                    string str4 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Advances for PodVidPom 2, paired with the query above.
                    string str5 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=2)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive-only settlement for PodVidPom 26; the next query reads advances for
                    // the same code.
                    string str6 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str7 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=26)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Sums positive settlement across PodVidPom 4, 5 and 6 together, so one cell
                    // per position holds the total of all three codes.
                    string str14 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str15 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Plain sum of settlement for PodVidPom 7 and 8 without the positive-only
                    // filter, so amounts of 100 and -30 give 70. It is used only when smo matches
                    // neither value in the branch tests below.
                    string str16 = "select pos,sum(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Advance counterpart of the query above, chosen under the same branch rule.
                    string str17 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive-only settlement for PodVidPom 9 alone. It is picked when smo equals
                    // the second branch name by itself.
                    string str18 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str19 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=9)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // The inner query groups by pos and amount, so identical amounts for one
                    // position are counted once before the outer sum. For example, amounts of 100,
                    // 100 and 50 give 150, not 250. This query orders by pos, and it adds
                    // PodVidPom 9 to the 7/8 set.
                    string str20 = "select pos,sum(OkonchRasch)\r\n                            from(\r\n                            select pos,(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + str + "\r\n                              group by pos,OkonchRasch)as qqq\r\n                            group by pos\r\n                            order by pos";
                    // This query collapses duplicate Avans amounts per position in the same way as
                    // the query above. It covers PodVidPom 7, 8 and 9.
                    string str21 = "SELECT pos,sum(Avans)\r\n                            from(\r\n                            select pos,Avans\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + str + "\r\n                              group by pos,Avans)as qqq\r\n                            group by pos\r\n                            order by pos";
                    // Positive-only settlement for PodVidPom 12, written to column 51.
                    string str22 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Advances for PodVidPom 12, written to column 52.
                    string str23 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=12)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive-only settlement for PodVidPom 15 goes to column 56; the next query
                    // reads the matching advances into column 57.
                    string str24 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str25 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=15)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // PodVidPom 19: settlement goes to column 66, and the advances from the next
                    // query go to column 67.
                    string str26 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str27 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=19)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Plain settlement sum over PodVidPom 20, 21 and 22, with negatives included.
                    // Like the 7/8 query, it is used when smo matches neither named value.
                    string str28 = "select pos,sum(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str29 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive-only settlement for PodVidPom 23 alone, picked when smo is the
                    // second branch name by itself.
                    string str30 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str31 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=23)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Covers PodVidPom 20 to 23 and, like the 7/8/9 query, sums only distinct
                    // amounts per position. Two rows of 200 and one row of 80 at one pos give 280.
                    // It is picked for the combined smo value.
                    string str32 = "select pos,sum(OkonchRasch)\r\n                            from(\r\n                            select pos,(OkonchRasch)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + str + "\r\n                              group by pos,OkonchRasch)as qqq\r\n                            group by pos\r\n                            order by pos";
                    // Advance version of the query above, with the same per-position collapse of
                    // equal amounts.
                    string str33 = "SELECT pos,sum(Avans)\r\n                            from(\r\n                            select pos,Avans\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + str + "\r\n                              group by pos,Avans)as qqq\r\n                            group by pos\r\n                            order by pos";
                    // Positive-only settlement for PodVidPom 25 goes to column 76; the next query
                    // reads the matching advances into column 77.
                    string str34 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str35 = "SELECT pos,sum(Avans)\r\n                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + " and (smo='" + smo + "') and (" + VidPom + ") and (PodVidPom=25)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // From here on, the queries read other table pairs and filter on PodVidPomIng
                    // instead of PodVidPom. They carry no smo condition, so their sums cover every
                    // branch. This one sums positive Ambul amounts for code 1.
                    string str36 = "select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)\r\n                              FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=1)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Returns two sums, Stac and VisTehnPom, for code 2, but the write loop reads
                    // only the first of them. VisTehnPom is fetched again by the next query for
                    // its own column.
                    string str38 = "select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive VisTehnPom for the same code-2 Stac rows, written to column 25.
                    string str39 = "select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)\r\n                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=2)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive DnSt amounts for code 3, written to column 30.
                    string str41 = "select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)\r\n                              FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=3)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Three Disp queries follow for codes 4, 5 and 6. They have the same shape
                    // with only the code changed and go to columns 45, 50 and 55.
                    string str43 = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=4)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str45 = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=5)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str46 = "select pos,sum(case when (Disp>0)then (Disp) else 0 end)\r\n                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=6)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Profp for code 8 goes to column 65, and the same query for code 9 goes to
                    // column 70.
                    string str47 = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=8)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    string str49 = "select pos,sum(case when (Profp>0)then (Profp) else 0 end)\r\n                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=9)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // Positive CZ amounts for code 11 go to column 75, the last column written in
                    // each block.
                    string str50 = "select pos,sum(case when (CZ>0)then (CZ) else 0 end)\r\n                              FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID\r\n                              where godV*12+dataV>=" + ((Convert.ToInt32(this.textBox1.Text) * 12) + (this.comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + ((Convert.ToInt32(this.textBox2.Text) * 12) + (this.comboBox2.SelectedIndex + 1)) + "  and (" + VidPom + ") and (PodVidPomIng=11)" + str + "\r\n                              group by pos\r\n                              order by pos";
                    // The first sheet is fetched again on each pass; every block and header goes
                    // to that one sheet.
                    Microsoft.Office.Interop.Excel._Worksheet worksheet = (Microsoft.Office.Interop.Excel._Worksheet)workbook.Sheets[1];
                    // Row 3, column 1 gets the current smo text. It is rewritten on each pass with
                    // the same value.
                    worksheet.Cells[3, 1] = smo;
                    // The title shows only the start month and year; the end of the window is not
                    // written anywhere on the sheet.
                    worksheet.Cells[1, 1] = this.comboBox1.Text.ToString() + " " + this.textBox1.Text + " года";
                    // VidPom is both an SQL condition inserted into every query and a key compared
                    // here by exact text. Any value other than these two leaves the template's own
                    // labels in row 7 and at row 11, column 8.
                    if (VidPom == "VidPom=1")
                    {
                        worksheet.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ";
                        worksheet.Cells[11, 8] = "ВСЕГО - основной  тариф";
                    }
                    if (VidPom == "VidPom=2")
                    {
                        worksheet.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ";
                        worksheet.Cells[11, 8] = "ВСЕГО - дополнительный  тариф";
                    }
                    // The connection is opened at the start of each pass and closed at its end so
                    // that the next pass can open it again. Opening a connection that is already
                    // open would throw.
                    connection.Open();
                    SqlCommand command = new SqlCommand(cmdText, connection);
                    // Each reader is closed before the next command runs on the same connection. A
                    // SqlConnection without multiple active result sets allows only one open
                    // reader at a time.
                    SqlDataReader reader = command.ExecuteReader();
                    // Each row is placed by its pos, counted from the start of the range, so a
                    // position with no data leaves its own row empty.
                    int num2 = numArray[i];
                    // Column 16 holds settlement for PodVidPom 1, and the matching advance goes to
                    // column 17, one to the right.
                    int num3 = 0x10;
                    while (reader.Read())
                    {
                        // Each pos appears at most once, because every query groups by it, so each
                        // cell is written once per query. The range condition keeps pos inside the
                        // block. A null pos makes Convert.ToInt32 throw, which ends the whole
                        // fill.
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str3, connection);
                    reader = command.ExecuteReader();
                    // num2 is reset to the block's start row before every query; only the column
                    // changes from query to query.
                    num2 = numArray[i];
                    // Advances go to column 17, beside the settlement column.
                    num3 = 0x11;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str4, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 21 and 22 hold settlement and advance for PodVidPom 2.
                    num3 = 0x15;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str5, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x16;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str6, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 26 and 27 hold the PodVidPom 26 pair.
                    num3 = 0x1a;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str7, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x1b;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str14, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 31 and 32 hold the combined totals for PodVidPom 4, 5 and 6.
                    num3 = 0x1f;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str15, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x20;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    // Picks one of three settlement queries for column 46 by exact match on smo.
                    // The combined two-branch text selects the query over codes 7, 8 and 9 with
                    // equal amounts collapsed. The second branch name by itself selects code 9
                    // only, and any other value selects the plain 7 and 8 sum.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str20, connection);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str18, connection);
                    }
                    else
                    {
                        command = new SqlCommand(str16, connection);
                    }
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Column 46 takes settlement from whichever variant was chosen above.
                    num3 = 0x2e;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    // The same three-way choice is made for the advance side, so both cells of a
                    // row come from matching code sets.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str21, connection);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str19, connection);
                    }
                    else
                    {
                        command = new SqlCommand(str17, connection);
                    }
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Column 47 takes the advances that pair with column 46.
                    num3 = 0x2f;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str22, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 51 and 52 hold the PodVidPom 12 pair.
                    num3 = 0x33;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str23, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x34;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str24, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 56 and 57 hold the PodVidPom 15 pair.
                    num3 = 0x38;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str25, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x39;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str26, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 66 and 67 hold the PodVidPom 19 pair.
                    num3 = 0x42;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str27, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x43;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    // A three-way choice for column 71. The combined text takes the collapsed sum
                    // over codes 20 to 23, the second branch name by itself takes code 23, and any
                    // other value takes the plain sum over codes 20 to 22.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str32, connection);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str30, connection);
                    }
                    else
                    {
                        command = new SqlCommand(str28, connection);
                    }
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x47;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    // Advance side of the same choice, written to column 72.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str33, connection);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        command = new SqlCommand(str31, connection);
                    }
                    else
                    {
                        command = new SqlCommand(str29, connection);
                    }
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x48;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str34, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Columns 76 and 77 hold the PodVidPom 25 pair.
                    num3 = 0x4c;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str35, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x4d;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str36, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Ambul totals go to column 15, to the left of the settlement columns.
                    num3 = 15;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str38, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Column 20 gets the Stac sum, which is the first value of the two-sum query.
                    num3 = 20;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str39, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Column 25 gets VisTehnPom from its own query.
                    num3 = 0x19;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str41, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // DnSt goes to column 30.
                    num3 = 30;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str43, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Disp code 4 goes to column 45, and codes 5 and 6 follow in columns 50 and
                    // 55.
                    num3 = 0x2d;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str45, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 50;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str46, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 0x37;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str47, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // Profp code 8 goes to column 65, and code 9 goes to column 70.
                    num3 = 0x41;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str49, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    num3 = 70;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    command = new SqlCommand(str50, connection);
                    reader = command.ExecuteReader();
                    num2 = numArray[i];
                    // CZ goes to column 75.
                    num3 = 0x4b;
                    while (reader.Read())
                    {
                        worksheet.Cells[(num2 + Convert.ToInt32(reader[0])) - RangeStart[i], num3] = reader[1];
                    }
                    reader.Close();
                    // Closing here lets the next pass open the connection again.
                    connection.Close();
                    // Excel is shown and handed to the user once the first block is written, so
                    // later blocks fill in while it is visible. UserControl keeps the instance
                    // running after the program lets go of it.
                    application.Visible = true;
                    application.UserControl = true;
                }
            }
            catch (Exception exception)
            {
                // The message reports only the error text. Any cells written before the failure
                // stay in the workbook if it is already shown; else it is closed with the hidden
                // Excel instance.
                MessageBox.Show(exception.Message, "Ошибка");
                CloseHidden(application);
            }
        }
    }
}
