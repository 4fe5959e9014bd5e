/*
 * Holds TreeNode objects in a serializable list and adds nothing beyond List<TreeNode>.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UltraRDP.Core
{
    [Serializable]
    class UltraRDPTreeNodeCollection : List<TreeNode>
    {
        public UltraRDPTreeNodeCollection()
            : base()
        {
        }
    }
}
