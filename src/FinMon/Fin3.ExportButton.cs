using System;
using System.Windows.Forms;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        /// <summary>
        /// Exports what is ticked into the templates that hold it. treeView4 picks the data: the
        /// fund's inter-territorial settlements (МТР) and incentive payments, the insurers summed
        /// (parent node) or each insurer (child nodes). checkedListBox1 gives one workbook per
        /// tariff, checkedListBox2 several tariffs in one workbook. VidPom goes into the queries as
        /// raw SQL: 1 main tariff, 2 additional tariff, 3 ambulance, 4 incentive payments.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            const string fund = "ТФ ОМС Курганской области", smp = "VidPom=3";
            TreeNode smo = treeView4.Nodes[2];
            bool mtr = treeView4.Nodes[0].Checked, vsh = treeView4.Nodes[1].Checked, a = smo.Nodes[0].Checked, r = smo.Nodes[1].Checked;
            bool fundOnly = !smo.Checked && !a && !r, s = checkedListBox1.GetItemChecked(2);
            bool otdt = checkedListBox2.GetItemChecked(0), otdts = checkedListBox2.GetItemChecked(1);
            for (int t = 0; t <= 1; t++)
            {
                if (!checkedListBox1.GetItemChecked(t)) continue;
                string vidPom = "VidPom=" + (t + 1);
                if (mtr && fundOnly) Excel5(fund, vidPom);
                if (a && r) { if (mtr) Excel15(null, vidPom); else Excel8(null, vidPom); }
                if (mtr && smo.Checked) Excel16(null, vidPom);
            }
            if (!mtr && a != r)
            {
                string one = smo.Nodes[a ? 0 : 1].Text;
                if (s) Excel2(one, smp);
                if (otdt) Excel31(one, "VidPom=1 or VidPom=2");
            }
            if (a && r && !mtr && s) Excel9(null, smp);
            if (a && r && mtr)
            {
                if (s) { if (vsh) Excel19(null, null); else Excel12(null, smp); }
                if (otdts) Excel20(null, null);
            }
            if (mtr && smo.Checked)
            {
                if (s) { if (vsh) Excel14(null, "VidPom=3 or VidPom=4"); else Excel13(null, smp); }
                if (otdt) Excel21(null, null);
                if (otdts) Excel22(null, null);
            }
            if (mtr && fundOnly)
            {
                if (s) Excel6(fund, smp);
                if (otdts) Excel7(fund, "VidPom=1 or VidPom=2 or VidPom=3");
            }
            if (vsh && fundOnly) Excel11(fund, "VidPom=4");
        }
    }
}
