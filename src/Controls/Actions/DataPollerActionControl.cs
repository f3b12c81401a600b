/*
 * Builds an editor panel for a data-poller action as a layout with a source-type combo, a JDBC
 * group, an HTTP group and an import and watermark group. Every editor is bound by property name
 * to one shared BindingSource, so setting DataSource points them all at the same action object.
 * After each rebind, and whenever the source-type combo changes, only the group matching the
 * action's SourceType is shown. The import-rule buttons call back into the bound action and then
 * refresh the bindings.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using Belveza.Forms;
using Belveza.Forms.Attributes;
using Belveza.Ftp4Elo.Configuration.Security;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Security;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    public sealed class DataPollerActionControl : XtraUserControl, IDataSourceControl
    {
        /// <summary>
        /// Shared by every editor binding, so replacing its DataSource rebinds the whole panel in
        /// one step.
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();
        private readonly LayoutControl m_layout = new LayoutControl();
        private readonly LayoutControlGroup m_root;
        private readonly LayoutControlGroup m_jdbcGroup;
        private readonly LayoutControlGroup m_httpGroup;
        private readonly ComboBoxEdit m_sourceType = new ComboBoxEdit();

        public DataPollerActionControl()
        {
            MinimumSize = new Size(620, 455);
            Size = MinimumSize;
            m_layout.Dock = DockStyle.Fill;
            Controls.Add(m_layout);
            m_root = m_layout.Root;
            m_root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            m_root.GroupBordersVisible = false;
            // The items are the enum values themselves, so the combo's EditValue carries a
            // DataPollerSourceType that binds directly to SourceType.
            m_sourceType.Properties.Items.AddRange(Enum.GetValues(typeof(DataPollerSourceType)));
            AddEditor(m_root, "Source type", m_sourceType, nameof(DataPollerAction.SourceType));
            // The visibility check reads SourceType from the bound action, not the combo's
            // EditValue, so it depends on the binding having pushed the new value.
            m_sourceType.EditValueChanged += (_a, _e) => UpdateSourceVisibility();

            m_jdbcGroup = m_root.AddGroup();
            m_jdbcGroup.Text = "JDBC source";
            var dataSource = new LookUpEdit();
            // The list of data sources is read once, when the control is constructed; later
            // changes are not picked up.
            dataSource.Properties.DataSource = ServerConfig.GetInstance().DataSources;
            dataSource.Properties.DisplayMember = "Name";
            // Display and value are both Name, so the bound DataSource property stores the data
            // source's name string.
            dataSource.Properties.ValueMember = "Name";
            dataSource.Properties.NullText = "[Select JDBC data source]";
            AddEditor(m_jdbcGroup, "Data source", dataSource, nameof(DataPollerAction.DataSource));

            var queryName = new LookUpEdit();
            var queryManager = new DataQueryManager(null);
            // The configured queries are taken once at construction, sorted by name for the
            // dropdown.
            queryName.Properties.DataSource = queryManager.Queries.Values.OrderBy(i => i.Name).ToArray();
            queryName.Properties.DisplayMember = "Name";
            queryName.Properties.ValueMember = "Name";
            queryName.Properties.NullText = "[Select configured query]";
            // Standard text style lets the user type into the box as well as pick from the list.
            queryName.Properties.TextEditStyle = TextEditStyles.Standard;
            AddEditor(m_jdbcGroup, "Configured query", queryName, nameof(DataPollerAction.QueryName));

            var query = new MemoEdit();
            // The height of 100 makes AddEditor give the memo a fixed height instead of a single
            // line.
            AddEditor(m_jdbcGroup, "Inline query", query, nameof(DataPollerAction.Query), 100);
            var previewTop = new SpinEdit();
            previewTop.Properties.IsFloatValue = false;
            // Whole numbers only, from -1 up to int.MaxValue.
            previewTop.Properties.MinValue = -1;
            previewTop.Properties.MaxValue = int.MaxValue;
            AddEditor(m_jdbcGroup, "Preview top", previewTop, nameof(DataPollerAction.PreviewTop));
            var previewWhere = new TextEdit();
            previewWhere.Properties.NullValuePrompt = "Optional condition, e.g. ID in (1,2,3,4)";
            AddEditor(m_jdbcGroup, "Preview where", previewWhere, nameof(DataPollerAction.PreviewWhere));

            m_httpGroup = m_root.AddGroup();
            m_httpGroup.Text = "HTTP source";
            var endpoint = new TextEdit();
            endpoint.Properties.NullValuePrompt = "https://server/api/records?since={DateStart}";
            AddEditor(m_httpGroup, "Endpoint", endpoint, nameof(DataPollerAction.Endpoint));
            var credential = new LookUpEdit();
            // If the store query does not yield a CredentialStoreFile, the lookup gets no data
            // source and shows only its null text.
            if (JsonConfigStore.GetSingleton().Query<CredentialStoreFile>() is CredentialStoreFile credentialStore)
            {
                credential.Properties.DataSource = credentialStore.UserCredentials;
                credential.Properties.DisplayMember = "UserName";
                credential.Properties.ValueMember = "UserName";
            }
            credential.Properties.NullText = "[No authentication]";
            AddEditor(m_httpGroup, "Credential", credential, nameof(DataPollerAction.Credential));
            AddEditor(m_httpGroup, "Record path", new TextEdit(), nameof(DataPollerAction.RecordPath));

            var importGroup = m_root.AddGroup();
            importGroup.Text = "Import and watermark";
            var rules = new ButtonEdit();
            // The default buttons are removed and replaced with a single Close-style button that
            // runs the rule selection.
            rules.Properties.Buttons.Clear();
            rules.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Close));
            rules.ButtonClick += (_a, _e) =>
            {
                // With no DataPollerAction bound, the click does nothing.
                if (m_bindingSource.DataSource is DataPollerAction action)
                {
                    action.SelectImportRules();
                    // Mono's binding does not re-read a property the action announces as changed.
                    m_bindingSource.ResetBindings(false);
                }
            };
            AddEditor(importGroup, "Import rule file", rules, nameof(DataPollerAction.ImportRulesFile));
            var editRules = new SimpleButton { Text = "Edit import rules..." };
            editRules.Click += (_a, _e) =>
            {
                if (m_bindingSource.DataSource is DataPollerAction action)
                    action.EditImportRules();
            };
            // An empty caption with the text hidden lets the button fill its row without a label.
            importGroup.AddItem(string.Empty, editRules).TextVisible = false;
            AddEditor(importGroup, "Record ID column", new TextEdit(), nameof(DataPollerAction.IdColumn));
            AddEditor(importGroup, "Bookmark column", new TextEdit(), nameof(DataPollerAction.BookmarkColumn));
            var bookmarkFile = new ButtonEdit();
            bookmarkFile.Properties.NullValuePrompt = "[Default file in import directory]";
            AddEditor(importGroup, "Bookmark file", bookmarkFile, nameof(DataPollerAction.BookmarkFile));
            AddEditor(importGroup, "Initial DateStart", new TextEdit(), nameof(DataPollerAction.InitialDateStart));
        }

        public object DataSource
        {
            get => m_bindingSource.DataSource;
            set
            {
                // The binding source is updated first so UpdateSourceVisibility reads the new
                // action.
                m_bindingSource.DataSource = value;
                UpdateSourceVisibility();
            }
        }

        /// <summary>
        /// Adds the editor to the layout's control collection, binds EditValue to the named
        /// property and places it in the group. A positive height pins the item's height while
        /// leaving its width free.
        /// </summary>
        private void AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName, int height = 0)
        {
            m_layout.Controls.Add(editor);
            // With OnPropertyChanged, the bound property is written on each EditValue change
            // rather than on validation; formatting is enabled for type conversion.
            _ = editor.DataBindings.Add("EditValue", m_bindingSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            var item = group.AddItem(caption, editor);
            if (height > 0)
            {
                item.SizeConstraintsType = SizeConstraintsType.Custom;
                item.MinSize = new Size(300, height);
                // Together with a minimum of 300, the zero maximum width leaves the width
                // unconstrained while the height stays fixed at the given value.
                item.MaxSize = new Size(0, height);
            }
        }

        private void UpdateSourceVisibility()
        {
            var action = m_bindingSource.DataSource as DataPollerAction;
            // When nothing, or something other than a DataPollerAction, is bound, the panel falls
            // back to Jdbc, so the JDBC group shows and the HTTP group hides. For example, an
            // action with SourceType Http gives JDBC Never and HTTP Always.
            var sourceType = action?.SourceType ?? DataPollerSourceType.Jdbc;
            m_jdbcGroup.Visibility = sourceType == DataPollerSourceType.Jdbc
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            m_httpGroup.Visibility = sourceType == DataPollerSourceType.Http
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
    }
}
