/*
 * Starts a SQL server process (SqlServer.exe under mono) on a free loopback port, with a new
 * database file in a temporary folder, and points Form2.Server at it. A separate STA thread runs a
 * message loop, and Ui sends all WinForms work to it. A 50 ms timer on that thread closes visible
 * message boxes and keeps their texts, so a modal box opened by the code under test does not block
 * the call. Tests read those texts with TakeMessages, reach private members with Get and Call, and
 * query the same database with Sql.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FinancialMonitoring;
using Xunit;

namespace FinancialMonitoring.Tests
{
    /// <summary>
    /// One SQL Server stand-in with a fresh database and one UI thread for all tests. Message boxes
    /// that the code opens are closed on the UI thread and their texts kept in Messages.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public const string Login = "finmon", Password = "finmon";
        public readonly int Port;
        /// <summary>
        /// The timer writes to this list on the UI thread and TakeMessages drains it on the test
        /// thread, so every access locks the list.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        readonly Process server;
        readonly string dir = Path.Combine(Path.GetTempPath(), "finmon-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Created on the UI thread; Ui marshals through it, so it must exist before the
        /// constructor returns.
        /// </summary>
        Control invoker;

        public AppFixture()
        {
            Directory.CreateDirectory(dir);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The arguments are the port, the database file and the SQL script, with paths quoted
            // in case they contain spaces.
            server = Process.Start(new ProcessStartInfo("mono", string.Join(" ", Quote(Path.Combine(bin, "SqlServer.exe")),
                Port, Quote(Path.Combine(dir, "FinMon_.db")), Quote(Path.Combine(bin, "FinMon_.sql"))))
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = bin });
            string line;
            // Blocks until the server prints a line containing "listening"; a null line means its
            // output closed first.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
            if (line == null) throw new InvalidOperationException("SqlServer stand-in did not start");
            // Keeps draining the redirected output so the server cannot stall on a full pipe.
            new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            Form2.Server = "Data Source=127.0.0.1," + Port;

            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                // Reading Handle creates the window handle on this thread, which makes Invoke run
                // delegates here; ready is set only after that.
                IntPtr h = invoker.Handle;
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
                closer.Tick += (s, e) => CloseMessageBoxes();
                closer.Start();
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
        }

        static string Quote(string s) { return "\"" + s + "\""; }

        void CloseMessageBoxes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Message boxes are recognised by the private type name MessageBoxForm, and their
                // text is read from the private field msgbox_text; hidden forms are skipped.
                if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
                lock (Messages) Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.Close();
            }
        }

        /// <summary>Runs a on the UI thread and rethrows what it throws.</summary>
        public void Ui(Action a)
        {
            Ui<object>(() => { a(); return null; });
        }

        public T Ui<T>(Func<T> f)
        {
            T result = default(T);
            Exception error = null;
            // Exceptions are caught inside the delegate and rethrown on the calling thread,
            // wrapped in a new Exception that keeps the message and holds the original as its
            // inner exception.
            invoker.Invoke((MethodInvoker)(() =>
            {
                try { result = f(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null) throw new Exception(error.Message, error);
            return result;
        }

        /// <summary>Texts of the message boxes closed since the last call.</summary>
        public List<string> TakeMessages()
        {
            lock (Messages)
            {
                List<string> r = Messages.ToList();
                Messages.Clear();
                return r;
            }
        }

        /// <summary>Logs in through Form1 as the program's start does and returns the main window.</summary>
        public MonitoringForm OpenMain()
        {
            return Ui(() =>
            {
                Form1 f = new Form1();
                f.Show();
                Get<TextBox>(f, "textBox1").Text = Login;
                Get<TextBox>(f, "textBox2").Text = Password;
                Get<Button>(f, "button1").PerformClick();
                // PerformClick runs the click handler before returning, so the main window it
                // opens is already in OpenForms; Last takes the newest if several are open.
                return Application.OpenForms.OfType<MonitoringForm>().Last();
            });
        }

        /// <summary>A private field of the program's code, usually a control.</summary>
        public static T Get<T>(object o, string name)
        {
            // Instance and static fields, public or not, are searched; an unknown name makes
            // GetField return null and the call throw NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        /// <summary>Calls a private method of the program's code (on the calling thread).</summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>Runs one statement against the test database and returns ExecuteScalar's result.</summary>
        public object Sql(string sql, params object[] parameters)
        {
            using (SqlConnection c = new SqlConnection(Form2.Server + ";Initial Catalog=FinMon_;User ID=" + Login + ";Password=" + Password + ";Connect Timeout=5;"))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql, c);
                // Parameters are named by position: Sql("... @p0, @p1", 5, "x") binds 5 to @p0 and
                // "x" to @p1.
                for (int i = 0; i < parameters.Length; i++) cmd.Parameters.AddWithValue("@p" + i, parameters[i]);
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Each step has its own try, so one failure does not skip the rest; BeginInvoke stops
            // the UI loop without waiting for it.
            try { if (invoker != null) invoker.BeginInvoke((MethodInvoker)Application.ExitThread); } catch { }
            try { if (!server.HasExited) server.Kill(); } catch { }
            try { Directory.Delete(dir, true); } catch { }
        }
    }

    /// <summary>
    /// Test classes marked [Collection("app")] share this one fixture, so its database rows and
    /// Messages carry over between tests, and xUnit runs them one at a time.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
