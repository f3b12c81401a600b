// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTab): measuring and painting a row of
// tab headers over a page area, for the tab control and the layout control's tabbed groups.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    internal static class TabHeaderPainter
    {
        public static int GetHeaderHeight(Font font)
        {
            return font.Height + 10;
        }

        /// <summary>
        /// Header rectangles side by side from the left of the strip, each as wide as its text.
        /// </summary>
        public static Rectangle[] LayoutHeaders(Font font, IList<string> texts, Rectangle strip)
        {
            var rects = new Rectangle[texts.Count];
            int x = strip.X;
            for (int i = 0; i < texts.Count; i++)
            {
                int width = Math.Max(TextRenderer.MeasureText(texts[i] ?? string.Empty, font).Width + 16, 40);
                rects[i] = new Rectangle(x, strip.Y, width, strip.Height);
                x += width;
            }
            return rects;
        }

        public static void Paint(Graphics graphics, Font font, Color foreColor, IList<string> texts, IList<bool> enabled,
            Rectangle[] headers, int selected, Rectangle page)
        {
            if (page.Width > 1 && page.Height > 1)
                graphics.DrawRectangle(SystemPens.ControlDark, page.X, page.Y, page.Width - 1, page.Height - 1);
            for (int i = 0; i < headers.Length && i < texts.Count; i++)
            {
                var header = headers[i];
                bool isSelected = i == selected;
                var box = isSelected ? header : new Rectangle(header.X, header.Y + 2, header.Width, header.Height - 2);
                using (var brush = new SolidBrush(isSelected ? SystemColors.Control : SystemColors.ControlLight))
                    graphics.FillRectangle(brush, box.X, box.Y, box.Width - 1, box.Height + (isSelected ? 1 : 0));
                var pen = SystemPens.ControlDark;
                graphics.DrawLine(pen, box.Left, box.Bottom, box.Left, box.Top);
                graphics.DrawLine(pen, box.Left, box.Top, box.Right - 1, box.Top);
                graphics.DrawLine(pen, box.Right - 1, box.Top, box.Right - 1, box.Bottom);
                var textColor = enabled[i] ? foreColor : SystemColors.GrayText;
                TextRenderer.DrawText(graphics, texts[i] ?? string.Empty, font, box, textColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        public static int HitTest(Rectangle[] headers, Point point)
        {
            for (int i = 0; i < headers.Length; i++)
            {
                if (headers[i].Contains(point))
                    return i;
            }
            return -1;
        }
    }
}
