namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    partial class FormActionPicker
    {
        private DevExpress.XtraGrid.GridControl gcMain;
        private DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView winExplorerView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcolExplorerText;
        private DevExpress.XtraGrid.Columns.GridColumn gcolExplorerImage;
        private DevExpress.XtraGrid.Columns.GridColumn gcolExplorerCategory;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcolText;
        private DevExpress.XtraGrid.Columns.GridColumn gcolCategory;
        private DevExpress.XtraGrid.Columns.GridColumn gcolRepositories;
        private DevExpress.XtraEditors.PanelControl panelMain;
        private DevExpress.XtraEditors.PanelControl panelBottom;
        private DevExpress.XtraEditors.PanelControl panelButtons;
        private DevExpress.XtraEditors.SimpleButton cmdCancel;
        private DevExpress.XtraEditors.SimpleButton cmdOK;
        private DevExpress.XtraEditors.PanelControl panelViewSwitch;
        private DevExpress.XtraEditors.SimpleButton cmdViewList;
        private DevExpress.XtraEditors.SimpleButton cmdViewIcons;
        private DevExpress.XtraEditors.SearchControl searchControl1;

        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.gcMain = new DevExpress.XtraGrid.GridControl();
            this.winExplorerView1 = new DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView();
            this.gcolExplorerText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolExplorerImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolExplorerCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolRepositories = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelMain = new DevExpress.XtraEditors.PanelControl();
            this.panelBottom = new DevExpress.XtraEditors.PanelControl();
            this.panelButtons = new DevExpress.XtraEditors.PanelControl();
            this.cmdCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cmdOK = new DevExpress.XtraEditors.SimpleButton();
            this.panelViewSwitch = new DevExpress.XtraEditors.PanelControl();
            this.searchControl1 = new DevExpress.XtraEditors.SearchControl();
            this.cmdViewList = new DevExpress.XtraEditors.SimpleButton();
            this.cmdViewIcons = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelViewSwitch)).BeginInit();
            this.panelViewSwitch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMain
            // 
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMain.Location = new System.Drawing.Point(8, 8);
            this.gcMain.MainView = this.winExplorerView1;
            this.gcMain.Name = "gcMain";
            this.gcMain.Size = new System.Drawing.Size(744, 424);
            this.gcMain.TabIndex = 0;
            this.gcMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.winExplorerView1,
            this.gridView1});
            // 
            // winExplorerView1
            // 
            this.winExplorerView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolExplorerText,
            this.gcolExplorerImage,
            this.gcolExplorerCategory});
            this.winExplorerView1.ColumnSet.GroupColumn = this.gcolExplorerCategory;
            this.winExplorerView1.ColumnSet.TextColumn = this.gcolExplorerText;
            this.winExplorerView1.ColumnSet.ExtraLargeImageColumn = this.gcolExplorerImage;
            this.winExplorerView1.ColumnSet.LargeImageColumn = this.gcolExplorerImage;
            this.winExplorerView1.ColumnSet.MediumImageColumn = this.gcolExplorerImage;
            this.winExplorerView1.ColumnSet.SmallImageColumn = this.gcolExplorerImage;
            this.winExplorerView1.GridControl = this.gcMain;
            this.winExplorerView1.Name = "winExplorerView1";
            this.winExplorerView1.OptionsBehavior.Editable = false;
            this.winExplorerView1.OptionsView.ImageLayoutMode = DevExpress.Utils.Drawing.ImageLayoutMode.BottomRight;
            this.winExplorerView1.OptionsView.ShowCheckBoxes = false;
            this.winExplorerView1.OptionsView.Style = DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewStyle.Large;
            this.winExplorerView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolExplorerText, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.winExplorerView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.View_CustomUnboundColumnData);
            this.winExplorerView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.View_SelectionChanged);
            this.winExplorerView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.View_FocusedRowChanged);
            this.winExplorerView1.DoubleClick += new System.EventHandler(this.View_DoubleClick);
            // 
            // gcolExplorerText
            // 
            this.gcolExplorerText.Caption = "Text";
            this.gcolExplorerText.FieldName = "gcolText";
            this.gcolExplorerText.Name = "gcolExplorerText";
            this.gcolExplorerText.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gcolExplorerImage
            // 
            this.gcolExplorerImage.Caption = "Image";
            this.gcolExplorerImage.FieldName = "gcolImage";
            this.gcolExplorerImage.Name = "gcolExplorerImage";
            this.gcolExplorerImage.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // gcolExplorerCategory
            // 
            this.gcolExplorerCategory.Caption = "Category";
            this.gcolExplorerCategory.FieldName = "gcolCategory";
            this.gcolExplorerCategory.Name = "gcolExplorerCategory";
            this.gcolExplorerCategory.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolText,
            this.gcolCategory,
            this.gcolRepositories});
            this.gridView1.GridControl = this.gcMain;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = true;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolText, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.View_CustomUnboundColumnData);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.View_SelectionChanged);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.View_FocusedRowChanged);
            this.gridView1.DoubleClick += new System.EventHandler(this.View_DoubleClick);
            // 
            // gcolText
            // 
            this.gcolText.Caption = "Text";
            this.gcolText.FieldName = "gcolText";
            this.gcolText.MinWidth = 17;
            this.gcolText.Name = "gcolText";
            this.gcolText.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolText.Visible = true;
            this.gcolText.VisibleIndex = 0;
            this.gcolText.Width = 64;
            // 
            // gcolCategory
            // 
            this.gcolCategory.Caption = "Category";
            this.gcolCategory.FieldName = "gcolCategory";
            this.gcolCategory.GroupIndex = 0;
            this.gcolCategory.Name = "gcolCategory";
            this.gcolCategory.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolCategory.Visible = true;
            // 
            // gcolRepositories
            // 
            this.gcolRepositories.Caption = "Supported repositories";
            this.gcolRepositories.FieldName = "gcolRepositories";
            this.gcolRepositories.Name = "gcolRepositories";
            this.gcolRepositories.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolRepositories.Visible = true;
            this.gcolRepositories.VisibleIndex = 1;
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelMain.Controls.Add(this.gcMain);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(8);
            this.panelMain.Size = new System.Drawing.Size(760, 440);
            this.panelMain.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelBottom.Controls.Add(this.panelViewSwitch);
            this.panelBottom.Controls.Add(this.panelButtons);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 440);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(760, 32);
            this.panelBottom.TabIndex = 1;
            // 
            // panelButtons
            // 
            this.panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelButtons.Controls.Add(this.cmdCancel);
            this.panelButtons.Controls.Add(this.cmdOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.Location = new System.Drawing.Point(576, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(184, 32);
            this.panelButtons.TabIndex = 1;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(94, 5);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(84, 22);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "&Cancel";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Enabled = false;
            this.cmdOK.Location = new System.Drawing.Point(6, 5);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(84, 22);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "&OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // panelViewSwitch
            // 
            this.panelViewSwitch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelViewSwitch.Controls.Add(this.searchControl1);
            this.panelViewSwitch.Controls.Add(this.cmdViewList);
            this.panelViewSwitch.Controls.Add(this.cmdViewIcons);
            this.panelViewSwitch.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelViewSwitch.Location = new System.Drawing.Point(0, 0);
            this.panelViewSwitch.Name = "panelViewSwitch";
            this.panelViewSwitch.Size = new System.Drawing.Size(448, 32);
            this.panelViewSwitch.TabIndex = 0;
            // 
            // searchControl1
            // 
            this.searchControl1.Client = this.gcMain;
            this.searchControl1.Location = new System.Drawing.Point(178, 5);
            this.searchControl1.Name = "searchControl1";
            this.searchControl1.Properties.Client = this.gcMain;
            this.searchControl1.Properties.NullValuePrompt = "Search actions...";
            this.searchControl1.Size = new System.Drawing.Size(264, 22);
            this.searchControl1.TabIndex = 2;
            // 
            // cmdViewList
            // 
            this.cmdViewList.Location = new System.Drawing.Point(90, 5);
            this.cmdViewList.Name = "cmdViewList";
            this.cmdViewList.Size = new System.Drawing.Size(80, 22);
            this.cmdViewList.TabIndex = 1;
            this.cmdViewList.Text = "List";
            this.cmdViewList.Click += new System.EventHandler(this.cmdViewList_Click);
            // 
            // cmdViewIcons
            // 
            this.cmdViewIcons.Location = new System.Drawing.Point(6, 5);
            this.cmdViewIcons.Name = "cmdViewIcons";
            this.cmdViewIcons.Size = new System.Drawing.Size(80, 22);
            this.cmdViewIcons.TabIndex = 0;
            this.cmdViewIcons.Text = "Icons";
            this.cmdViewIcons.Click += new System.EventHandler(this.cmdViewIcons_Click);
            // 
            // FormActionPicker
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(760, 472);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 400);
            this.Name = "FormActionPicker";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New action";
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.winExplorerView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelViewSwitch)).EndInit();
            this.panelViewSwitch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
