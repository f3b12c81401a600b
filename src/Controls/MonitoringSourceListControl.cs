/*
 * Shows the Sources list of the ServerConfig given as DataSource in a read-only, multi-select
 * grid. Adding, editing and deleting are left to ListControl through HookGridControl.
 */
using Belveza.Ftp4Elo.Configuration.Monitoring;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Lists the sources of a ServerConfig's monitoring configuration. A source is edited in the
    /// data dialog's generic editor, built from its properties.
    /// </summary>
    public class MonitoringSourceListControl : ListControl, IDataSourceControl
    {
        /// <summary>
        /// The value last given, returned as is by the getter.
        /// </summary>
        object m_dataSource = null;

        public MonitoringSourceListControl()
        {
            InitializeComponent();
            // Not "Monitoring": the dashboard finds a docked page by its Text, and the alert list
            // already uses that one.
            Caption = "Monitoring sources";
            Description = Caption;
            Text = Caption;

            HookGridControl(gcMonitoringSources, typeof(MonitoringSource), null);
        }

        public object DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                m_dataSource = value;
                if (value != null)
                {
                    // Any non-null value must be a ServerConfig; another type makes the cast throw
                    // InvalidCastException.
                    ServerConfig l_config = (ServerConfig)value;
                    // The grid is bound to the configuration's own Sources list, so it shows that
                    // list itself, not a copy.
                    gcMonitoringSources.DataSource = l_config.MonitoringConfig.Sources;
                }
            }
        }

        #region Component Designer generated code

        private GridControl gcMonitoringSources;
        private GridView gvMonitoringSources;
        private GridColumn gcolEnabled;
        private GridColumn gcolName;
        private GridColumn gcolType;
        private GridColumn gcolLocation;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Four read-only columns; the Type column reads the SourceType property, and multi-select
        /// lets several sources be picked at once.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcMonitoringSources = new GridControl();
            this.gvMonitoringSources = new GridView();
            this.gcolEnabled = new GridColumn();
            this.gcolName = new GridColumn();
            this.gcolType = new GridColumn();
            this.gcolLocation = new GridColumn();
            ((ISupportInitialize)(this.gcMonitoringSources)).BeginInit();
            ((ISupportInitialize)(this.gvMonitoringSources)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMonitoringSources
            // 
            this.gcMonitoringSources.Dock = DockStyle.Fill;
            this.gcMonitoringSources.Location = new Point(0, 0);
            this.gcMonitoringSources.MainView = this.gvMonitoringSources;
            this.gcMonitoringSources.Name = "gcMonitoringSources";
            this.gcMonitoringSources.Size = new Size(795, 504);
            this.gcMonitoringSources.TabIndex = 2;
            this.gcMonitoringSources.ViewCollection.AddRange(new BaseView[] {
            this.gvMonitoringSources});
            // 
            // gvMonitoringSources
            // 
            this.gvMonitoringSources.Columns.AddRange(new GridColumn[] {
            this.gcolEnabled,
            this.gcolName,
            this.gcolType,
            this.gcolLocation});
            this.gvMonitoringSources.GridControl = this.gcMonitoringSources;
            this.gvMonitoringSources.Name = "gvMonitoringSources";
            this.gvMonitoringSources.OptionsBehavior.Editable = false;
            this.gvMonitoringSources.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMonitoringSources.OptionsSelection.MultiSelect = true;
            this.gvMonitoringSources.OptionsView.ShowGroupPanel = false;
            // 
            // gcolEnabled
            // 
            this.gcolEnabled.Caption = "Enabled";
            this.gcolEnabled.FieldName = "Enabled";
            this.gcolEnabled.Name = "gcolEnabled";
            this.gcolEnabled.Visible = true;
            this.gcolEnabled.VisibleIndex = 0;
            this.gcolEnabled.Width = 53;
            // 
            // gcolName
            // 
            this.gcolName.Caption = "Name";
            this.gcolName.FieldName = "Name";
            this.gcolName.Name = "gcolName";
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 1;
            this.gcolName.Width = 180;
            // 
            // gcolType
            // 
            this.gcolType.Caption = "Type";
            this.gcolType.FieldName = "SourceType";
            this.gcolType.Name = "gcolType";
            this.gcolType.Visible = true;
            this.gcolType.VisibleIndex = 2;
            this.gcolType.Width = 100;
            // 
            // gcolLocation
            // 
            this.gcolLocation.Caption = "Location";
            this.gcolLocation.FieldName = "Location";
            this.gcolLocation.Name = "gcolLocation";
            this.gcolLocation.Visible = true;
            this.gcolLocation.VisibleIndex = 3;
            this.gcolLocation.Width = 440;
            // 
            // MonitoringSourceListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcMonitoringSources);
            this.Name = "MonitoringSourceListControl";
            this.Size = new Size(795, 504);
            this.Controls.SetChildIndex(this.gcMonitoringSources, 0);
            ((ISupportInitialize)(this.gcMonitoringSources)).EndInit();
            ((ISupportInitialize)(this.gvMonitoringSources)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
