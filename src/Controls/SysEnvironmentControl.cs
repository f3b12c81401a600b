/*
 * Shows the parameters of a SysEnvironment object in a grid sorted by name, with a footer label
 * showing the current stage name. Assigning DataSource binds the grid to the object's Parameters
 * list. It also refills the Name column's drop-down with the names returned by
 * GetSpecialVariableNames(false). That combo box is created in the constructor, so the refill
 * depends on the constructor having run first. Each committed row edit reads the stage name into
 * the footer label again.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls {
    public class SysEnvironmentControl : ListControl, IDataSourceControl {
        private object m_dataSource;

        private GridControl gcSysEnvironment;
        private GridView gvParameters;
        private BindingSource bsParameters;
        private DevExpress.XtraGrid.Columns.GridColumn colAsVariable;
        private DevExpress.XtraGrid.Columns.GridColumn colEncrypted;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colRank;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraGrid.Columns.GridColumn colParentObject;
        private DevExpress.XtraGrid.Columns.GridColumn colRequired;
        private System.ComponentModel.IContainer components;
        private PanelControl panelControl1;
        private LabelControl lblStageName;

        public SysEnvironmentControl() {
            m_dataSource = null;
            components = null;

            InitializeComponent();

            #region Additional Bindings
            // The Name column gets an editable combo box (Standard text style), so a name can be
            // picked from the suggestions or typed freely; its items are filled in the DataSource
            // setter.
            RepositoryItemComboBox ccNames = new RepositoryItemComboBox();
            ccNames.TextEditStyle = TextEditStyles.Standard;
            gcSysEnvironment.RepositoryItems.Add(ccNames); 
            colName.ColumnEdit = ccNames;
            #endregion

            this.Text = "Environment";
            HookGridControl(gcSysEnvironment, typeof(SysEnvironmentParameter), typeof(SysEnvironmentControl));
            this.DisableEdit(); this.DisableNew();

            lblStageName.Text = Ftp4EloGlobals.StageName;
        }

        public object DataSource {
            get { return m_dataSource; }
            set {
                // Any value is stored and returned by the getter, but only a SysEnvironment
                // rebinds the grid; other values, null included, leave the previous binding and
                // combo items in place.
                m_dataSource = value;
                if (value is SysEnvironment cls) {
                    bsParameters.DataSource = cls.Parameters;

                    var ccNames = colName.ColumnEdit as RepositoryItemComboBox;
                    // Items are cleared before the refill so names from a previously assigned
                    // environment do not pile up.
                    if (ccNames != null) ccNames.Items.Clear();
                    if (ccNames != null) ccNames.Items.AddRange(cls.GetSpecialVariableNames(false).Cast<object>().ToArray());
                };
            }
        }

        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
        }

        private void gvParameters_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e) {
            // RowUpdated fires after a row is posted to its list, so the footer shows the stage
            // name as it stands after the edit.
            lblStageName.Text = Ftp4EloGlobals.StageName;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gcSysEnvironment = new DevExpress.XtraGrid.GridControl();
            this.bsParameters = new System.Windows.Forms.BindingSource(this.components);
            this.gvParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAsVariable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEncrypted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRank = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRequired = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParentObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblStageName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSysEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcSysEnvironment
            // 
            this.gcSysEnvironment.DataSource = this.bsParameters;
            this.gcSysEnvironment.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gcSysEnvironment.EmbeddedNavigator
            // 
            this.gcSysEnvironment.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcSysEnvironment.Location = new System.Drawing.Point(0, 0);
            this.gcSysEnvironment.MainView = this.gvParameters;
            this.gcSysEnvironment.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcSysEnvironment.Name = "gcSysEnvironment";
            this.gcSysEnvironment.Size = new System.Drawing.Size(825, 352);
            this.gcSysEnvironment.TabIndex = 4;
            this.gcSysEnvironment.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParameters});
            // 
            // bsParameters
            // 
            this.bsParameters.DataSource = typeof(Belveza.Ftp4Elo.Configuration.SysEnvironmentParameter);
            // 
            // gvParameters
            // 
            this.gvParameters.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAsVariable,
            this.colEncrypted,
            this.colName,
            this.colRank,
            this.colValue,
            this.colRequired,
            this.colParentObject});
            this.gvParameters.DetailHeight = 284;
            this.gvParameters.GridControl = this.gcSysEnvironment;
            this.gvParameters.Name = "gvParameters";
            this.gvParameters.OptionsSelection.MultiSelect = true;
            this.gvParameters.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvParameters.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvParameters.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gvParameters_RowUpdated);
            // 
            // colAsVariable
            // 
            this.colAsVariable.Caption = "V";
            this.colAsVariable.FieldName = "AsVariable";
            this.colAsVariable.MinWidth = 21;
            this.colAsVariable.Name = "colAsVariable";
            this.colAsVariable.ToolTip = "Register as environment variable";
            this.colAsVariable.Visible = true;
            this.colAsVariable.VisibleIndex = 2;
            this.colAsVariable.Width = 22;
            // 
            // colEncrypted
            // 
            this.colEncrypted.Caption = "E";
            this.colEncrypted.FieldName = "Encrypted";
            this.colEncrypted.MinWidth = 21;
            this.colEncrypted.Name = "colEncrypted";
            this.colEncrypted.ToolTip = "Parameter as password encrypted";
            this.colEncrypted.Visible = true;
            this.colEncrypted.VisibleIndex = 3;
            this.colEncrypted.Width = 21;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 21;
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 149;
            // 
            // colRank
            // 
            this.colRank.FieldName = "Rank";
            this.colRank.MinWidth = 21;
            this.colRank.Name = "colRank";
            this.colRank.Visible = true;
            this.colRank.VisibleIndex = 5;
            this.colRank.Width = 74;
            // 
            // colValue
            // 
            this.colValue.FieldName = "Value";
            this.colValue.MinWidth = 21;
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            this.colValue.Width = 520;
            // 
            // colRequired
            // 
            this.colRequired.Caption = "R";
            this.colRequired.FieldName = "Required";
            this.colRequired.MinWidth = 21;
            this.colRequired.Name = "colRequired";
            this.colRequired.ToolTip = "Parameter is required";
            this.colRequired.Visible = true;
            this.colRequired.VisibleIndex = 4;
            this.colRequired.Width = 21;
            // 
            // colParentObject
            // 
            this.colParentObject.FieldName = "ParentObject";
            this.colParentObject.MinWidth = 21;
            this.colParentObject.Name = "colParentObject";
            this.colParentObject.Width = 146;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lblStageName);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 352);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
            this.panelControl1.Size = new System.Drawing.Size(825, 33);
            this.panelControl1.TabIndex = 5;
            // 
            // lblStageName
            // 
            this.lblStageName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStageName.Location = new System.Drawing.Point(10, 10);
            this.lblStageName.Name = "lblStageName";
            this.lblStageName.Size = new System.Drawing.Size(102, 13);
            this.lblStageName.TabIndex = 0;
            this.lblStageName.Text = "#current stage name";
            // 
            // SysEnvironmentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.gcSysEnvironment);
            this.Controls.Add(this.panelControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "SysEnvironmentControl";
            this.Size = new System.Drawing.Size(825, 385);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.gcSysEnvironment, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSysEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
