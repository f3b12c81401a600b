// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// text editor that edits multi-line text in a popup.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public override BaseEdit CreateEditor()
        {
            return new MemoExEdit(this);
        }
    }
}
