/*
 * Saves, locks and loads the Shtrafi report forms of the monitoring window using two SQL Server
 * tables: Shtrafi_Form holds one header row per form, and Shtrafi_FinD holds one detail row per
 * table position with Shtrafi, MEK, MEE and EKMP amounts. A form is identified by the comboBox1
 * text, two month indexes with their years from comboBox2 to comboBox5, and a VidPom/PodVidPom
 * pair derived from the selected tree node's name. myselect8_2 reads the lock flag and detail rows
 * into deductionSecondSubTable, save8 writes a grid table back inside one transaction, and zamok8
 * changes only the lock flag. All three set button1, label7 and the grid colour from that lock
 * state. Each opens its own connection, built from Form2.Server and the login and password held on
 * Form1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace FinancialMonitoring
{
	public partial class MonitoringForm : Form
	{
			
			/// <summary>
			/// Writes the grid of the selected node to the database. It looks up the matching
			/// Shtrafi_Form header, then either updates that header's Shtrafi_FinD rows or inserts
			/// a new header plus new detail rows, all in one transaction.
			/// </summary>
			private void save8()
			{
				// num is written to VidPom and num2 to PodVidPom. Only the two node names below
				// are recognised; for any other node both stay 0 and neither copy loop further
				// down runs.
				int num = 0;
				int num2 = 0;
				if (this.treeView1.SelectedNode.Name == "Uderj_amp_ot")
				{
					num = 1;
					num2 = 1;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_stmp_ot")
				{
					num = 1;
					num2 = 2;
				}
				SqlConnection sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
				// These seven key columns identify one form; myselect8_2 and zamok8 match on the
				// same set.
				SqlCommand sqlCommand = new SqlCommand("select Id from Shtrafi_Form where smo=@smo and dataV=@dv and godV=@gv and dataZa=@dz and godZa=@gz and VidPom=@vp and PodVidPom=@pvp", sqlConnection);
				sqlCommand.Parameters.AddWithValue("@smo", this.comboBox1.Text);
				// Month combo boxes store SelectedIndex + 1, so the first entry becomes month 1.
				// The year boxes must hold integer text, or Convert.ToInt32 throws before anything
				// is written.
				sqlCommand.Parameters.AddWithValue("@dv", this.comboBox2.SelectedIndex + 1);
				sqlCommand.Parameters.AddWithValue("@gv", Convert.ToInt32(this.comboBox4.Text));
				sqlCommand.Parameters.AddWithValue("@dz", this.comboBox3.SelectedIndex + 1);
				sqlCommand.Parameters.AddWithValue("@gz", Convert.ToInt32(this.comboBox5.Text));
				sqlCommand.Parameters.AddWithValue("@vp", num);
				sqlCommand.Parameters.AddWithValue("@pvp", num2);
				sqlConnection.Open();
				// An int Id means the form already exists; a null result (no row) sends the code
				// to the insert branch. This lookup runs before the transaction is started.
				object obj = sqlCommand.ExecuteScalar();
				SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
				SqlCommand sqlCommand2 = new SqlCommand("", sqlConnection, sqlTransaction);
				int num3;
				try
				{
				if (obj is int)
				{
					// The update path adds no parameters here; @ps, @p1 to @p4 and @fi are all
					// added after the branch, so both paths end up with the same parameter layout.
					sqlCommand2.CommandText = "update Shtrafi_FinD set Shtrafi=@p1, MEK=@p2, MEE=@p3, EKMP=@p4 where pos=@ps and FormId=@fi";
					num3 = (int)obj;
				}
				else
				{
					// zamok is taken from checkBox1 when the header is first created.
					// SCOPE_IDENTITY returns the new Id, which is converted to int for use as @fi.
					sqlCommand2.CommandText = "INSERT INTO Shtrafi_Form (data,dataV,godV,dataZa,godZa,smo,vidpom,podvidpom,zamok)VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
					sqlCommand2.Parameters.AddWithValue("@p1", this.comboBox2.SelectedIndex + 1);
					sqlCommand2.Parameters.AddWithValue("@p2", Convert.ToInt32(this.comboBox4.Text));
					sqlCommand2.Parameters.AddWithValue("@p3", this.comboBox3.SelectedIndex + 1);
					sqlCommand2.Parameters.AddWithValue("@p4", Convert.ToInt32(this.comboBox5.Text));
					sqlCommand2.Parameters.AddWithValue("@p5", this.comboBox1.Text);
					sqlCommand2.Parameters.AddWithValue("@p6", num);
					sqlCommand2.Parameters.AddWithValue("@p7", num2);
					sqlCommand2.Parameters.AddWithValue("@p8", this.checkBox1.Checked);
					num3 = Convert.ToInt32(sqlCommand2.ExecuteScalar());
					// A fresh command is needed because @p1 to @p8 already hold the header values,
					// and the detail INSERT reuses the names @p1 to @p4 for its four amounts.
					sqlCommand2 = new SqlCommand("", sqlConnection, sqlTransaction);
					sqlCommand2.CommandText = "INSERT INTO Shtrafi_FinD (pos, Shtrafi, MEK, MEE, EKMP, formID)VALUES (@ps, @p1, @p2,@p3,@p4,@fi)";
				}
				// Parameter order matters: index 0 is @ps and indexes 1 to 4 are @p1 to @p4, and
				// the loops below address them by position rather than by name.
				sqlCommand2.Parameters.Add("@ps", SqlDbType.Int);
				for (int i = 1; i <= 4; i++)
				{
					sqlCommand2.Parameters.Add("@p" + i, SqlDbType.Decimal);
				}
				sqlCommand2.Parameters.AddWithValue("@fi", num3);
				if (this.treeView1.SelectedNode.Name == "Uderj_amp_ot")
				{
					for (int i = this.deductionSecondTable.nHeaderRows; i < this.deductionSecondTable.nTotalRows; i++)
					{
						// pos is the zero-based data row. With nHeaderRows = 2, grid row 2 is
						// saved as pos 0, which matches the pos + nHeaderRows placement used when
						// myselect8_2 loads.
						sqlCommand2.Parameters[0].Value = i - this.deductionSecondTable.nHeaderRows;
						for (int j = this.deductionSecondTable.nHeaderColumns; j < this.deductionSecondTable.nTotalColumns; j++)
						{
							object obj2 = this.deductionSecondTable.mycells[i, j].Value;
							// Data column j maps to parameter j - nHeaderColumns + 1, so the first
							// data column fills @p1 (Shtrafi) and the fourth fills @p4 (EKMP); the
							// loop expects four data columns. Empty cells are sent as 0.
							sqlCommand2.Parameters[j - this.deductionSecondTable.nHeaderColumns + 1].Value = ((obj2 != null) ? obj2 : 0);
						}
						// One statement runs per data row, all inside the same transaction as the
						// header insert.
						sqlCommand2.ExecuteNonQuery();
					}
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_stmp_ot")
				{
					for (int i = this.deductionSecondSubTable.nHeaderRows; i < this.deductionSecondSubTable.nTotalRows; i++)
					{
						sqlCommand2.Parameters[0].Value = i - this.deductionSecondSubTable.nHeaderRows;
						for (int j = this.deductionSecondSubTable.nHeaderColumns; j < this.deductionSecondSubTable.nTotalColumns; j++)
						{
							object obj2 = this.deductionSecondSubTable.mycells[i, j].Value;
							sqlCommand2.Parameters[j - this.deductionSecondSubTable.nHeaderColumns + 1].Value = ((obj2 != null) ? obj2 : 0);
						}
						sqlCommand2.ExecuteNonQuery();
					}
				}
				sqlTransaction.Commit();
				}
				catch
				{
					// After a transaction has completed, its Connection property is null, so this
					// guard skips Rollback in that case and closes the connection before
					// rethrowing.
					if (sqlTransaction.Connection != null) sqlTransaction.Rollback();
					sqlConnection.Close();
					throw;
				}
				sqlConnection.Close();
				// This is reached only if every statement above succeeded. Any exception rolls back
				// the transaction and propagates to the caller.
				this.saveCount++;
			}

			/// <summary>
			/// Stores checkBox1's state as the lock flag of the current form and updates the
			/// controls to match. It neither creates a header nor touches detail rows, so if no
			/// form matches, the UPDATE changes nothing. Errors are shown in a message box rather
			/// than thrown.
			/// </summary>
			private void zamok8()
			{
				try
				{
					// Only Uderj_amp_ot is mapped here, to the pair (1, 1); any other node keeps
					// (0, 0) and so matches only a form stored with that pair.
					int vidpom = 0;
					int podvidpom = 0;
					if (this.treeView1.SelectedNode.Name == "Uderj_amp_ot")
					{
						vidpom = 1;
						podvidpom = 1;
					}
					SqlConnection sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
					sqlConnection.Open();
					SqlCommand lockCommand = new SqlCommand("update Shtrafi_Form set zamok=@zamok"
						+ " where SMO=@smo and dataV=@dv"
						+ " and godV=@gv and dataZa="
						+ "@dz and godZa="
						+ "@gz and VidPom=@vp and PodVidPom=@pvp", sqlConnection);
					lockCommand.Parameters.AddWithValue("@zamok", this.checkBox1.Checked);
					lockCommand.Parameters.AddWithValue("@smo", this.comboBox1.Text);
					lockCommand.Parameters.AddWithValue("@dv", this.comboBox2.SelectedIndex + 1);
					lockCommand.Parameters.AddWithValue("@gv", Convert.ToInt32(this.comboBox4.Text));
					lockCommand.Parameters.AddWithValue("@dz", this.comboBox3.SelectedIndex + 1);
					lockCommand.Parameters.AddWithValue("@gz", Convert.ToInt32(this.comboBox5.Text));
					lockCommand.Parameters.AddWithValue("@vp", vidpom);
					lockCommand.Parameters.AddWithValue("@pvp", podvidpom);
					lockCommand.ExecuteNonQuery();
					// The labels read "form locked" and "form unlocked". A locked form disables
					// button1; note that the grid recoloured here is dataGridView8.
					if (this.checkBox1.Checked)
					{
						this.label7.Text = "Форма заблокирована";
						this.button1.Enabled = false;
					}
					else
					{
						this.label7.Text = "Форма разблокирована";
						this.button1.Enabled = true;
					}
					this.dataGridView8.ForeColor = ((this.checkBox1.Checked) ? Color.Gray : Color.Black);
					sqlConnection.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}

		/// <summary>
		/// Prepares dataGridView23 with deductionSecondSubTable, the table that myselect8_2 fills
		/// and that save8 reads for Uderj_stmp_ot.
		/// </summary>
		private void Graf8_2()
		{
			PrepareGrid(this.dataGridView23, this.deductionSecondSubTable);
		}

		/// <summary>
		/// Prepares the same grid as Graf8_2, but with deductionSecondDstTable.
		/// </summary>
		private void Graf8_6()
		{
			PrepareGrid(this.dataGridView23, this.deductionSecondDstTable);
		}

		/// <summary>
		/// Loads the current form into deductionSecondSubTable. It picks the VidPom/PodVidPom pair
		/// from the node name, reads the lock flag, sets the controls from it, and copies the
		/// detail amounts into the table.
		/// </summary>
		private void myselect8_2()
			{
				// Names ending in _ot give VidPom 1 and names ending in _dt give 2, with the same
				// PodVidPom for each matching pair; Uderj_smp gives (3, 0). The ifs are
				// independent but each tests a distinct name, so at most one applies, and an
				// unlisted node leaves (0, 0).
				int num = 0;
				int num2 = 0;
				if (this.treeView1.SelectedNode.Name == "Uderj_stmp_ot")
				{
					num = 1;
					num2 = 2;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_vstmp_ot")
				{
					num = 1;
					num2 = 26;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_prSt_dst_ot")
				{
					num = 1;
					num2 = 4;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_prPol_dst_ot")
				{
					num = 1;
					num2 = 5;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_naDom_dst_ot")
				{
					num = 1;
					num2 = 6;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_ot")
				{
					num = 1;
					num2 = 7;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_ot")
				{
					num = 1;
					num2 = 8;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_ot")
				{
					num = 1;
					num2 = 10;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_ot")
				{
					num = 1;
					num2 = 11;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_ot")
				{
					num = 1;
					num2 = 13;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_ot")
				{
					num = 1;
					num2 = 14;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_ot")
				{
					num = 1;
					num2 = 17;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_ot")
				{
					num = 1;
					num2 = 18;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_ot")
				{
					num = 1;
					num2 = 20;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_ot")
				{
					num = 1;
					num2 = 21;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_ot")
				{
					num = 1;
					num2 = 22;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_cz_ot")
				{
					num = 1;
					num2 = 25;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_amp_dt")
				{
					num = 2;
					num2 = 1;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_stmp_dt")
				{
					num = 2;
					num2 = 2;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_prSt_dst_dt")
				{
					num = 2;
					num2 = 4;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_prPol_dst_dt")
				{
					num = 2;
					num2 = 5;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_naDom_dst_dt")
				{
					num = 2;
					num2 = 6;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Ie_vn_disp_dt")
				{
					num = 2;
					num2 = 7;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_IIe_vn_disp_dt")
				{
					num = 2;
					num2 = 8;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d04_ds_disp_dt")
				{
					num = 2;
					num2 = 10;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d517_ds_disp_dt")
				{
					num = 2;
					num2 = 11;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d04_dpo_disp_dt")
				{
					num = 2;
					num2 = 13;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_d517_dpo_disp_dt")
				{
					num = 2;
					num2 = 14;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_m_ovn_profp_dt")
				{
					num = 2;
					num2 = 17;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_j_ovn_profp_dt")
				{
					num = 2;
					num2 = 18;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_profilak_onsov_profp_dt")
				{
					num = 2;
					num2 = 20;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_predv_onsov_profp_dt")
				{
					num = 2;
					num2 = 21;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_period_onsov_profp_dt")
				{
					num = 2;
					num2 = 22;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_cz_dt")
				{
					num = 2;
					num2 = 25;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_smp")
				{
					num = 3;
					num2 = 0;
				}
				// Some total nodes (PodVidPom 9 and 23) are mapped only when comboBox1 holds this
				// one exact entry; for any other entry those nodes keep (0, 0).
				if (this.comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && this.treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_ot")
				{
					num = 1;
					num2 = 9;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_ot")
				{
					num = 1;
					num2 = 12;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_ot")
				{
					num = 1;
					num2 = 15;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_disp_ot")
				{
					num = 1;
					num2 = 16;
				}
				if (this.comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && this.treeView1.SelectedNode.Name == "Uderj_Vsego_vn_disp_dt")
				{
					num = 2;
					num2 = 9;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_ds_disp_dt")
				{
					num = 2;
					num2 = 12;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_dpo_disp_dt")
				{
					num = 2;
					num2 = 15;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_disp_dt")
				{
					num = 2;
					num2 = 16;
				}
				if (this.comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
				{
					if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_ot")
					{
						num = 1;
						num2 = 23;
					}
					if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_onsov_profp_dt")
					{
						num = 2;
						num2 = 23;
					}
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_ot")
				{
					num = 1;
					num2 = 19;
				}
				if (this.treeView1.SelectedNode.Name == "Uderj_Vsego_ovn_profp_dt")
				{
					num = 2;
					num2 = 19;
				}
				// The table is cleared before loading, so positions with no stored row stay empty.
				// Columns 2 and 3 are made editable again on every load.
				this.deductionSecondSubTable.Clear();
				this.dataGridView23.Columns[2].ReadOnly = false;
				this.dataGridView23.Columns[3].ReadOnly = false;
				SqlConnection sqlConnection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
				SqlCommand sqlCommand = new SqlCommand("select zamok from Shtrafi_Form where SMO=@smo and dataV=@dv and godV=@gv and dataZa=@dz and godZa=@gz and VidPom=@vp and PodVidPom=@pvp", sqlConnection);
				sqlCommand.Parameters.AddWithValue("@smo", this.comboBox1.Text);
				sqlCommand.Parameters.AddWithValue("@dv", this.comboBox2.SelectedIndex + 1);
				sqlCommand.Parameters.AddWithValue("@gv", Convert.ToInt32(this.comboBox4.Text));
				sqlCommand.Parameters.AddWithValue("@dz", this.comboBox3.SelectedIndex + 1);
				sqlCommand.Parameters.AddWithValue("@gz", Convert.ToInt32(this.comboBox5.Text));
				sqlCommand.Parameters.AddWithValue("@vp", num);
				sqlCommand.Parameters.AddWithValue("@pvp", num2);
				sqlConnection.Open();
				object obj = sqlCommand.ExecuteScalar();
				// With no matching form, ExecuteScalar returns null, Convert.ToBoolean turns that
				// into false, and because null is not a bool the test below takes the not-filled
				// branch.
				bool flag = Convert.ToBoolean(obj);
				// The handler is detached so that setting checkBox1.Checked below does not run
				// checkBox1_CheckedChanged; the finally block reattaches it even if loading
				// throws.
				this.checkBox1.CheckedChanged -= new EventHandler(this.checkBox1_CheckedChanged);
				try
				{
				if (obj is bool)
				{
					this.button1.Enabled = !flag;
					if (flag)
					{
						this.label7.Text = "Форма заблокирована";
						// A locked form stays editable only when suser is true; button1 is
						// disabled either way.
						this.dataGridView23.ReadOnly = !this.suser;
						this.dataGridView23.ForeColor = Color.Gray;
						this.checkBox1.Checked = true;
					}
					else
					{
						this.checkBox1.Checked = false;
						this.dataGridView23.ReadOnly = false;
						this.dataGridView23.ForeColor = Color.Black;
						this.label7.Text = " ";
					}
					// Reads the detail rows in pos, Shtrafi, MEK, MEE, EKMP order; the field index
					// decides the target column below.
					SqlCommand sqlCommand2 = new SqlCommand("select pos, Shtrafi, MEK, MEE, EKMP " + "                                from Shtrafi_Form join Shtrafi_FinD on Shtrafi_Form.Id=Shtrafi_FinD.FormId  " + "                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=@p6 and PodVidPom=@p7", sqlConnection)
					{
						Parameters = 
						{
							new SqlParameter("@p1", this.comboBox2.SelectedIndex + 1),
							new SqlParameter("@p2", Convert.ToInt32(this.comboBox4.Text)),
							new SqlParameter("@p3", this.comboBox3.SelectedIndex + 1),
							new SqlParameter("@p4", Convert.ToInt32(this.comboBox5.Text)),
							new SqlParameter("@p5", this.comboBox1.Text),
							new SqlParameter("@p6", num),
							new SqlParameter("@p7", num2)
						}
					};
					SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
					while (sqlDataReader.Read())
					{
						// The grid row is pos + nHeaderRows, the inverse of save8's pos; with
						// nHeaderRows = 2, pos 3 lands in row 5.
						int num3 = sqlDataReader.GetInt32(0) + this.deductionSecondSubTable.nHeaderRows;
						for (int i = 1; i < sqlDataReader.FieldCount; i++)
						{
							// Field i (1 to 4) goes to column i + nHeaderColumns - 1; with
							// nHeaderColumns = 1, Shtrafi goes to column 1 and EKMP to column 4.
							this.deductionSecondSubTable.mycells[num3, i + this.deductionSecondSubTable.nHeaderColumns - 1].Value = sqlDataReader[i];
						}
					}
					sqlDataReader.Close();
				}
				else
				{
					// The label says the form has not been filled; the controls are reset to an
					// unlocked, editable, black-text state.
					this.label7.Text = "Форма не заполнялась";
					this.checkBox1.Checked = false;
					this.button1.Enabled = true;
					this.dataGridView23.ReadOnly = false;
					this.dataGridView23.ForeColor = Color.Black;
					this.deductionSecondSubTable.Clear();
				}
				}
				finally
				{
					this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
					sqlConnection.Close();
				}
				// Repaints the grid so the values written directly into the table cells are shown.
				this.dataGridView23.Invalidate();
			}
	}
}
