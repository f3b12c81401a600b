// Stand-in for ECMCommander, the vendor's ELO archive explorer (stubs/Elo): a plain dialog that
// lists the archive folders of AppEngine.IXWrapper's repository in a tree and returns the chosen
// folder's archive path.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using ECMCommander.Interfaces;
using Elo.StandIn;

namespace ECMCommander.UI
{
    public class ArchiveBrowserDialog : Form
    {
        private readonly TreeView m_tree;
        private readonly Label m_lblMessage;
        private readonly Button m_btnOk;
        private readonly Button m_btnCancel;
        private string m_selectedPath;

        public ArchiveBrowserDialog()
        {
            m_tree = new TreeView();
            m_lblMessage = new Label();
            m_btnOk = new Button();
            m_btnCancel = new Button();

            Text = "Select archive folder";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(480, 520);
            MinimumSize = new Size(320, 300);

            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            m_tree.AfterSelect += (sender, e) =>
            {
                m_selectedPath = IsFolder(e.Node) ? (string)e.Node.Tag : null;
                m_btnOk.Enabled = m_selectedPath != null;
            };
            m_tree.NodeMouseDoubleClick += (sender, e) =>
            {
                if (IsFolder(e.Node))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };

            m_lblMessage.Dock = DockStyle.Top;
            m_lblMessage.AutoSize = false;
            m_lblMessage.Height = 24;
            m_lblMessage.Visible = false;

            m_btnOk.Text = "OK";
            m_btnOk.DialogResult = DialogResult.OK;
            m_btnOk.Enabled = false;
            m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnOk.Size = new Size(90, 28);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnCancel.Size = new Size(90, 28);

            Panel bottomPanel = new Panel() { Dock = DockStyle.Bottom, Height = 44 };
            m_btnOk.Location = new Point(bottomPanel.Width - 200, 8);
            m_btnCancel.Location = new Point(bottomPanel.Width - 100, 8);
            bottomPanel.Controls.Add(m_btnOk);
            bottomPanel.Controls.Add(m_btnCancel);

            Controls.Add(m_tree);
            Controls.Add(m_lblMessage);
            Controls.Add(bottomPanel);

            AcceptButton = m_btnOk;
            CancelButton = m_btnCancel;
        }

        /// <summary>
        /// In ECMCommander the browser can serve as a drop target for files; this stand-in only
        /// browses.
        /// </summary>
        public bool DropZoneMode { get; set; }

        /// <summary>
        /// Lists the documents of each folder too (they cannot be chosen).
        /// </summary>
        public bool ShowDocuments { get; set; }

        /// <summary>
        /// The mask new folders get; this stand-in creates no folders.
        /// </summary>
        public string FolderMaskID { get; set; }

        /// <summary>
        /// The chosen folder as an archive path starting with the delimiter, e.g. "¶Invoices¶2024";
        /// null when nothing was chosen.
        /// </summary>
        public string SelectedArcPath
        {
            get { return DialogResult == DialogResult.OK ? m_selectedPath : null; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadFolders();
        }

        /// <summary>
        /// Fills the tree from the session's repository; without a session, or when reading
        /// fails, it says so above the empty tree.
        /// </summary>
        internal void LoadFolders()
        {
            m_tree.BeginUpdate();
            try
            {
                m_tree.Nodes.Clear();
                m_selectedPath = null;
                m_btnOk.Enabled = false;
                ELOIXWrapper wrapper = AppEngine.IXWrapper;
                if (wrapper == null || !wrapper.IsConnected())
                {
                    ShowMessage("No index server connection.");
                    return;
                }

                List<FolderData> folders = wrapper.Connection.Data.Folders;
                AddFolders(m_tree.Nodes, folders, string.Empty);
                ShowMessage(folders.Count == 0 ? "The archive has no folders." : null);
            }
            catch (Exception ex)
            {
                ShowMessage("Error while reading the archive: " + ex.Message);
            }
            finally
            {
                m_tree.EndUpdate();
            }
        }

        internal TreeView Tree
        {
            get { return m_tree; }
        }

        private void AddFolders(TreeNodeCollection nodes, List<FolderData> folders, string parentPath)
        {
            foreach (FolderData folder in folders ?? new List<FolderData>())
            {
                string path = parentPath + ELOIXWrapper.ELODelimiter + folder.Name;
                TreeNode node = nodes.Add(folder.Name);
                node.Tag = path;
                AddFolders(node.Nodes, folder.Folders, path);

                if (ShowDocuments)
                {
                    foreach (string document in folder.Documents ?? new List<string>())
                        node.Nodes.Add(document).ForeColor = SystemColors.GrayText;
                }
            }
        }

        private void ShowMessage(string message)
        {
            m_lblMessage.Text = message ?? string.Empty;
            m_lblMessage.Visible = !string.IsNullOrEmpty(message);
        }

        private static bool IsFolder(TreeNode node)
        {
            return node != null && node.Tag is string;
        }
    }
}
