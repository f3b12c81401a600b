namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    partial class BusinessObjectListControl
    {
        private DevExpress.XtraGrid.GridControl gcBusinessObjects;

        private DevExpress.XtraGrid.Views.Grid.GridView gvBusinessObjects;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Views.Grid.GridView gvProperties;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lePropType;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropRank;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropCaption;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropValidityCheck;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leValidityCheck;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn colSolutionName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropRow;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropSize;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropChapter;
        private DevExpress.XtraGrid.Columns.GridColumn gcolPropClassName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gvProperties = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolPropName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lePropType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolPropRank = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropValidityCheck = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leValidityCheck = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolPropDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropRow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBusinessObjects = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gvBusinessObjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSolutionName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropChapter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolPropClassName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lePropType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leValidityCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBusinessObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBusinessObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // gvProperties
            // 
            this.gvProperties.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcolPropName, this.gcolPropCaption, this.gcolPropType, this.gcolPropRank, this.gcolPropValidityCheck, this.gcolPropDefaultValue, this.gcolPropColumn, this.gcolPropRow, this.gcolPropSize, this.gcolPropChapter, this.gcolPropClassName });
            this.gvProperties.DetailHeight = 284;
            this.gvProperties.GridControl = this.gcBusinessObjects;
            this.gvProperties.Name = "gvProperties";
            this.gvProperties.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvProperties.OptionsView.ShowGroupPanel = false;
            this.gvProperties.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolPropRank, DevExpress.Data.ColumnSortOrder.Ascending) });
            // 
            // gcolPropName
            // 
            this.gcolPropName.Caption = "Name";
            this.gcolPropName.FieldName = "Name";
            this.gcolPropName.MinWidth = 17;
            this.gcolPropName.Name = "gcolPropName";
            this.gcolPropName.Visible = true;
            this.gcolPropName.VisibleIndex = 0;
            this.gcolPropName.Width = 159;
            // 
            // gcolPropCaption
            // 
            this.gcolPropCaption.Caption = "Caption";
            this.gcolPropCaption.FieldName = "Caption";
            this.gcolPropCaption.MinWidth = 17;
            this.gcolPropCaption.Name = "gcolPropCaption";
            this.gcolPropCaption.Visible = true;
            this.gcolPropCaption.VisibleIndex = 1;
            this.gcolPropCaption.Width = 214;
            // 
            // gcolPropType
            // 
            this.gcolPropType.Caption = "Type";
            this.gcolPropType.ColumnEdit = this.lePropType;
            this.gcolPropType.FieldName = "TypeInt";
            this.gcolPropType.MinWidth = 17;
            this.gcolPropType.Name = "gcolPropType";
            this.gcolPropType.Visible = true;
            this.gcolPropType.VisibleIndex = 3;
            this.gcolPropType.Width = 88;
            // 
            // lePropType
            // 
            this.lePropType.AutoHeight = false;
            this.lePropType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.lePropType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name") });
            this.lePropType.DisplayMember = "Name";
            this.lePropType.Name = "lePropType";
            this.lePropType.ValueMember = "Value";
            // 
            // gcolPropRank
            // 
            this.gcolPropRank.Caption = "Rank";
            this.gcolPropRank.FieldName = "Rank";
            this.gcolPropRank.MinWidth = 17;
            this.gcolPropRank.Name = "gcolPropRank";
            this.gcolPropRank.Visible = true;
            this.gcolPropRank.VisibleIndex = 4;
            this.gcolPropRank.Width = 99;
            // 
            // gcolPropValidityCheck
            // 
            this.gcolPropValidityCheck.Caption = "Validity";
            this.gcolPropValidityCheck.ColumnEdit = this.leValidityCheck;
            this.gcolPropValidityCheck.FieldName = "ValidityCheckID";
            this.gcolPropValidityCheck.MinWidth = 17;
            this.gcolPropValidityCheck.Name = "gcolPropValidityCheck";
            this.gcolPropValidityCheck.Visible = true;
            this.gcolPropValidityCheck.VisibleIndex = 5;
            this.gcolPropValidityCheck.Width = 70;
            // 
            // leValidityCheck
            // 
            this.leValidityCheck.AutoHeight = false;
            this.leValidityCheck.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.leValidityCheck.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", "Caption") });
            this.leValidityCheck.DisplayMember = "Caption";
            this.leValidityCheck.Name = "leValidityCheck";
            this.leValidityCheck.ValueMember = "ID";
            // 
            // gcolPropDefaultValue
            // 
            this.gcolPropDefaultValue.Caption = "Default";
            this.gcolPropDefaultValue.FieldName = "DefaultValue";
            this.gcolPropDefaultValue.Name = "gcolPropDefaultValue";
            this.gcolPropDefaultValue.Visible = true;
            this.gcolPropDefaultValue.VisibleIndex = 2;
            this.gcolPropDefaultValue.Width = 85;
            // 
            // gcolPropColumn
            // 
            this.gcolPropColumn.Caption = "Column";
            this.gcolPropColumn.FieldName = "Column";
            this.gcolPropColumn.Name = "gcolPropColumn";
            this.gcolPropColumn.Visible = true;
            this.gcolPropColumn.VisibleIndex = 6;
            // 
            // gcolPropRow
            // 
            this.gcolPropRow.Caption = "Row";
            this.gcolPropRow.FieldName = "Row";
            this.gcolPropRow.Name = "gcolPropRow";
            this.gcolPropRow.Visible = true;
            this.gcolPropRow.VisibleIndex = 7;
            // 
            // gcBusinessObjects
            // 
            this.gcBusinessObjects.DataSource = this.bindingSource1;
            this.gcBusinessObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcBusinessObjects.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            gridLevelNode1.LevelTemplate = this.gvProperties;
            gridLevelNode1.RelationName = "Properties";
            this.gcBusinessObjects.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            this.gcBusinessObjects.Location = new System.Drawing.Point(0, 0);
            this.gcBusinessObjects.MainView = this.gvBusinessObjects;
            this.gcBusinessObjects.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcBusinessObjects.Name = "gcBusinessObjects";
            this.gcBusinessObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.lePropType, this.leValidityCheck });
            this.gcBusinessObjects.ShowOnlyPredefinedDetails = true;
            this.gcBusinessObjects.Size = new System.Drawing.Size(791, 385);
            this.gcBusinessObjects.TabIndex = 4;
            this.gcBusinessObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvBusinessObjects, this.gvProperties });
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(Belveza.Ftp4Elo.Configuration.BusinessObject);
            // 
            // gvBusinessObjects
            // 
            this.gvBusinessObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colDescription, this.colName, this.colSolutionName });
            this.gvBusinessObjects.DetailHeight = 284;
            this.gvBusinessObjects.GridControl = this.gcBusinessObjects;
            this.gvBusinessObjects.Name = "gvBusinessObjects";
            this.gvBusinessObjects.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gvBusinessObjects.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvBusinessObjects.OptionsView.ShowGroupPanel = false;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.MinWidth = 17;
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 382;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 17;
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 207;
            // 
            // colSolutionName
            // 
            this.colSolutionName.Caption = "Solution name";
            this.colSolutionName.FieldName = "SolutionName";
            this.colSolutionName.Name = "colSolutionName";
            this.colSolutionName.Visible = true;
            this.colSolutionName.VisibleIndex = 2;
            this.colSolutionName.Width = 177;
            // 
            // gcolPropSize
            // 
            this.gcolPropSize.Caption = "Size";
            this.gcolPropSize.FieldName = "Size";
            this.gcolPropSize.Name = "gcolPropSize";
            this.gcolPropSize.Visible = true;
            this.gcolPropSize.VisibleIndex = 8;
            // 
            // gcolPropChapter
            // 
            this.gcolPropChapter.Caption = "Chapter";
            this.gcolPropChapter.FieldName = "Chapter";
            this.gcolPropChapter.Name = "gcolPropChapter";
            this.gcolPropChapter.Visible = true;
            this.gcolPropChapter.VisibleIndex = 9;
            // 
            // gcolPropClassName
            // 
            this.gcolPropClassName.Caption = "Class-Name";
            this.gcolPropClassName.FieldName = "ClassName";
            this.gcolPropClassName.Name = "gcolPropClassName";
            this.gcolPropClassName.Visible = true;
            this.gcolPropClassName.VisibleIndex = 10;
            // 
            // BusinessObjectListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcBusinessObjects);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "BusinessObjectListControl";
            this.Size = new System.Drawing.Size(791, 385);
            this.Controls.SetChildIndex(this.gcBusinessObjects, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lePropType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leValidityCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBusinessObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBusinessObjects)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
