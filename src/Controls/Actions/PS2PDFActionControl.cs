/*
 * Edits a PS2PDFAction through a binding source that feeds the output-directory, single-files and
 * PDF/A mode editors. DataSource swaps the bound object. The browse button opens a folder picker
 * that starts at the output directory, resolved against the folder of the dashboard's server
 * config file, and writes the chosen path back to the action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    public partial class PS2PDFActionControl : XtraUserControl, IDataSourceControl
    {
        public PS2PDFActionControl()
        {
            InitializeComponent();
            // The designer size (446x98) becomes the minimum, so the layout can't shrink below it.
            this.MinimumSize = this.Size;
        }

        public object DataSource
        {
            get
            {
                return this.pS2PDFActionBindingSource.DataSource;
            }
            set
            {
                this.pS2PDFActionBindingSource.DataSource = value;
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            Ftp4EloConfigDashboard ftpDashBoard = Ftp4EloConfigDashboard.GetInstance();

            ServerConfig serverConfig = (ServerConfig)ftpDashBoard.DataSource;
            string fileName = System.IO.Path.GetDirectoryName(serverConfig.FileName);
            string folder = this.txtOutputDir.Text;
            // A relative path resolves against the config file's folder; for example, "out" with
            // C:\cfg\server.xml becomes C:\cfg\out.
            if (!System.IO.Path.IsPathRooted(folder))
                folder = System.IO.Path.Combine(fileName, folder);
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = folder;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The cast assumes DataSource holds a PS2PDFAction object.
                    folder = dialog.SelectedPath;
                    ((PS2PDFAction)this.pS2PDFActionBindingSource.DataSource).OutputDir = folder;
                }
            }
        }
    }
}
