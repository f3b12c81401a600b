/*
 * Shows one "XML import" group whose editors are bound through a BindingSource to the object set
 * as DataSource. The import-folder button opens a folder browser that starts at the current value.
 * The rule-file button and the Edit button act only when the bound object is an XMLImportAction,
 * and they call the action's own SelectImportRules and EditImportRules. The meta-format lookup
 * lists the formats of the ServerConfig instance's FormatRegistry as they are when the control is
 * built.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    /// <summary>
    /// The editor of an XML import action: the folder and file masks of the meta documents, the
    /// import-rules file (chosen with a file dialog and edited in the rule manager) and the meta
    /// document format. Every editor writes its edit into the action at once.
    /// </summary>
    public sealed class XMLImportActionControl : XtraUserControl, IDataSourceControl
    {
        /// <summary>
        /// Shared by every editor below; the action set through DataSource is swapped here.
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();
        private readonly LayoutControl m_layout = new LayoutControl();

        public XMLImportActionControl()
        {
            MinimumSize = new Size(480, 200);
            Size = MinimumSize;
            m_layout.Dock = DockStyle.Fill;
            Controls.Add(m_layout);
            LayoutControlGroup group = m_layout.Root.AddGroup();
            group.Text = "XML import";

            var importDir = new ButtonEdit();
            // The prompt is shown only while the value is empty.
            importDir.Properties.NullValuePrompt = "[The job's folder]";
            importDir.ButtonClick += (_a, _e) =>
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    // Convert.ToString turns a null EditValue into an empty string, so the dialog
                    // starts with no folder selected.
                    dlg.SelectedPath = Convert.ToString(importDir.EditValue);
                    // The new path reaches the action through the editor's OnPropertyChanged
                    // binding. Cancel leaves the value unchanged.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        importDir.EditValue = dlg.SelectedPath;
                }
            };
            AddEditor(group, "Import folder", importDir, nameof(XMLImportAction.ImportDir));
            AddEditor(group, "File masks", new TextEdit(), nameof(XMLImportAction.Extensions));

            var rules = new ButtonEdit();
            rules.ButtonClick += (_a, _e) =>
            {
                if (m_bindingSource.DataSource is XMLImportAction action)
                {
                    action.SelectImportRules();
                    // SelectImportRules may change the action directly, bypassing the bindings, so
                    // ResetBindings(false) makes every editor read its value again.
                    m_bindingSource.ResetBindings(false);
                }
            };
            AddEditor(group, "Import rule file", rules, nameof(XMLImportAction.ImportRulesFile));
            var editRules = new SimpleButton { Text = "Edit import rules..." };
            editRules.Click += (_a, _e) =>
            {
                if (m_bindingSource.DataSource is XMLImportAction action)
                    action.EditImportRules();
            };
            // The button gets an empty, hidden caption so it has no label beside it.
            group.AddItem(string.Empty, editRules).TextVisible = false;

            var metaFormat = new LookUpEdit();
            metaFormat.Properties.DataSource = ServerConfig.GetInstance().FormatRegistry.Formats;
            metaFormat.Properties.DisplayMember = "Caption";
            // The lookup shows each format's Caption and stores its Id in MetaFormatId. NullText
            // is shown while no format is chosen.
            metaFormat.Properties.ValueMember = "Id";
            metaFormat.Properties.NullText = "[Internal XML meta format]";
            AddEditor(group, "Meta format", metaFormat, nameof(XMLImportAction.MetaFormatId));
        }

        public object DataSource
        {
            get => m_bindingSource.DataSource;
            set => m_bindingSource.DataSource = value;
        }

        /// <summary>
        /// Binds with formatting, writing each change into the action as it happens.
        /// </summary>
        private void AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName)
        {
            m_layout.Controls.Add(editor);
            editor.DataBindings.Add("EditValue", m_bindingSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            group.AddItem(caption, editor);
        }
    }
}
