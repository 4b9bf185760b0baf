/*
 * Loads one "Vsego" total sheet of the OkonchRasch forms into the shared grids, for the node
 * picked in treeView1. The node name gives a VidPom code from its _ot or _dt ending and a
 * PodVidPom code for the total form itself. For the SMO and period picked in comboBox1 to
 * comboBox5, the method runs three queries in order. First it reads the lock flag of the total
 * form. Next it adds the component sub-forms together position by position into tertiaryGrid. Last
 * it sums only the positive position totals into textBox1. The statements depend on the node name
 * and, for the disp and profp totals, on whether comboBox1 holds the one branch name the code
 * compares against.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Runs on a single connection in a fixed order: lock lookup, detail fill, then positive
        /// sum. The later steps reuse c and com from the steps before them. treeView1.SelectedNode
        /// must be set, because every check reads its Name, and comboBox4 and comboBox5 must hold
        /// whole numbers. The checkBox1 handler is detached partway through and attached again only
        /// at the very end, so the two must stay paired.
        /// </summary>
        private void myselect13_3()
        {
            // c becomes the VidPom value: 1 for node names ending in _ot and 2 for those ending in
            // _dt. It stays 0 when no name below matches.
            int c = 0;
            // e becomes the PodVidPom of the total form itself and is used only by the lock
            // lookup. The data queries below filter on their own fixed lists of sub-form codes.
            // Example: for OkonchRasch_Vsego_profp_dt, c=2 and e=24, yet the sums read sub-forms
            // 19 to 22, or 19 and 23 for the named branch.
            int e = 0;
            // The checks are separate ifs, not an else-if chain. All the node names differ, so at
            // most one matches and their order does not change c or e.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dst_ot")
            {
                c = 1; e = 3;
            }

            // This pair, and the onsov_profp pair further down, set c and e only when comboBox1 is
            // not the named branch. For that branch both stay 0, so the lock lookup asks for
            // VidPom=0 and PodVidPom=0.
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_ot")
            {
                c = 1; e = 9;
            }
            // The disp totals take their lock from PodVidPom 16. Their numbers are built from a
            // different set of sub-forms for each branch, further down.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_ot")
            {
                c = 1; e = 16;
            }

            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_ot")
            {
                c = 1; e = 23;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_profp_ot")
            {
                c = 1; e = 24;
            }
            // The _dt names repeat the _ot mapping with c=2 and the same e values, so each total
            // has one lock row per VidPom.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dst_dt")
            {
                c = 2; e = 3;
            }

            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_dt")
            {
                c = 2; e = 9;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_dt")
            {
                c = 2; e = 16;
            }

            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" &&
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_dt")
            {
                c = 2; e = 23;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_profp_dt")
            {
                c = 2; e = 24;
            }
            // ds_disp, dpo_disp and ovn_profp use lock codes 12, 15 and 19. The same numbers
            // appear as component sub-forms inside the disp and profp totals below.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_ot")
            {
                c = 1; e = 12;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_dt")
            {
                c = 2; e = 12;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_ot")
            {
                c = 1; e = 15;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_dt")
            {
                c = 2; e = 15;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_ot")
            {
                c = 1; e = 19;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_dt")
            {
                c = 2; e = 19;
            }
            // Reset before the lock lookup. Both bool branches below write a new message into
            // label7.
            label7.Text = "";
            // Reset before the fill loop, which writes cells only for the positions the detail
            // query returns.
            tertiaryGrid.Clear();
            // Column 1 of dataGridView2 is made editable on every load. The lock branch below can
            // still turn the whole grid read-only.
            dataGridView2.Columns[1].ReadOnly = false;
            // The connection string is built from Form2.Server and the login and password held in
            // Form1, on catalog FinMon_. Open throws if no connection is made within the 5-second
            // Connect Timeout. The same connection serves all three queries.
            SqlConnection mycon = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            // The period values are built into the text as integers. comboBox2 and comboBox3 give
            // their selected index plus one, so the first item becomes 1. The years come from
            // comboBox4 and comboBox5 through Convert.ToInt32, which throws FormatException before
            // anything runs if the text is not a number. Only the SMO name is a parameter here.
            SqlCommand com = new SqlCommand(@"select zamok from OkonchRasch_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and " +
                                            @"godV=" + System.Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + System.Convert.ToInt32(comboBox5.Text) + " and " +
                                            @"VidPom=" + c + " and PodVidPom=" + e + "", mycon);
            // @smo is compared against column SMO, while the later statements use lower-case smo
            // with @p5. Both carry the text of comboBox1.
            com.Parameters.AddWithValue("@smo", (object)comboBox1.Text);
            mycon.Open();
            // ExecuteScalar gives the zamok value of the first matching row, or null when no form
            // row matches.
            object zamk1 = com.ExecuteScalar();
            // Convert.ToBoolean turns a null result into false. So zamk is false both for an
            // unlocked form and for a missing one, and the type test below tells the two apart.
            bool zamk = System.Convert.ToBoolean(zamk1);
            // Detached so that setting checkBox1.Checked from the stored flag does not run
            // checkBox1_CheckedChanged. It is attached again only after both data queries have
            // finished.
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            // The lock display changes with the bool that came back. With no matching form, the
            // form is shown as never filled.
            if (zamk1 is bool)
            {
                // button1 is enabled only when the stored flag is false.
                this.button1.Enabled = !zamk;
                if (zamk == true)
                {
                    label7.Text = ("Форма заблокирована");
                    // A locked form stays editable only when suser is true. The gray text marks it
                    // as locked either way.
                    dataGridView2.ReadOnly = !suser;
                    dataGridView2.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView2.ReadOnly = false;
                    dataGridView2.ForeColor = System.Drawing.Color.Black;
                    label7.Text = (" ");
                }
            }
            else
            {
                // ShowLock receives the raw scalar and the grid whenever the value is not a bool.
                // That includes the null that ExecuteScalar returns when no row matched.
                ShowLock(zamk1, dataGridView2);
            }
            // Detail query for dst. For each pos of sub-form 6 it adds the OkonchRasch of
            // sub-forms 4 and 5 at the same pos. Every part is filtered to the same period, SMO
            // and VidPom c. The result has two columns: pos and the sum prPR.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dst_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dst_dt")
            {
                // The inner joins keep only positions present in all three sub-forms. A pos
                // missing from any of them gives no row, so its grid cell is not written. If any
                // one of the added values is NULL, the SQL sum for that pos is NULL.
                com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+pvp5.OkonchRasch +OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch  
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=4) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        join (select pos,OkonchRasch  
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=5) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=6", mycon);
            }

            // From here on, each statement is chosen by node name alone and does not test
            // comboBox1. vn_disp adds sub-form 7 onto the rows of sub-form 8.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=7) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=8", mycon);
            }

            // ds_disp adds sub-form 10 onto the rows of sub-form 11.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=10) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=11", mycon);
            }

            // dpo_disp adds sub-form 13 onto the rows of sub-form 14.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=13) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=14", mycon);
            }

            // The disp total is built from a different set of sub-forms depending on the branch in
            // comboBox1.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_dt")
            {
                // For the named branch, disp is 9 + 12 + 15, with sub-form 15 as the row source in
                // the outer where.
                if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+pvp5.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=9) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                    @"
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=12) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
                    @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=15", mycon);

                }
                else
                {
                    // For any other branch, disp is 7 + 8 + 12 + 15. Sub-form 15 is again the row
                    // source, and positions must exist in all four sub-forms to appear.
                    com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+pvp5.OkonchRasch+pvp6.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=7) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                    @"
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=8) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
                    @"
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=12) as pvp6 on pvp6.pos=OkonchRasch_FinD.pos" +
                    @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=15", mycon);
                }
            }

            // ovn_profp adds sub-form 17 onto the rows of sub-form 18.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_ot" ||
               treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=17) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=18", mycon);
            }

            // onsov_profp adds sub-forms 20 and 21 onto the rows of sub-form 22.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_dt")
            {
                com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+pvp5.OkonchRasch +OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch  
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=20) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        join (select pos,OkonchRasch  
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=21) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=22", mycon);
            }

            // The profp total also depends on the branch in comboBox1.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_profp_ot" ||
               treeView1.SelectedNode.Name == "OkonchRasch_Vsego_profp_dt")
            {
                // For the named branch, profp is 19 + 23, with 23 as the row source. For other
                // branches, sub-form 23 is not read here.
                if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    com = new SqlCommand(@"select pvp4.pos,pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=19) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                    @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=23", mycon);
                }
                else
                {
                    // For other branches, profp is 19 + 20 + 21 + 22, with 22 as the row source.
                    // The aliases start at pvp5, but only the sub-form numbers matter.
                    com = new SqlCommand(@"select pvp5.pos,pvp5.OkonchRasch+pvp6.OkonchRasch+pvp7.OkonchRasch+OkonchRasch_FinD.OkonchRasch as prPR
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=19) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
                    @"
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=20) as pvp6 on pvp6.pos=OkonchRasch_FinD.pos" +
                    @"
                                        join (select pos,OkonchRasch
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=21) as pvp7 on pvp7.pos=OkonchRasch_FinD.pos " +
                    @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=22", mycon);
                }
            }
            // The period and SMO values are bound as parameters for whichever statement was
            // chosen. They are the same values the lock query built into its text, so the lock and
            // the figures refer to the same period.
            com.Parameters.AddWithValue("@p1", (object)(comboBox2.SelectedIndex + 1));
            com.Parameters.AddWithValue("@p2", (object)Convert.ToInt32(comboBox4.Text));
            com.Parameters.AddWithValue("@p3", (object)(comboBox3.SelectedIndex + 1));
            com.Parameters.AddWithValue("@p4", (object)Convert.ToInt32(comboBox5.Text));
            com.Parameters.AddWithValue("@p5", (object)comboBox1.Text);
            // Only one reader is open at a time on this connection. Each reader is closed before
            // the next command runs.
            SqlDataReader qq = com.ExecuteReader();
            while (qq.Read())
            {
                // The pos value is shifted by the header row count to give a grid row. Example:
                // pos 5 with nHeaderRows 3 is written to row 8.
                int ee = qq.GetInt32(0) + tertiaryGrid.nHeaderRows;
                // Field 0 is pos, so the loop starts at 1. With the two-column result it runs once
                // and writes prPR.
                for (int ee1 = 1; ee1 < qq.FieldCount; ee1++)
                {
                    // Field 1 lands in the first column after the header columns. Example: with
                    // nHeaderColumns 2, field 1 goes to column 2. A NULL sum is stored as
                    // DBNull.Value.
                    tertiaryGrid.mycells[ee, ee1 + tertiaryGrid.nHeaderColumns - 1].Value = qq[ee1];
                }
            }
            // Closed before the sum query, since a SqlConnection without MARS accepts only one
            // open reader.
            qq.Close();

            // Sum query for dst. It repeats the detail joins and removes positions 24, 37, 51, 57,
            // 63 and 64 from every sub-form. Each remaining position total at or below zero
            // becomes 0 before the outer SUM. Example: totals 100, -40 and 25 give 125.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dst_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dst_dt")
            {
                // The CASE repeats the detail query's sum. A change to the sub-form list for a
                // node must be made in both its detail statement and its sum statement, or the
                // grid and textBox1 will disagree.
                com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+pvp5.OkonchRasch +OkonchRasch_FinD.OkonchRasch>0 
                                        then pvp4.OkonchRasch+pvp5.OkonchRasch +OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                        join (select pos,OkonchRasch  
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=4" +
                @"
                                                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
                @"
                                        join (select pos,OkonchRasch  
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=5" +
                @"
                                                and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
                @"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=6" +
                @"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);
            }

            // vn_disp sums sub-forms 7 + 8 with the same position exclusions and clamping.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_dt")
            {
                com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0 then pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as poloj
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                join (select pos,OkonchRasch
                                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=7" +
        @"
                                                        and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=8" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64) as qqq", mycon);
            }

            // ds_disp sums sub-forms 10 + 11 with the same position exclusions and clamping.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_dt")
            {
                com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0 then pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as poloj
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                join (select pos,OkonchRasch
                                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=10" +
@"
                                                        and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                       where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=11" +
@"
                                       and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                       and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);
            }

            // dpo_disp sums sub-forms 13 + 14 with the same position exclusions and clamping.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_dt")
            {
                com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0 then pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                join (select pos,OkonchRasch
                                                        from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=13 " +
@"
                                                        and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=14" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);
            }

            // The disp sum follows the same branch split as its detail query: 9 + 12 + 15 for the
            // named branch.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_dt")
            {
                if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+pvp5.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0
                                        then pvp4.OkonchRasch+pvp5.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                            from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=9" +
@" and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=12 and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
@"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=15" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);

                }
                else
                {
                    // For other branches the disp sum is 7 + 8 + 12 + 15, matching the detail
                    // statement above.
                    com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+pvp5.OkonchRasch+pvp6.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0
                                        then pvp4.OkonchRasch+pvp5.OkonchRasch+pvp6.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                            from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=7 and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=8 and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
@"
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                   where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=12 and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp6 on pvp6.pos=OkonchRasch_FinD.pos" +
@"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=15" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);

                }
            }

            // ovn_profp sums sub-forms 17 + 18 with the same position exclusions and clamping.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_dt")
            {
                com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0 then pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                            from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=17 and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=18" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);
            }

            // onsov_profp sums sub-forms 20 + 21 + 22 with the same position exclusions and
            // clamping.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_ot" ||
                treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_dt")
            {
                com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+pvp5.OkonchRasch +OkonchRasch_FinD.OkonchRasch>0 then pvp4.OkonchRasch+pvp5.OkonchRasch +OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                            from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                            join (select pos,OkonchRasch  
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=20" +
@"
                                                    and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos" +
@"
                                            join (select pos,OkonchRasch  
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=21" +
@"
                                                    and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos" +
@"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=22" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);
            }

            // The profp sum mirrors its detail split: 19 + 23 for the named branch.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_profp_ot" ||
               treeView1.SelectedNode.Name == "OkonchRasch_Vsego_profp_dt")
            {
                if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                {
                    com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0 
                                                then pvp4.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                            from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=19 " + " and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp4 on pvp4.pos=OkonchRasch_FinD.pos " +
@"                                            
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=23" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);

                }
                else
                {
                    // For other branches the profp sum is 19 + 20 + 21 + 22 with the listed
                    // positions removed.
                    com = new SqlCommand(@"select SUM(Poloj)
                                        from(
                                        select(case when pvp5.OkonchRasch+pvp6.OkonchRasch+pvp7.OkonchRasch+OkonchRasch_FinD.OkonchRasch>0 
                                                then pvp5.OkonchRasch+pvp6.OkonchRasch+pvp7.OkonchRasch+OkonchRasch_FinD.OkonchRasch else 0 end) as Poloj
                                            from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=19 " + " and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp5 on pvp5.pos=OkonchRasch_FinD.pos " +
@"
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=20 " + " and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp6 on pvp6.pos=OkonchRasch_FinD.pos " +
@"
                                            join (select pos,OkonchRasch
                                                    from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                                    where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=21 " + " and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64) as pvp7 on pvp7.pos=OkonchRasch_FinD.pos " +
@"
                                        where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + c + " and PodVidPom=22" +
@"
                                        and OkonchRasch_FinD.pos!=24 and OkonchRasch_FinD.pos!=37 and OkonchRasch_FinD.pos!=51 and OkonchRasch_FinD.pos!=57 
                                        and OkonchRasch_FinD.pos!=63 and OkonchRasch_FinD.pos!=64)as qqq", mycon);
                }
            }

            // qsum stays 0 unless the sum query returns a non-NULL value.
            decimal qsum = default(decimal);
            // The parameters are bound again because com now holds a new command.
            com.Parameters.AddWithValue("@p1", (object)(comboBox2.SelectedIndex + 1));
            com.Parameters.AddWithValue("@p2", (object)Convert.ToInt32(comboBox4.Text));
            com.Parameters.AddWithValue("@p3", (object)(comboBox3.SelectedIndex + 1));
            com.Parameters.AddWithValue("@p4", (object)Convert.ToInt32(comboBox5.Text));
            com.Parameters.AddWithValue("@p5", (object)comboBox1.Text);
            qq = com.ExecuteReader();
            // SUM without GROUP BY returns exactly one row. It is NULL when no position passes the
            // joins and filters; the loop then breaks and qsum keeps 0. Every term is clamped at
            // 0, so a non-NULL result is never negative.
            while (qq.Read())
            {
                if (qq[0] is System.DBNull) break;
                qsum = Convert.ToDecimal(qq[0]);
            }
            qq.Close();
            // The format "0,0.00" uses group separators, two decimals and at least two integer
            // digits. So 0 shows as 00.00, and 1234.5 shows as 1,234.50 in a culture using a comma
            // for groups and a point for decimals. The separators follow the current culture.
            textBox1.Text = qsum.ToString("0,0.00");
            // Attached again only after both queries, so the handler does not see the Checked
            // value set during the lock display.
            checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // Makes dataGridView2 repaint, so the lock color and editing state set above are
            // shown.
            dataGridView2.Invalidate();
            // The connection opened before the lock lookup is closed here, after the last reader
            // has been closed.
            mycon.Close();
        }
    }
}
