/*
 * Shows the favorites tree and saves and restores it with BinaryFormatter. Serialize writes the
 * first root's children to a file through a surrogate that records each node's text, tag and
 * children. Deserialize reads such a file through a binder with a fixed list of allowed types,
 * then rebuilds a single "Favorites" root that holds clones of the loaded nodes. Separately, the
 * ISerializable pair stores the control as its top-level nodes keyed by full path.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace UltraRDP
{
    [Serializable]
    public class UltraRDPTreeView : TreeView, ISerializable
    {
        public UltraRDPTreeView()
            : base()
        {
        }

        /// <summary>
        /// Reads back what GetObjectData wrote: each entry that is a TreeNode becomes a top-level
        /// node, and any other entry is skipped.
        /// </summary>
        public UltraRDPTreeView(SerializationInfo info, StreamingContext context)
            : this()
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                TreeNode tncNode = info.GetValue(enumerator.Name, enumerator.ObjectType) as TreeNode;
                if (tncNode != null)
                {
                    this.Nodes.Add(tncNode);
                }
            }
        }


        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (TreeNode tn in this.Nodes)
            {
                // Each root is keyed by its FullPath. Two roots with the same text give the same
                // key, and AddValue throws SerializationException on a duplicate name.
                info.AddValue(tn.FullPath, tn);
            }
        }

        public void Serialize(string filename)
        {
            // on copie les nodes dans un array
            object[] copyNodes = new object[this.Nodes[0].GetNodeCount(false)];
            // GetNodeCount(false) counts only direct children, so the array holds exactly the
            // first root's children; grandchildren travel inside them through the surrogate. The
            // root itself is not written, because Deserialize recreates it.
            this.Nodes[0].Nodes.CopyTo(copyNodes, 0);

            FileStream fs = new FileStream(filename, FileMode.Create);
            IFormatter formatter = new BinaryFormatter();
            SurrogateSelector selector = new SurrogateSelector();
            // The surrogate is registered for TreeNode, so nested children that it writes pass
            // through it as well.
            selector.AddSurrogate(typeof(TreeNode), formatter.Context, new TreeNodeSurrogate());
            formatter.SurrogateSelector = selector;
            formatter.Serialize(fs, copyNodes);
            fs.Close();
        }

        public void Deserialize(string filename)
        {
            if (File.Exists(filename))
            {

                using (FileStream fs = new FileStream(filename, FileMode.Open))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new FavoritesBinder();
                    // The file is read before the tree is cleared, so that a file that is refused
                    // leaves the favorites as they were.
                    object[] aobjData = formatter.Deserialize(fs) as object[];
                    this.Nodes.Clear();
                    this.Nodes.Add("Favorites");

                    if (aobjData != null)
                    {
                        foreach (TreeNode node in aobjData)
                        {
                            // Clones of the loaded nodes, rather than the loaded instances
                            // themselves, are placed under the new root.
                            TreeNode NodeToAdd = node.Clone() as TreeNode;
                            this.Nodes[0].Nodes.Add(NodeToAdd);
                        }
                    }
                }
            }
        }

        public void SortNode(TreeNode nodeToSort)
        {
            BeginUpdate();
            int count = 0;
            foreach (TreeNode subNode in nodeToSort.Nodes)
            {
                // A child with a null Tag is cloned into index count and the original is removed.
                // Count then grows by one, so the next such child goes right after it.
                if (subNode.Tag == null)
                {
                    nodeToSort.Nodes.Insert(count, subNode.Clone() as TreeNode);
                    subNode.Remove();
                    count++;
                }
            }
            EndUpdate();
        }

        /// <summary>
        /// Writes a node under the names that TreeNode's deserializing constructor reads, on Mono
        /// ("Tag") and on .NET Framework ("UserData"), children included.
        /// </summary>
        private sealed class TreeNodeSurrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                TreeNode node = (TreeNode)obj;
                // Only text, tag and children are recorded, so other node state such as Checked or
                // ImageIndex is not saved.
                info.AddValue("Text", node.Text);
                info.AddValue("Tag", node.Tag);
                info.AddValue("UserData", node.Tag);
                info.AddValue("ChildCount", node.Nodes.Count);
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    // Children are written as children0 up to childrenN-1, with ChildCount giving
                    // N. For example, a node with two children writes ChildCount 2, children0 and
                    // children1.
                    info.AddValue("children" + i, node.Nodes[i], typeof(TreeNode));
                }
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                // The surrogate is used only for writing. Deserialize sets no surrogate selector,
                // so reading goes through TreeNode's own deserializing constructor.
                throw new NotSupportedException();
            }
        }

        private sealed class FavoritesBinder : SerializationBinder
        {
            /// <summary>
            /// The type is matched on its full name alone and the assembly is ignored; the first
            /// type outside this list stops the read with SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type[] allowedTypes = {
                    typeof(object[]), typeof(TreeNode), typeof(OwnerDrawPropertyBag),
                    typeof(Font), typeof(FontStyle), typeof(GraphicsUnit), typeof(Color),
                    typeof(RDPHost), typeof(Size), typeof(RedirectSound), typeof(RedirectKeyboard),
                    typeof(ColorDepthEnum)
                };
                foreach (Type allowedType in allowedTypes)
                {
                    if (allowedType.FullName == typeName)
                    {
                        return allowedType;
                    }
                }
                throw new SerializationException("Unexpected type in favorites file: " + typeName);
            }
        }

    }
}
