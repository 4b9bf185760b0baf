/*
 * Takes a login and password and tests them by opening one connection to the FinMon_ catalog on
 * the server that Form2 set. Only when that succeeds does it hide itself and open MonitoringForm.
 * Closing that window then closes this form too.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using FinancialMonitoring;

/// <summary>
/// The login form, shown first. Every query of the program builds its connection string from
/// Form2.Server, login and password, so nothing runs before OK has set them.
/// </summary>
public class Form1 : Form
{
    public static string login;
    public static string password;

    private Label label1;
    private Label label2;
    private TextBox textBox1;
    private TextBox textBox2;
    private Button button1;
    private Button button2;

    public Form1()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Keeps the login and password and opens a connection with them. The server's refusal is
    /// shown and the form stays; on success the main window opens.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        login = textBox1.Text;
        password = textBox2.Text;
        try
        {
            using (SqlConnection connection = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + login + ";Password=" + password + ";Connect Timeout=5;"))
            {
                // The connection is opened only to test the credentials and is disposed at once.
                connection.Open();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Ошибка");
            // Returning keeps this form open for another try, but login and password already hold
            // the values that failed.
            return;
        }
        MonitoringForm f = new MonitoringForm();
        f.FormClosed += (s, a) => Close();
        f.Show();
        Hide();
    }

    private void button2_Click(object sender, EventArgs e)
    {
        using (Form2 f = new Form2())
        {
            // The dialog is modal, so the server is set before the user comes back to OK.
            f.ShowDialog(this);
        }
    }

    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.textBox2 = new System.Windows.Forms.TextBox();
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 15);
        this.label1.Name = "label1";
        this.label1.Text = "Логин";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(12, 45);
        this.label2.Name = "label2";
        this.label2.Text = "Пароль";
        // 
        // textBox1
        // 
        this.textBox1.Location = new System.Drawing.Point(90, 12);
        this.textBox1.Name = "textBox1";
        this.textBox1.Size = new System.Drawing.Size(180, 20);
        // 
        // textBox2
        // 
        this.textBox2.Location = new System.Drawing.Point(90, 42);
        this.textBox2.Name = "textBox2";
        this.textBox2.Size = new System.Drawing.Size(180, 20);
        this.textBox2.UseSystemPasswordChar = true;
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(195, 75);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(75, 25);
        this.button1.Text = "OK";
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(90, 75);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(95, 25);
        this.button2.Text = "Сервер...";
        this.button2.Click += new System.EventHandler(this.button2_Click);
        // 
        // Form1
        // 
        this.AcceptButton = this.button1;
        this.ClientSize = new System.Drawing.Size(284, 112);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.textBox1);
        this.Controls.Add(this.textBox2);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.button2);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "Form1";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Вход";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
