/*
 * Brings the monitoring screen in line with the current combo box choices. It picks treeView1 or
 * treeView3 from the year in comboBox5 and hides the result boxes. Depending on the name in
 * comboBox1, it either enables comboBox2 and comboBox4 or keeps them in step with comboBox3 and
 * comboBox5, and it recolours fixed treeView1 nodes. Once all five combo boxes have a selection,
 * it dispatches on the Name of the node selected in treeView1, then in treeView2, to the myselect
 * loaders, re-showing only the label and text box pairs each node needs. The form's controls and
 * the saveCount field carry the shared state, and the reset of the result boxes must run before
 * either dispatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System.Windows.Forms.DataVisualization.Charting;


namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Runs as one fixed pass on each call: tree visibility, result-box reset, combo box
        /// enabling and syncing, node recolouring, then the two dispatches behind the five-way
        /// selection check. The later steps depend on the earlier ones. The sync can clear
        /// comboBox4 and so switch the guard off, and the reset is what lets each case show only
        /// its own boxes. Nothing is returned; every effect lands on controls, on saveCount or in
        /// the loaders it calls.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Empty text is tested first so the || short-circuits before Convert.ToInt32. That
            // call throws FormatException on "" and on any text that is not an integer. For
            // example, 2014 or no year shows treeView1 and hides treeView3, while 2015 does the
            // reverse.
            if(comboBox5.Text=="" || Convert.ToInt32(comboBox5.Text) < 2015)
            {
                treeView1.Visible = true;
                treeView3.Visible = false;
            }
            else
            {
                // From 2015 on, treeView3 takes treeView1's place. Hiding a TreeView does not clear
                // its SelectedNode, so the treeView1 switch below still runs loaders for the node
                // that a treeView3 double-click selected there.
                treeView1.Visible = false;
                treeView3.Visible = true;
            }

            // All three label and text box pairs are hidden on every pass, before any case can
            // show them again. Without this, a pair shown for one node, such as textBox2 and
            // textBox3 for OkonchRasch_amp_ot, would stay on screen after the user moves to a node
            // that needs only textBox1 or no box at all. label8, label12 and label13, which the
            // treeView2 cases show, are not part of this reset, and this method never hides them.
            label9.Visible = false;
            textBox1.Visible = false;
            label10.Visible = false;
            textBox2.Visible = false;
            label11.Visible = false;
            textBox3.Visible = false;
            // comboBox2 and comboBox4 take user input only for this exact fund name; for every
            // other name they are disabled and filled from comboBox3 and comboBox5 below. The test
            // is on Text, so it is an exact, case-sensitive string match: a name with an extra
            // space or a different quote character counts as some other name and gets the
            // disabled, synced behaviour.
            if (comboBox1.Text == "ТФ ОМС Курганской области")
            {
                comboBox2.Enabled = true;
                comboBox4.Enabled = true;
            }
            else
            {
                comboBox2.Enabled = false;
                comboBox4.Enabled = false;
            }

            // This test is the negation of the one just above, so exactly one of the two branches
            // applies and this block is the non-fund path. Within it, SelectedData runs whether or
            // not a tree node is selected, while the index sync runs only when treeView1 has no
            // selection.
            if (comboBox1.Text != "ТФ ОМС Курганской области")
            {
                // With a treeView1 node selected, comboBox2 and comboBox4 keep whatever they last
                // held, and because they are disabled for these names the user cannot change them
                // either. Only treeView1's selection is tested here; a node selected in treeView3
                // does not stop the sync.
                if (treeView1.SelectedNode == null)
                {
                    // For every name except the fund, comboBox2 and comboBox4 follow comboBox3 and
                    // comboBox5. comboBox2 takes the next position in comboBox3's list, and
                    // position 11 wraps to 0 while comboBox4 moves one entry past comboBox5.
                    // Example: comboBox3 index 11 and comboBox5 index 3 give comboBox2 index 0 and
                    // comboBox4 index 4. With comboBox5 on its last entry, comboBox4 is left with
                    // no selection.
                    if (comboBox3.SelectedIndex == 11)
                    {
                        comboBox2.SelectedIndex = 0;
                        // Only this branch keeps comboBox4 from running past its list. When
                        // comboBox5 has no selection its index is -1, so the test passes and
                        // comboBox4 gets index 0, its first entry, even though comboBox5 is empty.
                        // Example: a comboBox4 of 5 entries with comboBox5 at index 4 gives 5,
                        // which is not below 5, so -1 is assigned and the five-way check further
                        // down then fails.
                        comboBox4.SelectedIndex = comboBox5.SelectedIndex + 1 < comboBox4.Items.Count ? comboBox5.SelectedIndex + 1 : -1;

                    }
                    else
                    {
                        // comboBox3 with no selection (-1) gives comboBox2 index 0 here, the same
                        // result as the wrap above. Otherwise the result is one past comboBox3's
                        // position; for example, index 4 gives 5. ComboBox throws
                        // ArgumentOutOfRangeException for an index at or past its item count, so
                        // comboBox2 needs at least one entry more than the highest comboBox3 index
                        // below 11.
                        comboBox2.SelectedIndex = comboBox3.SelectedIndex + 1;
                        // Outside the wrap, comboBox4 copies comboBox5's position unchanged, so
                        // index 2 gives 2 and -1 clears comboBox4's selection. This copy has no
                        // bounds test, so comboBox4 must have at least as many entries as
                        // comboBox5's selected position plus one, or the setter throws
                        // ArgumentOutOfRangeException.
                        comboBox4.SelectedIndex = comboBox5.SelectedIndex;

                    }
                    
                }
                // SelectedData runs on every non-fund pass, before the five-way selection check
                // further down. It is therefore reached while some combo box has no selection, and
                // even right after the sync above has cleared comboBox4. For the fund name it is
                // not called from this method.
                SelectedData();
            }
           
            

            // The recolouring runs on every pass, apart from and before the selection check. It
            // reaches nodes by fixed position, so treeView1 needs at least two top-level nodes,
            // each with children at positions 3 and 4 nested as indexed here; a shorter level
            // makes the node collection throw ArgumentOutOfRangeException. For this name the first
            // two children of Nodes[0].Nodes[3].Nodes[0] turn Lavender; for any other name, the
            // fund included, they turn Black.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                treeView1.Nodes[0].Nodes[3].Nodes[0].Nodes[0].ForeColor = Color.Lavender;
                treeView1.Nodes[0].Nodes[3].Nodes[0].Nodes[1].ForeColor = Color.Lavender;
            }
            else
            {
                treeView1.Nodes[0].Nodes[3].Nodes[0].Nodes[0].ForeColor = Color.Black;
                treeView1.Nodes[0].Nodes[3].Nodes[0].Nodes[1].ForeColor = Color.Black;
            }
            
            // These four nodes under Nodes[0].Nodes[3] are set to Lavender for every comboBox1
            // name, and no branch in this method sets them back to Black. ForeColor only changes
            // how the node text is drawn: the nodes can still be selected, and their Name still
            // reaches the switch below.
            treeView1.Nodes[0].Nodes[3].Nodes[1].Nodes[0].ForeColor = Color.Lavender;
            treeView1.Nodes[0].Nodes[3].Nodes[1].Nodes[1].ForeColor = Color.Lavender;
            treeView1.Nodes[0].Nodes[3].Nodes[2].Nodes[0].ForeColor = Color.Lavender;
            treeView1.Nodes[0].Nodes[3].Nodes[2].Nodes[1].ForeColor = Color.Lavender;

            // The first two children of Nodes[0].Nodes[4].Nodes[0] follow the same rule and are
            // Lavender whatever comboBox1 holds.
            treeView1.Nodes[0].Nodes[4].Nodes[0].Nodes[0].ForeColor = Color.Lavender;
            treeView1.Nodes[0].Nodes[4].Nodes[0].Nodes[1].ForeColor = Color.Lavender;


            // Same name test as above, repeated for the three children of
            // Nodes[0].Nodes[4].Nodes[1]. Each coloured group reads comboBox1.Text afresh. The
            // insurer's name appears as a literal in each of these tests and in the switch cases
            // further down, so every copy has to stay identical for the branches to agree.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                treeView1.Nodes[0].Nodes[4].Nodes[1].Nodes[0].ForeColor = Color.Lavender;
                treeView1.Nodes[0].Nodes[4].Nodes[1].Nodes[1].ForeColor = Color.Lavender;
                treeView1.Nodes[0].Nodes[4].Nodes[1].Nodes[2].ForeColor = Color.Lavender;
            }
            else
            {
                treeView1.Nodes[0].Nodes[4].Nodes[1].Nodes[0].ForeColor = Color.Black;
                treeView1.Nodes[0].Nodes[4].Nodes[1].Nodes[1].ForeColor = Color.Black;
                treeView1.Nodes[0].Nodes[4].Nodes[1].Nodes[2].ForeColor = Color.Black;
            }

            // From here the second top-level node, Nodes[1], gets exactly the same colouring at
            // the same child positions as Nodes[0], so the two subtrees must share one shape. For
            // example, with the insurer's name selected, Nodes[1].Nodes[3].Nodes[0].Nodes[0] turns
            // Lavender just like its counterpart under Nodes[0].
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                treeView1.Nodes[1].Nodes[3].Nodes[0].Nodes[0].ForeColor = Color.Lavender;
                treeView1.Nodes[1].Nodes[3].Nodes[0].Nodes[1].ForeColor = Color.Lavender;

            }
            else
            {
                treeView1.Nodes[1].Nodes[3].Nodes[0].Nodes[0].ForeColor = Color.Black;
                treeView1.Nodes[1].Nodes[3].Nodes[0].Nodes[1].ForeColor = Color.Black;

            }

            // Mirrors the unconditional Lavender group under Nodes[0]: four nodes under
            // Nodes[1].Nodes[3] that no branch here restores to Black.
            treeView1.Nodes[1].Nodes[3].Nodes[1].Nodes[0].ForeColor = Color.Lavender;
            treeView1.Nodes[1].Nodes[3].Nodes[1].Nodes[1].ForeColor = Color.Lavender;
            treeView1.Nodes[1].Nodes[3].Nodes[2].Nodes[0].ForeColor = Color.Lavender;
            treeView1.Nodes[1].Nodes[3].Nodes[2].Nodes[1].ForeColor = Color.Lavender;

            // As under Nodes[0].Nodes[4].Nodes[0], the first two children of
            // Nodes[1].Nodes[4].Nodes[0] are Lavender for every name.
            treeView1.Nodes[1].Nodes[4].Nodes[0].Nodes[0].ForeColor = Color.Lavender;
            treeView1.Nodes[1].Nodes[4].Nodes[0].Nodes[1].ForeColor = Color.Lavender;

            // Last of the name-dependent groups: three children of Nodes[1].Nodes[4].Nodes[1].
            // They are Lavender for the insurer's name and Black for every other name, the fund
            // included.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                treeView1.Nodes[1].Nodes[4].Nodes[1].Nodes[0].ForeColor = Color.Lavender;
                treeView1.Nodes[1].Nodes[4].Nodes[1].Nodes[1].ForeColor = Color.Lavender;
                treeView1.Nodes[1].Nodes[4].Nodes[1].Nodes[2].ForeColor = Color.Lavender;
            }
            else
            {
                treeView1.Nodes[1].Nodes[4].Nodes[1].Nodes[0].ForeColor = Color.Black;
                treeView1.Nodes[1].Nodes[4].Nodes[1].Nodes[1].ForeColor = Color.Black;
                treeView1.Nodes[1].Nodes[4].Nodes[1].Nodes[2].ForeColor = Color.Black;
            }

            // Both dispatches below need all five combo boxes selected; a single -1 skips them and
            // sends control to the label7 prompt instead. The sync above can cause this on its
            // own: with comboBox3 at 11 and comboBox5 on its last entry, comboBox4 gets -1, and
            // that pass loads nothing. SelectedData and the recolouring have already run by then.
            if (comboBox1.SelectedIndex != -1 && comboBox2.SelectedIndex != -1 && comboBox3.SelectedIndex != -1 &&
    comboBox4.SelectedIndex != -1 && comboBox5.SelectedIndex != -1)
            {
                // With no treeView1 selection, button1 is enabled and the treeView1 switch is
                // skipped, though the treeView2 block further down still runs. This method never
                // sets button1 back to false, so here it only ever turns on.
                if (treeView1.SelectedNode == null)
                {
                    button1.Enabled = true;
                }
                else
                {
                    // Dispatch uses the selected node's Name, compared exactly and
                    // case-sensitively to each label, not its Text or position. A Name that
                    // matches no label leaves the switch with no loader called, and the visibility
                    // block after the switch still runs. C# does not allow the same constant label
                    // twice in one switch, so each name can be handled in only one place; this is
                    // why the shared Vsego names further down are stacked onto common cases.
                    switch (treeView1.SelectedNode.Name)
                    {
                        // The amp_ot nodes, SrChislPrNas_amp_dt and PodushNorm_amp_dt call the
                        // unsuffixed loaders (myselect1 to myselect32). All other nodes call the
                        // _2 or _3 variants.
                        case "SrChislPrNas_amp_ot":
                                myselect1();
                           break;
                        case "PodushNorm_amp_ot":
                                myselect2();
                            break;
                        // In the amp_ot cases each base loader runs with two companions: 17 and 18
                        // with 3, 19 and 20 with 5, and 31 and 32 with 13.
                        case "SumPoSchetu_amp_ot":
                                myselect17();
                                myselect18();
                                myselect3();
                            break;
                        case "Avans_amp_ot":
                            myselect19();
                            myselect20();
                            myselect5();
                            break;
                        // Unlike SumPoSchetu and Avans on this node, PereplProshPer runs its base
                        // loader myselect6 with no companion calls, and DebitZadolj below does the
                        // same with myselect12.
                        case "PereplProshPer_amp_ot":
                            myselect6();
                            break;
                        // Uderj runs five triples in a fixed order: for k from 0 to 4,
                        // myselect(21+2k) and myselect(22+2k) come before myselect(7+k). For
                        // example, k = 2 gives myselect25 and myselect26, then myselect9. Each
                        // base loader thus runs after its two companions, the same order the
                        // SumPoSchetu and Avans cases above use.
                        case "Uderj_amp_ot":
                            myselect21();
                            myselect22();
                            myselect7();
                            myselect23();
                            myselect24();
                            myselect8();
                            myselect25();
                            myselect26();
                            myselect9();
                            myselect27();
                            myselect28();
                            myselect10();
                            myselect29();
                            myselect30();
                            myselect11();
                            break;
                        case "DebitZadolj_amp_ot":
                            myselect12();
                            break;
                        // This is the only treeView1 case that shows textBox2 and textBox3 with
                        // their labels; every other OkonchRasch case shows only label9 and
                        // textBox1. All three pairs are made visible before the three loaders run,
                        // and the reset at the top hides them again on the next pass.
                        case "OkonchRasch_amp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            label10.Visible = true;
                            textBox2.Visible = true;
                            label11.Visible = true;
                            textBox3.Visible = true;
                            myselect31();
                            myselect32();
                            myselect13();
                            break;
                        // The only amp_ot case whose loaders do not follow the companion-then-base
                        // pattern: myselect14, myselect15 and myselect16 run in that order. Its
                        // _dt and smp counterparts load nothing.
                        case "VosstanSMOvTF_amp_ot":
                            myselect14();
                            myselect15();
                            myselect16();
                            break;
                        // From here each group of six cases follows one layout. SumPoSchetu calls
                        // myselect4, Avans myselect5_2 and PereplProshPer myselect6_2. Uderj runs
                        // myselect7_2 to myselect11_2 and DebitZadolj calls myselect12_2, while
                        // OkonchRasch shows label9 and textBox1 and then calls myselect13_2. The
                        // group part of the name (stmp, vstmp, prSt_dst and so on) only selects
                        // the case; the calls themselves do not vary with it.
                        case "SumPoSchetu_stmp_ot":
                            myselect4();
                            break;
                        case "Avans_stmp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_stmp_ot":
                            myselect6_2();
                            break;
                        // The five _2 loaders run in ascending order 7, 8, 9, 10, 11 in every
                        // per-item Uderj case, with no companion calls, unlike Uderj_amp_ot.
                        case "Uderj_stmp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_stmp_ot":
                            myselect12_2();
                            break;
                        // Only label9 and textBox1 are shown again here. textBox2 and textBox3
                        // stay hidden from the reset at the top, so moving from OkonchRasch_amp_ot
                        // to this node leaves just the one box on screen.
                        case "OkonchRasch_stmp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // The vstmp group calls exactly the same loaders as the stmp group just
                        // above, case for case.
                        case "SumPoSchetu_vstmp_ot":
                            myselect4();
                            break;
                        case "Avans_vstmp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_vstmp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_vstmp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_vstmp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_vstmp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // prSt_dst, prPol_dst and naDom_dst repeat the six-case layout unchanged.
                        // Their total, Vsego_dst, does not: it uses myselect4_2 and the _3
                        // loaders.
                        case "SumPoSchetu_prSt_dst_ot":
                            myselect4();
                            break;
                        case "Avans_prSt_dst_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_prSt_dst_ot":
                            myselect6_2();
                            break;
                        case "Uderj_prSt_dst_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_prSt_dst_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_prSt_dst_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_prPol_dst_ot":
                            myselect4();
                            break;
                        case "Avans_prPol_dst_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_prPol_dst_ot":
                            myselect6_2();
                            break;
                        case "Uderj_prPol_dst_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_prPol_dst_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_prPol_dst_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_naDom_dst_ot":
                            myselect4();
                            break;
                        case "Avans_naDom_dst_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_naDom_dst_ot":
                            myselect6_2();
                            break;
                        case "Uderj_naDom_dst_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_naDom_dst_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_naDom_dst_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // Most Vsego nodes use the other family. SumPoSchetu uses myselect4_2 and
                        // Avans uses 5_3. PereplProshPer uses 6_3 and Uderj runs 7_3 to 11_3.
                        // DebitZadolj uses 12_3 and OkonchRasch uses 13_3.
                        case "SumPoSchetu_Vsego_dst_ot":
                            myselect4_2();
                            break;
                        case "Avans_Vsego_dst_ot":
                            myselect5_3();
                            break;
                        case "PereplProshPer_Vsego_dst_ot":
                            myselect6_3();
                            break;
                        // Uderj on a _3 node keeps the same call order as the _2 cases, 7 through
                        // 11, with the _3 loaders in their place.
                        case "Uderj_Vsego_dst_ot":
                            myselect7_3();
                            myselect8_3();
                            myselect9_3();
                            myselect10_3();
                            myselect11_3();
                            break;
                        case "DebitZadolj_Vsego_dst_ot":
                            myselect12_3();
                            break;
                        // OkonchRasch on a Vsego node shows the same single pair as the per-item
                        // cases; only the loader changes, to myselect13_3.
                        case "OkonchRasch_Vsego_dst_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_3();
                            break;
                        // The Ie and IIe vn_disp groups are per-item. Their Vsego_vn_disp totals
                        // are not handled next to them but in the stacked cases further down,
                        // where comboBox1 decides the family.
                        case "SumPoSchetu_Ie_vn_disp_ot":
                            myselect4();
                            break;
                        case "Avans_Ie_vn_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Ie_vn_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_Ie_vn_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Ie_vn_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Ie_vn_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_IIe_vn_disp_ot":
                            myselect4();
                            break;
                        case "Avans_IIe_vn_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_IIe_vn_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_IIe_vn_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_IIe_vn_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_IIe_vn_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // For the insurer whose name is compared here, the vn_disp and
                        // onsov_profp Vsego nodes load through the per-item family (myselect4,
                        // 5_2 and so on), as their double-click does. Every other comboBox1 name
                        // uses the Vsego family. The remaining Vsego_vn_disp_ot cases below
                        // repeat the same split.
                        case "SumPoSchetu_Vsego_vn_disp_dt":
                        case "SumPoSchetu_Vsego_onsov_profp_ot":
                        case "SumPoSchetu_Vsego_onsov_profp_dt":
                        case "SumPoSchetu_Vsego_vn_disp_ot":
                            // Text is compared exactly, so only the insurer's full name, with
                            // these escaped quotes, takes the per-item branch. Every other
                            // comboBox1 value, the fund included, takes the _3 branch. For
                            // example, the fund selected with node
                            // SumPoSchetu_Vsego_onsov_profp_ot runs myselect4_2.
                            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                            {
                                myselect4();
                            }
                            else
                            {
                                myselect4_2();
                            }
                            break;
                        case "Avans_Vsego_vn_disp_dt":
                        case "Avans_Vsego_onsov_profp_ot":
                        case "Avans_Vsego_onsov_profp_dt":
                        case "Avans_Vsego_vn_disp_ot":
                            // Avans totals follow the same rule: myselect5_2 for the insurer's
                            // name and myselect5_3 for any other.
                            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                            {
                                myselect5_2();
                            }
                            else
                            {
                                myselect5_3();
                            }
                            break;
                        case "PereplProshPer_Vsego_vn_disp_dt":
                        case "PereplProshPer_Vsego_onsov_profp_ot":
                        case "PereplProshPer_Vsego_onsov_profp_dt":
                        case "PereplProshPer_Vsego_vn_disp_ot":
                            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                            {
                                myselect6_2();
                            }
                            else
                            {
                                myselect6_3();
                            }
                            break;
                        // Both branches run five Uderj loaders in ascending order, and neither
                        // touches saveCount; only the family differs.
                        case "Uderj_Vsego_vn_disp_dt":
                        case "Uderj_Vsego_onsov_profp_ot":
                        case "Uderj_Vsego_onsov_profp_dt":
                        case "Uderj_Vsego_vn_disp_ot":
                            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                            {
                                myselect7_2();
                                myselect8_2();
                                myselect9_2();
                                myselect10_2();
                                myselect11_2();
                            }
                            else
                            {
                                myselect7_3();
                                myselect8_3();
                                myselect9_3();
                                myselect10_3();
                                myselect11_3();
                            }
                            break;
                        case "DebitZadolj_Vsego_vn_disp_dt":
                        case "DebitZadolj_Vsego_onsov_profp_ot":
                        case "DebitZadolj_Vsego_onsov_profp_dt":
                        case "DebitZadolj_Vsego_vn_disp_ot":
                            // DebitZadolj totals: myselect12_2 for the insurer's name,
                            // myselect12_3 for any other.
                            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                            {
                                myselect12_2();
                            }
                            else
                            {
                                myselect12_3();
                            }
                            break;
                        case "OkonchRasch_Vsego_vn_disp_dt":
                        case "OkonchRasch_Vsego_onsov_profp_ot":
                        case "OkonchRasch_Vsego_onsov_profp_dt":
                        case "OkonchRasch_Vsego_vn_disp_ot":
                            // Both branches show label9 and textBox1 in the same way; only the
                            // loader, myselect13_2 or myselect13_3, depends on the name.
                            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                            {
                                label9.Visible = true;
                                textBox1.Visible = true;
                                myselect13_2();
                            }
                            else
                            {
                                label9.Visible = true;
                                textBox1.Visible = true;
                                myselect13_3();
                            }
                            break;
                        // The ds_disp groups for d04 and d517 follow the per-item layout. Unlike
                        // Vsego_dst, their total Vsego_ds_disp also stays on the per-item family,
                        // calling myselect4 and the _2 loaders.
                        case "SumPoSchetu_d04_ds_disp_ot":
                            myselect4();
                            break;
                        case "Avans_d04_ds_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d04_ds_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_d04_ds_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d04_ds_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d04_ds_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_d517_ds_disp_ot":
                            myselect4();
                            break;
                        case "Avans_d517_ds_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d517_ds_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_d517_ds_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d517_ds_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d517_ds_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // A total node that dispatches like a per-item one: myselect4, myselect5_2
                        // and so on, with no _3 loader and no comboBox1 test.
                        case "SumPoSchetu_Vsego_ds_disp_ot":
                            myselect4();
                            break;
                        case "Avans_Vsego_ds_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Vsego_ds_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_Vsego_ds_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Vsego_ds_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Vsego_ds_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // dpo_disp repeats the ds_disp arrangement: d04 and d517 are per-item, and
                        // so is Vsego_dpo_disp below.
                        case "SumPoSchetu_d04_dpo_disp_ot":
                            myselect4();
                            break;
                        case "Avans_d04_dpo_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d04_dpo_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_d04_dpo_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d04_dpo_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d04_dpo_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_d517_dpo_disp_ot":
                            myselect4();
                            break;
                        case "Avans_d517_dpo_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d517_dpo_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_d517_dpo_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d517_dpo_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d517_dpo_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_Vsego_dpo_disp_ot":
                            myselect4();
                            break;
                        case "Avans_Vsego_dpo_disp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Vsego_dpo_disp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_Vsego_dpo_disp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Vsego_dpo_disp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Vsego_dpo_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // Vsego_disp_ot returns to the _3 family for all six of its names, like
                        // Vsego_dst_ot and Vsego_profp_ot, with no name test.
                        case "SumPoSchetu_Vsego_disp_ot":
                            myselect4_2();
                            break;
                        case "Avans_Vsego_disp_ot":
                            myselect5_3();
                            break;
                        case "PereplProshPer_Vsego_disp_ot":
                            myselect6_3();
                            break;
                        case "Uderj_Vsego_disp_ot":
                            myselect7_3();
                            myselect8_3();
                            myselect9_3();
                            myselect10_3();
                            myselect11_3();
                            break;
                        case "DebitZadolj_Vsego_disp_ot":
                            myselect12_3();
                            break;
                        case "OkonchRasch_Vsego_disp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_3();
                            break;
                        // The ovn_profp groups m, j and Vsego all use the per-item layout;
                        // Vsego_ovn_profp_ot calls myselect4 and the _2 loaders just as m and j
                        // do.
                        case "SumPoSchetu_m_ovn_profp_ot":
                            myselect4();
                            break;
                        case "Avans_m_ovn_profp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_m_ovn_profp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_m_ovn_profp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_m_ovn_profp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_m_ovn_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_j_ovn_profp_ot":
                            myselect4();
                            break;
                        case "Avans_j_ovn_profp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_j_ovn_profp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_j_ovn_profp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_j_ovn_profp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_j_ovn_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_Vsego_ovn_profp_ot":
                            myselect4();
                            break;
                        case "Avans_Vsego_ovn_profp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Vsego_ovn_profp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_Vsego_ovn_profp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Vsego_ovn_profp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Vsego_ovn_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // The onsov_profp groups profilak, predv and period are per-item on the
                        // _ot side. Their total, Vsego_onsov_profp_ot, is one of the stacked
                        // name-dependent cases above, while Vsego_profp_ot below uses the _3
                        // family whatever comboBox1 holds.
                        case "SumPoSchetu_profilak_onsov_profp_ot":
                            myselect4();
                            break;
                        case "Avans_profilak_onsov_profp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_profilak_onsov_profp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_profilak_onsov_profp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_profilak_onsov_profp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_profilak_onsov_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_predv_onsov_profp_ot":
                            myselect4();
                            break;
                        case "Avans_predv_onsov_profp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_predv_onsov_profp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_predv_onsov_profp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_predv_onsov_profp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_predv_onsov_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_period_onsov_profp_ot":
                            myselect4();
                            break;
                        case "Avans_period_onsov_profp_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_period_onsov_profp_ot":
                            myselect6_2();
                            break;
                        case "Uderj_period_onsov_profp_ot":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_period_onsov_profp_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_period_onsov_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // Like Vsego_dst_ot and Vsego_disp_ot, this total uses myselect4_2 and the
                        // _3 loaders for every comboBox1 name.
                        case "SumPoSchetu_Vsego_profp_ot":
                            myselect4_2();
                            break;
                        case "Avans_Vsego_profp_ot":
                            myselect5_3();
                            break;
                        case "PereplProshPer_Vsego_profp_ot":
                            myselect6_3();
                            break;
                        case "Uderj_Vsego_profp_ot":
                            myselect7_3();
                            myselect8_3();
                            myselect9_3();
                            myselect10_3();
                            myselect11_3();
                            break;
                        case "DebitZadolj_Vsego_profp_ot":
                            myselect12_3();
                            break;
                        case "OkonchRasch_Vsego_profp_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_3();
                            break;
                        case "SumPoSchetu_cz_ot":
                            myselect4();
                            break;
                        case "Avans_cz_ot":
                            myselect5_2();
                            break;
                        case "PereplProshPer_cz_ot":
                            myselect6_2();
                            break;
                        case "Uderj_cz_ot":
                            // saveCount is set to 0 before the five loaders, but this case never
                            // reads it afterwards, so no message follows. Only
                            // Uderj_predv_onsov_profp_dt and Uderj_period_onsov_profp_dt test it
                            // against 5.
                            saveCount = 0;
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_cz_ot":
                            myselect12_2();
                            break;
                        case "OkonchRasch_cz_ot":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // The _dt side starts with the same two unsuffixed loaders as amp_ot,
                        // myselect1 and myselect2, so these two nodes load the same way on both
                        // sides.
                        case "SrChislPrNas_amp_dt":
                                myselect1();
                           break;
                        case "PodushNorm_amp_dt":
                                myselect2();
                            break;
                        // From here amp_dt differs from amp_ot. SumPoSchetu, Avans and the rest
                        // use the per-item layout, myselect4 and the _2 loaders, without the
                        // companion loaders 17 to 32.
                        case "SumPoSchetu_amp_dt":
                            myselect4();
                            break;
                        case "Avans_amp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_amp_dt":
                            myselect6_2();
                            break;
                        // Five calls here against fifteen in Uderj_amp_ot: only the _2
                        // counterparts of base loaders 7 to 11.
                        case "Uderj_amp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_amp_dt":
                            myselect12_2();
                            break;
                        // Only label9 and textBox1 are shown here, unlike the _ot case.
                        case "OkonchRasch_amp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // This case and VosstanSMOvTF_smp load nothing. The switch ends at once,
                        // the boxes hidden at the top stay hidden, and only the visibility block
                        // after the switch takes effect.
                        case "VosstanSMOvTF_amp_dt":
                            break;
                        // The stmp_dt group mirrors stmp_ot case for case.
                        case "SumPoSchetu_stmp_dt":
                            myselect4();
                            break;
                        case "Avans_stmp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_stmp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_stmp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_stmp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_stmp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_prSt_dst_dt":
                            myselect4();
                            break;
                        // The only Avans case that shows label9 and textBox1; every other Avans
                        // case only calls its loader.
                        case "Avans_prSt_dst_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect5_2();
                            break;
                        case "PereplProshPer_prSt_dst_dt":
                            myselect6_2();
                            break;
                        case "Uderj_prSt_dst_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_prSt_dst_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_prSt_dst_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_prPol_dst_dt":
                            myselect4();
                            break;
                        case "Avans_prPol_dst_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_prPol_dst_dt":
                            myselect6_2();
                            break;
                        case "Uderj_prPol_dst_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_prPol_dst_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_prPol_dst_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_naDom_dst_dt":
                            myselect4();
                            break;
                        case "Avans_naDom_dst_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_naDom_dst_dt":
                            myselect6_2();
                            break;
                        case "Uderj_naDom_dst_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_naDom_dst_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_naDom_dst_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // Vsego_dst_dt matches Vsego_dst_ot: myselect4_2 and the _3 loaders for
                        // every comboBox1 name.
                        case "SumPoSchetu_Vsego_dst_dt":
                            myselect4_2();
                            break;
                        case "Avans_Vsego_dst_dt":
                            myselect5_3();
                            break;
                        case "PereplProshPer_Vsego_dst_dt":
                            myselect6_3();
                            break;
                        case "Uderj_Vsego_dst_dt":
                            myselect7_3();
                            myselect8_3();
                            myselect9_3();
                            myselect10_3();
                            myselect11_3();
                            break;
                        case "DebitZadolj_Vsego_dst_dt":
                            myselect12_3();
                            break;
                        case "OkonchRasch_Vsego_dst_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_3();
                            break;
                        // Ie and IIe vn_disp on the _dt side are per-item, like their _ot cases.
                        // Vsego_vn_disp_dt is handled by the stacked name-dependent cases further
                        // up.
                        case "SumPoSchetu_Ie_vn_disp_dt":
                            myselect4();
                            break;
                        case "Avans_Ie_vn_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Ie_vn_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_Ie_vn_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Ie_vn_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Ie_vn_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_IIe_vn_disp_dt":
                            myselect4();
                            break;
                        case "Avans_IIe_vn_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_IIe_vn_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_IIe_vn_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_IIe_vn_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_IIe_vn_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // The ds_disp_dt groups d04, d517 and Vsego all stay per-item, matching
                        // the _ot side.
                        case "SumPoSchetu_d04_ds_disp_dt":
                            myselect4();
                            break;
                        case "Avans_d04_ds_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d04_ds_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_d04_ds_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d04_ds_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d04_ds_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_d517_ds_disp_dt":
                            myselect4();
                            break;
                        case "Avans_d517_ds_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d517_ds_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_d517_ds_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d517_ds_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d517_ds_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_Vsego_ds_disp_dt":
                            myselect4();
                            break;
                        case "Avans_Vsego_ds_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Vsego_ds_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_Vsego_ds_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Vsego_ds_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Vsego_ds_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // The dpo_disp_dt groups d04, d517 and Vsego likewise call myselect4 and
                        // the _2 loaders.
                        case "SumPoSchetu_d04_dpo_disp_dt":
                            myselect4();
                            break;
                        case "Avans_d04_dpo_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d04_dpo_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_d04_dpo_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d04_dpo_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d04_dpo_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_d517_dpo_disp_dt":
                            myselect4();
                            break;
                        case "Avans_d517_dpo_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_d517_dpo_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_d517_dpo_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_d517_dpo_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_d517_dpo_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_Vsego_dpo_disp_dt":
                            myselect4();
                            break;
                        case "Avans_Vsego_dpo_disp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Vsego_dpo_disp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_Vsego_dpo_disp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Vsego_dpo_disp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Vsego_dpo_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // Vsego_disp_dt uses the _3 family, the same as Vsego_disp_ot.
                        case "SumPoSchetu_Vsego_disp_dt":
                            myselect4_2();
                            break;
                        case "Avans_Vsego_disp_dt":
                            myselect5_3();
                            break;
                        case "PereplProshPer_Vsego_disp_dt":
                            myselect6_3();
                            break;
                        case "Uderj_Vsego_disp_dt":
                            myselect7_3();
                            myselect8_3();
                            myselect9_3();
                            myselect10_3();
                            myselect11_3();
                            break;
                        case "DebitZadolj_Vsego_disp_dt":
                            myselect12_3();
                            break;
                        case "OkonchRasch_Vsego_disp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_3();
                            break;
                        // The ovn_profp_dt groups m, j and Vsego are per-item, as on the _ot side.
                        case "SumPoSchetu_m_ovn_profp_dt":
                            myselect4();
                            break;
                        case "Avans_m_ovn_profp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_m_ovn_profp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_m_ovn_profp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_m_ovn_profp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_m_ovn_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_j_ovn_profp_dt":
                            myselect4();
                            break;
                        case "Avans_j_ovn_profp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_j_ovn_profp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_j_ovn_profp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_j_ovn_profp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_j_ovn_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_Vsego_ovn_profp_dt":
                            myselect4();
                            break;
                        case "Avans_Vsego_ovn_profp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_Vsego_ovn_profp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_Vsego_ovn_profp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_Vsego_ovn_profp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_Vsego_ovn_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // The onsov_profp_dt groups profilak, predv and period are per-item. Two
                        // of their Uderj cases add a save check that no _ot case has.
                        case "SumPoSchetu_profilak_onsov_profp_dt":
                            myselect4();
                            break;
                        case "Avans_profilak_onsov_profp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_profilak_onsov_profp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_profilak_onsov_profp_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_profilak_onsov_profp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_profilak_onsov_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_predv_onsov_profp_dt":
                            myselect4();
                            break;
                        case "Avans_predv_onsov_profp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_predv_onsov_profp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_predv_onsov_profp_dt":
                            // saveCount is cleared first so that only the five calls below can
                            // bring it to 5. This method never increases it, so the final count
                            // depends on what those loaders do. For example, if four of them each
                            // add one and the fifth does not, saveCount ends at 4 and nothing is
                            // shown, since no message exists for that outcome.
                            saveCount = 0;
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            // Only exactly 5 shows the message; a count above 5 skips it just as a
                            // count below does.
                            if (saveCount == 5)
                            {

                                MessageBox.Show("Данные успешно сохранены");
                            }
                            break;
                        case "DebitZadolj_predv_onsov_profp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_predv_onsov_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "SumPoSchetu_period_onsov_profp_dt":
                            myselect4();
                            break;
                        case "Avans_period_onsov_profp_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_period_onsov_profp_dt":
                            myselect6_2();
                            break;
                        case "Uderj_period_onsov_profp_dt":
                            // Same reset and check as Uderj_predv_onsov_profp_dt: the message box
                            // appears only when the five loaders leave saveCount at exactly 5.
                            saveCount = 0;
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            if (saveCount == 5)
                            {
                                MessageBox.Show("Данные успешно сохранены");
                            }
                            break;
                        case "DebitZadolj_period_onsov_profp_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_period_onsov_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // Vsego_profp_dt uses the _3 family for every name, like Vsego_profp_ot.
                        case "SumPoSchetu_Vsego_profp_dt":
                            myselect4_2();
                            break;
                        case "Avans_Vsego_profp_dt":
                            myselect5_3();
                            break;
                        case "PereplProshPer_Vsego_profp_dt":
                            myselect6_3();
                            break;
                        case "Uderj_Vsego_profp_dt":
                            myselect7_3();
                            myselect8_3();
                            myselect9_3();
                            myselect10_3();
                            myselect11_3();
                            break;
                        case "DebitZadolj_Vsego_profp_dt":
                            myselect12_3();
                            break;
                        case "OkonchRasch_Vsego_profp_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_3();
                            break;
                        // cz_dt is per-item like cz_ot, but its Uderj case does not reset
                        // saveCount.
                        case "SumPoSchetu_cz_dt":
                            myselect4();
                            break;
                        case "Avans_cz_dt":
                            myselect5_2();
                            break;
                        case "PereplProshPer_cz_dt":
                            myselect6_2();
                            break;
                        case "Uderj_cz_dt":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_cz_dt":
                            myselect12_2();
                            break;
                        case "OkonchRasch_cz_dt":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        // SumPoSchetu_smp is the only case that calls myselect63; the other smp
                        // names use the per-item layout.
                        case "SumPoSchetu_smp":
                            myselect63();
                            break;
                        case "Avans_smp":
                            myselect5_2();
                            break;
                        case "PereplProshPer_smp":
                            myselect6_2();
                            break;
                        case "Uderj_smp":
                            myselect7_2();
                            myselect8_2();
                            myselect9_2();
                            myselect10_2();
                            myselect11_2();
                            break;
                        case "DebitZadolj_smp":
                            myselect12_2();
                            break;
                        case "OkonchRasch_smp":
                            label9.Visible = true;
                            textBox1.Visible = true;
                            myselect13_2();
                            break;
                        case "VosstanSMOvTF_smp":
                            break;                     
                    }

                    // Runs for any selected treeView1 node, matched by a case or not. For the fund
                    // name it only shows treeView2 and leaves panel2 and pictureBox1 as they were.
                    // For any other name it hides treeView2, shows panel2 and hides pictureBox1.
                    // It does not run when treeView1 has no selection.
                    if (comboBox1.Text == "ТФ ОМС Курганской области")
                    {
                        treeView2.Visible = true;
                    }
                    else
                    {
                        treeView2.Visible = false;
                        panel2.Visible = true;
                        pictureBox1.Visible = false;
                    }
                }

                // treeView2 is checked after and apart from treeView1. With selections in both
                // trees both dispatches run in one pass, treeView1's first, and both can show
                // textBox1. A hidden TreeView keeps its SelectedNode, so this block also runs
                // after treeView2 has been hidden for a non-fund name, and it runs when treeView1
                // has no selection. Each case still loads only when comboBox1's first entry is
                // selected.
                if (treeView2.SelectedNode != null)
                {
                    switch (treeView2.SelectedNode.Name)
                    {
                        case "ot":
                            // The treeView2 nodes load only while comboBox1's first entry is
                            // selected. This tests the index, not the fund text compared elsewhere
                            // in this method, so the two tests agree only while the fund's name is
                            // comboBox1's first entry. For any other entry these cases load
                            // nothing and show nothing.
                            if (comboBox1.SelectedIndex == 0)
                            {
                                // label8 is shown with textBox1 in every treeView2 case, yet
                                // label8 is not among the controls hidden at the top of this
                                // method, so once shown it stays visible on later passes through
                                // here.
                                label8.Visible = true;
                                textBox1.Visible = true;
                                // Most treeView2 nodes load through myselect12_4. The Vsego totals
                                // and the plain dt node use myselect12_44 instead, and vsh,
                                // stmp_ot and stmp_dt each have loaders of their own.
                                myselect12_4();
                            }
                            break;
                        case "amp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "dst_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "vn_disp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "ds_disp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "dpo_disp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "Vsego_disp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                // First treeView2 case to use myselect12_44; Vsego_profp_ot and
                                // both Vsego _dt nodes use it too.
                                myselect12_44();
                            }
                            break;
                        case "ovn_profp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "onsov_profp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "Vsego_profp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_44();
                            }
                            break;
                        case "dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                // The dt node calls myselect12_44 while the ot node above calls
                                // myselect12_4, so these two load through different loaders.
                                myselect12_44();
                            }
                            break;
                        case "amp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "dst_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "vn_disp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "ds_disp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "dpo_disp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "Vsego_disp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_44();
                            }
                            break;
                        case "ovn_profp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "onsov_profp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "Vsego_profp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_44();
                            }
                            break;
                        case "smp":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                // smp, cz_ot and cz_dt all load through myselect12_4 with label8
                                // and textBox1.
                                myselect12_4();
                            }
                            break;
                        case "cz_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        case "cz_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                textBox1.Visible = true;
                                myselect12_4();
                            }
                            break;
                        // vsh is the only treeView2 case that shows all three pairs (label8,
                        // label12 and label13 with textBox1 to textBox3).
                        case "vsh":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                label12.Visible = true;
                                label13.Visible = true;
                                textBox1.Visible = true;
                                textBox2.Visible = true;
                                textBox3.Visible = true;
                                // myselect7_4 is called only from this case.
                                myselect7_4();
                            }
                            break;
                        // stmp_ot shows the first and third pairs, label8 with textBox1 and
                        // label13 with textBox3, and leaves textBox2 hidden from the reset at the
                        // top; it loads through myselect14_4.
                        case "stmp_ot":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                label13.Visible = true;
                                textBox1.Visible = true;
                                textBox3.Visible = true;
                                myselect14_4();
                            }
                            break;
                        // stmp_dt is handled exactly like stmp_ot, with the same two pairs and the
                        // same myselect14_4 call.
                        case "stmp_dt":
                            if (comboBox1.SelectedIndex == 0)
                            {
                                label8.Visible = true;
                                label13.Visible = true;
                                textBox1.Visible = true;
                                textBox3.Visible = true;
                                myselect14_4();
                            }
                            break;                           
                    }
                }
            }
            else
            {
                // Reached when any of the five combo boxes has no selection; neither tree dispatch
                // runs on this path. label7 is written only here, and this method never clears it,
                // so the prompt stays up on a later pass that does pass the check.
                label7.Text = "Введите даты";
            }
        }

        }
    }
