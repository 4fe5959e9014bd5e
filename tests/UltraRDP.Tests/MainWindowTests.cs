/*
 * Drives the main window through its menus, covering the switch to Russian, minimising to the
 * system tray, and disposal of the tray icon on close. Each test opens a fresh window with
 * OpenMainWindow, on top of the settings and resources TestBase set up in an empty temporary
 * folder. Private handlers and fields are reached by reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace UltraRDP.Tests
{
    public class MainWindowTests : TestBase
    {
        [Fact]
        public void SwitchingToRussianChangesTheCaptions()
        {
            frmMain form = OpenMainWindow();
            // Menu items are looked up by their designer names, so a renamed item gives null here
            // and the test fails before any click.
            ToolStripMenuItem language = (ToolStripMenuItem)((ToolStripMenuItem)form.MainMenuStrip.Items["tsmiSettings"]).DropDownItems["tsmiLanguage"];
            // Index 1 in the language submenu is the Russian entry, as the checks below expect.
            language.DropDownItems[1].PerformClick();

            Assert.Equal(LanguageEnum.ruRU, Program.Settings.Language);
            Assert.Equal("Быстрое подключение", form.MainMenuStrip.Items["tsmiQuickConnection"].Text);
            Assert.Equal("Избранное", Find<UltraRDPTreeView>(form, "tvFavorites").Nodes[0].Text);
            Assert.True(((ToolStripMenuItem)language.DropDownItems[1]).Checked);
            // A dialog created after the switch must also come up with Russian captions.
            Assert.Equal("Подключение", new frmConnection().Text);
        }

        [Fact]
        public void MinimizingWithTrayOptionHidesTheWindowUntilTheTrayIconIsClicked()
        {
            frmMain form = OpenMainWindow();
            ((ToolStripMenuItem)((ToolStripMenuItem)form.MainMenuStrip.Items["tsmiSettings"]).DropDownItems["tsmiMinimizeToSystemTray"]).PerformClick();
            Assert.True(Program.Settings.MinimizeToSystemTray);

            form.WindowState = FormWindowState.Minimized;
            // With the tray option on, minimising hides the window; Pump fails the test if that
            // takes more than five seconds.
            Pump(() => !form.Visible);

            // A click on the tray icon brings it back with a working menu bar.
            typeof(frmMain).GetMethod("niTray_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            // This waits a fixed second instead of on a condition, so that messages queued by the
            // restore are handled before the visibility checks.
            DateTime settled = DateTime.Now.AddSeconds(1);
            Pump(() => DateTime.Now > settled);
            Assert.True(form.Visible);
            Assert.True(form.MainMenuStrip.Visible);
        }

        [Fact]
        public void ClosingTheMainWindowDisposesItsTrayIcon()
        {
            frmMain form = OpenMainWindow();
            // niTray is private, so it is read by reflection in order to watch for its Disposed
            // event.
            NotifyIcon tray = (NotifyIcon)typeof(frmMain).GetField("niTray", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            bool disposed = false;
            tray.Disposed += delegate { disposed = true; };

            // Left undisposed, its finalizer runs after the display is gone and hangs or fails the exit.
            form.Close();
            Assert.True(disposed);
        }
    }
}
