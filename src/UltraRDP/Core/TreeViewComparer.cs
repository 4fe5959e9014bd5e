/*
 * Orders tree nodes alphabetically by their Text, using culture-sensitive string comparison and
 * ignoring node Tags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UltraRDP.Core
{
    public class TreeViewComparer : IComparer<TreeNode>
    {
        public int Compare(TreeNode nodeA, TreeNode nodeB)
        {
            return nodeA.Text.CompareTo(nodeB.Text);
        }
    }
}
