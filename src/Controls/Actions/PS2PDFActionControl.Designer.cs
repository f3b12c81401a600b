namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    partial class PS2PDFActionControl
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
            this.cmdBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.pcTextbox1 = new DevExpress.XtraEditors.PanelControl();
            this.txtOutputDir = new DevExpress.XtraEditors.TextEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelTop = new DevExpress.XtraEditors.PanelControl();
            this.lblOutputDirectory = new DevExpress.XtraEditors.LabelControl();
            this.chkSingleFiles = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chkUsePDFABMode = new DevExpress.XtraEditors.CheckEdit();
            this.pS2PDFActionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pcTextbox1)).BeginInit();
            this.pcTextbox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSingleFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePDFABMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pS2PDFActionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(5, 1);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(27, 18);
            this.cmdBrowse.TabIndex = 1;
            this.cmdBrowse.Text = "...";
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // pcTextbox1
            // 
            this.pcTextbox1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcTextbox1.Controls.Add(this.txtOutputDir);
            this.pcTextbox1.Controls.Add(this.panelControl1);
            this.pcTextbox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pcTextbox1.Location = new System.Drawing.Point(0, 20);
            this.pcTextbox1.Name = "pcTextbox1";
            this.pcTextbox1.Padding = new System.Windows.Forms.Padding(19, 5, 4, 4);
            this.pcTextbox1.Size = new System.Drawing.Size(446, 29);
            this.pcTextbox1.TabIndex = 10;
            // 
            // txtOutputDir
            // 
            this.txtOutputDir.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pS2PDFActionBindingSource, "OutputDir", true));
            this.txtOutputDir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutputDir.Location = new System.Drawing.Point(19, 5);
            this.txtOutputDir.Name = "txtOutputDir";
            this.txtOutputDir.Size = new System.Drawing.Size(385, 20);
            this.txtOutputDir.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.cmdBrowse);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl1.Location = new System.Drawing.Point(404, 5);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(38, 20);
            this.panelControl1.TabIndex = 2;
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTop.Controls.Add(this.lblOutputDirectory);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(446, 20);
            this.panelTop.TabIndex = 11;
            // 
            // lblOutputDirectory
            // 
            this.lblOutputDirectory.Location = new System.Drawing.Point(7, 3);
            this.lblOutputDirectory.Name = "lblOutputDirectory";
            this.lblOutputDirectory.Size = new System.Drawing.Size(82, 13);
            this.lblOutputDirectory.TabIndex = 1;
            this.lblOutputDirectory.Text = "Output-Directory";
            // 
            // chkSingleFiles
            // 
            this.chkSingleFiles.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pS2PDFActionBindingSource, "CreateSingleFiles", true));
            this.chkSingleFiles.Location = new System.Drawing.Point(18, 2);
            this.chkSingleFiles.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkSingleFiles.Name = "chkSingleFiles";
            this.chkSingleFiles.Properties.Caption = "Create single files";
            this.chkSingleFiles.Size = new System.Drawing.Size(188, 19);
            this.chkSingleFiles.TabIndex = 0;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.chkUsePDFABMode);
            this.panelControl2.Controls.Add(this.chkSingleFiles);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 49);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(446, 47);
            this.panelControl2.TabIndex = 12;
            // 
            // chkUsePDFABMode
            // 
            this.chkUsePDFABMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pS2PDFActionBindingSource, "UsePDFABMode", true));
            this.chkUsePDFABMode.Location = new System.Drawing.Point(18, 25);
            this.chkUsePDFABMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkUsePDFABMode.Name = "chkUsePDFABMode";
            this.chkUsePDFABMode.Properties.Caption = "Use PDF/1ab Mode";
            this.chkUsePDFABMode.Size = new System.Drawing.Size(188, 19);
            this.chkUsePDFABMode.TabIndex = 1;
            // 
            // pS2PDFActionBindingSource
            // 
            this.pS2PDFActionBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.PS2PDFAction);
            // 
            // PS2PDFActionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.pcTextbox1);
            this.Controls.Add(this.panelTop);
            this.Name = "PS2PDFActionControl";
            this.Size = new System.Drawing.Size(446, 98);
            ((System.ComponentModel.ISupportInitialize)(this.pcTextbox1)).EndInit();
            this.pcTextbox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSingleFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePDFABMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pS2PDFActionBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.BindingSource pS2PDFActionBindingSource;
        private DevExpress.XtraEditors.SimpleButton cmdBrowse;
        private DevExpress.XtraEditors.PanelControl pcTextbox1;
        private DevExpress.XtraEditors.TextEdit txtOutputDir;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelTop;
        private DevExpress.XtraEditors.LabelControl lblOutputDirectory;
        private DevExpress.XtraEditors.CheckEdit chkSingleFiles;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit chkUsePDFABMode;
    }
}
