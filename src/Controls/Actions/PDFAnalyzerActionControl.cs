/*
 * Edits a PDFAnalyzerAction through the designer's binding source, whose text boxes and check
 * boxes are bound to the action's properties. Both browse handlers read the ServerConfig from the
 * dashboard and resolve a relative path against that config file's directory. They then show a
 * dialog and write the chosen path directly onto the bound action, so DataSource must hold a
 * PDFAnalyzerAction before either button is clicked.
 */
using DevExpress.XtraEditors;
using System;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    public partial class PDFAnalyzerActionControl : XtraUserControl, Belveza.Forms.IDataSourceControl
    {
        public PDFAnalyzerActionControl()
        {
            this.InitializeComponent();
            // The designed size (446 by 173) becomes the floor, so the docked rows are never
            // squeezed.
            this.MinimumSize = this.Size;
        }
        public object DataSource
        {
            get { return this.pDFAnalyzerActionBindingSource.DataSource; }
            set { this.pDFAnalyzerActionBindingSource.DataSource = value; }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            ServerConfig cfg = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string rootDir = System.IO.Path.GetDirectoryName(cfg.FileName);

            string actInputDir = txtOutputDir.Text;
            // A relative entry is relative to the config file's folder: with the config at
            // C:\cfg\server.xml and text "out", the dialog starts at C:\cfg\out.
            if (!System.IO.Path.IsPathRooted(actInputDir))
                actInputDir = System.IO.Path.Combine(rootDir, actInputDir);

            using (var fd = new System.Windows.Forms.FolderBrowserDialog())
            {
                fd.SelectedPath = actInputDir;
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The output directory is stored as the absolute path the dialog returns,
                    // unlike the pattern file.
                    actInputDir = fd.SelectedPath;
                    ((PDFAnalyzerAction)this.pDFAnalyzerActionBindingSource.DataSource).OutputDir = actInputDir;
                }
            }
        }

        private void cmBrowsePatternFile_Click(object sender, EventArgs e)
        {
            ServerConfig cfg = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string rootDir = System.IO.Path.GetDirectoryName(cfg.FileName);

            string actInputDir = txtPatternFile.Text;
            if (!System.IO.Path.IsPathRooted(actInputDir))
                actInputDir = System.IO.Path.Combine(rootDir, actInputDir);

            using (var fd = new System.Windows.Forms.OpenFileDialog())
            {
                // An existing directory opens as is; otherwise the path is split into its folder
                // and file name to preselect the file.
                if (System.IO.Directory.Exists(actInputDir))
                    fd.InitialDirectory = actInputDir;
                else
                {
                    fd.InitialDirectory = System.IO.Path.GetDirectoryName(actInputDir);
                    fd.FileName = System.IO.Path.GetFileName(actInputDir);
                }
                fd.Filter = "Pattern definition files (patterns*.xml)|patterns*.xml";
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    actInputDir = fd.FileName;
                    // This is a case-insensitive prefix test; the extra 1 also drops the
                    // separator, so C:\cfg\patterns1.xml is stored as patterns1.xml.
                    if (actInputDir.StartsWith(rootDir, true, null))
                        actInputDir = actInputDir.Substring(rootDir.Length + 1);
                    ((PDFAnalyzerAction)this.pDFAnalyzerActionBindingSource.DataSource).PatternFile = actInputDir;
                }
            }
        }
    }
}
