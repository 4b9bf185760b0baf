/*
 * Routes a double-click on a tree node to one of many report routines of the form, picked by the
 * Name of the selected node. The handler first resets the panel: it shows panel2, hides a set of
 * labels, text boxes and the picture box, and enables button2. It then enables or disables two
 * combo boxes according to the organisation text in comboBox1 and calls SelectedData. Only when
 * all five combo boxes hold a selection does it read the node Name and run the matching routine;
 * otherwise it writes a prompt into label7. Each node Name joins a report prefix to a group
 * suffix. The suffix, and for two groups also comboBox1's text, decides whether variant 1, 2 or 3
 * of that report runs.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms.DataVisualization.Charting;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.HSSF.Record;
using NPOI.HPSF;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Handles TreeView.NodeMouseDoubleClick. Neither sender nor e is read. The node comes from
        /// treeView1.SelectedNode rather than e.Node, so dispatch follows whichever node is
        /// selected when the event fires. Every call starts from the same reset. The labels and
        /// text boxes hidden below therefore stay hidden after each double-click unless the
        /// matching case shows them again.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // panel2 is made visible before the selection check. It appears even when the check
            // fails and only the label7 prompt is written.
            panel2.Visible = true;
            // label8 through label13 and textBox1 through textBox3 are all hidden here. The
            // OkonchRasch cases, and one VosstanSMOvTF case, turn label9 and textBox1 back on.
            // Only OkonchRasch_amp_ot also restores label10, label11, textBox2 and textBox3.
            // label8, label12 and label13 are not made visible anywhere in this handler.
            label8.Visible = false;
            label9.Visible = false;
            label10.Visible = false;
            label11.Visible = false;
            label12.Visible = false;
            label13.Visible = false;
            textBox1.Visible = false;
            textBox2.Visible = false;
            textBox3.Visible = false;
            // button2 is enabled on every double-click, whether or not a report routine runs
            // afterwards, including when the date prompt is shown instead.
            button2.Enabled = true;
            // pictureBox1 is hidden on each double-click. No case in this handler shows it again,
            // so a routine that needs it visible has to set that itself.
            pictureBox1.Visible = false;
            // The string == comparison is an exact, case-sensitive ordinal match on the current
            // text. The two extra combo boxes are enabled only when comboBox1 holds exactly this
            // first organisation string. Any other text, an empty box included, disables them.
            if (comboBox1.Text == "ТФ ОМС Курганской области")
            {
                // With the first organisation chosen, the user can change comboBox2 and comboBox4.
                // Their selections then count in the five-box check below like the others.
                comboBox2.Enabled = true;
                comboBox4.Enabled = true;
            }
            else
            {
                // Disabling a ComboBox does not clear its SelectedIndex, so a selection made
                // earlier survives and still satisfies the check below. If either box has no
                // selection, the user cannot supply one while it is disabled. Every double-click
                // then ends with the label7 prompt until comboBox1 changes to the first
                // organisation string.
                comboBox2.Enabled = false;
                comboBox4.Enabled = false;
            }
            // SelectedData runs on every double-click, after the reset and before the selection
            // check. It runs even when the check fails and no report is dispatched.
            SelectedData();
            // A SelectedIndex of -1 means a box has no selection, and all five boxes must have
            // one. Example: with comboBox3 empty and the other four chosen, the condition is
            // false, no routine runs, and label7 gets the prompt text asking for dates. label7 is
            // not written on the success path.
            if (comboBox1.SelectedIndex != -1 && comboBox2.SelectedIndex != -1 && comboBox3.SelectedIndex != -1 && comboBox4.SelectedIndex != -1 && comboBox5.SelectedIndex != -1)
            {
                string s;
                // The key is the node's Name property, not its displayed Text. Changing a node's
                // caption leaves dispatch unchanged, but changing its Name does change it. The
                // value is compared with the case labels exactly, including case.
                s = treeView1.SelectedNode.Name;
                // Each Name joins a report prefix to a group suffix ending in _ot or _dt, apart
                // from the single smp group. The prefixes are SrChislPrNas, PodushNorm,
                // SumPoSchetu, Avans, PereplProshPer, Uderj, DebitZadolj, OkonchRasch and
                // VosstanSMOvTF. Uderj does not call a routine with a matching name; it calls the
                // ShowDeductions family. Variant 1 is ShowDeductions, variant 2 is
                // ShowDeductionsAlt, and variant 3 is ShowDeductionsThird.
                switch (s)
                {
                    // amp_ot is the only group that calls variant 1 routines. It is also the only
                    // group with SrChislPrNas and PodushNorm nodes. Every other group starts at
                    // SumPoSchetu and has seven prefixes.
                    case "SrChislPrNas_amp_ot":
                        SrChislPrNas1();
                        break;
                    // PodushNorm1, like SrChislPrNas1, is reached only from this one node. No
                    // other case in the switch calls a PodushNorm or SrChislPrNas routine.
                    case "PodushNorm_amp_ot":
                        PodushNorm1();
                        break;
                    // SumPoSchetu_amp_ot runs SumPoSchetu1. The same prefix in other groups runs
                    // SumPoSchetu2, SumPoSchetu3 or, for smp only, SumPoSchetu2S.
                    case "SumPoSchetu_amp_ot":
                        SumPoSchetu1();
                        break;
                    case "Avans_amp_ot":
                        Avans1();
                        break;
                    case "PereplProshPer_amp_ot":
                        PereplProshPer1();
                        break;
                    // Uderj_amp_ot uses ShowDeductions, the variant 1 member of the deductions
                    // family, to match the other variant 1 calls of this group.
                    case "Uderj_amp_ot":
                        ShowDeductions();
                        break;
                    case "DebitZadolj_amp_ot":
                        DebitZadolj1();
                        break;
                    // OkonchRasch_amp_ot is the only case that re-shows all three input pairs the
                    // reset hid: label9/textBox1, label10/textBox2 and label11/textBox3. They are
                    // made visible before OkonchRasch1 runs, so the routine is entered with the
                    // inputs already on screen.
                    case "OkonchRasch_amp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;

                        label10.Visible = true;
                        textBox2.Visible = true;

                        label11.Visible = true;
                        textBox3.Visible = true;

                        // Visibility is set first and the routine runs second. Every OkonchRasch
                        // case in the switch keeps this order.
                        OkonchRasch1();
                        break;
                    // VosstanSMOvTF1 closes the amp_ot group. From the next case on, every prefix
                    // maps to variant 2 or 3, never 1.
                    case "VosstanSMOvTF_amp_ot":
                        VosstanSMOvTF1();
                        break;
                    // From stmp_ot on, a plain group of seven cases maps its prefixes in order to
                    // SumPoSchetu2, Avans2, PereplProshPer2, ShowDeductionsAlt, DebitZadolj2,
                    // OkonchRasch2 and VosstanSMOvTF2.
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
                    // Variant 2 and 3 OkonchRasch cases restore only label9 and textBox1.
                    // textBox2, textBox3, label10 and label11 stay hidden from the reset.
                    case "OkonchRasch_stmp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_stmp_ot":
                        VosstanSMOvTF2();
                        break;
                    // vstmp_ot uses the same seven variant 2 calls as stmp_ot. Nothing in this
                    // switch distinguishes the two groups; both reach identical routines.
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
                    // prSt_dst, prPol_dst and naDom_dst all follow the variant 2 mapping. The
                    // totals group Vsego_dst, further down, is the one in this family that uses
                    // variant 3.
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
                    // prPol_dst_ot repeats the variant 2 layout, so adding a node to this family
                    // needs a full set of seven cases for its prefixes.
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
                    // naDom_dst_ot is the last variant 2 group before the Vsego_dst totals; its
                    // OkonchRasch case again restores only the first input pair.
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
                    // Vsego_dst_ot switches every prefix to variant 3. Example: Avans_Vsego_dst_ot
                    // runs Avans3, while Avans_naDom_dst_ot just above runs Avans2. No
                    // organisation test applies here, so the choice of comboBox1 does not matter.
                    case "SumPoSchetu_Vsego_dst_ot":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_dst_ot":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_dst_ot":
                        PereplProshPer3();
                        break;
                    // Within variant 3 groups the deductions call is ShowDeductionsThird, keeping
                    // the 1/Alt/Third pattern of the Uderj prefix.
                    case "Uderj_Vsego_dst_ot":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_dst_ot":
                        DebitZadolj3();
                        break;
                    // Variant 3 OkonchRasch gets the same single label9/textBox1 pair as variant 2
                    // before OkonchRasch3 runs.
                    case "OkonchRasch_Vsego_dst_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_dst_ot":
                        VosstanSMOvTF3();
                        break;
                    // Ie_vn_disp and IIe_vn_disp are unconditional variant 2 groups. The variant
                    // only becomes conditional at the Vsego_vn_disp totals that follow.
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
                    // IIe_vn_disp_ot matches Ie_vn_disp_ot case for case, calling the same variant
                    // 2 routines.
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
                    // Here the variant depends on comboBox1.Text. The exact second organisation
                    // string selects variant 2, and any other text selects variant 3. That
                    // includes the first organisation string, which enabled comboBox2 and
                    // comboBox4. Example: with the second organisation chosen,
                    // SumPoSchetu_Vsego_vn_disp_ot runs SumPoSchetu2; with the first, it runs
                    // SumPoSchetu3.
                    case "SumPoSchetu_Vsego_vn_disp_ot":
                        // comboBox1.Text is read again at dispatch time, after SelectedData has
                        // run, rather than reusing the comparison made at the top.
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            SumPoSchetu2();
                        }
                        else
                        {
                            SumPoSchetu3();
                        }
                        break;
                    // The same ordinal test applies. A missing quote or an extra space in the
                    // combo text no longer matches and sends the call to Avans3.
                    case "Avans_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            Avans2();
                        }
                        else
                        {
                            Avans3();
                        }
                        break;
                    // PereplProshPer follows the same split: PereplProshPer2 for the second
                    // organisation string, PereplProshPer3 otherwise.
                    case "PereplProshPer_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            PereplProshPer2();
                        }
                        else
                        {
                            PereplProshPer3();
                        }
                        break;
                    // The Uderj pair keeps the deductions family mapping: ShowDeductionsAlt for
                    // the matching organisation and ShowDeductionsThird for any other.
                    case "Uderj_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            ShowDeductionsAlt();
                        }
                        else
                        {
                            ShowDeductionsThird();
                        }
                        break;
                    case "DebitZadolj_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            DebitZadolj2();
                        }
                        else
                        {
                            DebitZadolj3();
                        }
                        break;
                    // Both branches reveal label9 and textBox1 before their call, so the input is
                    // visible whichever OkonchRasch variant runs. Only the called routine differs
                    // between branches.
                    case "OkonchRasch_Vsego_vn_disp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch2();
                        }
                        else
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch3();
                        }
                        break;
                    // VosstanSMOvTF_Vsego_vn_disp_ot has no organisation test. It calls
                    // VosstanSMOvTF2 for every value of comboBox1, unlike the six cases above it.
                    case "VosstanSMOvTF_Vsego_vn_disp_ot":
                        VosstanSMOvTF2();
                        break;
                    // Vsego_ds_disp and Vsego_dpo_disp contain Vsego in their names yet map to
                    // variant 2 unconditionally. The variant therefore cannot be inferred from the
                    // word Vsego alone; only the case itself shows it.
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
                    // Vsego_dpo_disp_ot repeats the variant 2 layout of Vsego_ds_disp_ot.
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
                    // Vsego_disp_ot is an unconditional variant 3 group. Every organisation gets
                    // SumPoSchetu3, Avans3, PereplProshPer3, ShowDeductionsThird, DebitZadolj3,
                    // OkonchRasch3 and VosstanSMOvTF3.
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
                    // The five subgroups m_ovn, j_ovn, profilak_onsov, predv_onsov and
                    // period_onsov all use the variant 2 mapping with no organisation test.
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
                    // j_ovn_profp_ot matches m_ovn_profp_ot call for call.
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
                    // profilak_onsov_profp_ot begins the three onsov subgroups, each a plain
                    // variant 2 group.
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
                    // predv_onsov_profp_ot follows the same variant 2 layout.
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
                    // period_onsov_profp_ot is the last onsov subgroup before the totals.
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
                    // Vsego_ovn_profp stays at variant 2 for all seven prefixes, even though it is
                    // a totals group.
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
                    // This is the only VosstanSMOvTF case that also reveals label9 and textBox1
                    // before its call. VosstanSMOvTF_Vsego_ovn_profp_dt calls VosstanSMOvTF2
                    // without them.
                    case "VosstanSMOvTF_Vsego_ovn_profp_ot":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        VosstanSMOvTF2();
                        break;
                    // Vsego_onsov_profp uses the same organisation test as Vsego_vn_disp for six
                    // of its prefixes: the second organisation string selects variant 2, and
                    // anything else selects variant 3.
                    case "SumPoSchetu_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            SumPoSchetu2();
                        }
                        else
                        {
                            SumPoSchetu3();
                        }
                        break;
                    case "Avans_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            Avans2();
                        }
                        else
                        {
                            Avans3();
                        }
                        break;
                    case "PereplProshPer_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            PereplProshPer2();
                        }
                        else
                        {
                            PereplProshPer3();
                        }
                        break;
                    case "Uderj_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            ShowDeductionsAlt();
                        }
                        else
                        {
                            ShowDeductionsThird();
                        }
                        break;
                    case "DebitZadolj_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            DebitZadolj2();
                        }
                        else
                        {
                            DebitZadolj3();
                        }
                        break;
                    // As in the vn_disp totals, both branches show label9 and textBox1 first. The
                    // organisation only decides between OkonchRasch2 and OkonchRasch3.
                    case "OkonchRasch_Vsego_onsov_profp_ot":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch2();
                        }
                        else
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch3();
                        }
                        break;
                    // VosstanSMOvTF_Vsego_onsov_profp_ot calls VosstanSMOvTF3 for every
                    // organisation. VosstanSMOvTF_Vsego_vn_disp_ot, by contrast, always calls
                    // variant 2.
                    case "VosstanSMOvTF_Vsego_onsov_profp_ot":
                        VosstanSMOvTF3();
                        break;
                    // Vsego_profp_ot is an unconditional variant 3 group, like Vsego_disp_ot.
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
                    // cz_ot is the last _ot group and uses the variant 2 mapping.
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
                    // The _dt groups begin here. amp_dt, unlike amp_ot, has no SrChislPrNas or
                    // PodushNorm node and calls variant 2 for all seven prefixes.
                    // OkonchRasch_amp_dt therefore restores only label9 and textBox1.
                    case "SumPoSchetu_amp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_amp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_amp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_amp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_amp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_amp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_amp_dt":
                        VosstanSMOvTF2();
                        break;
                    // From stmp onward, each _dt group has the same mapping as its _ot
                    // counterpart. No vstmp group follows stmp_dt, so a node Named with vstmp and
                    // _dt would reach default and run nothing.
                    case "SumPoSchetu_stmp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_stmp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_stmp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_stmp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_stmp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_stmp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_stmp_dt":
                        VosstanSMOvTF2();
                        break;
                    // prSt_dst_dt is a plain variant 2 group, as is its _ot counterpart.
                    case "SumPoSchetu_prSt_dst_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_prSt_dst_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_prSt_dst_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_prSt_dst_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_prSt_dst_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_prSt_dst_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_prSt_dst_dt":
                        VosstanSMOvTF2();
                        break;
                    // prPol_dst_dt, variant 2.
                    case "SumPoSchetu_prPol_dst_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_prPol_dst_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_prPol_dst_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_prPol_dst_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_prPol_dst_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_prPol_dst_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_prPol_dst_dt":
                        VosstanSMOvTF2();
                        break;
                    // naDom_dst_dt, variant 2, the last before the dst totals.
                    case "SumPoSchetu_naDom_dst_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_naDom_dst_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_naDom_dst_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_naDom_dst_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_naDom_dst_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_naDom_dst_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_naDom_dst_dt":
                        VosstanSMOvTF2();
                        break;
                    // Vsego_dst_dt is unconditional variant 3. Example: OkonchRasch_Vsego_dst_dt
                    // shows label9 and textBox1, then runs OkonchRasch3.
                    case "SumPoSchetu_Vsego_dst_dt":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_dst_dt":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_dst_dt":
                        PereplProshPer3();
                        break;
                    case "Uderj_Vsego_dst_dt":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_dst_dt":
                        DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_dst_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_dst_dt":
                        VosstanSMOvTF3();
                        break;
                    // Ie_vn_disp_dt and IIe_vn_disp_dt are unconditional variant 2 groups.
                    case "SumPoSchetu_Ie_vn_disp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_Ie_vn_disp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_Ie_vn_disp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_Ie_vn_disp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Ie_vn_disp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Ie_vn_disp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_Ie_vn_disp_dt":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_IIe_vn_disp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_IIe_vn_disp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_IIe_vn_disp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_IIe_vn_disp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_IIe_vn_disp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_IIe_vn_disp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_IIe_vn_disp_dt":
                        VosstanSMOvTF2();
                        break;
                    // As in the _ot totals, the second organisation string picks variant 2 and any
                    // other text picks variant 3.
                    case "SumPoSchetu_Vsego_vn_disp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            SumPoSchetu2();
                        }
                        else
                        {
                            SumPoSchetu3();
                        }
                        break;
                    // Avans_Vsego_vn_disp_dt: the second organisation gives Avans2; any other
                    // comboBox1 text gives Avans3.
                    case "Avans_Vsego_vn_disp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            Avans2();
                        }
                        else
                        {
                            Avans3();
                        }
                        break;
                    case "PereplProshPer_Vsego_vn_disp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            PereplProshPer2();
                        }
                        else
                        {
                            PereplProshPer3();
                        }
                        break;
                    // Uderj_Vsego_vn_disp_dt chooses ShowDeductionsAlt or ShowDeductionsThird by
                    // the same test.
                    case "Uderj_Vsego_vn_disp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            ShowDeductionsAlt();
                        }
                        else
                        {
                            ShowDeductionsThird();
                        }
                        break;
                    // Like DebitZadolj_Vsego_vn_disp_ot, this case checks the organisation before
                    // choosing DebitZadolj2 or DebitZadolj3.
                    case "DebitZadolj_Vsego_vn_disp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            DebitZadolj2();
                        }
                        else
                        {
                            DebitZadolj3();
                        }
                        break;
                    // Both branches set the same two controls visible before their call, so label9
                    // and textBox1 show regardless of organisation.
                    case "OkonchRasch_Vsego_vn_disp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch2();
                        }
                        else
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch3();
                        }
                        break;
                    // Like its _ot counterpart, VosstanSMOvTF_Vsego_vn_disp_dt has no organisation
                    // test and always calls VosstanSMOvTF2.
                    case "VosstanSMOvTF_Vsego_vn_disp_dt":
                        VosstanSMOvTF2();
                        break;
                    // Vsego_ds_disp_dt and Vsego_dpo_disp_dt are variant 2 despite the Vsego in
                    // their names.
                    case "SumPoSchetu_Vsego_ds_disp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_Vsego_ds_disp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_Vsego_ds_disp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_Vsego_ds_disp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Vsego_ds_disp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Vsego_ds_disp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_Vsego_ds_disp_dt":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_Vsego_dpo_disp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_Vsego_dpo_disp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_Vsego_dpo_disp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_Vsego_dpo_disp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Vsego_dpo_disp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Vsego_dpo_disp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_Vsego_dpo_disp_dt":
                        VosstanSMOvTF2();
                        break;
                    // Vsego_disp_dt is unconditional variant 3.
                    case "SumPoSchetu_Vsego_disp_dt":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_disp_dt":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_disp_dt":
                        PereplProshPer3();
                        break;
                    case "Uderj_Vsego_disp_dt":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_disp_dt":
                        DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_disp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_disp_dt":
                        VosstanSMOvTF3();
                        break;
                    // The five ovn and onsov subgroups on the _dt side use variant 2, matching
                    // their _ot counterparts.
                    case "SumPoSchetu_m_ovn_profp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_m_ovn_profp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_m_ovn_profp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_m_ovn_profp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_m_ovn_profp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_m_ovn_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_m_ovn_profp_dt":
                        VosstanSMOvTF2();
                        break;
                    case "SumPoSchetu_j_ovn_profp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_j_ovn_profp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_j_ovn_profp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_j_ovn_profp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_j_ovn_profp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_j_ovn_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_j_ovn_profp_dt":
                        VosstanSMOvTF2();
                        break;
                    // profilak_onsov_profp_dt, variant 2.
                    case "SumPoSchetu_profilak_onsov_profp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_profilak_onsov_profp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_profilak_onsov_profp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_profilak_onsov_profp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_profilak_onsov_profp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_profilak_onsov_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_profilak_onsov_profp_dt":
                        VosstanSMOvTF2();
                        break;
                    // predv_onsov_profp_dt, variant 2.
                    case "SumPoSchetu_predv_onsov_profp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_predv_onsov_profp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_predv_onsov_profp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_predv_onsov_profp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_predv_onsov_profp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_predv_onsov_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_predv_onsov_profp_dt":
                        VosstanSMOvTF2();
                        break;
                    // period_onsov_profp_dt, variant 2.
                    case "SumPoSchetu_period_onsov_profp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_period_onsov_profp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_period_onsov_profp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_period_onsov_profp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_period_onsov_profp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_period_onsov_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_period_onsov_profp_dt":
                        VosstanSMOvTF2();
                        break;
                    // Vsego_ovn_profp_dt stays at variant 2.
                    case "SumPoSchetu_Vsego_ovn_profp_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_Vsego_ovn_profp_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_Vsego_ovn_profp_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_Vsego_ovn_profp_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_Vsego_ovn_profp_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_Vsego_ovn_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    // This VosstanSMOvTF case shows no input controls; label9 and textBox1 remain
                    // hidden from the reset.
                    case "VosstanSMOvTF_Vsego_ovn_profp_dt":
                        VosstanSMOvTF2();
                        break;
                    // Vsego_onsov_profp_dt repeats the organisation test of its _ot counterpart
                    // for six prefixes.
                    case "SumPoSchetu_Vsego_onsov_profp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            SumPoSchetu2();
                        }
                        else
                        {
                            SumPoSchetu3();
                        }
                        break;
                    case "Avans_Vsego_onsov_profp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            Avans2();
                        }
                        else
                        {
                            Avans3();
                        }
                        break;
                    case "PereplProshPer_Vsego_onsov_profp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            PereplProshPer2();
                        }
                        else
                        {
                            PereplProshPer3();
                        }
                        break;
                    case "Uderj_Vsego_onsov_profp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            ShowDeductionsAlt();
                        }
                        else
                        {
                            ShowDeductionsThird();
                        }
                        break;
                    case "DebitZadolj_Vsego_onsov_profp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            DebitZadolj2();
                        }
                        else
                        {
                            DebitZadolj3();
                        }
                        break;
                    // Both branches show label9 and textBox1 before calling OkonchRasch2 or
                    // OkonchRasch3.
                    case "OkonchRasch_Vsego_onsov_profp_dt":
                        if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch2();
                        }
                        else
                        {
                            label9.Visible = true;
                            textBox1.Visible = true;
                            OkonchRasch3();
                        }
                        break;
                    // VosstanSMOvTF_Vsego_onsov_profp_dt calls VosstanSMOvTF3 for every
                    // organisation, as its _ot counterpart does.
                    case "VosstanSMOvTF_Vsego_onsov_profp_dt":
                        VosstanSMOvTF3();
                        break;
                    // Vsego_profp_dt is unconditional variant 3.
                    case "SumPoSchetu_Vsego_profp_dt":
                        SumPoSchetu3();
                        break;
                    case "Avans_Vsego_profp_dt":
                        Avans3();
                        break;
                    case "PereplProshPer_Vsego_profp_dt":
                        PereplProshPer3();
                        break;
                    case "Uderj_Vsego_profp_dt":
                        ShowDeductionsThird();
                        break;
                    case "DebitZadolj_Vsego_profp_dt":
                        DebitZadolj3();
                        break;
                    case "OkonchRasch_Vsego_profp_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch3();
                        break;
                    case "VosstanSMOvTF_Vsego_profp_dt":
                        VosstanSMOvTF3();
                        break;
                    // cz_dt is the last _dt group and uses the variant 2 mapping.
                    case "SumPoSchetu_cz_dt":
                        SumPoSchetu2();
                        break;
                    case "Avans_cz_dt":
                        Avans2();
                        break;
                    case "PereplProshPer_cz_dt":
                        PereplProshPer2();
                        break;
                    case "Uderj_cz_dt":
                        ShowDeductionsAlt();
                        break;
                    case "DebitZadolj_cz_dt":
                        DebitZadolj2();
                        break;
                    case "OkonchRasch_cz_dt":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_cz_dt":
                        VosstanSMOvTF2();
                        break;
                    // smp has neither an _ot nor a _dt suffix. It is the only group whose
                    // SumPoSchetu node calls SumPoSchetu2S; its other six prefixes use the
                    // ordinary variant 2 routines.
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
                    // OkonchRasch_smp follows the variant 2 pattern, restoring only label9 and
                    // textBox1.
                    case "OkonchRasch_smp":
                        label9.Visible = true;
                        textBox1.Visible = true;
                        OkonchRasch2();
                        break;
                    case "VosstanSMOvTF_smp":
                        VosstanSMOvTF2();
                        break;
                    // Any Name not listed above ends here with no routine called. panel2 stays
                    // visible, and the labels, text boxes and picture box stay hidden from the
                    // reset.
                    default: break;
                }
            }
            else
            { label7.Text = "Введите даты"; }
        }
    }
}
