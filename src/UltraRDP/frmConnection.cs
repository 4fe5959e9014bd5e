/*
 * Shows a modal dialog that loads one remote desktop host's settings into four tabs of controls.
 * When OK is pressed with a server entered, it writes the edited values into a separate RDPHost
 * instance, which callers read back through the RDPHost property. The constructor builds the
 * controls, then calls UpdateUI to localize captions and bind three enum combo boxes, then copies
 * each host field into its control. That order lets combo selections match bound keys, and lets
 * the slider handler write a preset size before the stored width and height replace it. A
 * passwordChanged flag decides whether the password is encrypted on save or kept as loaded. Smart
 * sizing and the desktop-size slider both decide whether width and height can be typed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;

namespace UltraRDP
{
    /// <summary>
    /// Most captions set in the designer code below are replaced at construction by UpdateUI with
    /// localized strings, so changing those Text values here has no visible effect.
    /// </summary>
    public class frmConnection : Form
    {
        private TextBox tbServer;
        private TextBox tbUserName;
        private TextBox tbPassword;
        private Label lblMachineName;
        private Label lblUserName;
        private Label lblPassword;
        private TabControl tcConnection;
        private TabPage tpConnection;
        private TabPage tpLocalResources;
        private Label lblDomainName;
        private TextBox tbDomain;
        private CheckBox chbRedirectDrives;
        private Button btnCancel;
        private Button btnOk;
        private Label lblName;
        private TextBox tbName;
        private CheckBox chbRedirectPrinters;
        private CheckBox chbRedirectSmartCards;
        private CheckBox chbConnectToServerConsole;
        private CheckBox chbRedirectClipboard;
        private TabPage tpDisplay;
        private CheckBox chbSmartSizing;
        private ComboBox cbColorDepth;
        private GroupBox gbColorDepth;
        private GroupBox gbDisplaySize;
        /// <summary>
        /// The slider runs from the default minimum of 0 to 5 in steps of 1, giving six positions
        /// that trbDesktopSize_ValueChanged turns into a size.
        /// </summary>
        private TrackBar trbDesktopSize;
        private Label lblHeight;
        private Label lblWidth;
        private Label lblDesktopSize;
        /// <summary>
        /// Width and height accept 0 to 65535 and start at 640x480, disabled; assigning a value
        /// outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        private NumericUpDown nudHeight;
        private NumericUpDown nudWidth;
        private GroupBox gbRedirectSound;
        private ComboBox cbRedirectSound;
        private GroupBox gbResources;
        private GroupBox gbRedirectKeyboard;
        private ComboBox cbRedirectKeyboard;
        private Label lblKeyboardDescription;
        private TabPage tpAdvanced;
        private GroupBox gbPerfomance;
        private CheckBox chbDisableCursorSettings;
        private CheckBox chbDisableWallpapper;
        private CheckBox chbDisableTheming;
        private CheckBox chbDisableFullWindowDrag;
        private CheckBox chbDisableMenuAnimation;
        private CheckBox chbEnableDesktopComposition;
        private CheckBox chbEnableFontSmoothing;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose releases the form together with its child controls, which covers every
            // tab page and input created in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnection));
            this.tbServer = new TextBox();
            this.tbUserName = new TextBox();
            this.tbPassword = new TextBox();
            this.lblMachineName = new Label();
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.tcConnection = new TabControl();
            this.tpConnection = new TabPage();
            this.chbConnectToServerConsole = new CheckBox();
            this.lblName = new Label();
            this.tbName = new TextBox();
            this.lblDomainName = new Label();
            this.tbDomain = new TextBox();
            this.tpLocalResources = new TabPage();
            this.gbRedirectKeyboard = new GroupBox();
            this.lblKeyboardDescription = new Label();
            this.cbRedirectKeyboard = new ComboBox();
            this.gbResources = new GroupBox();
            this.chbRedirectSmartCards = new CheckBox();
            this.chbRedirectDrives = new CheckBox();
            this.chbRedirectClipboard = new CheckBox();
            this.chbRedirectPrinters = new CheckBox();
            this.gbRedirectSound = new GroupBox();
            this.cbRedirectSound = new ComboBox();
            this.tpDisplay = new TabPage();
            this.gbColorDepth = new GroupBox();
            this.cbColorDepth = new ComboBox();
            this.gbDisplaySize = new GroupBox();
            this.lblHeight = new Label();
            this.lblWidth = new Label();
            this.chbSmartSizing = new CheckBox();
            this.lblDesktopSize = new Label();
            this.nudHeight = new NumericUpDown();
            this.nudWidth = new NumericUpDown();
            this.trbDesktopSize = new TrackBar();
            this.tpAdvanced = new TabPage();
            this.gbPerfomance = new GroupBox();
            this.chbEnableFontSmoothing = new CheckBox();
            this.chbEnableDesktopComposition = new CheckBox();
            this.chbDisableMenuAnimation = new CheckBox();
            this.chbDisableFullWindowDrag = new CheckBox();
            this.chbDisableCursorSettings = new CheckBox();
            this.chbDisableWallpapper = new CheckBox();
            this.chbDisableTheming = new CheckBox();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.tcConnection.SuspendLayout();
            this.tpConnection.SuspendLayout();
            this.tpLocalResources.SuspendLayout();
            this.gbRedirectKeyboard.SuspendLayout();
            this.gbResources.SuspendLayout();
            this.gbRedirectSound.SuspendLayout();
            this.tpDisplay.SuspendLayout();
            this.gbColorDepth.SuspendLayout();
            this.gbDisplaySize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trbDesktopSize)).BeginInit();
            this.tpAdvanced.SuspendLayout();
            this.gbPerfomance.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(136, 47);
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new System.Drawing.Size(219, 20);
            this.tbServer.TabIndex = 2;
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(136, 74);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(219, 20);
            this.tbUserName.TabIndex = 3;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(136, 100);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(219, 20);
            this.tbPassword.TabIndex = 4;
            this.tbPassword.TextChanged += new EventHandler(this.tbPassword_TextChanged);
            // 
            // lblMachineName
            // 
            this.lblMachineName.AutoSize = true;
            this.lblMachineName.Location = new System.Drawing.Point(28, 50);
            this.lblMachineName.Margin = new Padding(0);
            this.lblMachineName.Name = "lblMachineName";
            this.lblMachineName.Size = new System.Drawing.Size(79, 13);
            this.lblMachineName.TabIndex = 3;
            this.lblMachineName.Text = "Machine Name";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(28, 77);
            this.lblUserName.Margin = new Padding(0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(55, 13);
            this.lblUserName.TabIndex = 4;
            this.lblUserName.Text = "Username";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(28, 103);
            this.lblPassword.Margin = new Padding(0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "Password";
            // 
            // tcConnection
            // 
            this.tcConnection.Controls.Add(this.tpConnection);
            this.tcConnection.Controls.Add(this.tpLocalResources);
            this.tcConnection.Controls.Add(this.tpDisplay);
            this.tcConnection.Controls.Add(this.tpAdvanced);
            this.tcConnection.Dock = DockStyle.Top;
            this.tcConnection.Location = new System.Drawing.Point(0, 0);
            this.tcConnection.Name = "tcConnection";
            this.tcConnection.SelectedIndex = 0;
            this.tcConnection.Size = new System.Drawing.Size(381, 237);
            this.tcConnection.TabIndex = 1;
            // 
            // tpConnection
            // 
            this.tpConnection.Controls.Add(this.chbConnectToServerConsole);
            this.tpConnection.Controls.Add(this.lblName);
            this.tpConnection.Controls.Add(this.tbName);
            this.tpConnection.Controls.Add(this.lblDomainName);
            this.tpConnection.Controls.Add(this.tbDomain);
            this.tpConnection.Controls.Add(this.tbPassword);
            this.tpConnection.Controls.Add(this.lblPassword);
            this.tpConnection.Controls.Add(this.tbServer);
            this.tpConnection.Controls.Add(this.lblUserName);
            this.tpConnection.Controls.Add(this.tbUserName);
            this.tpConnection.Controls.Add(this.lblMachineName);
            this.tpConnection.Location = new System.Drawing.Point(4, 22);
            this.tpConnection.Name = "tpConnection";
            this.tpConnection.Padding = new Padding(3);
            this.tpConnection.Size = new System.Drawing.Size(373, 211);
            this.tpConnection.TabIndex = 0;
            this.tpConnection.Text = "Connection";
            this.tpConnection.UseVisualStyleBackColor = true;
            // 
            // chbConnectToServerConsole
            // 
            this.chbConnectToServerConsole.AutoSize = true;
            this.chbConnectToServerConsole.Location = new System.Drawing.Point(137, 153);
            this.chbConnectToServerConsole.Name = "chbConnectToServerConsole";
            this.chbConnectToServerConsole.Size = new System.Drawing.Size(157, 17);
            this.chbConnectToServerConsole.TabIndex = 14;
            this.chbConnectToServerConsole.Text = "Connect To Server Console";
            this.chbConnectToServerConsole.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(28, 24);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 13;
            this.lblName.Text = "Name";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(137, 21);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(218, 20);
            this.tbName.TabIndex = 1;
            // 
            // lblDomainName
            // 
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Location = new System.Drawing.Point(28, 130);
            this.lblDomainName.Margin = new Padding(0);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(74, 13);
            this.lblDomainName.TabIndex = 7;
            this.lblDomainName.Text = "Domain Name";
            // 
            // tbDomain
            // 
            this.tbDomain.Location = new System.Drawing.Point(136, 127);
            this.tbDomain.Name = "tbDomain";
            this.tbDomain.Size = new System.Drawing.Size(219, 20);
            this.tbDomain.TabIndex = 5;
            // 
            // tpLocalResources
            // 
            this.tpLocalResources.Controls.Add(this.gbRedirectKeyboard);
            this.tpLocalResources.Controls.Add(this.gbResources);
            this.tpLocalResources.Controls.Add(this.gbRedirectSound);
            this.tpLocalResources.Location = new System.Drawing.Point(4, 22);
            this.tpLocalResources.Name = "tpLocalResources";
            this.tpLocalResources.Padding = new Padding(3);
            this.tpLocalResources.Size = new System.Drawing.Size(373, 211);
            this.tpLocalResources.TabIndex = 1;
            this.tpLocalResources.Text = "Local Resources";
            this.tpLocalResources.UseVisualStyleBackColor = true;
            // 
            // gbRedirectKeyboard
            // 
            this.gbRedirectKeyboard.Controls.Add(this.lblKeyboardDescription);
            this.gbRedirectKeyboard.Controls.Add(this.cbRedirectKeyboard);
            this.gbRedirectKeyboard.Location = new System.Drawing.Point(6, 68);
            this.gbRedirectKeyboard.Name = "gbRedirectKeyboard";
            this.gbRedirectKeyboard.Size = new System.Drawing.Size(361, 69);
            this.gbRedirectKeyboard.TabIndex = 7;
            this.gbRedirectKeyboard.TabStop = false;
            this.gbRedirectKeyboard.Text = "Keyboard";
            // 
            // lblKeyboardDescription
            // 
            this.lblKeyboardDescription.AutoSize = true;
            this.lblKeyboardDescription.Location = new System.Drawing.Point(54, 16);
            this.lblKeyboardDescription.Name = "lblKeyboardDescription";
            this.lblKeyboardDescription.Size = new System.Drawing.Size(105, 13);
            this.lblKeyboardDescription.TabIndex = 1;
            this.lblKeyboardDescription.Text = "KeyboardDescription";
            // 
            // cbRedirectKeyboard
            // 
            this.cbRedirectKeyboard.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRedirectKeyboard.FormattingEnabled = true;
            this.cbRedirectKeyboard.Location = new System.Drawing.Point(57, 34);
            this.cbRedirectKeyboard.Name = "cbRedirectKeyboard";
            this.cbRedirectKeyboard.Size = new System.Drawing.Size(293, 21);
            this.cbRedirectKeyboard.TabIndex = 0;
            // 
            // gbResources
            // 
            this.gbResources.Controls.Add(this.chbRedirectSmartCards);
            this.gbResources.Controls.Add(this.chbRedirectDrives);
            this.gbResources.Controls.Add(this.chbRedirectClipboard);
            this.gbResources.Controls.Add(this.chbRedirectPrinters);
            this.gbResources.Location = new System.Drawing.Point(6, 143);
            this.gbResources.Name = "gbResources";
            this.gbResources.Size = new System.Drawing.Size(361, 62);
            this.gbResources.TabIndex = 6;
            this.gbResources.TabStop = false;
            this.gbResources.Text = "Resources";
            // 
            // chbRedirectSmartCards
            // 
            this.chbRedirectSmartCards.AutoSize = true;
            this.chbRedirectSmartCards.Location = new System.Drawing.Point(179, 38);
            this.chbRedirectSmartCards.Name = "chbRedirectSmartCards";
            this.chbRedirectSmartCards.Size = new System.Drawing.Size(126, 17);
            this.chbRedirectSmartCards.TabIndex = 3;
            this.chbRedirectSmartCards.Text = "Redirect Smart Cards";
            this.chbRedirectSmartCards.UseVisualStyleBackColor = true;
            // 
            // chbRedirectDrives
            // 
            this.chbRedirectDrives.AutoSize = true;
            this.chbRedirectDrives.Location = new System.Drawing.Point(179, 15);
            this.chbRedirectDrives.Name = "chbRedirectDrives";
            this.chbRedirectDrives.Size = new System.Drawing.Size(99, 17);
            this.chbRedirectDrives.TabIndex = 0;
            this.chbRedirectDrives.Text = "Redirect Drives";
            this.chbRedirectDrives.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbRedirectDrives.UseVisualStyleBackColor = true;
            // 
            // chbRedirectClipboard
            // 
            this.chbRedirectClipboard.AutoSize = true;
            this.chbRedirectClipboard.Checked = true;
            this.chbRedirectClipboard.CheckState = CheckState.Checked;
            this.chbRedirectClipboard.Location = new System.Drawing.Point(15, 15);
            this.chbRedirectClipboard.Name = "chbRedirectClipboard";
            this.chbRedirectClipboard.Size = new System.Drawing.Size(113, 17);
            this.chbRedirectClipboard.TabIndex = 4;
            this.chbRedirectClipboard.Text = "Redirect Clipboard";
            this.chbRedirectClipboard.UseVisualStyleBackColor = true;
            // 
            // chbRedirectPrinters
            // 
            this.chbRedirectPrinters.AutoSize = true;
            this.chbRedirectPrinters.Location = new System.Drawing.Point(15, 38);
            this.chbRedirectPrinters.Name = "chbRedirectPrinters";
            this.chbRedirectPrinters.Size = new System.Drawing.Size(104, 17);
            this.chbRedirectPrinters.TabIndex = 1;
            this.chbRedirectPrinters.Text = "Redirect Printers";
            this.chbRedirectPrinters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbRedirectPrinters.UseVisualStyleBackColor = true;
            // 
            // gbRedirectSound
            // 
            this.gbRedirectSound.Controls.Add(this.cbRedirectSound);
            this.gbRedirectSound.Location = new System.Drawing.Point(6, 6);
            this.gbRedirectSound.Name = "gbRedirectSound";
            this.gbRedirectSound.Size = new System.Drawing.Size(361, 56);
            this.gbRedirectSound.TabIndex = 5;
            this.gbRedirectSound.TabStop = false;
            this.gbRedirectSound.Text = "Sound";
            // 
            // cbRedirectSound
            // 
            this.cbRedirectSound.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRedirectSound.Location = new System.Drawing.Point(57, 21);
            this.cbRedirectSound.Name = "cbRedirectSound";
            this.cbRedirectSound.Size = new System.Drawing.Size(293, 21);
            this.cbRedirectSound.TabIndex = 0;
            // 
            // tpDisplay
            // 
            this.tpDisplay.Controls.Add(this.gbColorDepth);
            this.tpDisplay.Controls.Add(this.gbDisplaySize);
            this.tpDisplay.Location = new System.Drawing.Point(4, 22);
            this.tpDisplay.Name = "tpDisplay";
            this.tpDisplay.Padding = new Padding(3);
            this.tpDisplay.Size = new System.Drawing.Size(373, 211);
            this.tpDisplay.TabIndex = 2;
            this.tpDisplay.Text = "Display";
            this.tpDisplay.UseVisualStyleBackColor = true;
            // 
            // gbColorDepth
            // 
            this.gbColorDepth.Controls.Add(this.cbColorDepth);
            this.gbColorDepth.Location = new System.Drawing.Point(3, 124);
            this.gbColorDepth.Name = "gbColorDepth";
            this.gbColorDepth.Size = new System.Drawing.Size(367, 52);
            this.gbColorDepth.TabIndex = 3;
            this.gbColorDepth.TabStop = false;
            this.gbColorDepth.Text = "Color Depth";
            // 
            // cbColorDepth
            // 
            this.cbColorDepth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbColorDepth.Location = new System.Drawing.Point(59, 19);
            this.cbColorDepth.Name = "cbColorDepth";
            this.cbColorDepth.Size = new System.Drawing.Size(196, 21);
            this.cbColorDepth.TabIndex = 1;
            // 
            // gbDisplaySize
            // 
            this.gbDisplaySize.Controls.Add(this.lblHeight);
            this.gbDisplaySize.Controls.Add(this.lblWidth);
            this.gbDisplaySize.Controls.Add(this.chbSmartSizing);
            this.gbDisplaySize.Controls.Add(this.lblDesktopSize);
            this.gbDisplaySize.Controls.Add(this.nudHeight);
            this.gbDisplaySize.Controls.Add(this.nudWidth);
            this.gbDisplaySize.Controls.Add(this.trbDesktopSize);
            this.gbDisplaySize.Location = new System.Drawing.Point(3, 6);
            this.gbDisplaySize.Name = "gbDisplaySize";
            this.gbDisplaySize.Size = new System.Drawing.Size(367, 112);
            this.gbDisplaySize.TabIndex = 2;
            this.gbDisplaySize.TabStop = false;
            this.gbDisplaySize.Text = "Display Size";
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(9, 81);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(38, 13);
            this.lblHeight.TabIndex = 6;
            this.lblHeight.Text = "Height";
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(9, 54);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(35, 13);
            this.lblWidth.TabIndex = 5;
            this.lblWidth.Text = "Width";
            // 
            // chbSmartSizing
            // 
            this.chbSmartSizing.AutoSize = true;
            this.chbSmartSizing.Location = new System.Drawing.Point(59, 19);
            this.chbSmartSizing.Name = "chbSmartSizing";
            this.chbSmartSizing.Size = new System.Drawing.Size(84, 17);
            this.chbSmartSizing.TabIndex = 0;
            this.chbSmartSizing.Text = "Smart Sizing";
            this.chbSmartSizing.UseVisualStyleBackColor = true;
            this.chbSmartSizing.CheckedChanged += new EventHandler(this.chbSmartSizing_CheckedChanged);
            // 
            // lblDesktopSize
            // 
            this.lblDesktopSize.Location = new System.Drawing.Point(151, 81);
            this.lblDesktopSize.Name = "lblDesktopSize";
            this.lblDesktopSize.Size = new System.Drawing.Size(210, 18);
            this.lblDesktopSize.TabIndex = 4;
            this.lblDesktopSize.Text = "640x480";
            this.lblDesktopSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudHeight
            // 
            this.nudHeight.Enabled = false;
            this.nudHeight.Location = new System.Drawing.Point(58, 79);
            this.nudHeight.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudHeight.Name = "nudHeight";
            this.nudHeight.Size = new System.Drawing.Size(87, 20);
            this.nudHeight.TabIndex = 3;
            this.nudHeight.Value = new decimal(new int[] {
            480,
            0,
            0,
            0});
            // 
            // nudWidth
            // 
            this.nudWidth.Enabled = false;
            this.nudWidth.Location = new System.Drawing.Point(58, 52);
            this.nudWidth.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.Size = new System.Drawing.Size(87, 20);
            this.nudWidth.TabIndex = 2;
            this.nudWidth.Value = new decimal(new int[] {
            640,
            0,
            0,
            0});
            // 
            // trbDesktopSize
            // 
            this.trbDesktopSize.LargeChange = 1;
            this.trbDesktopSize.Location = new System.Drawing.Point(151, 52);
            this.trbDesktopSize.Maximum = 5;
            this.trbDesktopSize.Name = "trbDesktopSize";
            this.trbDesktopSize.Size = new System.Drawing.Size(210, 42);
            this.trbDesktopSize.TabIndex = 1;
            this.trbDesktopSize.ValueChanged += new EventHandler(this.trbDesktopSize_ValueChanged);
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Controls.Add(this.gbPerfomance);
            this.tpAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.Size = new System.Drawing.Size(373, 211);
            this.tpAdvanced.TabIndex = 3;
            this.tpAdvanced.Text = "Advanced";
            this.tpAdvanced.UseVisualStyleBackColor = true;
            // 
            // gbPerfomance
            // 
            this.gbPerfomance.Controls.Add(this.chbEnableFontSmoothing);
            this.gbPerfomance.Controls.Add(this.chbEnableDesktopComposition);
            this.gbPerfomance.Controls.Add(this.chbDisableMenuAnimation);
            this.gbPerfomance.Controls.Add(this.chbDisableFullWindowDrag);
            this.gbPerfomance.Controls.Add(this.chbDisableCursorSettings);
            this.gbPerfomance.Controls.Add(this.chbDisableWallpapper);
            this.gbPerfomance.Controls.Add(this.chbDisableTheming);
            this.gbPerfomance.Location = new System.Drawing.Point(3, 3);
            this.gbPerfomance.Name = "gbPerfomance";
            this.gbPerfomance.Size = new System.Drawing.Size(367, 205);
            this.gbPerfomance.TabIndex = 0;
            this.gbPerfomance.TabStop = false;
            this.gbPerfomance.Text = "Perfomance";
            // 
            // chbEnableFontSmoothing
            // 
            this.chbEnableFontSmoothing.AutoSize = true;
            this.chbEnableFontSmoothing.Location = new System.Drawing.Point(79, 115);
            this.chbEnableFontSmoothing.Name = "chbEnableFontSmoothing";
            this.chbEnableFontSmoothing.Size = new System.Drawing.Size(131, 17);
            this.chbEnableFontSmoothing.TabIndex = 7;
            this.chbEnableFontSmoothing.Text = "Enable font smoothing";
            this.chbEnableFontSmoothing.UseVisualStyleBackColor = true;
            // 
            // chbEnableDesktopComposition
            // 
            this.chbEnableDesktopComposition.AutoSize = true;
            this.chbEnableDesktopComposition.Location = new System.Drawing.Point(79, 95);
            this.chbEnableDesktopComposition.Name = "chbEnableDesktopComposition";
            this.chbEnableDesktopComposition.Size = new System.Drawing.Size(159, 17);
            this.chbEnableDesktopComposition.TabIndex = 6;
            this.chbEnableDesktopComposition.Text = "Enable desktop composition";
            this.chbEnableDesktopComposition.UseVisualStyleBackColor = true;
            // 
            // chbDisableMenuAnimation
            // 
            this.chbDisableMenuAnimation.AutoSize = true;
            this.chbDisableMenuAnimation.Location = new System.Drawing.Point(79, 76);
            this.chbDisableMenuAnimation.Name = "chbDisableMenuAnimation";
            this.chbDisableMenuAnimation.Size = new System.Drawing.Size(138, 17);
            this.chbDisableMenuAnimation.TabIndex = 5;
            this.chbDisableMenuAnimation.Text = "Disable menu animation";
            this.chbDisableMenuAnimation.UseVisualStyleBackColor = true;
            // 
            // chbDisableFullWindowDrag
            // 
            this.chbDisableFullWindowDrag.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chbDisableFullWindowDrag.Location = new System.Drawing.Point(79, 135);
            this.chbDisableFullWindowDrag.Name = "chbDisableFullWindowDrag";
            this.chbDisableFullWindowDrag.Size = new System.Drawing.Size(198, 37);
            this.chbDisableFullWindowDrag.TabIndex = 4;
            this.chbDisableFullWindowDrag.Text = "Disable full window drag";
            this.chbDisableFullWindowDrag.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chbDisableFullWindowDrag.UseVisualStyleBackColor = true;
            // 
            // chbDisableCursorSettings
            // 
            this.chbDisableCursorSettings.AutoSize = true;
            this.chbDisableCursorSettings.Location = new System.Drawing.Point(79, 57);
            this.chbDisableCursorSettings.Name = "chbDisableCursorSettings";
            this.chbDisableCursorSettings.Size = new System.Drawing.Size(133, 17);
            this.chbDisableCursorSettings.TabIndex = 2;
            this.chbDisableCursorSettings.Text = "Disable cursor shadow";
            this.chbDisableCursorSettings.UseVisualStyleBackColor = true;
            // 
            // chbDisableWallpapper
            // 
            this.chbDisableWallpapper.AutoSize = true;
            this.chbDisableWallpapper.Location = new System.Drawing.Point(79, 37);
            this.chbDisableWallpapper.Name = "chbDisableWallpapper";
            this.chbDisableWallpapper.Size = new System.Drawing.Size(115, 17);
            this.chbDisableWallpapper.TabIndex = 1;
            this.chbDisableWallpapper.Text = "Disable wallpapper";
            this.chbDisableWallpapper.UseVisualStyleBackColor = true;
            // 
            // chbDisableTheming
            // 
            this.chbDisableTheming.AutoSize = true;
            this.chbDisableTheming.Location = new System.Drawing.Point(79, 18);
            this.chbDisableTheming.Name = "chbDisableTheming";
            this.chbDisableTheming.Size = new System.Drawing.Size(101, 17);
            this.chbDisableTheming.TabIndex = 0;
            this.chbDisableTheming.Text = "Disable theming";
            this.chbDisableTheming.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(189, 254);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(108, 254);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // frmConnection
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(381, 289);
            this.Controls.Add(this.tcConnection);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmConnection";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Connection";
            this.tcConnection.ResumeLayout(false);
            this.tpConnection.ResumeLayout(false);
            this.tpConnection.PerformLayout();
            this.tpLocalResources.ResumeLayout(false);
            this.gbRedirectKeyboard.ResumeLayout(false);
            this.gbRedirectKeyboard.PerformLayout();
            this.gbResources.ResumeLayout(false);
            this.gbResources.PerformLayout();
            this.gbRedirectSound.ResumeLayout(false);
            this.tpDisplay.ResumeLayout(false);
            this.gbColorDepth.ResumeLayout(false);
            this.gbDisplaySize.ResumeLayout(false);
            this.gbDisplaySize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trbDesktopSize)).EndInit();
            this.tpAdvanced.ResumeLayout(false);
            this.gbPerfomance.ResumeLayout(false);
            this.gbPerfomance.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Target of OK: the constructor sets it to a new RDPHost, so the host passed in is only
        /// read and the edits land in this separate instance.
        /// </summary>
        RDPHost _RDPHost = null;
        /// <summary>
        /// Set by tbPassword_TextChanged and cleared right after the loaded password is assigned;
        /// btnOk_Click reads it to choose between encrypting and passing the text through.
        /// </summary>
        bool passwordChanged = false;


        /// <summary>
        /// Opens the dialog on a fresh RDPHost, so every control starts from that type's default
        /// values.
        /// </summary>
        public frmConnection()
            : this(new RDPHost())
        {
        }

        public frmConnection(RDPHost rdpHost)
        {
            // Must run first, because every control field is null until InitializeComponent
            // creates it.
            InitializeComponent();

            // Binding the combo boxes here, before loading, lets the SelectedValue assignments
            // below find an entry whose Key equals the stored enum value.
            UpdateUI();

            _RDPHost = new RDPHost();

            tbDomain.Text = rdpHost.Domain;
            tbName.Text = rdpHost.Name;
            // Assigning Text raises TextChanged, so passwordChanged is cleared again and an
            // unedited password is saved back unchanged.
            tbPassword.Text = rdpHost.Password;
            passwordChanged = false;
            tbServer.Text = rdpHost.Server;
            tbUserName.Text = rdpHost.UserName;
            chbConnectToServerConsole.Checked = rdpHost.ConnectToServerConsole;
            chbRedirectClipboard.Checked = rdpHost.RedirectClipboard;
            chbRedirectDrives.Checked = rdpHost.RedirectDrives;
            chbRedirectPrinters.Checked = rdpHost.RedirectPrinters;
            chbRedirectSmartCards.Checked = rdpHost.RedirectSmartCards;
            // SelectedValue is compared against each bound item's Key, set as ValueMember in
            // UpdateUI.
            cbRedirectSound.SelectedValue = rdpHost.RedirectSound;
            cbRedirectKeyboard.SelectedValue = rdpHost.RedirectKeyboard;
            cbColorDepth.SelectedValue = rdpHost.ColorDepth;
            // Smart sizing is applied before the slider so that the slider handler's custom-size
            // branch sees the stored smart sizing state when it decides whether to unlock width
            // and height.
            chbSmartSizing.Checked = rdpHost.SmartSizing;
            // A position outside 0 to 5 throws. If the stored position differs from the slider's
            // current one, ValueChanged fires and writes that position's preset into the up-downs;
            // if it is equal, no event fires.
            trbDesktopSize.Value = rdpHost.DesktopSizeSliderPosition;
            // Assigned after the slider so that the stored width and height replace any preset the
            // slider handler just wrote.
            nudWidth.Value = rdpHost.DesktopSize.Width;
            nudHeight.Value = rdpHost.DesktopSize.Height;
            chbDisableCursorSettings.Checked = rdpHost.DisableCursorShadow;
            chbDisableFullWindowDrag.Checked = rdpHost.DisableFullWindowDrag;
            chbDisableMenuAnimation.Checked = rdpHost.DisableMenuAnimations;
            chbDisableTheming.Checked = rdpHost.DisableTheming;
            chbDisableWallpapper.Checked = rdpHost.DisableWallPaper;
            chbEnableDesktopComposition.Checked = rdpHost.EnableDesktopComposition;
            chbEnableFontSmoothing.Checked = rdpHost.EnableFontSmoothing;


        }

        /// <summary>
        /// Replacing the instance redirects where OK writes; the controls keep the values loaded
        /// from the constructor's argument.
        /// </summary>
        public RDPHost RDPHost
        {
            get
            {
                return _RDPHost;
            }
            set
            {
                _RDPHost = value;
            }
        }

        /// <summary>
        /// Copies every control back into _RDPHost and closes the dialog with OK; Cancel closes it
        /// through its designer DialogResult without copying anything.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With an empty server nothing is copied, and the dialog stays open: only a host with a
            // server closes it with OK.
            if (tbServer.Text != "")
            {
                _RDPHost.Name = tbName.Text;
                _RDPHost.Domain = tbDomain.Text;
                _RDPHost.UserName = tbUserName.Text;

                // Only edited input, typed or pasted, is encrypted. An untouched value loaded from
                // rdpHost is passed through as is.
                if (passwordChanged)
                    _RDPHost.Password = EncryptDecrypt.Encrypt(tbPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER");
                else
                    _RDPHost.Password = tbPassword.Text;

                _RDPHost.Server = tbServer.Text;

                _RDPHost.RedirectClipboard = chbRedirectClipboard.Checked;
                _RDPHost.ConnectToServerConsole = chbConnectToServerConsole.Checked;
                _RDPHost.RedirectDrives = chbRedirectDrives.Checked;
                _RDPHost.RedirectPrinters = chbRedirectPrinters.Checked;
                _RDPHost.RedirectSmartCards = chbRedirectSmartCards.Checked;
                _RDPHost.SmartSizing = chbSmartSizing.Checked;
                // The cast needs each bound item to be a KeyValuePair<System.Enum, string>, whose
                // Key is the enum member and whose Value is the displayed text; any other item
                // type throws InvalidCastException.
                _RDPHost.ColorDepth = (ColorDepthEnum)((KeyValuePair<System.Enum,string>)cbColorDepth.SelectedItem).Key;
                _RDPHost.RedirectSound = (RedirectSound)((KeyValuePair<System.Enum,string>)cbRedirectSound.SelectedItem).Key;
                _RDPHost.RedirectKeyboard = (RedirectKeyboard)((KeyValuePair<System.Enum, string>)cbRedirectKeyboard.SelectedItem).Key;

                _RDPHost.DesktopSizeSliderPosition = trbDesktopSize.Value;
                // The up-down values are decimals and are cast to int for the Size; they lie
                // within 0 to 65535.
                _RDPHost.DesktopSize = new System.Drawing.Size((int)nudWidth.Value, (int)nudHeight.Value);
                // One checkbox drives both cursor settings, while the constructor fills it from
                // DisableCursorShadow alone.
                _RDPHost.DisableCursorBlinking = chbDisableCursorSettings.Checked;
                _RDPHost.DisableCursorShadow = chbDisableCursorSettings.Checked;
                _RDPHost.DisableFullWindowDrag = chbDisableFullWindowDrag.Checked;
                _RDPHost.DisableMenuAnimations = chbDisableMenuAnimation.Checked;
                _RDPHost.DisableTheming = chbDisableTheming.Checked;
                _RDPHost.DisableWallPaper = chbDisableWallpapper.Checked;
                _RDPHost.EnableDesktopComposition = chbEnableDesktopComposition.Checked;
                _RDPHost.EnableFontSmoothing = chbEnableFontSmoothing.Checked;
                // Setting DialogResult on a form shown modally closes it and returns OK to the
                // caller.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Replaces captions with strings from Program.ResourceManager, binds the three enum combo
        /// boxes and sets the initial enabled state of the size controls. GetString returns null
        /// for a missing key, which leaves that caption empty.
        /// </summary>
        private void UpdateUI()
        {
            Text = Program.ResourceManager.GetString("Connection");
            lblDomainName.Text = Program.ResourceManager.GetString("DomainName");
            lblMachineName.Text = Program.ResourceManager.GetString("MachineName");
            lblName.Text = Program.ResourceManager.GetString("Name");
            lblPassword.Text = Program.ResourceManager.GetString("Password");
            lblUserName.Text = Program.ResourceManager.GetString("UserName");
            lblKeyboardDescription.Text = Program.ResourceManager.GetString("KeyboardDescription");
            btnOk.Text = Program.ResourceManager.GetString("OK");
            btnCancel.Text = Program.ResourceManager.GetString("Cancel");

            tpConnection.Text = Program.ResourceManager.GetString("Connection");
            tpLocalResources.Text = Program.ResourceManager.GetString("LocalResources");
            tpDisplay.Text = Program.ResourceManager.GetString("Display");
            tpAdvanced.Text = Program.ResourceManager.GetString("Advanced");

            chbRedirectClipboard.Text = Program.ResourceManager.GetString("Clipboard");
            chbConnectToServerConsole.Text = Program.ResourceManager.GetString("ConnectToServerConsole");
            chbRedirectDrives.Text = Program.ResourceManager.GetString("Drives");
            chbRedirectPrinters.Text = Program.ResourceManager.GetString("Printers");
            chbRedirectSmartCards.Text = Program.ResourceManager.GetString("SmartCards");
            chbSmartSizing.Text = Program.ResourceManager.GetString("SmartSizing");
            chbDisableWallpapper.Text = Program.ResourceManager.GetString("DisableWallpapper");
            chbDisableTheming.Text = Program.ResourceManager.GetString("DisableTheming");
            chbDisableCursorSettings.Text = Program.ResourceManager.GetString("DisableCursorSettings");
            chbDisableFullWindowDrag.Text = Program.ResourceManager.GetString("DisableFullWindowDrag");
            chbDisableMenuAnimation.Text = Program.ResourceManager.GetString("DisableMenuAnimation");
            chbEnableDesktopComposition.Text = Program.ResourceManager.GetString("EnableDesktopComposition");
            chbEnableFontSmoothing.Text = Program.ResourceManager.GetString("EnableFontSmoothing");

            gbColorDepth.Text = Program.ResourceManager.GetString("ColorDepth");
            gbDisplaySize.Text = Program.ResourceManager.GetString("DisplaySize");
            gbRedirectKeyboard.Text = Program.ResourceManager.GetString("Keyboard");
            // Assigning DataSource selects the first item, so each combo box has a selection even
            // if the host's value is never matched.
            cbColorDepth.DataSource = EnumHelper.ToList(typeof(ColorDepthEnum));
            cbColorDepth.DisplayMember = "Value";
            cbColorDepth.ValueMember = "Key";
            gbRedirectSound.Text = Program.ResourceManager.GetString("Sound");
            gbResources.Text = Program.ResourceManager.GetString("Resources");
            gbPerfomance.Text = Program.ResourceManager.GetString("Perfomance");
            cbRedirectSound.DataSource = EnumHelper.ToList(typeof(RedirectSound));
            cbRedirectSound.DisplayMember = "Value";
            cbRedirectSound.ValueMember = "Key";
            cbRedirectKeyboard.DataSource = EnumHelper.ToList(typeof(RedirectKeyboard));
            cbRedirectKeyboard.DisplayMember = "Value";
            cbRedirectKeyboard.ValueMember = "Key";

            // This runs before any host value is loaded, while the smart sizing box still has its
            // designer default of unchecked, so all three size controls end up enabled here.
            nudHeight.Enabled = !(chbSmartSizing.Checked);
            nudWidth.Enabled = !(chbSmartSizing.Checked);
            trbDesktopSize.Enabled = !(chbSmartSizing.Checked);
             

        }

        /// <summary>
        /// Any change of the text after loading, typed or pasted, marks the password as edited.
        /// </summary>
        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            passwordChanged = true;
        }

        /// <summary>
        /// Maps the slider position to a DesktopSizeEnum member and fills in its preset size. For
        /// example, position 2 gives 1024x768. Position 5, the slider maximum, falls to the default
        /// branch and unlocks manual width and height entry unless smart sizing is on.
        /// </summary>
        private void trbDesktopSize_ValueChanged(object sender, EventArgs e)
        {
            // A numeric string parses to the enum value with that number, so the slider position
            // maps straight to a DesktopSizeEnum value without a name lookup.
            DesktopSizeEnum desktopSize = (DesktopSizeEnum)Enum.Parse(typeof(DesktopSizeEnum), trbDesktopSize.Value.ToString());
            // The label text comes from EnumHelper.GetDescription for that value.
            lblDesktopSize.Text = EnumHelper.GetDescription(desktopSize);
            // The size fields are locked first and re-enabled only for the custom position while
            // smart sizing is off.
            nudWidth.Enabled = false;
            nudHeight.Enabled = false;
            // Each preset case writes fixed width and height and leaves both fields locked, so the
            // user can change the size only through the slider.
            switch (desktopSize)
            {
                case DesktopSizeEnum.S640x480: nudWidth.Value = new decimal(640);
                    nudHeight.Value = new decimal(480);
                    break;
                case DesktopSizeEnum.S800x600: nudWidth.Value = new decimal(800);
                    nudHeight.Value = new decimal(600);
                    break;
                case DesktopSizeEnum.S1024x768: nudWidth.Value = new decimal(1024);
                    nudHeight.Value = new decimal(768);
                    break;
                case DesktopSizeEnum.S1152x864: nudWidth.Value = new decimal(1152);
                    nudHeight.Value = new decimal(864);
                    break;
                case DesktopSizeEnum.S1280x1024: nudWidth.Value = new decimal(1280);
                    nudHeight.Value = new decimal(1024);
                    break;
                // The custom branch keeps the current width and height rather than resetting them,
                // so values loaded from the host or typed earlier survive.
                default: nudWidth.Enabled = !(chbSmartSizing.Checked);
                    nudHeight.Enabled = !(chbSmartSizing.Checked);
                    break;
            }
            
        }

        /// <summary>
        /// The three size controls are locked while smart sizing is checked. Unchecking unlocks
        /// width and height whatever the slider position, including a preset one.
        /// </summary>
        private void chbSmartSizing_CheckedChanged(object sender, EventArgs e)
        {
            nudHeight.Enabled = !(chbSmartSizing.Checked);
            nudWidth.Enabled = !(chbSmartSizing.Checked);
            trbDesktopSize.Enabled = !(chbSmartSizing.Checked);
        }
    }

}
