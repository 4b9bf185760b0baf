/*
 * Fills a report sheet of an Excel template with SQL Server totals for one insurer. Excel31 starts
 * Excel through COM and opens the template from the application folder. It hands the workbook to
 * Excel3, then writes two column blocks into the second sheet, one for VidPom value 1 and one for
 * value 2. For each block it runs pairs of grouped queries, one over OkonchRasch rows and one over
 * Avans rows, each limited to the period chosen in the form's year boxes and month lists, and
 * copies each query's sums down a column starting at row 15. CreateSmoCommand builds every command
 * with the insurer name bound as @smo on one shared connection, which the loop opens and closes
 * once per block.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Excel = Microsoft.Office.Interop.Excel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        /// <summary>
        /// Exports the totals for the insurer named by smo into the template and leaves Excel open
        /// for the user. The start of the period comes from textBox1 and comboBox1 and the end from
        /// textBox2 and comboBox2. They are read again each time a query string is built. The
        /// VidPom filter inside the queries comes from the loop counter i.
        /// </summary>
        private void Excel31(string smo,string VidPom)
        {
            // Starts as null so that the catch block passes null to CloseHidden when Excel itself
            // could not be started.
            Excel.Application xlApp = null;
            Excel._Workbook xlWorkbook;
            Excel._Worksheet xlWorksheet;
            // Built from the server string and credentials held statically on Form2 and Form1. The
            // connection is only opened later, inside the loop, and Connect Timeout=5 makes each
            // Open give up after five seconds.
            SqlConnection c = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            try
            {
                // Creating the Application starts a separate Excel process through COM interop. It
                // stays hidden until Visible is set at the end of the first pass.
                xlApp = new Excel.Application();
                // The template is looked up next to the executable. A missing file throws here and
                // ends the export through the catch block before any query runs.
                xlWorkbook = xlApp.Workbooks.Open(Application.StartupPath + "\\Выгрузка_ОТиДТ.xls");
                // Excel3 receives the opened workbook first. Everything below writes into
                // Sheets[2] of that same workbook.
                Excel3(smo, VidPom,xlWorkbook);
                // i is the VidPom value pasted into every query and takes the values 1 and 2. j is
                // the column base of the block: 51 on the first pass and 102 on the second.
                int i = 1;
                int j = 51;
                // Two passes produce two blocks side by side. The highest offset used is j+58, so
                // the first block spans columns 63 to 109 and the second starts at column 114, and
                // the blocks never overlap.
                while(i<=2)
                {
                    // godV*12+dataV turns a year and a month into one month number, and the bounds
                    // are built the same way from the form, with the month being the list index
                    // plus one. A start of 2020 with the third month selected gives 2020*12+3 =
                    // 24243, and an end of 2020 with the fifth month gives 24245, so exactly three
                    // months match. This query sums only positive OkonchRasch values per pos for
                    // PodVidPom 1, so negative amounts count as zero.
                    string stri = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=1)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // Avans counterpart for the same period, insurer, VidPom and PodVidPom 1. It sums
                // Avans as stored, negatives included. Every OkonchRasch query below has such an
                // Avans twin, and each pair fills two adjacent columns.
                string stra = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=1)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // The following pairs repeat the same shape and differ only in PodVidPom: 2 here,
                // then 26, 4, 5 and 6. The numeric suffixes of the variable names do not follow
                // the PodVidPom values.
                string stri1 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=2)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra1 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=2)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // PodVidPom 26 pair; its results go to columns j+18 and j+19, ahead of the
                // PodVidPom 4 pair.
                string stri9 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=26)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra9 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=26)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stri2 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=4)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra2 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=4)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stri3 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=5)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra3 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=5)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stri4 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=6)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra4 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=6)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // Unlike the single-subtype queries, this one sums OkonchRasch as stored, so
                // negative amounts reduce the total. It covers PodVidPom 7 and 8 together and is
                // the default choice for the first combined column pair.
                string stri5 = "select pos,sum(OkonchRasch)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=7 or PodVidPom=8)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra5 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=7 or PodVidPom=8)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // PodVidPom 9 alone, positive values only. The second insurer comparison further
                // down picks it for the first combined column pair.
                string stri6 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=9)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra6 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=9)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // The inner select groups by pos and amount, so identical amounts repeated for one
                // pos collapse into one before the outer sum. For pos 3 with rows of 100, 100 and
                // 50, the inner set is 100 and 50 and the result is 150, where stri5 would give
                // 250. This variant covers PodVidPom 7, 8 and 9.
                string stri51 = "select pos,sum(OkonchRasch)\r\n" +
                            "from(\r\n"+
                            "select pos,(OkonchRasch)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)\r\n" +
                                "group by pos,OkonchRasch)as qqq\r\n" +
                             "group by pos";
                // Avans counterpart with the same collapsing of equal amounts per pos, but over
                // PodVidPom 7 and 8 only.
                string stra51 = "SELECT pos,sum(Avans)\r\n" +
                            "from(\r\n" +
                            "select pos,Avans\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=7 or PodVidPom=8)\r\n" +
                                "group by pos,Avans)as qqq\r\n" +
                             "group by pos";
                // Single-subtype, positive-only pairs resume: PodVidPom 12 here, then 15 and 19.
                string stri7 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=12)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra7 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=12)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stri8 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=15)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra8 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=15)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stri10 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=19)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra10 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=19)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // Plain sum over PodVidPom 20, 21 and 22, negatives included. It is the default
                // for the second combined column pair when neither insurer comparison matches.
                string stri11 = "select pos,sum(OkonchRasch)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra11 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // PodVidPom 23 alone, positive values only. The second insurer comparison picks it
                // for the second combined column pair.
                string stri20 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=23)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra20 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=23)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                // Collapses equal (pos, amount) pairs in the same way as stri51, over PodVidPom 20
                // to 23.
                string stri30 = "select pos,sum(OkonchRasch)\r\n" +
                            "from(\r\n" +
                            "select pos,(OkonchRasch)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)\r\n" +
                                "group by pos,OkonchRasch)as qqq\r\n" +
                             "group by pos";
                string stra30 = "SELECT pos,sum(Avans)\r\n" +
                            "from(\r\n" +
                            "select pos,Avans\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)\r\n" +
                                "group by pos,Avans)as qqq\r\n" +
                             "group by pos";
                // The last pair, PodVidPom 25, fills the two rightmost columns of the block, j+57
                // and j+58.
                string stri22 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)\r\n" +
                              "FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=25)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";
                string stra22 = "SELECT pos,sum(Avans)\r\n" +
                              "FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID\r\n" +
                              "where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (VidPom=" + i + ") and (PodVidPom=25)\r\n" +
                                "group by pos\r\n" +
                              "order by pos";

                // Sheets is indexed from 1 in Excel interop, so this is the workbook's second
                // sheet. The header cells below are rewritten with the same values on each pass.
                xlWorksheet = xlWorkbook.Sheets[2];
                xlWorksheet.Cells[3, 1] = smo;
                // The title is the name of the selected start month followed by the start year.
                // The end of the period is not written to the sheet here.
                xlWorksheet.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                xlWorksheet.Cells[7, 1] = "ОСНОВНОЙ и ДОПОЛНИТЕЛЬНЫЙ ТАРИФ";
                xlWorksheet.Cells[11, 8] = "ВСЕГО";
                // Opened at the start of each pass and closed at its end. The connection must be
                // closed when the loop comes round again, because Open on an already open
                // SqlConnection throws.
                c.Open();
                    // Every block follows the same steps: build the command, read the rows, write
                    // the sum column into successive rows from 15 down, then close the reader.
                    // Closing matters because a SqlConnection without multiple active result sets
                    // allows only one open reader, and the next ExecuteReader on c would throw.
                    SqlCommand cmda5 = CreateSmoCommand(stri, c, smo);
                    SqlDataReader nm = cmda5.ExecuteReader();
                    // pojv is the row and restarts at 15 for each query, and pojv1 is the column,
                    // here j+12. A value's row comes from the position of its pos group among the
                    // returned rows, not from the pos value. If a pos has no rows in one query,
                    // that query's later sums sit one row higher than in the other columns.
                    int pojv = 15;
                    int pojv1 = j + 12; 
                    while (nm.Read())
                    {
                        // Reader column 1 is the sum and is the only value written. The pos value
                        // in column 0 is not written to the sheet.
                        xlWorksheet.Cells[pojv++, pojv1] = nm[1];
                    }
                    nm.Close();

                    // Avans sums for PodVidPom 1 go one column to the right of the OkonchRasch
                    // sums, at j+13. Column j+14 is left untouched, and the later pairs leave gaps
                    // between them in the same way.
                    SqlCommand cmda4 = CreateSmoCommand(stra, c, smo);
                    SqlDataReader nm4 = cmda4.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 13;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    SqlCommand cmda = CreateSmoCommand(stri1, c, smo);
                    SqlDataReader nm5 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 15;
                    while (nm5.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm5[1];
                    }
                    nm5.Close();

                    SqlCommand cmda1 = CreateSmoCommand(stra1, c, smo);
                    SqlDataReader nm1 = cmda1.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 16;
                    while (nm1.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm1[1];
                    }
                    nm1.Close();

                    SqlCommand cmda8 = CreateSmoCommand(stri9, c, smo);
                    SqlDataReader nm8 = cmda8.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 18;
                    while (nm8.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm8[1];
                    }
                    nm8.Close();

                    SqlCommand cmda9 = CreateSmoCommand(stra9, c, smo);
                    SqlDataReader nm9 = cmda9.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 19;
                    while (nm9.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm9[1];
                    }
                    nm9.Close();

                    SqlCommand cmda2 = CreateSmoCommand(stri2, c, smo);
                    SqlDataReader nm2 = cmda2.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 24;
                    while (nm2.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm2[1];
                    }
                    nm2.Close();

                    SqlCommand cmda3 = CreateSmoCommand(stra2, c, smo);
                    SqlDataReader nm3 = cmda3.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 25;
                    while (nm3.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm3[1];
                    }
                    nm3.Close();

                    SqlCommand cmda30 = CreateSmoCommand(stri3, c, smo);
                    SqlDataReader nm30 = cmda30.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 27;
                    while (nm30.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm30[1];
                    }
                    nm30.Close();

                    SqlCommand cmda31 = CreateSmoCommand(stra3, c, smo);
                    SqlDataReader nm31 = cmda31.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 28;
                    while (nm31.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm31[1];
                    }
                    nm31.Close();

                    SqlCommand cmda32 = CreateSmoCommand(stri4, c, smo);
                    SqlDataReader nm32 = cmda32.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 30;
                    while (nm32.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm32[1];
                    }
                    nm32.Close();

                    SqlCommand cmda33 = CreateSmoCommand(stra4, c, smo);
                    SqlDataReader nm33 = cmda33.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 31;
                    while (nm33.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm33[1];
                    }
                    nm33.Close();
                    // Chooses the query for the first combined column pair by exact comparison of
                    // smo with two fixed strings. A match on the first string gives stri51
                    // (PodVidPom 7 to 9, equal amounts collapsed), a match on the second gives
                    // stri6 (PodVidPom 9 only), and any other insurer gets stri5 (PodVidPom 7 and
                    // 8).
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        cmda = CreateSmoCommand(stri51, c, smo);
                    }
                    else
                    {
                        if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            cmda = CreateSmoCommand(stri6, c, smo);
                        }
                        else
                        {
                            cmda = CreateSmoCommand(stri5, c, smo);
                        }
                    }
                    // nm5 and cmda are reused from the PodVidPom 2 block. That earlier reader is
                    // already closed, so a new reader can be opened on the same connection.
                    nm5 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 39;
                    while (nm5.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm5[1];
                    }
                    nm5.Close();

                    // The same three-way choice for the Avans column j+40: stra51, stra6 or stra5.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        cmda5 = CreateSmoCommand(stra51, c, smo);
                    }
                    else
                    {
                        if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            cmda5 = CreateSmoCommand(stra6, c, smo);
                        }
                        else
                        {
                            cmda5 = CreateSmoCommand(stra5, c, smo);
                        }
                    }
                    nm4 = cmda5.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 40;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    // Fixed pairs again for PodVidPom 12, 15 and 19, at column offsets 42/43,
                    // 45/46 and 51/52.
                    cmda = CreateSmoCommand(stri7, c, smo);
                    nm2 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 42;
                    while (nm2.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm2[1];
                    }
                    nm2.Close();

                    cmda5 = CreateSmoCommand(stra7, c, smo);
                    nm4 = cmda5.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 43;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    cmda = CreateSmoCommand(stri8, c, smo);
                    nm2 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 45;
                    while (nm2.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm2[1];
                    }
                    nm2.Close();

                    cmda5 = CreateSmoCommand(stra8, c, smo);
                    nm4 = cmda5.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 46;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    cmda = CreateSmoCommand(stri10, c, smo);
                    nm2 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 51;
                    while (nm2.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm2[1];
                    }
                    nm2.Close();

                    cmda5 = CreateSmoCommand(stra10, c, smo);
                    nm4 = cmda5.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 52;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    // Three-way choice for the second combined pair, columns j+54 and j+55. A
                    // match on the first string gives stri30 (PodVidPom 20 to 23 with equal
                    // amounts collapsed), a match on the second gives stri20 (PodVidPom 23 only),
                    // and any other insurer gets stri11 (PodVidPom 20 to 22).
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        cmda = CreateSmoCommand(stri30, c, smo);
                    }
                    else
                    {
                        if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            cmda = CreateSmoCommand(stri20, c, smo);
                        }
                        else
                        {
                            cmda = CreateSmoCommand(stri11, c, smo);
                        }
                    }
                    nm2 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 54;
                    while (nm2.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm2[1];
                    }
                    nm2.Close();

                    // The Avans side of the same choice: stra30, stra20 or stra11.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        cmda5 = CreateSmoCommand(stra30, c, smo);
                    }
                    else
                    {
                        if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            cmda5 = CreateSmoCommand(stra20, c, smo);
                        }
                        else
                        {
                            cmda5 = CreateSmoCommand(stra11, c, smo);
                        }
                    }
                    nm4 = cmda5.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 55;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    cmda = CreateSmoCommand(stri22, c, smo);
                    nm2 = cmda.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 57;
                    while (nm2.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm2[1];
                    }
                    nm2.Close();

                    cmda5 = CreateSmoCommand(stra22, c, smo);
                    nm4 = cmda5.ExecuteReader();
                    pojv = 15;
                    pojv1 = j + 58;
                    while (nm4.Read())
                    {
                        xlWorksheet.Cells[pojv++, pojv1] = nm4[1];
                    }
                    nm4.Close();

                    // Closing at the end of the pass lets the next pass call Open again on the
                    // same connection object.
                    c.Close();

                        // Excel is shown and handed to the user after the first pass, so the
                        // second block fills in while the window is visible. Nothing in this
                        // method saves or quits the workbook.
                        xlApp.Visible = true;
                        xlApp.UserControl = true;
                        i++;
                        // Moves the column base by 51, from 51 to 102, so the second pass writes
                        // 51 columns further right.
                        j = j + 51;
                    
                }
            }
            catch (Exception ex)
            {
                // Any failure (bad year text, a missing template, SQL or COM errors) ends the
                // export with only a message box. A workbook not yet shown is closed with Excel.
                MessageBox.Show(ex.Message, "Ошибка");
                CloseHidden(xlApp);
            }
        }

        private static SqlCommand CreateSmoCommand(string query, SqlConnection connection, string smo)
        {
            SqlCommand command = new SqlCommand(query, connection);
            command.Parameters.AddWithValue("@smo", smo);
            return command;
        }

    }
}
