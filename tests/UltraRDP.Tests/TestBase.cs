using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UltraRDP.Tests
{
    /// <summary>
    /// Sets up what Program.Main sets up, in a folder of the test's own, so that ultrardp.dat
    /// and the favorites start empty.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;

        protected TestBase()
        {
            string folder = Path.Combine(Path.GetTempPath(), "UltraRDP.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            SetCulture("en-US");
            Program.Settings = new Settings();
            Program.Settings.Load();
            Program.ResourceManager = new ResourceManager("UltraRDP.UltraRDP", typeof(Program).Assembly);
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            SetCulture("en-US");
            Environment.CurrentDirectory = previousDirectory;
        }

        protected static void SetCulture(string name)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
        }

        /// <summary>
        /// Runs the message loop until the condition holds, or fails after five seconds.
        /// </summary>
        protected static void Pump(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Once the next connection dialog is open, lets answer fill it in, then presses OK.
        /// </summary>
        protected static void AnswerDialog(Control owner, Action<frmConnection> answer)
        {
            IntPtr handle = owner.Handle; // BeginInvoke needs the window handle
            owner.BeginInvoke(new Action(delegate
            {
                frmConnection dialog = Application.OpenForms.OfType<frmConnection>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                {
                    AnswerDialog(owner, answer);
                    return;
                }
                answer(dialog);
                ((Button)dialog.AcceptButton).PerformClick();
            }));
        }

        protected static frmMain OpenMainWindow()
        {
            frmMain form = new frmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
