/*
 * Shows the scheduled tasks of a server configuration in a read-only grid with Enabled, Name and
 * Description columns. Assigning DataSource stores the object in the binding source, whose
 * DataSourceChanged handler casts it to ServerConfig and binds the grid to its ScheduledTasks. The
 * constructor hands the grid to the base ListControl together with the TaskItem and
 * TaskItemControl types.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Grid;
    public class TaskItemListControl : ListControl, IDataSourceControl
    {
        /// <summary>
        /// Owns the binding source created in InitializeComponent and is disposed with this
        /// control.
        /// </summary>
        private IContainer components = null;

        public TaskItemListControl()
        {
            InitializeComponent();
            Text = "Task items";
            HookGridControl(gcTaskItems, typeof(TaskItem), typeof(TaskItemControl));
        }

        public object DataSource
        {
            get
            {
                return serverConfigBindingSource.DataSource;
            }
            set
            {
                serverConfigBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Runs whenever DataSource is assigned. The handler is attached after the designer sets
        /// the typeof(ServerConfig) placeholder, so that Type value never reaches the cast.
        /// </summary>
        private void serverConfigBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
        {
            // The value must be a ServerConfig. Null fails at ScheduledTasks, and any other type
            // fails at the cast.
            ServerConfig serverConfig = (ServerConfig)serverConfigBindingSource.DataSource;
            gcTaskItems.DataSource = serverConfig.ScheduledTasks;
        }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
        {
this.components = new System.ComponentModel.Container();
this.gcTaskItems = new DevExpress.XtraGrid.GridControl();
this.gvTaskItems = new DevExpress.XtraGrid.Views.Grid.GridView();
this.gcolEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
this.gcolAlias = new DevExpress.XtraGrid.Columns.GridColumn();
this.gcolPath = new DevExpress.XtraGrid.Columns.GridColumn();
this.serverConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
((System.ComponentModel.ISupportInitialize)(this.gcTaskItems)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.gvTaskItems)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).BeginInit();
this.SuspendLayout();
// 
// gcTaskItems
// 
this.gcTaskItems.Dock = System.Windows.Forms.DockStyle.Fill;
this.gcTaskItems.Location = new System.Drawing.Point(0, 0);
this.gcTaskItems.MainView = this.gvTaskItems;
this.gcTaskItems.Name = "gcTaskItems";
this.gcTaskItems.Size = new System.Drawing.Size(502, 345);
this.gcTaskItems.TabIndex = 6;
this.gcTaskItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTaskItems});
// 
// gvTaskItems
// 
this.gvTaskItems.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolEnabled,
            this.gcolAlias,
            this.gcolPath});
this.gvTaskItems.GridControl = this.gcTaskItems;
this.gvTaskItems.Name = "gvTaskItems";
this.gvTaskItems.OptionsBehavior.Editable = false;
this.gvTaskItems.OptionsDetail.EnableMasterViewMode = false;
this.gvTaskItems.OptionsSelection.EnableAppearanceFocusedCell = false;
this.gvTaskItems.OptionsSelection.MultiSelect = true;
this.gvTaskItems.OptionsView.ShowGroupPanel = false;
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
// gcolAlias
// 
this.gcolAlias.Caption = "Name";
this.gcolAlias.FieldName = "Name";
this.gcolAlias.Name = "gcolAlias";
this.gcolAlias.Visible = true;
this.gcolAlias.VisibleIndex = 1;
this.gcolAlias.Width = 119;
// 
// gcolPath
// 
this.gcolPath.Caption = "Description";
this.gcolPath.FieldName = "Description";
this.gcolPath.Name = "gcolPath";
this.gcolPath.Visible = true;
this.gcolPath.VisibleIndex = 2;
this.gcolPath.Width = 309;
// 
// serverConfigBindingSource
// 
this.serverConfigBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.ServerConfig);
this.serverConfigBindingSource.DataSourceChanged += new System.EventHandler(this.serverConfigBindingSource_DataSourceChanged);
// 
// TaskItemListControl
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.Controls.Add(this.gcTaskItems);
this.Name = "TaskItemListControl";
this.Size = new System.Drawing.Size(502, 345);
this.Controls.SetChildIndex(this.gcTaskItems, 0);
((System.ComponentModel.ISupportInitialize)(this.gcTaskItems)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.gvTaskItems)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).EndInit();
this.ResumeLayout(false);
}
        }
        #endregion

        private DevExpress.XtraGrid.GridControl gcTaskItems;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTaskItems;
        private DevExpress.XtraGrid.Columns.GridColumn gcolAlias;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPath;
        private System.Windows.Forms.BindingSource serverConfigBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn gcolEnabled;
    }
}
