/*
 * Makes a selection change in the first combo box run the same handling as the second one.
 */
using System;
using System.Windows.Forms;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the original sender and event arguments on unchanged.
            comboBox2_SelectedIndexChanged(sender, e);
        }
    }
}
