// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Ribbon): the ribbon, drawn as a
// row of page tabs (after the application button) above the selected page's groups, each group a
// System.Windows.Forms ToolStrip with its caption below.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonApplicationButtonImageOptions
    {
        private readonly Action m_changed;
        private Image m_image;

        internal RibbonApplicationButtonImageOptions(Action changed)
        {
            m_changed = changed;
        }

        public Image Image
        {
            get => m_image;
            set { m_image = value; m_changed(); }
        }
    }

    /// <summary>
    /// Docks at the top of its form. A click on a page tab selects the page; a double click on the
    /// application button raises ApplicationButtonDoubleClick. Pages, groups and links may be
    /// added, removed and hidden at any time; the ribbon shows the change at once and takes the
    /// height its tallest group needs.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private const int MinimumGroupHeight = 48;

        private readonly BarManager m_manager = new BarManager();
        private readonly ToolStrip m_header;
        private readonly ToolStripButton m_applicationButton;
        private readonly List<ToolStripButton> m_pageTabs = new List<ToolStripButton>();
        private readonly Panel m_pageArea;
        private readonly Dictionary<RibbonPage, RibbonPageView> m_pageViews = new Dictionary<RibbonPage, RibbonPageView>();
        private RibbonPage m_selectedPage;
        private string m_applicationButtonText;
        private int m_initCount;

        public RibbonControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Pages = new RibbonPageCollection(this);
            ApplicationButtonImageOptions = new RibbonApplicationButtonImageOptions(UpdateApplicationButton);
            ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem" };
            SearchEditItem = new BarEditItem { Name = "SearchEditItem" };

            m_header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, Dock = DockStyle.Top };
            m_applicationButton = new ToolStripButton { DoubleClickEnabled = true, ImageScaling = ToolStripItemImageScaling.None };
            m_applicationButton.DoubleClick += (s, e) => ApplicationButtonDoubleClick?.Invoke(this, EventArgs.Empty);
            m_header.Items.Add(m_applicationButton);
            m_pageArea = new Panel { Dock = DockStyle.Fill };
            Controls.Add(m_pageArea);
            Controls.Add(m_header);
            Dock = DockStyle.Top;
            UpdateApplicationButton();
        }

        public RibbonPageCollection Pages { get; }

        public BarItems Items => m_manager.Items;

        /// <summary>
        /// Keeps the repository items of the in-place editors (BarEditItem.Edit).
        /// </summary>
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>
        /// The manager of the ribbon's items; it gives new item ids.
        /// </summary>
        public BarManager Manager => m_manager;

        public int MaxItemId
        {
            get => m_manager.MaxItemId;
            set => m_manager.MaxItemId = value;
        }

        /// <summary>
        /// An ImageCollection or ImageList that the items' ImageIndex picks from.
        /// </summary>
        public object Images
        {
            get => m_manager.Images;
            set { m_manager.Images = value; RebuildViews(); }
        }

        /// <summary>
        /// The images that the items' LargeImageIndex picks from; such items show large.
        /// </summary>
        public object LargeImages
        {
            get => m_manager.LargeImages;
            set { m_manager.LargeImages = value; RebuildViews(); }
        }

        public BarItem ExpandCollapseItem { get; }

        public BarItem SearchEditItem { get; }

        public RibbonStatusBar StatusBar { get; set; }

        public RibbonApplicationButtonImageOptions ApplicationButtonImageOptions { get; }

        public string ApplicationButtonText
        {
            get => m_applicationButtonText;
            set { m_applicationButtonText = value; UpdateApplicationButton(); }
        }

        public RibbonPage SelectedPage
        {
            get => m_selectedPage != null && Pages.Contains(m_selectedPage) ? m_selectedPage : Pages.FirstOrDefault();
            set
            {
                m_selectedPage = value;
                OnPagesChanged();
            }
        }

        public event EventHandler ApplicationButtonDoubleClick;

        public void BeginInit()
        {
            m_initCount++;
        }

        /// <summary>
        /// Shows the pages, groups and links the designer file described.
        /// </summary>
        public void EndInit()
        {
            if (m_initCount > 0)
                m_initCount--;
            RebuildViews();
        }

        internal void OnPagesChanged()
        {
            if (m_initCount > 0)
                return;
            foreach (var page in m_pageViews.Keys.Where(i => !Pages.Contains(i)).ToList())
            {
                m_pageViews[page].Dispose();
                m_pageViews.Remove(page);
            }

            foreach (var tab in m_pageTabs)
            {
                m_header.Items.Remove(tab);
                tab.Dispose();
            }
            m_pageTabs.Clear();
            var selected = SelectedPage;
            foreach (var page in Pages)
            {
                var tab = new ToolStripButton(page.Text) { Checked = page == selected };
                var tabPage = page;
                tab.Click += (s, e) => SelectedPage = tabPage;
                m_pageTabs.Add(tab);
                m_header.Items.Add(tab);

                if (!m_pageViews.TryGetValue(page, out var view))
                {
                    view = new RibbonPageView(this, page) { Dock = DockStyle.Fill };
                    m_pageViews.Add(page, view);
                    m_pageArea.Controls.Add(view);
                }
                view.Visible = page == selected;
            }
            UpdateHeight();
        }

        internal void OnGroupsChanged(RibbonPage page)
        {
            if (m_initCount == 0 && m_pageViews.TryGetValue(page, out var view))
                view.SyncGroups();
        }

        internal void OnGroupChanged(RibbonPageGroup group)
        {
            if (m_initCount == 0 && group.Page != null && m_pageViews.TryGetValue(group.Page, out var view))
                view.UpdateGroup(group);
        }

        /// <summary>
        /// Sets the height to what the tallest group of the selected page needs.
        /// </summary>
        internal void UpdateHeight()
        {
            if (m_initCount > 0)
                return;
            var selected = SelectedPage;
            int content = selected != null && m_pageViews.TryGetValue(selected, out var view) ? view.ContentHeight : 0;
            Height = m_header.PreferredSize.Height + Math.Max(content, MinimumGroupHeight);
        }

        private void RebuildViews()
        {
            if (m_initCount > 0)
                return;
            OnPagesChanged();
            foreach (var view in m_pageViews.Values)
                view.RebuildLinks();
            StatusBar?.RebuildLinks();
            UpdateHeight();
        }

        private void UpdateApplicationButton()
        {
            var image = ApplicationButtonImageOptions.Image;
            m_applicationButton.Image = image;
            m_applicationButton.Text = m_applicationButtonText ?? string.Empty;
            m_applicationButton.DisplayStyle = image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            m_applicationButton.Available = image != null || !string.IsNullOrEmpty(m_applicationButtonText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var view in m_pageViews.Values)
                    view.Dispose();
                m_pageViews.Clear();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The groups of one page, laid out from the left; hidden groups take no room.
    /// </summary>
    internal sealed class RibbonPageView : Control
    {
        private readonly RibbonControl m_ribbon;
        private readonly RibbonPage m_page;
        private readonly List<RibbonGroupView> m_groups = new List<RibbonGroupView>();

        public RibbonPageView(RibbonControl ribbon, RibbonPage page)
        {
            m_ribbon = ribbon;
            m_page = page;
            SyncGroups();
        }

        public int ContentHeight => m_groups.Where(i => i.Group.Visible).Select(i => i.GetPreferredSize(Size.Empty).Height).DefaultIfEmpty(0).Max();

        /// <summary>
        /// Keeps a view for each group of the page, in the page's order.
        /// </summary>
        public void SyncGroups()
        {
            foreach (var view in m_groups.Where(i => !m_page.Groups.Contains(i.Group)).ToList())
            {
                m_groups.Remove(view);
                Controls.Remove(view);
                view.Dispose();
            }
            var ordered = new List<RibbonGroupView>();
            foreach (var group in m_page.Groups)
            {
                var view = m_groups.FirstOrDefault(i => i.Group == group);
                if (view == null)
                {
                    view = new RibbonGroupView(group, m_ribbon, OnContentChanged);
                    Controls.Add(view);
                }
                ordered.Add(view);
            }
            m_groups.Clear();
            m_groups.AddRange(ordered);
            OnContentChanged();
        }

        public void UpdateGroup(RibbonPageGroup group)
        {
            m_groups.FirstOrDefault(i => i.Group == group)?.UpdateGroup();
            OnContentChanged();
        }

        public void RebuildLinks()
        {
            foreach (var view in m_groups)
                view.RebuildLinks();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = 0;
            foreach (var view in m_groups)
            {
                if (!view.Group.Visible)
                    continue;
                int width = view.GetPreferredSize(Size.Empty).Width;
                view.SetBounds(x, 0, width, ClientSize.Height);
                x += width;
            }
        }

        private void OnContentChanged()
        {
            PerformLayout();
            m_ribbon.UpdateHeight();
        }
    }

    /// <summary>
    /// One group: a tool strip of its links with the group's Text below.
    /// </summary>
    internal sealed class RibbonGroupView : Control
    {
        private readonly ToolStrip m_strip;
        private readonly Label m_caption;
        private readonly LinkHost m_host;

        public RibbonGroupView(RibbonPageGroup group, RibbonControl ribbon, Action changed)
        {
            Group = group;
            m_strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, Dock = DockStyle.Fill, AutoSize = false };
            m_caption = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
            Controls.Add(m_strip);
            Controls.Add(m_caption);
            m_host = new LinkHost(m_strip.Items, group.ItemLinks, LinkHostKind.Ribbon, () => ribbon.Manager, changed);
            UpdateGroup();
        }

        public RibbonPageGroup Group { get; }

        public void UpdateGroup()
        {
            m_caption.Text = Group.Text;
            Visible = Group.Visible;
        }

        public void RebuildLinks()
        {
            m_host.Rebuild();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var strip = m_strip.GetPreferredSize(Size.Empty);
            return new Size(Math.Max(strip.Width, m_caption.PreferredWidth) + 6, strip.Height + m_caption.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(SystemColors.ControlDark))
                e.Graphics.DrawLine(pen, Width - 1, 2, Width - 1, Height - 3);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_host.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Docks at the bottom of its form and shows its item links in a StatusStrip.
    /// </summary>
    public class RibbonStatusBar : Control
    {
        private readonly StatusStrip m_strip;
        private readonly LinkHost m_host;

        public RibbonStatusBar()
        {
            // Selectable, so focusing the status bar takes the focus away from an editor.
            SetStyle(ControlStyles.Selectable, true);
            TabStop = false;
            ItemLinks = new BarItemLinkCollection();
            m_strip = new StatusStrip { SizingGrip = false, Dock = DockStyle.Fill };
            Controls.Add(m_strip);
            Dock = DockStyle.Bottom;
            Height = 24;
            m_host = new LinkHost(m_strip.Items, ItemLinks, LinkHostKind.StatusBar, () => Ribbon?.Manager, null);
        }

        public RibbonControl Ribbon { get; set; }

        public BarItemLinkCollection ItemLinks { get; }

        internal void RebuildLinks()
        {
            m_host.Rebuild();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_host.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A form with a ribbon at the top and a status bar at the bottom (both are controls of the
    /// form, docked there).
    /// </summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }

        public RibbonStatusBar StatusBar { get; set; }
    }
}
