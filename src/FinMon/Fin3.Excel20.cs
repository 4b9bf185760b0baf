/*
 * Fills an Excel workbook template with grouped sums read from SQL Server. Excel20 makes two
 * passes with VidPom=1 and VidPom=2, which shift the target columns by 56. Inside each pass it
 * takes two fixed smo values, which shift the target columns by one, and then five position
 * ranges, each starting at a row from t. For each combination it runs about twenty queries and
 * writes each result set down one column. Every query filters on the month period set by the
 * form's year text boxes and month combo boxes. One connection is shared: it is opened and closed
 * once per range, and each reader is closed before the next command runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms.DataVisualization.Charting;

namespace FinMon
{
    public partial class Fin3 : Form
    {
		
		/// <summary>
		/// Both parameters are reassigned by the loops below before any query uses them, so the
		/// filters come from the loops, not from the caller's values.
		/// </summary>
		private void Excel20(string smo, string VidPom)
        {
            // Holds the position-range fragment for the current inner pass. It begins with "and",
            // so it can be appended directly after a closing parenthesis in each WHERE clause.
            string s1 = "";
            // First sheet row for each of the five position ranges, indexed by i. When every
            // position in a range returns a row, position p lands on row p+17. For example, pos 25
            // goes to row 42 and pos 58 goes to row 75.
            int[] t = {17, 42, 55, 69, 75 };
            // Starts as null so the catch block has a value to pass on even when the
            // Excel.Application constructor itself throws.
            Excel.Application oAppcs20 = null;
            Excel._Workbook oBookcs20;
            Excel._Worksheet oSheetcs20;
            // A single connection serves all 20 range passes. Connect Timeout=5 makes Open fail
            // after about five seconds when the server cannot be reached, and that exception lands
            // in the catch below. The credentials come from static fields on Form1 and Form2.
            SqlConnection cnn2 = new SqlConnection(Form2.Server+";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            try
            {
                // An Excel instance started through automation is hidden until Visible is set
                // further down.
                oAppcs20 = new Excel.Application();

                // The template is expected beside the executable. Type.Missing fills every
                // optional argument of Workbooks.Open. A missing or locked file throws here, so no
                // query runs.
                oBookcs20 = oAppcs20.Workbooks.Open(Application.StartupPath + "\\" + "Выгрузка_АиРиИ_ОТиДТиС.xls",
							Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                
                
                smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
				// k takes the values 0 and 56 only, because 0+56 is 56, which is still <= 56, and
				// the next value, 112, is not. k is also the column shift between the VidPom=1
				// block and the VidPom=2 block.
				for (int k = 0; k <= 53+3; k = k + 56)
                {
                // VidPom holds a whole SQL condition rather than a number. It is pasted as
                // "(VidPom=1)" into most WHERE clauses, and it also chooses the header text
                // written below.
                if (k == 0) { VidPom = "VidPom=1"; };
                if (k == 56) { VidPom = "VidPom=2"; };
					// o picks one of two smo values, and it is also added to the company-specific
					// column numbers. The two values therefore fill adjacent columns, for example
					// 77 and 78.
					for (int o = 0; o <= 1; o++)
					{
						if (o == 0)
						{
							// These smo strings contain double quotes but no single quote, so they
							// can sit inside the '...' literal in the SQL.
							smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган";
						}
						else
						{
							smo = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"";
						}
				// Each of the five passes covers one position range from s1 and starts writing at
				// t[i]. The connection is opened and closed once per pass.
				for (int i = 0; i <= 4; i++)
                {
                    // The ranges skip positions 24, 37, 51 and 57. Those map to rows 41, 54, 68
                    // and 74, which this method never writes, and the gap is what separates
                    // consecutive start rows in t.
                    if (i == 0) { s1 = "and (pos>=0 and pos<=23)"; };
                    if (i == 1) { s1 = "and (pos>=25 and pos<=36)"; };
                    if (i == 2) { s1 = "and (pos>=38 and pos<=50)"; };
                    if (i == 3) { s1 = "and (pos>=52 and pos<=56)"; };
                    if (i == 4) { s1 = "and (pos>=58 and pos<=62)"; };
                    // The result is one value per position: positive final settlements plus
                    // advances. The full join keeps positions present in either subquery, and a
                    // missing sum counts as 0. The position is not selected, so the caller writes
                    // field 0 and relies on the row order, which ORDER BY fixes by position.
                    string querymp0 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+" and (smo='"+smo+"') and (VidPom=3) and (PodVidPom=0)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+" and (smo='"+smo+"') and (VidPom=3) and (PodVidPom=0)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Built like querymp0, but it uses the pass's VidPom condition and
                    // PodVidPom=1. Both subqueries repeat the same period, smo and range filters,
                    // so the settlements and advances summed for a position come from the same set
                    // of records. The querymp queries that follow differ only in their PodVidPom
                    // codes.
                    string querymp1 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=1)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=1)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // The result is written to column k+o+81, four columns to the right of
                    // querymp1.
                    string querymp2 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=2)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=2)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    string querymp3 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=26)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=26)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Codes 4, 5 and 6 are added together into one column, k+o+89.
                    string querymp7 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=4 or PodVidPom=5 or PodVidPom=6)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Covers codes 7 and 8. The selection before column k+o+101 uses it for the
                    // first smo value.
                    string querymp8 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=7 or PodVidPom=8)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=7 or PodVidPom=8)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Covers code 9 alone. The same selection uses it for the second smo value.
                    string querymp9 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=9)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=9)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Covers codes 7, 8 and 9, which is the union of querymp8 and querymp9. Only
                    // the first branch of the selection for column k+o+101 uses it.
                    string querympp7 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Codes 12, 15 and 19 each get their own query (querymp10, querymp11,
                    // querymp12), written to k+o+105, k+o+109 and k+o+117.
                    string querymp10 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=12)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=12)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    string querymp11 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=15)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=15)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    string querymp12 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=19)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=19)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Covers codes 20 to 22. The selection for column k+o+121 uses it for the
                    // first smo value.
                    string querymp13 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Covers code 23 alone. The same selection uses it for the second smo value.
                    string querymp14 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=23)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=23)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // Covers codes 20 to 23, the union of querymp13 and querymp14. Only the first
                    // branch of the selection for column k+o+121 uses it.
                    string querymp15 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    string querymp16 = @"select isnull(ok.ok,0)+isnull(av.av,0)
                                        from(select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end) as ok
                              FROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=25)"+s1+@"
                              group by pos)as ok
                                full join 
                                (SELECT pos,sum(Avans) as av
                              FROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                              where godV*12+dataV>="+(Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))+@" and 
                                    godV*12+dataV<="+(Convert.ToInt32(textBox2.Text)*12+(comboBox2.SelectedIndex + 1))+@" and (smo='"+smo+"') and ("+VidPom+") and (PodVidPom=25)"+s1+@"
                              group by pos)as av on ok.pos=av.pos
                              order by isnull(ok.pos,av.pos)";
                    // The queryak queries have no smo filter and use PodVidPomIng instead of
                    // PodVidPom. Each one returns pos and a sum of positive amounts from its own
                    // Form/FinD table pair, so the caller writes field 1.
                    string queryak17 = @"select pos,sum(case when (Ambul>0)then (Ambul) else 0 end)
                              FROM Ambul_Form join Ambul_FinD on Ambul_FinD.FormID=Ambul_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=1)"+s1+@"
                              group by pos
                              order by pos";
                    // This query returns pos, the inpatient sum and the high-tech sum. Only field
                    // 1, the inpatient sum, is written here; queryak20 fills the high-tech column.
                    // ORDER BY pos fixes the row order.
                    string queryak19 = @"select pos,sum(case when (Stac>0)then (Stac) else 0 end),sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)
                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=2)"+s1+@"
                              group by pos
                              order by pos";
                    // Reads the same Stac tables and filter as queryak19 but returns only the
                    // high-tech sum, which goes to column k+87.
                    string queryak20 = @"select pos,sum(case when (VisTehnPom>0)then (VisTehnPom) else 0 end)
                              FROM Stac_Form join Stac_FinD on Stac_FinD.FormID=Stac_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=2)"+s1+@"
                              group by pos
                              order by pos";
                    string queryak22 = @"select pos,sum(case when (DnSt>0)then (DnSt) else 0 end)
                              FROM DnSt_Form join DnSt_FinD on DnSt_FinD.FormID=DnSt_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=3)"+s1+@"
                              group by pos
                              order by pos";
                    // queryak24, queryak26 and queryak27 all read the Disp tables and differ only
                    // in PodVidPomIng: 4, 5 and 6.
                    string queryak24 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=4)"+s1+@"
                              group by pos
                              order by pos";
                    string queryak26 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=5)"+s1+@"
                              group by pos
                              order by pos";
                    string queryak27 = @"select pos,sum(case when (Disp>0)then (Disp) else 0 end)
                              FROM Disp_Form join Disp_FinD on Disp_FinD.FormID=Disp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=6)"+s1+@"
                              group by pos
                              order by pos";
                    // queryak28 and queryak30 both read the Profp tables, with PodVidPomIng 8 and
                    // 9.
                    string queryak28 = @"select pos,sum(case when (Profp>0)then (Profp) else 0 end)
                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=8)"+s1+@"
                              group by pos
                              order by pos";
                    string queryak30 = @"select pos,sum(case when (Profp>0)then (Profp) else 0 end)
                              FROM Profp_Form join Profp_FinD on Profp_FinD.FormID=Profp_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=9)"+s1+@"
                              group by pos
                              order by pos";
                    string queryak31 = @"select pos,sum(case when (CZ>0)then (CZ) else 0 end)
                              FROM CZ_Form join CZ_FinD on CZ_FinD.FormID=CZ_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @"  and (" + VidPom + ") and (PodVidPomIng=11)"+s1+@"
                              group by pos
                              order by pos";
                    // Unlike the other queryak queries, this one uses a fixed VidPom=3 and
                    // PodVidPomIng=0, so it returns the same result in both k passes.
                    string queryak32 = @"select pos,sum(case when (Skor>0)then (Skor) else 0 end)
                              FROM Skor_Form join Skor_FinD on Skor_FinD.FormID=Skor_Form.ID
                              where godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1)) + @" and 
                                    godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1)) + @" and (VidPom=3) and (PodVidPomIng=0)"+s1+@"
                              group by pos
                              order by pos";
                    // Sheets is 1-based, so this is the first sheet. It is fetched again on every
                    // pass, but the object is the same.
                    oSheetcs20 = oBookcs20.Sheets[1];
                    // Rewritten on each pass. The last pass has o=1, so the finished sheet shows
                    // the second smo value.
                    oSheetcs20.Cells[3, 1] = smo;
                    // The title shows only the start month and year. The end of the period from
                    // textBox2 and comboBox2 is not written.
                    oSheetcs20.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                    // The header cells are overwritten on each pass. After the k=56 pass, the
                    // VidPom=2 text remains.
                    if (VidPom == "VidPom=1") { oSheetcs20.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ"; oSheetcs20.Cells[11, 8] = "ВСЕГО - основной  тариф"; }
                    if (VidPom == "VidPom=2") { oSheetcs20.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ"; oSheetcs20.Cells[11, 8] = "ВСЕГО - дополнительный  тариф"; }
                    // Opening a SqlConnection that is already open throws. The Close at the end of
                    // this pass must therefore run before the next pass reaches this line.
                    cnn2.Open();
                    // querymp1 is the first of the company-specific queries. Its one field, the
                    // summed amount, is read as field 0.
                    SqlCommand s20p5 = new SqlCommand(querymp1, cnn2);
                    SqlDataReader p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    // Each query restarts at the range's first row and moves down one row per
                    // result row. Rows follow the query's ORDER BY, not the pos value, so the p+17
                    // layout holds only when every position in the range has data.
                    int row20p5 = t[i];
                    // Column arithmetic: with k=56 and o=1 this is 56+1+77 = 134, and with k=0 and
                    // o=0 it is 77.
                    int col20p5 = k + o + 77;
                    // Each Read moves to the next result row. The value is assigned as the boxed
                    // object from the reader, so Excel receives the number as returned.
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    // The connection string does not enable multiple active result sets, so the
                    // next ExecuteReader on cnn2 would throw while this reader is still open.
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp2, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // The company-specific columns continue in steps of four: 81, 85 and 89, then
                    // 101, 105, 109, 117, 121 and 125, each plus k and o.
                    col20p5 = k + o + 81;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp3, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + o + 85;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp7, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + o + 89;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    // Comparison is by string value. With o=0, smo matches neither literal, so
                    // querymp8 is used. With o=1, it matches the second literal, so querymp9 is
                    // used.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { s20p5 = new SqlCommand(querympp7, cnn2); }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { s20p5 = new SqlCommand(querymp9, cnn2); }
                    else { s20p5 = new SqlCommand(querymp8, cnn2); }
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // The column stays the same whichever of the three queries was chosen above.
                    col20p5 = k + o + 101;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp10, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + o + 105;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp11, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + o + 109;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp12, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + o + 117;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    // Same selection pattern as for column 101. With o=0 the else branch runs
                    // querymp13, and with o=1 querymp14 runs.
                    if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { s20p5 = new SqlCommand(querymp15, cnn2); }
                    else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { s20p5 = new SqlCommand(querymp14, cnn2); }
                    else { s20p5 = new SqlCommand(querymp13, cnn2); }
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // With k=0 and o=1 this is 0+1+121 = 122.
                    col20p5 = k + o + 121;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();
                    s20p5 = new SqlCommand(querymp16, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // The last company-specific column in each block. For k=56 the columns run up
                    // to 56+1+125 = 182.
                    col20p5 = k + o + 125;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();


                    // The queryak results do not depend on smo, so the o=0 and o=1 passes write
                    // identical values into the same cells.
                    s20p5 = new SqlCommand(queryak17, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // No o term. The column sits just after the pair of company columns, for
                    // example 77 and 78, then 79.
                    col20p5 = k + 79;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak19, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // queryak19 also returns the high-tech sum as field 2, but only field 1 is
                    // written. Column k+87 is filled separately from queryak20.
                    col20p5 = k + 83;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak20, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 87;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak22, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 91;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak24, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // The queryak columns also step by four: 79, 83, 87 and 91, then 103, 107,
                    // 111, 119, 123 and 127, each plus k.
                    col20p5 = k + 103;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak26, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 107;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak27, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 111;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak28, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 119;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak30, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 123;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    s20p5 = new SqlCommand(queryak31, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    col20p5 = k + 127;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    // querymp0 uses a fixed VidPom=3, so its values are the same in both k passes
                    // and go to a column that does not depend on k.
                    s20p5 = new SqlCommand(querymp0, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // Only o shifts this column. The two smo values fill columns 13 and 14, and
                    // the k=56 pass writes the same values again.
                    col20p5 = 13 + o;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[0];
                    p20p5.Close();

                    // queryak32 has no smo filter and a fixed VidPom, so the four k and o passes
                    // for a range write the same values.
                    s20p5 = new SqlCommand(queryak32, cnn2);
                    p20p5 = s20p5.ExecuteReader();
                    p20p5.Cast<System.Data.Common.DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    row20p5 = t[i];
                    // Column 15 sits right after the querymp0 pair in columns 13 and 14.
                    col20p5 = 15;
                    while (p20p5.Read())
                        oSheetcs20.Cells[row20p5++, col20p5] = p20p5[1];
                    p20p5.Close();

                    // Closing here lets the next range pass call Open again. If an exception is
                    // thrown earlier in the pass, this line is not reached.
                    cnn2.Close();
                    // Set at the end of each pass, so Excel becomes visible after the first range
                    // and later passes keep filling the shown workbook.
                    oAppcs20.Visible = true;
                    // With UserControl set to true, Excel stays open for the user after the
                    // automation reference is released, instead of closing with it.
                    oAppcs20.UserControl = true;
                }
					}
                }

            }
            catch (Exception theException)
            {
                // Any failure, whether in parsing, the connection, SQL or Excel, stops every
                // remaining pass. A workbook not yet shown is closed with the hidden Excel instance.
                MessageBox.Show(theException.Message, "Ошибка");
                // oAppcs20 is still null here when starting Excel was the step that failed.
                CloseHidden(oAppcs20);
            }
        }
    }
}
