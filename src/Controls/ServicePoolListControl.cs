/*
 * Shows the ServicePools of a ServerConfig in a read-only, multi-select grid with Name, Caption,
 * Type and Services columns. The constructor hands the grid and the ServicePool type to
 * HookGridControl of the ListControl base, and DataSource points the grid at the config's pool
 * collection.
 */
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
    /// Lists the service pools of a ServerConfig: the groups of services that the basic
    /// configuration page shows and restarts together. A pool is edited in the data dialog's
    /// generic editor, built from its properties.
    /// </summary>
    public class ServicePoolListControl : ListControl, IDataSourceControl
    {
        object m_dataSource = null;

        public ServicePoolListControl()
        {
            InitializeComponent();
            Caption = "Service pools";
            Description = Caption;
            Text = Caption;

            HookGridControl(gcServicePools, typeof(ServicePool), null);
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
                // A null value leaves the grid on its previous list. Any other value must be a
                // ServerConfig, or the cast throws an InvalidCastException.
                if (value != null)
                {
                    ServerConfig l_config = (ServerConfig)value;
                    // The grid is bound to the config's own ServicePools collection, not to a copy
                    // made here.
                    gcServicePools.DataSource = l_config.ServicePools;
                }
            }
        }

        #region Component Designer generated code

        private GridControl gcServicePools;
        private GridView gvServicePools;
        private GridColumn gcolPoolName;
        private GridColumn gcolCaption;
        private GridColumn gcolType;
        private GridColumn gcolServices;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gcServicePools = new GridControl();
            this.gvServicePools = new GridView();
            this.gcolPoolName = new GridColumn();
            this.gcolCaption = new GridColumn();
            this.gcolType = new GridColumn();
            this.gcolServices = new GridColumn();
            ((ISupportInitialize)(this.gcServicePools)).BeginInit();
            ((ISupportInitialize)(this.gvServicePools)).BeginInit();
            this.SuspendLayout();
            // 
            // gcServicePools
            // 
            this.gcServicePools.Dock = DockStyle.Fill;
            this.gcServicePools.Location = new Point(0, 0);
            this.gcServicePools.MainView = this.gvServicePools;
            this.gcServicePools.Name = "gcServicePools";
            this.gcServicePools.Size = new Size(795, 504);
            this.gcServicePools.TabIndex = 2;
            this.gcServicePools.ViewCollection.AddRange(new BaseView[] {
            this.gvServicePools});
            // 
            // gvServicePools
            // 
            this.gvServicePools.Columns.AddRange(new GridColumn[] {
            this.gcolPoolName,
            this.gcolCaption,
            this.gcolType,
            this.gcolServices});
            this.gvServicePools.GridControl = this.gcServicePools;
            this.gvServicePools.Name = "gvServicePools";
            this.gvServicePools.OptionsBehavior.Editable = false;
            this.gvServicePools.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvServicePools.OptionsSelection.MultiSelect = true;
            this.gvServicePools.OptionsView.ShowGroupPanel = false;
            // 
            // gcolPoolName
            // 
            this.gcolPoolName.Caption = "Name";
            this.gcolPoolName.FieldName = "Name";
            this.gcolPoolName.Name = "gcolPoolName";
            this.gcolPoolName.Visible = true;
            this.gcolPoolName.VisibleIndex = 0;
            this.gcolPoolName.Width = 120;
            // 
            // gcolCaption
            // 
            this.gcolCaption.Caption = "Caption";
            this.gcolCaption.FieldName = "Caption";
            this.gcolCaption.Name = "gcolCaption";
            this.gcolCaption.Visible = true;
            this.gcolCaption.VisibleIndex = 1;
            this.gcolCaption.Width = 180;
            // 
            // gcolType
            // 
            this.gcolType.Caption = "Type";
            this.gcolType.FieldName = "Type";
            this.gcolType.Name = "gcolType";
            this.gcolType.Visible = true;
            this.gcolType.VisibleIndex = 2;
            this.gcolType.Width = 100;
            // 
            // gcolServices
            // 
            this.gcolServices.Caption = "Services";
            this.gcolServices.FieldName = "Services";
            this.gcolServices.Name = "gcolServices";
            this.gcolServices.Visible = true;
            this.gcolServices.VisibleIndex = 3;
            this.gcolServices.Width = 440;
            // 
            // ServicePoolListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcServicePools);
            this.Name = "ServicePoolListControl";
            this.Size = new Size(795, 504);
            this.Controls.SetChildIndex(this.gcServicePools, 0);
            ((ISupportInitialize)(this.gcServicePools)).EndInit();
            ((ISupportInitialize)(this.gvServicePools)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
