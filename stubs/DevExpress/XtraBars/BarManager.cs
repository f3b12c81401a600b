// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): the bar manager, its bars and
// the dock controls that show the bars as System.Windows.Forms tool strips.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Only None, Top and Bottom exist in this stub; DevExpress also has Left, Right and
    /// Standalone.
    /// </summary>
    public enum BarDockStyle
    {
        None,
        Top,
        Bottom
    }

    /// <summary>
    /// Only Bottom and All are defined here; DevExpress also defines Floating, Left, Top, Right and
    /// Standalone flags. Nothing in this stub reads CanDockStyle.
    /// </summary>
    [Flags]
    public enum BarCanDockStyle
    {
        Bottom = 0x10,
        All = 0x3F
    }

    /// <summary>
    /// Holds the items and bars of a form or user control. Each bar is shown in the dock control
    /// whose Dock matches the bar's DockStyle; the dock control takes the height of its bars.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private int m_initCount;
        private Bar m_statusBar;

        public BarManager()
        {
            Items = new BarItems(this);
            Bars = new Bars(this);
            DockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// The form or user control the bars belong to.
        /// </summary>
        public Control Form { get; set; }

        /// <summary>
        /// An ImageList or ImageCollection that the items' ImageIndex picks from.
        /// </summary>
        public object Images { get; set; }

        /// <summary>
        /// The images that LargeImageIndex picks from (a ribbon's LargeImages).
        /// </summary>
        internal object LargeImages { get; set; }

        public int MaxItemId { get; set; }

        public BarItems Items { get; }

        public Bars Bars { get; }

        public BarDockControls DockControls { get; }

        public Bar MainMenu { get; set; }

        /// <summary>
        /// Shown as a StatusStrip.
        /// </summary>
        public Bar StatusBar
        {
            get => m_statusBar;
            set
            {
                m_statusBar = value;
                UpdateDocking();
            }
        }

        public int GetNewItemId()
        {
            return MaxItemId++;
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        /// <summary>
        /// Shows the bars the designer file described.
        /// </summary>
        public void EndInit()
        {
            if (m_initCount > 0)
                m_initCount--;
            UpdateDocking();
        }

        internal static Image GetImage(object images, int index)
        {
            if (index < 0)
                return null;
            if (images is ImageCollection collection)
                return collection.Images[index];
            if (images is ImageList list)
                return index < list.Images.Count ? list.Images[index] : null;
            return null;
        }

        /// <summary>
        /// Puts every bar into the dock control for its DockStyle.
        /// </summary>
        internal void UpdateDocking()
        {
            if (m_initCount > 0)
                return;
            foreach (var dockControl in DockControls)
            {
                var style = dockControl.Dock == DockStyle.Top ? BarDockStyle.Top
                    : dockControl.Dock == DockStyle.Bottom ? BarDockStyle.Bottom : BarDockStyle.None;
                var bars = style == BarDockStyle.None ? new List<Bar>()
                    : Bars.Where(i => i.DockStyle == style).OrderBy(i => i.DockRow).ThenBy(i => i.DockCol).ToList();
                dockControl.ShowBars(bars);
            }
        }
    }

    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager m_manager;

        internal BarItems(BarManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Manager = m_manager;
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (item.Manager == m_manager)
                item.Manager = null;
        }

        protected override void SetItem(int index, BarItem item)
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

    public class Bars : Collection<Bar>
    {
        private readonly BarManager m_manager;

        internal Bars(BarManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(Bar[] bars)
        {
            foreach (var bar in bars)
                Add(bar);
        }

        protected override void InsertItem(int index, Bar item)
        {
            base.InsertItem(index, item);
            item.Manager = m_manager;
            m_manager.UpdateDocking();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Manager = null;
            base.RemoveItem(index);
            m_manager.UpdateDocking();
        }

        protected override void SetItem(int index, Bar item)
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

    public class BarDockControls : Collection<BarDockControl>
    {
        private readonly BarManager m_manager;

        internal BarDockControls(BarManager manager)
        {
            m_manager = manager;
        }

        protected override void InsertItem(int index, BarDockControl item)
        {
            base.InsertItem(index, item);
            item.SetManager(m_manager);
            m_manager.UpdateDocking();
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.SetManager(null);
            item.ShowBars(new List<Bar>());
        }

        protected override void SetItem(int index, BarDockControl item)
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
    /// These options are only stored in this stub, and nothing reads them. In DevExpress they
    /// change how the bar lays out and draws: wrapping items, taking the whole row, the quick
    /// customization button and the drag border.
    /// </summary>
    public class BarOptions
    {
        public bool MultiLine { get; set; }

        public bool UseWholeRow { get; set; }

        public bool AllowQuickCustomization { get; set; } = true;

        public bool DrawDragBorder { get; set; } = true;
    }

    /// <summary>
    /// A tool bar (or, as the manager's StatusBar or at the bottom, a status bar) with the links
    /// of LinksPersistInfo.
    /// </summary>
    public class Bar
    {
        private BarDockStyle m_dockStyle;

        public Bar()
        {
            ItemLinks = new BarItemLinkCollection();
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public string BarName { get; set; }

        public string Text { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle
        {
            get => m_dockStyle;
            set
            {
                m_dockStyle = value;
                Manager?.UpdateDocking();
            }
        }

        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;

        public BarOptions OptionsBar { get; } = new BarOptions();

        public LinksInfo LinksPersistInfo { get; }

        internal BarItemLinkCollection ItemLinks { get; }

        internal BarManager Manager { get; set; }
    }

    /// <summary>
    /// The strip along one side of the form that shows the bars docked there. It is as high as
    /// its bars (zero without bars), whatever size the designer file gives it.
    /// </summary>
    public class BarDockControl : Control
    {
        private readonly List<LinkHost> m_hosts = new List<LinkHost>();
        private readonly List<ToolStrip> m_strips = new List<ToolStrip>();
        private BarManager m_manager;

        public BarDockControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        public BarManager Manager
        {
            get => m_manager;
            set
            {
                if (m_manager == value)
                    return;
                m_manager?.DockControls.Remove(this);
                if (value != null)
                    value.DockControls.Add(this);
            }
        }

        internal void SetManager(BarManager manager)
        {
            m_manager = manager;
        }

        internal void ShowBars(IList<Bar> bars)
        {
            foreach (var host in m_hosts)
                host.Dispose();
            m_hosts.Clear();
            foreach (var strip in m_strips)
            {
                Controls.Remove(strip);
                strip.Dispose();
            }
            m_strips.Clear();

            foreach (var bar in bars)
            {
                // Any bar docked at the bottom becomes a StatusStrip here, not only the manager's
                // StatusBar.
                bool status = bar == m_manager?.StatusBar || bar.DockStyle == BarDockStyle.Bottom;
                ToolStrip strip = status ? new StatusStrip { SizingGrip = false } : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                strip.Text = bar.Text;
                strip.Dock = DockStyle.Top;
                if (status)
                    strip.LayoutStyle = ToolStripLayoutStyle.Table;
                m_strips.Add(strip);
                m_hosts.Add(new LinkHost(strip.Items, bar.ItemLinks, status ? LinkHostKind.StatusBar : LinkHostKind.Toolbar, () => m_manager, null));
            }
            // Docking places the control added last on top, so the first bar is added last.
            for (int i = m_strips.Count - 1; i >= 0; i--)
                Controls.Add(m_strips[i]);
            SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            m_manager?.UpdateDocking();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            int extent = m_strips.Sum(i => i.PreferredSize.Height);
            // Bars are never laid out vertically here: a dock control on the left or right edge
            // collapses to zero width, while DevExpress shows bars docked at those edges.
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
                height = extent;
            else if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                width = 0;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var host in m_hosts)
                    host.Dispose();
                m_hosts.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
