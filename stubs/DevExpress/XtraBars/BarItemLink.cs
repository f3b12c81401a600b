// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): item links, the link
// collections of ribbon groups, bars, menus and sub items, and the link descriptions that designer
// files add.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// One appearance of an item in a ribbon group, bar, menu or sub item. The same item may have
    /// links in several places; each link is shown by its own ToolStripItem.
    /// </summary>
    public class BarItemLink
    {
        private readonly List<LinkView> m_views = new List<LinkView>();
        private bool m_beginGroup;
        private bool m_showItemText = true;

        internal BarItemLink(BarItem item, bool beginGroup)
        {
            Item = item;
            m_beginGroup = beginGroup;
        }

        public BarItem Item { get; }

        /// <summary>
        /// Draws a separator before the link.
        /// </summary>
        public bool BeginGroup
        {
            get => m_beginGroup;
            set
            {
                if (m_beginGroup == value)
                    return;
                m_beginGroup = value;
                Links?.OnChanged();
            }
        }

        public bool ShowItemText
        {
            get => m_showItemText;
            set { m_showItemText = value; UpdateViews(); }
        }

        /// <summary>
        /// The collection that holds the link; null once it was removed.
        /// </summary>
        internal BarItemLinkCollection Links { get; set; }

        internal void AddView(LinkView view)
        {
            m_views.Add(view);
        }

        internal void RemoveView(LinkView view)
        {
            m_views.Remove(view);
        }

        internal void UpdateViews()
        {
            foreach (var view in m_views.ToArray())
                view.Host.UpdateView(view);
        }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> m_links = new List<BarItemLink>();

        internal BarItemLinkCollection()
        {
        }

        /// <summary>
        /// Raised when links were added or removed, or a link's BeginGroup changed.
        /// </summary>
        internal event EventHandler Changed;

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            var link = new BarItemLink(item, beginGroup) { Links = this };
            m_links.Add(link);
            item.Links.Add(link);
            OnChanged();
            return link;
        }

        /// <summary>
        /// Removes the first link of the item.
        /// </summary>
        public void Remove(BarItem item)
        {
            var link = m_links.FirstOrDefault(i => i.Item == item);
            if (link != null)
                Remove(link);
        }

        internal void Remove(BarItemLink link)
        {
            if (!m_links.Remove(link))
                return;
            Detach(link);
            OnChanged();
        }

        public IEnumerator<BarItemLink> GetEnumerator()
        {
            return m_links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private static void Detach(BarItemLink link)
        {
            link.Links = null;
            link.Item.Links.Remove(link);
        }
    }

    /// <summary>
    /// A link as a designer file describes it: the item and whether a separator comes before it.
    /// </summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        internal BarItem Item { get; }

        internal bool BeginGroup { get; }

        internal BarItemLink Link { get; set; }
    }

    /// <summary>
    /// The link descriptions of a bar, menu or sub item. Each one added makes a link in the
    /// owner's ItemLinks; removing or clearing them removes those links.
    /// </summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection m_links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            m_links = links;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (var info in infos)
                Add(info);
        }

        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            base.InsertItem(index, item);
            item.Link = m_links.Add(item.Item, item.BeginGroup);
        }

        protected override void RemoveItem(int index)
        {
            var link = this[index].Link;
            base.RemoveItem(index);
            if (link != null)
                m_links.Remove(link);
        }

        protected override void ClearItems()
        {
            var links = this.Select(i => i.Link).Where(i => i != null).ToList();
            base.ClearItems();
            foreach (var link in links)
                m_links.Remove(link);
        }

        protected override void SetItem(int index, LinkPersistInfo item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }
    }

    internal enum LinkHostKind
    {
        Toolbar,
        StatusBar,
        Ribbon,
        Menu
    }

    /// <summary>
    /// The ToolStripItem that shows one link in one host, with the separator before it.
    /// </summary>
    internal sealed class LinkView
    {
        public LinkView(LinkHost host, BarItemLink link)
        {
            Host = host;
            Link = link;
        }

        public LinkHost Host { get; }

        public BarItemLink Link { get; }

        public ToolStripItem Item { get; set; }

        public ToolStripSeparator Separator { get; set; }

        /// <summary>
        /// Run when the view goes away (a sub item's menu host, an edit item's event handler).
        /// </summary>
        public Action Cleanup { get; set; }
    }

    /// <summary>
    /// Shows a link collection as the items of a ToolStrip, menu or drop-down, and rebuilds them
    /// when the collection changes.
    /// </summary>
    internal sealed class LinkHost : IDisposable
    {
        private readonly ToolStripItemCollection m_target;
        private readonly BarItemLinkCollection m_links;
        private readonly Func<BarManager> m_manager;
        private readonly Action m_changed;
        private readonly List<LinkView> m_views = new List<LinkView>();
        private bool m_disposed;

        /// <param name="manager">Gives the manager whose images the items' image indexes pick from.</param>
        /// <param name="changed">Run after the shown items changed (for the owner's layout).</param>
        public LinkHost(ToolStripItemCollection target, BarItemLinkCollection links, LinkHostKind kind, Func<BarManager> manager, Action changed)
        {
            m_target = target;
            m_links = links;
            Kind = kind;
            m_manager = manager;
            m_changed = changed;
            m_links.Changed += OnLinksChanged;
            Rebuild();
        }

        public LinkHostKind Kind { get; }

        public BarManager Manager => m_manager?.Invoke();

        /// <summary>
        /// Makes all views again, so settings such as images take their current values.
        /// </summary>
        public void Rebuild()
        {
            if (m_disposed)
                return;
            ClearViews();
            foreach (var link in m_links)
            {
                var view = new LinkView(this, link);
                if (link.BeginGroup)
                {
                    view.Separator = new ToolStripSeparator();
                    m_target.Add(view.Separator);
                }
                view.Item = link.Item.CreateView(view);
                m_target.Add(view.Item);
                m_views.Add(view);
                link.AddView(view);
                link.Item.UpdateView(view);
            }
            UpdateSeparators();
            m_changed?.Invoke();
        }

        public void UpdateView(LinkView view)
        {
            if (m_disposed)
                return;
            view.Link.Item.UpdateView(view);
            UpdateSeparators();
            m_changed?.Invoke();
        }

        public void Dispose()
        {
            if (m_disposed)
                return;
            ClearViews();
            m_links.Changed -= OnLinksChanged;
            m_disposed = true;
        }

        private void OnLinksChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        /// <summary>
        /// A separator shows only between two shown items.
        /// </summary>
        private void UpdateSeparators()
        {
            bool anyBefore = false;
            foreach (var view in m_views)
            {
                bool shown = view.Link.Item.Visibility != BarItemVisibility.Never;
                if (view.Separator != null)
                    view.Separator.Available = shown && anyBefore;
                anyBefore |= shown;
            }
        }

        private void ClearViews()
        {
            foreach (var view in m_views)
            {
                view.Link.RemoveView(view);
                view.Cleanup?.Invoke();
                if (view.Separator != null)
                {
                    m_target.Remove(view.Separator);
                    view.Separator.Dispose();
                }
                m_target.Remove(view.Item);
                view.Item.Dispose();
            }
            m_views.Clear();
        }
    }
}
