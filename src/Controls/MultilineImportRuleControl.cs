using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belveza.Forms.Attributes;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The rules of an import action's rules file, one rule per line, edited in place (name,
    /// masks, short name and date expressions); new rules are typed into the last row, Del
    /// removes the selected ones. Hosted in a ModalDialog, it writes the file when the dialog
    /// closes with OK. The file is found as in Extensions.SelectImportRulesFile (relative to the
    /// configuration folder unless rooted); a missing file is created on OK.
    /// </summary>
    public class MultilineImportRuleControl : XtraUserControl, IDataSourceControl, IModalDialogControl
    {
        private readonly GridControl m_gcRules = new GridControl();
        private readonly GridView m_gvRules = new GridView();
        private readonly ImportRulesDefFile m_rulesFile;

        /// <summary>
        /// OkEnabled is fixed once the file is loaded, so this never fires.
        /// </summary>
        public event EventHandler OkEnabledChanged
        {
            add { }
            remove { }
        }

        public MultilineImportRuleControl(IImportRuleAction ruleAction)
        {
            Size = new Size(760, 400);
            m_gcRules.MainView = m_gvRules;
            m_gcRules.Dock = DockStyle.Fill;
            m_gvRules.OptionsView.ShowGroupPanel = false;
            m_gvRules.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_gvRules.OptionsSelection.MultiSelect = true;
            m_gvRules.Columns.AddVisible(nameof(ImportRule.DisplayName), "Name");
            m_gvRules.Columns.AddVisible(nameof(ImportRule.DocType), "Document type");
            m_gvRules.Columns.AddVisible(nameof(ImportRule.ChildDocType), "Child document type");
            m_gvRules.Columns.AddVisible(nameof(ImportRule.ShortName), "Short name");
            m_gvRules.Columns.AddVisible(nameof(ImportRule.XDate), "Document date");
            m_gvRules.KeyDown += (_s, e) =>
            {
                if (e.KeyCode == Keys.Delete && !m_gvRules.IsEditing
                    && XtraMessageBox.Show("Do you want to delete the selected rules?", "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    m_gvRules.DeleteSelectedRows();
            };
            Controls.Add(m_gcRules);

            string fileName = GetRulesFilePath(ruleAction);
            try
            {
                m_rulesFile = File.Exists(fileName) ? ImportRulesDefFile.FromFile(fileName) : new ImportRulesDefFile { FileName = fileName };
            }
            catch (Exception ex)
            {
                // An unreadable file is never overwritten: nothing is shown and OK stays disabled.
                XtraMessageBox.Show("Error while loading Import-Rule definition file:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            m_gcRules.DataSource = m_rulesFile?.ImportRules;
        }

        public object DataSource
        {
            get { return m_gcRules.DataSource; }
            set { m_gcRules.DataSource = value; }
        }

        public bool OkEnabled
        {
            get { return m_rulesFile != null; }
        }

        public bool OnDialogClose(ref DialogResult result)
        {
            if (result != DialogResult.OK || m_rulesFile == null)
                return true;

            m_gvRules.CloseEditor();
            m_gvRules.UpdateCurrentRow();
            try
            {
                m_rulesFile.Save();
                return true;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error while saving Import-Rule definition file:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private static string GetRulesFilePath(IImportRuleAction ruleAction)
        {
            string fileName = ruleAction.ImportRulesFile ?? string.Empty;
            if (Path.IsPathRooted(fileName))
                return fileName;

            string configFile = ServerConfig.GetInstance()?.FileName;
            string configDir = string.IsNullOrEmpty(configFile) ? Environment.CurrentDirectory : Path.GetDirectoryName(Path.GetFullPath(configFile));
            return Path.Combine(configDir, fileName);
        }
    }
}
