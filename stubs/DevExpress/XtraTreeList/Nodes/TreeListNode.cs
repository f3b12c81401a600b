// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTreeList.Nodes): the nodes of a tree
// list, each backed by a System.Windows.Forms TreeNode in the list's tree view.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly object[] m_values;
        private readonly TreeListNode m_parentNode;
        private int m_imageIndex = -1;
        private int m_selectImageIndex = -1;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values)
        {
            TreeList = treeList;
            m_parentNode = parentNode;
            m_values = values;
            ViewNode = new TreeListViewNode(this) { Text = GetDisplayText(0) };
            Nodes = new TreeListNodes(treeList, this, ViewNode.Nodes);
        }

        public TreeList TreeList { get; }

        public TreeListNodes Nodes { get; }

        public object Tag { get; set; }

        public int ImageIndex
        {
            get => m_imageIndex;
            set
            {
                m_imageIndex = value;
                ViewNode.ImageIndex = value;
            }
        }

        public int SelectImageIndex
        {
            get => m_selectImageIndex;
            set
            {
                m_selectImageIndex = value;
                ViewNode.SelectedImageIndex = value;
            }
        }

        internal TreeListViewNode ViewNode { get; }

        /// <summary>
        /// Set while the node belongs to a collection; cleared when it is removed.
        /// </summary>
        internal TreeListNodes Owner { get; set; }

        internal bool IsAttached => Owner != null && (m_parentNode == null || m_parentNode.IsAttached);

        /// <summary>
        /// The value of the column at that index as text; empty for a null value or a column the
        /// node has no value for.
        /// </summary>
        public string GetDisplayText(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= m_values.Length || m_values[columnIndex] == null)
                return string.Empty;
            return m_values[columnIndex].ToString();
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeList m_treeList;
        private readonly TreeListNode m_ownerNode;
        private readonly TreeNodeCollection m_viewNodes;
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode ownerNode, TreeNodeCollection viewNodes)
        {
            m_treeList = treeList;
            m_ownerNode = ownerNode;
            m_viewNodes = viewNodes;
        }

        public void Clear()
        {
            m_treeList.RemoveNodes(() =>
            {
                foreach (var node in m_nodes)
                    node.Owner = null;
                m_nodes.Clear();
                m_viewNodes.Clear();
            }, m_ownerNode);
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return m_nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal TreeListNode Append(object[] values)
        {
            var node = new TreeListNode(m_treeList, m_ownerNode, values) { Owner = this };
            m_nodes.Add(node);
            m_viewNodes.Add(node.ViewNode);
            return node;
        }
    }

    /// <summary>
    /// The tree view node of a tree list node.
    /// </summary>
    internal class TreeListViewNode : TreeNode
    {
        public TreeListViewNode(TreeListNode owner)
        {
            Owner = owner;
        }

        public TreeListNode Owner { get; }
    }
}
