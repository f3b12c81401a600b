// Stand-in for the DevExpress WinForms suite (DevExpress.XtraLayout): groups of layout items and
// tabbed groups, written from the program's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// A group lays its visible items out in rows, top to bottom; items of one row share its width
    /// in proportion to their designed widths. Rows whose items can grow (tall controls, empty
    /// space, groups holding such items) share the height left over. A group shows a border and a
    /// caption unless it is the root, a tab page or has GroupBordersVisible false.
    /// </summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        private readonly LayoutGroupItemCollection m_items;
        private bool m_groupBordersVisible = true;
        private DefaultBoolean m_enableIndentsWithoutBorders = DefaultBoolean.Default;
        private bool m_expandButtonVisible;
        /// <summary>
        /// The public DevExpress LayoutControlGroup has an Expanded property that code can read or
        /// set. This stub keeps the state private, so it changes only when the user clicks the
        /// expand button in ToggleExpandAt.
        /// </summary>
        private bool m_expanded = true;

        public LayoutControlGroup()
        {
            m_items = new LayoutGroupItemCollection(this);
        }

        public LayoutGroupItemCollection Items => m_items;

        public bool GroupBordersVisible
        {
            get => m_groupBordersVisible;
            set { m_groupBordersVisible = value; OnChanged(); }
        }

        public DefaultBoolean EnableIndentsWithoutBorders
        {
            get => m_enableIndentsWithoutBorders;
            set { m_enableIndentsWithoutBorders = value; OnChanged(); }
        }

        public bool ExpandButtonVisible
        {
            get => m_expandButtonVisible;
            set { m_expandButtonVisible = value; OnChanged(); }
        }

        public LayoutControlGroup AddGroup()
        {
            var group = new LayoutControlGroup();
            AddItem(group);
            return group;
        }

        public TabbedControlGroup AddTabbedGroup()
        {
            var group = new TabbedControlGroup();
            AddItem(group);
            return group;
        }

        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            m_items.Add(item);
            return item;
        }

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Control = control, Text = text };
            AddItem(item);
            return item;
        }

        /// <summary>
        /// The width of the left captions of this group's items, set while arranging.
        /// </summary>
        internal int LabelWidth { get; private set; }

        internal override Padding DefaultPadding => IsRoot ? new Padding(10, 10, 10, 10) : new Padding(5, 5, 5, 5);

        private bool IsRoot => Parent == null && Owner != null && Owner.Root == this;

        private bool IsTabPage => Parent is TabbedControlGroup;

        private bool HasBorder => !IsRoot && !IsTabPage && m_groupBordersVisible;

        private bool HasCaption => HasBorder && TextVisible;

        private bool HasExpandButton => HasCaption && m_expandButtonVisible;

        /// <summary>
        /// A group with a caption and ExpandButtonVisible can be collapsed to its caption.
        /// </summary>
        private bool IsCollapsed => HasExpandButton && !m_expanded;

        private static int CaptionHeight(LayoutControl owner)
        {
            return owner.Font.Height + 8;
        }

        private Rectangle ExpandButtonBounds(LayoutControl owner)
        {
            int size = CaptionHeight(owner);
            return new Rectangle(Bounds.Right - size - 2, Bounds.Y, size, size);
        }

        /// <summary>
        /// Collapses or expands the group when the point is on its expand button.
        /// </summary>
        internal bool ToggleExpandAt(LayoutControl owner, Point point)
        {
            if (!HasExpandButton || !ExpandButtonBounds(owner).Contains(point))
                return false;
            m_expanded = !m_expanded;
            OnChanged();
            return true;
        }

        private Padding GetInsets(LayoutControl owner)
        {
            var padding = Padding;
            if (HasBorder)
            {
                int top = HasCaption ? CaptionHeight(owner) : 1;
                return new Padding(padding.Left + 1, padding.Right + 1, padding.Top + top, padding.Bottom + 1);
            }
            if (IsRoot || IsTabPage || m_enableIndentsWithoutBorders == DefaultBoolean.True)
                return padding;
            return new Padding(0, 0, 0, 0);
        }

        /// <summary>
        /// Visible items in rows: ordered by Y, then X, then the order they were added in.
        /// </summary>
        private List<List<BaseLayoutItem>> BuildRows()
        {
            var ordered = m_items.Where(i => i.IsShown)
                .Select((item, index) => new { item, index })
                .OrderBy(t => t.item.Location.Y).ThenBy(t => t.item.Location.X).ThenBy(t => t.index)
                .Select(t => t.item);
            var rows = new List<List<BaseLayoutItem>>();
            foreach (var item in ordered)
            {
                // A row here is simply the items that share one Y, and it is as tall as its
                // tallest item. In DevExpress, an item can stand beside several items stacked
                // above one another and span their combined height; that arrangement cannot be
                // built with this stub.
                if (rows.Count > 0 && rows[rows.Count - 1][0].Location.Y == item.Location.Y)
                    rows[rows.Count - 1].Add(item);
                else
                    rows.Add(new List<BaseLayoutItem> { item });
            }
            return rows;
        }

        internal override int MeasureHeight(LayoutControl owner)
        {
            if (IsCollapsed)
                return CaptionHeight(owner) + 1;
            var insets = GetInsets(owner);
            return insets.Top + insets.Bottom + BuildRows().Sum(r => r.Max(i => i.MeasureHeight(owner)));
        }

        internal override bool IsStretchable(LayoutControl owner)
        {
            return !IsCollapsed && m_items.Any(i => i.IsShown && i.IsStretchable(owner));
        }

        internal override int MeasureLabelWidth(LayoutControl owner)
        {
            return 0;
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            Bounds = bounds;
            if (IsCollapsed)
            {
                HideContent();
                return;
            }
            foreach (var hidden in m_items.Where(i => !i.IsShown))
                hidden.HideContent();
            var insets = GetInsets(owner);
            var content = new Rectangle(bounds.X + insets.Left, bounds.Y + insets.Top,
                Math.Max(bounds.Width - insets.Left - insets.Right, 0),
                Math.Max(bounds.Height - insets.Top - insets.Bottom, 0));
            LabelWidth = m_items.Where(i => i.IsShown).Select(i => i.MeasureLabelWidth(owner)).DefaultIfEmpty(0).Max();

            var rows = BuildRows();
            var heights = rows.Select(r => r.Max(i => i.MeasureHeight(owner))).ToArray();
            var stretchable = rows.Select(r => r.Any(i => i.IsStretchable(owner))).ToArray();
            int extra = content.Height - heights.Sum();
            int weight = Enumerable.Range(0, rows.Count).Where(r => stretchable[r]).Sum(r => Math.Max(heights[r], 1));
            if (extra > 0 && weight > 0)
            {
                int left = extra;
                int lastStretchable = Array.LastIndexOf(stretchable, true);
                for (int r = 0; r < rows.Count; r++)
                {
                    if (!stretchable[r])
                        continue;
                    int add = r == lastStretchable ? left : extra * Math.Max(heights[r], 1) / weight;
                    heights[r] += add;
                    left -= add;
                }
            }

            int y = content.Y;
            for (int r = 0; r < rows.Count; r++)
            {
                ArrangeRow(owner, rows[r], new Rectangle(content.X, y, content.Width, heights[r]));
                y += heights[r];
            }
        }

        /// <summary>
        /// Items with a fixed custom width keep it; the others share the rest in proportion to
        /// their designed widths (equal shares when none was designed).
        /// </summary>
        private static void ArrangeRow(LayoutControl owner, List<BaseLayoutItem> row, Rectangle bounds)
        {
            if (row.Count == 1)
            {
                row[0].Arrange(owner, bounds);
                return;
            }
            var widths = new int[row.Count];
            var weights = new int[row.Count];
            int fixedWidth = 0;
            for (int i = 0; i < row.Count; i++)
            {
                var lci = row[i] as LayoutControlItem;
                if (lci != null && lci.SizeConstraintsType == SizeConstraintsType.Custom
                    && lci.MaxSize.Width > 0 && lci.MaxSize.Width == lci.MinSize.Width)
                {
                    widths[i] = lci.MaxSize.Width;
                    fixedWidth += widths[i];
                }
                else
                {
                    weights[i] = row[i].HasDesignedSize ? Math.Max(row[i].Size.Width, 1) : 100;
                }
            }
            int free = Math.Max(bounds.Width - fixedWidth, 0);
            int totalWeight = weights.Sum();
            int left = free;
            int last = Array.FindLastIndex(weights, w => w > 0);
            for (int i = 0; i < row.Count; i++)
            {
                if (weights[i] == 0)
                    continue;
                widths[i] = i == last ? left : free * weights[i] / totalWeight;
                left -= widths[i];
            }
            int x = bounds.X;
            for (int i = 0; i < row.Count; i++)
            {
                row[i].Arrange(owner, new Rectangle(x, bounds.Y, widths[i], bounds.Height));
                x += widths[i];
            }
        }

        internal override void HideContent()
        {
            foreach (var item in m_items)
                item.HideContent();
        }

        /// <summary>
        /// This stub paints a flat caption band, a bold caption and a one-pixel border in system
        /// colors. DevExpress draws group captions and borders with its skins.
        /// </summary>
        internal override void Paint(LayoutControl owner, Graphics graphics)
        {
            if (HasBorder)
            {
                var border = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
                if (HasCaption)
                {
                    var caption = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, CaptionHeight(owner));
                    using (var brush = new SolidBrush(SystemColors.ControlLight))
                        graphics.FillRectangle(brush, caption);
                    using (var font = new Font(owner.Font, FontStyle.Bold))
                    {
                        var textBounds = new Rectangle(caption.X + 6, caption.Y, Math.Max(caption.Width - 12, 0), caption.Height);
                        TextRenderer.DrawText(graphics, Text ?? string.Empty, font, textBounds, owner.ForeColor,
                            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    }
                    if (HasExpandButton)
                    {
                        TextRenderer.DrawText(graphics, m_expanded ? "\u25B2" : "\u25BC", owner.Font, ExpandButtonBounds(owner),
                            owner.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                }
                graphics.DrawRectangle(SystemPens.ControlDark, border);
            }
            if (IsCollapsed)
                return;
            foreach (var item in m_items.Where(i => i.IsShown))
                item.Paint(owner, graphics);
        }

        internal override BaseLayoutItem HitTest(Point point)
        {
            if (!Bounds.Contains(point))
                return null;
            if (IsCollapsed)
                return this;
            foreach (var item in m_items.Where(i => i.IsShown))
            {
                var hit = item.HitTest(point);
                if (hit != null)
                    return hit;
            }
            return this;
        }

        /// <summary>
        /// Inserts a new item right below another item of this group, moving the items below down.
        /// </summary>
        internal void InsertBelow(BaseLayoutItem baseItem, BaseLayoutItem newItem)
        {
            int y = baseItem.Location.Y + baseItem.OrderHeight;
            foreach (var item in m_items.Where(i => i != baseItem && i.Location.Y >= y))
                item.SetOrderLocation(new Point(item.Location.X, item.Location.Y + newItem.OrderHeight));
            m_items.Add(newItem, new Point(baseItem.Location.X, y));
        }

        /// <summary>
        /// The location below all items, where a newly added item goes.
        /// </summary>
        internal Point NextLocation()
        {
            return new Point(0, m_items.Select(i => i.Location.Y + i.OrderHeight).DefaultIfEmpty(0).Max());
        }
    }

    public class LayoutGroupItemCollection : IEnumerable<BaseLayoutItem>
    {
        private readonly LayoutControlGroup m_group;
        private readonly List<BaseLayoutItem> m_items = new List<BaseLayoutItem>();

        internal LayoutGroupItemCollection(LayoutControlGroup group)
        {
            m_group = group;
        }

        public int Count => m_items.Count;

        public BaseLayoutItem this[int index] => m_items[index];

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void Clear()
        {
            foreach (var item in m_items)
                item.Parent = null;
            m_items.Clear();
            m_group.OnChanged();
        }

        public IEnumerator<BaseLayoutItem> GetEnumerator()
        {
            return m_items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(BaseLayoutItem item)
        {
            Add(item, m_group.NextLocation());
        }

        internal void Add(BaseLayoutItem item, Point location)
        {
            Detach(item);
            if (!item.HasDesignedLocation)
                item.SetOrderLocation(location);
            item.Parent = m_group;
            m_items.Add(item);
            m_group.OnChanged();
        }

        /// <summary>
        /// An item belongs to one group: adding it elsewhere takes it out of its old group.
        /// </summary>
        internal static void Detach(BaseLayoutItem item)
        {
            if (item.Parent is LayoutControlGroup oldGroup)
                oldGroup.Items.m_items.Remove(item);
            else if (item.Parent is TabbedControlGroup oldTabs)
                oldTabs.TabPages.Remove(item);
            item.Parent = null;
        }
    }

    /// <summary>
    /// Shows its groups as tab pages: the tab headers on top and the selected group below them.
    /// Clicking a header selects its page.
    /// </summary>
    public class TabbedControlGroup : BaseLayoutItem
    {
        private readonly TabbedGroupsCollection m_tabPages;
        private LayoutControlGroup m_selectedTabPage;
        private Rectangle[] m_headerBounds = new Rectangle[0];
        private Rectangle m_pageBounds;

        public TabbedControlGroup()
        {
            m_tabPages = new TabbedGroupsCollection(this);
        }

        public TabbedGroupsCollection TabPages => m_tabPages;

        public LayoutControlGroup SelectedTabPage
        {
            get => m_selectedTabPage != null && m_tabPages.Contains(m_selectedTabPage)
                ? m_selectedTabPage
                : m_tabPages.FirstOrDefault(p => p.IsShown);
            set { m_selectedTabPage = value; OnChanged(); }
        }

        public int SelectedTabPageIndex
        {
            get => m_tabPages.IndexOf(SelectedTabPage);
            set => SelectedTabPage = value >= 0 && value < m_tabPages.Count ? m_tabPages[value] : null;
        }

        private List<LayoutControlGroup> ShownPages => m_tabPages.Where(p => p.IsShown).ToList();

        internal override int MeasureHeight(LayoutControl owner)
        {
            var padding = Padding;
            return padding.Top + padding.Bottom + TabHeaderPainter.GetHeaderHeight(owner.Font) + 2
                + ShownPages.Select(p => p.MeasureHeight(owner)).DefaultIfEmpty(0).Max();
        }

        internal override bool IsStretchable(LayoutControl owner)
        {
            return ShownPages.Any(p => p.IsStretchable(owner));
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            Bounds = bounds;
            var padding = Padding;
            var inner = new Rectangle(bounds.X + padding.Left, bounds.Y + padding.Top,
                Math.Max(bounds.Width - padding.Left - padding.Right, 0),
                Math.Max(bounds.Height - padding.Top - padding.Bottom, 0));
            var pages = ShownPages;
            int headerHeight = TabHeaderPainter.GetHeaderHeight(owner.Font);
            m_headerBounds = TabHeaderPainter.LayoutHeaders(owner.Font, pages.Select(p => p.Text).ToList(),
                new Rectangle(inner.X, inner.Y, inner.Width, headerHeight));
            m_pageBounds = new Rectangle(inner.X, inner.Y + headerHeight, inner.Width, Math.Max(inner.Height - headerHeight, 0));
            var selected = SelectedTabPage;
            foreach (var page in m_tabPages)
            {
                if (page != selected || !page.IsShown)
                    page.HideContent();
            }
            if (selected != null && selected.IsShown)
            {
                selected.Arrange(owner, new Rectangle(m_pageBounds.X + 1, m_pageBounds.Y + 1,
                    Math.Max(m_pageBounds.Width - 2, 0), Math.Max(m_pageBounds.Height - 2, 0)));
            }
        }

        internal override void HideContent()
        {
            foreach (var page in m_tabPages)
                page.HideContent();
        }

        internal override void Paint(LayoutControl owner, Graphics graphics)
        {
            var pages = ShownPages;
            TabHeaderPainter.Paint(graphics, owner.Font, owner.ForeColor, pages.Select(p => p.Text).ToList(),
                pages.Select(p => true).ToList(), m_headerBounds, pages.IndexOf(SelectedTabPage), m_pageBounds);
            SelectedTabPage?.Paint(owner, graphics);
        }

        internal override BaseLayoutItem HitTest(Point point)
        {
            if (!Bounds.Contains(point))
                return null;
            return SelectedTabPage?.HitTest(point) ?? this;
        }

        /// <summary>
        /// Selects the page whose header is at the point; false when there is none.
        /// </summary>
        internal bool SelectHeaderAt(Point point)
        {
            var pages = ShownPages;
            for (int i = 0; i < m_headerBounds.Length && i < pages.Count; i++)
            {
                if (m_headerBounds[i].Contains(point))
                {
                    SelectedTabPage = pages[i];
                    return true;
                }
            }
            return false;
        }
    }

    public class TabbedGroupsCollection : IEnumerable<LayoutControlGroup>
    {
        private readonly TabbedControlGroup m_owner;
        private readonly List<LayoutControlGroup> m_pages = new List<LayoutControlGroup>();

        internal TabbedGroupsCollection(TabbedControlGroup owner)
        {
            m_owner = owner;
        }

        public int Count => m_pages.Count;

        public LayoutControlGroup this[int index] => m_pages[index];

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items)
            {
                var page = (LayoutControlGroup)item;
                LayoutGroupItemCollection.Detach(page);
                page.Parent = m_owner;
                m_pages.Add(page);
            }
            m_owner.OnChanged();
        }

        public IEnumerator<LayoutControlGroup> GetEnumerator()
        {
            return m_pages.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal int IndexOf(LayoutControlGroup page)
        {
            return page == null ? -1 : m_pages.IndexOf(page);
        }

        internal void Remove(BaseLayoutItem item)
        {
            m_pages.Remove(item as LayoutControlGroup);
        }
    }
}
