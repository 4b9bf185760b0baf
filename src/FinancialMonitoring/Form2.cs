/*
 * Asks for a server name and, on OK, stores it in Server as the clause each connection string
 * begins with.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// The server form. Server holds the first clause of every connection string, "Data Source=" and
/// the server the user typed, with no trailing ';'.
/// </summary>
public class Form2 : Form
{
    public static string Server;

    private Label label1;
    private TextBox textBox1;
    private Button button1;

    public Form2()
    {
        InitializeComponent();
    }

    private void button1_Click(object sender, EventArgs e)
    {
        // A second OK overwrites the earlier server.
        Server = "Data Source=" + textBox1.Text;
        Close();
    }

    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.button1 = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 15);
        this.label1.Name = "label1";
        this.label1.Text = "Сервер";
        // 
        // textBox1
        // 
        this.textBox1.Location = new System.Drawing.Point(90, 12);
        this.textBox1.Name = "textBox1";
        this.textBox1.Size = new System.Drawing.Size(180, 20);
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(195, 45);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(75, 25);
        this.button1.Text = "OK";
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // Form2
        // 
        this.AcceptButton = this.button1;
        this.ClientSize = new System.Drawing.Size(284, 82);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.textBox1);
        this.Controls.Add(this.button1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "Form2";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Сервер";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
