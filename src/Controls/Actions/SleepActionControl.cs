/*
 * Edits a sleep action's Timeout in one text box bound through sleepActionBindingSource; callers
 * supply the action object via DataSource.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;

public partial class SleepActionControl : DevExpress.XtraEditors.XtraUserControl, IDataSourceControl
{
    public SleepActionControl()
    {
        InitializeComponent();
        // The designed 337x61 size becomes the smallest allowed size.
        MinimumSize = Size;
    }

    public object DataSource
    {
        get { return sleepActionBindingSource.DataSource; }
        set { sleepActionBindingSource.DataSource = value; }
    }
}
