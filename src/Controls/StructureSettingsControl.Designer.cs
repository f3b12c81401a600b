namespace Belveza.Ftp4Elo.Configuration.UI.Controls {
    using System;
    
    
    partial class StructureSettingsControl {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.chkUseStructureTree = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chkMoveLinkedDocuments = new DevExpress.XtraEditors.CheckEdit();
            this.importRuleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkTransportACL = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtELOAutoIndex = new DevExpress.XtraEditors.ButtonEdit();
            this.cmdAddFromArchive = new DevExpress.XtraEditors.SimpleButton();
            this.structureTreeControl1 = new Belveza.Ftp4Elo.Configuration.UI.Controls.StructureTreeControl();
            this.chkUseELOIndex = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutST = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutELOAutoIndex = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseStructureTree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkMoveLinkedDocuments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importRuleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTransportACL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtELOAutoIndex.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseELOIndex.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutELOAutoIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // chkUseStructureTree
            // 
            this.chkUseStructureTree.Location = new System.Drawing.Point(12, 65);
            this.chkUseStructureTree.Name = "chkUseStructureTree";
            this.chkUseStructureTree.Properties.Caption = "Use structure tree functionality";
            this.chkUseStructureTree.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkUseStructureTree.Properties.RadioGroupIndex = 1;
            this.chkUseStructureTree.Size = new System.Drawing.Size(411, 20);
            this.chkUseStructureTree.StyleController = this.layoutControl1;
            this.chkUseStructureTree.TabIndex = 2;
            this.chkUseStructureTree.TabStop = false;
            this.chkUseStructureTree.CheckedChanged += new System.EventHandler(this.chkUseStructureTree_CheckedChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.chkMoveLinkedDocuments);
            this.layoutControl1.Controls.Add(this.chkTransportACL);
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Controls.Add(this.cmdAddFromArchive);
            this.layoutControl1.Controls.Add(this.chkUseStructureTree);
            this.layoutControl1.Controls.Add(this.structureTreeControl1);
            this.layoutControl1.Controls.Add(this.chkUseELOIndex);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(865, 334, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(574, 464);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // chkMoveLinkedDocuments
            // 
            this.chkMoveLinkedDocuments.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.importRuleBindingSource, "MoveLinkedObjects", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkMoveLinkedDocuments.Location = new System.Drawing.Point(12, 432);
            this.chkMoveLinkedDocuments.Name = "chkMoveLinkedDocuments";
            this.chkMoveLinkedDocuments.Properties.Caption = "Move linked documents/folders";
            this.chkMoveLinkedDocuments.Size = new System.Drawing.Size(550, 20);
            this.chkMoveLinkedDocuments.StyleController = this.layoutControl1;
            this.chkMoveLinkedDocuments.TabIndex = 6;
            // 
            // importRuleBindingSource
            // 
            this.importRuleBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.ImportRule);
            // 
            // chkTransportACL
            // 
            this.chkTransportACL.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.importRuleBindingSource, "TransportACL", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkTransportACL.Location = new System.Drawing.Point(12, 408);
            this.chkTransportACL.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkTransportACL.Name = "chkTransportACL";
            this.chkTransportACL.Properties.Caption = "Transport ACL from parent when moving";
            this.chkTransportACL.Size = new System.Drawing.Size(550, 20);
            this.chkTransportACL.StyleController = this.layoutControl1;
            this.chkTransportACL.TabIndex = 5;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.txtELOAutoIndex);
            this.panelControl1.Location = new System.Drawing.Point(12, 36);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(15, 0, 10, 7);
            this.panelControl1.Size = new System.Drawing.Size(550, 24);
            this.panelControl1.TabIndex = 1;
            // 
            // txtELOAutoIndex
            // 
            this.txtELOAutoIndex.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.importRuleBindingSource, "ELOAutoIndex", true));
            this.txtELOAutoIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtELOAutoIndex.Location = new System.Drawing.Point(17, 2);
            this.txtELOAutoIndex.Name = "txtELOAutoIndex";
            this.txtELOAutoIndex.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)7, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", "reset", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.txtELOAutoIndex.Properties.NullText = "<Default: use ELO auto index from document mask>";
            this.txtELOAutoIndex.Size = new System.Drawing.Size(521, 20);
            this.txtELOAutoIndex.TabIndex = 0;
            this.txtELOAutoIndex.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtELOAutoIndex_ButtonPressed);
            // 
            // cmdAddFromArchive
            // 
            this.cmdAddFromArchive.Location = new System.Drawing.Point(427, 64);
            this.cmdAddFromArchive.Name = "cmdAddFromArchive";
            this.cmdAddFromArchive.Size = new System.Drawing.Size(135, 22);
            this.cmdAddFromArchive.StyleController = this.layoutControl1;
            this.cmdAddFromArchive.TabIndex = 3;
            this.cmdAddFromArchive.Text = "Add from archive...";
            this.cmdAddFromArchive.Click += new System.EventHandler(this.cmdAddFromArchive_Click);
            // 
            // structureTreeControl1
            // 
            this.structureTreeControl1.Caption = "";
            this.structureTreeControl1.DataSource = null;
            this.structureTreeControl1.Description = "Structure tree";
            this.structureTreeControl1.Location = new System.Drawing.Point(12, 90);
            this.structureTreeControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.structureTreeControl1.Name = "structureTreeControl1";
            this.structureTreeControl1.Size = new System.Drawing.Size(550, 314);
            this.structureTreeControl1.TabIndex = 4;
            // 
            // chkUseELOIndex
            // 
            this.chkUseELOIndex.Location = new System.Drawing.Point(12, 12);
            this.chkUseELOIndex.Name = "chkUseELOIndex";
            this.chkUseELOIndex.Properties.Caption = "Use ELO automatic indexing functionality";
            this.chkUseELOIndex.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkUseELOIndex.Properties.RadioGroupIndex = 1;
            this.chkUseELOIndex.Size = new System.Drawing.Size(550, 20);
            this.chkUseELOIndex.StyleController = this.layoutControl1;
            this.chkUseELOIndex.TabIndex = 0;
            this.chkUseELOIndex.TabStop = false;
            this.chkUseELOIndex.CheckedChanged += new System.EventHandler(this.chkUseELOIndex_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutST,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutELOAutoIndex,
            this.layoutControlItem2,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(574, 464);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkUseELOIndex;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(554, 24);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutST
            // 
            this.layoutST.Control = this.structureTreeControl1;
            this.layoutST.CustomizationFormText = "layoutControlItem2";
            this.layoutST.Location = new System.Drawing.Point(0, 78);
            this.layoutST.Name = "layoutST";
            this.layoutST.Size = new System.Drawing.Size(554, 318);
            this.layoutST.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chkUseStructureTree;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 52);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(415, 26);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cmdAddFromArchive;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(415, 52);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(139, 26);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutELOAutoIndex
            // 
            this.layoutELOAutoIndex.Control = this.panelControl1;
            this.layoutELOAutoIndex.CustomizationFormText = "layoutControlItem5";
            this.layoutELOAutoIndex.Location = new System.Drawing.Point(0, 24);
            this.layoutELOAutoIndex.Name = "layoutELOAutoIndex";
            this.layoutELOAutoIndex.Size = new System.Drawing.Size(554, 28);
            this.layoutELOAutoIndex.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkTransportACL;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 396);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(554, 24);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.chkMoveLinkedDocuments;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 420);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(554, 24);
            this.layoutControlItem5.TextVisible = false;
            // 
            // StructureSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "StructureSettingsControl";
            this.Size = new System.Drawing.Size(574, 464);
            ((System.ComponentModel.ISupportInitialize)(this.chkUseStructureTree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkMoveLinkedDocuments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importRuleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTransportACL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtELOAutoIndex.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseELOIndex.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutELOAutoIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);

        }
        
        #endregion

        private DevExpress.XtraEditors.CheckEdit chkUseStructureTree;
        private DevExpress.XtraEditors.CheckEdit chkUseELOIndex;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private StructureTreeControl structureTreeControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutST;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton cmdAddFromArchive;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutELOAutoIndex;
        private System.Windows.Forms.BindingSource importRuleBindingSource;
        private DevExpress.XtraEditors.ButtonEdit txtELOAutoIndex;
        private DevExpress.XtraEditors.CheckEdit chkTransportACL;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.CheckEdit chkMoveLinkedDocuments;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    }
}
