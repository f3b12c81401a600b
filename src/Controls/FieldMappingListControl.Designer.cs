namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
  partial class FieldMappingListControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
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
      this.gcFieldMappings = new DevExpress.XtraGrid.GridControl();
      this.gvMetaMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gcolDest = new DevExpress.XtraGrid.Columns.GridColumn();
      this.cmbDestination = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.gcolSource = new DevExpress.XtraGrid.Columns.GridColumn();
      this.txtSourceFieldEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.gcolSqlType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.cmbSqlType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.gcoLength = new DevExpress.XtraGrid.Columns.GridColumn();
      this.leMaskFields = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.gcolPrimaryKey = new DevExpress.XtraGrid.Columns.GridColumn();
      ( (System.ComponentModel.ISupportInitialize)( this.popupMenu1 ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.gcFieldMappings ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.gvMetaMappings ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cmbDestination ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.txtSourceFieldEdit ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cmbSqlType ) ).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.leMaskFields ) ).BeginInit();
      this.SuspendLayout();
      // 
      // gcFieldMappings
      // 
      this.gcFieldMappings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gcFieldMappings.Location = new System.Drawing.Point( 0, 0 );
      this.gcFieldMappings.MainView = this.gvMetaMappings;
      this.gcFieldMappings.Name = "gcFieldMappings";
      this.gcFieldMappings.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.leMaskFields,
            this.txtSourceFieldEdit,
            this.cmbDestination,
            this.cmbSqlType} );
      this.gcFieldMappings.Size = new System.Drawing.Size( 761, 403 );
      this.gcFieldMappings.TabIndex = 7;
      this.gcFieldMappings.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMetaMappings} );
      // 
      // gvMetaMappings
      // 
      this.gvMetaMappings.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolDest,
            this.gcolSource,
            this.gcolSqlType,
            this.gcoLength,
            this.gcolPrimaryKey} );
      this.gvMetaMappings.GridControl = this.gcFieldMappings;
      this.gvMetaMappings.Name = "gvMetaMappings";
      this.gvMetaMappings.OptionsDetail.EnableMasterViewMode = false;
      this.gvMetaMappings.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gvMetaMappings.OptionsSelection.MultiSelect = true;
      this.gvMetaMappings.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.gvMetaMappings.OptionsView.ShowGroupPanel = false;
      // 
      // gcolDest
      // 
      this.gcolDest.Caption = "Destination";
      this.gcolDest.ColumnEdit = this.cmbDestination;
      this.gcolDest.FieldName = "Destination";
      this.gcolDest.Name = "gcolDest";
      this.gcolDest.Visible = true;
      this.gcolDest.VisibleIndex = 0;
      this.gcolDest.Width = 130;
      // 
      // cmbDestination
      // 
      this.cmbDestination.AutoHeight = false;
      this.cmbDestination.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
      this.cmbDestination.Name = "cmbDestination";
      // 
      // gcolSource
      // 
      this.gcolSource.Caption = "Source";
      this.gcolSource.ColumnEdit = this.txtSourceFieldEdit;
      this.gcolSource.FieldName = "Source";
      this.gcolSource.Name = "gcolSource";
      this.gcolSource.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
      this.gcolSource.Visible = true;
      this.gcolSource.VisibleIndex = 1;
      this.gcolSource.Width = 291;
      // 
      // txtSourceFieldEdit
      // 
      this.txtSourceFieldEdit.AutoHeight = false;
      this.txtSourceFieldEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
      this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
      this.txtSourceFieldEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.txtSourceFieldEdit_ButtonClick );
      // 
      // gcolSqlType
      // 
      this.gcolSqlType.Caption = "SQL-Type";
      this.gcolSqlType.ColumnEdit = this.cmbSqlType;
      this.gcolSqlType.FieldName = "SqlType";
      this.gcolSqlType.Name = "gcolSqlType";
      this.gcolSqlType.Visible = true;
      this.gcolSqlType.VisibleIndex = 2;
      this.gcolSqlType.Width = 133;
      // 
      // cmbSqlType
      // 
      this.cmbSqlType.AutoHeight = false;
      this.cmbSqlType.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
      this.cmbSqlType.Name = "cmbSqlType";
      // 
      // gcoLength
      // 
      this.gcoLength.Caption = "Len";
      this.gcoLength.FieldName = "Length";
      this.gcoLength.Name = "gcoLength";
      this.gcoLength.Visible = true;
      this.gcoLength.VisibleIndex = 3;
      this.gcoLength.Width = 99;
      // 
      // leMaskFields
      // 
      this.leMaskFields.AutoHeight = false;
      this.leMaskFields.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
      this.leMaskFields.Columns.AddRange( new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Index", "#"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", "Caption", 60, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 40, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)} );
      this.leMaskFields.Name = "leMaskFields";
      // 
      // gcolPrimaryKey
      // 
      this.gcolPrimaryKey.Caption = "Primary-Key";
      this.gcolPrimaryKey.FieldName = "PrimaryKey";
      this.gcolPrimaryKey.Name = "gcolPrimaryKey";
      this.gcolPrimaryKey.Visible = true;
      this.gcolPrimaryKey.VisibleIndex = 4;
      this.gcolPrimaryKey.Width = 83;
      // 
      // FieldMappingListControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.gcFieldMappings );
      this.Name = "FieldMappingListControl";
      this.Size = new System.Drawing.Size( 761, 403 );
      this.Controls.SetChildIndex( this.gcFieldMappings, 0 );
      ( (System.ComponentModel.ISupportInitialize)( this.popupMenu1 ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.gcFieldMappings ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.gvMetaMappings ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cmbDestination ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.txtSourceFieldEdit ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.cmbSqlType ) ).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.leMaskFields ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion
  }
}
