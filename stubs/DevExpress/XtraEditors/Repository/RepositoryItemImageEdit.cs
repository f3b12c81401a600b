// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of an
// image editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public override BaseEdit CreateEditor()
        {
            return new ImageEdit(this);
        }

        /// <summary>
        /// An image shows as a picture, not as text.
        /// </summary>
        public override string GetDisplayText(object editValue)
        {
            return editValue is System.Drawing.Image || editValue is byte[] ? string.Empty : base.GetDisplayText(editValue);
        }
    }
}
