namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    partial class PDFAnalyzerActionControl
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
            this.components = new System.ComponentModel.Container();
            this.chkExportMetadata = new DevExpress.XtraEditors.CheckEdit();
            this.cmdBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chkUnclipPages = new DevExpress.XtraEditors.CheckEdit();
            this.chkConvertToPDFA = new DevExpress.XtraEditors.CheckEdit();
            this.chkClipPages = new DevExpress.XtraEditors.CheckEdit();
            this.chkExportTextFiles = new DevExpress.XtraEditors.CheckEdit();
            this.pcTextbox1 = new DevExpress.XtraEditors.PanelControl();
            this.txtOutputDir = new DevExpress.XtraEditors.TextEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblOutputDirectory = new DevExpress.XtraEditors.LabelControl();
            this.panelTop = new DevExpress.XtraEditors.PanelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.txtPatternFile = new DevExpress.XtraEditors.TextEdit();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.cmBrowsePatternFile = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pDFAnalyzerActionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chkExportMetadata.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUnclipPages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConvertToPDFA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClipPages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportTextFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcTextbox1)).BeginInit();
            this.pcTextbox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPatternFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pDFAnalyzerActionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // chkExportMetadata
            // 
            this.chkExportMetadata.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "ExportMetadata", true));
            this.chkExportMetadata.Location = new System.Drawing.Point(186, 2);
            this.chkExportMetadata.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkExportMetadata.Name = "chkExportMetadata";
            this.chkExportMetadata.Properties.Caption = "Export metadata";
            this.chkExportMetadata.Size = new System.Drawing.Size(188, 19);
            this.chkExportMetadata.TabIndex = 1;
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
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.chkUnclipPages);
            this.panelControl2.Controls.Add(this.chkConvertToPDFA);
            this.panelControl2.Controls.Add(this.chkClipPages);
            this.panelControl2.Controls.Add(this.chkExportMetadata);
            this.panelControl2.Controls.Add(this.chkExportTextFiles);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 98);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(446, 75);
            this.panelControl2.TabIndex = 15;
            // 
            // chkUnclipPages
            // 
            this.chkUnclipPages.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "UnclipPages", true));
            this.chkUnclipPages.Location = new System.Drawing.Point(18, 25);
            this.chkUnclipPages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkUnclipPages.Name = "chkUnclipPages";
            this.chkUnclipPages.Properties.Caption = "Unclip pages (before)";
            this.chkUnclipPages.Size = new System.Drawing.Size(147, 19);
            this.chkUnclipPages.TabIndex = 4;
            // 
            // chkConvertToPDFA
            // 
            this.chkConvertToPDFA.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "UsePDFABMode", true));
            this.chkConvertToPDFA.Location = new System.Drawing.Point(17, 48);
            this.chkConvertToPDFA.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkConvertToPDFA.Name = "chkConvertToPDFA";
            this.chkConvertToPDFA.Properties.Caption = "Convert to PDF/a";
            this.chkConvertToPDFA.Size = new System.Drawing.Size(188, 19);
            this.chkConvertToPDFA.TabIndex = 3;
            // 
            // chkClipPages
            // 
            this.chkClipPages.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "ClipPages", true));
            this.chkClipPages.Location = new System.Drawing.Point(186, 25);
            this.chkClipPages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkClipPages.Name = "chkClipPages";
            this.chkClipPages.Properties.Caption = "Clip pages (afterwards)";
            this.chkClipPages.Size = new System.Drawing.Size(188, 19);
            this.chkClipPages.TabIndex = 2;
            // 
            // chkExportTextFiles
            // 
            this.chkExportTextFiles.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "ExportTextFiles", true));
            this.chkExportTextFiles.Location = new System.Drawing.Point(18, 2);
            this.chkExportTextFiles.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkExportTextFiles.Name = "chkExportTextFiles";
            this.chkExportTextFiles.Properties.Caption = "Export text files";
            this.chkExportTextFiles.Size = new System.Drawing.Size(188, 19);
            this.chkExportTextFiles.TabIndex = 0;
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
            this.pcTextbox1.TabIndex = 13;
            // 
            // txtOutputDir
            // 
            this.txtOutputDir.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "OutputDir", true));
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
            // lblOutputDirectory
            // 
            this.lblOutputDirectory.Location = new System.Drawing.Point(7, 3);
            this.lblOutputDirectory.Name = "lblOutputDirectory";
            this.lblOutputDirectory.Size = new System.Drawing.Size(82, 13);
            this.lblOutputDirectory.TabIndex = 1;
            this.lblOutputDirectory.Text = "Output-Directory";
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTop.Controls.Add(this.lblOutputDirectory);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(446, 20);
            this.panelTop.TabIndex = 14;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.txtPatternFile);
            this.panelControl3.Controls.Add(this.panelControl4);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new System.Drawing.Point(0, 69);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Padding = new System.Windows.Forms.Padding(19, 5, 4, 4);
            this.panelControl3.Size = new System.Drawing.Size(446, 29);
            this.panelControl3.TabIndex = 16;
            // 
            // txtPatternFile
            // 
            this.txtPatternFile.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.pDFAnalyzerActionBindingSource, "PatternFile", true));
            this.txtPatternFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPatternFile.Location = new System.Drawing.Point(19, 5);
            this.txtPatternFile.Name = "txtPatternFile";
            this.txtPatternFile.Size = new System.Drawing.Size(385, 20);
            this.txtPatternFile.TabIndex = 0;
            // 
            // panelControl4
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.cmBrowsePatternFile);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl4.Location = new System.Drawing.Point(404, 5);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(38, 20);
            this.panelControl4.TabIndex = 2;
            // 
            // cmBrowsePatternFile
            // 
            this.cmBrowsePatternFile.Location = new System.Drawing.Point(5, 1);
            this.cmBrowsePatternFile.Name = "cmBrowsePatternFile";
            this.cmBrowsePatternFile.Size = new System.Drawing.Size(27, 18);
            this.cmBrowsePatternFile.TabIndex = 1;
            this.cmBrowsePatternFile.Text = "...";
            this.cmBrowsePatternFile.Click += new System.EventHandler(this.cmBrowsePatternFile_Click);
            // 
            // panelControl5
            // 
            this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl5.Controls.Add(this.labelControl1);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl5.Location = new System.Drawing.Point(0, 49);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(446, 20);
            this.panelControl5.TabIndex = 17;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(56, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Pattern-File";
            // 
            // pDFAnalyzerActionBindingSource
            // 
            this.pDFAnalyzerActionBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.PDFAnalyzerAction);
            // 
            // PDFAnalyzerActionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl5);
            this.Controls.Add(this.pcTextbox1);
            this.Controls.Add(this.panelTop);
            this.Name = "PDFAnalyzerActionControl";
            this.Size = new System.Drawing.Size(446, 173);
            ((System.ComponentModel.ISupportInitialize)(this.chkExportMetadata.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUnclipPages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConvertToPDFA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClipPages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportTextFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcTextbox1)).EndInit();
            this.pcTextbox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPatternFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.panelControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pDFAnalyzerActionBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.CheckEdit chkExportMetadata;
        private DevExpress.XtraEditors.SimpleButton cmdBrowse;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit chkClipPages;
        private DevExpress.XtraEditors.CheckEdit chkExportTextFiles;
        private DevExpress.XtraEditors.PanelControl pcTextbox1;
        private DevExpress.XtraEditors.TextEdit txtOutputDir;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lblOutputDirectory;
        private DevExpress.XtraEditors.PanelControl panelTop;
        private DevExpress.XtraEditors.CheckEdit chkConvertToPDFA;
        private System.Windows.Forms.BindingSource pDFAnalyzerActionBindingSource;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.TextEdit txtPatternFile;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.SimpleButton cmBrowsePatternFile;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkUnclipPages;
    }
}
