// Stand-in for the DevExpress WinForms suite (DevExpress.XtraNavBar.ViewInfo): the navigation bar's
// view descriptors and the selected-link event. Only the explorer-bar view is painted, so it is the
// only view the bar offers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public abstract class BaseViewInfoRegistrator
    {
        internal abstract string ViewName { get; }
    }

    public class SkinExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
        internal override string ViewName => "SkinExplorerView";
    }

    /// <summary>
    /// The views a navigation bar can use, by name; an unknown name gives null.
    /// </summary>
    public class NavBarViewCollection
    {
        private readonly List<BaseViewInfoRegistrator> m_views = new List<BaseViewInfoRegistrator>
        {
            new SkinExplorerBarViewInfoRegistrator()
        };

        public BaseViewInfoRegistrator this[string name] => m_views.FirstOrDefault(v => v.ViewName == name);
    }

    public class NavBarSelectedLinkChangedEventArgs : EventArgs
    {
        internal NavBarSelectedLinkChangedEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; }
    }

    public delegate void NavBarSelectedLinkChangedEventHandler(object sender, NavBarSelectedLinkChangedEventArgs e);
}
