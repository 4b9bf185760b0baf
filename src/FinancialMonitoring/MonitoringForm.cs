/*
 * Handles committed edits in virtual-mode DataGridViews, and loads, saves and locks one SQL Server
 * form. Each CellValuePushed handler tests the typed value with the shared style and culture,
 * stores a number truncated to hundredths (most handlers also keep non-numeric text as is) in the
 * backing table cell mycells[row, column], and invalidates the grid so it redraws. Many handlers
 * then run myselect recalculation routines, chosen by the treeView1 node and, for deductions, by
 * comboBox1 and treeView2. myselect1 reads the SrChislPrNas header's zamok flag and detail rows
 * into mainReportTable, save1 writes that table back in a transaction, and zamok1 sets the flag.
 * All three find the header by the same key: comboBox1 text as SMO, period pairs from
 * comboBox2/comboBox4 and comboBox3/comboBox5, and VidPom/PodVidPom taken from the tree node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using Color = System.Drawing.Color;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using Label = System.Windows.Forms.Label;
using NPOI.SS.Formula.Functions;
using System.Media;


namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Stores an edit from dataGridView20 in advanceTable, but only while the node Avans_amp_ot
        /// is selected. Under any other node the edit is dropped, yet the grid is still invalidated
        /// and myselect5 still runs. treeView1.SelectedNode must be non-null here, and a null
        /// e.Value throws at ToString.
        /// </summary>
        private void dataGridView20_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {

            if (treeView1.SelectedNode.Name == "Avans_amp_ot")
            {
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    // Only column 1 gets the numeric value, so a number typed in any other column
                    // is not stored. The value is multiplied by 100, cast to long (which truncates
                    // toward zero) and divided by 100: 12.345 becomes 1234.5, then 1234, then
                    // 12.34, and -0.019 becomes -0.01. If the hundredfold value is outside the
                    // long range, the cast throws OverflowException.
                    if (e.ColumnIndex == 1)
                    {
                        //округляем до сотых
                        advanceTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                    }
                }
                else
                {
                    // Text that does not parse as a number is stored unchanged, in whatever column
                    // it was typed.
                    advanceTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
            }
            // Invalidate makes the virtual-mode grid request its cell values again, so the newly
            // stored value is shown.
            dataGridView20.Invalidate();
            // myselect5 runs on every push, even when nothing was stored.
            myselect5();
        }

        

        /// <summary>
        /// Routes a dataGridView31 edit to reportTable31 when node OkonchRasch_amp_ot is selected,
        /// followed by myselect13. Under any other node the value goes to reportTable and nothing
        /// is recalculated. Unlike dataGridView20, every column takes numbers.
        /// </summary>
        private void dataGridView31_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                if (double.TryParse(e.Value.ToString(), style, culture, out double n))
                {
                    // Same truncation as elsewhere: 7.999 becomes 7.99, not 8.00.
                    reportTable31.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    reportTable31.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }

                //запускаем процедуру пересчета с рассчетными ячейками
                myselect13();
                                                
            }
            else
            {
                // The reportTable branch applies the same parse-then-truncate rule but has no
                // follow-up recalculation.
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))                
                {
                    //округляем до сотых
                    reportTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    reportTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                
            }
            dataGridView31.Invalidate();
        }
        /// <summary>
        /// dataGridView32 writes into settlementTotalTable whatever the tree node is, and always
        /// runs myselect13 after the repaint request.
        /// </summary>
        private void dataGridView32_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            
            if (double.TryParse(e.Value.ToString(), style, culture, out double n))
            {
                // Numeric input is stored only from column 1 onward, so a number typed in column 0
                // is discarded. Non-numeric text is kept in any column.
                if (e.ColumnIndex >= 1)
                {
                    settlementTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                                
            }
            else
            {
                settlementTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                
            }
            dataGridView32.Invalidate();

            //запускаем процедуру пересчета с рассчетными ячейками
            myselect13();
        }

        /// <summary>
        /// Stores dataGridView33 edits in settlementSummaryTable only under OkonchRasch_amp_ot,
        /// with no recalculation. Under other nodes the edit is dropped.
        /// </summary>
        private void dataGridView33_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                if (double.TryParse(e.Value.ToString(), style, culture, out double n))
                {
                    settlementSummaryTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;

                }
                else
                {
                    settlementSummaryTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;

                }
            }

            dataGridView33.Invalidate();
        }
        /// <summary>
        /// dataGridView34 and dataGridView35 follow one pattern. Under OkonchRasch_amp_ot the
        /// truncated or raw value is stored and myselect13_1 runs. Under other nodes the edit is
        /// dropped and only the repaint happens.
        /// </summary>
        private void dataGridView34_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                if (double.TryParse(e.Value.ToString(), style, culture, out double n))
                {
                    alternateReportTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    alternateReportTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;

                }

                //запускаем процедуру пересчета
                myselect13_1();
            }

            dataGridView34.Invalidate();
        }
        /// <summary>
        /// Same as dataGridView34, but backed by settlementDetailTotalTable.
        /// </summary>
        private void dataGridView35_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_ot")
            {
                if (double.TryParse(e.Value.ToString(), style, culture, out double n))
                {
                    settlementDetailTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    settlementDetailTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;

                }

                //запускаем процедуру пересчета
                myselect13_1();
            }

            dataGridView35.Invalidate();
        }

       

        

        /// <summary>
        /// Edits from dataGridView7 go to deductionTable under any node, and myselect11 runs after
        /// each one.
        /// </summary>
        private void dataGridView7_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                
                    //округляем до сотых
                    deductionTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;

                                    
            }
            else
            {
                deductionTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;

            }
            dataGridView7.Invalidate();
            myselect11();
        }
        /// <summary>
        /// The target table depends on two selectors. If comboBox1 is past its first item and the
        /// node is Uderj_amp_ot, the value goes to deductionMainTable and myselect7, myselect29 and
        /// myselect11 run. If the first comboBox1 item is chosen and treeView2 has a selection,
        /// node vsh targets deductionVshTable and any other treeView2 node targets
        /// deductionSubTable, followed by myselect11_2. Every remaining case also targets
        /// deductionSubTable with myselect11_2.
        /// </summary>
        private void dataGridView21_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {

            
            // comboBox1.SelectedIndex is tested before the tree node. An index of -1 (no item)
            // also counts as not 0 here.
            if (comboBox1.SelectedIndex != 0 && treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionMainTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionMainTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }

                //зная ее рассчитываем разные ячейки ниже
                myselect7();
                myselect29();
                myselect11();


            }

            else if (comboBox1.SelectedIndex == 0 && treeView2.SelectedNode != null)
            {
                //таблица для вышестоящей орагнизации
                if (treeView2.SelectedNode.Name == "vsh")
                {
                    //округляем
                    if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                    {
                        // The vsh table is only stored; no myselect routine is called for it.
                        deductionVshTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                    }
                    else
                    {
                        deductionVshTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                    }
                }
                else
                {
                    //округляем
                    if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                    {
                        deductionSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                    }
                    else
                    {
                        deductionSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                    }
                    //расчет по всем таблицам в зависимости от значения в загруженной таблице
                    myselect11_2();
                }
            }
            else
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                //расчет по всем таблицам в зависимости от значения в загруженной таблице
                myselect11_2();
            }

            //устанавливаем для этих ячеек обратную связь 
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    // This check runs after the branches above, not instead of them. Under
                    // Uderj_Vsego_dst_ot the first branch cannot match, so the value has already
                    // gone to deductionVshTable, or to deductionSubTable followed by myselect11_2,
                    // before it is written here and myselect11_3 runs.
                    deductionDstTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionDstTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }


                //расчет по всем таблицам в зависимости от значения в загруженной таблице
                myselect11_3();
            }

            dataGridView21.Invalidate();
        }

        /// <summary>
        /// Total grid for the first deduction group. It stores into deductionTotalTable under any
        /// node and then runs myselect7, myselect30 and myselect11. That is the Uderj_amp_ot
        /// sequence of dataGridView21 with myselect30 in place of myselect29.
        /// </summary>
        private void dataGridView22_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                //округляем
                deductionTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                
            }
            else
            {
                deductionTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                
            }
            dataGridView22.Invalidate();
            myselect7();
            myselect30();
            myselect11();
        }
        /// <summary>
        /// dataGridView8, dataGridView9 and dataGridView10 follow the dataGridView7 pattern: each
        /// stores into its own table under any node, then runs myselect11.
        /// </summary>
        private void dataGridView8_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                
                    //округляем до сотых
                    deductionSecondTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                
                
            }
            else
            {
                deductionSecondTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                
            }
            dataGridView8.Invalidate();
            myselect11();
        }
        /// <summary>
        /// Second deduction group, laid out like dataGridView21 but without the comboBox1/treeView2
        /// split. Node Uderj_amp_ot stores into deductionSecondMainTable and runs myselect8,
        /// myselect29 and myselect11. Any other node stores into deductionSecondSubTable and runs
        /// myselect11_2.
        /// </summary>
        private void dataGridView23_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            //обраьтное направление
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionSecondMainTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionSecondMainTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }

                myselect8();
                myselect29();
                
                myselect11();


            }

            else
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionSecondSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionSecondSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                myselect11_2();
            }
            //устанавливаем для этих ячеек обратную связь
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    // Under Uderj_Vsego_dst_ot the else branch above has already written the value
                    // to deductionSecondSubTable and run myselect11_2, so the value ends up in
                    // both tables before myselect11_3 runs.
                    deductionSecondDstTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionSecondDstTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                //расчет по всем таблицам в зависимости от значения в загруженной таблице
                myselect11_3();
            }

            dataGridView23.Invalidate();
        }
        /// <summary>
        /// Totals for the second group: the dataGridView22 sequence, with myselect8 in place of
        /// myselect7.
        /// </summary>
        private void dataGridView24_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                //округляем
                deductionSecondTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
            }
            else
            {
                deductionSecondTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
            }
            dataGridView24.Invalidate();
            myselect8();
            myselect30();
            myselect11();
        }
        /// <summary>
        /// Backed by MainReportGrid. Numbers are truncated to hundredths, other text is kept, then
        /// myselect11 runs.
        /// </summary>
        private void dataGridView9_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {

                //округляем до сотых
                MainReportGrid.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;


            }
            else
            {
                MainReportGrid.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;

            }
            dataGridView9.Invalidate();
            myselect11();
        }
        /// <summary>
        /// Third group. Uderj_amp_ot targets deductionThirdMainTable with myselect9, myselect29 and
        /// myselect11. Other nodes target SecondaryReportGrid with myselect11_2. Uderj_Vsego_dst_ot
        /// also writes TertiaryReportGrid and runs myselect11_3, so there the value lands in two
        /// tables.
        /// </summary>
        private void dataGridView25_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionThirdMainTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionThirdMainTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }

                myselect9();
                myselect29();
                
                myselect11();


            }

            else
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    SecondaryReportGrid.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    SecondaryReportGrid.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }

                myselect11_2();
            }
            //устанавливаем для этих ячеек обратную связь
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    TertiaryReportGrid.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    TertiaryReportGrid.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                //расчет по всем таблицам в зависимости от значения в загруженной таблице
                myselect11_3();
            }

            dataGridView25.Invalidate();
        }
        /// <summary>
        /// Totals for the third group, followed by myselect9, myselect30 and myselect11.
        /// </summary>
        private void dataGridView26_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                //округляем
                deductionThirdTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
            }
            else
            {
                deductionThirdTotalTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
            }
            dataGridView26.Invalidate();
            myselect9();
            myselect30();
            myselect11();
        }
        /// <summary>
        /// Backed by ambulatoryTable, with the same store rule as dataGridView7 and a myselect11
        /// run.
        /// </summary>
        private void dataGridView10_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {

                //округляем до сотых
                ambulatoryTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;


            }
            else
            {
                ambulatoryTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;

            }
            dataGridView10.Invalidate();
            myselect11();
        }
        /// <summary>
        /// Fourth group. Under Uderj_amp_ot the value goes to PolicyTable with myselect10,
        /// myselect29 and myselect11. Otherwise it goes to deductionFourthSubTable with
        /// myselect11_2. Under Uderj_Vsego_dst_ot it also goes to deductionFourthDstTable and
        /// myselect11_3 runs.
        /// </summary>
        private void dataGridView27_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (treeView1.SelectedNode.Name == "Uderj_amp_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    PolicyTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    PolicyTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                myselect10();
                myselect29();
                myselect11();
            }
            else  
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionFourthSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionFourthSubTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                myselect11_2();
            }
             //устанавливаем для этих ячеек обратную связь
            if (treeView1.SelectedNode.Name == "Uderj_Vsego_dst_ot")
            {
                //округляем
                if (double.TryParse(e.Value.ToString(), style, culture, out double z))
                {
                    deductionFourthDstTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                }
                else
                {
                    deductionFourthDstTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
                }
                //расчет по всем таблицам в зависимости от значения в загруженной таблице
                myselect11_3();
            }
            dataGridView27.Invalidate();
        }
        /// <summary>
        /// Totals for the fourth group go to NonPolicyTable, followed by myselect10, myselect30 and
        /// myselect11.
        /// </summary>
        private void dataGridView28_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                //округляем
                NonPolicyTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
            }
            else
            {
                NonPolicyTable.mycells[e.RowIndex, e.ColumnIndex].Value = e.Value;
            }
            dataGridView28.Invalidate();
            myselect10();
            myselect30();
            myselect11();
        }
        /// <summary>
        /// dataGridView14 and dataGridView15 have no else branch, unlike the handlers above. Text
        /// that does not parse as a number is not stored, and the cell keeps its previous value.
        /// Both then run myselect16.
        /// </summary>
        private void dataGridView14_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {
                
                    //округляем до сотых
                    reportTable14.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;
                
            }

            dataGridView14.Invalidate();
            myselect16();


        }
        /// <summary>
        /// Same numeric-only rule as dataGridView14, backed by reportTable15.
        /// </summary>
        private void dataGridView15_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {

                //округляем до сотых
                reportTable15.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;


            }
            dataGridView15.Invalidate();
            myselect16();
        }

        /// <summary>
        /// dataGridView36 keeps only numeric input, in reserveDetailTable, and runs no
        /// recalculation.
        /// </summary>
        private void dataGridView36_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (double.TryParse(e.Value.ToString(), style, culture, out double z))
            {

                //округляем до сотых
                reserveDetailTable.mycells[e.RowIndex, e.ColumnIndex].Value = Convert.ToDecimal((long)(Convert.ToDecimal(e.Value, culture) * 100)) / 100;


            }
            dataGridView36.Invalidate();
        }

       
        /// <summary>
        /// Passes dataGridView1 and mainReportTable to PrepareGrid. myselect1, save1 and zamok1
        /// below read and write that same grid and table.
        /// </summary>
        void Graf1()
        {

            PrepareGrid(dataGridView1, mainReportTable);
        }

        /// <summary>
        /// Loads the selected SrChislPrNas form into mainReportTable and sets the lock display. The
        /// key combines SMO from comboBox1 text, the comboBox2 and comboBox3 selected indexes plus
        /// one, and the years parsed from comboBox4 and comboBox5. A non-numeric year text makes
        /// Convert.ToInt32 throw before any query runs.
        /// </summary>
        void myselect1()
        {
            int i = 0;
            int j = 0;
            // VidPom and PodVidPom are both 1 for node SrChislPrNas_amp_ot and both 0 for any
            // other node. save1 and zamok1 set them the same way, so all three address the same
            // header row.
            if (treeView1.SelectedNode.Name == "SrChislPrNas_amp_ot") { i = 1; j = 1; }

            SqlConnection F;
            // Connect Timeout=5 makes Open give up after five seconds if the server cannot be
            // reached. myselect1, save1 and zamok1 each build their own connection from
            // Form2.Server, Form1.login and Form1.password.
            F = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");//подключение

            SqlCommand cmd;

            // The lock flag is read first; whether a row comes back at all tells whether the form
            // header exists.
            cmd = new SqlCommand("select zamok from SrChislPrNas_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + i + " and PodVidPom=" + j, F);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

            // The table is cleared before loading, so cells with no detail row stay empty instead
            // of keeping the previous selection's values.
            mainReportTable.Clear();

            // Column 1 is made editable again because zamok1 may have locked it for an earlier
            // form. Here the lock is applied through dataGridView1.ReadOnly instead.
            dataGridView1.Columns[1].ReadOnly = false;

            F.Open();

            // ExecuteScalar returns null when no header matches, and Convert.ToBoolean(null) gives
            // false. The branch below therefore uses the type check, not zam, to decide whether
            // the form exists.
            var a = cmd.ExecuteScalar();
            bool zam = Convert.ToBoolean(a);
            
            // The handler is detached while checkBox1.Checked is set from the database, so loading
            // does not run checkBox1_CheckedChanged. It is attached again after both branches.
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
            if (a is bool)
            {
                button1.Enabled = !zam;
                
                if (zam)
                {
                    label7.Text = "Форма заблокирована";
                    // A locked form stays editable only when suser is true; for everyone else the
                    // grid becomes read-only. button1 is disabled either way.
                    dataGridView1.ReadOnly = !suser;
                    dataGridView1.ForeColor = Color.Gray;
                    checkBox1.Checked = true;                    
                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView1.ReadOnly = false;
                    dataGridView1.ForeColor = Color.Black;
                    label7.Text = " ";
                }
            
                // Joins header and detail rows on FormId and reads pos and SrChisl for the same
                // key. The period and SMO are parameters here, while VidPom and PodVidPom are
                // concatenated integers.
                SqlCommand cmd1 = new SqlCommand("select pos, SrChisl \r\n" +
                                "                                from SrChislPrNas_Form join SrChislPrNas_FinD on SrChislPrNas_Form.Id=SrChislPrNas_FinD.FormId  \r\n" +
                                "                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + i + " " +
                                "and PodVidPom=" + j , F);

                
                cmd1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd1.Parameters.AddWithValue("@p5", comboBox1.Text);
                SqlDataReader dataReader1 = cmd1.ExecuteReader();
                while (dataReader1.Read())
                {
                    // pos is a zero-based row index below the header rows. With two header rows,
                    // pos 0 lands in grid row 2 and pos 3 in row 5.
                    int row = dataReader1.GetInt32(0) + mainReportTable.nHeaderRows;
                    
                    // Field 0 is pos, so the loop starts at field 1. Field i1 goes to column i1 +
                    // nHeaderColumns - 1, which puts SrChisl in the first data column.
                    for (int i1 = 1; i1 < dataReader1.FieldCount; i1++)
                    {
                        mainReportTable.mycells[row, i1 + mainReportTable.nHeaderColumns - 1].Value = dataReader1[i1];
                    }
                }
                dataReader1.Close();

            }
            
            else
            {
                // With no header row the form is shown as not filled, unlocked and editable, and
                // save1 will create it.
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView1.ReadOnly = false;
                dataGridView1.ForeColor = Color.Black;
                mainReportTable.Clear();

            }
            
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);

            dataGridView1.Invalidate();

            F.Close();
        }

        /// <summary>
        /// Saves mainReportTable's data column as SrChislPrNas detail rows. The header Id is looked
        /// up before the transaction starts. If a header exists, each row is updated by pos;
        /// otherwise a header is inserted and the detail rows are inserted under its new Id.
        /// </summary>
        void save1()
        {
            int i = 0; int j = 0;
            if (treeView1.SelectedNode.Name == "SrChislPrNas_amp_ot") { i = 1; j = 1; }

            SqlConnection F;
            F = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");//подключение

            

            F.Open();
            //запрос id формы
            SqlCommand cmd = new SqlCommand("select Id from SrChislPrNas_Form where smo=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + i + " and PodVidPom=" + j ,F);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);

            // a is an int only when a header matched. A null result (no row) takes the insert
            // path.
            object a = cmd.ExecuteScalar();
            
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            SqlTransaction tr = F.BeginTransaction();
            try
            {
            SqlCommand cmd1 = new SqlCommand("", F, tr);
            int id;
            //если форма создана
            if (a is int)
            {
                // Only SrChisl is updated. The header's zamok is left as it is, and zamok1 is what
                // changes it.
                cmd1.CommandText = "update SrChislPrNas_FinD set SrChisl=@p2 where pos=@p1 and FormId=@p3";
                id = (int)a;
                
            }
            //если форма не создана - создаем ее
            else
            {
                // The header gets the current server time, the same key fields myselect1 uses, and
                // zamok from checkBox1. SCOPE_IDENTITY returns a numeric value, hence
                // Convert.ToInt32 for the new Id.
                cmd1.CommandText = "INSERT INTO SrChislPrNas_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                cmd1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                cmd1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                cmd1.Parameters.AddWithValue("@p5", comboBox1.Text);
                cmd1.Parameters.AddWithValue("@p6", i);

                cmd1.Parameters.AddWithValue("@p7", j);
                cmd1.Parameters.AddWithValue("@p8", checkBox1.Checked);

                id = Convert.ToInt32(cmd1.ExecuteScalar()); 
                
                // A fresh command is needed because header parameters @p1 to @p8 are already bound
                // on cmd1. The detail insert reuses the names @p1 to @p3 with new meanings and
                // stays in the same transaction.
                cmd1 = new SqlCommand("", F, tr);
                cmd1.CommandText = "INSERT INTO SrChislPrNas_FinD (pos, SrChisl, formID)VALUES (@p1, @p2, @p3)";
            }

            // Parameter positions matter because the loop fills them by index: index 0 is @p1
            // (pos), index 1 is @p2 (SrChisl) and index 2 is @p3 (form Id).
            cmd1.Parameters.Add("@p1", SqlDbType.Int);
            cmd1.Parameters.Add("@p2", SqlDbType.Int);
            cmd1.Parameters.AddWithValue("@p3", id);
            
            

            // Rows are written one statement at a time in the transaction. A failure part way
            // rolls back the header and earlier rows.
            for (int i1 = mainReportTable.nHeaderRows; i1 < mainReportTable.nTotalRows; i1++)
            {
                // pos is stored zero-based, so the first row after the header rows becomes pos 0.
                // myselect1 adds nHeaderRows back when loading.
                cmd1.Parameters[0].Value = i1 - mainReportTable.nHeaderRows;
                


                
                for (int j1 = mainReportTable.nHeaderColumns; j1 < mainReportTable.nTotalColumns; j1++)
                {
                    object o = mainReportTable.mycells[i1, j1].Value;
                    // Data column j1 fills parameter j1 - nHeaderColumns + 1, so the first data
                    // column goes to @p2. An empty cell is saved as 0.
                    cmd1.Parameters[j1 - mainReportTable.nHeaderColumns + 1].Value = o ?? 0;
                }
                cmd1.ExecuteNonQuery();
            }
            // The commit runs only after every row statement has succeeded.
            tr.Commit();
            }
            catch
            {
                // Once the transaction has already ended, its Connection is null and Rollback is
                // skipped. The exception is rethrown, so the success message is not shown.
                if (tr.Connection != null) tr.Rollback();
                F.Close();
                throw;
            }




            
            F.Close();

            // Reached only after a successful commit.
            MessageBox.Show("Данные успешно сохранены!");
        }

        

        /// <summary>
        /// Writes checkBox1's state to the zamok flag of the current header, then updates label7,
        /// button1 and column 1 of dataGridView1 to match. Any exception, including a failed
        /// connection, is shown in a message box instead of being passed on.
        /// </summary>
        void zamok1()
        {
            try
            {
                int i = 0; int j = 0;
                if (treeView1.SelectedNode.Name == "SrChislPrNas_amp_ot") { i = 1; j = 1; }

                SqlConnection F;
                F = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");//подключение

                SqlCommand cmd;

                F.Open();
                // checkBox1.Checked.ToString() gives 'True' or 'False', which SQL Server converts
                // to a bit. If no header exists yet, the update matches no row and nothing is
                // stored, though the label and button still change.
                cmd = new SqlCommand("update SrChislPrNas_Form set zamok='" + checkBox1.Checked.ToString() + "' where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + "and VidPom=" + i + " and PodVidPom=" + j, F);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
                cmd.ExecuteNonQuery();
                if (checkBox1.Checked)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                    // Only column 1 becomes read-only here. myselect1 instead locks the whole grid
                    // unless suser is set.
                    dataGridView1.Columns[1].ReadOnly = true;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                    dataGridView1.Columns[1].ReadOnly = false;
                }

                // Gray text marks a locked form, the same as in myselect1.
                dataGridView1.ForeColor = checkBox1.Checked ? Color.Gray : Color.Black;

                F.Close();

            }
            catch (Exception e) { MessageBox.Show(e.Message);};
        }


        /// <summary>
        /// Passes dataGridView2 and podushnormTable to PrepareGrid, as Graf1 does for dataGridView1
        /// and mainReportTable.
        /// </summary>
        void Graf2()
        {

            PrepareGrid(dataGridView2, podushnormTable);
        }
        
    }
}
