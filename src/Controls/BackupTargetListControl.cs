/*
 * Shows a server configuration's backup targets in a read-only, multi-select grid with enabled,
 * alias and server URL columns. Assigning DataSource changes the binding source, whose change
 * handler loads the configuration's BackupTargets collection into the grid. The constructor passes
 * the grid, the item type and BackupTargetControl as the editor type to the inherited
 * HookGridControl.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
	public class BackupTargetListControl : ListControl, IDataSourceControl
	{
		private DevExpress.XtraGrid.GridControl gcImportDirs;
		private DevExpress.XtraGrid.Views.Grid.GridView gvRepositories;
		private DevExpress.XtraGrid.Columns.GridColumn gcolAlias;
		private DevExpress.XtraGrid.Columns.GridColumn gcolPath;
		private System.Windows.Forms.BindingSource serverConfigBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn gcolEnabled;
		public BackupTargetListControl()
		{
			ConfigUI.ApplyTheme(this.ThemeName);

			this.components = null;

			this.InitializeComponent();
			this.Text = "Backup targets";

			// The hook is attached only after InitializeComponent, because the grid does not exist
			// before then.
			this.HookGridControl(this.gcImportDirs, typeof(BackupTarget), typeof(BackupTargetControl));
		}

		private System.ComponentModel.IContainer components;

		#region public object DataSource
		public object DataSource
		{
			get
			{
				return this.serverConfigBindingSource.DataSource;
			}
			set
			{
				this.serverConfigBindingSource.DataSource = value;
			}
		}
		#endregion



		/// <summary>
		/// The designer attaches this handler after assigning the ServerConfig type placeholder, so
		/// only later assignments trigger it. Those assignments must be ServerConfig instances, or
		/// the cast fails.
		/// </summary>
		private void serverConfigBindingSource_DataSourceChanged(object sender, EventArgs e)
		{
			ServerConfig sc = (ServerConfig) this.serverConfigBindingSource.DataSource;
			this.gcImportDirs.DataSource = sc.BackupTargets;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gcImportDirs = new DevExpress.XtraGrid.GridControl();
			this.gvRepositories = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcolEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcolAlias = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcolPath = new DevExpress.XtraGrid.Columns.GridColumn();
			this.serverConfigBindingSource = new System.Windows.Forms.BindingSource();
			((System.ComponentModel.ISupportInitialize)(this.gcImportDirs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvRepositories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// gcImportDirs
			// 
			this.gcImportDirs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcImportDirs.Location = new System.Drawing.Point(0, 0);
			this.gcImportDirs.MainView = this.gvRepositories;
			this.gcImportDirs.Name = "gcImportDirs";
			this.gcImportDirs.Size = new System.Drawing.Size(502, 345);
			this.gcImportDirs.TabIndex = 6;
			this.gcImportDirs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRepositories});
			// 
			// gvRepositories
			// 
			this.gvRepositories.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolEnabled,
            this.gcolAlias,
            this.gcolPath});
			this.gvRepositories.GridControl = this.gcImportDirs;
			this.gvRepositories.Name = "gvRepositories";
			this.gvRepositories.OptionsBehavior.Editable = false;
			this.gvRepositories.OptionsDetail.EnableMasterViewMode = false;
			this.gvRepositories.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvRepositories.OptionsSelection.MultiSelect = true;
			this.gvRepositories.OptionsView.ShowGroupPanel = false;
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
			this.gcolAlias.Caption = "Alias";
			this.gcolAlias.FieldName = "Alias";
			this.gcolAlias.Name = "gcolAlias";
			this.gcolAlias.Visible = true;
			this.gcolAlias.VisibleIndex = 1;
			this.gcolAlias.Width = 119;
			// 
			// gcolPath
			// 
			this.gcolPath.Caption = "Server-URL";
			this.gcolPath.FieldName = "ServerURL";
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
			// BackupTargetListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gcImportDirs);
			this.Name = "BackupTargetListControl";
			this.Size = new System.Drawing.Size(502, 345);
			this.Controls.SetChildIndex(this.gcImportDirs, 0);
			((System.ComponentModel.ISupportInitialize)(this.gcImportDirs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvRepositories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
