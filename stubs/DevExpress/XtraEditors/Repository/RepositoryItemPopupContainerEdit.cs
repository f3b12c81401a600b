// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of an
// editor whose popup shows a control of the program's own.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        /// <summary>
        /// The control the popup shows; editors made from these settings share it.
        /// </summary>
        public PopupContainerControl PopupControl { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new PopupContainerEdit(this);
        }
    }
}
