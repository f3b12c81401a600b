// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.ViewInfo): what a painter
// knows of the editor it paints.
using System;
using System.Drawing;
using System.IO;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ButtonEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; }

        public object EditValue { get; internal set; }

        /// <summary>
        /// Where the editor's glyph (for an image editor, its picture) is drawn.
        /// </summary>
        public Rectangle GlyphBounds { get; internal set; }
    }

    public class ImageEditViewInfo : ButtonEditViewInfo
    {
        public ImageEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        /// <summary>
        /// The size the glyph's picture is drawn at: that of GlyphBounds.
        /// </summary>
        public Size ImageSize => GlyphBounds.Size;

        /// <summary>
        /// The edit value as a picture: an Image, or the bytes of an image file.
        /// </summary>
        internal Image Image
        {
            get
            {
                if (EditValue is Image image)
                    return image;
                if (EditValue is byte[] bytes && bytes.Length > 0)
                {
                    try
                    {
                        using (var stream = new MemoryStream(bytes))
                            return new Bitmap(Image.FromStream(stream));
                    }
                    catch (ArgumentException)
                    {
                        return null;
                    }
                }
                return null;
            }
        }
    }
}
