// Stand-in for the DevExpress WinForms suite (DevExpress.XtraLayout): the layout control, a
// scrollable panel that places the controls of its items (written from the program's callers).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>
    /// Holds the item controls as its own child controls and places them, with the captions,
    /// group borders and tab headers it paints, by arranging its Root group over its client area.
    /// When the items need more height than there is, a vertical scroll bar shows. BeginUpdate/
    /// EndUpdate and BeginInit/EndInit hold the arrangement back until the outermost end.
    /// </summary>
    public class LayoutControl : Control, IStyleController, ISupportInitialize
    {
        private readonly VScrollBar m_scrollBar;
        private LayoutControlGroup m_root;
        private int m_lockCount;
        private bool m_arranging;
        private int m_scrollOffset;

        public LayoutControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            m_scrollBar = new VScrollBar { Visible = false, SmallChange = 20 };
            m_scrollBar.ValueChanged += (s, e) => RequestArrange();
            Controls.Add(m_scrollBar);
            Root = new LayoutControlGroup { Name = "Root", TextVisible = false, GroupBordersVisible = false };
        }

        public LayoutControlGroup Root
        {
            get => m_root;
            set
            {
                if (m_root != null)
                    m_root.Owner = null;
                m_root = value;
                if (m_root != null)
                    m_root.Owner = this;
                RequestArrange();
            }
        }

        public bool AllowCustomization { get; set; } = true;

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public LayoutControlGroup AddGroup(string text)
        {
            var group = m_root.AddGroup();
            group.Text = text;
            return group;
        }

        public LayoutControlGroup AddGroup(BaseLayoutItem baseItem, InsertType insertType)
        {
            var group = new LayoutControlGroup();
            var parent = baseItem.Parent as LayoutControlGroup ?? m_root;
            parent.InsertBelow(baseItem, group);
            return group;
        }

        public void BeginUpdate()
        {
            m_lockCount++;
        }

        public void EndUpdate()
        {
            if (m_lockCount > 0)
                m_lockCount--;
            RequestArrange();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        /// <summary>
        /// Where the unscrolled layout coordinates start in the client area.
        /// </summary>
        internal Point ScrollOffset => new Point(0, -m_scrollOffset);

        /// <summary>
        /// Called when an item changed: arranges again, unless an update is in progress.
        /// </summary>
        internal void RequestArrange()
        {
            if (m_lockCount > 0 || m_arranging)
                return;
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Arrange();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            RequestArrange();
        }

        private void Arrange()
        {
            if (m_root == null || m_lockCount > 0 || m_arranging)
                return;
            m_arranging = true;
            SuspendLayout();
            try
            {
                var client = ClientSize;
                int natural = m_root.MeasureHeight(this);
                bool scroll = natural > client.Height && client.Height > 0;
                int width = client.Width;
                if (scroll)
                {
                    int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                    width -= scrollBarWidth;
                    m_scrollBar.Bounds = new Rectangle(width, 0, scrollBarWidth, client.Height);
                    m_scrollBar.Maximum = natural - 1;
                    m_scrollBar.LargeChange = client.Height;
                    m_scrollBar.Value = Math.Max(0, Math.Min(m_scrollBar.Value, natural - client.Height));
                    m_scrollBar.Visible = true;
                    m_scrollBar.BringToFront();
                    m_scrollOffset = m_scrollBar.Value;
                }
                else
                {
                    m_scrollBar.Visible = false;
                    m_scrollBar.Value = 0;
                    m_scrollOffset = 0;
                }
                m_root.Arrange(this, new Rectangle(0, 0, Math.Max(width, 0), Math.Max(natural, client.Height)));
            }
            finally
            {
                ResumeLayout(false);
                m_arranging = false;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_root == null)
                return;
            var state = e.Graphics.Save();
            e.Graphics.TranslateTransform(0, -m_scrollOffset);
            m_root.Paint(this, e.Graphics);
            e.Graphics.Restore(state);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (m_scrollBar.Visible)
                ScrollTo(m_scrollBar.Value - e.Delta / 120 * m_scrollBar.SmallChange * 3);
        }

        private void ScrollTo(int value)
        {
            m_scrollBar.Value = Math.Max(0, Math.Min(value, m_scrollBar.Maximum - m_scrollBar.LargeChange + 1));
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Enter += Child_Enter;
            e.Control.EnabledChanged += Child_EnabledChanged;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            e.Control.Enter -= Child_Enter;
            e.Control.EnabledChanged -= Child_EnabledChanged;
            base.OnControlRemoved(e);
        }

        /// <summary>
        /// Repaints the captions, which are grey for disabled controls.
        /// </summary>
        private void Child_EnabledChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Scrolls a control that gets the focus into view.
        /// </summary>
        private void Child_Enter(object sender, EventArgs e)
        {
            var control = (Control)sender;
            if (!m_scrollBar.Visible || control == m_scrollBar)
                return;
            if (control.Top < 0)
                ScrollTo(m_scrollBar.Value + control.Top);
            else if (control.Bottom > ClientSize.Height)
                ScrollTo(m_scrollBar.Value + Math.Min(control.Bottom - ClientSize.Height, control.Top));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_root == null || e.Button != MouseButtons.Left)
                return;
            var point = ToLayoutPoint(e.Location);
            for (var item = m_root.HitTest(point); item != null; item = item.Parent)
            {
                if (item is TabbedControlGroup tabs && tabs.SelectHeaderAt(point))
                    return;
                if (item is LayoutControlGroup group && group.ToggleExpandAt(this, point))
                    return;
            }
        }

        /// <summary>
        /// Raises MouseUp on the innermost item under the mouse (a group when over its caption,
        /// border or empty area), with the layout control's coordinates.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_root?.HitTest(ToLayoutPoint(e.Location))?.RaiseMouseUp(e);
        }

        private Point ToLayoutPoint(Point point)
        {
            return new Point(point.X, point.Y + m_scrollOffset);
        }
    }
}
