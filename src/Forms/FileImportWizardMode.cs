/*
 * Enumerates the three modes a file import wizard can run in.
 */
using System.Windows.Forms;


namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    public enum FileImportWizardMode { PlainFiles, FilesAndXmlInternal, FilesAndCustomMetaformat };
}
