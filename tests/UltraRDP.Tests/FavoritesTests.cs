using System;
using System.Collections;
using System.IO;
using System.Linq;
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
            tree.SelectedNode.EndEdit(false);
            AnswerDialog(form, dialog => Find<TextBox>(dialog, "tbServer").Text = "10.0.0.5");
            tree.ContextMenuStrip.Items["tsmiAddServer"].PerformClick();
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
            ArrayList nodes = new ArrayList { Server("b"), new TreeNode("y"), Server("a"), new TreeNode("x") };
            nodes.Sort(new UltraRDPSorter());
            Assert.Equal(new[] { "x", "y", "a", "b" }, nodes.Cast<TreeNode>().Select(node => node.Text));
        }

        [Fact]
        public void FavoritesFileOfAForeignTypeIsRefused()
        {
            using (FileStream fs = new FileStream("foreign.dat", FileMode.Create))
                new BinaryFormatter().Serialize(fs, new object[] { new Version(1, 2) });

            Assert.Throws<SerializationException>(() => new UltraRDPTreeView().Deserialize("foreign.dat"));
        }
    }
}
