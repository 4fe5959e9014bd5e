// Stand-in for the Remote Desktop ActiveX control's wrapper (mstscax.dll through AxMSTSCLib),
// which cannot run under Mono: there is no COM here. It keeps the real wrapper's names and only
// the members that UltraRDPTabPage uses. It does not speak RDP: Connect() opens a TCP connection
// to Server on the RDP port, 3389, and while connected the control draws the settings it was given.
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using MSTSCLib;

namespace MSTSCLib
{
    public interface IMsRdpClientAdvancedSettings
    {
        string ClearTextPassword { get; set; }
        int SmartSizing { get; set; }
        int ConnectToServerConsole { get; set; }
        int RedirectDrives { get; set; }
        int RedirectPrinters { get; set; }
        int RedirectSmartCards { get; set; }
        int RedirectClipboard { get; set; }
        int PerformanceFlags { get; set; }
    }

    public interface IMsRdpClientSecuredSettings
    {
        int AudioRedirectionMode { get; set; }
        int KeyboardHookMode { get; set; }
    }
}

namespace AxMSTSCLib
{
    public class AxMsTscAxNotSafeForScripting : Control
    {
        // Disconnect reasons as the real control reports them.
        private const int DisconnectReasonLocal = 1;
        private const int DisconnectReasonByServer = 3;
        private const int DisconnectReasonSocketConnectFailed = 516;

        private class Settings : IMsRdpClientAdvancedSettings, IMsRdpClientSecuredSettings
        {
            public string ClearTextPassword { get; set; }
            public int SmartSizing { get; set; }
            public int ConnectToServerConsole { get; set; }
            public int RedirectDrives { get; set; }
            public int RedirectPrinters { get; set; }
            public int RedirectSmartCards { get; set; }
            public int RedirectClipboard { get; set; }
            public int PerformanceFlags { get; set; }
            public int AudioRedirectionMode { get; set; }
            public int KeyboardHookMode { get; set; }
        }

        /// <summary>
        /// Values set through AdvancedSettings2 and SecuredSettings2 are only stored in this stub
        /// and never influence Connect. The real control applies them to the session it opens.
        /// </summary>
        private readonly Settings settings = new Settings();
        private TcpClient client;
        private short connected; // 0 disconnected, 1 connected, 2 connecting
        private bool fullScreen;

        public event EventHandler OnConnecting;
        public event EventHandler OnConnected;
        public event IMsTscAxEvents_OnDisconnectedEventHandler OnDisconnected;

        public string Server { get; set; }
        public string UserName { get; set; }
        public string Domain { get; set; }
        public int ColorDepth { get; set; }
        public int DesktopWidth { get; set; }
        public int DesktopHeight { get; set; }
        public bool FullScreen
        {
            get { return fullScreen; }
            set { fullScreen = value; Invalidate(); }
        }

        public IMsRdpClientAdvancedSettings AdvancedSettings2
        {
            get { return settings; }
        }

        public IMsRdpClientSecuredSettings SecuredSettings2
        {
            get { return settings; }
        }

        public void Connect()
        {
            if (!IsHandleCreated)
                CreateHandle();
            TcpClient tcp = new TcpClient();
            client = tcp;
            connected = 2;
            if (OnConnecting != null)
                OnConnecting(this, EventArgs.Empty);
            try
            {
                tcp.BeginConnect(Server, 3389, delegate(IAsyncResult ar)
                {
                    try
                    {
                        tcp.EndConnect(ar);
                        Post(tcp, delegate { Opened(tcp); });
                    }
                    catch (Exception)
                    {
                        Post(tcp, delegate { Closed(tcp, DisconnectReasonSocketConnectFailed); });
                    }
                }, null);
            }
            catch (Exception)
            {
                Post(tcp, delegate { Closed(tcp, DisconnectReasonSocketConnectFailed); });
            }
        }

        public void Disconnect()
        {
            Closed(client, DisconnectReasonLocal);
        }

        private void Opened(TcpClient tcp)
        {
            if (tcp != client)
                return;
            connected = 1;
            Invalidate();
            if (OnConnected != null)
                OnConnected(this, EventArgs.Empty);
            byte[] buffer = new byte[4096];
            ReadUntilClosed(tcp, buffer);
        }

        private void ReadUntilClosed(TcpClient tcp, byte[] buffer)
        {
            try
            {
                tcp.GetStream().BeginRead(buffer, 0, buffer.Length, delegate(IAsyncResult ar)
                {
                    int read = 0;
                    try
                    {
                        read = tcp.GetStream().EndRead(ar);
                    }
                    catch (Exception)
                    {
                    }
                    if (read > 0)
                        ReadUntilClosed(tcp, buffer);
                    else
                        Post(tcp, delegate { Closed(tcp, DisconnectReasonByServer); });
                }, null);
            }
            catch (Exception)
            {
                Post(tcp, delegate { Closed(tcp, DisconnectReasonByServer); });
            }
        }

        /// <summary>
        /// Runs a socket's outcome on the UI thread; an ended connection reports nothing.
        /// </summary>
        private void Post(TcpClient tcp, Action action)
        {
            if (tcp == client && !IsDisposed)
                BeginInvoke(action);
        }

        /// <summary>
        /// Ends the current connection and raises OnDisconnected, unless tcp is a connection that
        /// has already been ended.
        /// </summary>
        private void Closed(TcpClient tcp, int reason)
        {
            if (tcp == null || tcp != client)
                return;
            client = null;
            connected = 0;
            tcp.Close();
            Invalidate();
            if (OnDisconnected != null)
                OnDisconnected(this, new IMsTscAxEvents_OnDisconnectedEvent(reason));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (connected != 1)
                return;
            string text = string.Format("{0}\n{1}\\{2}\n{3}x{4}, {5} bit", Server, Domain, UserName, DesktopWidth, DesktopHeight, ColorDepth);
            if (FullScreen)
                text += "\nfull screen"; // the real control would fill the screen instead
            e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, 10, 10);
        }
    }
}
