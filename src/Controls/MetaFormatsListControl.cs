/*
 * A WinForms list control that shows a server configuration's meta formats in a read-only,
 * multi-select grid sorted by name. Assigning DataSource sets the binding source, whose change
 * handler points the grid at that ServerConfig's FormatRegistry.Formats. The constructor registers
 * MetaFormatControl as the editor for XMLMetaDocumentFormat entries and hands the grid to the base
 * list control.
 */
using System;
using System.ComponentModel;
using Belveza.Runtime;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class MetaFormatsListControl : ListControl, IDataSourceControl
    {
        private DevExpress.XtraGrid.GridControl gcRepositories;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRepositories;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolUserName;
        private System.Windows.Forms.BindingSource serverConfigBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn gcolCaption;

        public MetaFormatsListControl()
        {
            components = null;
            InitializeComponent();
            var editControlDescriptor =
                new EditControlDescriptor(typeof(MetaFormatControl), typeof(XMLMetaDocumentFormat), "Meta-Format", (System.Drawing.Image)null,
                    (System.Drawing.Image)null);
            editControlDescriptor.IsSubType = false;
            EditControls.Add(editControlDescriptor);
            Text = "Meta formats";
            // Must follow InitializeComponent, because the grid field is only created there.
            HookGridControl(gcRepositories);
        }

        private System.ComponentModel.IContainer components;

        public object DataSource
        {
            get => serverConfigBindingSource.DataSource;
            set => serverConfigBindingSource.DataSource = value;
        }

        private void serverConfigBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            // A value that is not a ServerConfig, including null, leaves the grid showing its
            // previous rows.
            var config = serverConfigBindingSource.DataSource as ServerConfig;
            if (config != null)
                gcRepositories.DataSource = config.FormatRegistry.Formats;
        }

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
            gcRepositories = new DevExpress.XtraGrid.GridControl();
            gvRepositories = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            gcolUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            gcolCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            serverConfigBindingSource = new System.Windows.Forms.BindingSource();
            ((System.ComponentModel.ISupportInitialize)gcRepositories).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvRepositories).BeginInit();
            ((System.ComponentModel.ISupportInitialize)serverConfigBindingSource).BeginInit();
            SuspendLayout();
            // 
            // gcRepositories
            // 
            gcRepositories.Cursor = System.Windows.Forms.Cursors.Default;
            gcRepositories.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gcRepositories.EmbeddedNavigator
            // 
            gcRepositories.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            gcRepositories.Location = new System.Drawing.Point(0, 0);
            gcRepositories.MainView = gvRepositories;
            gcRepositories.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            gcRepositories.Name = "gcRepositories";
            gcRepositories.ShowOnlyPredefinedDetails = true;
            gcRepositories.Size = new System.Drawing.Size(598, 437);
            gcRepositories.TabIndex = 5;
            gcRepositories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvRepositories });
            // 
            // gvRepositories
            // 
            gvRepositories.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcolName, gcolUserName, gcolCaption });
            gvRepositories.GridControl = gcRepositories;
            gvRepositories.Name = "gvRepositories";
            gvRepositories.OptionsBehavior.Editable = false;
            gvRepositories.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvRepositories.OptionsSelection.MultiSelect = true;
            gvRepositories.OptionsView.ShowGroupPanel = false;
            gvRepositories.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(gcolName, DevExpress.Data.ColumnSortOrder.Ascending) });
            // 
            // gcolName
            // 
            gcolName.Caption = "Name";
            gcolName.FieldName = "Name";
            gcolName.Name = "gcolName";
            gcolName.Visible = true;
            gcolName.VisibleIndex = 0;
            gcolName.Width = 138;
            // 
            // gcolUserName
            // 
            gcolUserName.Caption = "Type";
            gcolUserName.FieldName = "Type";
            gcolUserName.Name = "gcolUserName";
            gcolUserName.Visible = true;
            gcolUserName.VisibleIndex = 2;
            gcolUserName.Width = 144;
            // 
            // gcolCaption
            // 
            gcolCaption.Caption = "Caption";
            gcolCaption.FieldName = "Caption";
            gcolCaption.Name = "gcolCaption";
            gcolCaption.Visible = true;
            gcolCaption.VisibleIndex = 1;
            gcolCaption.Width = 298;
            // 
            // serverConfigBindingSource
            // 
            serverConfigBindingSource.DataSource = typeof(ServerConfig);
            serverConfigBindingSource.DataSourceChanged += serverConfigBindingSource_DataSourceChanged;
            // 
            // MetaFormatsListControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(gcRepositories);
            Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            Name = "MetaFormatsListControl";
            Size = new System.Drawing.Size(598, 437);
            Controls.SetChildIndex(gcRepositories, 0);
            ((System.ComponentModel.ISupportInitialize)gcRepositories).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvRepositories).EndInit();
            ((System.ComponentModel.ISupportInitialize)serverConfigBindingSource).EndInit();
            ResumeLayout(false);
        }
    }
}
