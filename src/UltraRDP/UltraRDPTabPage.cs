using System;
using System.Drawing;
using System.Windows.Forms;
using AxMSTSCLib;

namespace UltraRDP
{
    /// <summary>
    /// Tab page that holds one connection to an RDPHost. Its first control is the Remote Desktop
    /// control, docked to fill the page.
    /// </summary>
    public class UltraRDPTabPage : TabPage
    {
        private AxMsTscAxNotSafeForScripting rdp;
        private RDPHost _RDPHost;
        private Size desktopSize;
        private bool _AutoTryConnecting = true;
        private int trial;

        public UltraRDPTabPage(RDPHost rdpHost)
        {
            _RDPHost = rdpHost;
            desktopSize = rdpHost.DesktopSize;
            rdp = new AxMsTscAxNotSafeForScripting();
            rdp.Dock = DockStyle.Fill;
            rdp.OnConnected += new EventHandler(rdp_OnConnected);
            rdp.OnDisconnected += new IMsTscAxEvents_OnDisconnectedEventHandler(rdp_OnDisconnected);
            Controls.Add(rdp);
            Text = HostName(_RDPHost);
        }

        /// <summary>
        /// While on, a connection that fails or drops is tried again, up to
        /// Program.Settings.TryToConnect trials in all.
        /// </summary>
        public bool AutoTryConnecting
        {
            get { return _AutoTryConnecting; }
            set { _AutoTryConnecting = value; }
        }

        /// <summary>
        /// The host's Name, or its Server where Name is empty.
        /// </summary>
        internal static string HostName(RDPHost rdpHost)
        {
            return String.IsNullOrEmpty(rdpHost.Name) ? rdpHost.Server : rdpHost.Name;
        }

        /// <summary>
        /// Hands the host's settings to the control and starts the next trial.
        /// </summary>
        public void Connect()
        {
            trial++;
            Text = String.Format(Program.ResourceManager.GetString("ConnectingToTry"), HostName(_RDPHost), trial, Program.Settings.TryToConnect);
            rdp.Server = _RDPHost.Server;
            rdp.UserName = _RDPHost.UserName;
            rdp.Domain = _RDPHost.Domain;
            rdp.AdvancedSettings2.ClearTextPassword = String.IsNullOrEmpty(_RDPHost.Password) ? "" : EncryptDecrypt.Decrypt(_RDPHost.Password, "ENCRYPTION_KEY_PLACEHOLDER");
            rdp.ColorDepth = (int)_RDPHost.ColorDepth;
            rdp.DesktopWidth = desktopSize.Width;
            rdp.DesktopHeight = desktopSize.Height;
            rdp.FullScreen = _RDPHost.FullScreen;
            rdp.AdvancedSettings2.SmartSizing = _RDPHost.SmartSizing ? 1 : 0;
            rdp.AdvancedSettings2.ConnectToServerConsole = _RDPHost.ConnectToServerConsole ? 1 : 0;
            rdp.AdvancedSettings2.RedirectDrives = _RDPHost.RedirectDrives ? 1 : 0;
            rdp.AdvancedSettings2.RedirectPrinters = _RDPHost.RedirectPrinters ? 1 : 0;
            rdp.AdvancedSettings2.RedirectSmartCards = _RDPHost.RedirectSmartCards ? 1 : 0;
            rdp.AdvancedSettings2.RedirectClipboard = _RDPHost.RedirectClipboard ? 1 : 0;
            rdp.AdvancedSettings2.PerformanceFlags = _RDPHost.PerformanceFlags;
            // AudioRedirectionMode: 0 bring to this machine, 1 leave on the remote computer, 2 do not play.
            rdp.SecuredSettings2.AudioRedirectionMode = (int)_RDPHost.RedirectSound;
            // KeyboardHookMode: 0 local, 1 remote at all times, 2 remote in full screen only.
            rdp.SecuredSettings2.KeyboardHookMode = _RDPHost.RedirectKeyboard == RedirectKeyboard.Local ? 0 : _RDPHost.RedirectKeyboard == RedirectKeyboard.FullScreen ? 1 : 2;
            rdp.Connect();
        }

        /// <summary>
        /// Ends the session and closes the tab.
        /// </summary>
        public void Disconnect()
        {
            rdp.Disconnect();
            TabControl tabControl = Parent as TabControl;
            if (tabControl != null)
            {
                tabControl.Focus(); // Mono throws when the removed page holds the focus
                tabControl.TabPages.Remove(this);
                if (tabControl.SelectedTab != null)
                    tabControl.SelectedTab.Show(); // Mono leaves the page that takes the removed one's index hidden
            }
            Dispose();
        }

        /// <summary>
        /// Connects the same host again with fresh trials.
        /// </summary>
        public void Reconnect()
        {
            AutoTryConnecting = false;
            rdp.Disconnect();
            AutoTryConnecting = true;
            trial = 0;
            Connect();
        }

        /// <summary>
        /// Switches the session to full screen.
        /// </summary>
        public void FullScreen()
        {
            rdp.FullScreen = true;
        }

        /// <summary>
        /// Connects again with the remote desktop sized to the tab's client area.
        /// </summary>
        public void FillOnWindow()
        {
            desktopSize = ClientSize;
            Reconnect();
        }

        private void rdp_OnConnected(object sender, EventArgs e)
        {
            Text = HostName(_RDPHost);
        }

        private void rdp_OnDisconnected(object sender, IMsTscAxEvents_OnDisconnectedEvent e)
        {
            if (!AutoTryConnecting)
                return;
            if (trial < Program.Settings.TryToConnect)
                Connect();
            else
                Text = String.Format(Program.ResourceManager.GetString("CouldNotConnect"), HostName(_RDPHost));
        }
    }
}
