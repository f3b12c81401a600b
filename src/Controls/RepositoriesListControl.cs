/*
 * Shows a server configuration's repositories in a read-only, multi-select grid. Callers set
 * DataSource to a ServerConfig, and the binding source's change event then binds the grid to that
 * config's Repositories collection. The constructor builds the grid, registers one edit-control
 * descriptor per repository class and passes the grid to HookGridControl.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
	public class RepositoriesListControl : ListControl, IDataSourceControl
	{
		private DevExpress.XtraGrid.GridControl gcRepositories;
		private DevExpress.XtraGrid.Views.Grid.GridView gvRepositories;
		private GridColumn gcolUrl;
		private GridColumn gcolUserName;
		private GridColumn gcolMountPath;
		private BindingSource serverConfigBindingSource;
		private GridColumn gcolEnabled;
		private GridColumn gcolType;
		private IContainer components = null;

		/// <summary>
		/// Setting a new value raises the binding source's DataSourceChanged event. The value must
		/// therefore be a ServerConfig or null, because any other object makes the handler's cast
		/// throw.
		/// </summary>
		public object DataSource
		{
			get { return serverConfigBindingSource.DataSource; }
			set { serverConfigBindingSource.DataSource = value; }
		}

		public RepositoriesListControl()
		{
			InitializeComponent();
			EditControlDescriptor eloDesc = new EditControlDescriptor(typeof(RepositoryControl), typeof(Repository), "ELO-Repository", (Image)null, (Image)null);
			eloDesc.IsSubType = false;
			this.EditControls.Add(eloDesc);
			EditControlDescriptor cmisDesc = new EditControlDescriptor(typeof(CmisRepositoryControl), typeof(CmisRepository), "CMIS repository", (Image)null, (Image)null);
			cmisDesc.IsSubType = false;
			this.EditControls.Add(cmisDesc);
			EditControlDescriptor spDesc = new EditControlDescriptor(typeof(SharePointRepositoryControl), typeof(SharePointRepository), "SharePoint repository", (Image)null, (Image)null);
			spDesc.IsSubType = false;
			this.EditControls.Add(spDesc);
			EditControlDescriptor ngxDesc = new EditControlDescriptor(typeof(NGXRepositoryControl), typeof(NGXRepository), "NGX-Repository", (Image)null, (Image)null);
			ngxDesc.IsSubType = false;
			this.EditControls.Add(ngxDesc);
			// Without the SAP connector flag, SAP repositories get no edit control.
			if (Ftp4EloConfigDashboard.EnabledFeatures.HasFlag(FeatureList.SAPConnector))
			{
				EditControlDescriptor sapDesc = new EditControlDescriptor(typeof(SAPRepositoryControl), typeof(SAPRepository), "SAP-Repository", (Image)null, (Image)null);
				sapDesc.IsSubType = false;
				this.EditControls.Add(sapDesc);
			}
			this._EditObjectType = typeof(RepositoryBase);

			this.Text = "Repositories";

			// This call must come after InitializeComponent, because gcRepositories exists only
			// from then on.
			HookGridControl(this.gcRepositories);
		}

		private void serverConfigBindingSource_DataSourceChanged(object sender, EventArgs e)
		{
			var config = (ServerConfig)serverConfigBindingSource.DataSource;
			// A null config leaves the grid bound to whatever it showed before.
			if (config != null)
				this.gcRepositories.DataSource = config.Repositories;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The DataSourceChanged handler is attached only after DataSource is set to
		/// typeof(ServerConfig), so that assignment never reaches the handler's ServerConfig cast.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			this.gcRepositories = new DevExpress.XtraGrid.GridControl();
			this.gvRepositories = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcolUrl = new GridColumn();
			this.gcolUserName = new GridColumn();
			this.gcolMountPath = new GridColumn();
			this.gcolEnabled = new GridColumn();
			this.gcolType = new GridColumn();
			this.serverConfigBindingSource = new BindingSource(this.components);
			((ISupportInitialize)(this.gcRepositories)).BeginInit();
			((ISupportInitialize)(this.gvRepositories)).BeginInit();
			((ISupportInitialize)(this.serverConfigBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// gcRepositories
			// 
			this.gcRepositories.Cursor = Cursors.Default;
			this.gcRepositories.Dock = DockStyle.Fill;
			this.gcRepositories.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
			gridLevelNode1.RelationName = "Level1";
			this.gcRepositories.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
			gridLevelNode1});
			this.gcRepositories.Location = new Point(0, 0);
			this.gcRepositories.MainView = this.gvRepositories;
			this.gcRepositories.Margin = new Padding(3, 4, 3, 4);
			this.gcRepositories.Name = "gcRepositories";
			this.gcRepositories.Size = new Size(598, 437);
			this.gcRepositories.TabIndex = 5;
			this.gcRepositories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvRepositories});
			// 
			// gvRepositories
			// 
			this.gvRepositories.Columns.AddRange(new GridColumn[] {
			this.gcolUrl,
			this.gcolUserName,
			this.gcolMountPath,
			this.gcolEnabled,
			this.gcolType});
			this.gvRepositories.GridControl = this.gcRepositories;
			this.gvRepositories.Name = "gvRepositories";
			this.gvRepositories.OptionsBehavior.Editable = false;
			this.gvRepositories.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvRepositories.OptionsSelection.MultiSelect = true;
			this.gvRepositories.OptionsView.ShowGroupPanel = false;
			// 
			// gcolUrl
			// 
			this.gcolUrl.Caption = "Endpoint-URL";
			this.gcolUrl.FieldName = "EndPointURL";
			this.gcolUrl.Name = "gcolUrl";
			this.gcolUrl.Visible = true;
			this.gcolUrl.VisibleIndex = 1;
			this.gcolUrl.Width = 233;
			// 
			// gcolUserName
			// 
			this.gcolUserName.Caption = "User name";
			this.gcolUserName.FieldName = "UserName";
			this.gcolUserName.Name = "gcolUserName";
			this.gcolUserName.Visible = true;
			this.gcolUserName.VisibleIndex = 2;
			this.gcolUserName.Width = 120;
			// 
			// gcolMountPath
			// 
			this.gcolMountPath.Caption = "Alias-Name";
			this.gcolMountPath.FieldName = "AliasName";
			this.gcolMountPath.Name = "gcolMountPath";
			this.gcolMountPath.Visible = true;
			this.gcolMountPath.VisibleIndex = 3;
			this.gcolMountPath.Width = 91;
			// 
			// gcolEnabled
			// 
			this.gcolEnabled.Caption = "Enabled";
			this.gcolEnabled.FieldName = "Enabled";
			this.gcolEnabled.Name = "gcolEnabled";
			this.gcolEnabled.Visible = true;
			this.gcolEnabled.VisibleIndex = 0;
			this.gcolEnabled.Width = 51;
			// 
			// gcolType
			// 
			this.gcolType.Caption = "Type";
			this.gcolType.FieldName = "Type";
			this.gcolType.Name = "gcolType";
			this.gcolType.Visible = true;
			this.gcolType.VisibleIndex = 4;
			// 
			// serverConfigBindingSource
			// 
			this.serverConfigBindingSource.DataSource = typeof(ServerConfig);
			this.serverConfigBindingSource.DataSourceChanged += new EventHandler(this.serverConfigBindingSource_DataSourceChanged);
			// 
			// RepositoriesListControl
			// 
			this.AutoScaleDimensions = new SizeF(7F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.gcRepositories);
			this.Margin = new Padding(3, 5, 3, 5);
			this.Name = "RepositoriesListControl";
			this.Size = new Size(598, 437);
			this.Controls.SetChildIndex(this.gcRepositories, 0);
			((ISupportInitialize)(this.gcRepositories)).EndInit();
			((ISupportInitialize)(this.gvRepositories)).EndInit();
			((ISupportInitialize)(this.serverConfigBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
