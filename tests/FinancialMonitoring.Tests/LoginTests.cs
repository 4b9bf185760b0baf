/*
 * Logs in through Form1. A right login with a wrong password leaves the form open, with no
 * MonitoringForm and a "Login failed" message. The fixture's own login opens the main window and
 * stores the name in Form1.login.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FinancialMonitoring.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        readonly AppFixture app;

        public LoginTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void RightLoginOpensMainWindowWrongPasswordIsRefused()
        {
            // The result is dropped here, and only what the second call returns is checked.
            app.TakeMessages();
            bool refusedStays = app.Ui(() =>
            {
                Form1 f = new Form1();
                f.Show();
                AppFixture.Get<TextBox>(f, "textBox1").Text = AppFixture.Login;
                AppFixture.Get<TextBox>(f, "textBox2").Text = "wrong";
                AppFixture.Get<Button>(f, "button1").PerformClick();
                // A refusal means the login form is still shown and no MonitoringForm is open.
                bool stays = f.Visible && !Application.OpenForms.OfType<MonitoringForm>().Any();
                f.Close();
                return stays;
            });
            Assert.True(refusedStays);
            Assert.Contains(app.TakeMessages(), m => m.Contains("Login failed"));

            MonitoringForm main = app.OpenMain();
            Assert.True(app.Ui(() => main.Visible));
            Assert.Equal(AppFixture.Login, Form1.login);
            app.Ui(() => main.Close());
        }
    }
}
