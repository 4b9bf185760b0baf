/*
 * Handles clicks on the form's tree views and checked list boxes, pushing parent checks down to
 * child nodes and showing or hiding group boxes based on what is checked. The handlers reach nodes
 * by fixed index positions, so a tree with fewer nodes than they index makes them throw. Dispose
 * also releases the designer's components.
 */
using System;
using System.Windows.Forms;

namespace FinMon
{
    public partial class Fin3 : Form
    {
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // This only ever sets children to true, so unchecking a parent leaves its children
            // checked.
            if (treeView1.Nodes[3].Checked)
            {
                foreach (TreeNode  node in treeView1.Nodes[3].Nodes)
                {
                    node.Checked = true;
                }
            }
            // This runs after the first cascade, so a checked node 3 also cascades into its first
            // two children's own children in the same click.
            if (treeView1.Nodes[3].Nodes[0].Checked)
            {
                foreach (TreeNode node in treeView1.Nodes[3].Nodes[0].Nodes)
                {
                    node.Checked = true;
                }
            }
            if (treeView1.Nodes[3].Nodes[1].Checked)
            {
                foreach (TreeNode node in treeView1.Nodes[3].Nodes[1].Nodes)
                {
                    node.Checked = true;
                }
            }
        }
        private void checkedListBox1_DoubleClick(object sender, EventArgs e)
        {
            // The loop body ignores item, so the net effect is that groupBox4 shows when at least
            // one item is checked.
            foreach (int item in checkedListBox1.CheckedIndices)
            {
                groupBox4.Visible = true;
               
            }

        }
        private void checkedListBox2_DoubleClick(object sender, EventArgs e)
        {
            groupBox7.Visible = true;
            groupBox4.Visible = false;
            groupBox5.Visible = false;
            // Every item is unchecked, so double-clicking the first list afterwards shows
            // groupBox4 only once new items are checked.
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, false);
            }
        }
        private void treeView4_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Any one checked node shows both boxes, and nothing in this handler hides them again.
            if (treeView4.Nodes[0].Checked||
                treeView4.Nodes[1].Checked||
                treeView4.Nodes[2].Checked||
                treeView4.Nodes[2].Nodes[0].Checked||
                treeView4.Nodes[2].Nodes[1].Checked)
            {
                groupBox2.Visible = true;
                groupBox6.Visible = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
