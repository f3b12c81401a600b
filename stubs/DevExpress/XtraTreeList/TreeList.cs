// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTreeList): the tree list, a
// System.Windows.Forms TreeView whose nodes show their first column value.
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }

        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>
    /// Selecting a node in the tree view focuses it. As in DevExpress, the first node appended to an
    /// empty list is focused, and removing the focused node moves the focus to the parent of the
    /// cleared nodes; every change of FocusedNode raises FocusedNodeChanged.
    /// </summary>
    public class TreeList : Control
    {
        private readonly TreeView m_treeView;
        private readonly TreeListNodes m_nodes;
        private object m_selectImageList;
        private TreeListNode m_focusedNode;
        private bool m_syncingView;

        public TreeList()
        {
            m_treeView = new TreeView
            {
                Dock = DockStyle.Fill,
                HideSelection = false,
            };
            m_treeView.AfterSelect += OnTreeViewAfterSelect;
            Controls.Add(m_treeView);
            m_nodes = new TreeListNodes(this, null, m_treeView.Nodes);
        }

        public TreeListNodes Nodes => m_nodes;

        /// <summary>
        /// The images of the nodes' ImageIndex and SelectImageIndex; an ImageList is shown.
        /// </summary>
        public object SelectImageList
        {
            get => m_selectImageList;
            set
            {
                m_selectImageList = value;
                m_treeView.ImageList = value as ImageList;
            }
        }

        public TreeListNode FocusedNode
        {
            get => m_focusedNode;
            set => SetFocusedNode(value);
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        /// <summary>
        /// nodeData is the array of column values, or a single value for the first column; a null
        /// parentNode appends at the top level.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var values = nodeData as object[] ?? new[] { nodeData };
            var nodes = parentNode == null ? m_nodes : parentNode.Nodes;
            var node = nodes.Append(values);
            if (m_focusedNode == null)
                SetFocusedNode(node);
            return node;
        }

        public void ExpandAll()
        {
            m_treeView.ExpandAll();
        }

        /// <summary>
        /// Runs the removal with the view's own selection changes ignored, then moves the focus off
        /// a removed node.
        /// </summary>
        internal void RemoveNodes(Action remove, TreeListNode owner)
        {
            m_syncingView = true;
            try
            {
                remove();
            }
            finally
            {
                m_syncingView = false;
            }
            if (m_focusedNode != null && !m_focusedNode.IsAttached)
                SetFocusedNode(owner);
        }

        private void SetFocusedNode(TreeListNode node)
        {
            if (node != null && (node.TreeList != this || !node.IsAttached))
                return;
            if (node == m_focusedNode)
                return;
            var oldNode = m_focusedNode;
            m_focusedNode = node;
            m_syncingView = true;
            try
            {
                m_treeView.SelectedNode = node?.ViewNode;
            }
            finally
            {
                m_syncingView = false;
            }
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oldNode, node));
        }

        private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_syncingView)
                return;
            var node = (e.Node as TreeListViewNode)?.Owner;
            if (node != null)
                SetFocusedNode(node);
        }
    }
}
