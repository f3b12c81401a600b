/*
 * Edits a MigrationExportAction on a DevExpress layout form and keeps a live JSON preview of its
 * profile. Two binding sources split the work: m_actionSource binds the action itself (its data
 * source name), while m_profileSource binds the scalar profile fields such as job ID, ranges and
 * include flags. Document masks, map domains and metadata are not bound; their handlers parse the
 * editor contents and write them into the profile directly, then reserialise it into the read-only
 * preview. The DataSource setter fills every editor with m_loading raised, so those handlers do
 * not write back while a load is in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Newtonsoft.Json;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    public sealed class MigrationExportActionControl : XtraUserControl, IDataSourceControl
    {
        /// <summary>
        /// One editable grid row; CommitMetadata turns the rows into the profile's MetaData
        /// dictionary.
        /// </summary>
        private sealed class MetadataEntry
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// The edited action, or null when DataSource was given anything other than a
        /// MigrationExportAction; the write-back handlers and RefreshJson do nothing while it is
        /// null.
        /// </summary>
        private MigrationExportAction m_action;
        /// <summary>
        /// True only inside the DataSource setter, so the Text and list changes made there are not
        /// read back into the profile being loaded.
        /// </summary>
        private bool m_loading;

        private readonly BindingSource m_profileSource = new BindingSource();
        private readonly BindingSource m_actionSource = new BindingSource();
        private readonly BindingList<MetadataEntry> m_metadata = new BindingList<MetadataEntry>();
        private readonly LayoutControl m_layout = new LayoutControl();
        private readonly MemoEdit m_docMasks = new MemoEdit();
        private readonly MemoEdit m_mapDomains = new MemoEdit();
        private readonly MemoEdit m_jsonPreview = new MemoEdit();
        private readonly GridControl m_metadataGrid = new GridControl();
        private readonly GridView m_metadataView = new GridView();

        public MigrationExportActionControl()
        {
            MinimumSize = new System.Drawing.Size(700, 720);
            Size = MinimumSize;

            m_layout.Dock = DockStyle.Fill;
            Controls.Add(m_layout);

            LayoutControlGroup root = m_layout.Root;
            root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            root.GroupBordersVisible = false;

            LayoutControlGroup connection = root.AddGroup();
            connection.Text = "Migration database connection";
            LookUpEdit dataSource = new LookUpEdit();
            // The lookup stores the data source's name (ValueMember), so the action's DataSource
            // property holds a name, not the object.
            dataSource.Properties.DataSource = ServerConfig.GetInstance().DataSources;
            dataSource.Properties.DisplayMember = "Name";
            dataSource.Properties.ValueMember = "Name";
            dataSource.Properties.NullText = "Select a configured JDBC data source";
            dataSource.Properties.ShowHeader = false;
            dataSource.DataBindings.Add("EditValue", m_actionSource, "DataSource", true, DataSourceUpdateMode.OnPropertyChanged);
            m_layout.Controls.Add(dataSource);
            connection.AddItem("Data source", dataSource);

            SimpleButton testConnection = new SimpleButton
            {
                Text = "Test database connection..."
            };
            // Reads the lookup's current value rather than the bound property and matches
            // case-insensitively, so "Main" finds a source named "MAIN".
            testConnection.Click += delegate
            {
                string name = Convert.ToString(dataSource.EditValue);
                DataSource selected = ServerConfig.GetInstance().DataSources.FirstOrDefault(
                    delegate(DataSource item) { return string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase); });
                if (selected == null)
                {
                    XtraMessageBox.Show("Select a configured JDBC data source first.", "Migration Exporter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                JDBCHelper.TestConnection(selected);
            };
            m_layout.Controls.Add(testConnection);
            connection.AddItem(string.Empty, testConnection);

            LayoutControlGroup scalar = root.AddGroup();
            scalar.Text = "Migration job and output";
            AddEditor(scalar, "Migration job ID", new TextEdit(), "MigrationJobId");
            AddEditor(scalar, "Output file name", new TextEdit(), "OutputFileName");
            // A minimum of 1 keeps the step and the file count from going below 1.
            AddInteger(scalar, "Export step", "ExportStep", 1);
            AddInteger(scalar, "Maximum export files", "MaxExportFiles", 1);

            LayoutControlGroup range = root.AddGroup();
            range.Text = "Object and timestamp range";
            // These range fields accept null (a cleared editor) or any value from 0 to
            // int.MaxValue.
            AddNullableInteger(range, "Minimum object ID", "MinObjId");
            AddNullableInteger(range, "Maximum object ID", "MaxObjId");
            AddEditor(range, "Minimum timestamp", new TextEdit(), "MinTStamp");
            AddEditor(range, "Maximum timestamp", new TextEdit(), "MaxTStamp");

            LayoutControlGroup includes = root.AddGroup();
            includes.Text = "Included content";
            AddCheck(includes, "Include relations", "IncludeRelation");
            AddCheck(includes, "Include archive paths", "IncludeArcPath");
            AddCheck(includes, "Include document history", "IncludeDocHistory");
            AddCheck(includes, "Include ELO DM documents", "IncludeEloDmDocs");
            AddCheck(includes, "Include report", "IncludeReport");
            AddCheck(includes, "Include document files", "IncludeDocumentContent");
            AddCheck(includes, "Include schema (docmasks, masklines, aspects)", "IncludeSchema");

            m_docMasks.Properties.NullValuePrompt = "One mask per line; empty includes all masks";
            AddUnboundMemo(includes, "Document masks", m_docMasks, 85);
            // Rewrites the whole DocMasks array from the memo on every edit; blank text becomes
            // null, see ReadLines.
            m_docMasks.EditValueChanged += delegate
            {
                if (!m_loading && m_action != null)
                {
                    m_action.Profile.DocMasks = ReadLines(m_docMasks.Text);
                    RefreshJson();
                }
            };

            m_mapDomains.Properties.NullValuePrompt = "One map domain per line";
            AddUnboundMemo(includes, "Map domains", m_mapDomains, 85);
            m_mapDomains.EditValueChanged += delegate
            {
                if (!m_loading && m_action != null)
                {
                    m_action.Profile.MapDomains = ReadLines(m_mapDomains.Text);
                    RefreshJson();
                }
            };

            LayoutControlGroup metadataGroup = root.AddGroup();
            metadataGroup.Text = "Metadata";
            m_metadataGrid.MainView = m_metadataView;
            m_metadataGrid.DataSource = m_metadata;
            m_metadataView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_metadataView.OptionsView.ShowGroupPanel = false;
            m_metadataView.Columns.AddVisible("Name", "Name");
            m_metadataView.Columns.AddVisible("Value", "Value");
            // New rows are typed into the bottom new-item row; the non-negative row handle check
            // keeps Delete from acting on that row, whose handle is negative.
            m_metadataView.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Delete && m_metadataView.FocusedRowHandle >= 0)
                {
                    m_metadataView.DeleteRow(m_metadataView.FocusedRowHandle);
                    e.Handled = true;
                }
            };
            AddControl(metadataGroup, "Metadata values", m_metadataGrid, 155);
            // Clear and Add in the DataSource setter also raise ListChanged; the m_loading check
            // drops those so the profile is not rebuilt from a half-filled list.
            m_metadata.ListChanged += delegate { if (!m_loading) CommitMetadata(); };
            m_metadataView.CellValueChanged += delegate { CommitMetadata(); };

            LayoutControlGroup previewGroup = root.AddGroup();
            previewGroup.Text = "Generated action profile JSON";
            m_jsonPreview.Properties.ReadOnly = true;
            m_jsonPreview.Properties.WordWrap = false;
            AddUnboundMemo(previewGroup, "JSON", m_jsonPreview, 100);

            // Refreshes the preview after the profile binding source completes a transfer between
            // an editor and the profile.
            m_profileSource.BindingComplete += delegate { RefreshJson(); };
        }

        public object DataSource
        {
            get { return m_action; }
            set
            {
                // The flag is cleared in finally so a failed load cannot leave every handler
                // muted, and the preview is rebuilt once at the end instead of once per field.
                m_loading = true;
                try
                {
                    m_action = value as MigrationExportAction;
                    // With no action, the editors bind to new objects so they stay usable, but
                    // nothing entered is kept and RefreshJson shows nothing.
                    m_actionSource.DataSource = m_action ?? new MigrationExportAction();
                    m_profileSource.DataSource = (m_action != null && m_action.Profile != null) ? m_action.Profile : new MigrationProfile();
                    m_docMasks.Text = WriteLines((m_action != null) ? m_action.Profile.DocMasks : null);
                    m_mapDomains.Text = WriteLines((m_action != null) ? m_action.Profile.MapDomains : null);
                    // The grid holds copies of the dictionary entries; edits reach the profile
                    // only through CommitMetadata.
                    m_metadata.Clear();
                    if (m_action != null && m_action.Profile.MetaData != null)
                    {
                        foreach (KeyValuePair<string, string> pair in m_action.Profile.MetaData)
                            m_metadata.Add(new MetadataEntry { Name = pair.Key, Value = pair.Value });
                    }
                }
                finally
                {
                    m_loading = false;
                    RefreshJson();
                }
            }
        }

        /// <summary>
        /// A cell still open in its editor is not yet in m_metadata; closing the editor and posting
        /// the row first lets CommitMetadata see the last typed value.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            m_metadataView.CloseEditor();
            m_metadataView.UpdateCurrentRow();
            CommitMetadata();
            base.OnValidated(e);
        }

        private void AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName, int height = 0)
        {
            m_layout.Controls.Add(editor);
            editor.DataBindings.Add("EditValue", m_profileSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            // The refresh is queued with BeginInvoke so it runs after the current change event has
            // finished, not in the middle of it.
            editor.EditValueChanged += delegate { if (!m_loading) BeginInvoke(new System.Action(RefreshJson)); };
            LayoutControlItem item = group.AddItem(caption, editor);
            SetHeight(item, height);
        }

        private void AddInteger(LayoutControlGroup group, string caption, string propertyName, int minimum)
        {
            SpinEdit editor = new SpinEdit();
            editor.Properties.IsFloatValue = false;
            editor.Properties.MinValue = minimum;
            editor.Properties.MaxValue = int.MaxValue;
            AddEditor(group, caption, editor, propertyName);
        }

        private void AddNullableInteger(LayoutControlGroup group, string caption, string propertyName)
        {
            SpinEdit editor = new SpinEdit();
            editor.Properties.IsFloatValue = false;
            editor.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            editor.Properties.MinValue = 0;
            editor.Properties.MaxValue = int.MaxValue;
            AddEditor(group, caption, editor, propertyName);
        }

        private void AddCheck(LayoutControlGroup group, string caption, string propertyName)
        {
            CheckEdit editor = new CheckEdit { Text = caption };
            AddEditor(group, string.Empty, editor, propertyName);
        }

        private void AddUnboundMemo(LayoutControlGroup group, string caption, MemoEdit editor, int height)
        {
            m_layout.Controls.Add(editor);
            LayoutControlItem item = group.AddItem(caption, editor);
            SetHeight(item, height);
        }

        private void AddControl(LayoutControlGroup group, string caption, Control control, int height)
        {
            m_layout.Controls.Add(control);
            LayoutControlItem item = group.AddItem(caption, control);
            SetHeight(item, height);
        }

        /// <summary>
        /// A height of 0 or less keeps the default sizing; otherwise equal min and max heights fix
        /// the height, with a minimum width of 350 and a max width of 0, which the layout treats as
        /// unlimited.
        /// </summary>
        private static void SetHeight(LayoutControlItem item, int height)
        {
            if (height <= 0)
                return;

            item.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            item.MinSize = new System.Drawing.Size(350, height);
            item.MaxSize = new System.Drawing.Size(0, height);
        }

        /// <summary>
        /// Rebuilds the whole dictionary each time: rows with blank names are skipped, names are
        /// trimmed and compared case-insensitively, and a later duplicate overwrites the earlier
        /// value. Rows "Owner"="a" then " owner "="b" give one entry under key "Owner" with value
        /// "b"; values are not trimmed.
        /// </summary>
        private void CommitMetadata()
        {
            if (m_loading || m_action == null)
                return;

            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (MetadataEntry entry in m_metadata.Where(delegate(MetadataEntry item) { return !string.IsNullOrWhiteSpace(item.Name); }))
                values[entry.Name.Trim()] = entry.Value;

            m_action.Profile.MetaData = values;
            RefreshJson();
        }

        /// <summary>
        /// Nulls are omitted, so a property such as DocMasks that ReadLines set to null is left out
        /// of the preview entirely.
        /// </summary>
        private void RefreshJson()
        {
            if (IsDisposed || m_action == null)
                return;

            m_jsonPreview.Text = JsonConvert.SerializeObject(m_action.Profile, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }

        /// <summary>
        /// Splits on any line ending ("\r\n" comes first so it counts as one break), trims lines,
        /// drops empty ones and removes case-insensitive duplicates keeping the first. "A\n a
        /// \n\nb\nB" yields ["A","b"]; text with no non-blank line yields null rather than an empty
        /// array.
        /// </summary>
        private static string[] ReadLines(string value)
        {
            string[] result = (value ?? string.Empty)
                .Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(delegate(string item) { return item.Trim(); })
                .Where(delegate(string item) { return item.Length > 0; })
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
            return result.Length == 0 ? null : result;
        }

        /// <summary>
        /// Reverse of ReadLines for loading: null gives empty text, otherwise one value per line.
        /// </summary>
        private static string WriteLines(IEnumerable<string> values)
        {
            return values == null ? string.Empty : string.Join(Environment.NewLine, values);
        }
    }
}
