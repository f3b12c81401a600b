/*
 * An image editor whose painter draws either raw bytes or an Image edit value, scaled to the
 * view's image size, into the glyph bounds. When the value is neither, drawing is left to the base
 * painter. The static constructor runs once per type, before the first instance is created, so
 * RepositoryItemCustomImageEdit.RegisterCustomEdit is called before any editor of this type is
 * built.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class CustomImageEdit : ImageEdit
    {
        static CustomImageEdit()
        {
            RepositoryItemCustomImageEdit.RegisterCustomEdit();
        }
        
        public CustomImageEdit()
        {
        }

        public override string EditorTypeName => "CustomImageEdit";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomImageEdit Properties => base.Properties as RepositoryItemCustomImageEdit;
    }
    
    public class CustomBlobBaseEditPainter : BlobBaseEditPainter
    {
        public CustomBlobBaseEditPainter() { }
        
        protected override void DrawGlyphCore(ControlGraphicsInfoArgs info, ButtonEditViewInfo be)
        {
            ImageEditViewInfo imageEditViewInfo = be as ImageEditViewInfo;
        
            var image = default(Image);

            // Byte arrays are decoded by RepositoryItemCustomImageEdit.GetImage. The decoded image
            // is disposed as soon as its resized Bitmap copy exists.
            if (imageEditViewInfo.EditValue is byte[])
            {
                using (var decoded = RepositoryItemCustomImageEdit.GetImage(imageEditViewInfo.EditValue as byte[]))
                    image = new Bitmap(decoded, imageEditViewInfo.ImageSize);
            }
            else if (imageEditViewInfo.EditValue is Image)
                image = new Bitmap((Image) imageEditViewInfo.EditValue, imageEditViewInfo.ImageSize);

            // Image is still null here when the edit value is neither a byte array nor an Image,
            // for example when no value is set.
            if (image is null)
            {
                base.DrawGlyphCore(info, be);
            }
            else
            {
                info.Cache.Paint.DrawImage(info.Graphics, image, be.GlyphBounds);
                // Only the resized copy is disposed. An Image held as the edit value is never
                // drawn directly, so it stays usable.
                image.Dispose();
            }
        }
    }
}
