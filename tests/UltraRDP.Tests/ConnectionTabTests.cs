/*
 * Exercises connection tabs against the stub RDP control, whose Connect opens a plain TCP
 * connection to port 3389 on the host's server. One test starts a loopback listener on that port
 * to act as the server. It drops the first session, accepts the reconnect, then disconnects
 * locally and expects the tab to close. The other tests check tab selection and focus when tabs
 * close, a right click reported as a second click, retrying as often as
 * Program.Settings.TryToConnect allows with no listener started, and how RDPHost settings reach
 * the control.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AxMSTSCLib;
using Xunit;

namespace UltraRDP.Tests
{
    public class ConnectionTabTests : TestBase
    {
        /// <summary>
        /// Builds a shown form holding one tab control and adds a page for the host. Callers reach
        /// the tab control through the page's Parent.
        /// </summary>
        private static UltraRDPTabPage OpenTab(RDPHost host)
        {
            Form form = new Form();
            UltraRDPTabControl tabs = new UltraRDPTabControl();
            form.Controls.Add(tabs);
            form.Show();
            UltraRDPTabPage page = new UltraRDPTabPage(host);
            tabs.TabPages.Add(page);
            return page;
        }

        [Fact]
        public void TabConnectsReconnectsAfterADropAndClosesOnDisconnect()
        {
            // The listener binds the same fixed port the stub connects to. Start throws if that
            // port is already taken.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 3389);
            listener.Start();
            try
            {
                frmMain form = OpenMainWindow();
                AnswerDialog(form, dialog => Find<TextBox>(dialog, "tbServer").Text = "127.0.0.1");
                form.MainMenuStrip.Items["tsmiQuickConnection"].PerformClick();
                UltraRDPTabControl tabs = Find<UltraRDPTabControl>(form, "tcConnections");
                UltraRDPTabPage page = (UltraRDPTabPage)tabs.SelectedTab;
                AxMsTscAxNotSafeForScripting rdp = (AxMsTscAxNotSafeForScripting)page.Controls[0];
                int trials = 0;
                // trials counts only the attempts that start after this subscription. The test
                // expects exactly one: the reconnect after the drop.
                rdp.OnConnecting += delegate { trials++; };

                Pump(() => listener.Pending());
                listener.AcceptTcpClient().Close(); // the server drops the session
                // The wait needs both the new attempt and its queued connection before it is
                // accepted.
                Pump(() => trials == 1 && listener.Pending());
                TcpClient session = listener.AcceptTcpClient();
                Pump(() => page.Text == "127.0.0.1");

                // Without this, the local disconnect would be followed by another attempt. trials
                // would then pass 1, and the tab would not be removed.
                page.AutoTryConnecting = false; // as the close button does
                page.Disconnect();
                Application.DoEvents();
                Assert.Equal(1, trials);
                Assert.Equal(0, tabs.TabCount);
                session.Close();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ClosingTabsLeavesTheNextSessionShownAndTheProgramRunning()
        {
            UltraRDPTabPage first = OpenTab(new RDPHost());
            UltraRDPTabControl tabs = (UltraRDPTabControl)first.Parent;
            UltraRDPTabPage second = new UltraRDPTabPage(new RDPHost());
            tabs.TabPages.Add(second);

            // The first tab is the selected one. Closing it must select the second tab and make it
            // visible.
            first.Disconnect(); // the selected first tab
            Assert.Same(second, tabs.SelectedTab);
            Assert.True(second.Visible);

            // Focus is put inside the control of the last tab, and ContainsFocus confirms it, so
            // closing that tab covers the case where the closing tab holds the focus.
            second.Controls[0].Focus(); // the session holds the focus in the last tab
            Assert.True(second.ContainsFocus);
            second.Disconnect();
            Assert.Equal(0, tabs.TabCount);
        }

        [Fact]
        public void RightClickThatArrivesAsSecondClickKeepsTheTab()
        {
            UltraRDPTabControl tabs = (UltraRDPTabControl)OpenTab(new RDPHost()).Parent;
            Rectangle tab = tabs.GetTabRect(0);

            // A press on a tab starts a drag, which under Mono runs until a release or Escape:
            // queue an Escape for it, which only Mono's internal XplatUI can do.
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            // The key message is posted before the press, so it is already queued when the drag
            // loop starts and can end it.
            xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { tabs.Handle, Enum.ToObject(msg, 0x100), (IntPtr)27, IntPtr.Zero });
            // A click count of 2 makes the right press look like the second click of a double
            // click. The tab must survive it.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Right, 2, tab.X + 5, tab.Y + 5, 0) });
            Assert.Equal(1, tabs.TabCount);
        }

        [Fact]
        public void TabMakesTryToConnectTrialsAndStays()
        {
            // The retry limit is a global setting. With no listener started, each of the three
            // attempts is expected to fail.
            Program.Settings.TryToConnect = 3;
            RDPHost host = new RDPHost();
            host.Server = "127.0.0.1";
            UltraRDPTabPage page = OpenTab(host);
            int trials = 0;
            ((AxMsTscAxNotSafeForScripting)page.Controls[0]).OnConnecting += delegate { trials++; };

            page.Connect();
            Assert.Equal("Connecting to 127.0.0.1...(Autoconnect trial #1 thru 3.)", page.Text);
            Pump(() => page.Text == "Could not connect to 127.0.0.1.");
            Assert.Equal(3, trials);
            // After the last failed attempt the tab stays open with its failure text, unlike a
            // local disconnect with retrying turned off.
            Assert.NotNull(page.Parent);
        }

        [Fact]
        public void SettingsAreHandedToTheControl()
        {
            RDPHost host = new RDPHost();
            host.Server = "127.0.0.1";
            host.Password = EncryptDecrypt.Encrypt("s3cret", "ENCRYPTION_KEY_PLACEHOLDER");
            host.DesktopSize = new System.Drawing.Size(800, 600);
            host.ColorDepth = ColorDepthEnum.Bit24;
            host.RedirectSound = RedirectSound.Remote;
            host.RedirectKeyboard = RedirectKeyboard.Remote;
            host.DisableWallPaper = true;
            host.EnableFontSmoothing = true;
            UltraRDPTabPage page = OpenTab(host);
            page.AutoTryConnecting = false;
            page.Connect();

            AxMsTscAxNotSafeForScripting rdp = (AxMsTscAxNotSafeForScripting)page.Controls[0];
            // The host's password is encrypted, but the control is expected to receive it
            // decrypted.
            Assert.Equal("s3cret", rdp.AdvancedSettings2.ClearTextPassword);
            Assert.Equal(new[] { 800, 600, 24 }, new[] { rdp.DesktopWidth, rdp.DesktopHeight, rdp.ColorDepth });
            Assert.Equal(1, rdp.SecuredSettings2.AudioRedirectionMode); // leave on the remote computer
            Assert.Equal(2, rdp.SecuredSettings2.KeyboardHookMode); // remote in full screen only
            // The expected flags come only from DisableWallPaper and EnableFontSmoothing, the two
            // performance options set on this host.
            Assert.Equal(0x81, rdp.AdvancedSettings2.PerformanceFlags);
            page.FullScreen();
            Assert.True(rdp.FullScreen);

            // The host is changed after connecting. Reconnect must read it again, so the empty
            // password replaces the earlier one.
            host.Password = "";
            page.Reconnect();
            Assert.Equal("", rdp.AdvancedSettings2.ClearTextPassword);
        }
    }
}
