/*
 * Lists the monitoring alerts of a server configuration in a read-only grid that shows a summary
 * and a type name. The constructor registers MailAlertControl in the base list control's
 * EditControls as the editor for MailAlert entries. Binding a ServerConfig through DataSource
 * points the grid at its alert collection.
 */
using Belveza.Ftp4Elo.Configuration.UI.Controls.Monitoring;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Forms.Attributes;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration.UI.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class MonitoringAlertListControl : ListControl, IDataSourceControl
    {
        /// <summary>
        /// Holds the object exactly as assigned; the grid itself is bound to the alert list inside
        /// it.
        /// </summary>
        object m_dataSource = null;

        public MonitoringAlertListControl()
        {
            InitializeComponent();
            Caption = "Monitoring";
            Description = Caption;
            Text = Caption;

            // Maps the MailAlert type to MailAlertControl under the caption "Mail-Alert", with
            // IsSubType false.
            var l_map = new EditControlDescriptor(
                typeof(MailAlertControl),
                typeof(Belveza.Ftp4Elo.Configuration.Monitoring.MailAlert),
                "Mail-Alert",
                null,
                null);
            l_map.IsSubType = false;
            EditControls.Add(l_map);

            HookGridControl(gcMonitoringAlerts);
        }

        /// <summary>
        /// The getter returns the ServerConfig, not the alert list. Any other non-null type fails
        /// the cast. Assigning null keeps the grid bound to the previous alerts.
        /// </summary>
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
                    ServerConfig l_config = (ServerConfig)value;
                    gcMonitoringAlerts.DataSource = l_config.MonitoringConfig.Alerts;
                }
            }
        }

        #region Component Designer generated code

        private GridControl gcMonitoringAlerts;
        private GridView gridView2;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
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
        /// Summary is shown first (VisibleIndex 0) even though it is added to Columns second.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcMonitoringAlerts = new GridControl();
            this.gridView2 = new GridView();
            this.gridColumn1 = new GridColumn();
            this.gridColumn2 = new GridColumn();
            ((ISupportInitialize)(this.gcMonitoringAlerts)).BeginInit();
            ((ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMonitoringAlerts
            // 
            this.gcMonitoringAlerts.Dock = DockStyle.Fill;
            this.gcMonitoringAlerts.Location = new Point(0, 0);
            this.gcMonitoringAlerts.MainView = this.gridView2;
            this.gcMonitoringAlerts.Name = "gcMonitoringAlerts";
            this.gcMonitoringAlerts.Size = new Size(795, 504);
            this.gcMonitoringAlerts.TabIndex = 2;
            this.gcMonitoringAlerts.ViewCollection.AddRange(new BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView2.GridControl = this.gcMonitoringAlerts;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "TypeName";
            this.gridColumn1.FieldName = "TypeName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 1;
            this.gridColumn1.Width = 184;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Summary";
            this.gridColumn2.FieldName = "Summary";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 0;
            this.gridColumn2.Width = 593;
            // 
            // MonitoringAlertListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcMonitoringAlerts);
            this.Name = "MonitoringAlertListControl";
            this.Size = new Size(795, 504);
            this.Controls.SetChildIndex(this.gcMonitoringAlerts, 0);
            ((ISupportInitialize)(this.gcMonitoringAlerts)).EndInit();
            ((ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
