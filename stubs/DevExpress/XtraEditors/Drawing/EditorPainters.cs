// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Drawing and the drawing helpers
// of DevExpress.Utils.Drawing / DevExpress.Utils.Paint): what an editor paints with. An image
// editor paints its glyph through the painter registered for its kind, so a custom painter's
// DrawGlyphCore override takes effect.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// Tells a button editor which of its buttons was pressed or clicked.
    /// </summary>
    public class EditorButtonObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject backAppearance)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    /// <summary>
    /// What a painter draws on: the graphics, through a cache.
    /// </summary>
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(GraphicsCache cache, Rectangle bounds)
        {
            Cache = cache;
            Bounds = bounds;
        }

        public GraphicsCache Cache { get; }

        public Graphics Graphics => Cache.Graphics;

        public Rectangle Bounds { get; }
    }

    public class BaseEditPainter
    {
    }

    /// <summary>
    /// Paints the glyph of an image (blob) editor: by default its image, fitted into GlyphBounds.
    /// </summary>
    public class BlobBaseEditPainter : BaseEditPainter
    {
        internal void DrawGlyph(ControlGraphicsInfoArgs info, ButtonEditViewInfo be)
        {
            DrawGlyphCore(info, be);
        }

        protected virtual void DrawGlyphCore(ControlGraphicsInfoArgs info, ButtonEditViewInfo be)
        {
            if (!(be is ImageEditViewInfo viewInfo) || !(viewInfo.Image is Image image))
                return;
            Rectangle bounds = be.GlyphBounds;
            if (bounds.Width <= 0 || bounds.Height <= 0 || image.Width <= 0 || image.Height <= 0)
                return;
            double scale = Math.Min(1.0, Math.Min((double)bounds.Width / image.Width, (double)bounds.Height / image.Height));
            var size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            var target = new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2,
                size.Width, size.Height);
            info.Cache.Paint.DrawImage(info.Graphics, image, target);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
            Paint = new DevExpress.Utils.Paint.XPaint();
        }

        public Graphics Graphics { get; }

        public DevExpress.Utils.Paint.XPaint Paint { get; }

        public void Dispose()
        {
        }
    }
}

namespace DevExpress.Utils.Paint
{
    public class XPaint
    {
        public void DrawImage(Graphics g, Image image, Rectangle rect)
        {
            g.DrawImage(image, rect);
        }
    }
}
