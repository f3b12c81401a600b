/*
 * Edits an unzip action's output and archive directories, password, extensions and three flags
 * through editors bound to unzipActionBindingSource, whose object callers assign via DataSource.
 * The two directory editors open a folder picker started at the current path and write the chosen
 * folder back.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;

public partial class UnzipActionControl : DevExpress.XtraEditors.XtraUserControl, IDataSourceControl
{
    public UnzipActionControl()
    {
        InitializeComponent();
        // The designed 425x195 size becomes the floor for resizing.
        MinimumSize = Size;
    }

    public object DataSource
    {
        get { return unzipActionBindingSource.DataSource; }
        set { unzipActionBindingSource.DataSource = value; }
    }

    private void txtArchiveDir_ButtonClick(object? sender, ButtonPressedEventArgs e)
    {
        using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
        // A null value skips this, so the dialog opens at its own default folder.
        if (txtArchiveDir.EditValue is string dir)
            folderBrowserDialog.SelectedPath = dir;

        // Setting EditValue pushes the path into ArchiveDir at once through the OnPropertyChanged
        // binding; cancelling leaves the value unchanged.
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK) txtArchiveDir.EditValue = folderBrowserDialog.SelectedPath;
    }

    private void txtOutputDirectory_ButtonClick(object? sender, ButtonPressedEventArgs e)
    {
        using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
        if (txtOutputDirectory.EditValue is string dir)
            folderBrowserDialog.SelectedPath = dir;

        // Same flow for OutputDir; cancelling keeps a null value, which the editor shows as its
        // placeholder.
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK) txtOutputDirectory.EditValue = folderBrowserDialog.SelectedPath;
    }
}
