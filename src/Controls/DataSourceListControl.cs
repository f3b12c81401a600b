/*
 * Shows a server configuration's data sources in a read-only, multi-select grid. A caller assigns
 * a ServerConfig through DataSource, and the binding source stores it. The binding source's
 * DataSourceChanged event then hands that object's DataSources list to the grid, whose three
 * columns bind to JdbcUrl, UserName and Database. The constructor also registers the grid with the
 * base class through HookGridControl.
 */
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class DataSourceListControl : ListControl, IDataSourceControl
    {
        private DevExpress.XtraGrid.GridControl gcDataSources;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDataSources;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolJDBCUrl;
        private System.Windows.Forms.BindingSource serverConfigBindingSource;

        public DataSourceListControl()
            : base()
        {
            this.components = null;
            InitializeComponent();
            this.Text = "Data Sources";
            HookGridControl(this.gcDataSources, typeof(DataSource), typeof(DataSourceControl));
        }

        private System.ComponentModel.IContainer components;

           public object DataSource
        {
            get { return this.serverConfigBindingSource.DataSource; }
            set { this.serverConfigBindingSource.DataSource = value; }
        }

        /// <summary>
        /// Runs on each DataSource assignment. A value that is not a ServerConfig makes the cast
        /// throw, and null leaves the grid showing its previous list.
        /// </summary>
        private void serverConfigBindingSource_DataSourceChanged(object sender, System.EventArgs e)
        {
            ServerConfig serverConfig = (ServerConfig)this.serverConfigBindingSource.DataSource;
            if (serverConfig != null)
                this.gcDataSources.DataSource = serverConfig.DataSources;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The designer assigns typeof(ServerConfig) to serverConfigBindingSource before it
        /// subscribes to DataSourceChanged. Because of that order, the handler never receives a
        /// Type to cast.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gcDataSources = new DevExpress.XtraGrid.GridControl();
            this.gvDataSources = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolJDBCUrl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.serverConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // gcDataSources
            // 
            this.gcDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDataSources.Location = new System.Drawing.Point(0, 0);
            this.gcDataSources.MainView = this.gvDataSources;
            this.gcDataSources.Name = "gcDataSources";
            this.gcDataSources.Size = new System.Drawing.Size(513, 355);
            this.gcDataSources.TabIndex = 5;
            this.gcDataSources.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDataSources});
            // 
            // gvDataSources
            // 
            this.gvDataSources.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolJDBCUrl,
            this.gcolUserName,
            this.gcolName});
            this.gvDataSources.GridControl = this.gcDataSources;
            this.gvDataSources.Name = "gvDataSources";
            this.gvDataSources.OptionsBehavior.Editable = false;
            this.gvDataSources.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvDataSources.OptionsSelection.MultiSelect = true;
            this.gvDataSources.OptionsView.ShowGroupPanel = false;
            // 
            // gcolJDBCUrl
            // 
            this.gcolJDBCUrl.Caption = "JDBC-URL";
            this.gcolJDBCUrl.FieldName = "JdbcUrl";
            this.gcolJDBCUrl.Name = "gcolJDBCUrl";
            this.gcolJDBCUrl.Visible = true;
            this.gcolJDBCUrl.VisibleIndex = 0;
            this.gcolJDBCUrl.Width = 229;
            // 
            // gcolUserName
            // 
            this.gcolUserName.Caption = "User name";
            this.gcolUserName.FieldName = "UserName";
            this.gcolUserName.Name = "gcolUserName";
            this.gcolUserName.Visible = true;
            this.gcolUserName.VisibleIndex = 1;
            this.gcolUserName.Width = 136;
            // 
            // gcolName
            // 
            this.gcolName.Caption = "Database name";
            this.gcolName.FieldName = "Database";
            this.gcolName.Name = "gcolName";
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 2;
            this.gcolName.Width = 127;
            // 
            // serverConfigBindingSource
            // 
            this.serverConfigBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.ServerConfig);
            this.serverConfigBindingSource.DataSourceChanged += new System.EventHandler(serverConfigBindingSource_DataSourceChanged);
            // 
            // DataSourceListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcDataSources);
            this.Name = "DataSourceListControl";
            this.Size = new System.Drawing.Size(513, 355);
            this.Controls.SetChildIndex(this.gcDataSources, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
