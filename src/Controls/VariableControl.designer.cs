using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public partial class VariableControl
    {
        private DevExpress.XtraGrid.GridControl gcVariables;
        private DevExpress.XtraGrid.Views.Grid.GridView gvVariables;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtSourceFieldEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leMaskFields;
        private DevExpress.XtraGrid.Columns.GridColumn gcolRank;
        private DevExpress.XtraGrid.Columns.GridColumn gcolEventName;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbEventName;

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
            this.gcVariables = new DevExpress.XtraGrid.GridControl();
            this.gvVariables = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtSourceFieldEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcolRank = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolEventName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbEventName = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.leMaskFields = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEventName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).BeginInit();
            this.SuspendLayout();
            // 
            // gcVariables
            // 
            this.gcVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVariables.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcVariables.Location = new System.Drawing.Point(0, 0);
            this.gcVariables.MainView = this.gvVariables;
            this.gcVariables.Name = "gcVariables";
            this.gcVariables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.leMaskFields,
            this.txtSourceFieldEdit,
            this.cmbEventName});
            this.gcVariables.Size = new System.Drawing.Size(792, 390);
            this.gcVariables.TabIndex = 8;
            this.gcVariables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVariables});
            // 
            // gvVariables
            // 
            this.gvVariables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolName,
            this.gcolValue,
            this.gcolRank,
            this.gcolEventName});
            this.gvVariables.DetailHeight = 284;
            this.gvVariables.GridControl = this.gcVariables;
            this.gvVariables.Name = "gvVariables";
            this.gvVariables.OptionsDetail.EnableMasterViewMode = false;
            this.gvVariables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvVariables.OptionsSelection.MultiSelect = true;
            this.gvVariables.OptionsView.ColumnAutoWidth = false;
            this.gvVariables.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvVariables.OptionsView.ShowGroupPanel = false;
            this.gvVariables.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolRank, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvVariables.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvVariables_CustomDrawCell);
            this.gvVariables.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gvVariables_InitNewRow);
            // 
            // gcolName
            // 
            this.gcolName.Caption = "Name";
            this.gcolName.FieldName = "Name";
            this.gcolName.MinWidth = 17;
            this.gcolName.Name = "gcolName";
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 0;
            this.gcolName.Width = 147;
            // 
            // gcolValue
            // 
            this.gcolValue.Caption = "Value";
            this.gcolValue.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolValue.FieldName = "Value";
            this.gcolValue.MinWidth = 17;
            this.gcolValue.Name = "gcolValue";
            this.gcolValue.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gcolValue.Visible = true;
            this.gcolValue.VisibleIndex = 1;
            this.gcolValue.Width = 249;
            // 
            // txtSourceFieldEdit
            // 
            this.txtSourceFieldEdit.AutoHeight = false;
            this.txtSourceFieldEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
            this.txtSourceFieldEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtSourceFieldEdit_ButtonClick);
            // 
            // gcolRank
            // 
            this.gcolRank.Caption = "Rank";
            this.gcolRank.FieldName = "Rank";
            this.gcolRank.MinWidth = 17;
            this.gcolRank.Name = "gcolRank";
            this.gcolRank.Visible = true;
            this.gcolRank.VisibleIndex = 2;
            this.gcolRank.Width = 91;
            // 
            // gcolEventName
            // 
            this.gcolEventName.Caption = "Event-Name";
            this.gcolEventName.ColumnEdit = this.cmbEventName;
            this.gcolEventName.FieldName = "EventName";
            this.gcolEventName.MinWidth = 17;
            this.gcolEventName.Name = "gcolEventName";
            this.gcolEventName.Visible = true;
            this.gcolEventName.VisibleIndex = 3;
            this.gcolEventName.Width = 220;
            // 
            // cmbEventName
            // 
            this.cmbEventName.AutoHeight = false;
            this.cmbEventName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbEventName.Name = "cmbEventName";
            this.cmbEventName.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // leMaskFields
            // 
            this.leMaskFields.AutoHeight = false;
            this.leMaskFields.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leMaskFields.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Index", "#", 17, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", "Caption", 51, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 34, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.leMaskFields.Name = "leMaskFields";
            // 
            // VariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcVariables);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "VariableControl";
            this.Size = new System.Drawing.Size(792, 390);
            this.Controls.SetChildIndex(this.gcVariables, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEventName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
