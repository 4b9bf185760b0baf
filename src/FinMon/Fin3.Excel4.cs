/*
 * Fills the first worksheet of a given Excel workbook with per-position totals of final
 * settlements and advances for one filter value over a month range chosen on the form. About two
 * dozen SQL texts are built first, each restricted to one sub-type or group of sub-types; they
 * share the same month window and the same caller-supplied condition. One connection then runs
 * them one after another, each with its own @smo parameter, and every result set is written down a
 * fixed worksheet column starting at row 15. For each sub-type, final totals go in one column and
 * advances in the next. For two sub-type groups, the query is picked by comparing the filter value
 * against fixed literals. Any exception raised after the queries are built ends in a message box
 * instead of propagating.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;


namespace FinMon
{
    public partial class Fin3 : Form
    {
        private void Excel4(string smo, string VidPom, Microsoft.Office.Interop.Excel._Workbook oWB)
        {
            // Months are compared as a single number, year*12+month, so a range can cross a year
            // boundary. The combo index is zero-based, hence the +1. Example: start "2020" with
            // index 2 gives 2020*12+3 = 24243, and end "2020" with index 11 gives 24252, so rows
            // with godV 2020 and dataV 3 through 12 pass. The CASE keeps only positive settlement
            // amounts: rows of 100, -30 and 50 for one pos sum to 150, not 120. This query covers
            // sub-type 0.
            string final0 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=0)" + @"
                              group by pos
                              order by pos";
            // Advance totals for sub-type 0 over the same month window. Unlike the
            // final-settlement query, Avans is summed as stored, so negative values reduce the
            // total.
            string advance0 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=0)" + @"
                              group by pos
                              order by pos";
            // Same shape as final0 but for sub-type 1; its totals land in column 13 (M). Every
            // Convert.ToInt32 here runs before the try block, so a non-numeric year in either text
            // box throws FormatException out of Excel4 to its caller.
            string final1 = @"select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=1)" + @"
                              group by pos
                              order by pos";
            // Sub-type 1 advances, written later to column 14 (N), next to the matching final
            // totals.
            string advance1 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=1)" + @"
                              group by pos
                              order by pos";
            // Sub-type 2 positive-only final totals, destined for column 16 (P).
            string final2 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=2)" + @"
                              group by pos
                              order by pos";
            // Sub-type 2 advances, destined for column 17 (Q).
            string advance2 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=2)" + @"
                              group by pos
                              order by pos";
            // Sub-type 26 positive-only final totals, destined for column 19 (S). The sheet order
            // does not follow the numeric order of the sub-types.
            string final26 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=26)" + @"
                              group by pos
                              order by pos";
            // Sub-type 26 advances, destined for column 20 (T).
            string advance26 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=26)" + @"
                              group by pos
                              order by pos";
            // Sub-type 4 positive-only final totals, destined for column 25 (Y).
            string final4 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=4)" + @"
                              group by pos
                              order by pos";
            // Sub-type 4 advances, destined for column 26 (Z).
            string advance4 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=4)" + @"
                              group by pos
                              order by pos";
            // Sub-type 5 positive-only final totals, destined for column 28 (AB).
            string final5 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=5)" + @"
                              group by pos
                              order by pos";
            // Sub-type 5 advances, destined for column 29 (AC).
            string advance5 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=5)" + @"
                              group by pos
                              order by pos";
            // Sub-type 6 positive-only final totals, destined for column 31 (AE).
            string final6 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=6)" + @"
                              group by pos
                              order by pos";
            // Sub-type 6 advances, destined for column 32 (AF).
            string advance6 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=6)" + @"
                              group by pos
                              order by pos";
            // Sub-types 7 and 8 are summed together, and this query has no CASE, so negative
            // settlements count. Rows of 100 and -20 for a pos give 80 here, where a positive-only
            // query would give 100. This is the default choice for column 40.
            string final7to8 = "select pos,sum(OkonchRasch)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + @"
                              group by pos
                              order by pos";
            // Advances for sub-types 7 and 8 together; the default choice for column 41.
            string advance7to8 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + @"
                              group by pos
                              order by pos";
            // Sub-type 9 alone, positive-only; chosen for column 40 only when smo equals the
            // second literal tested below.
            string final9 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=9)" + @"
                              group by pos
                              order by pos";
            // Sub-type 9 advances alone; chosen for column 41 under the same condition as final9.
            string advance9 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=9)" + @"
                              group by pos
                              order by pos";
            // The inner query groups by pos and amount, so each distinct amount counts once per
            // pos before the outer sum. Example: rows of 100, 100 and 50 for pos 3 collapse to 100
            // and 50, giving 150 instead of 250. Sub-types 7, 8 and 9 are all included, negatives
            // are kept, and there is no ORDER BY, so rows come back in whatever order the server
            // produces.
            string finalDistinct7to9 = "select pos,sum(OkonchRasch)" + @"
                            from(
                            select pos,(OkonchRasch)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + @"
                              group by pos,OkonchRasch)as qqq
                            group by pos";
            // Same de-duplication for advances, but it covers only sub-types 7 and 8, unlike its
            // final-settlement counterpart, which also includes 9. It has no ORDER BY either.
            string advanceDistinct7to8 = @"SELECT pos,sum(Avans)
                            from(
                            select pos,Avans
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + @"
                              group by pos,Avans)as qqq
                            group by pos";
            // Sub-type 12 positive-only final totals, destined for column 43 (AQ).
            string final12 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=12)" + @"
                              group by pos
                              order by pos";
            // Sub-type 12 advances, destined for column 44 (AR).
            string advance12 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=12)" + @"
                              group by pos
                              order by pos";
            // Sub-type 15 positive-only final totals, destined for column 46 (AT).
            string final15 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=15)" + @"
                              group by pos
                              order by pos";
            // Sub-type 15 advances, destined for column 47 (AU).
            string advance15 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=15)" + @"
                              group by pos
                              order by pos";
            // Sub-type 19 positive-only final totals, destined for column 52 (AZ).
            string final19 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=19)" + @"
                              group by pos
                              order by pos";
            // Sub-type 19 advances, destined for column 53 (BA).
            string advance19 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=19)" + @"
                              group by pos
                              order by pos";
            // Sub-types 20 to 22 are summed together without the CASE, so negative settlements
            // reduce the total. This is the default choice for column 55.
            string final20to22 = "select pos,sum(OkonchRasch)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + @"
                              group by pos
                              order by pos";
            // Advances for sub-types 20 to 22; the default choice for column 56.
            string advance20to22 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + @"
                              group by pos
                              order by pos";
            // Sub-type 23 alone, positive-only; chosen for column 55 only when smo equals the
            // second literal in the later test.
            string final23 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=23)" + @"
                              group by pos
                              order by pos";
            // Sub-type 23 advances alone; chosen for column 56 under the same condition.
            string advance23 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=23)" + @"
                              group by pos
                              order by pos";
            // Distinct-amount variant for sub-types 20 to 23. Each (pos, amount) pair counts once,
            // negatives stay, and no ORDER BY is applied to the outer result.
            string finalDistinct20to23 = "select pos,sum(OkonchRasch)" + @"
                            from(
                            select pos,(OkonchRasch)
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + @"
                              group by pos,OkonchRasch)as qqq
                            group by pos";
            // Distinct-amount advances for sub-types 20 to 23. Unlike the 7–9 pair, this one
            // covers the same sub-types as its final-settlement counterpart.
            string advanceDistinct20to23 = @"SELECT pos,sum(Avans)
                            from(
                            select pos,Avans
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + @"
                              group by pos,Avans)as qqq
                            group by pos";
            // Sub-type 25 positive-only final totals, destined for column 58 (BF).
            string final25 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" + @"
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=25)" + @"
                              group by pos
                              order by pos";
            // Sub-type 25 advances, destined for column 59 (BG).
            string advance25 = @"SELECT pos,sum(Avans)
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=25)" + @"
                              group by pos
                              order by pos";
            // The server part comes from Form2.Server and the credentials from Form1's static
            // login and password. The catalog is fixed to FinMon_, and the 5-second timeout limits
            // only how long Open waits, not query execution.
            SqlConnection conn = new SqlConnection(Form2.Server+";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Only the sheet writes and database work sit inside this try; the query texts above
            // are already built by this point.
            try
            {
                // Excel collections are 1-based, so Sheets[1] is the first sheet. Cells[row,
                // column] is also 1-based.
                Microsoft.Office.Interop.Excel._Worksheet oSheet = (Microsoft.Office.Interop.Excel._Worksheet)oWB.Sheets[1];
                // Row 3, column A receives the raw filter value.
                oSheet.Cells[3, 1] = smo;
                // The heading shows only the start month name and start year; the end of the range
                // does not appear on the sheet.
                oSheet.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";    
                // Fixed tariff heading in row 7 and a totals caption in row 11, column H, written
                // before any query runs.
                oSheet.Cells[7, 1] = "ОСНОВНОЙ и ДОПОЛНИТЕЛЬНЫЙ ТАРИФ";
                oSheet.Cells[11, 8] = "ВСЕГО";
                // A single open connection serves every query that follows, one at a time.
                conn.Open();
                // Each step follows the same pattern: a new command, its own @smo parameter, a
                // reader, rows copied to one column, then the reader closed.
                SqlCommand cmd = new SqlCommand(final1, conn);
                // A null smo is sent as an empty string, so the filter smo=@smo then matches rows
                // whose smo is empty rather than failing on a null parameter.
                cmd.Parameters.AddWithValue("@smo", smo ?? "");
                SqlDataReader reader = cmd.ExecuteReader();
                        var query1 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                                    group r.GetDecimal(1) by r.GetInt32(0) into g
                                    select new
                                    {
                                        Name = g.Key,
                                        Props = g.ToList()
                                    };
                // Output rows start at 15 for every column; stlb selects the column, here 13 (M).
                int str = 15;
                int stlb = 13;
                 // Only field 1, the sum, is written; pos is not. Rows are therefore placed by
                 // result order, not by pos value: if pos values 1, 2 and 4 come back, pos 4 lands
                 // in row 17, directly under pos 2. A query with no rows leaves its column
                 // untouched.
                 while (reader.Read())
                {
                   oSheet.Cells[str++, stlb] = reader[1];
                }
                 // The reader must be closed before the next ExecuteReader on this connection,
                 // because an open reader blocks further commands on it.
                 reader.Close();
                 // A fresh command is needed because the @smo parameter belongs to the command
                 // object, not the connection.
                 cmd = new SqlCommand(advance1, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query2 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 // str is reset to 15 so each column starts at the same row; without the reset,
                 // values would continue below the previous column's last row.
                 str = 15;
                 stlb = 14;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 2 final totals go to column 16 (P).
                 cmd = new SqlCommand(final2, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query3 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 stlb = 16;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 2 advances go to column 17 (Q).
                 cmd = new SqlCommand(advance2, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query31 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 17;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 26 final totals go to column 19 (S).
                 cmd = new SqlCommand(final26, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query4 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 stlb = 19;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 26 advances go to column 20 (T).
                 cmd = new SqlCommand(advance26, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query41 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 20;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 4 final totals go to column 25 (Y).
                 cmd = new SqlCommand(final4, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query5 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 stlb = 25;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 4 advances go to column 26 (Z).
                 cmd = new SqlCommand(advance4, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query51 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 26;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 5 final totals go to column 28 (AB).
                 cmd = new SqlCommand(final5, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query6 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 stlb = 28;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 5 advances go to column 29 (AC).
                 cmd = new SqlCommand(advance5, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query61 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 29;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 6 final totals go to column 31 (AE).
                 cmd = new SqlCommand(final6, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query7 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 stlb = 31;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 6 advances go to column 32 (AF).
                 cmd = new SqlCommand(advance6, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query71 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 stlb = 32;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // This picks one of three final-settlement queries for column 40 with an ordinary
                 // C# string comparison against two fixed literals. Equality with the first
                 // literal selects the distinct 7–9 query. Equality with the second selects the
                 // sub-type 9 query. Any other value, including an empty one, selects the plain
                 // 7-or-8 query.
                 if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                 {
                     cmd = new SqlCommand(finalDistinct7to9, conn);

                 }
                 else
                 {
                     // Reached only when the first comparison fails; an exact match selects the
                     // sub-type 9 positive-only query.
                     if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                     {
                         cmd = new SqlCommand(final9, conn);
                     }
                     else
                     {
                         // This is the fallback for every other smo value: sub-types 7 and 8
                         // summed with negatives included.
                         cmd = new SqlCommand(final7to8, conn);
                     }
                 }
                 // The parameter is added after the branch, so it attaches to whichever command
                 // was chosen; all three texts use @smo.
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query8 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 // Whichever query was chosen, its sums fill column 40 (AN) from row 15 down.
                 stlb = 40;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // The same three-way choice is made for the advances in column 41, with the same
                 // literals. The distinct variant here covers only sub-types 7 and 8.
                 if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                 {
                     cmd = new SqlCommand(advanceDistinct7to8, conn);

                 }
                 else
                 {
                     // On an exact match with the second literal, only sub-type 9 advances are
                     // read.
                     if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                     {
                         cmd = new SqlCommand(advance9, conn);
                     }
                     else
                     {
                         // Default: advances for sub-types 7 and 8 summed together.
                         cmd = new SqlCommand(advance7to8, conn);
                     }
                 }
                 // The parameter is bound to whichever advance command was chosen above.
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query9 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                             group r.GetDecimal(1) by r.GetInt32(0) into g
                             select new
                             {
                                 Name = g.Key,
                                 Props = g.ToList()
                             };
                 str = 15;
                 // Column 41 (AO) sits next to the final totals in column 40.
                 stlb = 41;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 12 final totals go to column 43 (AQ).
                 cmd = new SqlCommand(final12, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query91 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 43;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 12 advances go to column 44 (AR).
                 cmd = new SqlCommand(advance12, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query10 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 44;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 15 final totals go to column 46 (AT).
                 cmd = new SqlCommand(final15, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query11 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 46;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 15 advances go to column 47 (AU).
                 cmd = new SqlCommand(advance15, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query111 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                               group r.GetDecimal(1) by r.GetInt32(0) into g
                               select new
                               {
                                   Name = g.Key,
                                   Props = g.ToList()
                               };
                 str = 15;
                 stlb = 47;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 19 final totals go to column 52 (AZ).
                 cmd = new SqlCommand(final19, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query1111 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                                group r.GetDecimal(1) by r.GetInt32(0) into g
                                select new
                                {
                                    Name = g.Key,
                                    Props = g.ToList()
                                };
                 str = 15;
                 stlb = 52;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 19 advances go to column 53 (BA).
                 cmd = new SqlCommand(advance19, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query16 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 53;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // The same literal comparisons choose the column 55 query: the distinct 20–23
                 // variant on the first literal, sub-type 23 alone on the second, and otherwise
                 // sub-types 20 to 22 with negatives kept.
                 if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                 {
                     cmd = new SqlCommand(finalDistinct20to23, conn);

                 }
                 else
                 {
                     // Reached when the first comparison fails; an exact match limits the column
                     // to sub-type 23's positive-only totals.
                     if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                     {
                         cmd = new SqlCommand(final23, conn);
                     }
                     else
                     {
                         // The fallback sums sub-types 20 to 22 without the positive-only filter.
                         cmd = new SqlCommand(final20to22, conn);
                     }
                 }
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query17 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 // The chosen query's sums fill column 55 (BC).
                 stlb = 55;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // The advance choice for column 56 mirrors the one for column 55, branch for
                 // branch.
                 if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                 {
                     cmd = new SqlCommand(advanceDistinct20to23, conn);

                 }
                 else
                 {
                     // An exact match on the second literal reads sub-type 23 advances alone.
                     if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                     {
                         cmd = new SqlCommand(advance23, conn);
                     }
                     else
                     {
                         // The fallback reads advances for sub-types 20 to 22.
                         cmd = new SqlCommand(advance20to22, conn);
                     }
                 }
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query18 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 // Column 56 (BD) holds the advances for the 20–23 group.
                 stlb = 56;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 25 final totals go to column 58 (BF).
                 cmd = new SqlCommand(final25, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query19 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 58;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 25 advances go to column 59 (BG).
                 cmd = new SqlCommand(advance25, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query20 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 59;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 0 runs last and fills columns 61 (BI) and 62 (BJ). Each query writes
                 // only its own column, so the order of steps matters only in that each reader is
                 // closed before the next one opens.
                 cmd = new SqlCommand(final0, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query21 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 61;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // Sub-type 0 advances go to column 62 (BJ), the last column this method writes.
                 cmd = new SqlCommand(advance0, conn);
                 cmd.Parameters.AddWithValue("@smo", smo ?? "");
                 reader = cmd.ExecuteReader();
                 var query22 = from r in reader.Cast<System.Data.Common.DbDataRecord>()
                              group r.GetDecimal(1) by r.GetInt32(0) into g
                              select new
                              {
                                  Name = g.Key,
                                  Props = g.ToList()
                              };
                 str = 15;
                 stlb = 62;
                 while (reader.Read())
                 {
                     oSheet.Cells[str++, stlb] = reader[1];
                 }
                 reader.Close();
                 // This is reached only when every query above has succeeded.
                 conn.Close();
            }
            catch (Exception Err)
            {
                // Any failure inside the try, such as a connection timeout, a SQL error, or a COM
                // error from Excel, is shown with its message. The method then returns normally,
                // leaving the sheet filled only up to the step that failed.
                MessageBox.Show(Err.Message, "Ошибка");
            }
        }
    }
}
