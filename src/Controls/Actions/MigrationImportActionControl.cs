/*
 * Binds a MigrationImportAction to a small form: a JDBC data source chosen by name, how existing
 * objects are treated, and four import switches. Every editor binds through one BindingSource with
 * OnPropertyChanged, so a change reaches the action as soon as the value changes.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    public sealed class MigrationImportActionControl : XtraUserControl, IDataSourceControl
    {
        private readonly BindingSource m_source = new BindingSource();

        public MigrationImportActionControl()
        {
            MinimumSize = new System.Drawing.Size(600, 260);
            LayoutControl layout = new LayoutControl { Dock = DockStyle.Fill };
            Controls.Add(layout);
            layout.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layout.Root.GroupBordersVisible = false;

            LookUpEdit dataSource = new LookUpEdit();
            dataSource.Properties.DataSource = ServerConfig.GetInstance().DataSources;
            dataSource.Properties.DisplayMember = "Name";
            dataSource.Properties.ValueMember = "Name";
            dataSource.Properties.NullText = "Select a configured JDBC data source";
            dataSource.Properties.ShowHeader = false;
            dataSource.DataBindings.Add("EditValue", m_source, "DataSource", true, DataSourceUpdateMode.OnPropertyChanged);
            layout.Controls.Add(dataSource);
            layout.Root.AddItem("Data source", dataSource);

            ComboBoxEdit existing = new ComboBoxEdit();
            // With the text editor disabled, only the two listed enum values can be picked; free
            // text cannot be typed.
            existing.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            existing.Properties.Items.Add(MigrationExistingObjectsMethod.Skip);
            existing.Properties.Items.Add(MigrationExistingObjectsMethod.Overwrite);
            existing.DataBindings.Add("EditValue", m_source, "ExistingObjectsMethod", true, DataSourceUpdateMode.OnPropertyChanged);
            layout.Controls.Add(existing);
            layout.Root.AddItem("Existing objects", existing);

            AddCheck(layout, "Import schema", "ImportSchema");
            AddCheck(layout, "Import document files", "ImportDocumentFiles");
            AddCheck(layout, "Import documents", "ImportDocuments");
            AddCheck(layout, "Import archive paths", "ImportArcPaths");
        }

        public object DataSource
        {
            get { return m_source.DataSource; }
            // Null is replaced by a new MigrationImportAction so the bindings always have a
            // target; the getter then returns that new object, not null.
            set { m_source.DataSource = value ?? new MigrationImportAction(); }
        }

        /// <summary>
        /// The caption is shown on the check box itself, leaving the layout item's own label empty.
        /// </summary>
        private void AddCheck(LayoutControl layout, string caption, string property)
        {
            CheckEdit check = new CheckEdit { Text = caption };
            check.DataBindings.Add("EditValue", m_source, property, true, DataSourceUpdateMode.OnPropertyChanged);
            layout.Controls.Add(check);
            layout.Root.AddItem(string.Empty, check);
        }
    }
}
