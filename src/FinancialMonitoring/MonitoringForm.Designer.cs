namespace FinancialMonitoring {
    public partial class MonitoringForm : System.Windows.Forms.Form {

        private void save18()
        {
            int VidPom = 0; int PodVidPom = 0;
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")
            {
                VidPom = 1; PodVidPom = 1;
            }


            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID="+Form1.login+";Password="+Form1.password+";Connect Timeout=18;");

            string cmdString = @"select Id from SumPoSchetuNP_Form where smo=@smo and dataV=@dv and godV=@gv and dataZa=@dz and godZa=@gz and VidPom=@vp and PodVidPom=@pvp";
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(cmdString, myConnection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            cmd.Parameters.AddWithValue("@dv", comboBox2.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@gv", System.Convert.ToInt32(comboBox4.Text));
            cmd.Parameters.AddWithValue("@dz", comboBox3.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@gz", System.Convert.ToInt32(comboBox5.Text));
            cmd.Parameters.AddWithValue("@vp", VidPom);
            cmd.Parameters.AddWithValue("@pvp", PodVidPom);


            myConnection.Open();
            object id = cmd.ExecuteScalar();
            // The header and detail writes run in one transaction, so a failed save stores nothing.
            System.Data.SqlClient.SqlTransaction tr = myConnection.BeginTransaction();
            try
            {
            System.Data.SqlClient.SqlCommand cmd2 = new System.Data.SqlClient.SqlCommand("", myConnection, tr);

            int formid = 0;
            if (id is int)
            {
                cmd2.CommandText = "update SumPoSchetuNP_FinD set NData=@p1, SumPoSchetuNP=@p2  where pos=@ps and FormId=@fi";
                formid = (int)id;
            }
            else
            {
                cmd2.CommandText = @"INSERT INTO SumPoSchetuNP_Form (data,dataV,godV,dataZa,godZa,smo,VidPom,PodVidPom,zamok)
VALUES (CURRENT_TIMESTAMP, @p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8); SELECT SCOPE_IDENTITY()";
                cmd2.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                cmd2.Parameters.AddWithValue("@p2", (System.Convert.ToInt32(comboBox4.Text)));
                cmd2.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                cmd2.Parameters.AddWithValue("@p4", (System.Convert.ToInt32(comboBox5.Text)));
                cmd2.Parameters.AddWithValue("@p5", (comboBox1.Text));
                cmd2.Parameters.AddWithValue("@p6", (VidPom));
                cmd2.Parameters.AddWithValue("@p7", (PodVidPom));
                cmd2.Parameters.AddWithValue("@p8", checkBox1.Checked);
                formid = System.Convert.ToInt32(cmd2.ExecuteScalar());
                cmd2 = new System.Data.SqlClient.SqlCommand("", myConnection, tr);
                cmd2.CommandText = "INSERT INTO SumPoSchetuNP_FinD (pos, NData,SumPoSchetuNP, formID)VALUES (@ps, @p1, @p2,@fi)";
            }

            cmd2.Parameters.Add("@ps", System.Data.SqlDbType.Int);
            cmd2.Parameters.Add("@p1", System.Data.SqlDbType.NVarChar);
            cmd2.Parameters.Add("@p2", System.Data.SqlDbType.Decimal);
            cmd2.Parameters.AddWithValue("@fi", formid);


            for (int i = section18Table.nHeaderRows; i < section18Table.nTotalRows; i++)
            {

                cmd2.Parameters[0].Value = i - section18Table.nHeaderRows;
                object aa = section18Table.mycells[i, 1].Value;
                object bb = section18Table.mycells[i, 2].Value;
                cmd2.Parameters[1].Value = aa == null ? 0 : aa;
                cmd2.Parameters[2].Value = bb == null ? 0 : bb;
                cmd2.ExecuteNonQuery();
            }
            tr.Commit();
            }
            catch
            {
                if (tr.Connection != null) tr.Rollback();
                myConnection.Close();
                throw;
            }

            myConnection.Close();
            System.Windows.Forms.MessageBox.Show("Данные успешно сохранены!");
        }
        private void zamok18()
        {
            try
            {
                int VidPom = 0; int PodVidPom = 0;
                if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_ot")
                {
                    VidPom = 1; PodVidPom = 1;
                }
                System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=18;");
                myConnection.Open();
                System.Data.SqlClient.SqlCommand cmd2 = new System.Data.SqlClient.SqlCommand("update SumPoSchetuNP_Form set zamok=@z where SMO=@smo and dataV=@dv and godV=@gv and dataZa=@dz and godZa=@gz and VidPom=@vp and PodVidPom=@pvp", myConnection);
                cmd2.Parameters.AddWithValue("@z", checkBox1.Checked);
                cmd2.Parameters.AddWithValue("@smo", comboBox1.Text);
                cmd2.Parameters.AddWithValue("@dv", comboBox2.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@gv", System.Convert.ToInt32(comboBox4.Text));
                cmd2.Parameters.AddWithValue("@dz", comboBox3.SelectedIndex + 1);
                cmd2.Parameters.AddWithValue("@gz", System.Convert.ToInt32(comboBox5.Text));
                cmd2.Parameters.AddWithValue("@vp", VidPom);
                cmd2.Parameters.AddWithValue("@pvp", PodVidPom);
                cmd2.ExecuteNonQuery();

                if (checkBox1.Checked)
                {
                    label7.Text = "Форма заблокирована";
                    button1.Enabled = false;
                }
                else
                {
                    label7.Text = "Форма разблокирована";
                    button1.Enabled = true;
                }
                dataGridView18.ForeColor = checkBox1.Checked ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
                myConnection.Close();
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        private void Graf4()
        {
            PrepareGrid(dataGridView4, primaryGrid2);
        }
        private void Graf4_1()
        {
            PrepareGrid(dataGridView2, detailTable);
        }
        private void myselect4()
        {
            primaryGrid2.Clear();

            int VidPom = 0; int PodVidPom = 0;

            if (treeView1.SelectedNode.Name == "SumPoSchetu_stmp_ot")
            {
                VidPom = 1; PodVidPom = 2;
            }

            if (treeView1.SelectedNode.Name == "SumPoSchetu_vstmp_ot")
            {
                VidPom = 1; PodVidPom = 26;
            }

            if (treeView1.SelectedNode.Name == "SumPoSchetu_prSt_dst_ot")
            {
                VidPom = 1; PodVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prPol_dst_ot")
            {
                VidPom = 1; PodVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_naDom_dst_ot")
            {
                VidPom = 1; PodVidPom = 6;
            }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Ie_vn_disp_ot")
                {
                    VidPom = 1; PodVidPom = 7;
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_IIe_vn_disp_ot")
                {
                    VidPom = 1; PodVidPom = 8;
                }
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_m_ovn_profp_ot")
            {
                VidPom = 1; PodVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_j_ovn_profp_ot")
            {
                VidPom = 1; PodVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_profilak_onsov_profp_ot")
            {
                VidPom = 1; PodVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_predv_onsov_profp_ot")
            {
                VidPom = 1; PodVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_period_onsov_profp_ot")
            {
                VidPom = 1; PodVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_cz_ot")
            {
                VidPom = 1; PodVidPom = 25;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_amp_dt")
            {
                VidPom = 2; PodVidPom = 1;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_stmp_dt")
            {
                VidPom = 2; PodVidPom = 2;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prSt_dst_dt")
            {
                VidPom = 2; PodVidPom = 4;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_prPol_dst_dt")
            {
                VidPom = 2; PodVidPom = 5;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_naDom_dst_dt")
            {
                VidPom = 2; PodVidPom = 6;
            }
            if (comboBox1.Text != "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Ie_vn_disp_dt")
                {
                    VidPom = 2; PodVidPom = 7;
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_IIe_vn_disp_dt")
                {
                    VidPom = 2; PodVidPom = 8;
                }
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_m_ovn_profp_dt")
            {
                VidPom = 2; PodVidPom = 17;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_j_ovn_profp_dt")
            {
                VidPom = 2; PodVidPom = 18;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_profilak_onsov_profp_dt")
            {
                VidPom = 2; PodVidPom = 20;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_predv_onsov_profp_dt")
            {
                VidPom = 2; PodVidPom = 21;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_period_onsov_profp_dt")
            {
                VidPom = 2; PodVidPom = 22;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_cz_dt")
            {
                VidPom = 2; PodVidPom = 25;
            }

            if (treeView1.SelectedNode.Name == "SumPoSchetu_smp")
            {
                VidPom = 3; PodVidPom = 0;
            }
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_ot")
            {
                VidPom = 1; PodVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_ot")
            {
                VidPom = 1; PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_ot")
            {
                VidPom = 1; PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_ot")
            {
                VidPom = 1; PodVidPom = 16;
            }

            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"" && treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_vn_disp_dt")
            {
                VidPom = 2; PodVidPom = 9;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ds_disp_dt")
            {
                VidPom = 2; PodVidPom = 12;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_dpo_disp_dt")
            {
                VidPom = 2; PodVidPom = 15;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_disp_dt")
            {
                VidPom = 2; PodVidPom = 16;
            }
            if (comboBox1.Text == "Филиал ООО \"РГС-Медицина\"-\"Росгосстрах-Курган-Медицина\"")
            {
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_ot")
                {
                    VidPom = 1; PodVidPom = 23;
                }
                if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_onsov_profp_dt")
                {
                    VidPom = 2; PodVidPom = 23;
                }
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_ot")
            {
                VidPom = 1; PodVidPom = 19;
            }
            if (treeView1.SelectedNode.Name == "SumPoSchetu_Vsego_ovn_profp_dt")
            {
                VidPom = 2; PodVidPom = 19;
            }

            dataGridView4.Columns[1].ReadOnly = false;

            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Form1.login + ";Password=" + Form1.password + ";Connect Timeout=5;");
            string cmdString = @"select zamok from SumPoSchetu_Form where SMO=@smo and dataV=@dv and godV=@gv and dataZa=@dz and godZa=@gz and VidPom=@vp and PodVidPom=@pvp";
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(cmdString, myConnection);
            cmd.Parameters.AddWithValue("@smo", comboBox1.Text);
            cmd.Parameters.AddWithValue("@dv", comboBox2.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@gv", System.Convert.ToInt32(comboBox4.Text));
            cmd.Parameters.AddWithValue("@dz", comboBox3.SelectedIndex + 1);
            cmd.Parameters.AddWithValue("@gz", System.Convert.ToInt32(comboBox5.Text));
            cmd.Parameters.AddWithValue("@vp", VidPom);
            cmd.Parameters.AddWithValue("@pvp", PodVidPom);

            myConnection.Open();
            object oo = cmd.ExecuteScalar();
            bool zamok = System.Convert.ToBoolean(oo);
            checkBox1.CheckedChanged -= new System.EventHandler(this.checkBox1_CheckedChanged);
            if (oo is bool)
            {
                button1.Enabled = !zamok;
                if (zamok)
                {
                    label7.Text = "Форма заблокирована";
                    dataGridView4.ReadOnly = !suser;
                    dataGridView4.ForeColor = System.Drawing.Color.Gray;
                    checkBox1.Checked = true;

                }
                else
                {
                    checkBox1.Checked = false;
                    dataGridView4.ReadOnly = false;
                    dataGridView4.ForeColor = System.Drawing.Color.Black;
                    label7.Text = " ";
                }


                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(@"select pos,SumPoSchetu, NData 
                                from SumPoSchetu_Form join SumPoSchetu_FinD on SumPoSchetu_Form.Id=SumPoSchetu_FinD.FormId  
                                where dataV=@p1 and godV=@p2 and dataZa=@p3 and godZa=@p4 and smo=@p5 and VidPom=" + VidPom + " and PodVidPom=" + PodVidPom + "", myConnection);
                myCommand.Parameters.AddWithValue("@p1", (comboBox2.SelectedIndex + 1));
                myCommand.Parameters.AddWithValue("@p2", (System.Convert.ToInt32(comboBox4.Text)));
                myCommand.Parameters.AddWithValue("@p3", (comboBox3.SelectedIndex + 1));
                myCommand.Parameters.AddWithValue("@p4", (System.Convert.ToInt32(comboBox5.Text)));
                myCommand.Parameters.AddWithValue("@p5", (comboBox1.Text));
                System.Data.SqlClient.SqlDataReader myDataReader;
                myDataReader = myCommand.ExecuteReader();

                while (myDataReader.Read())
                {
                    int i = myDataReader.GetInt32(0) + primaryGrid2.nHeaderRows;
                    for (int j = 1; j < myDataReader.FieldCount; j++)
                    {

                        primaryGrid2.mycells[i, 1].Value = myDataReader["SumPoSchetu"];
                        primaryGrid2.mycells[i, 2].Value = myDataReader["NData"];

                    }
                }
                myDataReader.Close();
            }
            else
            {
                label7.Text = "Форма не заполнялась";
                checkBox1.Checked = false;
                button1.Enabled = true;
                dataGridView4.ReadOnly = false;

                dataGridView4.ForeColor = System.Drawing.Color.Black;
                primaryGrid2.Clear();
            }
            checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            dataGridView4.Invalidate();
            myConnection.Close();
        }

    }
}
