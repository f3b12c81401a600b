// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Ribbon): ribbon pages and their
// groups of item links.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Only Default and Large are defined here, while the DevExpress enum also has SmallWithText,
    /// SmallWithoutText and All, so code that uses those members will not compile against this
    /// stub.
    /// </summary>
    [Flags]
    public enum RibbonItemStyles
    {
        Default = 0,
        Large = 1
    }

    /// <summary>
    /// A page of the ribbon: a tab whose groups show side by side.
    /// </summary>
    public class RibbonPage : Component
    {
        private string m_text = string.Empty;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public string Name { get; set; }

        public string Text
        {
            get => m_text;
            set
            {
                m_text = value ?? string.Empty;
                Ribbon?.OnPagesChanged();
            }
        }

        public RibbonPageGroupCollection Groups { get; }

        internal RibbonControl Ribbon { get; set; }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl m_ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            m_ribbon = ribbon;
        }

        public void AddRange(RibbonPage[] pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, RibbonPage item)
        {
            base.InsertItem(index, item);
            item.Ribbon = m_ribbon;
            m_ribbon.OnPagesChanged();
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (item.Ribbon == m_ribbon)
                item.Ribbon = null;
            m_ribbon.OnPagesChanged();
        }

        protected override void SetItem(int index, RibbonPage item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }

    /// <summary>
    /// A group of item links on a page, shown as a tool strip with the group's Text below it.
    /// </summary>
    public class RibbonPageGroup : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;

        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection();
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Text
        {
            get => m_text;
            set
            {
                m_text = value ?? string.Empty;
                Page?.Ribbon?.OnGroupChanged(this);
            }
        }

        public bool Visible
        {
            get => m_visible;
            set
            {
                m_visible = value;
                Page?.Ribbon?.OnGroupChanged(this);
            }
        }

        public BarItemLinkCollection ItemLinks { get; }

        internal RibbonPage Page { get; set; }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage m_page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            m_page = page;
        }

        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (var group in groups)
                Add(group);
        }

        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            base.InsertItem(index, item);
            item.Page = m_page;
            m_page.Ribbon?.OnGroupsChanged(m_page);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (item.Page == m_page)
                item.Page = null;
            m_page.Ribbon?.OnGroupsChanged(m_page);
        }

        protected override void SetItem(int index, RibbonPageGroup item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }
}
