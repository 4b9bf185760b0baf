/*
 * Routes each tick or untick of checkBox1 to numbered lock routines chosen by the selected tree
 * node. When comboBox1 is at index 0, the choice comes from treeView2 and has only two outcomes.
 * Otherwise, the Name of treeView1's selected node is matched against a string switch with no
 * default case. Each node ending in _amp_ot gets its own sequence of routines, while the other
 * nodes of a section share a single routine. This means a new node does nothing until its Name is
 * added to the right case list. Only one Uderj group checks saveCount and shows a success message.
 * On the other paths this handler shows no message of its own after the opening one.
 */
using System;
using System.Windows.Forms;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Runs on every change of checkBox1, both when it is ticked and when it is cleared,
        /// because Checked is never read here. Which routines run depends only on the node
        /// currently selected in treeView1 (in treeView2 for the fund).
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            MessageBox.Show("!!!");
            // For the fund the lock follows treeView2, as saving does.
            if (comboBox1.SelectedIndex == 0) { if (treeView2.SelectedNode != null) { if (treeView2.SelectedNode.Name == "vsh") zamok7_4(); else LockFund(); } return; }
            // When no node is selected, SelectedNode is null and nothing is dispatched. Dispatch
            // goes by the node's Name, not its displayed Text, so the case labels below must match
            // node names exactly: a C# string switch is ordinal and case-sensitive.
            if (treeView1.SelectedNode == null)
                return;
            // The Name is read once here, before any routine runs. Routines that change the
            // selection during this call do not change which case runs.
            string selected_name = treeView1.SelectedNode.Name;

            // There is no default branch. A Name that matches no label, for example a new node
            // added to treeView1 but not listed below, leaves the switch with nothing run and
            // nothing reported.
            switch (selected_name)
            {
                #region Расчётные листы
                // The _amp_ot nodes in this region each have a hand-written call sequence, unlike
                // the shared-routine groups further down. For example, SumPoSchetu_amp_ot runs
                // zamok3, zamok17 and zamok18, while SumPoSchetu_amp_dt falls into the zamok4
                // group.
                case "SrChislPrNas_amp_ot":

                    // This is the only call for this node; no other routine is combined with
                    // zamok1.
                    zamok1();
                    break;

                case "PodushNorm_amp_ot":

                    zamok2();
                    break;

                case "SumPoSchetu_amp_ot":

                    // The three routines run in sequence. If one throws, the exception leaves the
                    // handler and the routines after it are skipped.
                    zamok3();
                    zamok17();
                    zamok18();
                    break;

                case "Avans_amp_ot":

                    // Avans_amp_ot gets this three-step sequence, whereas every other Avans node,
                    // including Avans_amp_dt and Avans_smp, goes to zamok5_2 alone.
                    zamok5();
                    zamok19();
                    zamok20();
                    break;

                case "PereplProshPer_amp_ot":

                    // PereplProshPer_amp_ot alone uses zamok6; the 47 other PereplProshPer nodes
                    // use zamok6_2.
                    zamok6();
                    break;

                case "Uderj_amp_ot":

                    // These fifteen calls follow a fixed pattern: each of zamok7 to zamok11 is
                    // preceded by a pair from zamok21 to zamok30 (21–22, 23–24, 25–26, 27–28,
                    // 29–30). Keep that pairing when editing. Unlike the second Uderj group below,
                    // this path does not touch saveCount and shows no confirmation.
                    zamok21();
                    zamok22();
                    zamok7();
                    zamok23();
                    zamok24();
                    zamok8();
                    zamok25();
                    zamok26();
                    zamok9();
                    zamok27();
                    zamok28();
                    zamok10();
                    zamok29();
                    zamok30();
                    zamok11();
                    break;

                case "DebitZadolj_amp_ot":

                    // DebitZadolj_amp_ot is the only DebitZadolj node routed to zamok12; the rest
                    // use zamok12_2.
                    zamok12();
                    break;

                case "OkonchRasch_amp_ot":

                    // OkonchRasch_amp_ot runs zamok13 followed by zamok31 and zamok32, while all
                    // other OkonchRasch nodes run only zamok13_2.
                    zamok13();
                    zamok31();
                    zamok32();
                    break;

                case "VosstanSMOvTF_amp_ot":

                    // Only the amp_ot node of this section appears in the switch. Any other node
                    // whose name starts with VosstanSMOvTF matches nothing and does nothing.
                    zamok14();
                    zamok15();
                    zamok16();
                    break;
                #endregion

                // SumPoSchetu_smp has its own routine. In the Avans, PereplProshPer, Uderj,
                // DebitZadolj and OkonchRasch sections, the smp node instead joins that section's
                // shared group.
                case "SumPoSchetu_smp":

                    zamok63();
                    break;

                // These 46 labels all fall through to one call. The group includes
                // SumPoSchetu_amp_dt, but not SumPoSchetu_amp_ot or SumPoSchetu_smp, which are
                // handled above.
                case "SumPoSchetu_stmp_ot":
                case "SumPoSchetu_vstmp_ot":
                case "SumPoSchetu_prSt_dst_ot":
                case "SumPoSchetu_prPol_dst_ot":
                case "SumPoSchetu_naDom_dst_ot":
                case "SumPoSchetu_Ie_vn_disp_ot":
                case "SumPoSchetu_IIe_vn_disp_ot":
                case "SumPoSchetu_d04_ds_disp_ot":
                case "SumPoSchetu_d517_ds_disp_ot":
                case "SumPoSchetu_d04_dpo_disp_ot":
                case "SumPoSchetu_d517_dpo_disp_ot":
                case "SumPoSchetu_m_ovn_profp_ot":
                case "SumPoSchetu_j_ovn_profp_ot":
                case "SumPoSchetu_profilak_onsov_profp_ot":
                case "SumPoSchetu_predv_onsov_profp_ot":
                case "SumPoSchetu_period_onsov_profp_ot":
                case "SumPoSchetu_cz_ot":
                case "SumPoSchetu_amp_dt":
                case "SumPoSchetu_stmp_dt":
                case "SumPoSchetu_prSt_dst_dt":
                case "SumPoSchetu_prPol_dst_dt":
                case "SumPoSchetu_naDom_dst_dt":
                case "SumPoSchetu_Ie_vn_disp_dt":
                case "SumPoSchetu_IIe_vn_disp_dt":
                case "SumPoSchetu_d04_ds_disp_dt":
                case "SumPoSchetu_d517_ds_disp_dt":
                case "SumPoSchetu_d04_dpo_disp_dt":
                case "SumPoSchetu_d517_dpo_disp_dt":
                case "SumPoSchetu_m_ovn_profp_dt":
                case "SumPoSchetu_j_ovn_profp_dt":
                case "SumPoSchetu_profilak_onsov_profp_dt":
                case "SumPoSchetu_predv_onsov_profp_dt":
                case "SumPoSchetu_period_onsov_profp_dt":
                case "SumPoSchetu_cz_dt":
                case "SumPoSchetu_Vsego_vn_disp_ot":
                case "SumPoSchetu_Vsego_ds_disp_ot":
                case "SumPoSchetu_Vsego_dpo_disp_ot":
                case "SumPoSchetu_Vsego_disp_ot":
                case "SumPoSchetu_Vsego_vn_disp_dt":
                case "SumPoSchetu_Vsego_ds_disp_dt":
                case "SumPoSchetu_Vsego_dpo_disp_dt":
                case "SumPoSchetu_Vsego_disp_dt":
                case "SumPoSchetu_Vsego_ovn_profp_ot":
                case "SumPoSchetu_Vsego_onsov_profp_ot":
                case "SumPoSchetu_Vsego_ovn_profp_dt":
                case "SumPoSchetu_Vsego_onsov_profp_dt":

                    // Every node in the group gets identical handling, so zamok4 itself has to
                    // tell the nodes apart if they need different behaviour.
                    zamok4();
                    break;

                // These 47 labels cover every Avans node except Avans_amp_ot.
                case "Avans_stmp_ot":
                case "Avans_vstmp_ot":
                case "Avans_prSt_dst_ot":
                case "Avans_prPol_dst_ot":
                case "Avans_naDom_dst_ot":
                case "Avans_Ie_vn_disp_ot":
                case "Avans_IIe_vn_disp_ot":
                case "Avans_d04_ds_disp_ot":
                case "Avans_d517_ds_disp_ot":
                case "Avans_d04_dpo_disp_ot":
                case "Avans_d517_dpo_disp_ot":
                case "Avans_m_ovn_profp_ot":
                case "Avans_j_ovn_profp_ot":
                case "Avans_profilak_onsov_profp_ot":
                case "Avans_predv_onsov_profp_ot":
                case "Avans_period_onsov_profp_ot":
                case "Avans_cz_ot":
                case "Avans_amp_dt":
                case "Avans_stmp_dt":
                case "Avans_prSt_dst_dt":
                case "Avans_prPol_dst_dt":
                case "Avans_naDom_dst_dt":
                case "Avans_Ie_vn_disp_dt":
                case "Avans_IIe_vn_disp_dt":
                case "Avans_d04_ds_disp_dt":
                case "Avans_d517_ds_disp_dt":
                case "Avans_d04_dpo_disp_dt":
                case "Avans_d517_dpo_disp_dt":
                case "Avans_m_ovn_profp_dt":
                case "Avans_j_ovn_profp_dt":
                case "Avans_profilak_onsov_profp_dt":
                case "Avans_predv_onsov_profp_dt":
                case "Avans_period_onsov_profp_dt":
                case "Avans_cz_dt":
                case "Avans_smp":
                case "Avans_Vsego_vn_disp_ot":
                case "Avans_Vsego_ds_disp_ot":
                case "Avans_Vsego_dpo_disp_ot":
                case "Avans_Vsego_disp_ot":
                case "Avans_Vsego_vn_disp_dt":
                case "Avans_Vsego_ds_disp_dt":
                case "Avans_Vsego_dpo_disp_dt":
                case "Avans_Vsego_disp_dt":
                case "Avans_Vsego_ovn_profp_ot":
                case "Avans_Vsego_onsov_profp_ot":
                case "Avans_Vsego_ovn_profp_dt":
                case "Avans_Vsego_onsov_profp_dt":

                    // A single routine serves all the Avans nodes listed, with no per-node
                    // arguments passed.
                    zamok5_2();
                    break;

                // These 47 labels include PereplProshPer_smp and PereplProshPer_amp_dt; only
                // PereplProshPer_amp_ot is routed elsewhere.
                case "PereplProshPer_stmp_ot":
                case "PereplProshPer_vstmp_ot":
                case "PereplProshPer_prSt_dst_ot":
                case "PereplProshPer_prPol_dst_ot":
                case "PereplProshPer_naDom_dst_ot":
                case "PereplProshPer_Ie_vn_disp_ot":
                case "PereplProshPer_IIe_vn_disp_ot":
                case "PereplProshPer_d04_ds_disp_ot":
                case "PereplProshPer_d517_ds_disp_ot":
                case "PereplProshPer_d04_dpo_disp_ot":
                case "PereplProshPer_d517_dpo_disp_ot":
                case "PereplProshPer_m_ovn_profp_ot":
                case "PereplProshPer_j_ovn_profp_ot":
                case "PereplProshPer_profilak_onsov_profp_ot":
                case "PereplProshPer_predv_onsov_profp_ot":
                case "PereplProshPer_period_onsov_profp_ot":
                case "PereplProshPer_cz_ot":
                case "PereplProshPer_amp_dt":
                case "PereplProshPer_stmp_dt":
                case "PereplProshPer_prSt_dst_dt":
                case "PereplProshPer_prPol_dst_dt":
                case "PereplProshPer_naDom_dst_dt":
                case "PereplProshPer_Ie_vn_disp_dt":
                case "PereplProshPer_IIe_vn_disp_dt":
                case "PereplProshPer_d04_ds_disp_dt":
                case "PereplProshPer_d517_ds_disp_dt":
                case "PereplProshPer_d04_dpo_disp_dt":
                case "PereplProshPer_d517_dpo_disp_dt":
                case "PereplProshPer_m_ovn_profp_dt":
                case "PereplProshPer_j_ovn_profp_dt":
                case "PereplProshPer_profilak_onsov_profp_dt":
                case "PereplProshPer_predv_onsov_profp_dt":
                case "PereplProshPer_period_onsov_profp_dt":
                case "PereplProshPer_cz_dt":
                case "PereplProshPer_smp":
                case "PereplProshPer_Vsego_vn_disp_ot":
                case "PereplProshPer_Vsego_ds_disp_ot":
                case "PereplProshPer_Vsego_dpo_disp_ot":
                case "PereplProshPer_Vsego_disp_ot":
                case "PereplProshPer_Vsego_vn_disp_dt":
                case "PereplProshPer_Vsego_ds_disp_dt":
                case "PereplProshPer_Vsego_dpo_disp_dt":
                case "PereplProshPer_Vsego_disp_dt":
                case "PereplProshPer_Vsego_ovn_profp_ot":
                case "PereplProshPer_Vsego_onsov_profp_ot":
                case "PereplProshPer_Vsego_ovn_profp_dt":
                case "PereplProshPer_Vsego_onsov_profp_dt":

                    // One call for the whole group; as with the other shared groups, the selected
                    // Name is not passed on.
                    zamok6_2();
                    break;

                // These eleven Uderj _ot nodes run the same five routines, in the same order, as the
                // next group. This group neither resets saveCount nor shows the confirmation.
                case "Uderj_stmp_ot":
                case "Uderj_vstmp_ot":
                case "Uderj_prSt_dst_ot":
                case "Uderj_prPol_dst_ot":
                case "Uderj_naDom_dst_ot":
                case "Uderj_Ie_vn_disp_ot":
                case "Uderj_IIe_vn_disp_ot":
                case "Uderj_d04_ds_disp_ot":
                case "Uderj_d517_ds_disp_ot":
                case "Uderj_d04_dpo_disp_ot":
                case "Uderj_d517_dpo_disp_ot":

                    // The call order matches the second group exactly. Any change to one sequence
                    // should be mirrored in the other to keep the two groups alike.
                    zamok7_2();
                    zamok8_2();
                    zamok9_2();
                    zamok10_2();
                    zamok11_2();
                    break;

                // These 36 labels, plus the 11 above, account for all Uderj nodes other than
                // Uderj_amp_ot (47 in total).
                case "Uderj_m_ovn_profp_ot":
                case "Uderj_j_ovn_profp_ot":
                case "Uderj_profilak_onsov_profp_ot":
                case "Uderj_predv_onsov_profp_ot":
                case "Uderj_period_onsov_profp_ot":
                case "Uderj_cz_ot":
                case "Uderj_amp_dt":
                case "Uderj_stmp_dt":
                case "Uderj_prSt_dst_dt":
                case "Uderj_prPol_dst_dt":
                case "Uderj_naDom_dst_dt":
                case "Uderj_Ie_vn_disp_dt":
                case "Uderj_IIe_vn_disp_dt":
                case "Uderj_d04_ds_disp_dt":
                case "Uderj_d517_ds_disp_dt":
                case "Uderj_d04_dpo_disp_dt":
                case "Uderj_d517_dpo_disp_dt":
                case "Uderj_m_ovn_profp_dt":
                case "Uderj_j_ovn_profp_dt":
                case "Uderj_profilak_onsov_profp_dt":
                case "Uderj_predv_onsov_profp_dt":
                case "Uderj_period_onsov_profp_dt":
                case "Uderj_cz_dt":
                case "Uderj_smp":
                case "Uderj_Vsego_vn_disp_ot":
                case "Uderj_Vsego_ds_disp_ot":
                case "Uderj_Vsego_dpo_disp_ot":
                case "Uderj_Vsego_disp_ot":
                case "Uderj_Vsego_vn_disp_dt":
                case "Uderj_Vsego_ds_disp_dt":
                case "Uderj_Vsego_dpo_disp_dt":
                case "Uderj_Vsego_disp_dt":
                case "Uderj_Vsego_ovn_profp_ot":
                case "Uderj_Vsego_onsov_profp_ot":
                case "Uderj_Vsego_ovn_profp_dt":
                case "Uderj_Vsego_onsov_profp_dt":

                    // Resetting first makes the check below reflect only this run, not a value
                    // left over from an earlier one. Nothing in this handler changes saveCount
                    // between this line and the check, so its value there depends only on the five
                    // routines.
                    saveCount = 0;
                    zamok7_2();
                    zamok8_2();
                    zamok9_2();
                    zamok10_2();
                    zamok11_2();

                    // The comparison is an exact equality. A value of 4 or 6 after the calls shows
                    // no message, and the handler reports nothing else in that case.
                    if (saveCount == 5)
                        MessageBox.Show("Данные успешно сохранены");
                    break;

                // These 47 labels are every DebitZadolj node except DebitZadolj_amp_ot.
                case "DebitZadolj_stmp_ot":
                case "DebitZadolj_vstmp_ot":
                case "DebitZadolj_prSt_dst_ot":
                case "DebitZadolj_prPol_dst_ot":
                case "DebitZadolj_naDom_dst_ot":
                case "DebitZadolj_Ie_vn_disp_ot":
                case "DebitZadolj_IIe_vn_disp_ot":
                case "DebitZadolj_d04_ds_disp_ot":
                case "DebitZadolj_d517_ds_disp_ot":
                case "DebitZadolj_d04_dpo_disp_ot":
                case "DebitZadolj_d517_dpo_disp_ot":
                case "DebitZadolj_m_ovn_profp_ot":
                case "DebitZadolj_j_ovn_profp_ot":
                case "DebitZadolj_profilak_onsov_profp_ot":
                case "DebitZadolj_predv_onsov_profp_ot":
                case "DebitZadolj_period_onsov_profp_ot":
                case "DebitZadolj_cz_ot":
                case "DebitZadolj_amp_dt":
                case "DebitZadolj_stmp_dt":
                case "DebitZadolj_prSt_dst_dt":
                case "DebitZadolj_prPol_dst_dt":
                case "DebitZadolj_naDom_dst_dt":
                case "DebitZadolj_Ie_vn_disp_dt":
                case "DebitZadolj_IIe_vn_disp_dt":
                case "DebitZadolj_d04_ds_disp_dt":
                case "DebitZadolj_d517_ds_disp_dt":
                case "DebitZadolj_d04_dpo_disp_dt":
                case "DebitZadolj_d517_dpo_disp_dt":
                case "DebitZadolj_m_ovn_profp_dt":
                case "DebitZadolj_j_ovn_profp_dt":
                case "DebitZadolj_profilak_onsov_profp_dt":
                case "DebitZadolj_predv_onsov_profp_dt":
                case "DebitZadolj_period_onsov_profp_dt":
                case "DebitZadolj_cz_dt":
                case "DebitZadolj_smp":
                case "DebitZadolj_Vsego_vn_disp_ot":
                case "DebitZadolj_Vsego_ds_disp_ot":
                case "DebitZadolj_Vsego_dpo_disp_ot":
                case "DebitZadolj_Vsego_disp_ot":
                case "DebitZadolj_Vsego_vn_disp_dt":
                case "DebitZadolj_Vsego_ds_disp_dt":
                case "DebitZadolj_Vsego_dpo_disp_dt":
                case "DebitZadolj_Vsego_disp_dt":
                case "DebitZadolj_Vsego_ovn_profp_ot":
                case "DebitZadolj_Vsego_onsov_profp_ot":
                case "DebitZadolj_Vsego_ovn_profp_dt":
                case "DebitZadolj_Vsego_onsov_profp_dt":

                    // One routine covers the whole group; no confirmation is shown here.
                    zamok12_2();
                    break;

                // These 47 labels are every OkonchRasch node except OkonchRasch_amp_ot, which runs
                // its own three-step sequence.
                case "OkonchRasch_stmp_ot":
                case "OkonchRasch_vstmp_ot":
                case "OkonchRasch_prSt_dst_ot":
                case "OkonchRasch_prPol_dst_ot":
                case "OkonchRasch_naDom_dst_ot":
                case "OkonchRasch_Ie_vn_disp_ot":
                case "OkonchRasch_IIe_vn_disp_ot":
                case "OkonchRasch_d04_ds_disp_ot":
                case "OkonchRasch_d517_ds_disp_ot":
                case "OkonchRasch_d04_dpo_disp_ot":
                case "OkonchRasch_d517_dpo_disp_ot":
                case "OkonchRasch_m_ovn_profp_ot":
                case "OkonchRasch_j_ovn_profp_ot":
                case "OkonchRasch_profilak_onsov_profp_ot":
                case "OkonchRasch_predv_onsov_profp_ot":
                case "OkonchRasch_period_onsov_profp_ot":
                case "OkonchRasch_cz_ot":
                case "OkonchRasch_amp_dt":
                case "OkonchRasch_stmp_dt":
                case "OkonchRasch_prSt_dst_dt":
                case "OkonchRasch_prPol_dst_dt":
                case "OkonchRasch_naDom_dst_dt":
                case "OkonchRasch_Ie_vn_disp_dt":
                case "OkonchRasch_IIe_vn_disp_dt":
                case "OkonchRasch_d04_ds_disp_dt":
                case "OkonchRasch_d517_ds_disp_dt":
                case "OkonchRasch_d04_dpo_disp_dt":
                case "OkonchRasch_d517_dpo_disp_dt":
                case "OkonchRasch_m_ovn_profp_dt":
                case "OkonchRasch_j_ovn_profp_dt":
                case "OkonchRasch_profilak_onsov_profp_dt":
                case "OkonchRasch_predv_onsov_profp_dt":
                case "OkonchRasch_period_onsov_profp_dt":
                case "OkonchRasch_cz_dt":
                case "OkonchRasch_smp":
                case "OkonchRasch_Vsego_vn_disp_ot":
                case "OkonchRasch_Vsego_ds_disp_ot":
                case "OkonchRasch_Vsego_dpo_disp_ot":
                case "OkonchRasch_Vsego_disp_ot":
                case "OkonchRasch_Vsego_vn_disp_dt":
                case "OkonchRasch_Vsego_ds_disp_dt":
                case "OkonchRasch_Vsego_dpo_disp_dt":
                case "OkonchRasch_Vsego_disp_dt":
                case "OkonchRasch_Vsego_ovn_profp_ot":
                case "OkonchRasch_Vsego_onsov_profp_ot":
                case "OkonchRasch_Vsego_ovn_profp_dt":
                case "OkonchRasch_Vsego_onsov_profp_dt":

                    // This is the last case. After it the switch ends, and the handler returns
                    // without further checks.
                    zamok13_2();
                    break;
            }
        }
    }
}
