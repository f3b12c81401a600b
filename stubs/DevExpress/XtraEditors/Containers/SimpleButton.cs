// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): push buttons over a
// System.Windows.Forms Button; DropDownButton opens its drop-down menu from an arrow part.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation
    {
        Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
    }

    public class SimpleButtonImageOptions
    {
        public ImageLocation Location { get; set; }
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class SimpleButton : Button
    {
        private string m_toolTip;

        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();

        public IStyleController StyleController { get; set; }

        public string ToolTip
        {
            get => m_toolTip;
            set
            {
                m_toolTip = value;
                ControlToolTips.Set(this, value);
            }
        }
    }

    /// <summary>
    /// A button with a drop-down arrow on its right. A click on the arrow shows DropDownControl
    /// below the button when it is a ContextMenuStrip (the bars' PopupMenu is one); a click on the
    /// rest of the button raises Click.
    /// </summary>
    public class DropDownButton : SimpleButton
    {
        private const int ArrowWidth = 18;

        private bool m_arrowClicked;

        public object DropDownControl { get; set; }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            var arrow = ArrowBounds;
            var color = Enabled ? ForeColor : SystemColors.GrayText;
            using (var pen = new Pen(SystemColors.ControlDark))
                pevent.Graphics.DrawLine(pen, arrow.Left, arrow.Top + 4, arrow.Left, arrow.Bottom - 5);
            int x = arrow.Left + arrow.Width / 2;
            int y = arrow.Top + arrow.Height / 2;
            using (var brush = new SolidBrush(color))
                pevent.Graphics.FillPolygon(brush, new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            m_arrowClicked = mevent.Button == MouseButtons.Left && ArrowBounds.Contains(mevent.Location);
            try
            {
                base.OnMouseUp(mevent);
            }
            finally
            {
                m_arrowClicked = false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // A click on the arrow part shows the menu instead of clicking the button.
            if (m_arrowClicked && DropDownControl is ContextMenuStrip)
            {
                m_arrowClicked = false;
                ShowDropDown();
                return;
            }
            base.OnClick(e);
        }

        private Rectangle ArrowBounds => new Rectangle(ClientSize.Width - ArrowWidth, 0, ArrowWidth, ClientSize.Height);

        private void ShowDropDown()
        {
            if (DropDownControl is ContextMenuStrip menu && Enabled)
                menu.Show(this, new Point(0, Height));
        }
    }
}
