// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a progress bar whose block
// runs back and forth while the control is enabled; with ShowTitle it shows its text over the bar.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MarqueeProgressBarControl : BaseEdit
    {
        private readonly MarqueeBar m_bar;

        public MarqueeProgressBarControl() : this(new RepositoryItemMarqueeProgressBar())
        {
        }

        protected internal MarqueeProgressBarControl(RepositoryItemMarqueeProgressBar properties) : base(properties)
        {
            m_bar = new MarqueeBar();
            SetInnerControl(m_bar);
        }

        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The block runs exactly while the control is enabled here, while DevExpress starts
            // and stops it through Properties.Stopped.
            m_bar?.SetRunning(Enabled);
        }

        protected override void UpdateDisplay()
        {
            m_bar.Title = Properties.ShowTitle ? GetDisplayText() : string.Empty;
            m_bar.SetRunning(Enabled);
            m_bar.Invalidate();
        }

        private sealed class MarqueeBar : Control
        {
            /// <summary>
            /// The animation step is fixed at 40 ms here, while DevExpress sets it with
            /// Properties.MarqueeAnimationSpeed.
            /// </summary>
            private readonly Timer m_timer = new Timer { Interval = 40 };
            private int m_position;
            private int m_step = 4;

            public MarqueeBar()
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
                m_timer.Tick += (s, e) =>
                {
                    int block = BlockWidth;
                    m_position += m_step;
                    if (m_position <= 0 || m_position + block >= ClientSize.Width)
                    {
                        m_step = -m_step;
                        m_position = Math.Max(0, Math.Min(m_position, ClientSize.Width - block));
                    }
                    Invalidate();
                };
            }

            public string Title { get; set; }

            private int BlockWidth => Math.Max(10, ClientSize.Width / 5);

            public void SetRunning(bool running)
            {
                m_timer.Enabled = running;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                var bounds = ClientRectangle;
                e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
                if (m_timer.Enabled)
                {
                    using (var brush = new SolidBrush(SystemColors.Highlight))
                        e.Graphics.FillRectangle(brush, new Rectangle(m_position, 2, BlockWidth, Math.Max(1, bounds.Height - 4)));
                }
                ControlPaint.DrawBorder(e.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                if (!string.IsNullOrEmpty(Title))
                {
                    TextRenderer.DrawText(e.Graphics, Title, Font, bounds, Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    m_timer.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
