/*
 * Edits the CSV data import of an ImportRule. The DataSource setter keeps the rule and points the
 * BindingSource at the rule's CSVDataImportSettings, so the editors bind to the settings object
 * and not to the rule. Each editor writes its change back as it happens. The file button runs
 * SelectFile, which sets FileName on the settings directly and then makes the editors read it
 * again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The "Data-Import" tab of an import rule: its CSV data import (ImportRule.CSVDataImportSettings).
    /// </summary>
    public class CSVDataImportControl : TaggedUserControl, IDataSourceControl
    {
        private readonly BindingSource m_bindingSource = new BindingSource();
        private readonly LayoutControl m_layout = new LayoutControl();
        /// <summary>
        /// Kept so that the DataSource getter returns the rule while the binding source holds only
        /// its settings.
        /// </summary>
        private ImportRule m_importRule;

        public CSVDataImportControl()
        {
            Caption = "Edit data import";
            Description = "Data-Import";
            MinimumSize = new Size(500, 260);
            Size = MinimumSize;
            m_layout.Dock = DockStyle.Fill;
            Controls.Add(m_layout);
            LayoutControlGroup root = m_layout.Root;
            root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            root.GroupBordersVisible = false;

            AddEditor(root, "Use CSV data import", new CheckEdit(), nameof(CSVDataImportSettings.UseDataImport));
            var fileName = new ButtonEdit();
            fileName.ButtonClick += (_s, _e) => SelectFile();
            AddEditor(root, "CSV file", fileName, nameof(CSVDataImportSettings.FileName));
            AddEditor(root, "Delimiter", new TextEdit(), nameof(CSVDataImportSettings.Delimiter));
            AddEditor(root, "First line holds column names", new CheckEdit(), nameof(CSVDataImportSettings.HasHeader));
            AddEditor(root, "Key column", new TextEdit(), nameof(CSVDataImportSettings.KeyColumn));
            var keyExpression = new TextEdit();
            // The prompt shows a sample expression only while the field is empty.
            keyExpression.Properties.NullValuePrompt = "{Invoice.Number}";
            AddEditor(root, "Key expression", keyExpression, nameof(CSVDataImportSettings.KeyExpression));
        }

        public object DataSource
        {
            get { return m_importRule; }
            set
            {
                // Any value that is not an ImportRule becomes null, and then the editors lose
                // their data source.
                m_importRule = value as ImportRule;
                m_bindingSource.DataSource = m_importRule == null ? null : (object)m_importRule.CSVDataImportSettings;
            }
        }

        private void AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName)
        {
            m_layout.Controls.Add(editor);
            editor.DataBindings.Add("EditValue", m_bindingSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            group.AddItem(caption, editor);
        }

        /// <summary>
        /// A file inside the configuration folder is stored relative to it.
        /// </summary>
        private void SelectFile()
        {
            // Works on whatever settings object the binding source holds; with none bound, the
            // button does nothing.
            var settings = m_bindingSource.DataSource as CSVDataImportSettings;
            if (settings == null)
                return;

            string configDir = Path.GetDirectoryName(ServerConfig.GetInstance().FileName ?? string.Empty);
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "CSV files (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*";
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;

                string file = ofd.FileName;
                // The separator is appended so that a sibling folder does not match. With
                // configDir C:\Cfg, C:\cfg\data\a.csv matches regardless of case and becomes
                // data\a.csv, but C:\Cfg2\a.csv stays absolute. The +1 drops the separator.
                if (!string.IsNullOrEmpty(configDir) && file.StartsWith(configDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    file = file.Substring(configDir.Length + 1);
                settings.FileName = file;
                // FileName was set on the object itself and not through the editor, so the current
                // item is reread to show it.
                m_bindingSource.ResetCurrentItem();
            }
        }
    }
}
