/*
 * Handles a double-click on a treeView3 node by resetting the detail panel, mirroring the
 * selection into treeView1 and loading the figures that belong to that node. The handler first
 * hides every optional label and text box, then sets which combo boxes are enabled from the
 * comboBox1 text, selects the matching treeView1 node and calls SelectedData. Only when all five
 * combo boxes have a selection does it dispatch on the node's Name to a loader. Loaders with
 * suffix 1 serve the `_amp_ot` nodes, suffix 2 most section nodes, and suffix 3 the `Vsego` total
 * nodes, with a few cases choosing between 2 and 3 by comboBox1 text. Any other name loads
 * nothing. With a combo box left empty, label7 gets a prompt asking for dates instead.
 */
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;

using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using System.Data.SqlClient;
using NPOI.SS.Util;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Reads the node from treeView3.SelectedNode rather than from e.Node, so it relies on the
        /// first click of the double-click having already made that node the selection. A null
        /// SelectedNode would throw NullReferenceException on the Find call below.
        /// </summary>
        private void treeView3_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Resets the panel before any case runs: panel2 is shown, labels 8 to 13 and textBox1
            // to textBox3 are hidden, and button2 is enabled. Each OkonchRasch case then re-shows
            // only the label and text box pairs it needs. Without this reset, the three pairs
            // shown for OkonchRasch_amp_ot would stay visible after double-clicking, say, an Avans
            // node.
            panel2.Visible = true; label8.Visible = false;
            label9.Visible = false; label10.Visible = false; label11.Visible = false; label12.Visible = false; label13.Visible = false;
            textBox1.Visible = false; textBox2.Visible = false; textBox3.Visible = false;
            button2.Enabled = true;
            // pictureBox1 is hidden on every double-click, whichever node was chosen and even if
            // no loader runs afterwards.
            pictureBox1.Visible = false;
            // comboBox2 and comboBox4 are enabled only when the comboBox1 text is exactly this
            // literal, compared by ordinal string equality. Any other organisation text, including
            // an empty one, disables both. A value already selected in them is not cleared, so
            // their SelectedIndex can still pass the check below while they are disabled.
            if (comboBox1.Text == "ТФ ОМС Курганской области") { comboBox2.Enabled = true; comboBox4.Enabled = true; }
            else { comboBox2.Enabled = false; comboBox4.Enabled = false; }
            // SelectedData, the loaders and the save, lock and refresh switches read treeView1, so
            // the node of the same Name is selected there.
            treeView1.SelectedNode = treeView1.Nodes.Find(treeView3.SelectedNode.Name, true)[0];
            // SelectedData runs before the combo box check, so it is called even when the dispatch
            // below is skipped and label7 receives the date prompt.
            SelectedData();

            // SelectedIndex is -1 when a combo box has no selected item, so all five must hold a
            // selection before any loader runs. One empty box is enough to skip the switch and
            // take the else branch, which sets label7 to a prompt asking for dates. label7 is not
            // cleared on the successful path, so a prompt set by an earlier double-click can
            // remain on screen.
            if (comboBox1.SelectedIndex != -1 && comboBox2.SelectedIndex != -1 && comboBox3.SelectedIndex != -1 && comboBox4.SelectedIndex != -1 && comboBox5.SelectedIndex != -1)
            {
                // The node Name is matched by exact, case-sensitive string comparison. Each group
                // of seven cases shares a suffix naming one section, and a leading part choosing
                // the figure: SumPoSchetu, Avans, PereplProshPer, Uderj, DebitZadolj, OkonchRasch
                // or VosstanSMOvTF. A name with no case, such as a parent section node, falls
                // through without loading anything and leaves the reset panel showing.
                switch (treeView3.SelectedNode.Name)
                {
                    // The `_amp_ot` group is the only one that includes SrChislPrNas and
                    // PodushNorm nodes, and the only one whose loaders all carry suffix 1.
                    case "SrChislPrNas_amp_ot":
                        SrChislPrNas1();
                        break;
                    case "PodushNorm_amp_ot":
                        PodushNorm1();
                        break;
                    case "SumPoSchetu_amp_ot":
                        SumPoSchetu1();
                        break;
                    case "Avans_amp_ot":
                        Avans1();
                        break;
                    case "PereplProshPer_amp_ot":
                        PereplProshPer1();
                        break;
                    // Every Uderj node calls a ShowDeductions method rather than a numbered one:
                    // ShowDeductions here, ShowDeductionsAlt where siblings use suffix 2, and
                    // ShowDeductionsThird where siblings use suffix 3.
                    case "Uderj_amp_ot":
                        ShowDeductions();
                        break;
                    case "DebitZadolj_amp_ot":
                        DebitZadolj1();
                        break;
                    // This is the only case that shows three label and text box pairs (label9 to
                    // label11 with textBox1 to textBox3). They are made visible before
                    // OkonchRasch1 runs. All other OkonchRasch cases show only label9 and
                    // textBox1.
                    case "OkonchRasch_amp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        label10.Visible = true;
                        textBox2.Visible = true;
                        label11.Visible = true;
                        textBox3.Visible = true;
                        OkonchRasch1();
                        break;
                    case "VosstanSMOvTF_amp_ot":
                        VosstanSMOvTF1();
                        break;
                    // From here on, section nodes use the suffix 2 loaders and ShowDeductionsAlt.
                    // The `_stmp_ot`, `_vstmp_ot` and `_prSt_dst_ot` groups follow the same
                    // seven-case mapping.
                    case "SumPoSchetu_stmp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_stmp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_stmp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_stmp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_stmp_ot":
                        DebitZadolj2();
                        break;
                    // Only the first label and text box pair is shown before OkonchRasch2.
                    // textBox2 and textBox3 stay hidden after the reset at the top.
                    case "OkonchRasch_stmp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_stmp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_vstmp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_vstmp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_vstmp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_vstmp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_vstmp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_vstmp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_vstmp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_prSt_dst_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_prSt_dst_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_prSt_dst_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_prSt_dst_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_prSt_dst_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_prSt_dst_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_prSt_dst_ot":
                        VosstanSMOvTF2();
                        break;
                    // The `_prPol_dst_ot` and `_naDom_dst_ot` groups repeat the suffix 2 mapping
                    // used by the groups above.
                    case "SumPoSchetu_prPol_dst_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_prPol_dst_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_prPol_dst_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_prPol_dst_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_prPol_dst_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_prPol_dst_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_prPol_dst_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_naDom_dst_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_naDom_dst_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_naDom_dst_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_naDom_dst_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_naDom_dst_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_naDom_dst_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_naDom_dst_ot":
                        VosstanSMOvTF2();
                        break;
                    // The `Vsego_dst_ot` total node switches every loader to suffix 3.
                    // OkonchRasch3 still shows only the label9 and textBox1 pair.
                    case "SumPoSchetu_Vsego_dst_ot":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_dst_ot":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_dst_ot":
                        PereplProshPer3();
                        break;
                    case "Uderj_Vsego_dst_ot":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_dst_ot":
                        DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_dst_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_dst_ot":
                        VosstanSMOvTF3();
                        break;
                    // The `Ie_vn_disp_ot` and `IIe_vn_disp_ot` section nodes use the suffix 2
                    // loaders.
                    case "SumPoSchetu_Ie_vn_disp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_Ie_vn_disp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_Ie_vn_disp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_Ie_vn_disp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Ie_vn_disp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Ie_vn_disp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_Ie_vn_disp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_IIe_vn_disp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_IIe_vn_disp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_IIe_vn_disp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_IIe_vn_disp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_IIe_vn_disp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_IIe_vn_disp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_IIe_vn_disp_ot":
                        VosstanSMOvTF2();
                        break;
                    // For this total node, the suffix depends on comboBox1. When its text equals
                    // this literal, SumPoSchetu2 runs; for any other organisation text,
                    // SumPoSchetu3 runs. The next five cases branch on the same literal in the
                    // same way.
                    case "SumPoSchetu_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { SumPoSchetu2();}
                        else SumPoSchetu3();
                        break;
                    case "Avans_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { Avans2(); }
                        else  Avans3();
                        break;
                    case "PereplProshPer_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { PereplProshPer2(); }
                        else PereplProshPer3();
                        break;
                    case "Uderj_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { ShowDeductionsAlt(); }
                        else ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { DebitZadolj2(); }
                        else DebitZadolj3();
                        break;
                    // Both branches show the label9 and textBox1 pair before the loader, so the
                    // visible controls are the same whichever of OkonchRasch2 and OkonchRasch3
                    // runs.
                    case "OkonchRasch_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { label9.Visible = true; textBox1.Visible = true; OkonchRasch2(); }
                        else { label9.Visible = true; textBox1.Visible = true; OkonchRasch3(); }
                        break;
                    // This case has no comboBox1 branch, so VosstanSMOvTF2 runs for every
                    // organisation.
                    case "VosstanSMOvTF_Vsego_vn_disp_ot":
                        VosstanSMOvTF2();
                        break;
                    // The `Vsego_ds_disp_ot` and `Vsego_dpo_disp_ot` nodes, although named as
                    // totals, use the suffix 2 loaders with no comboBox1 branch.
                    case "SumPoSchetu_Vsego_ds_disp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_Vsego_ds_disp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_Vsego_ds_disp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_Vsego_ds_disp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Vsego_ds_disp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Vsego_ds_disp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_Vsego_ds_disp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_Vsego_dpo_disp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_Vsego_dpo_disp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_Vsego_dpo_disp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_Vsego_dpo_disp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Vsego_dpo_disp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Vsego_dpo_disp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_Vsego_dpo_disp_ot":
                        VosstanSMOvTF2();
                        break;
                    // The `Vsego_disp_ot` total node uses the suffix 3 loaders for every
                    // organisation.
                    case "SumPoSchetu_Vsego_disp_ot":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_disp_ot":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_disp_ot":
                        PereplProshPer3();
                        break;
                    case "Uderj_Vsego_disp_ot":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_disp_ot":
                        DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_disp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_disp_ot":
                        VosstanSMOvTF3();
                        break;
                    // The `_m_ovn_profp_ot`, `_j_ovn_profp_ot` and the three `_onsov_profp_ot`
                    // section groups that follow all use the suffix 2 mapping.
                    case "SumPoSchetu_m_ovn_profp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_m_ovn_profp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_m_ovn_profp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_m_ovn_profp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_m_ovn_profp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_m_ovn_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_m_ovn_profp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_j_ovn_profp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_j_ovn_profp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_j_ovn_profp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_j_ovn_profp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_j_ovn_profp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_j_ovn_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_j_ovn_profp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_profilak_onsov_profp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_profilak_onsov_profp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_profilak_onsov_profp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_profilak_onsov_profp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_profilak_onsov_profp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_profilak_onsov_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_profilak_onsov_profp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_predv_onsov_profp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_predv_onsov_profp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_predv_onsov_profp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_predv_onsov_profp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_predv_onsov_profp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_predv_onsov_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_predv_onsov_profp_ot":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_period_onsov_profp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_period_onsov_profp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_period_onsov_profp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_period_onsov_profp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_period_onsov_profp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_period_onsov_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_period_onsov_profp_ot":
                        VosstanSMOvTF2();
                        break;
                    // The `Vsego_ovn_profp_ot` node uses suffix 2 loaders with no comboBox1
                    // branch, like the ds and dpo totals above.
                    case "SumPoSchetu_Vsego_ovn_profp_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_Vsego_ovn_profp_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_Vsego_ovn_profp_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_Vsego_ovn_profp_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Vsego_ovn_profp_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Vsego_ovn_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    // Besides the OkonchRasch case, this VosstanSMOvTF case also shows the label9
                    // and textBox1 pair before its loader runs.
                    case "VosstanSMOvTF_Vsego_ovn_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        VosstanSMOvTF2();
                        break;
                    // This total node branches on the same comboBox1 literal as the
                    // `Vsego_vn_disp_ot` group. The matching organisation gets the suffix 2
                    // loaders and every other one gets suffix 3.
                    case "SumPoSchetu_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { SumPoSchetu2(); }
                        else SumPoSchetu3();
                        break;
                    case "Avans_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { Avans2(); }
                        else Avans3();
                        break;
                    case "PereplProshPer_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { PereplProshPer2(); }
                        else PereplProshPer3();
                        break;
                    case "Uderj_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { ShowDeductionsAlt(); }
                        else ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { DebitZadolj2(); }
                        else DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"") { label9.Visible = true; textBox1.Visible = true; OkonchRasch2(); }
                        else { label9.Visible = true; textBox1.Visible = true; OkonchRasch3(); }
                        break;
                    // The VosstanSMOvTF case of this group skips the comboBox1 branch and always
                    // calls VosstanSMOvTF3.
                    case "VosstanSMOvTF_Vsego_onsov_profp_ot":
                        VosstanSMOvTF3();
                        break;
                    // The `Vsego_profp_ot` total node uses the suffix 3 loaders for every
                    // organisation.
                    case "SumPoSchetu_Vsego_profp_ot":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_profp_ot":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_profp_ot":
                        PereplProshPer3();
                        break;
                    case "Uderj_Vsego_profp_ot":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_profp_ot":
                        DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_profp_ot":
                        VosstanSMOvTF3();
                        break;
                    // The `_cz_ot` section uses the suffix 2 mapping.
                    case "SumPoSchetu_cz_ot":
                        SumPoSchetu2();
                        break;
                    case "Avans_cz_ot":
                        Avans2();
                        break;
                    case "PereplProshPer_cz_ot":
                        PereplProshPer2();
                        break;
                    case "Uderj_cz_ot":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_cz_ot":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_cz_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_cz_ot":
                        VosstanSMOvTF2();
                        break;
                    // The `_smp` node names carry no `_ot` ending. Only their SumPoSchetu case
                    // uses the separate SumPoSchetu2S loader, while the other six cases keep the
                    // suffix 2 loaders.
                    case "SumPoSchetu_smp":
                        SumPoSchetu2S();
                        break;
                    case "Avans_smp":
                        Avans2();
                        break;
                    case "PereplProshPer_smp":
                        PereplProshPer2();
                        break;
                    case "Uderj_smp":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_smp":
                        DebitZadolj2();
                        break;
                    // As in the other suffix 2 groups, only the first label and text box pair is
                    // shown before OkonchRasch2 runs.
                    case "OkonchRasch_smp":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_smp":
                        VosstanSMOvTF2();
                        break;
                }
            }
            else { label7.Text = "Введите даты"; }
        }
    }
}
