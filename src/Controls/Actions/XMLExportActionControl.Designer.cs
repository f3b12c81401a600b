namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    partial class XMLExportActionControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource xMLExportActionBindingSource;
        private DevExpress.XtraEditors.CheckEdit chkExportDocumentFiles;
        private DevExpress.XtraEditors.CheckEdit chkExportMetadata;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chkExportDocumentFiles = new DevExpress.XtraEditors.CheckEdit();
            this.chkExportMetadata = new DevExpress.XtraEditors.CheckEdit();
            this.xMLExportActionBindingSource = new System.Windows.Forms.BindingSource(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.chkExportDocumentFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportMetadata.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xMLExportActionBindingSource)).BeginInit();
            this.SuspendLayout();

            // chkExportDocumentFiles
            this.chkExportDocumentFiles.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.xMLExportActionBindingSource, "ExportDocumentFiles", true));
            this.chkExportDocumentFiles.Location = new System.Drawing.Point(16, 14);
            this.chkExportDocumentFiles.Name = "chkExportDocumentFiles";
            this.chkExportDocumentFiles.Properties.Caption = "Export document files";
            this.chkExportDocumentFiles.Size = new System.Drawing.Size(139, 19);
            this.chkExportDocumentFiles.TabIndex = 0;

            // chkExportMetadata
            this.chkExportMetadata.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.xMLExportActionBindingSource, "ExportMetadata", true));
            this.chkExportMetadata.Location = new System.Drawing.Point(16, 39);
            this.chkExportMetadata.Name = "chkExportMetadata";
            this.chkExportMetadata.Properties.Caption = "Export meta data";
            this.chkExportMetadata.Size = new System.Drawing.Size(139, 19);
            this.chkExportMetadata.TabIndex = 1;

            // XMLExportActionBindingSource
            this.xMLExportActionBindingSource.DataSource = typeof(global::Belveza.Ftp4Elo.Configuration.XMLExportAction);

            // XMLExportActionControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkExportMetadata);
            this.Controls.Add(this.chkExportDocumentFiles);
            this.Name = "XMLExportActionControl";
            this.Size = new System.Drawing.Size(395, 73);

            ((System.ComponentModel.ISupportInitialize)(this.chkExportDocumentFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportMetadata.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xMLExportActionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
