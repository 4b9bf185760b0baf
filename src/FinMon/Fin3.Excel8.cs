/*
 * Fills an Excel report template with sums of the OkonchRasch and Avans columns for two insurers,
 * read from SQL Server. The template workbook is opened first. Then, for each insurer and each of
 * five pos groups, twenty-four grouped queries run, each returning one sum per pos value. Each sum
 * goes into a sheet cell whose row comes from the pos and whose column comes from the query and
 * the insurer. The period comes from two year text boxes and two month combo boxes, and the aid
 * kind comes from the VidPom argument. The connection is opened and closed once per group, and any
 * exception ends the whole export with a message box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace FinMon
{
    public partial class Fin3 : Form
    {

        /// <summary>
        /// VidPom is pasted as raw SQL text inside parentheses in every WHERE clause, so it must be
        /// a complete condition; the header checks below recognise the exact strings "VidPom=1" and
        /// "VidPom=2". smo is overwritten at the start of each insurer pass, so the report always
        /// covers the two names set in the loop, in that order.
        /// </summary>
        private void Excel8(string smo, string VidPom) 
        {

                // Holds the pos-range condition for the current group. It is appended right after
                // the PodVidPom condition, giving text such as "(PodVidPom=1)and (pos>=0 and
                // pos<=23)", which SQL Server accepts without a space between the parenthesis and
                // the keyword.
                string a9 = "";
                // First sheet row of each of the five pos groups, indexed by the group counter j.
                // gg7[j] is always used with the pos range chosen for the same j, so reordering
                // either list alone moves values into another group's rows.
                int[] gg7 = new int[5];
                gg7[0] = 16;
                gg7[1] = 41;
                gg7[2] = 54;
                gg7[3] = 68;
                // The distances between the starts are 25, 13, 14 and 6 rows. Each is one more
                // than the number of pos values in the matching range: 24, 12, 13 and 5.
                gg7[4] = 74;
               

                //Excel
                Microsoft.Office.Interop.Excel.Application applicate = null;
            // Declared here and assigned only inside the try block once the template is open; the
            // catch block receives only the application reference, not the workbook.
            Microsoft.Office.Interop.Excel._Workbook workbuk;
            // Reassigned to the first sheet on every group pass. Every cell write goes to this one
            // sheet, so both insurers and all five groups share it and are kept apart only by row
            // and column.
            Microsoft.Office.Interop.Excel._Worksheet worksheet;
            
            // Created but not opened here; it is opened and closed once per group pass, ten times
            // per call. The database name is fixed, while the server and login come from static
            // fields of other forms. Connect Timeout=5 limits each open to five seconds, after
            // which the failure lands in the catch block.
            SqlConnection AAROT = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            
            
                // One handler covers everything from starting Excel to the last cell write. A
                // failure in any query, conversion or write stops the rest of the export at that
                // point.
                try
                {

                    // Starts a new Excel instance through COM interop; its window stays hidden
                    // until Visible is set at the end of the first group pass.
                    applicate = new Microsoft.Office.Interop.Excel.Application();
                    // The template is opened by a fixed file name from the program's start folder.
                    // Nothing in this method saves the workbook, so the filled sheet is left as an
                    // unsaved open workbook for the user. If the file cannot be opened, Open
                    // throws and the catch block reports the message.
                    workbuk = applicate.Workbooks.Open(Application.StartupPath + "\\Выгрузка_АиР_ОТилиДТ.xls");

                    // k = 0 and k = 1 choose the two insurers, and k is also added to every result
                    // column, so their values land in adjacent columns. For the first query, k = 0
                    // writes column 21 and k = 1 writes column 22.
                    for (int k = 0; k <= 1; k++)
                    {
                        // The name is sent to every query as @smo and compared with the smo column
                        // by equality, so this text must match the stored value exactly, including
                        // the quotes.
                        if (k == 0) { smo = "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган"; }
                        else { smo = "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\""; }


                        // j walks the five pos groups. For each j, both the condition a9 and the
                        // start row gg7[j] are fixed, and all twenty-four queries below run for
                        // that group only.
                        for (int j = 0; j <= 4; j++)
                        {
                            // The ranges for j = 0 to 4 are 0–23, 25–36, 38–50, 52–56 and 58–62,
                            // each inclusive. Pos values 24, 37, 51 and 57, and anything outside
                            // 0–62, match none of them, so no query returns them.
                            if (j == 0) { a9 = "and (pos>=0 and pos<=23)"; }
                            if (j == 1) { a9 = "and (pos>=25 and pos<=36)"; }
                            if (j == 2) { a9 = "and (pos>=38 and pos<=50)"; }
                            if (j == 3) { a9 = "and (pos>=52 and pos<=56)"; }
                            if (j == 4) { a9 = "and (pos>=58 and pos<=62)"; }//здесь j из-за того, что выгржаются группами


                            //запрос для остатков
                            string ae0 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=1)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string ae1 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=1)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для остатков
                            string ae2 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=2)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string ae3 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=2)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатков
                            string ae4 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=26)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string ae5 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=26)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для остатков
                            string ae6 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=4)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string ae7 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=4)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для остатков
                            string ae8 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=5)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string ae9 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=5)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатков
                            string af0 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=6)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af1 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=6)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";
                            //запрос для остатков
                            string af3 = "select pos,sum(OkonchRasch)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af4 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатков
                            string af5 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=9)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af6 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=9)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для остатки
                            string af7 = "select pos,sum(OkonchRasch)" +
                            "\r\nfrom(" +
                            "\r\nselect pos,(OkonchRasch)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8 or PodVidPom=9)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos,OkonchRasch)as qqq" +
                              "\r\ngroup by pos";

                            //запрос для Pervich
                            string af8 = "SELECT pos,sum(Avans)" +
                              "\r\nfrom(" +
                              "\r\nselect pos,Avans" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=7 or PodVidPom=8)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos,Avans)as qqq" +
                              "\r\ngroup by pos";

                            //запрос для остатков
                            string af9 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=12)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af10 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=12)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатки
                            string af11 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=15)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af12 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=15)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатки
                            string af13 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=19)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af14 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=19)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатки
                            string af15 = "select pos,sum(OkonchRasch)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для Pervich
                            string af16 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатки
                            string af17 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=23)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af18 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=23)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";


                            //запрос для остатки
                            string af19 = "select pos,sum(OkonchRasch)" +
                            "\r\nfrom(" +
                            "\r\nselect pos,(OkonchRasch)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos,OkonchRasch)as qqq" +
                              "\r\ngroup by pos";

                            //запрос для Pervich
                            string af20 = "SELECT pos,sum(Avans)" +
                            "\r\nfrom(" +
                            "\r\nselect pos,Avans" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=20 or PodVidPom=21 or PodVidPom=22 or PodVidPom=23)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos,Avans)as qqq" +
                              "\r\ngroup by pos";
                            //запрос для остатков
                            string af21 = "select pos,sum(case when (OkonchRasch>0)then (OkonchRasch) else 0 end)" +
                              "\r\nFROM OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_FinD.FormID=OkonchRasch_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=25)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";

                            //запрос для Pervich
                            string af22 = "SELECT pos,sum(Avans)" +
                              "\r\nFROM Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID" +
                              "\r\nwhere godV*12+dataV>=" + (Convert.ToInt32(textBox1.Text) * 12 + (comboBox1.SelectedIndex + 1))
                              + " and godV*12+dataV<=" + (Convert.ToInt32(textBox2.Text) * 12 + (comboBox2.SelectedIndex + 1))
                              + " and (smo=@smo) and (" + VidPom + ") and (PodVidPom=25)" + a9 + //цифру 1 ставим в зависимости от п/ж- id
                              "\r\ngroup by pos" +
                              "\r\norder by pos";
                            //Excel
                            worksheet = workbuk.Sheets[1];
                            // Every query string for the pass is built before this point, but none
                            // runs until the connection opens below. The header cells are
                            // rewritten on each pass, so row 3 column 1 shows the insurer
                            // currently being filled and ends up holding the second name.
                            worksheet.Cells[3, 1] = smo;
                            // The title uses only the start month and year. The end of the period,
                            // from textBox2 and comboBox2, limits the queries but is not written
                            // to the sheet.
                            worksheet.Cells[1, 1] = comboBox1.Text.ToString() + " " + textBox1.Text + " года";
                            // Any VidPom text other than these two exact strings leaves the
                            // template's own labels in row 7 column 1 and row 11 column 8
                            // unchanged.
                            if (VidPom == "VidPom=1") { worksheet.Cells[7, 1] = "ОСНОВНОЙ ТАРИФ"; worksheet.Cells[11, 8] = "ВСЕГО - основной  тариф"; }
                            if (VidPom == "VidPom=2") { worksheet.Cells[7, 1] = "ДОПОЛНИТЕЛЬНЫЙ ТАРИФ"; worksheet.Cells[11, 8] = "ВСЕГО - дополнительный  тариф"; }

                            // Opening a connection that is already open throws, so this call
                            // relies on the Close at the end of the previous group pass having
                            // run.
                            AAROT.Open();
                        // ae0 sums only the positive OkonchRasch values per pos for PodVidPom 1;
                        // for example, 100, -40 and 30 give 130. Every query shares the period
                        // filter godV*12+dataV, which turns a year and month into one month count.
                        // Year Y with combo index i becomes Y*12+i+1, and both ends are inclusive.
                        // A year box that is not a number makes Convert.ToInt32 throw
                        // FormatException while the strings are built.
                        SqlCommand AAROTcmd1 = new SqlCommand(ae0, AAROT);                                                                    //выполнение запроса
                        // Only the insurer name goes in as a parameter; the period numbers, VidPom
                        // and the pos range are part of the SQL text itself. AddWithValue types
                        // the parameter from the .NET string.
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        // Without multiple active result sets, a SqlConnection allows only one
                        // open reader at a time. Each reader in this method is therefore closed
                        // before the next ExecuteReader on the same connection.
                        SqlDataReader reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            // Each returned pos is written to its own row: the group's first row
                            // plus the pos offset from the group's lowest pos. If a pos has no
                            // records in the range, the query returns no row for it, and its row
                            // is left as it is.
                            int yui0 = gg7[j];
                            // The loop has no step: yui1 stays at column k + 21 while Read
                            // advances one result row per iteration. The loop ends when no rows
                            // remain, so an empty result writes nothing.
                            for (int yui1 = k + 21; reader.Read(); )
                            {

                                // With j = 0, gg7[0] is 16. A pos equal to RangeStart[0] goes to
                                // row 16, and each higher pos goes one row further down.
                                // Convert.ToInt32 accepts whatever integer type pos has in the
                                // database, and the sum is stored as the object the reader
                                // returns.
                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        // Closing here frees the connection for the next command; an open reader
                        // would make the next ExecuteReader throw InvalidOperationException.
                        reader.Close();

                        // ae1 sums Avans per pos for PodVidPom 1 with no sign filter, so negative
                        // amounts reduce the total, unlike the OkonchRasch query just before it.
                        AAROTcmd1 = new SqlCommand(ae1, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            // Column k + 24 is three columns right of the OkonchRasch column for
                            // the same PodVidPom. The same three-column step pairs the OkonchRasch
                            // and Avans sums for every later PodVidPom.
                            for (int yui1 = k + 24; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // ae2 gives the positive OkonchRasch sums per pos for PodVidPom 2, in the
                        // same form as ae0.
                        AAROTcmd1 = new SqlCommand(ae2, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            // The column numbers are fixed positions in the template. Pair starts
                            // are 21, 30, 39, 57, 66, 75, 102, 111, 120, 138, 147 and 156, so a
                            // change to the template's layout needs these offsets changed as well.
                            for (int yui1 = k + 30; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // ae3 gives the Avans sums per pos for PodVidPom 2, written three columns
                        // right of ae2.
                        AAROTcmd1 = new SqlCommand(ae3, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 33; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // еще один
                        AAROTcmd1 = new SqlCommand(ae4, AAROT);                                                                    //выполнение запроса
                        // ae4 gives the positive OkonchRasch sums for PodVidPom 26, written to
                        // column k + 39. It sits between PodVidPom 2 and 4 on the sheet, so the
                        // column order does not follow the code values.
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 39; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // ae5 gives the Avans sums for PodVidPom 26, written to column k + 42.
                        AAROTcmd1 = new SqlCommand(ae5, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));
                    
                            yui0 = gg7[j];
                            for (int yui1 = k + 42; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // ae6 gives the positive OkonchRasch sums for PodVidPom 4, written to
                        // column k + 57; the template leaves columns 45 to 56 to other content.
                        AAROTcmd1 = new SqlCommand(ae6, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 57; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // ae7 gives the Avans sums for PodVidPom 4, written to column k + 60.
                        AAROTcmd1 = new SqlCommand(ae7, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 60; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // ae8 gives the positive OkonchRasch sums for PodVidPom 5, written to
                        // column k + 66.
                        AAROTcmd1 = new SqlCommand(ae8, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 66; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // ae9 gives the Avans sums for PodVidPom 5, written to column k + 69.
                        AAROTcmd1 = new SqlCommand(ae9, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 69; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // af0 gives the positive OkonchRasch sums for PodVidPom 6, written to
                        // column k + 75.
                        AAROTcmd1 = new SqlCommand(af0, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 75; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // af1 gives the Avans sums for PodVidPom 6, written to column k + 78.
                        AAROTcmd1 = new SqlCommand(af1, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 78; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        //если

                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af7, AAROT); }     //выполнение запроса
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af5, AAROT); }
                        else { AAROTcmd1 = new SqlCommand(af3, AAROT); }
                        // The command chosen above depends on the insurer name. With the two names
                        // set by the outer loop, k = 1 selects af5, the positive OkonchRasch sums
                        // for PodVidPom 9. k = 0 selects af3, which sums every OkonchRasch value,
                        // negatives included, for PodVidPom 7 or 8. af7, named in the first
                        // branch, counts each distinct (pos, value) pair once: two rows of 100 and
                        // one of 50 for the same pos give 150, not 250.
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            // Whichever query was chosen, its sums go to the same column, k + 102,
                            // so the column mixes different PodVidPom sets for the two insurers.
                            for (int yui1 = k + 102; reader.Read(); )
                            {

                                // Rows are placed by the pos value itself, so the order in which
                                // the server returns rows does not matter. This includes the
                                // subquery forms, which have no ORDER BY.
                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        //если

                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af8, AAROT); }     //выполнение запроса
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af6, AAROT); }
                        else { AAROTcmd1 = new SqlCommand(af4, AAROT); }
                        // Same choice for the Avans column. With the loop's names, k = 1 selects
                        // af6, the Avans sums for PodVidPom 9, and k = 0 selects af4, the Avans
                        // sums for PodVidPom 7 or 8. af8 adds each distinct (pos, Avans) pair
                        // once.
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 105; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // af9 gives the positive OkonchRasch sums for PodVidPom 12, written to
                        // column k + 111.
                        AAROTcmd1 = new SqlCommand(af9, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 111; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // af10 gives the Avans sums for PodVidPom 12, written to column k + 114.
                        AAROTcmd1 = new SqlCommand(af10, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 114; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // af11 gives the positive OkonchRasch sums for PodVidPom 15, written to
                        // column k + 120.
                        AAROTcmd1 = new SqlCommand(af11, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 120; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // af12 gives the Avans sums for PodVidPom 15, written to column k + 123.
                        AAROTcmd1 = new SqlCommand(af12, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 123; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // af13 gives the positive OkonchRasch sums for PodVidPom 19, written to
                        // column k + 138.
                        AAROTcmd1 = new SqlCommand(af13, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 138; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // af14 gives the Avans sums for PodVidPom 19, written to column k + 141.
                        AAROTcmd1 = new SqlCommand(af14, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 141; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        //если

                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af19, AAROT); }     //выполнение запроса
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af17, AAROT); }
                        else { AAROTcmd1 = new SqlCommand(af15, AAROT); }
                        // With the loop's names, k = 1 selects af17, the positive OkonchRasch sums
                        // for PodVidPom 23. k = 0 selects af15, which sums all OkonchRasch values,
                        // negatives included, for PodVidPom 20, 21 or 22. af19 in the first branch
                        // covers 20 to 23 and adds each distinct (pos, value) pair once. The
                        // result goes to column k + 147.
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 147; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        //если

                        if (smo == "Филиал СМК \"АСТРАМЕД-МС\" (ОАО) в г.Курган' or smo='Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af20, AAROT); }     //выполнение запроса
                        else if (smo == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { AAROTcmd1 = new SqlCommand(af18, AAROT); }
                        else { AAROTcmd1 = new SqlCommand(af16, AAROT); }
                        // The matching Avans choice: k = 1 selects af18 (PodVidPom 23) and k = 0
                        // selects af16 (PodVidPom 20 to 22). af20 adds each distinct (pos, Avans)
                        // pair for 20 to 23 once. The result goes to column k + 150.
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 150; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            }

                        reader.Close();

                        // af21 gives the positive OkonchRasch sums for PodVidPom 25, written to
                        // column k + 156.
                        AAROTcmd1 = new SqlCommand(af21, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 156; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();

                        // af22 gives the Avans sums for PodVidPom 25, written to column k + 159.
                        // For k = 1 this is column 160, the rightmost column this method writes.
                        AAROTcmd1 = new SqlCommand(af22, AAROT);                                                                    //выполнение запроса
                        AAROTcmd1.Parameters.AddWithValue("@smo", smo);

                        reader = AAROTcmd1.ExecuteReader();

                        reader.Cast<DbDataRecord>().GroupBy(r => r.GetInt32(0), r => r.GetDecimal(1));

                            yui0 = gg7[j];
                            for (int yui1 = k + 159; reader.Read(); )
                            {

                                worksheet.Cells[gg7[j] + Convert.ToInt32(reader[0]) - RangeStart[j], yui1] = reader[1];

                            } 

                        reader.Close();


                        // Closing after the last reader lets the next group pass open the
                        // connection again. If a query throws, control goes straight to the catch
                        // block and this close is not reached.
                        AAROT.Close();

                        // This runs on every group pass, so Excel becomes visible once the first
                        // group of the first insurer is written, and the remaining groups fill in
                        // while the sheet is on screen.
                        applicate.Visible = true;
                        // With UserControl set to true, the Excel instance is not shut down when
                        // the program's references to it are released. It stays open for the user,
                        // and nothing in this method quits it after a successful run.
                        applicate.UserControl = true;
                    }
                }

                }
                catch (Exception ex)
                {
                    // Only the exception message is shown, and the Excel process started above
                    // is closed unless its workbook is already shown.
                    MessageBox.Show(ex.Message, "Ошибка");
                    CloseHidden(applicate);
                }

        }
    }
}
