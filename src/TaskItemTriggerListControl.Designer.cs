namespace Belveza.Ftp4Elo.Configuration.UI;

partial class TaskItemTriggerListControl
{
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
        this.gcTriggers = new DevExpress.XtraGrid.GridControl();
        this.bsTriggers = new System.Windows.Forms.BindingSource(this.components);
        this.gvTriggers = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
        this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
        this.colEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colRepeatUnit = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colRepeatInterval = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colRunInterval = new DevExpress.XtraGrid.Columns.GridColumn();
        this.cmbChecked = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
        ((System.ComponentModel.ISupportInitialize)(this.gcTriggers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.bsTriggers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gvTriggers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbChecked)).BeginInit();
        this.SuspendLayout();
        // 
        // gcTriggers
        // 
        this.gcTriggers.DataSource = this.bsTriggers;
        this.gcTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gcTriggers.Location = new System.Drawing.Point(0, 0);
        this.gcTriggers.MainView = this.gvTriggers;
        this.gcTriggers.Name = "gcTriggers";
        this.gcTriggers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[]{
            this.repositoryItemTimeEdit1,this.cmbChecked});
        this.gcTriggers.Size = new System.Drawing.Size(861, 498);
        this.gcTriggers.TabIndex = 0;
        this.gcTriggers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]{
            this.gvTriggers});
        this.gcTriggers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gcTriggers_KeyUp);
        // 
        // bsTriggers
        // 
        this.bsTriggers.DataSource = typeof(TaskItemTrigger);
        // 
        // gvTriggers
        // 
        this.gvTriggers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]{
            this.colStartTime,
            this.colEndTime,
            this.colRepeatUnit,
            this.colRepeatInterval,
            this.colRunInterval});
        this.gvTriggers.GridControl = this.gcTriggers;
        this.gvTriggers.Name = "gvTriggers";
        this.gvTriggers.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
        this.gvTriggers.OptionsView.ShowGroupPanel = false;
        this.gvTriggers.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvTriggers_CustomUnboundColumnData);
        // 
        // colStartTime
        // 
        this.colStartTime.Caption = "Start time";
        this.colStartTime.ColumnEdit = this.repositoryItemTimeEdit1;
        this.colStartTime.FieldName = "colStartTime";
        this.colStartTime.Name = "colStartTime";
        this.colStartTime.UnboundType = DevExpress.Data.UnboundColumnType.Object;
        this.colStartTime.Visible = true;
        this.colStartTime.VisibleIndex = 0;
        // 
        // repositoryItemTimeEdit1
        // 
        this.repositoryItemTimeEdit1.AutoHeight = false;
        this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
        this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
        // 
        // colEndTime
        // 
        this.colEndTime.Caption = "End time";
        this.colEndTime.ColumnEdit = this.repositoryItemTimeEdit1;
        this.colEndTime.FieldName = "colEndTime";
        this.colEndTime.Name = "colEndTime";
        this.colEndTime.UnboundType = DevExpress.Data.UnboundColumnType.Object;
        this.colEndTime.Visible = true;
        this.colEndTime.VisibleIndex = 1;
        // 
        // colRepeatUnit
        // 
        this.colRepeatUnit.FieldName = "RepeatUnit";
        this.colRepeatUnit.Name = "colRepeatUnit";
        this.colRepeatUnit.Visible = true;
        this.colRepeatUnit.VisibleIndex = 4;
        // 
        // colRepeatInterval
        // 
        this.colRepeatInterval.FieldName = "RepeatInterval";
        this.colRepeatInterval.Name = "colRepeatInterval";
        this.colRepeatInterval.Visible = true;
        this.colRepeatInterval.VisibleIndex = 3;
        // 
        // colRunInterval
        // 
        this.colRunInterval.ColumnEdit = this.cmbChecked;
        this.colRunInterval.FieldName = "RunInterval";
        this.colRunInterval.Name = "colRunInterval";
        this.colRunInterval.Visible = true;
        this.colRunInterval.VisibleIndex = 2;
        // 
        // cmbChecked
        // 
        this.cmbChecked.AutoHeight = false;
        this.cmbChecked.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
        this.cmbChecked.Name = "cmbChecked";
        // 
        // TaskItemTriggerListControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gcTriggers);
        this.Name = "TaskItemTriggerListControl";
        this.Size = new System.Drawing.Size(861, 498);
        ((System.ComponentModel.ISupportInitialize)(this.gcTriggers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.bsTriggers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gvTriggers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbChecked)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
    private DevExpress.XtraGrid.GridControl gcTriggers;
    private DevExpress.XtraGrid.Views.Grid.GridView gvTriggers;
    private System.Windows.Forms.BindingSource bsTriggers;
    private DevExpress.XtraGrid.Columns.GridColumn colRepeatUnit;
    private DevExpress.XtraGrid.Columns.GridColumn colRepeatInterval;
    private DevExpress.XtraGrid.Columns.GridColumn colRunInterval;
    private DevExpress.XtraGrid.Columns.GridColumn colEndTime;
    private DevExpress.XtraGrid.Columns.GridColumn colStartTime;
    private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit cmbChecked;
}
