// Stand-in for the DevExpress WinForms suite (DevExpress.XtraNavBar): a navigation bar in the
// explorer-bar style (group headers with their item links below), painted on a scrollable control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public enum LinkSelectionModeType
    {
        OneInGroup
    }

    public class OptionsNavPane
    {
        /// <summary>
        /// Only stored in this stub and read by nothing here, unlike DevExpress, where it sets the
        /// width of the expanded navigation pane view.
        /// </summary>
        public int ExpandedWidth { get; set; }
    }

    public class NavBarLinkEventArgs : EventArgs
    {
        internal NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    /// <summary>
    /// Shows each group as a header, followed by its item links while the group is expanded.
    /// Clicking a header expands or collapses the group; pressing a link raises the item's
    /// LinkPressed and selects the link, which raises SelectedLinkChanged. Each group keeps its own
    /// selected link (OneInGroup).
    /// </summary>
    public class NavBarControl : ScrollableControl, ISupportInitialize
    {
        private const int ImageSize = 16;

        private readonly NavBarGroupCollection m_groups;
        private readonly NavBarItemCollection m_items;
        private NavBarGroup m_activeGroup;
        private NavBarItemLink m_selectedLink;
        private readonly List<KeyValuePair<Rectangle, object>> m_hitAreas = new List<KeyValuePair<Rectangle, object>>();

        public NavBarControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            AutoScroll = true;
            m_groups = new NavBarGroupCollection(this);
            m_items = new NavBarItemCollection(this);
            AvailableNavBarViews = new NavBarViewCollection();
        }

        public NavBarGroupCollection Groups => m_groups;

        public NavBarItemCollection Items => m_items;

        public NavBarGroup ActiveGroup
        {
            get => m_activeGroup != null && m_groups.Contains(m_activeGroup) ? m_activeGroup : m_groups.FirstOrDefault();
            set { m_activeGroup = value; Invalidate(); }
        }

        public string ContentButtonHint { get; set; }

        public LinkSelectionModeType LinkSelectionMode { get; set; }

        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();

        /// <summary>
        /// Only stored in this stub: the bar is always painted in the explorer-bar style whatever
        /// view is assigned, unlike DevExpress, where the assigned view sets how the bar is
        /// painted.
        /// </summary>
        public BaseViewInfoRegistrator View { get; set; }

        public NavBarViewCollection AvailableNavBarViews { get; }

        public NavBarItemLink SelectedLink
        {
            get => m_selectedLink != null && m_selectedLink.Group != null && m_groups.Contains(m_selectedLink.Group) ? m_selectedLink : null;
            set
            {
                if (value == m_selectedLink)
                    return;
                m_selectedLink = value;
                if (value?.Group != null)
                    value.Group.SelectedLink = value;
                UpdateLayout();
                SelectedLinkChanged?.Invoke(this, new NavBarSelectedLinkChangedEventArgs(value));
            }
        }

        public event NavBarSelectedLinkChangedEventHandler SelectedLinkChanged;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            UpdateLayout();
        }

        private int HeaderHeight => Font.Height + 12;

        private int LinkHeight => Math.Max(Font.Height + 8, ImageSize + 6);

        /// <summary>
        /// Recomputes the scroll height and repaints, after groups, links or captions changed.
        /// </summary>
        internal void UpdateLayout()
        {
            int height = 0;
            foreach (var group in m_groups)
            {
                height += HeaderHeight + 2;
                if (group.Expanded)
                    height += group.ItemLinks.Count * LinkHeight + 4;
            }
            var minSize = new Size(0, height);
            if (AutoScrollMinSize != minSize)
                AutoScrollMinSize = minSize;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_hitAreas.Clear();
            var g = e.Graphics;
            int width = ClientSize.Width;
            int y = AutoScrollPosition.Y;
            using (var boldFont = new Font(Font, FontStyle.Bold))
            {
                foreach (var group in m_groups)
                {
                    var header = new Rectangle(2, y + 2, Math.Max(width - 4, 0), HeaderHeight);
                    using (var brush = new SolidBrush(SystemColors.ControlDark))
                        g.FillRectangle(brush, header);
                    var glyph = group.Expanded ? "\u25BC" : "\u25BA";
                    TextRenderer.DrawText(g, glyph, Font, new Rectangle(header.Right - 20, header.Y, 16, header.Height),
                        SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    TextRenderer.DrawText(g, group.Caption ?? string.Empty, boldFont,
                        new Rectangle(header.X + 6, header.Y, Math.Max(header.Width - 30, 0), header.Height),
                        SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    m_hitAreas.Add(new KeyValuePair<Rectangle, object>(header, group));
                    y += HeaderHeight + 2;
                    if (!group.Expanded)
                        continue;
                    y += 2;
                    foreach (var link in group.ItemLinks)
                    {
                        var row = new Rectangle(4, y, Math.Max(width - 8, 0), LinkHeight);
                        if (link == group.SelectedLink)
                        {
                            using (var brush = new SolidBrush(SystemColors.Highlight))
                                g.FillRectangle(brush, row);
                        }
                        int textX = row.X + 4;
                        var image = link.Item?.SmallImage;
                        if (image != null)
                        {
                            g.DrawImage(image, new Rectangle(row.X + 4, row.Y + (row.Height - ImageSize) / 2, ImageSize, ImageSize));
                            textX += ImageSize + 4;
                        }
                        var color = link == group.SelectedLink ? SystemColors.HighlightText : ForeColor;
                        TextRenderer.DrawText(g, link.Item?.Caption ?? string.Empty, Font,
                            new Rectangle(textX, row.Y, Math.Max(row.Right - textX, 0), row.Height), color,
                            TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                        m_hitAreas.Add(new KeyValuePair<Rectangle, object>(row, link));
                        y += LinkHeight;
                    }
                    y += 2;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            var hit = m_hitAreas.FirstOrDefault(a => a.Key.Contains(e.Location)).Value;
            if (hit is NavBarGroup group)
            {
                group.Expanded = !group.Expanded;
            }
            else if (hit is NavBarItemLink link)
            {
                link.Item?.RaiseLinkPressed(link);
                SelectedLink = link;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateLayout();
        }

        /// <summary>
        /// Called when the items are cleared: their links leave every group.
        /// </summary>
        internal void RemoveLinksOf(IEnumerable<NavBarItem> items)
        {
            var removed = new HashSet<NavBarItem>(items);
            foreach (var group in m_groups)
                group.ItemLinks.RemoveWhere(l => removed.Contains(l.Item));
            UpdateLayout();
        }
    }

    public class NavBarGroup : Component
    {
        private string m_caption;
        private bool m_expanded;

        public NavBarGroup()
        {
            ItemLinks = new NavLinkCollection(this);
        }

        public string Name { get; set; }

        public string Caption
        {
            get => m_caption;
            set { m_caption = value; NavBar?.UpdateLayout(); }
        }

        public bool Expanded
        {
            get => m_expanded;
            set { m_expanded = value; NavBar?.UpdateLayout(); }
        }

        public NavLinkCollection ItemLinks { get; }

        internal NavBarControl NavBar { get; set; }

        internal NavBarItemLink SelectedLink { get; set; }
    }

    public class NavBarItem : Component
    {
        private string m_caption;

        public string Name { get; set; }

        public string Caption
        {
            get => m_caption;
            set { m_caption = value; NavBar?.UpdateLayout(); }
        }

        public object Tag { get; set; }

        public Image LargeImage { get; set; }

        public Image SmallImage { get; set; }

        public event NavBarLinkEventHandler LinkPressed;

        internal NavBarControl NavBar { get; set; }

        internal void RaiseLinkPressed(NavBarItemLink link)
        {
            LinkPressed?.Invoke(this, new NavBarLinkEventArgs(link));
        }
    }

    public class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item, NavBarGroup group)
        {
            Item = item;
            Group = group;
        }

        public NavBarItem Item { get; }

        internal NavBarGroup Group { get; set; }
    }

    public class NavBarGroupCollection : IEnumerable<NavBarGroup>
    {
        private readonly NavBarControl m_navBar;
        private readonly List<NavBarGroup> m_groups = new List<NavBarGroup>();

        internal NavBarGroupCollection(NavBarControl navBar)
        {
            m_navBar = navBar;
        }

        public int Count => m_groups.Count;

        public NavBarGroup this[int index] => m_groups[index];

        public NavBarGroup Add()
        {
            var group = new NavBarGroup();
            AddRange(new[] { group });
            return group;
        }

        public void AddRange(NavBarGroup[] groups)
        {
            foreach (var group in groups)
            {
                group.NavBar = m_navBar;
                m_groups.Add(group);
            }
            m_navBar.UpdateLayout();
        }

        public void Clear()
        {
            foreach (var group in m_groups)
                group.NavBar = null;
            m_groups.Clear();
            m_navBar.UpdateLayout();
        }

        public IEnumerator<NavBarGroup> GetEnumerator()
        {
            return m_groups.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NavBarItemCollection
    {
        private readonly NavBarControl m_navBar;
        private readonly List<NavBarItem> m_items = new List<NavBarItem>();

        internal NavBarItemCollection(NavBarControl navBar)
        {
            m_navBar = navBar;
        }

        public NavBarItem Add()
        {
            var item = new NavBarItem();
            AddRange(new[] { item });
            return item;
        }

        public void AddRange(NavBarItem[] items)
        {
            foreach (var item in items)
            {
                item.NavBar = m_navBar;
                m_items.Add(item);
            }
        }

        public void Clear()
        {
            var removed = m_items.ToList();
            foreach (var item in removed)
                item.NavBar = null;
            m_items.Clear();
            m_navBar.RemoveLinksOf(removed);
        }
    }

    public class NavLinkCollection : IEnumerable<NavBarItemLink>
    {
        private readonly NavBarGroup m_group;
        private readonly List<NavBarItemLink> m_links = new List<NavBarItemLink>();

        internal NavLinkCollection(NavBarGroup group)
        {
            m_group = group;
        }

        public int Count => m_links.Count;

        public NavBarItemLink this[int index] => m_links[index];

        public NavBarItemLink Add(NavBarItem item)
        {
            var link = new NavBarItemLink(item, m_group);
            m_links.Add(link);
            m_group.NavBar?.UpdateLayout();
            return link;
        }

        public IEnumerator<NavBarItemLink> GetEnumerator()
        {
            return m_links.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void RemoveWhere(Predicate<NavBarItemLink> match)
        {
            foreach (var link in m_links.Where(l => match(l)))
            {
                link.Group = null;
                if (m_group.SelectedLink == link)
                    m_group.SelectedLink = null;
            }
            m_links.RemoveAll(match);
        }
    }
}
