/*
 * Loads and saves deduction figures (Uderjaniya with MEK, MEE and EKMP) for one reporting form.
 * Each form is keyed by the SMO text in comboBox1, a reporting month and year
 * (comboBox2/comboBox4), a period month and year (comboBox3/comboBox5), and a VidPom/PodVidPom
 * pair derived from the selected tree node's name. myselect7_3 handles total nodes: it reads the
 * total's lock flag to set the edit state, then fills deductionDstTable with position-by-position
 * sums of the component sub-forms' detail rows. save7_2 writes the data cells of deductionSubTable
 * into one Uderjaniya_Form header and its Uderjaniya_FinD detail rows, creating the header if none
 * exists, inside a single transaction. Both methods build their own connection from Form2.Server
 * and the Form1 credentials, and both read the UI at call time, so a tree node must be selected
 * and the year boxes must hold numeric text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {

        /// <summary>
        /// Fills deductionDstTable for a "Vsego" total node and sets the form's lock state from the
        /// total's own header. VP is 1 for names ending in _ot and 2 for names ending in _dt. PVP
        /// is the total's own sub-type code, and it is used only in the lock lookup. The data query
        /// names the component sub-type codes directly.
        /// </summary>
        private void myselect7_3()
        {
            // VP and PVP stay 0 when no branch matches, and the lock query then looks for a header
            // with VidPom=0 and PodVidPom=0.
            int VP = 0;
            int PVP = 0;
            if (treeView1.SelectedNode.Name== "Uderj_Vsego_dst_ot")
            { VP = 1; PVP = 3; }
            // When comboBox1 holds this particular value, the vn_disp and onsov_profp totals skip
            // this mapping, so their lock lookup runs with VP=PVP=0. Their data queries below take
            // VidPom from the node suffix instead, so they still use 1 or 2.
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&  treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
            { VP = 1; PVP = 9; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
            { VP = 1; PVP = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot")
            { VP = 1; PVP = 24; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt")
            { VP = 2; PVP = 3; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            { VP = 2; PVP = 9; }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
            { VP = 2; PVP = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt")
            { VP = 2; PVP = 24; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            { VP = 1; PVP = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            { VP = 2; PVP = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            { VP = 1; PVP = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            { VP = 2; PVP = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            { VP = 1; PVP = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            { VP = 2; PVP = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            { VP = 1; PVP = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            { VP = 2; PVP = 19; }
            // Both tables are cleared before any query runs, but only deductionDstTable is
            // refilled by this method.
            this.deductionSubTable.Clear();
            this.deductionDstTable.Clear(); 
            // Connect Timeout=5 makes Open give up after five seconds when the server can't be
            // reached.
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Month numbers are SelectedIndex+1, so the first list item gives 1. Years are parsed
            // from the combo text, and Convert.ToInt32 throws FormatException here, before the
            // connection opens, if that text isn't a number. Only the SMO value is passed as a
            // parameter; the numbers are concatenated into the SQL.
            SqlCommand com = new SqlCommand("select zamok from Uderjaniya_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + System.Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + System.Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VP +" and PodVidPom=" + PVP, con);
            com.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            // ExecuteScalar returns the first column of the first row, so if several headers
            // match, only one lock value is read.
            Object lockValue = com.ExecuteScalar();
            bool locked = Convert.ToBoolean(lockValue);

            // The handler is detached so that setting checkBox1.Checked below doesn't run
            // checkBox1_CheckedChanged. The finally block reattaches it even if a later query
            // throws.
            this.checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            try
            {
            // With no matching header row, ExecuteScalar returns null, Convert.ToBoolean gives
            // false, and the form is shown as never filled.
            if (lockValue is Boolean)
            {
                // Saving through button1 is disabled while the form is locked and enabled
                // otherwise.
                button1.Enabled = (!locked);
                if (locked==true)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true. For every other user
                    // the grid is read-only, and in both cases the text is greyed.
                    dataGridView21.ReadOnly = (!suser); 
                    dataGridView21.ForeColor = Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    // Setting Checked here fires no event because the handler is detached, so the
                    // checkbox only mirrors the database flag.
                    checkBox1.Checked = false;
                    dataGridView21.ReadOnly = false; 
                    dataGridView21.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            }
            else
            {
                // Any result that isn't a boolean is passed to ShowLock together with the grid,
                // and button1 and checkBox1 are left as they were.
                ShowLock(lockValue, dataGridView21);
            }

           
            // Each pair of total node names selects one query. The detail rows of the last
            // component sub-type (here PodVidPom 6) are inner-joined by pos to each other
            // component (4 and 5), and each output column is the sum across them. Because the
            // joins are inner, a pos missing from any component form produces no row. A NULL in
            // any summand makes that column's sum NULL.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_dst_dt")
            {
                // Output columns are pos followed by the Uderjaniya, MEK, MEE and EKMP sums, in
                // the order the read loop maps them to grid columns.
                com = new SqlCommand(@"select pvp4.pos,pvp4.Uderjaniya+pvp5.Uderjaniya +Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp4.MEK+pvp5.MEK, Uderjaniya_FinD.MEE+pvp4.MEE+pvp5.MEE, Uderjaniya_FinD.EKMP+pvp4.EKMP+pvp5.EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=4) as pvp4 on pvp4.pos=Uderjaniya_FinD.pos
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP 
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=5) as pvp5 on pvp5.pos=Uderjaniya_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=6", con);
            }
            // Sum of sub-types 7 and 8. VidPom comes from the node suffix (_dt gives 2, anything
            // else gives 1) rather than from VP. The alias pvp4 here holds PodVidPom 7; alias
            // names don't follow the sub-type numbers.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.Uderjaniya +Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp4.MEK, Uderjaniya_FinD.MEE+pvp4.MEE, Uderjaniya_FinD.EKMP+pvp4.EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=7) as pvp4 on pvp4.pos=Uderjaniya_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=8", con);
            }
            // Sum of sub-types 10 and 11; the alias pvp5 holds PodVidPom 10.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            {
                com = new SqlCommand(@"select pvp5.pos,pvp5.Uderjaniya +Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp5.MEK, Uderjaniya_FinD.MEE+pvp5.MEE, Uderjaniya_FinD.EKMP+pvp5.EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP 
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=10) as pvp5 on pvp5.pos=Uderjaniya_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=11", con);
            }
            // Sum of sub-types 13 and 14, built the same way as the ds_disp branch.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            {
                com = new SqlCommand(@"select pvp5.pos,pvp5.Uderjaniya +Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp5.MEK, Uderjaniya_FinD.MEE+pvp5.MEE, Uderjaniya_FinD.EKMP+pvp5.EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP 
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=13) as pvp5 on pvp5.pos=Uderjaniya_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=14", con);
            }
            // Sum of six sub-types: 7, 8, 10, 11, 13 and 14, which are the components of the
            // vn_disp, ds_disp and dpo_disp totals combined. A pos must exist in all six forms to
            // appear.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            {
                com = new SqlCommand(@"select pvp7.pos,
                                       pvp7.Uderjaniya+pvp8.Uderjaniya+pvp10.Uderjaniya+pvp11.Uderjaniya+pvp13.Uderjaniya+Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK+pvp13.MEK, 
                                       Uderjaniya_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE+pvp13.MEE,
                                       Uderjaniya_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP+pvp13.EKMP 
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=7) as pvp7 on pvp7.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=8) as pvp8 on pvp8.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=10) as pvp10 on pvp10.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=11) as pvp11 on pvp11.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=13) as pvp13 on pvp13.pos=Uderjaniya_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=14", con);
            }
            // Sum of sub-types 17 and 18; the alias pvp4 holds PodVidPom 17.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.Uderjaniya +Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp4.MEK, Uderjaniya_FinD.MEE+pvp4.MEE, Uderjaniya_FinD.EKMP+pvp4.EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=17) as pvp4 on pvp4.pos=Uderjaniya_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=18", con);
            }
            // Sum of sub-types 20, 21 and 22. As in the vn_disp branch, VidPom comes from the node
            // suffix, not VP.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.Uderjaniya+pvp5.Uderjaniya +Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp4.MEK+pvp5.MEK, Uderjaniya_FinD.MEE+pvp4.MEE+pvp5.MEE, Uderjaniya_FinD.EKMP+pvp4.EKMP+pvp5.EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=20) as pvp4 on pvp4.pos=Uderjaniya_FinD.pos
                                       join (select pos,Uderjaniya, MEK, MEE, EKMP 
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=21) as pvp5 on pvp5.pos=Uderjaniya_FinD.pos
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + (treeView1.SelectedNode.Name.EndsWith("_dt") ? 2 : 1) + @" and PodVidPom=22", con);
            }
            // Sum of sub-types 17, 18, 20, 21 and 22, which are the ovn_profp and onsov_profp
            // components together. Here the aliases pvp7 through pvp11 hold sub-types 17 through
            // 21.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_profp_ot" || treeView1.SelectedNode.Name == "Uderj_Vsego_profp_dt")
            {
                com = new SqlCommand(@"select pvp7.pos,
                                       pvp7.Uderjaniya+pvp8.Uderjaniya+pvp10.Uderjaniya+pvp11.Uderjaniya+Uderjaniya_FinD.Uderjaniya as prPR,
                                       Uderjaniya_FinD.MEK+pvp7.MEK+pvp8.MEK+pvp10.MEK+pvp11.MEK, 
                                       Uderjaniya_FinD.MEE+pvp7.MEE+pvp8.MEE+pvp10.MEE+pvp11.MEE,
                                       Uderjaniya_FinD.EKMP+pvp7.EKMP+pvp8.EKMP+pvp10.EKMP+pvp11.EKMP  
                                       from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=17) as pvp7 on pvp7.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=18) as pvp8 on pvp8.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=20) as pvp10 on pvp10.pos=Uderjaniya_FinD.pos
                                        join (select pos,Uderjaniya, MEK, MEE, EKMP
                                                from Uderjaniya_Form join Uderjaniya_FinD on Uderjaniya_Form.Id=Uderjaniya_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=21) as pvp11 on pvp11.pos=Uderjaniya_FinD.pos
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VP + @" and PodVidPom=22", con);
            }
            // These parameters serve whichever query was chosen above. They carry the same period
            // and SMO values that were concatenated into the lock query.
            com.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
            com.Parameters.AddWithValue("@p2", System.Convert.ToInt32(comboBox4.Text));
            com.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            com.Parameters.AddWithValue("@p4", System.Convert.ToInt32(comboBox5.Text));
            com.Parameters.AddWithValue("@p5", comboBox1.Text);

            SqlDataReader reader = com.ExecuteReader();
            while (reader.Read())
            {
               // pos is zero-based and offset past the header rows. For example, with nHeaderRows
               // = 2, pos 0 goes to grid row 2 and pos 5 to row 7.
               int r = reader.GetInt32(0) + deductionDstTable.nHeaderRows;
               // Field 0 is pos, so fields 1 to 4 are the four sums.
               for (int i = 1; i < reader.FieldCount; i++)
               {
                   // Field i goes to column i + nHeaderColumns − 1. For example, with
                   // nHeaderColumns = 1, field 1 lands in column 1 and field 4 in column 4. A NULL
                   // sum arrives as DBNull.Value and is stored unchanged.
                   this.deductionDstTable.mycells[r, i+this.deductionDstTable.nHeaderColumns-1].Value = reader[i];
               }              
            }
            // The reader is closed inside the try block. If reading throws, this step is skipped
            // and the connection is closed in finally instead.
            reader.Close();

            }
            finally
            {
                this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
                con.Close();
            }
           
            // Invalidate makes the grid repaint with the values just written into the table cells.
            this.dataGridView21.Invalidate();

        }

        /// <summary>
        /// Saves the data cells of deductionSubTable as one form. The node name gives VidPom and
        /// PodVidPom, the header is found or created in Uderjaniya_Form, and one Uderjaniya_FinD
        /// row per data row is updated or inserted. The Id lookup runs before the transaction
        /// begins; header creation and all detail writes run inside it.
        /// </summary>
        private void save7_2()
        {
            // If the node name matches none of the branches, VP and PVP stay 0, and the data is
            // looked up and stored under VidPom 0, PodVidPom 0.
            int VP = 0;
            int PVP = 0;
            if (treeView1.SelectedNode.Name == "Uderj_stmp_ot")
            { VP = 1; PVP = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
            { VP = 1; PVP = 26; }
            if ( treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
            { VP = 1; PVP = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
            { VP = 1; PVP = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
            { VP = 1; PVP = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
            { VP = 1; PVP = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot" )
            { VP = 1; PVP = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
            { VP = 1; PVP = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
            { VP = 1; PVP = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
            { VP = 1; PVP = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
            { VP = 1; PVP = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
            { VP = 1; PVP = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
            { VP = 1; PVP = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
            { VP = 1; PVP = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
            { VP = 1; PVP = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
            { VP = 1; PVP = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_ot")
            { VP = 1; PVP = 25; }

            // The _dt names repeat the _ot sub-type codes with VidPom 2.
            if (treeView1.SelectedNode.Name == "Uderj_amp_dt")
            { VP = 2; PVP = 1; }
            if (treeView1.SelectedNode.Name == "Uderj_stmp_dt")
            { VP = 2; PVP = 2; }
            if (treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
            { VP = 2; PVP = 4; }
            if (treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
            { VP = 2; PVP = 5; }
            if (treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
            { VP = 2; PVP = 6; }
            if (treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
            { VP = 2; PVP = 7; }
            if (treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
            { VP = 2; PVP = 8; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
            { VP = 2; PVP = 10; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
            { VP = 2; PVP = 11; }
            if (treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
            { VP = 2; PVP = 13; }
            if (treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
            { VP = 2; PVP = 14; }
            if (treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
            { VP = 2; PVP = 17; }
            if (treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
            { VP = 2; PVP = 18; }
            if (treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
            { VP = 2; PVP = 20; }
            if (treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
            { VP = 2; PVP = 21; }
            if (treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
            { VP = 2; PVP = 22; }
            if (treeView1.SelectedNode.Name == "Uderj_cz_dt")
            { VP = 2; PVP = 25; }

            // Uderj_smp is the only node mapped to VidPom 3, and it uses PodVidPom 0.
            if (treeView1.SelectedNode.Name == "Uderj_smp")
            { VP = 3; PVP = 0; }

            // Some total nodes also map here, using the same codes myselect7_3 uses for their lock
            // lookup. Saving while such a total is selected writes under the total's own
            // PodVidPom.
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
            { VP = 1; PVP = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
            { VP = 1; PVP = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
            { VP = 1; PVP = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
            { VP = 1; PVP = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
            { VP = 2; PVP = 9; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
            { VP = 2; PVP = 12; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
            { VP = 2; PVP = 15; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
            { VP = 2; PVP = 16; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
            { VP = 1; PVP = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
            { VP = 2; PVP = 23; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
            { VP = 1; PVP = 19; }
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
            { VP = 2; PVP = 19; }

            // Same connection settings as the loader: a five-second connect timeout and Form1
            // credentials.
            SqlConnection con = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // Same header key as the loader's lock query, with SMO as a parameter and the period
            // and codes concatenated.
            SqlCommand com = new SqlCommand("select Id from Uderjaniya_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + System.Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + System.Convert.ToInt32(comboBox5.Text) + " and VidPom=" + VP + " and PodVidPom=" + PVP, con);
            com.Parameters.AddWithValue("@smo", comboBox1.Text);
            con.Open();
            // existingId is null when no header matches. It is read outside the transaction,
            // before BeginTransaction.
            Object existingId = com.ExecuteScalar();
            // Every statement after this runs on tr, so a rollback removes a newly inserted header
            // as well as any detail rows.
            SqlTransaction tr = con.BeginTransaction();
            try
            {
            // com2 is bound to both con and tr; SqlClient refuses to run a command on a connection
            // with a pending local transaction unless the command's Transaction is set.
            SqlCommand com2 = new SqlCommand("", con, tr);
            int formId;
         
           // An int Id means the form already exists, and its detail rows are updated in place by
           // pos and FormId. An update that matches no row changes nothing, so this path creates
           // no new detail rows. zamok is left unchanged.
           if (existingId is int)
           { 
              com2.CommandText="update Uderjaniya_FinD set Uderjaniya=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
              formId=(int)existingId;
            }
            else
           {        
            // A new header records the server's current time in data, stores checkBox1's current
            // state in zamok, and returns the new Id through SCOPE_IDENTITY.
            com2.CommandText="INSERT INTO Uderjaniya_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
            com2.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
            com2.Parameters.AddWithValue("@p2", System.Convert.ToInt32(comboBox4.Text));
            com2.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
            com2.Parameters.AddWithValue("@p4", System.Convert.ToInt32(comboBox5.Text));
            com2.Parameters.AddWithValue("@p5", comboBox1.Text);
            com2.Parameters.AddWithValue("@p6", VP);
            com2.Parameters.AddWithValue("@p7", PVP);
            com2.Parameters.AddWithValue("@p8", checkBox1.Checked);

            // SCOPE_IDENTITY returns a decimal, so the value is converted to int before being used
            // as @fi.
            formId = System.Convert.ToInt32(com2.ExecuteScalar());

            // A fresh command is needed because the header parameters @p1 to @p8 are still
            // attached to the old one, and the detail parameters added below reuse the names @p1
            // to @p4.
            com2 = new SqlCommand("", con, tr);
            com2.CommandText = "INSERT INTO Uderjaniya_FinD (pos, Uderjaniya, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
            }


            // The detail parameters are declared once with their types, and their values are
            // overwritten for each row. @p1 to @p4 are decimals for Uderjaniya, MEK, MEE and EKMP,
            // in the same order as the update and insert column lists.
            com2.Parameters.Add("@ps", SqlDbType.Int);
            for (int j = 1; j <= 4; j++)
            {
                com2.Parameters.Add("@p" + j, SqlDbType.Decimal);
            }

            // @fi is the same for every row: the existing header Id or the newly created one.
            com2.Parameters.AddWithValue("@fi", formId);

            // Data row i becomes pos i − nHeaderRows, so the first data row is pos 0. This is the
            // same offset myselect7_3 uses to place rows when loading.
            for (int i = this.deductionSubTable.nHeaderRows; i < this.deductionSubTable.nTotalRows; i++)
            {
                com2.Parameters["@ps"].Value = i - this.deductionSubTable.nHeaderRows;
                // Data columns map to @p1 onward. For example, with nHeaderColumns = 1 and
                // nTotalColumns = 5, columns 1 to 4 fill @p1 to @p4. A fifth data column would
                // look up @p5, which is never added.
                for (int j = this.deductionSubTable.nHeaderColumns; j < this.deductionSubTable.nTotalColumns; j++)
                {
                    object cellValue= this.deductionSubTable.mycells[i, j].Value;
                    // Empty cells are sent as 0, so a blank grid cell is stored as zero rather
                    // than NULL.
                    com2.Parameters["@p" + (j - this.deductionSubTable.nHeaderColumns + 1)].Value = (cellValue ?? 0);
                }
                // Each row is its own statement in the transaction, so a failure partway leaves
                // nothing written.
                com2.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                // tr.Connection is null once the transaction has been committed or rolled back, so
                // Rollback is attempted only while the transaction is still pending.
                if (tr.Connection != null) tr.Rollback();
                con.Close();
                // The bare throw rethrows the original exception with its stack trace, after the
                // transaction and connection have been cleaned up.
                throw;
            }
            con.Close();

            // This is reached only after Commit, so saveCount counts successful saves only.
            saveCount++;
        }
    }
}
