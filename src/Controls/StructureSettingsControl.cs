/*
 * Edits the structure settings of an import rule. The rule feeds a binding source for the check
 * boxes and the auto-index editor, while two check boxes sharing radio group 1 choose between
 * tree-based and ELO-index-based structures. Checking one writes StructuresMode back to the rule
 * and enables only its editors. The archive button opens an IX connection once, raising the
 * background-task events around it, lets the user pick a folder and merges that path into the
 * rule's structure tree. DataSource must be set before any handler runs, since they all use the
 * rule directly.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls {

    public partial class StructureSettingsControl : TaggedUserControl, IDataSourceControl, IBackgroundTaskControl {

        private ImportRule m_dataSource = null;
        private ELOIXWrapper m_ixWrapper = null;
        /// <summary>
        /// Set after the first connection attempt, so a null wrapper is cached too and later calls
        /// neither reconnect nor raise the task events again.
        /// </summary>
        private bool m_ixQueried = false;
        private string m_maskName = string.Empty;

        public event BackgroundTaskHandler BackgroundTaskStarted;
        public event EventHandler BackgroundTaskFinished;

        private ELOIXWrapper getIxWrapper() {

            if (!m_ixQueried && m_ixWrapper == null) {
                if (BackgroundTaskStarted != null)
                    BackgroundTaskStarted(this, "Establishing ELOIX connection...");
                ELOIXConfig cfg = (ELOIXConfig)
                    Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"];
                // If this throws, the flag stays false and the next call tries again.
                m_ixWrapper = IXConnectionManager.GetByIXConfig(cfg);
                m_ixQueried = true;
                if (BackgroundTaskFinished != null)
                    BackgroundTaskFinished(this, new EventArgs());
            }

            return m_ixWrapper;

        }

        public StructureSettingsControl()
            : base() {
            InitializeComponent();
            Caption = "Structures";
            Description = "Structures";
        }

        public object DataSource {
            get { return m_dataSource; }
            set {
                m_dataSource = (ImportRule)value;
                importRuleBindingSource.DataSource = value;
                structureTreeControl1.DataSource = m_dataSource;
                // Only these two modes check a box; checking one fires its CheckedChanged handler,
                // which writes the same mode back and calls refreshLocks. Any other mode leaves
                // both boxes unchecked and the locks untouched.
                if (m_dataSource.StructuresMode == StructuresMode.StructureFromTree)
                    chkUseStructureTree.Checked = true;
                if (m_dataSource.StructuresMode == StructuresMode.StructureFromELOIndex)
                    chkUseELOIndex.Checked = true;
            }
        }

        private void chkUseStructureTree_CheckedChanged(object sender, EventArgs e) {
            // Runs for the box being cleared as well, so only the checked box sets the mode, while
            // the locks are refreshed either way.
            if (chkUseStructureTree.Checked)
                m_dataSource.StructuresMode = StructuresMode.StructureFromTree;
            refreshLocks();
        }

        private void chkUseELOIndex_CheckedChanged(object sender, EventArgs e) {
            if (chkUseELOIndex.Checked)
                m_dataSource.StructuresMode = StructuresMode.StructureFromELOIndex;
            refreshLocks();
        }

        private void refreshLocks() {
            // The tree and its archive button follow the tree box; the auto-index panel follows
            // the index box.
            structureTreeControl1.Enabled = chkUseStructureTree.Checked;
            cmdAddFromArchive.Enabled = chkUseStructureTree.Checked;
            panelControl1.Enabled = chkUseELOIndex.Checked;
        }

        private void cmdAddFromArchive_Click(object sender, EventArgs e) {

            try {

                ECMCommander.Interfaces.AppEngine.IXWrapper = getIxWrapper();

                using (ECMCommander.UI.ArchiveBrowserDialog dlg = new ECMCommander.UI.ArchiveBrowserDialog()) {
                    Repository repository = (Repository)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["Repository"];
                    dlg.DropZoneMode = false;
                    dlg.ShowDocuments = false;
                    dlg.FolderMaskID = repository.FolderMaskId;

                    if (dlg.ShowDialog() == DialogResult.OK) {
                        string path = dlg.SelectedArcPath;
                        if (!string.IsNullOrEmpty(path)) {
                            string[] parts = path.Split(new string[] { ELOIXWrapper.ELODelimiter }, StringSplitOptions.None);
                            ElementCollection collection = m_dataSource.StructureTree;
                            Element item;
                            // The first segment is skipped. For parts {p0, "A", "B"}, 'A' is found
                            // or added at top level, then 'B' under it, leaving collection as B's
                            // children.
                            for (int i = 1; i < parts.Length; i++) {
                                // NOTE: we need our own delimiter, so we don't run into collisions with
                                // actual folder names
                                string part = "'" + parts[i] + "'";
                                item = collection.FindByValue(part);
                                if (item == null) {
                                    item = new Element();
                                    item.Value = part;
                                    collection.Add(item);
                                }
                                collection = item.Children;
                            }
                            // An existing StructureMap or DocumentMap under the last path element
                            // is reused, so repeating a selection adds no second leaf.
                            item = collection.Parent.FindByType(ElementType.StructureMap);
                            if (item == null)
                                item = collection.Parent.FindByType(ElementType.DocumentMap);
                            if (item == null) {
                                item = new Element();
                                // A DocumentMap is added only when the tree has no document yet;
                                // otherwise the new leaf is a StructureMap.
                                if (!m_dataSource.StructureTree.HasDocument())
                                    item.Type = ElementType.DocumentMap;
                                else
                                    item.Type = ElementType.StructureMap;
                                collection.Add(item);
                            }
                            // Reassigned so the tree control shows the elements just added.
                            structureTreeControl1.DataSource = m_dataSource.StructureTree;
                        }
                    }
                }

            } catch (Exception ex) {
                // Catches failures from the connection, the dialog and the tree merge alike.
                MessageBox.Show("Error while getting IndexServer connection:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void txtELOAutoIndex_ButtonPressed(object sender, ButtonPressedEventArgs e) {

            if (e.Button.Tag is string) {
                string cmd = (string)e.Button.Tag;

                // Only a button tagged "reset" does anything here.
                if (cmd == "reset") {
                    if (MessageBox.Show("Do you want to reset the Index to the default of the keywording form?", "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        m_dataSource.ELOAutoIndex = null;
                }

            }

        }

    }
}
