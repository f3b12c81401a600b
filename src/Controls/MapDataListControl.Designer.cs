using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    partial class MapDataListControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcMetaMappings = new DevExpress.XtraGrid.GridControl();
            this.gvMetaMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolDest = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leMaskFields = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtSourceFieldEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMetaMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMetaMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMetaMappings
            // 
            this.gcMetaMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMetaMappings.Location = new System.Drawing.Point(0, 0);
            this.gcMetaMappings.MainView = this.gvMetaMappings;
            this.gcMetaMappings.Name = "gcMetaMappings";
            this.gcMetaMappings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.leMaskFields,
            this.txtSourceFieldEdit});
            this.gcMetaMappings.Size = new System.Drawing.Size(413, 219);
            this.gcMetaMappings.TabIndex = 7;
            this.gcMetaMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMetaMappings});
            // 
            // gvMetaMappings
            // 
            this.gvMetaMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolDest,
            this.gcolSource});
            this.gvMetaMappings.GridControl = this.gcMetaMappings;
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
            this.gcolDest.FieldName = "Destination";
            this.gcolDest.Name = "gcolDest";
            this.gcolDest.Visible = true;
            this.gcolDest.VisibleIndex = 0;
            this.gcolDest.Width = 135;
            // 
            // leMaskFields
            // 
            this.leMaskFields.AutoHeight = false;
            this.leMaskFields.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leMaskFields.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Index", "#"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", 60, "Caption"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", 40, "Name")});
            this.leMaskFields.Name = "leMaskFields";
            // 
            // gcolSource
            // 
            this.gcolSource.Caption = "Source";
            this.gcolSource.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolSource.FieldName = "Source";
            this.gcolSource.Name = "gcolSource";
            this.gcolSource.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.gcolSource.Visible = true;
            this.gcolSource.VisibleIndex = 1;
            this.gcolSource.Width = 346;
            // 
            // txtSourceFieldEdit
            // 
            this.txtSourceFieldEdit.AutoHeight = false;
            this.txtSourceFieldEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
            this.txtSourceFieldEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtSourceFieldEdit_ButtonClick);
            // 
            // MapDataListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcMetaMappings);
            this.Name = "MapDataListControl";
            this.Size = new System.Drawing.Size(413, 219);
            this.Controls.SetChildIndex(this.gcMetaMappings, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcMetaMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMetaMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
