/*
 * Fills the first sheet of an already open Excel workbook with payment totals for one smo, read
 * from SQL Server. Thirty-two query strings are built first. Each one sums either OkonchRasch or
 * Avans per pos over a range of months taken from two year text boxes and two month combo boxes,
 * and filters by smo, by the caller's VidPom condition and by one or more PodVidPom codes. The
 * queries then run one at a time on a single connection. Each result set is written down one
 * column starting at row 15, and OkonchRasch and Avans results go into adjacent column pairs.
 * Errors raised after the queries are built are shown in a message box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        private void Excel3(string smo, string VidPom, Microsoft.Office.Interop.Excel._Workbook oWB)
        {
            // The period filter turns year and month into one month count, year*12+month. Month is
            // the combo box index plus one. For example, textBox1 "2020" with comboBox1 index 2
            // gives 2020*12+3 = 24243. Rows match when godV*12+dataV is at least that value and at
            // most the same figure built from textBox2 and comboBox2, so both ends count.
            // Convert.ToInt32 runs here, before the try block. Non-numeric year text therefore
            // throws to the caller instead of reaching the message box.
            string select1 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=1)
                              group by pos
                              order by pos";
            // Avans query for the same period, smo and VidPom, with PodVidPom 1. It sums Avans as
            // stored, so negative values reduce the total. Its results go in the column next to
            // select1's results.
            string select2 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=1)
                              group by pos
                              order by pos";
            // Same positive-only OkonchRasch sum as select1, with PodVidPom 2 in place of 1.
            string select3 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=2)
                              group by pos
                              order by pos";
            // Avans counterpart of select3, with PodVidPom 2.
            string select4 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=2)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 26. It fills the third column pair, even
            // though the code number is higher than those used later.
            string select5 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=26)
                              group by pos
                              order by pos";
            string select6 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=26)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 4. The file has no query for PodVidPom
            // 3.
            string select7 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=4)
                              group by pos
                              order by pos";
            string select8 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=4)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 5. Its Avans counterpart is select10.
            string select9 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=5)
                              group by pos
                              order by pos";
            string select10 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=5)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 6. Its Avans counterpart is select12.
            string select11 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=6)
                              group by pos
                              order by pos";
            string select12 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=6)
                              group by pos
                              order by pos";
            // Unlike the positive-only queries, this one sums OkonchRasch as stored, negatives
            // included. It covers PodVidPom 7 and 8 together. It is the fallback choice when smo
            // matches neither literal in the first branch test.
            string select13 = @"select pos,sum(OkonchRasch)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=7 or PodVidPom=8)
                              group by pos
                              order by pos";
            // Avans sum over PodVidPom 7 and 8. It is the fallback pair of select13.
            string select14 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=7 or PodVidPom=8)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 9 alone. It is used only when smo equals
            // the second literal in the branch tests.
            string select15 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=9)
                              group by pos
                              order by pos";
            // Avans sum for PodVidPom 9 alone. It is used in the same case as select15.
            string select16 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=9)
                              group by pos
                              order by pos";
            // The inner query groups by pos and OkonchRasch, so equal amounts within one pos
            // collapse to a single row before the outer sum. For example, amounts 100, 100 and 50
            // for one pos total 150, not 250. It covers PodVidPom 7, 8 and 9, and negative amounts
            // are summed too.
            string select17 = @"select pos,sum(OkonchRasch)
                            from(
                            select pos,(OkonchRasch)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)
                              group by pos,OkonchRasch)as qqq
                            group by pos";
            // Inner grouping by pos and Avans collapses equal Avans amounts within a pos before
            // summing, as in select17. This one covers only PodVidPom 7 and 8.
            string select18 = @"SELECT pos,sum(Avans)
                            from(
                            select pos,Avans
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=7 or PodVidPom=8)
                              group by pos,Avans)as qqq
                            group by pos";
            // Positive-only OkonchRasch sum for PodVidPom 12.
            string select19 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=12)
                              group by pos
                              order by pos";
            // Avans sum for PodVidPom 12.
            string select20 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=12)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 15.
            string select21 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=15)
                              group by pos
                              order by pos";
            // Avans sum for PodVidPom 15.
            string select22 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=15)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 19.
            string select23 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=19)
                              group by pos
                              order by pos";
            // Avans sum for PodVidPom 19.
            string select24 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=19)
                              group by pos
                              order by pos";
            // Sums OkonchRasch as stored, negatives included, over PodVidPom 20, 21 and 22. It is
            // the fallback choice for the column 54 group.
            string select25 = @"select pos,sum(OkonchRasch)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)
                              group by pos
                              order by pos";
            // Avans sum over PodVidPom 20, 21 and 22. It is the fallback choice for column 55.
            string select26 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)
                              group by pos
                              order by pos";
            // Positive-only OkonchRasch sum for PodVidPom 23. It is chosen for column 54 only when
            // smo equals the second literal.
            string select27 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=23)
                              group by pos
                              order by pos";
            // Avans sum for PodVidPom 23. It is chosen for column 55 in the same case as select27.
            string select28 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=23)
                              group by pos
                              order by pos";
            // Collapses equal OkonchRasch amounts within each pos before summing, over PodVidPom
            // 20 to 23. Like select17, it has no ORDER BY.
            string select29 = @"select pos,sum(OkonchRasch)
                            from(
                            select pos,(OkonchRasch)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)
                              group by pos,OkonchRasch)as qqq
                            group by pos";
            // Collapses equal Avans amounts within each pos before summing, over PodVidPom 20 to
            // 23.
            string select30 = @"SELECT pos,sum(Avans)
                            from(
                            select pos,Avans
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)
                              group by pos,Avans)as qqq
                            group by pos";

            // Positive-only OkonchRasch sum for PodVidPom 25. It feeds the last column pair.
            string select31 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=25)
                              group by pos
                              order by pos";
            // Avans sum for PodVidPom 25.
            string select32 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + @") and (PodVidPom=25)
                              group by pos
                              order by pos";

            _Worksheet oSheet;

            // The connection string joins Form2.Server with the FinMon_ catalog, the login and
            // password held by Form1, and a 5-second connect timeout. The using block disposes the
            // connection even when the catch path runs.
            using (SqlConnection oConn = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;"))
            {
                // Sheet writes, the connection open and all queries sit inside this try. Any
                // failure stops the remaining columns, but cells already written stay in the
                // workbook.
                try
                {
                    // Excel collections are 1-based, so index 1 is the first sheet of the
                    // workbook.
                    oSheet = oWB.Sheets[1];

                    // Cells takes row then column. Row 3, column 1 receives the raw smo text.
                    oSheet.Cells[3, 1] = smo;
                    // The period label uses only the start month name and start year, not the end
                    // of the range. The char separator concatenates because the left operand is
                    // already a string.
                    oSheet.Cells[1, 1] = comboBox1.Text.ToString() + ' ' + textBox1.Text + @" года";
                    // Fixed header texts. One label goes at row 7, column 1, and another at row
                    // 11, column 8.
                    oSheet.Cells[7, 1] = "ОСНОВНОЙ и ДОПОЛНИТЕЛЬНЫЙ ТАРИФ";
                    oSheet.Cells[11, 8] = "ВСЕГО";

                    // The connection opens after the headers are written. A connection failure
                    // therefore leaves the headers in place and then shows the error message.
                    oConn.Open();
                    SqlCommand oCmd = new SqlCommand(select1, oConn);
                    // Each new SqlCommand has its own empty parameter collection, so @smo is added
                    // again for every query.
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    SqlDataReader oReader = oCmd.ExecuteReader();

                    // Data rows start at row 15 and fill downward, one row per returned pos. A
                    // value's row is its rank among the pos values returned, not the pos number
                    // itself. If a pos has no matching data, every later value moves up one row.
                    int i = 15;
                    // Column 12 is column L in Excel. The OkonchRasch result of each pair goes
                    // here, and the matching Avans result goes in the next column.
                    int j = 12;

                    while (oReader.Read())
                    {
                        // Index 1 is the summed column. Index 0, the pos value, is only used for
                        // ordering and is not written.
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    // The reader must be closed before the next ExecuteReader on this connection,
                    // because a SqlConnection allows one open reader at a time by default.
                    oReader.Close();

                    oCmd = new SqlCommand(select2, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    // The row counter resets to 15 for each query, so every column lines up
                    // against the same pos rows.
                    i = 15;
                    j = 13;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select3, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    // Column 14 is skipped here, and each later pair also leaves a gap before it.
                    // Any cells in those gaps are left as they are.
                    j = 15;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select4, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 16;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select5, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    // The PodVidPom 26 pair lands in columns 18 and 19.
                    j = 18;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select6, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 19;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select7, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    // The PodVidPom 4 pair lands in columns 24 and 25.
                    j = 24;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select8, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 25;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select9, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    // The PodVidPom 5 pair lands in columns 27 and 28.
                    j = 27;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select10, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 28;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select11, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    // The PodVidPom 6 pair lands in columns 30 and 31.
                    j = 30;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select12, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 31;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // This is a three-way choice for column 39. If smo equals the first literal,
                    // taken as a whole, it gets the deduplicated sum over PodVidPom 7 to 9. If smo
                    // equals the second literal, it gets PodVidPom 9 alone. Any other smo gets the
                    // plain sum over 7 and 8. The same test is repeated before columns 40, 54 and
                    // 55, and the four tests must stay identical so each OkonchRasch column
                    // matches its Avans column.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select17, oConn);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select15, oConn);
                    }
                    else
                    {
                        oCmd = new SqlCommand(select13, oConn);
                    }
                    // The parameter is added after the branch so that whichever query was chosen
                    // gets @smo.
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    // Columns 32 to 38 are not written by this method.
                    j = 39;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // Same smo test as for column 39. It picks the matching Avans query for column
                    // 40: select18, select16 or select14.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select18, oConn);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select16, oConn);
                    }
                    else
                    {
                        oCmd = new SqlCommand(select14, oConn);
                    }
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 40;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // The PodVidPom 12 pair fills columns 42 and 43.
                    oCmd = new SqlCommand(select19, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 42;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select20, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 43;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // The PodVidPom 15 pair fills columns 45 and 46.
                    oCmd = new SqlCommand(select21, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 45;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select22, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 46;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // The PodVidPom 19 pair fills columns 51 and 52. Columns 47 to 50 are left
                    // untouched.
                    oCmd = new SqlCommand(select23, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 51;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select24, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 52;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // Same three-way smo test, applied to the PodVidPom 20 to 23 group for column
                    // 54. The first literal gets the deduplicated 20–23 sum, the second gets 23
                    // alone, and any other smo gets the plain 20–22 sum.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select29, oConn);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select27, oConn);
                    }
                    else
                    {
                        oCmd = new SqlCommand(select25, oConn);
                    }
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 54;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // Avans side of the column 54 choice: select30, select28 or select26, chosen
                    // by the same literals.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select30, oConn);
                    }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                    {
                        oCmd = new SqlCommand(select28, oConn);
                    }
                    else
                    {
                        oCmd = new SqlCommand(select26, oConn);
                    }
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 55;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // The last pair, PodVidPom 25, fills columns 57 and 58.
                    oCmd = new SqlCommand(select31, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 57;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    oCmd = new SqlCommand(select32, oConn);
                    oCmd.Parameters.AddWithValue("@smo", smo);
                    oReader = oCmd.ExecuteReader();

                    i = 15;
                    j = 58;

                    while (oReader.Read())
                    {
                        oSheet.Cells[i++, j] = oReader[1];
                    }
                    oReader.Close();

                    // The explicit close is reached only on success. On an error, the using
                    // block's dispose closes the connection instead.
                    oConn.Close();
                }
                catch (Exception ex)
                {
                    // The exception message is shown in a modal box with a fixed title, and the
                    // method then returns normally. The caller cannot tell the sheet is
                    // incomplete.
                    MessageBox.Show(ex.Message, @"Ошибка");
                }
            }
        }
    }
}
