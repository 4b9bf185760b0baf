/*
 * Fills the final-settlement report grid for one tree node, period and insurer chosen on the form.
 * The selected node name is first turned into a VidPom/PodVidPom pair, and that pair filters every
 * query. The first query writes a per-position balance into grid column 1. The second totals the
 * positive balances into textBox1. The third reads the form's lock flag, which sets the editing
 * state of the grid and controls and, when the flag is present, loads saved NData values into
 * column 2. All three queries share one connection and one reader variable, and the reader is
 * closed before each next command runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using System.Windows.Forms.DataVisualization.Charting;


namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        /// <summary>
        /// Takes no arguments and reads all its input from form controls. treeView1.SelectedNode
        /// must not be null, because its Name is read before the try block. A non-numeric year in
        /// comboBox4 or comboBox5 makes Convert.ToInt32 throw inside the try, and that error ends
        /// in the message box.
        /// </summary>
        private void myselect13_2()
        {
            // Both codes stay 0 when the node name matches none of the checks below, and the
            // queries then filter on VidPom=0 and PodVidPom=0.
            int mVidPom = 0;
            int mPodVidPom = 0;
            // Reused as the grid row index by both reading loops.
            int pos = 0;

            // Each check is a separate if rather than else-if, so every one is evaluated, and the
            // distinct names mean at most one sets the pair. Names ending in _ot give VidPom 1,
            // and the matching _dt names give VidPom 2 with the same PodVidPom. For example,
            // OkonchRasch_stmp_ot yields (1, 2) and OkonchRasch_stmp_dt yields (2, 2).
            if (treeView1.SelectedNode.Name == "OkonchRasch_stmp_ot")
            {
                mVidPom = 1; mPodVidPom = 2;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_vstmp_ot")
            {
                mVidPom = 1; mPodVidPom = 26;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_prSt_dst_ot")
            {
                mVidPom = 1; mPodVidPom = 4;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_prPol_dst_ot")
            {
                mVidPom = 1; mPodVidPom = 5;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_naDom_dst_ot")
            {
                mVidPom = 1; mPodVidPom = 6;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_Ie_vn_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 7;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_IIe_vn_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 8;
            }

//первый этап диспанс всего 9

            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_ds_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 10;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_ds_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 11;
            }

//второй этап диспанс всего 12

            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_dpo_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 13;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_dpo_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 14;
            }
// сводка диспанс всего 15

            if (treeView1.SelectedNode.Name == "OkonchRasch_m_ovn_profp_ot")
            {
                mVidPom = 1; mPodVidPom = 17;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_j_ovn_profp_ot")
            {
                mVidPom = 1; mPodVidPom = 18;
            }
//дополнительная диспансеризация всего 19
            if (treeView1.SelectedNode.Name == "OkonchRasch_profilak_onsov_profp_ot")
            {
                mVidPom = 1; mPodVidPom = 20;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_predv_onsov_profp_ot")
            {
                mVidPom = 1; mPodVidPom = 21;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_period_onsov_profp_ot")
            {
                mVidPom = 1; mPodVidPom = 22;
            }



            if (treeView1.SelectedNode.Name == "OkonchRasch_cz_ot")
            {
                mVidPom = 1; mPodVidPom = 25;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_amp_dt")
            {
                mVidPom = 2; mPodVidPom = 1;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_stmp_dt")
            {
                mVidPom = 2; mPodVidPom = 2;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_prSt_dst_dt")
            {
                mVidPom = 2; mPodVidPom = 4;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_prPol_dst_dt")
            {
                mVidPom = 2; mPodVidPom = 5;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_naDom_dst_dt")
            {
                mVidPom = 2; mPodVidPom = 6;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_Ie_vn_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 7;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_IIe_vn_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 8;
            }
//первый этап диспанс всего 9

            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_ds_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 10;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_ds_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 11;
            }

//второй этап диспанс всего 12

            if (treeView1.SelectedNode.Name == "OkonchRasch_d04_dpo_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 13;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_d517_dpo_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 14;
            }
// сводка диспанс всего 15

            if (treeView1.SelectedNode.Name == "OkonchRasch_m_ovn_profp_dt")
            {
                mVidPom = 2; mPodVidPom = 17;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_j_ovn_profp_dt")
            {
                mVidPom = 2; mPodVidPom = 18;
            }
//дополнительная диспансеризация всего 19
            if (treeView1.SelectedNode.Name == "OkonchRasch_profilak_onsov_profp_dt")
            {
                mVidPom = 2; mPodVidPom = 20;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_predv_onsov_profp_dt")
            {
                mVidPom = 2; mPodVidPom = 21;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_period_onsov_profp_dt")
            {
                mVidPom = 2; mPodVidPom = 22;
            }


            if (treeView1.SelectedNode.Name == "OkonchRasch_cz_dt")
            {
                mVidPom = 2; mPodVidPom = 25;
            }

            // The OkonchRasch_smp node is the only one mapped to VidPom 3, and it uses PodVidPom
            // 0.
            if (treeView1.SelectedNode.Name == "OkonchRasch_smp")
            {
                mVidPom = 3; mPodVidPom = 0;
            }


            /////КУРГАН доп обследование///
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                // The Vsego_vn_disp nodes (PodVidPom 9), and further down the Vsego_onsov_profp
                // nodes (PodVidPom 23), get codes only when comboBox1 holds exactly this branch
                // name. For any other insurer these nodes leave the pair at (0, 0).
                if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_ot")
                {
                    mVidPom = 1; mPodVidPom = 9;
                }
            }

            // The remaining total nodes are mapped for every insurer: Vsego_ds gives PodVidPom 12,
            // Vsego_dpo 15, Vsego_disp 16 and Vsego_ovn_profp 19. Each takes VidPom 1 for _ot and
            // 2 for _dt.
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 12;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 15;
            }
//дисp
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_ot")
            {
                mVidPom = 1; mPodVidPom = 16;
            }
/////////дт///////////////
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_vn_disp_dt")
                {
                    mVidPom = 2; mPodVidPom = 9;
                }
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ds_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 12;
            }

            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_dpo_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 15;
            }
//дисп
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_disp_dt")
            {
                mVidPom = 2; mPodVidPom = 16;
            }
            // This branch check covers both the _ot and _dt variants in one block, giving
            // PodVidPom 23 with VidPom 1 or 2.
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_ot")
                {
                    mVidPom = 1; mPodVidPom = 23;
                }
                if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_onsov_profp_dt")
                {
                    mVidPom = 2; mPodVidPom = 23;
                }
            }
            
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_ot")
            {
                mVidPom = 1; mPodVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "OkonchRasch_Vsego_ovn_profp_dt")
            {
                mVidPom = 2; mPodVidPom = 19;
            }

            // Runs before any query, so it happens even when the connection later fails.
            reportTable.Clear();

            // Columns 1 and 2 are made editable here, and the whole-grid ReadOnly flag is set
            // again below from the lock state.
            dataGridView31.Columns[1].ReadOnly = false;
            dataGridView31.Columns[2].ReadOnly = false;

            try
            {
                // The server part comes from Form2.Server and the credentials from Form1. Connect
                // Timeout=5 makes an unreachable server fail within five seconds and land in the
                // catch block.
                SqlConnection con1 = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
                // Per position, ok_Raschet = SumPoSchetu - Avans - Uderj - PereplProshPer. For
                // example, SumPoSchetu 1000, Avans 300, Uderj 50 and PereplProshPer 20 give 630.
                // The three subqueries are inner-joined on pos, so a position appears only if it
                // has rows in all four sources for the same period, insurer and codes. The
                // settlement period, year and codes are concatenated into the text, while the
                // insurer name goes in as @smo.
                SqlCommand cmd = new SqlCommand(
  @"select SumPoSchetu_FinD.pos,SumPoSchetu-Avans-uderj-PereplProshPer as ok_Raschet
                                       from SumPoSchetu_FinD join SumPoSchetu_Form on SumPoSchetu_FinD.FormID=SumPoSchetu_Form.ID
                                                   join 
                                                   (select pos,Avans
                                                   from Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                                                   where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom+ @"
                                                   group by pos,Avans)as av on av.pos=SumPoSchetu_FinD.pos
                                                   join 
                                                   (select pos,Uderj
                                                   from Uderj_FinD join Uderj_Form on Uderj_Form.ID=Uderj_FinD.FormID
                                                   where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                                   group by pos,Uderj)as uderj  on uderj.pos=SumPoSchetu_FinD.pos 
			                                       join 
                                                   (select pos,PereplProshPer
                                                   from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
                                                   where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                                   group by pos,PereplProshPer)as perepl  on perepl.pos=SumPoSchetu_FinD.pos 
                                       where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                       group by SumPoSchetu_FinD.pos,SumPoSchetu,Avans,uderj,PereplProshPer", con1);
                cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
                // The connection is opened once here and serves all three queries that follow.
                con1.Open();
                SqlDataReader reader = cmd.ExecuteReader();


                while (reader.Read())
                {
                    // Positions map to grid rows offset by the header rows: with nHeaderRows 3,
                    // pos 5 is written to row 8. Column 1 receives the raw balance, which may be
                    // negative.
                    pos = reader.GetInt32(0)+reportTable.nHeaderRows;
                    reportTable.mycells[pos,1].Value = reader["ok_Raschet"];
                }

                // Closed before dd runs, because the connection can hold only one open reader at a
                // time unless multiple active result sets are enabled.
                reader.Close();
                // Sums only the non-negative balances, counting negative ones as 0, and skips
                // positions 24, 37, 51, 57, 63 and 64 in the outer query and in every subquery.
                // With balances of 630, -40 and 100 at other positions, the total is 730.
                SqlCommand dd = new SqlCommand(
     @"select SUM(Poloj)
                                        from (
                                        select (case when SumPoSchetu-Avans-uderj-PereplProshPer>=0 then SumPoSchetu-Avans-uderj-PereplProshPer else 0 end)as Poloj
                                            from SumPoSchetu_FinD join SumPoSchetu_Form on SumPoSchetu_FinD.FormID=SumPoSchetu_Form.ID
                                                join
                                                   (select pos,Avans
                                                   from Avans_FinD join Avans_Form on Avans_FinD.FormID=Avans_Form.ID
                                                   where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                                                                  and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64
                                                   group by pos,Avans)as av on av.pos=SumPoSchetu_FinD.pos
                                                   join 
                                                   (select pos,Uderj
                                                   from Uderj_FinD join Uderj_Form on Uderj_Form.ID=Uderj_FinD.FormID
                                                   where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                                                                  and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64
                                                   group by pos,Uderj)as uderj  on uderj.pos=SumPoSchetu_FinD.pos 
			                                       join 
                                                   (select pos,PereplProshPer
                                                   from PereplProshPer_FinD join PereplProshPer_Form on PereplProshPer_Form.ID=PereplProshPer_FinD.FormID
                                                   where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                                                                  and pos!=24 and pos!=37 and pos!=51 and pos!=57 and pos!=63 and pos!=64
                                                   group by pos,PereplProshPer)as perepl  on perepl.pos=SumPoSchetu_FinD.pos 
                                       where dataZa=" + (comboBox3.SelectedIndex + 1) + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and smo=@smo and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom + @"
                                                                              and SumPoSchetu_FinD.pos!=24 and SumPoSchetu_FinD.pos!=37 and SumPoSchetu_FinD.pos!=51 
                                                                              and SumPoSchetu_FinD.pos!=57 and SumPoSchetu_FinD.pos!=63 and SumPoSchetu_FinD.pos!=64
                                      group by SumPoSchetu_FinD.pos,SumPoSchetu,Avans,uderj,PereplProshPer) as qqq", con1);
                dd.Parameters.AddWithValue("@smo", comboBox1.Text);
                // Stays 0 when no position qualifies.
                decimal summa=0;

                reader = dd.ExecuteReader();


                // The outer SUM yields a single row, so this loop reads at most once.
                while (reader.Read())
                {
                    // SUM over no rows returns one row holding NULL, so the loop stops without
                    // converting and summa keeps 0.
                    if (reader[0] is DBNull) break;
                    summa = Convert.ToDecimal(reader[0]);
                }

                reader.Close();

                // The "0,0.00" format adds the current culture's group separator and two decimals.
                // With a comma separator, 730 becomes 730.00 and 1234.5 becomes 1,234.50.
                textBox1.Text = summa.ToString("0,0.00");

				bool zam;
				
				// Unlike the two sum queries, the lock lookup also filters on the report period
				// dataV/godV from comboBox2 and comboBox4. The same settlement period can
				// therefore carry a separate lock state for each report period.
				SqlCommand zamCmd = new SqlCommand("select zamok from OkonchRasch_Form where SMO=@smo and dataV=" + (comboBox2.SelectedIndex + 1) + " and godV=" + Convert.ToInt32(comboBox4.Text) + " and dataZa=" + (comboBox3.SelectedIndex + 1)  + " and godZa=" + Convert.ToInt32(comboBox5.Text) + " and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom, con1);
				zamCmd.Parameters.AddWithValue("@smo", comboBox1.Text);
				// ExecuteScalar returns null when no form row matches, and Convert.ToBoolean turns
				// null into false, so zam is false in that case.
				object objzam = zamCmd.ExecuteScalar();
				zam = Convert.ToBoolean(objzam);
				
				// The handler is detached so that setting checkBox1.Checked below does not run
				// checkBox1_CheckedChanged as if the user had clicked it. It is attached again
				// after the try/catch.
				checkBox1.CheckedChanged-=checkBox1_CheckedChanged;
				
                // Without a stored lock value, the form is shown as never filled, and no saved
                // NData figures are loaded.
                if (objzam is bool)
                {
					// button1 is enabled only while the stored form is unlocked.
					button1.Enabled =! zam;
					
					if (zam )
					{
						label7.Text = "Форма заблокирована";
						// A locked form stays editable only when suser is true; for anyone else
						// the grid becomes read-only, and it is drawn in gray either way.
						dataGridView31.ReadOnly=!suser;
						dataGridView31.ForeColor = Color.Gray;
						checkBox1.Checked =  true;
					}
					else 
					
					{
						// An unlocked form makes the grid editable, restores black text and blanks
						// the lock message in label7.
						checkBox1.Checked = false;
						dataGridView31.ReadOnly = false;
						dataGridView31.ForeColor = Color.Black;
						label7.Text = " ";

					}
                    // Reads the saved NData per position for the same report period, settlement
                    // period, insurer and codes. The period, year and insurer go in as parameters,
                    // while the codes are concatenated.
                    SqlCommand dd1 = new SqlCommand(
                       @"select pos, NData  
                                from OkonchRasch_Form join OkonchRasch_FinD on OkonchRasch_Form.Id=OkonchRasch_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + mVidPom + " and PodVidPom=" + mPodVidPom, con1);
                    dd1.Parameters.AddWithValue("@p1", comboBox2.SelectedIndex + 1);
                    dd1.Parameters.AddWithValue("@p2", Convert.ToInt32(comboBox4.Text));
                    dd1.Parameters.AddWithValue("@p3", comboBox3.SelectedIndex + 1);
                    dd1.Parameters.AddWithValue("@p4", Convert.ToInt32(comboBox5.Text));
                    dd1.Parameters.AddWithValue("@p5", comboBox1.Text);

                    reader = dd1.ExecuteReader();

                    while (reader.Read())
                    {
                        // Uses the same header-row offset as the first loop, writing the saved
                        // value into column 2 next to the computed balance.
                        pos = reader.GetInt32(0) + reportTable.nHeaderRows;
                        reportTable.mycells[pos,2].Value = reader["NData"];
                    }

                    reader.Close();
                }
                else
                {
                    // Any non-bool result, including null when no form row exists, is passed with
                    // the grid to ShowLock, and column 2 is then left unfilled.
                    ShowLock(objzam, dataGridView31);
                }
                // Forces the grid to repaint so the values written into reportTable cells appear.
                dataGridView31.Invalidate();
                // Reached only when every query succeeded.
                con1.Close();
            }

            catch (Exception exp) { MessageBox.Show(exp.Message); }
            // Sits after the catch, so the handler is reattached whether or not a query failed.
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
        }
    }
}
