/*
 * Builds the main window: a favorites tree on the left and one tab per remote desktop connection
 * on the right, with menus, a language list and a tray icon. Folder nodes have a null Tag and
 * server nodes carry their RDPHost in Tag; every tree command relies on this to tell the two
 * apart. Double-clicking a server or using Quick Connection creates an UltraRDPTabPage and starts
 * its first trial. Language, window state and the tray choice live in Program.Settings and are
 * saved with the tree when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace UltraRDP
{
    public class frmMain : Form
    {
        private MenuStrip msMain;
        private ToolStripMenuItem tsmiQuickConnection;
        private ToolStripMenuItem tsmiSettings;
        private ToolStripMenuItem tsmiLanguage;
        private ToolStripMenuItem tsmiMinimizeToSystemTray;
        private ToolStripMenuItem tsmiAbout;
        private SplitContainer scMain;
        private UltraRDPTreeView tvFavorites;
        private ContextMenuStrip cmsFavorites;
        private ToolStripMenuItem tsmiAddFolder;
        private ToolStripMenuItem tsmiAddServer;
        private ToolStripMenuItem tsmiEdit;
        private ToolStripMenuItem tsmiRename;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiPaste;
        private ToolStripMenuItem tsmiDelete;
        private ToolStripMenuItem tsmiImport;
        private ToolStripMenuItem tsmiExport;
        private UltraRDPTabControl tcConnections;
        private ContextMenuStrip cmsConnections;
        private ToolStripMenuItem tsmiReconnect;
        private ToolStripMenuItem tsmiDisconnect;
        private ToolStripMenuItem tsmiFullScreen;
        private ToolStripMenuItem tsmiFillOnWindow;
        private NotifyIcon niTray;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when called from Dispose(), not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
                niTray.Dispose(); // Mono leaves it out of components
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.msMain = new MenuStrip();
            this.tsmiQuickConnection = new ToolStripMenuItem();
            this.tsmiSettings = new ToolStripMenuItem();
            this.tsmiLanguage = new ToolStripMenuItem();
            this.tsmiMinimizeToSystemTray = new ToolStripMenuItem();
            this.tsmiAbout = new ToolStripMenuItem();
            this.scMain = new SplitContainer();
            this.tvFavorites = new UltraRDPTreeView();
            this.cmsFavorites = new ContextMenuStrip(this.components);
            this.tsmiAddFolder = new ToolStripMenuItem();
            this.tsmiAddServer = new ToolStripMenuItem();
            this.tsmiEdit = new ToolStripMenuItem();
            this.tsmiRename = new ToolStripMenuItem();
            this.tsmiCopy = new ToolStripMenuItem();
            this.tsmiPaste = new ToolStripMenuItem();
            this.tsmiDelete = new ToolStripMenuItem();
            this.tsmiImport = new ToolStripMenuItem();
            this.tsmiExport = new ToolStripMenuItem();
            this.tcConnections = new UltraRDPTabControl();
            this.cmsConnections = new ContextMenuStrip(this.components);
            this.tsmiReconnect = new ToolStripMenuItem();
            this.tsmiDisconnect = new ToolStripMenuItem();
            this.tsmiFullScreen = new ToolStripMenuItem();
            this.tsmiFillOnWindow = new ToolStripMenuItem();
            this.niTray = new NotifyIcon(this.components);
            this.msMain.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.cmsFavorites.SuspendLayout();
            this.cmsConnections.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new ToolStripItem[] {
            this.tsmiQuickConnection,
            this.tsmiSettings,
            this.tsmiAbout});
            this.msMain.Name = "msMain";
            this.msMain.TabIndex = 0;
            // 
            // tsmiQuickConnection
            // 
            this.tsmiQuickConnection.Name = "tsmiQuickConnection";
            this.tsmiQuickConnection.Click += new EventHandler(this.tsmiQuickConnection_Click);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiLanguage,
            this.tsmiMinimizeToSystemTray});
            this.tsmiSettings.Name = "tsmiSettings";
            // 
            // tsmiLanguage
            // 
            this.tsmiLanguage.Name = "tsmiLanguage";
            // 
            // tsmiMinimizeToSystemTray
            // 
            this.tsmiMinimizeToSystemTray.CheckOnClick = true;
            this.tsmiMinimizeToSystemTray.Name = "tsmiMinimizeToSystemTray";
            this.tsmiMinimizeToSystemTray.CheckedChanged += new EventHandler(this.tsmiMinimizeToSystemTray_CheckedChanged);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Click += new EventHandler(this.tsmiAbout_Click);
            // 
            // scMain
            // 
            this.scMain.Dock = DockStyle.Fill;
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.tvFavorites);
            this.scMain.Panel2.Controls.Add(this.tcConnections);
            this.scMain.Size = new System.Drawing.Size(800, 526);
            this.scMain.SplitterDistance = 200;
            this.scMain.TabIndex = 1;
            // 
            // tvFavorites
            // 
            this.tvFavorites.ContextMenuStrip = this.cmsFavorites;
            this.tvFavorites.Dock = DockStyle.Fill;
            this.tvFavorites.HideSelection = false;
            this.tvFavorites.Name = "tvFavorites";
            this.tvFavorites.TabIndex = 0;
            this.tvFavorites.TreeViewNodeSorter = new UltraRDPSorter();
            this.tvFavorites.AfterLabelEdit += new NodeLabelEditEventHandler(this.tvFavorites_AfterLabelEdit);
            this.tvFavorites.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvFavorites_NodeMouseClick);
            this.tvFavorites.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvFavorites_NodeMouseDoubleClick);
            // 
            // cmsFavorites
            // 
            this.cmsFavorites.Items.AddRange(new ToolStripItem[] {
            this.tsmiAddFolder,
            this.tsmiAddServer,
            this.tsmiEdit,
            this.tsmiRename,
            this.tsmiCopy,
            this.tsmiPaste,
            this.tsmiDelete,
            this.tsmiImport,
            this.tsmiExport});
            this.cmsFavorites.Name = "cmsFavorites";
            this.tsmiAddFolder.Name = "tsmiAddFolder";
            this.tsmiAddFolder.Click += new EventHandler(this.tsmiAddFolder_Click);
            this.tsmiAddServer.Name = "tsmiAddServer";
            this.tsmiAddServer.Click += new EventHandler(this.tsmiAddServer_Click);
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Click += new EventHandler(this.tsmiEdit_Click);
            this.tsmiRename.Name = "tsmiRename";
            this.tsmiRename.Click += new EventHandler(this.tsmiRename_Click);
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.Click += new EventHandler(this.tsmiCopy_Click);
            this.tsmiPaste.Name = "tsmiPaste";
            this.tsmiPaste.Click += new EventHandler(this.tsmiPaste_Click);
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Click += new EventHandler(this.tsmiDelete_Click);
            this.tsmiImport.Name = "tsmiImport";
            this.tsmiImport.Click += new EventHandler(this.tsmiImport_Click);
            this.tsmiExport.Name = "tsmiExport";
            this.tsmiExport.Click += new EventHandler(this.tsmiExport_Click);
            // 
            // tcConnections
            // 
            this.tcConnections.AllowDrop = true;
            this.tcConnections.Dock = DockStyle.Fill;
            this.tcConnections.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tcConnections.Name = "tcConnections";
            this.tcConnections.Padding = new System.Drawing.Point(20, 3);
            this.tcConnections.TabIndex = 0;
            this.tcConnections.MouseClick += new MouseEventHandler(this.tcConnections_MouseClick);
            // 
            // cmsConnections
            // 
            this.cmsConnections.Items.AddRange(new ToolStripItem[] {
            this.tsmiReconnect,
            this.tsmiDisconnect,
            this.tsmiFullScreen,
            this.tsmiFillOnWindow});
            this.cmsConnections.Name = "cmsConnections";
            this.tsmiReconnect.Name = "tsmiReconnect";
            this.tsmiReconnect.Click += new EventHandler(this.tsmiReconnect_Click);
            this.tsmiDisconnect.Name = "tsmiDisconnect";
            this.tsmiDisconnect.Click += new EventHandler(this.tsmiDisconnect_Click);
            this.tsmiFullScreen.Name = "tsmiFullScreen";
            this.tsmiFullScreen.Click += new EventHandler(this.tsmiFullScreen_Click);
            this.tsmiFillOnWindow.Name = "tsmiFillOnWindow";
            this.tsmiFillOnWindow.Click += new EventHandler(this.tsmiFillOnWindow_Click);
            // 
            // niTray
            // 
            this.niTray.Visible = true;
            this.niTray.Click += new EventHandler(this.niTray_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 550);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "frmMain";
            this.Text = "UltraRDP";
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            this.Resize += new EventHandler(this.frmMain_Resize);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.cmsFavorites.ResumeLayout(false);
            this.cmsConnections.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The favorites are kept beside the settings file, ultrardp.dat.
        /// </summary>
        private const string FavoritesFilename = "favorites.dat";

        /// <summary>
        /// Holds the node itself, not a snapshot, so Paste clones whatever state the node has at
        /// paste time, even if it was edited or deleted after Copy.
        /// </summary>
        private TreeNode copiedNode = null;
        /// <summary>
        /// Set by a right click on a tab and read by every connection menu handler; that menu is
        /// shown only after this is assigned, so the handlers find it set.
        /// </summary>
        private UltraRDPTabPage clickedTab = null;

        public frmMain()
        {
            // The culture must be set before any caption is read, because
            // ResourceManager.GetString without a culture uses the thread's CurrentUICulture.
            ApplyLanguage();
            InitializeComponent();
            niTray.Icon = Icon;
            WindowState = Program.Settings.MainWindowState;
            tsmiMinimizeToSystemTray.Checked = Program.Settings.MinimizeToSystemTray;
            // The root has to exist before Deserialize, Expand and UpdateUI, which all work on
            // Nodes[0].
            tvFavorites.Nodes.Add("Favorites");
            tvFavorites.Deserialize(FavoritesFilename);
            tvFavorites.Nodes[0].Expand();
            // Fills every caption and the language list in the language chosen above.
            UpdateUI();
        }

        /// <summary>
        /// Sets the thread's culture to the language in Program.Settings.
        /// </summary>
        private static void ApplyLanguage()
        {
            // Only ruRU selects Russian; any other LanguageEnum value falls back to en-US.
            CultureInfo culture = new CultureInfo(Program.Settings.Language == LanguageEnum.ruRU ? "ru-RU" : "en-US");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// Sets localized captions and lists the languages with the current one checked.
        /// </summary>
        private void UpdateUI()
        {
            tsmiQuickConnection.Text = Program.ResourceManager.GetString("QuickConnection");
            tsmiSettings.Text = Program.ResourceManager.GetString("Settings");
            tsmiLanguage.Text = Program.ResourceManager.GetString("Language");
            tsmiMinimizeToSystemTray.Text = Program.ResourceManager.GetString("MinimizeToSystemTray");
            tsmiAbout.Text = Program.ResourceManager.GetString("About");

            tsmiAddFolder.Text = Program.ResourceManager.GetString("AddFolder");
            tsmiAddServer.Text = Program.ResourceManager.GetString("AddServer");
            tsmiEdit.Text = Program.ResourceManager.GetString("Edit");
            tsmiRename.Text = Program.ResourceManager.GetString("Rename");
            tsmiCopy.Text = Program.ResourceManager.GetString("Copy");
            tsmiPaste.Text = Program.ResourceManager.GetString("Paste");
            tsmiDelete.Text = Program.ResourceManager.GetString("Delete");
            tsmiImport.Text = Program.ResourceManager.GetString("Import");
            tsmiExport.Text = Program.ResourceManager.GetString("Export");

            tsmiReconnect.Text = Program.ResourceManager.GetString("Reconnect");
            tsmiDisconnect.Text = Program.ResourceManager.GetString("Disconnect");
            tsmiFullScreen.Text = Program.ResourceManager.GetString("FullScreen");
            tsmiFillOnWindow.Text = Program.ResourceManager.GetString("FillOnWindow");

            tvFavorites.Nodes[0].Text = Program.ResourceManager.GetString("Favorites");
            niTray.Text = Text;

            // Cleared first so a language switch rebuilds the list instead of appending a second
            // copy.
            tsmiLanguage.DropDownItems.Clear();
            foreach (KeyValuePair<Enum, string> language in EnumHelper.ToList(typeof(LanguageEnum)))
            {
                ToolStripMenuItem tsmiItem = new ToolStripMenuItem(language.Value);
                // The member is kept in Tag so the click handler can read the chosen language back
                // without parsing the caption.
                tsmiItem.Tag = language.Key;
                // Enum.Equals compares type and value, so exactly the item matching the saved
                // language is checked.
                tsmiItem.Checked = language.Key.Equals(Program.Settings.Language);
                tsmiItem.Click += new EventHandler(tsmiLanguageItem_Click);
                tsmiLanguage.DropDownItems.Add(tsmiItem);
            }
        }

        /// <summary>
        /// The steps run in order: store the choice, switch the thread culture, call the loader
        /// with this form, then re-read every caption with the new culture.
        /// </summary>
        private void tsmiLanguageItem_Click(object sender, EventArgs e)
        {
            Program.Settings.Language = (LanguageEnum)((ToolStripMenuItem)sender).Tag;
            ApplyLanguage();
            ldr.ResourceLoader.load_resources(this);
            UpdateUI();
        }

        private void tsmiMinimizeToSystemTray_CheckedChanged(object sender, EventArgs e)
        {
            Program.Settings.MinimizeToSystemTray = tsmiMinimizeToSystemTray.Checked;
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the window only while the tray option is on; otherwise it stays on
            // the taskbar as usual.
            if (WindowState == FormWindowState.Minimized && Program.Settings.MinimizeToSystemTray)
                Hide();
        }

        private void niTray_Click(object sender, EventArgs e)
        {
            // The handler is detached so that Resize event cannot hide the window again, and it is
            // attached again once the state is Normal.
            Resize -= frmMain_Resize; // Mono raises Resize in Show() while WindowState still reads Minimized
            Show();
            WindowState = FormWindowState.Normal;
            Resize += frmMain_Resize;
            Activate();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window state is stored as it is at closing, so a window closed while minimized
            // starts minimized next time.
            tvFavorites.Serialize(FavoritesFilename);
            Program.Settings.MainWindowState = WindowState;
            Program.Settings.Save();
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, Application.ProductName + " " + Application.ProductVersion, Program.ResourceManager.GetString("About"));
        }

        #region Favorites

        /// <summary>
        /// The selected folder, or the folder of the selected server.
        /// </summary>
        private TreeNode SelectedFolder()
        {
            // With nothing selected the root is used. A server node yields its parent, so adding
            // while "Server1" inside "Work" is selected puts the new node into "Work".
            TreeNode node = tvFavorites.SelectedNode ?? tvFavorites.Nodes[0];
            return node.Tag == null ? node : node.Parent;
        }

        /// <summary>
        /// Adds a node to a folder and selects it.
        /// </summary>
        private void AddNode(TreeNode folder, TreeNode node)
        {
            folder.Nodes.Add(node);
            // Expanding the folder keeps the new node visible so selecting it shows where it went.
            folder.Expand();
            tvFavorites.SelectedNode = node;
        }

        /// <summary>
        /// A right click selects the node that the context menu acts on.
        /// </summary>
        private void tvFavorites_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Fires for any button, so a right click moves the selection before the context menu
            // reads SelectedNode.
            tvFavorites.SelectedNode = e.Node;
        }

        private void tvFavorites_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only server nodes open a connection; a folder is ignored here.
            if (e.Node.Tag != null)
                OpenTab((RDPHost)e.Node.Tag);
        }

        private void tvFavorites_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            tvFavorites.LabelEdit = false; // on only for Rename and Add Folder: while on, Mono edits the selected node on a click
            // Label is null when the edit is cancelled or left unchanged, and then nothing is
            // renamed.
            if (e.Label == null)
                return;
            // For a server the host's Name changes too, so HostName and the tab caption follow the
            // new label.
            if (e.Node.Tag != null)
                ((RDPHost)e.Node.Tag).Name = e.Label;
            e.Node.Text = e.Label; // sorted under its new name
            tvFavorites.Sort();
        }

        private void tsmiAddFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = new TreeNode(Program.ResourceManager.GetString("NewFolder"));
            AddNode(SelectedFolder(), node);
            // BeginEdit only works while LabelEdit is on; AfterLabelEdit turns it off again.
            tvFavorites.LabelEdit = true;
            node.BeginEdit();
        }

        private void tsmiAddServer_Click(object sender, EventArgs e)
        {
            frmConnection dialog = new frmConnection();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The caption is the host's Name, or its Server when Name is empty.
                TreeNode node = new TreeNode(UltraRDPTabPage.HostName(dialog.RDPHost));
                node.Tag = dialog.RDPHost;
                AddNode(SelectedFolder(), node);
            }
        }

        private void tsmiEdit_Click(object sender, EventArgs e)
        {
            TreeNode node = tvFavorites.SelectedNode;
            // Folders and the empty selection have no host to edit.
            if (node == null || node.Tag == null)
                return;
            frmConnection dialog = new frmConnection((RDPHost)node.Tag);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The node takes the host the dialog returns, whichever object that is.
                node.Tag = dialog.RDPHost;
                node.Text = UltraRDPTabPage.HostName(dialog.RDPHost);
            }
        }

        private void tsmiRename_Click(object sender, EventArgs e)
        {
            TreeNode node = tvFavorites.SelectedNode;
            // The root has no parent, so it can be neither renamed nor copied.
            if (node != null && node.Parent != null)
            {
                tvFavorites.LabelEdit = true;
                node.BeginEdit();
            }
        }

        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            TreeNode node = tvFavorites.SelectedNode;
            if (node != null && node.Parent != null)
                copiedNode = node;
        }

        private void tsmiPaste_Click(object sender, EventArgs e)
        {
            if (copiedNode == null)
                return;
            // TreeNode.Clone copies the whole subtree; the Tags still point to the original hosts
            // until CopyHosts replaces them.
            TreeNode node = (TreeNode)copiedNode.Clone();
            // The "CopyOf" text is a format string whose {0} is filled with the original's
            // caption; nodes below keep their own captions.
            node.Text = String.Format(Program.ResourceManager.GetString("CopyOf"), copiedNode.Text);
            CopyHosts(node);
            // The name is set only after CopyHosts, so the rename reaches the cloned host and not
            // the original's.
            if (node.Tag != null)
                ((RDPHost)node.Tag).Name = node.Text;
            AddNode(SelectedFolder(), node);
        }

        /// <summary>
        /// Gives each server at and below node a host of its own, so that a copy is renamed and
        /// edited apart from its original.
        /// </summary>
        private static void CopyHosts(TreeNode node)
        {
            if (node.Tag != null)
                node.Tag = ((RDPHost)node.Tag).Clone();
            // Recursion covers folders at any depth; a folder's own Tag stays null.
            foreach (TreeNode child in node.Nodes)
                CopyHosts(child);
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = tvFavorites.SelectedNode;
            // Removing a folder takes its whole subtree with it after one confirmation.
            if (node == null || node.Parent == null) // the root stays
                return;
            if (MessageBox.Show(this, Program.ResourceManager.GetString("DeleteItem"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                node.Remove();
        }

        private void tsmiImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The root's caption is then set to the current language's "Favorites" text and
                // the root is expanded, whatever the loaded file held.
                tvFavorites.Deserialize(dialog.FileName);
                tvFavorites.Nodes[0].Text = Program.ResourceManager.GetString("Favorites");
                tvFavorites.Nodes[0].Expand();
            }
        }

        private void tsmiExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            // The whole tree, root included, goes to the chosen file; cancelling writes nothing.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                tvFavorites.Serialize(dialog.FileName);
        }

        #endregion

        #region Connections

        /// <summary>
        /// Opens a new tab for the host and selects it.
        /// </summary>
        private void OpenTab(RDPHost rdpHost)
        {
            // The page is added and selected before Connect, which counts as trial 1 of
            // Program.Settings.TryToConnect.
            UltraRDPTabPage page = new UltraRDPTabPage(rdpHost);
            tcConnections.TabPages.Add(page);
            tcConnections.SelectedTab = page;
            page.Connect();
        }

        private void tsmiQuickConnection_Click(object sender, EventArgs e)
        {
            frmConnection dialog = new frmConnection();
            if (dialog.ShowDialog(this) == DialogResult.OK)
                OpenTab(dialog.RDPHost);
        }

        /// <summary>
        /// A right click on a tab opens the menu that acts on that tab.
        /// </summary>
        private void tcConnections_MouseClick(object sender, MouseEventArgs e)
        {
            // Every tab rectangle is tested; a left click or a click outside the tab headers
            // leaves clickedTab and the menu untouched.
            for (int i = 0; i < tcConnections.TabCount; i++)
            {
                if (e.Button == MouseButtons.Right && tcConnections.GetTabRect(i).Contains(e.Location))
                {
                    clickedTab = (UltraRDPTabPage)tcConnections.TabPages[i];
                    cmsConnections.Show(tcConnections, e.Location);
                }
            }
        }

        private void tsmiReconnect_Click(object sender, EventArgs e)
        {
            clickedTab.Reconnect();
        }

        private void tsmiDisconnect_Click(object sender, EventArgs e)
        {
            // Turning retries off first stops the page's disconnect handler from starting a new
            // trial on a page that Disconnect then removes and disposes.
            clickedTab.AutoTryConnecting = false;
            clickedTab.Disconnect();
        }

        private void tsmiFullScreen_Click(object sender, EventArgs e)
        {
            clickedTab.FullScreen();
        }

        private void tsmiFillOnWindow_Click(object sender, EventArgs e)
        {
            // The page takes its own client size as the new desktop size and reconnects with fresh
            // trials.
            clickedTab.FillOnWindow();
        }

        #endregion
    }
}
