/*
 * Edits the data service of an ImportRule: bound editors for DataServiceSettings and a grid over
 * its Parameters list. The DataSource setter binds the settings, or the DataServiceSettings type
 * when there is no rule, gives the grid the parameter list and rebuilds the service-name choices.
 * RefreshServiceNames fills the data-source combo from the ServerConfig instance. It offers data
 * source names for AccessImport and SAP repository aliases for any other service type, and runs
 * again whenever the service type changes. In the grid, rows are added in a new-item row at the
 * bottom and removed with the Delete key.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The "Data-Service" tab of an import rule: ImportRule.DataServiceSettings and the
    /// parameters of its query. The service list offers the configuration's data sources
    /// (AccessImport) or SAP repositories (SAPIdxConnector) by name.
    /// </summary>
    public class DataServiceSettingsControl : TaggedUserControl, IDataSourceControl
    {
        private readonly BindingSource m_bindingSource = new BindingSource();
        private readonly LayoutControl m_layout = new LayoutControl();
        /// <summary>
        /// Kept as a field so that its changes can trigger RefreshServiceNames.
        /// </summary>
        private readonly ComboBoxEdit m_serviceType = new ComboBoxEdit();
        /// <summary>
        /// Its choices are rebuilt by RefreshServiceNames. The value is bound to DataSourceID, so a
        /// name can be bound even if it is not in the list.
        /// </summary>
        private readonly ComboBoxEdit m_dataSourceId = new ComboBoxEdit();
        private readonly GridControl m_gcParameters = new GridControl();
        private readonly GridView m_gvParameters = new GridView();
        private ImportRule m_importRule;

        public DataServiceSettingsControl()
        {
            Caption = "Edit data service";
            Description = "Data-Service";
            MinimumSize = new Size(560, 400);
            Size = MinimumSize;
            m_layout.Dock = DockStyle.Fill;
            Controls.Add(m_layout);
            LayoutControlGroup root = m_layout.Root;
            root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            root.GroupBordersVisible = false;

            AddEditor(root, "Use data service", new CheckEdit(), nameof(DataServiceSettings.UseDataService));
            // The items are the enum values themselves, so EditValue is a DataServiceType the
            // binding can write back without conversion.
            m_serviceType.Properties.Items.AddRange(Enum.GetValues(typeof(DataServiceType)));
            AddEditor(root, "Service type", m_serviceType, nameof(DataServiceSettings.ServiceType));
            // RefreshServiceNames reads ServiceType from the settings and not from the combo. It
            // is hooked after the binding was added, so that the binding has already written the
            // new type.
            m_serviceType.EditValueChanged += (_s, _e) => RefreshServiceNames();
            m_dataSourceId.Properties.NullValuePrompt = "[Repository of the import job]";
            AddEditor(root, "Data source / repository", m_dataSourceId, nameof(DataServiceSettings.DataSourceID));

            m_gcParameters.MainView = m_gvParameters;
            m_gvParameters.OptionsView.ShowGroupPanel = false;
            // The bottom new-item row adds parameters, and multi-select lets one Delete remove
            // several rows.
            m_gvParameters.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_gvParameters.OptionsSelection.MultiSelect = true;
            m_gvParameters.Columns.AddVisible(nameof(Parameter.Name), "Name");
            m_gvParameters.Columns.AddVisible(nameof(Parameter.Value), "Value");
            m_gvParameters.Columns.AddVisible(nameof(Parameter.ParameterSetName), "Parameter set");
            m_gvParameters.Columns.AddVisible(nameof(Parameter.Required), "Required");
            m_gvParameters.KeyDown += (_s, e) =>
            {
                // While a cell is being edited, Delete acts on the cell text and removes no rows.
                if (e.KeyCode == Keys.Delete && !m_gvParameters.IsEditing)
                    m_gvParameters.DeleteSelectedRows();
            };
            m_layout.Controls.Add(m_gcParameters);
            LayoutControlItem item = root.AddItem("Parameters", m_gcParameters);
            // The caption goes above the grid and not beside it.
            item.TextLocation = Locations.Top;
        }

        public object DataSource
        {
            get { return m_importRule; }
            set
            {
                m_importRule = value as ImportRule;
                DataServiceSettings settings = m_importRule?.DataServiceSettings;
                // With no rule, the binding source gets the type, so the bindings still find their
                // members and the editors show empty values.
                m_bindingSource.DataSource = (object)settings ?? typeof(DataServiceSettings);
                // A null list clears the grid.
                m_gcParameters.DataSource = settings?.Parameters;
                // The new rule may have another service type, so its choices are rebuilt.
                RefreshServiceNames();
            }
        }

        private void AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName)
        {
            m_layout.Controls.Add(editor);
            editor.DataBindings.Add("EditValue", m_bindingSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            group.AddItem(caption, editor);
        }

        private void RefreshServiceNames()
        {
            var settings = m_bindingSource.DataSource as DataServiceSettings;
            ServerConfig config = ServerConfig.GetInstance();
            // The list is cleared first, so it stays empty when there are no settings or no
            // config.
            m_dataSourceId.Properties.Items.Clear();
            if (settings == null || config == null)
                return;

            // AccessImport lists config.DataSources by Name. Any other type lists only the
            // SAPRepository entries of config.Repositories, by AliasName.
            if (settings.ServiceType == DataServiceType.AccessImport)
                m_dataSourceId.Properties.Items.AddRange(config.DataSources.Select(i => i.Name).ToArray());
            else
                m_dataSourceId.Properties.Items.AddRange(config.Repositories.OfType<SAPRepository>().Select(i => i.AliasName).ToArray());
        }
    }
}
