/*
 * Enumerates the two mail archiving wizard modes: single job, or download and export.
 */
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    public enum MailArchivingWizardMode { SingleJob, DownloadAndExportJob };
}
