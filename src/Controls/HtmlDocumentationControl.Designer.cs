namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    partial class HtmlDocumentationControl
    {
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;

        private void InitializeComponent()
        {
            this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            // 
            // richEditControl1
            // 
            this.richEditControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl1.Name = "richEditControl1";
            // 
            // HtmlDocumentationControl
            // 
            this.Controls.Add(this.richEditControl1);
            this.Name = "HtmlDocumentationControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
        }
    }
}
