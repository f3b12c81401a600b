using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
	partial class ImportRuleListControl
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
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gcImportRules = new DevExpress.XtraGrid.GridControl();
            this.gvImportRules = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolDocType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtGroupName = new DevExpress.XtraEditors.TextEdit();
            this.importRulesDefFileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gvActions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolActionName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcImportRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImportRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();            
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importRulesDefFileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvActions)).BeginInit();
            this.SuspendLayout();
            // 
            // gcImportRules
            // 
            this.gcImportRules.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gcImportRules.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            gridLevelNode1.LevelTemplate = this.gvActions;
            gridLevelNode1.RelationName = "Actions";
            this.gcImportRules.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcImportRules.Location = new System.Drawing.Point(0, 40);
            this.gcImportRules.MainView = this.gvImportRules;
            this.gcImportRules.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gcImportRules.Name = "gcImportRules";
            this.gcImportRules.ShowOnlyPredefinedDetails = true;
            this.gcImportRules.Size = new System.Drawing.Size(666, 385);
            this.gcImportRules.TabIndex = 7;
            this.gcImportRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvImportRules,
            this.gvActions});
            // 
            // gvImportRules
            // 
            this.gvImportRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolDisplayName,
            this.gcolDocType});
            this.gvImportRules.GridControl = this.gcImportRules;
            this.gvImportRules.Name = "gvImportRules";
            this.gvImportRules.OptionsBehavior.Editable = false;
            this.gvImportRules.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvImportRules.OptionsSelection.MultiSelect = true;
            this.gvImportRules.OptionsView.ShowGroupPanel = false;
            // 
            // gcolDisplayName
            // 
            this.gcolDisplayName.Caption = "Display-Name";
            this.gcolDisplayName.FieldName = "DisplayName";
            this.gcolDisplayName.Name = "gcolDisplayName";
            this.gcolDisplayName.Visible = true;
            this.gcolDisplayName.VisibleIndex = 0;
            this.gcolDisplayName.Width = 359;
            // 
            // gcolDocType
            // 
            this.gcolDocType.Caption = "Document type";
            this.gcolDocType.FieldName = "DocType";
            this.gcolDocType.Name = "gcolDocType";
            this.gcolDocType.Visible = true;
            this.gcolDocType.VisibleIndex = 1;
            this.gcolDocType.Width = 191;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.txtGroupName);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(666, 35);
            this.panelControl1.TabIndex = 8;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(66, 16);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Namespace";
            // 
            // txtGroupName
            // 
            this.txtGroupName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.importRulesDefFileBindingSource, "Namespace", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtGroupName.Location = new System.Drawing.Point(85, 6);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(355, 22);
            this.txtGroupName.TabIndex = 0;
            // 
            // importRulesDefFileBindingSource
            // 
            this.importRulesDefFileBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.ImportRulesDefFile);
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 35);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(666, 5);
            this.panelControl2.TabIndex = 9;
            // 
            // gvActions
            // 
            this.gvActions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolActionName,
            this.gcolSummary});
            this.gvActions.GridControl = this.gcImportRules;
            this.gvActions.Name = "gvActions";
            // 
            // gcolActionName
            // 
            this.gcolActionName.Caption = "Name";
            this.gcolActionName.FieldName = "TypeName";
            this.gcolActionName.Name = "gcolActionName";
            this.gcolActionName.Visible = true;
            this.gcolActionName.VisibleIndex = 0;
            this.gcolActionName.Width = 189;
            // 
            // gcolSummary
            // 
            this.gcolSummary.Caption = "Summary";
            this.gcolSummary.FieldName = "Summary";
            this.gcolSummary.Name = "gcolSummary";
            this.gcolSummary.Visible = true;
            this.gcolSummary.VisibleIndex = 1;
            this.gcolSummary.Width = 457;
            // 
            // ImportRuleListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcImportRules);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "ImportRuleListControl";
            this.Size = new System.Drawing.Size(666, 425);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.panelControl2, 0);
            this.Controls.SetChildIndex(this.gcImportRules, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcImportRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImportRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importRulesDefFileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvActions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        #endregion
        
		private GridColumn gcolDisplayName;
		private GridView gvImportRules;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private GridColumn gcolDocType;
		private GridColumn gcolActionName;
		private GridColumn gcolSummary;
        private DevExpress.XtraEditors.TextEdit txtGroupName;
		private System.Windows.Forms.BindingSource importRulesDefFileBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gvActions;
        private GridControl gcImportRules;
    }
}
