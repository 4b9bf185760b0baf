namespace FinancialMonitoring
{
    partial class MonitoringForm
    {
        /// <summary>
        /// Every layout here follows one pattern: run its Graf calls, hide the other top-level
        /// grids and tab controls, run its myselect loaders, copy the selected tree node's path
        /// into label6, then show its own container. The shared set is dataGridView1, 2, 4, 6, 12,
        /// 36–39 and tabControl1–4 and 10. Each method hides all of them except its own target, so
        /// adding a container to the form means adding it to every hide list here.
        /// </summary>
        private void SrChislPrNas1()
        {
            Graf1();
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;
            myselect1();
            // treeView1.SelectedNode is read without a check, so a node must be selected before
            // this runs or FullPath throws NullReferenceException. The same holds in every method
            // below.
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView1.Visible = true;
        }

        private void PodushNorm1()
        {
            Graf2();
            dataGridView1.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;
            // dataGridView2 is also the target of DebitZadolj2, DebitZadolj3, Ambul, Ambul2,
            // SumPoSchetu3, Avans3 and OkonchRasch3, each of which runs its own myselect before
            // showing it.
            myselect2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void SumPoSchetu1()
        {
            Graf3();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect17();
            myselect18();
            myselect3();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl3.Visible = true;
        }

        private void Avans1()
        {
            // The three Graf calls match the three myselect calls below by number: 5, 19 and 20.
            Graf5();
            Graf19();
            Graf20();

            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect19();
            myselect20();
            myselect5();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            // tabControl4 is shared with Avans2, which renames tabPage13 and detaches tabPage14
            // and tabPage12. This layout must therefore restore the caption and both pages every
            // time.
            tabPage13.Text = "По прикрепленному населению";
            // A detached page that is given a parent again is appended after the pages still
            // attached. Assigning 14 before 12 sets their tab order.
            tabPage14.Parent = tabControl4;
            tabPage12.Parent = tabControl4;
            tabControl4.Visible = true;
        }

        private void PereplProshPer1()
        {
            Graf6();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            // dataGridView12 is also the target of DebitZadolj1, which loads it with myselect12
            // instead.
            myselect6();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView12.Visible = true;
        }

        private void ShowDeductions()
        {
            // The five Graf triples line up with the five myselect triples below by number (7, 21,
            // 22 with 21, 22, 7, and so on up to 11, 29, 30). Keep the two lists in step when
            // adding or removing a group.
            Graf7();
            Graf21();
            Graf22();

            Graf8();
            Graf23();
            Graf24();

            Graf9();
            Graf25();
            Graf26();

            Graf10();
            Graf27();
            Graf28();

            Graf11();
            Graf29();
            Graf30();

            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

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

            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl1.Visible = true;
            // tabControl1 is shared with ShowDeductionsAlt, ShowDeductionsThird and
            // ShowIncentivePayments, which blank these captions. Each of those layouts sets them
            // afresh.
            tabPage15.Text = "По прикрепленному населению";
            tabPage18.Text = "По прикрепленному населению";
            tabPage21.Text = "По прикрепленному населению";
            tabPage24.Text = "По прикрепленному населению";
            tabPage27.Text = "По прикрепленному населению";
            // ShowIncentivePayments renames tabPage1, so the caption is set back here.
            tabPage1.Text = "Удержания";
            // ShowIncentivePayments detaches pages 2–5. They are reattached in this order so they
            // follow tabPage1.
            tabPage2.Parent = tabControl1;
            tabPage3.Parent = tabControl1;
            tabPage4.Parent = tabControl1;
            tabPage5.Parent = tabControl1;
            // The nested pages go back into tabControl5–9 in pairs. ShowDeductionsAlt,
            // ShowDeductionsThird and ShowIncentivePayments detach all ten.
            tabPage16.Parent = tabControl5;
            tabPage17.Parent = tabControl5;
            tabPage19.Parent = tabControl6;
            tabPage20.Parent = tabControl6;
            tabPage22.Parent = tabControl7;
            tabPage23.Parent = tabControl7;
            tabPage25.Parent = tabControl8;
            tabPage26.Parent = tabControl8;
            tabPage28.Parent = tabControl9;
            tabPage29.Parent = tabControl9;
        }

        private void DebitZadolj1()
        {
            Graf12();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            // Same grid as PereplProshPer1, but loaded by myselect12 after Graf12.
            myselect12();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView12.Visible = true;
        }

        /// <summary>
        /// This layout runs no Graf call. OkonchRasch2 and OkonchRasch3 each run one.
        /// </summary>
        private void OkonchRasch1()
        {
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect31();
            myselect32();
            myselect13();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl10.Visible = true;
            // OkonchRasch2 renames tabPage30 and detaches tabPage31 and tabPage32, so both are
            // restored here. They are appended 31 then 32.
            tabPage30.Text = "По прикрепленному населению";
            tabPage31.Parent = tabControl10;
            tabPage32.Parent = tabControl10;
        }

        /// <summary>
        /// Three Graf calls and three myselect calls feed tabControl2. VosstanSMOvTF2 and
        /// VosstanSMOvTF3 show the same control without calling either.
        /// </summary>
        private void VosstanSMOvTF1()
        {
            Graf14();
            Graf15();
            Graf16();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect14();
            myselect15();
            myselect16();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl2.Visible = true;
        }

        private void SumPoSchetu2()
        {
            Graf4();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            // tabControl4 sits late in this hide list, but it is still covered. dataGridView4 is
            // the only container left out.
            tabControl4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect4();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView4.Visible = true;
        }

        private void Avans2()
        {
            Graf5_2();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect5_2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            // The tab control is made visible before its pages change. Reordering these lines does
            // not change the final layout.
            tabControl4.Visible = true;
            // The caption and page removals below are undone by Avans1 when it next runs.
            tabPage13.Text = "Аванс";
            // Setting Parent to null detaches the page from tabControl4 without disposing it, so
            // Avans1 can attach the same instance again.
            tabPage14.Parent = null;
            tabPage12.Parent = null;
        }

        private void PereplProshPer2()
        {
            Graf6_2();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect6_2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView6.Visible = true;
        }

        private void ShowDeductionsAlt()
        {
            // Only the single Graf per group runs here, and later only the single matching
            // myselect. ShowDeductions adds two more per group.
            Graf7_2();
            Graf8_2();
            Graf9_2();
            Graf10_2();
            Graf11_2();

            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect7_2();
            myselect8_2();
            myselect9_2();
            myselect10_2();
            myselect11_2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl1.Visible = true;
            // Blank captions here stand in for the "По прикрепленному населению" captions set by
            // ShowDeductions.
            tabPage15.Text = "";
            tabPage18.Text = "";
            tabPage21.Text = "";
            tabPage24.Text = "";
            tabPage27.Text = "";
            tabPage1.Text = "Удержания";
            // Pages 2–5 are reattached because ShowIncentivePayments may have detached them.
            tabPage2.Parent = tabControl1;
            tabPage3.Parent = tabControl1;
            tabPage4.Parent = tabControl1;
            tabPage5.Parent = tabControl1;
            // The nested pairs in tabControl5–9 are detached. ShowDeductions is the only layout
            // here that reattaches them.
            tabPage16.Parent = null;
            tabPage17.Parent = null;
            tabPage19.Parent = null;
            tabPage20.Parent = null;
            tabPage22.Parent = null;
            tabPage23.Parent = null;
            tabPage25.Parent = null;
            tabPage26.Parent = null;
            tabPage28.Parent = null;
            tabPage29.Parent = null;
        }

        private void DebitZadolj2()
        {
            Graf12_2();
            dataGridView1.Visible = false;
            // The hide list starts with dataGridView12 instead of dataGridView2 because
            // dataGridView2 is the target.
            dataGridView12.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect12_2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void OkonchRasch2()
        {
            Graf13_2();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            // dataGridView33–35 are not in the shared hide list. They are hidden here and in
            // OkonchRasch3, and no layout in this file makes them visible again.
            dataGridView33.Visible = false;
            dataGridView34.Visible = false;
            dataGridView35.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect13_2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl10.Visible = true;
            // These three grids are set visible explicitly because the shared hide list does not
            // cover them.
            dataGridView13.Visible = true;
            dataGridView31.Visible = true;
            dataGridView32.Visible = true;
            tabPage30.Text = "Окончательный расчет";
            // Detaching 32 before 31 has no effect on later order. OkonchRasch1 reattaches 31
            // first.
            tabPage32.Parent = null;
            tabPage31.Parent = null;
        }

        private void VosstanSMOvTF2()
        {
            // No Graf or myselect runs here, so tabControl2 shows whatever was last loaded into
            // it.
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl2.Visible = true;
        }

        private void ShowIncentivePayments()
        {
            Graf7_4();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect7_4();
            // This layout reads treeView2, not treeView1, so a node must be selected there. Ambul,
            // Ambul2 and Stac do the same.
            label6.Text = treeView2.SelectedNode.FullPath.ToString();
            tabControl1.Visible = true;
            // tabPage1 is renamed. The three deduction layouts set it back to "Удержания".
            tabPage1.Text = "Выплаты стимулирующего характера";
            // Pages 2–5 are detached so that tabPage1 stands alone in tabControl1 among the pages
            // set here.
            tabPage2.Parent = null;
            tabPage3.Parent = null;
            tabPage4.Parent = null;
            tabPage5.Parent = null;
            tabPage15.Text = "";
            tabPage18.Text = "";
            tabPage21.Text = "";
            tabPage24.Text = "";
            tabPage27.Text = "";
            tabPage16.Parent = null;
            tabPage17.Parent = null;
            tabPage19.Parent = null;
            tabPage20.Parent = null;
            tabPage22.Parent = null;
            tabPage23.Parent = null;
            tabPage25.Parent = null;
            tabPage26.Parent = null;
            tabPage28.Parent = null;
            tabPage29.Parent = null;
        }

        private void Ambul()
        {
            // Ambul, Ambul2, DebitZadolj2 and DebitZadolj3 all run Graf12_2 and show
            // dataGridView2. They differ only in the myselect call and the tree read for label6.
            Graf12_2();
            dataGridView1.Visible = false;
            dataGridView12.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect12_4();
            label6.Text = treeView2.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void Ambul2()
        {
            Graf12_2();
            dataGridView1.Visible = false;
            dataGridView12.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            // This is identical to Ambul except for the loader, myselect12_44 in place of
            // myselect12_4.
            myselect12_44();
            label6.Text = treeView2.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void Stac()
        {
            // Graf12_2 runs here even though the target is dataGridView36 rather than
            // dataGridView2.
            Graf12_2();

            dataGridView1.Visible = false;
            dataGridView12.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            // dataGridView36 is left out of the hide list because it is the target.
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect14_4();
            label6.Text = treeView2.SelectedNode.FullPath.ToString();
            dataGridView36.Visible = true;
        }

        private void SumPoSchetu2S()
        {
            // The target is dataGridView37, the only layout here that shows it. dataGridView38 and
            // 39 are hidden everywhere and shown by none of these methods.
            Graf63();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            dataGridView6.Visible = false;
            dataGridView4.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            tabControl4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect63();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView37.Visible = true;
        }

        private void SumPoSchetu3()
        {
            // The hide list starts with dataGridView4 in place of dataGridView2 because
            // dataGridView2 is the target.
            Graf4_1();
            dataGridView1.Visible = false;
            dataGridView4.Visible = false;
            tabControl3.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            tabControl4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect4_2();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void Avans3()
        {
            // Unlike Avans1 and Avans2, this layout leaves tabControl4 hidden and shows
            // dataGridView2. tabControl4's caption and pages are therefore untouched.
            Graf5_6();
            dataGridView1.Visible = false;
            tabControl4.Visible = false;
            tabControl3.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect5_3();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void PereplProshPer3()
        {
            Graf6_3();
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect6_3();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView6.Visible = true;
        }

        private void ShowDeductionsThird()
        {
            // This layout has the same Graf-then-myselect shape as ShowDeductionsAlt, with the _6
            // graphs paired to the _3 loaders.
            Graf7_6();
            Graf8_6();
            Graf9_6();
            Graf10_6();
            Graf11_6();

            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect7_3();
            myselect8_3();
            myselect9_3();
            myselect10_3();
            myselect11_3();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl1.Visible = true;
            tabPage1.Text = "Удержания";
            // This layout ends in the same tab state as ShowDeductionsAlt: pages 2–5 attached and
            // the nested pairs detached.
            tabPage2.Parent = tabControl1;
            tabPage3.Parent = tabControl1;
            tabPage4.Parent = tabControl1;
            tabPage5.Parent = tabControl1;
            tabPage15.Text = "";
            tabPage18.Text = "";
            tabPage21.Text = "";
            tabPage24.Text = "";
            tabPage27.Text = "";
            tabPage16.Parent = null;
            tabPage17.Parent = null;
            tabPage19.Parent = null;
            tabPage20.Parent = null;
            tabPage22.Parent = null;
            tabPage23.Parent = null;
            tabPage25.Parent = null;
            tabPage26.Parent = null;
            tabPage28.Parent = null;
            tabPage29.Parent = null;
        }

        private void DebitZadolj3()
        {
            Graf12_2();
            dataGridView1.Visible = false;
            dataGridView12.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect12_3();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void OkonchRasch3()
        {
            // This layout hides dataGridView33–35 like OkonchRasch2, but shows dataGridView2
            // rather than tabControl10.
            Graf13_3();
            dataGridView1.Visible = false;
            dataGridView12.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            tabControl2.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView33.Visible = false;
            dataGridView34.Visible = false;
            dataGridView35.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;

            myselect13_3();
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            dataGridView2.Visible = true;
        }

        private void VosstanSMOvTF3()
        {
            // As in VosstanSMOvTF2, nothing is reloaded before tabControl2 is shown.
            dataGridView1.Visible = false;
            dataGridView2.Visible = false;
            tabControl3.Visible = false;
            tabControl4.Visible = false;
            dataGridView6.Visible = false;
            dataGridView12.Visible = false;
            tabControl10.Visible = false;
            tabControl1.Visible = false;
            dataGridView4.Visible = false;
            dataGridView36.Visible = false;
            dataGridView37.Visible = false;
            dataGridView38.Visible = false;
            dataGridView39.Visible = false;
            label6.Text = treeView1.SelectedNode.FullPath.ToString();
            tabControl2.Visible = true;
        }
    }
}
