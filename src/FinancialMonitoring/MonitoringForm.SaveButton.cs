/*
 * Handles the save button. It first checks that all five date combo boxes have a selection. It
 * then reads the name of the node selected in one of two tree views and runs the save routines
 * listed for that name. The index of comboBox1 decides which tree is read: index 0 uses treeView2,
 * whose node names are bare section suffixes, and any other index uses treeView1, whose node names
 * join a figure prefix to a section suffix. Most branches call one routine. The Uderj branches
 * reset the shared saveCount field, call a fixed run of routines, and show a success message only
 * if saveCount then equals the number of calls made.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting ;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
		/// <summary>
		/// Click handler for the save button. It returns nothing and acts only through the saveN
		/// routines it calls and the message boxes it shows. Any exception thrown by a called
		/// routine is not caught here, so routines later in the same branch would not run.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when a combo box has no selection, so all five must be set
			// before anything is saved. The && chain stops at the first unset box. For example,
			// with comboBox3 unset the whole switch is skipped and the else branch asks for the
			// dates. The dates are required even for tree nodes whose branch saves nothing.
			if(comboBox1.SelectedIndex != -1 && comboBox2.SelectedIndex != -1 && comboBox3.SelectedIndex != -1 && comboBox4.SelectedIndex != -1 && comboBox5.SelectedIndex != -1)
			{
								// The guard above already rules out -1, so the test here only
								// separates index 0 from the rest. For example, SelectedIndex 2
								// reads treeView1 below, and SelectedIndex 0 reads treeView2 in
								// the else branch. The same node name can therefore lead to
								// different routines, or to none, depending on this box.
								if((comboBox1.SelectedIndex != 0)){
									// With no selected node the expression gives "", which matches
									// no case label, so nothing is saved and no message appears. A
									// C# string switch compares ordinally and case-sensitively, so
									// a node's Name must match a label exactly; its displayed Text
									// plays no part. Labels must be unique within one switch, so
									// adding a name that is already listed will not compile.
									switch(((treeView1.SelectedNode == null) ? "" : treeView1.SelectedNode.Name))
									{
										// Only the amp_ot section has SrChislPrNas and PodushNorm
										// entries; no other suffix has a case for these prefixes,
										// so such names find no match. The amp_ot group calls its
										// own set of routines, while most other groups share save4
										// and the routines ending in _2.
										case "SrChislPrNas_amp_ot":
											save1();
											break;
											
										// Calls one routine and shows no message from this
										// handler. Any feedback to the user has to come from save2
										// itself.
										case "PodushNorm_amp_ot":
											save2();
											break;
											
										// Calls three routines in a fixed order: save3, then
										// save17, then save18. No counter is reset or checked
										// here, unlike the Uderj branch, so this handler shows no
										// message for this name. If save3 throws, the other two
										// are skipped.
										case "SumPoSchetu_amp_ot":
											save3();
											save17();
											save18();
											break;
										
										// Calls save5, then save19, then save20. As with
										// SumPoSchetu_amp_ot, there is no saveCount check, so a
										// partial failure among the three calls gives no summary
										// message here.
										case "Avans_amp_ot":
											save5();
											save19();
											save20();
											break;
										
										// A single call to save6. Other groups map PereplProshPer
										// to save6_2 instead.
										case "PereplProshPer_amp_ot":
											save6();
											break;
										
										// saveCount is reset so that a count left from an earlier
										// click cannot count toward this check. This method only
										// resets and reads the field, so any increase before the
										// test has to come from the calls in between. The run has
										// 15 calls in groups of three: two extra routines, then
										// one of save7 to save11 (21, 22, 7; 23, 24, 8; … 29, 30,
										// 11). Keep the order and the count together: changing the
										// number of calls also means changing the 15 below.
										case "Uderj_amp_ot":
											saveCount=0;
											save21();
											save22();
											save7();
											save23();
											save24();
											save8();
											save25();
											save26();
											save9();
											save27();
											save28();
											save10();
											save29();
											save30();
											save11();
											
											// The 15 equals the number of calls above. For
											// example, if the run leaves saveCount at 14, the test
											// fails and the user sees nothing. The message appears
											// only on an exact match, so a count above 15 also
											// shows nothing.
											if(saveCount == 15)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										// Single call; the amp_ot group uses save12, while the
										// other groups use save12_2.
										case "DebitZadolj_amp_ot":
											save12();
											break;
										
										// Calls save13, save31 and save32 in order, with no count
										// check. Only amp_ot adds the two extra routines to
										// OkonchRasch; other groups call save13_2 alone.
										case "OkonchRasch_amp_ot":
											save13();
											save31();
											save32();
											break;
										
										// The only VosstanSMOvTF case that does any work. It calls
										// save14, save15 and save16 in order. Every other
										// section's VosstanSMOvTF case is empty.
										case "VosstanSMOvTF_amp_ot":
											save14();
											save15();
											save16();
											break;
										
										
										
										
										// From here on each section suffix repeats one mapping:
										// SumPoSchetu to save4, Avans to save5_2, PereplProshPer
										// to save6_2, Uderj to five routines from save7_2 to
										// save11_2, DebitZadolj to save12_2, OkonchRasch to
										// save13_2, and VosstanSMOvTF to nothing. No argument is
										// passed, so within this switch the suffix only decides
										// whether a branch is reached, not which routine runs.
										case "SumPoSchetu_stmp_ot":
											save4();
											break;
										
										// Shares save5_2 with every later Avans case.
										case "Avans_stmp_ot":
											save5_2();
											break;
										
										// Shares save6_2 with every later PereplProshPer case.
										case "PereplProshPer_stmp_ot":
											save6_2();
											break;
										
										// The five-call run used by every Uderj case outside
										// amp_ot. The counter is reset first for the same reason
										// as in the amp_ot run.
										case "Uderj_stmp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											// The threshold is 5, the number of calls in this
											// shorter run, not the 15 used for amp_ot. For
											// example, if the five calls leave saveCount at 4, no
											// message is shown.
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										// Shares save12_2 with every later DebitZadolj case.
										case "DebitZadolj_stmp_ot":
											save12_2();
											break;
										
										// Shares save13_2 with every later OkonchRasch case.
										case "OkonchRasch_stmp_ot":
											save13_2();
											break;
										
										// The label matches but its body is empty. Selecting this
										// node therefore saves nothing and shows nothing, the same
										// outcome as a name with no case.
										case "VosstanSMOvTF_stmp_ot":
											break;
										
										
										
										
										
										
										// The vstmp_ot section uses exactly the same seven
										// mappings as stmp_ot. For example, Avans_vstmp_ot and
										// Avans_stmp_ot both run save5_2 alone.
										case "SumPoSchetu_vstmp_ot":
											save4();
											break;
										
										case "Avans_vstmp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_vstmp_ot":
											save6_2();
											break;
										
										// Same five-call run and threshold of 5 as the stmp_ot
										// section.
										case "Uderj_vstmp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_vstmp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_vstmp_ot":
											save13_2();
											break;
										
										// Empty case; no routine runs for this node.
										case "VosstanSMOvTF_vstmp_ot":
											break;
										
										
										
										
										
										
										// The prSt_dst_ot names join the prefix to the suffix with
										// an underscore, as in SumPoSchetu_prSt_dst_ot. A tree
										// node must carry this exact combined Name to reach the
										// branch.
										case "SumPoSchetu_prSt_dst_ot":
											save4();
											break;
										
										case "Avans_prSt_dst_ot":
											save5_2();
											break;
										
										case "PereplProshPer_prSt_dst_ot":
											save6_2();
											break;
										
										// saveCount is reset to 0 here as well, so the test below
										// counts only the five calls in this branch.
										case "Uderj_prSt_dst_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_prSt_dst_ot":
											save12_2();
											break;
										
										case "OkonchRasch_prSt_dst_ot":
											save13_2();
											break;
										
										// Empty case, like every VosstanSMOvTF case outside
										// amp_ot.
										case "VosstanSMOvTF_prSt_dst_ot":
											break;
										
										
										
										
										
										
										// The prPol_dst_ot section repeats the standard seven
										// mappings; a new section would need the same seven labels
										// added to reach its routines.
										case "SumPoSchetu_prPol_dst_ot":
											save4();
											break;
										
										case "Avans_prPol_dst_ot":
											save5_2();
											break;
										
										case "PereplProshPer_prPol_dst_ot":
											save6_2();
											break;
										
										// Same counted run as the other sections. The body is
										// duplicated per label rather than shared, so a change to
										// the run has to be made in each copy.
										case "Uderj_prPol_dst_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_prPol_dst_ot":
											save12_2();
											break;
										
										case "OkonchRasch_prPol_dst_ot":
											save13_2();
											break;
										
										// Empty case; nothing is saved for this node.
										case "VosstanSMOvTF_prPol_dst_ot":
											break;
											
											
										
										
										
										// The naDom_dst_ot section follows the standard mapping;
										// SumPoSchetu here runs save4 alone.
										case "SumPoSchetu_naDom_dst_ot":
											save4();
											break;
										
										case "Avans_naDom_dst_ot":
											save5_2();
											break;
										
										case "PereplProshPer_naDom_dst_ot":
											save6_2();
											break;
										
										// The counted run: reset, five calls, then the success
										// message only if the count is exactly 5.
										case "Uderj_naDom_dst_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_naDom_dst_ot":
											save12_2();
											break;
										
										case "OkonchRasch_naDom_dst_ot":
											save13_2();
											break;
										
										// Empty case.
										case "VosstanSMOvTF_naDom_dst_ot":
											break;
											
											
										
										
										
										// The Ie_vn_disp_ot section starts the dispensary-style
										// suffixes; it uses the standard mapping unchanged.
										case "SumPoSchetu_Ie_vn_disp_ot":
											save4();
											break;
										
										case "Avans_Ie_vn_disp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_Ie_vn_disp_ot":
											save6_2();
											break;
										
										// Same five-call run as above; the message depends only on
										// saveCount, not on which section was selected.
										case "Uderj_Ie_vn_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_Ie_vn_disp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_Ie_vn_disp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_Ie_vn_disp_ot":
											break;
											
											
									
											
										
										// The IIe_vn_disp_ot section mirrors the Ie_vn_disp_ot
										// section one to one.
										case "SumPoSchetu_IIe_vn_disp_ot":
											save4();
											break;
										
										case "Avans_IIe_vn_disp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_IIe_vn_disp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_IIe_vn_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_IIe_vn_disp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_IIe_vn_disp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_IIe_vn_disp_ot":
											break;
											
											
									
											
										
										// The d04_ds_disp_ot section uses the standard mapping.
										case "SumPoSchetu_d04_ds_disp_ot":
											save4();
											break;
										
										case "Avans_d04_ds_disp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_d04_ds_disp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d04_ds_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d04_ds_disp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_d04_ds_disp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d04_ds_disp_ot":
											break;
											
											
									
																					
										
										// The d517_ds_disp_ot section uses the standard mapping;
										// only the suffix differs from the d04 section above.
										case "SumPoSchetu_d517_ds_disp_ot":
											save4();
											break;
										
										case "Avans_d517_ds_disp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_d517_ds_disp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d517_ds_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d517_ds_disp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_d517_ds_disp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d517_ds_disp_ot":
											break;

										
									
										
										
										
										// The d04_dpo_disp_ot section uses the standard mapping.
										case "SumPoSchetu_d04_dpo_disp_ot":
											save4();
											break;
										
										case "Avans_d04_dpo_disp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_d04_dpo_disp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d04_dpo_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d04_dpo_disp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_d04_dpo_disp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d04_dpo_disp_ot":
											break;
											
											
											
									
										
										// The d517_dpo_disp_ot section uses the standard mapping.
										case "SumPoSchetu_d517_dpo_disp_ot":
											save4();
											break;
										
										case "Avans_d517_dpo_disp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_d517_dpo_disp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d517_dpo_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d517_dpo_disp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_d517_dpo_disp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d517_dpo_disp_ot":
											break;
											
											
									
													
										
										// The m_ovn_profp_ot section uses the standard mapping.
										case "SumPoSchetu_m_ovn_profp_ot":
											save4();
											break;
										
										case "Avans_m_ovn_profp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_m_ovn_profp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_m_ovn_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_m_ovn_profp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_m_ovn_profp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_m_ovn_profp_ot":
											break;
											
											
										
										
										
										// The j_ovn_profp_ot section uses the standard mapping,
										// the same as m_ovn_profp_ot.
										case "SumPoSchetu_j_ovn_profp_ot":
											save4();
											break;
										
										case "Avans_j_ovn_profp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_j_ovn_profp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_j_ovn_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_j_ovn_profp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_j_ovn_profp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_j_ovn_profp_ot":
											break;
											
											
										
										
										
										// The profilak_onsov_profp_ot section uses the standard
										// mapping.
										case "SumPoSchetu_profilak_onsov_profp_ot":
											save4();
											break;
										
										case "Avans_profilak_onsov_profp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_profilak_onsov_profp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_profilak_onsov_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_profilak_onsov_profp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_profilak_onsov_profp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_profilak_onsov_profp_ot":
											break;
											
											
										
										
										
										// The predv_onsov_profp_ot section uses the standard
										// mapping.
										case "SumPoSchetu_predv_onsov_profp_ot":
											save4();
											break;
										
										case "Avans_predv_onsov_profp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_predv_onsov_profp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_predv_onsov_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_predv_onsov_profp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_predv_onsov_profp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_predv_onsov_profp_ot":
											break;
											
										
										
										
										
										// The period_onsov_profp_ot section uses the standard
										// mapping.
										case "SumPoSchetu_period_onsov_profp_ot":
											save4();
											break;
										
										case "Avans_period_onsov_profp_ot":
											save5_2();
											break;
										
										case "PereplProshPer_period_onsov_profp_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_period_onsov_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_period_onsov_profp_ot":
											save12_2();
											break;
										
										case "OkonchRasch_period_onsov_profp_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_period_onsov_profp_ot":
											break;
										
										
										
										
										
										// The cz_ot section closes the ot sections with the
										// standard mapping.
										case "SumPoSchetu_cz_ot":
											save4();
											break;
										
										case "Avans_cz_ot":
											save5_2();
											break;
										
										case "PereplProshPer_cz_ot":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_cz_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_cz_ot":
											save12_2();
											break;
										
										case "OkonchRasch_cz_ot":
											save13_2();
											break;
										
										case "VosstanSMOvTF_cz_ot":
											break;
											
											
										
										
										
										// The dt sections begin here. Unlike amp_ot, the amp_dt
										// section uses the shared routines: SumPoSchetu_amp_dt
										// runs save4, not save3 with save17 and save18. It also
										// has no SrChislPrNas or PodushNorm entries.
										case "SumPoSchetu_amp_dt":
											save4();
											break;
										
										case "Avans_amp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_amp_dt":
											save6_2();
											break;
										
										// The amp_dt Uderj case uses the five-call run with
										// threshold 5, not the fifteen-call run of amp_ot.
										case "Uderj_amp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_amp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_amp_dt":
											save13_2();
											break;
										
										// Empty, unlike VosstanSMOvTF_amp_ot, which calls three
										// routines.
										case "VosstanSMOvTF_amp_dt":
											break;
											
											
										
										
										
										// The stmp_dt section matches stmp_ot apart from the
										// suffix.
										case "SumPoSchetu_stmp_dt":
											save4();
											break;
										
										case "Avans_stmp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_stmp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_stmp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_stmp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_stmp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_stmp_dt":
											break;
											
											
										
										
										
										// The prSt_dst_dt section uses the standard mapping.
										case "SumPoSchetu_prSt_dst_dt":
											save4();
											break;
										
										case "Avans_prSt_dst_dt":
											save5_2();
											break;
										
										case "PereplProshPer_prSt_dst_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_prSt_dst_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_prSt_dst_dt":
											save12_2();
											break;
										
										case "OkonchRasch_prSt_dst_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_prSt_dst_dt":
											break;
											
											
										
										
										
										// The prPol_dst_dt section uses the standard mapping.
										case "SumPoSchetu_prPol_dst_dt":
											save4();
											break;
										
										case "Avans_prPol_dst_dt":
											save5_2();
											break;
										
										case "PereplProshPer_prPol_dst_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_prPol_dst_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_prPol_dst_dt":
											save12_2();
											break;
										
										case "OkonchRasch_prPol_dst_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_prPol_dst_dt":
											break;
											
											
										
										
										
										// The naDom_dst_dt section uses the standard mapping.
										case "SumPoSchetu_naDom_dst_dt":
											save4();
											break;
										
										case "Avans_naDom_dst_dt":
											save5_2();
											break;
										
										case "PereplProshPer_naDom_dst_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_naDom_dst_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_naDom_dst_dt":
											save12_2();
											break;
										
										case "OkonchRasch_naDom_dst_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_naDom_dst_dt":
											break;
											
											
										
										
										
										// The Ie_vn_disp_dt section uses the standard mapping.
										case "SumPoSchetu_Ie_vn_disp_dt":
											save4();
											break;
										
										case "Avans_Ie_vn_disp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_Ie_vn_disp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_Ie_vn_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_Ie_vn_disp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_Ie_vn_disp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_Ie_vn_disp_dt":
											break;
											
											
										
										
										
										// The IIe_vn_disp_dt section uses the standard mapping.
										case "SumPoSchetu_IIe_vn_disp_dt":
											save4();
											break;
										
										case "Avans_IIe_vn_disp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_IIe_vn_disp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_IIe_vn_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_IIe_vn_disp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_IIe_vn_disp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_IIe_vn_disp_dt":
											break;
											
											
										
										
										
										// The d04_ds_disp_dt section uses the standard mapping.
										case "SumPoSchetu_d04_ds_disp_dt":
											save4();
											break;
										
										case "Avans_d04_ds_disp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_d04_ds_disp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d04_ds_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d04_ds_disp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_d04_ds_disp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d04_ds_disp_dt":
											break;
																				
											
										
										// The d517_ds_disp_dt section uses the standard mapping.
										case "SumPoSchetu_d517_ds_disp_dt":
											save4();
											break;
										
										case "Avans_d517_ds_disp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_d517_ds_disp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d517_ds_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d517_ds_disp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_d517_ds_disp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d517_ds_disp_dt":
											break;
											
											
									
										
										
										// The d04_dpo_disp_dt section uses the standard mapping.
										case "SumPoSchetu_d04_dpo_disp_dt":
											save4();
											break;
										
										case "Avans_d04_dpo_disp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_d04_dpo_disp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d04_dpo_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d04_dpo_disp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_d04_dpo_disp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d04_dpo_disp_dt":
											break;
											
											
									
										
										// The d517_dpo_disp_dt section uses the standard mapping.
										case "SumPoSchetu_d517_dpo_disp_dt":
											save4();
											break;
										
										case "Avans_d517_dpo_disp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_d517_dpo_disp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_d517_dpo_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_d517_dpo_disp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_d517_dpo_disp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_d517_dpo_disp_dt":
											break;
											
											
									
																					
										
										// The m_ovn_profp_dt section uses the standard mapping.
										case "SumPoSchetu_m_ovn_profp_dt":
											save4();
											break;
										
										case "Avans_m_ovn_profp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_m_ovn_profp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_m_ovn_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_m_ovn_profp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_m_ovn_profp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_m_ovn_profp_dt":
											break;
											
											
										
										
										
										// The j_ovn_profp_dt section uses the standard mapping.
										case "SumPoSchetu_j_ovn_profp_dt":
											save4();
											break;
										
										case "Avans_j_ovn_profp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_j_ovn_profp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_j_ovn_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_j_ovn_profp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_j_ovn_profp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_j_ovn_profp_dt":
											break;
											
											
										
										
										
										// The profilak_onsov_profp_dt section uses the standard
										// mapping.
										case "SumPoSchetu_profilak_onsov_profp_dt":
											save4();
											break;
										
										case "Avans_profilak_onsov_profp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_profilak_onsov_profp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_profilak_onsov_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_profilak_onsov_profp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_profilak_onsov_profp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_profilak_onsov_profp_dt":
											break;
											
											
										
										
										
										// The predv_onsov_profp_dt section uses the standard
										// mapping.
										case "SumPoSchetu_predv_onsov_profp_dt":
											save4();
											break;
										
										case "Avans_predv_onsov_profp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_predv_onsov_profp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_predv_onsov_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_predv_onsov_profp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_predv_onsov_profp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_predv_onsov_profp_dt":
											break;
											
										
										
										
										
										// The period_onsov_profp_dt section uses the standard
										// mapping.
										case "SumPoSchetu_period_onsov_profp_dt":
											save4();
											break;
										
										case "Avans_period_onsov_profp_dt":
											save5_2();
											break;
										
										case "PereplProshPer_period_onsov_profp_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_period_onsov_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_period_onsov_profp_dt":
											save12_2();
											break;
										
										case "OkonchRasch_period_onsov_profp_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_period_onsov_profp_dt":
											break;
										
										
										
										
										
										// The cz_dt section uses the standard mapping.
										case "SumPoSchetu_cz_dt":
											save4();
											break;
										
										case "Avans_cz_dt":
											save5_2();
											break;
										
										case "PereplProshPer_cz_dt":
											save6_2();
											break;
										
										// Counted run with threshold 5.
										case "Uderj_cz_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_cz_dt":
											save12_2();
											break;
										
										case "OkonchRasch_cz_dt":
											save13_2();
											break;
										
										case "VosstanSMOvTF_cz_dt":
											break;
											
											
									
										
										
										// The smp names have no ot or dt suffix. This is the only
										// section outside amp_ot whose SumPoSchetu case does not
										// call save4; it calls save63 instead. The other smp cases
										// keep the standard mapping.
										case "SumPoSchetu_smp":
											save63();
											break;
										
										case "Avans_smp":
											save5_2();
											break;
										
										case "PereplProshPer_smp":
											save6_2();
											break;
										
										// Counted run with threshold 5, as in the suffixed
										// sections.
										case "Uderj_smp":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										case "DebitZadolj_smp":
											save12_2();
											break;
										
										case "OkonchRasch_smp":
											save13_2();
											break;
										
										// Empty case.
										case "VosstanSMOvTF_smp":
											break;
											
											
										
										
										
										// The Vsego names below come in groups of eight per
										// prefix: vn, ds, dpo and an overall disp, each with ot
										// and dt. Every SumPoSchetu_Vsego case runs save4, the
										// same routine as a single section.
										case "SumPoSchetu_Vsego_vn_disp_ot":
											save4();
											break;
										
										case "SumPoSchetu_Vsego_ds_disp_ot":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_dpo_disp_ot":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_disp_ot":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_vn_disp_dt":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_ds_disp_dt":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_dpo_disp_dt":
											save4();
											break;
										
										case "SumPoSchetu_Vsego_disp_dt":
											save4();
											break;
										
										
										
										// All eight Avans_Vsego disp cases run save5_2.
										case "Avans_Vsego_vn_disp_ot":
											save5_2();
											break;
										
										case "Avans_Vsego_ds_disp_ot":
											save5_2();
											break;
											
										case "Avans_Vsego_dpo_disp_ot":
											save5_2();
											break;
											
										case "Avans_Vsego_disp_ot":
											save5_2();
											break;
											
										case "Avans_Vsego_vn_disp_dt":
											save5_2();
											break;
											
										case "Avans_Vsego_ds_disp_dt":
											save5_2();
											break;
											
										case "Avans_Vsego_dpo_disp_dt":
											save5_2();
											break;
											
										case "Avans_Vsego_disp_dt":
											save5_2();
											break;





										// All eight PereplProshPer_Vsego disp cases run save6_2.
										case "PereplProshPer_Vsego_vn_disp_ot":
											save6_2();
											break;
										
										case "PereplProshPer_Vsego_ds_disp_ot":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_dpo_disp_ot":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_disp_ot":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_vn_disp_dt":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_ds_disp_dt":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_dpo_disp_dt":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_disp_dt":
											save6_2();
											break;





										// Each of the eight Uderj_Vsego disp cases repeats the
										// full counted run. The body is written out per label, so
										// a change to the run or to its threshold of 5 has to be
										// repeated in all of them.
										case "Uderj_Vsego_vn_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
										
										// Same counted run for the ds total.
										case "Uderj_Vsego_ds_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										// Same counted run for the dpo total.
										case "Uderj_Vsego_dpo_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										// Same counted run for the overall disp total.
										case "Uderj_Vsego_disp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										// The dt counterparts repeat the same run with threshold
										// 5.
										case "Uderj_Vsego_vn_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										case "Uderj_Vsego_ds_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										case "Uderj_Vsego_dpo_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										case "Uderj_Vsego_disp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;






										// All eight DebitZadolj_Vsego disp cases run save12_2.
										case "DebitZadolj_Vsego_vn_disp_ot":
											save12_2();
											break;
										
										case "DebitZadolj_Vsego_ds_disp_ot":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_dpo_disp_ot":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_disp_ot":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_vn_disp_dt":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_ds_disp_dt":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_dpo_disp_dt":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_disp_dt":
											save12_2();
											break;






										// All eight OkonchRasch_Vsego disp cases run save13_2. No
										// VosstanSMOvTF_Vsego label exists, so such a name matches
										// nothing and saves nothing.
										case "OkonchRasch_Vsego_vn_disp_ot":
											save13_2();
											break;
										
										case "OkonchRasch_Vsego_ds_disp_ot":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_dpo_disp_ot":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_disp_ot":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_vn_disp_dt":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_ds_disp_dt":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_dpo_disp_dt":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_disp_dt":
											save13_2();
											break;






										// The profp totals cover only ovn and onsov, each with ot
										// and dt, so four labels per prefix. SumPoSchetu again
										// maps to save4.
										case "SumPoSchetu_Vsego_ovn_profp_ot":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_onsov_profp_ot":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_ovn_profp_dt":
											save4();
											break;
											
										case "SumPoSchetu_Vsego_onsov_profp_dt":
											save4();
											break;
											
										// PereplProshPer profp totals run save6_2.
										case "PereplProshPer_Vsego_ovn_profp_ot":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_onsov_profp_ot":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_ovn_profp_dt":
											save6_2();
											break;
											
										case "PereplProshPer_Vsego_onsov_profp_dt":
											save6_2();
											break;
											
										// Avans profp totals run save5_2.
										case "Avans_Vsego_ovn_profp_ot":
											save5_2();
											break;
											
										case "Avans_Vsego_onsov_profp_ot":
											save5_2();
											break;
											
										case "Avans_Vsego_ovn_profp_dt":
											save5_2();
											break;
											
										case "Avans_Vsego_onsov_profp_dt":
											save5_2();
											break;
											
										// Counted run with threshold 5, repeated for each of the
										// four profp totals.
										case "Uderj_Vsego_ovn_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										case "Uderj_Vsego_onsov_profp_ot":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										// The dt profp totals also reset saveCount before their
										// five calls.
										case "Uderj_Vsego_ovn_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										case "Uderj_Vsego_onsov_profp_dt":
											saveCount=0;
											save7_2();
											save8_2();
											save9_2();
											save10_2();
											save11_2();
											
											if(saveCount == 5)
											{
												MessageBox.Show("Данные успешно сохранены");
											}
											break;
											
										// DebitZadolj profp totals run save12_2.
										case "DebitZadolj_Vsego_ovn_profp_ot":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_onsov_profp_ot":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_ovn_profp_dt":
											save12_2();
											break;
											
										case "DebitZadolj_Vsego_onsov_profp_dt":
											save12_2();
											break;
											
										// OkonchRasch profp totals run save13_2; this is the last
										// label in the first switch.
										case "OkonchRasch_Vsego_ovn_profp_ot":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_onsov_profp_ot":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_ovn_profp_dt":
											save13_2();
											break;
											
										case "OkonchRasch_Vsego_onsov_profp_dt":
											save13_2();
											break;
											
									}
								}else{
									// Reached only when comboBox1 is at index 0. Node names here
									// are bare suffixes with no figure prefix, and a missing
									// selection again becomes "", which matches nothing. This
									// switch never touches saveCount and shows no success message
									// of its own. Most names run save12_4; vsh runs save7_4;
									// stmp_ot and stmp_dt run save14_4.
									switch(((treeView2.SelectedNode == null) ? "" : treeView2.SelectedNode.Name))
									{
										// The amp section, with both ot and dt, runs the same
										// save12_4 as most other names.
										case "amp_ot":
											save12_4();
											break;
										
										case "dst_ot":
											save12_4();
											break;
											
										case "vn_disp_ot":
											save12_4();
											break;
											
										case "ds_disp_ot":
											save12_4();
											break;
											
										case "dpo_disp_ot":
											save12_4();
											break;
											
										// Empty: the disp total for ot saves nothing, while its
										// parts vn_disp_ot, ds_disp_ot and dpo_disp_ot each run
										// save12_4.
										case "Vsego_disp_ot":
											break;
											
										case "ovn_profp_ot":
											save12_4();
											break;
											
										case "onsov_profp_ot":
											save12_4();
											break;
											
										// Unlike Vsego_disp_ot, this profp total does run
										// save12_4, but its dt counterpart further down is empty.
										case "Vsego_profp_ot":
											save12_4();
											break;
											
										case "amp_dt":
											save12_4();
											break;
										
										case "dst_dt":
											save12_4();
											break;
											
										case "vn_disp_dt":
											save12_4();
											break;
											
										case "ds_disp_dt":
											save12_4();
											break;
											
										case "dpo_disp_dt":
											save12_4();
											break;
											
										// Empty, matching Vsego_disp_ot.
										case "Vsego_disp_dt":
											break;
											
										case "ovn_profp_dt":
											save12_4();
											break;
											
										case "onsov_profp_dt":
											save12_4();
											break;
											
										// Empty, although Vsego_profp_ot above runs save12_4.
										case "Vsego_profp_dt":
											break;
										
										case "cz_ot":
											save12_4();
											break;
											
										case "cz_dt":
											save12_4();
											break;
											
										// smp has no ot or dt variant in this tree either.
										case "smp":
											save12_4();
											break;
											
										// The only name here that runs save7_4.
										case "vsh":
											save7_4();
											break;
											
										// Both stmp names run save14_4 rather than save12_4.
										case "stmp_ot":
											save14_4();
											break;
											
										case "stmp_dt":
											save14_4();
											break;
									}
								}
			}else{
				// Reached when any of the five combo boxes has no selection ("Введите даты" asks
				// the user to enter the dates). Neither tree view is read and no routine runs.
				MessageBox.Show("Введите даты");
			}
		}
    }
}
