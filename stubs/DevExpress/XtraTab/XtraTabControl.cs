// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTab): a tab control with its own
// header row over panels, so pages can be hidden (PageVisible) and disabled (PageEnabled).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class TabPageChangingEventArgs : CancelEventArgs
    {
        internal TabPageChangingEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>
    /// Paints one header per visible page and shows the selected page below. Clicking a header of
    /// an enabled page selects it; SelectedPageChanging comes first and may cancel the change.
    /// </summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly XtraTabPageCollection m_tabPages;
        private XtraTabPage m_selectedTabPage;
        private Rectangle[] m_headerBounds = new Rectangle[0];
        private List<XtraTabPage> m_headerPages = new List<XtraTabPage>();
        private Rectangle m_arrowBounds;
        private int m_headerScroll;
        private XtraTabPage m_scrolledTo;

        public XtraTabControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            m_tabPages = new XtraTabPageCollection(this);
        }

        public XtraTabPageCollection TabPages => m_tabPages;

        public XtraTabPage SelectedTabPage
        {
            get
            {
                if (m_selectedTabPage != null && m_selectedTabPage.PageVisible && m_tabPages.Contains(m_selectedTabPage))
                    return m_selectedTabPage;
                return m_tabPages.FirstOrDefault(p => p.PageVisible);
            }
            set => SelectPage(value);
        }

        public event TabPageChangingEventHandler SelectedPageChanging;

        /// <summary>
        /// Empty in this stub, so page changes made between BeginInit and EndInit still lay out and
        /// repaint at once, unlike DevExpress, which holds updates back until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            OnPagesChanged();
        }

        private Rectangle PageBounds
        {
            get
            {
                int header = TabHeaderPainter.GetHeaderHeight(Font);
                return new Rectangle(0, header, Width, Math.Max(Height - header, 0));
            }
        }

        /// <summary>
        /// Selects a page; false when SelectedPageChanging cancelled it.
        /// </summary>
        private bool SelectPage(XtraTabPage page)
        {
            if (page == SelectedTabPage && page == m_selectedTabPage)
                return true;
            if (page != null && m_tabPages.Contains(page) && IsHandleCreated)
            {
                var args = new TabPageChangingEventArgs(page);
                SelectedPageChanging?.Invoke(this, args);
                if (args.Cancel)
                    return false;
            }
            m_selectedTabPage = page;
            OnPagesChanged();
            return true;
        }

        /// <summary>
        /// Shows the selected page and hides the others; called after any page change.
        /// </summary>
        internal void OnPagesChanged()
        {
            var selected = SelectedTabPage;
            var bounds = PageBounds;
            foreach (var page in m_tabPages)
            {
                if (page == selected)
                {
                    page.Bounds = new Rectangle(bounds.X + 1, bounds.Y + 1, Math.Max(bounds.Width - 2, 0), Math.Max(bounds.Height - 2, 0));
                    page.Visible = true;
                }
                else
                {
                    page.Visible = false;
                }
            }
            m_headerPages = m_tabPages.Where(p => p.PageVisible).ToList();
            int height = TabHeaderPainter.GetHeaderHeight(Font);
            m_headerBounds = TabHeaderPainter.LayoutHeaders(Font, m_headerPages.Select(p => p.Text).ToList(),
                new Rectangle(0, 0, Width, height));
            // Headers wider than the control scroll: two arrows at the right end move them, and a
            // newly selected header is scrolled into view.
            int right = m_headerBounds.Length == 0 ? 0 : m_headerBounds[m_headerBounds.Length - 1].Right;
            m_arrowBounds = right > Width ? new Rectangle(Width - 2 * height, 0, 2 * height, height) : Rectangle.Empty;
            int shown = Width - m_arrowBounds.Width;
            int index = m_headerPages.IndexOf(selected);
            if (selected != m_scrolledTo && index >= 0)
            {
                m_headerScroll = Math.Min(Math.Max(m_headerScroll, m_headerBounds[index].Right - shown), m_headerBounds[index].X);
                m_scrolledTo = selected;
            }
            m_headerScroll = Math.Max(0, Math.Min(m_headerScroll, right - shown));
            for (int i = 0; i < m_headerBounds.Length; i++)
                m_headerBounds[i].Offset(-m_headerScroll, 0);
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            OnPagesChanged();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnPagesChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.ExcludeClip(m_arrowBounds);
            TabHeaderPainter.Paint(e.Graphics, Font, ForeColor, m_headerPages.Select(p => p.Text).ToList(),
                m_headerPages.Select(p => p.PageEnabled).ToList(), m_headerBounds,
                m_headerPages.IndexOf(SelectedTabPage), PageBounds);
            e.Graphics.ResetClip();
            if (m_arrowBounds.IsEmpty)
                return;
            var half = new Rectangle(m_arrowBounds.X, m_arrowBounds.Y, m_arrowBounds.Width / 2, m_arrowBounds.Height);
            ControlPaint.DrawScrollButton(e.Graphics, half, ScrollButton.Left, m_headerScroll > 0 ? ButtonState.Normal : ButtonState.Inactive);
            half.X += half.Width;
            ControlPaint.DrawScrollButton(e.Graphics, half, ScrollButton.Right,
                m_headerBounds[m_headerBounds.Length - 1].Right > m_arrowBounds.X ? ButtonState.Normal : ButtonState.Inactive);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (m_arrowBounds.Contains(e.Location))
            {
                // One header further: the first cut off on the right, or the last cut off on the left.
                m_headerScroll += e.X >= m_arrowBounds.X + m_arrowBounds.Width / 2
                    ? m_headerBounds.Select(r => r.Right - m_arrowBounds.X).FirstOrDefault(d => d > 0)
                    : m_headerBounds.Select(r => r.X).LastOrDefault(x => x < 0);
                OnPagesChanged();
                return;
            }
            int index = TabHeaderPainter.HitTest(m_headerBounds, e.Location);
            if (index >= 0 && index < m_headerPages.Count && m_headerPages[index].PageEnabled)
                SelectPage(m_headerPages[index]);
        }
    }

    public class XtraTabPage : Panel
    {
        private bool m_pageVisible = true;
        private bool m_pageEnabled = true;

        public XtraTabPage()
        {
            Visible = false;
        }

        public bool PageVisible
        {
            get => m_pageVisible;
            set { m_pageVisible = value; TabControl?.OnPagesChanged(); }
        }

        public bool PageEnabled
        {
            get => m_pageEnabled;
            set { m_pageEnabled = value; Enabled = value; TabControl?.OnPagesChanged(); }
        }

        internal XtraTabControl TabControl => Parent as XtraTabControl;

        /// <summary>
        /// Scrolls to a docked control whose MinimumSize does not fit the page (Mono's auto
        /// scrolling leaves docked controls out).
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            AutoScrollMinSize = Controls.Cast<Control>().Where(c => c.Dock != DockStyle.None)
                .Aggregate(Size.Empty, (size, c) => new Size(Math.Max(size.Width, c.MinimumSize.Width), Math.Max(size.Height, c.MinimumSize.Height)));
            base.OnLayout(levent);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            TabControl?.OnPagesChanged();
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl m_owner;
        private readonly List<XtraTabPage> m_pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            m_owner = owner;
        }

        public int Count => m_pages.Count;

        public XtraTabPage this[int index] => m_pages[index];

        public XtraTabPage Add(XtraTabPage page)
        {
            m_pages.Add(page);
            m_owner.Controls.Add(page);
            m_owner.OnPagesChanged();
            return page;
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return m_pages.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
