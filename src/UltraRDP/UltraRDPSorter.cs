using System;
using System.Collections;
using System.Windows.Forms;

namespace UltraRDP
{
    /// <summary>
    /// Special helper used to sort TreeView's content.
    /// </summary>
    class UltraRDPSorter : IComparer
    {
        /// <summary>
        /// Compares to elements in TreeView in a special way.
        /// </summary>
        /// <param name="x">Object.</param>
        /// <param name="y">Object.</param>
        /// <returns>Int value.</returns>
        public int Compare(object x, object y)
        {
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;

            if (tx.Tag == null && ty.Tag == null) // (Folder / Folder): Compare two folders
            {
                return string.Compare(tx.Text, ty.Text);
            }
            else if (tx.Tag != null && ty.Tag != null) // (Server / Server): Compare two servers
            {
                return string.Compare(tx.Text, ty.Text);
            }
            else if (tx.Tag == null && ty.Tag != null) // (Folder / Server): Folder's position is better
            {
                return -1;
            }
            return 1; // (Server / Folder)
        }
    }
}
