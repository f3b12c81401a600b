// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the panel controls, built
// on a System.Windows.Forms Panel; GroupControl paints its caption above the client area.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles m_borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public new BorderStyles BorderStyle
        {
            get => m_borderStyle;
            set
            {
                m_borderStyle = value;
                // Every value but NoBorder gives the single-line WinForms border in this stub,
                // whereas the suite draws each of its border styles with its own look.
                base.BorderStyle = value == BorderStyles.NoBorder
                    ? System.Windows.Forms.BorderStyle.None
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A panel with a caption bar showing Text; child controls are laid out below the caption.
    /// </summary>
    public class GroupControl : PanelControl
    {
        private bool m_showCaption = true;

        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public bool ShowCaption
        {
            get => m_showCaption;
            set
            {
                if (m_showCaption == value)
                    return;
                m_showCaption = value;
                PerformLayout();
                Invalidate();
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var rect = base.DisplayRectangle;
                if (m_showCaption)
                {
                    int height = CaptionHeight;
                    rect.Y += height;
                    rect.Height = Math.Max(0, rect.Height - height);
                }
                return rect;
            }
        }

        /// <summary>
        /// The caption height here follows only the font, plus six pixels (a 13-pixel font gives
        /// 19), whereas the suite's group caption takes its size from the skin and caption
        /// appearance.
        /// </summary>
        private int CaptionHeight => Font.Height + 6;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!m_showCaption)
                return;
            var caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var brush = new SolidBrush(SystemColors.ControlLight))
                e.Graphics.FillRectangle(brush, caption);
            using (var pen = new Pen(SystemColors.ControlDark))
                e.Graphics.DrawLine(pen, caption.Left, caption.Bottom - 1, caption.Right, caption.Bottom - 1);
            var textBounds = new Rectangle(caption.X + 6, caption.Y, Math.Max(0, caption.Width - 12), caption.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }

    /// <summary>
    /// The panel that a PopupContainerEdit shows as its drop-down.
    /// </summary>
    public class PopupContainerControl : PanelControl
    {
    }
}
