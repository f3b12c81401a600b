using System.Drawing;
using System.IO;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The settings of CustomImageEdit; registering them under the editor's name gives the editor
    /// these settings and its thumbnail painter.
    /// </summary>
    public class RepositoryItemCustomImageEdit : RepositoryItemImageEdit
    {
        public const string CustomEditName = "CustomImageEdit";

        static RepositoryItemCustomImageEdit()
        {
            RegisterCustomEdit();
        }

        /// <summary>
        /// Registers once; later calls find the name taken and do nothing.
        /// </summary>
        public static void RegisterCustomEdit()
        {
            EditorClassInfoCollection editors = EditorRegistrationInfo.Default.Editors;
            lock (editors)
            {
                if (editors.Contains(CustomEditName))
                    return;
                editors.Add(new EditorClassInfo(CustomEditName, typeof(CustomImageEdit), typeof(RepositoryItemCustomImageEdit),
                    typeof(ImageEditViewInfo), new CustomBlobBaseEditPainter(), true));
            }
        }

        /// <summary>
        /// The picture stored as the bytes of an image file. Empty or unreadable bytes give a blank
        /// 1x1 picture, so a thumbnail of them paints empty instead of failing.
        /// </summary>
        public static Image GetImage(byte[] data)
        {
            if (data != null && data.Length > 0)
            {
                try
                {
                    using (var stream = new MemoryStream(data))
                    using (var image = Image.FromStream(stream))
                        return new Bitmap(image);
                }
                catch (System.ArgumentException)
                {
                }
            }
            return new Bitmap(1, 1);
        }
    }
}
