/*
 * Tests the favorites tree of the main window. Folders and servers added from its context menu
 * must survive closing and reopening the window. A double click on an already selected server must
 * open a tab rather than start a label edit. Deleting the root must keep it. UltraRDPSorter must
 * order the nodes, and Deserialize must refuse a file holding other types without changing the
 * tree. Server nodes are told apart from folders by an RDPHost in their Tag, and folders have
 * none.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace UltraRDP.Tests
{
    public class FavoritesTests : TestBase
    {
        private static TreeNode Server(string name)
        {
            TreeNode node = new TreeNode(name);
            node.Tag = new RDPHost();
            return node;
        }

        [Fact]
        public void FolderWithServerSurvivesClosingAndReopening()
        {
            frmMain form = OpenMainWindow();
            UltraRDPTreeView tree = Find<UltraRDPTreeView>(form, "tvFavorites");
            tree.SelectedNode = tree.Nodes[0];
            tree.ContextMenuStrip.Items["tsmiAddFolder"].PerformClick();
            // Ending the edit without cancelling keeps the default "New Folder" label. The server
            // is then added into the folder that is still selected.
            tree.SelectedNode.EndEdit(false);
            AnswerDialog(form, dialog => Find<TextBox>(dialog, "tbServer").Text = "10.0.0.5");
            tree.ContextMenuStrip.Items["tsmiAddServer"].PerformClick();
            // Closing and then opening a new main window must bring back both the folder and its
            // server.
            form.Close();

            tree = Find<UltraRDPTreeView>(OpenMainWindow(), "tvFavorites");
            TreeNode folder = tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
            Assert.Equal("New Folder", folder.Text);
            Assert.Null(folder.Tag);
            TreeNode server = folder.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("10.0.0.5", server.Text);
            Assert.Equal("10.0.0.5", ((RDPHost)server.Tag).Server);
        }

        [Fact]
        public void DoubleClickOnTheSelectedServerOpensItsTab()
        {
            frmMain form = OpenMainWindow();
            UltraRDPTreeView tree = Find<UltraRDPTreeView>(form, "tvFavorites");
            TreeNode server = Server("Local");
            ((RDPHost)server.Tag).Server = "127.0.0.1";
            tree.Nodes[0].Nodes.Add(server);
            // DoEvents lets the new node get its bounds before the click position is computed from
            // them.
            Application.DoEvents();

            MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
            Action<int> click = clicks =>
            {
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, clicks, server.Bounds.X + 2, server.Bounds.Y + 2, 0);
                down.Invoke(tree, new object[] { args });
                up.Invoke(tree, new object[] { args });
            };
            click(1); // selects the server
            click(1); // then a double-click on it, as the mouse sends it
            // A single press on an already selected node is where a label edit could begin. The
            // tree must not start one before the double click arrives.
            Assert.False(server.IsEditing);
            click(2);
            Assert.Equal(1, Find<UltraRDPTabControl>(form, "tcConnections").TabCount);
        }

        [Fact]
        public void DeleteKeepsTheRoot()
        {
            frmMain form = OpenMainWindow();
            UltraRDPTreeView tree = Find<UltraRDPTreeView>(form, "tvFavorites");
            tree.SelectedNode = tree.Nodes[0];
            tree.ContextMenuStrip.Items["tsmiDelete"].PerformClick();
            Assert.Single(tree.Nodes);
            Assert.Equal("Favorites", tree.Nodes[0].Text);
        }

        [Fact]
        public void SorterPutsFoldersFirstEachByName()
        {
            // The list b, y, a, x sorts to x, y, a, b: the folders x and y come before the servers
            // a and b, and each group is alphabetical.
            ArrayList nodes = new ArrayList { Server("b"), new TreeNode("y"), Server("a"), new TreeNode("x") };
            nodes.Sort(new UltraRDPSorter());
            Assert.Equal(new[] { "x", "y", "a", "b" }, nodes.Cast<TreeNode>().Select(node => node.Text));
        }

        [Fact]
        public void FavoritesFileOfAForeignTypeIsRefused()
        {
            // The file is written in the working directory and holds an object array with a
            // Version, a type that is not part of the favorites.
            using (FileStream fs = new FileStream("foreign.dat", FileMode.Create))
                new BinaryFormatter().Serialize(fs, new object[] { new Version(1, 2) });

            UltraRDPTreeView tree = new UltraRDPTreeView();
            tree.Nodes.Add("Favorites");
            tree.Nodes[0].Nodes.Add(Server("Local"));
            // Besides the exception, the tree must still hold its one server afterwards.
            Assert.Throws<SerializationException>(() => tree.Deserialize("foreign.dat"));
            // A refused file leaves the favorites as they were.
            Assert.Equal("Local", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
        }
    }
}
