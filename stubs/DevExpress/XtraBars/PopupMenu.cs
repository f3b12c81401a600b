// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): a context menu of item links,
// a System.Windows.Forms ContextMenuStrip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Its item links are its menu items; a click on one raises the item's ItemClick. BeforePopup
    /// (which may cancel) and CloseUp are raised when the menu opens and closes.
    /// </summary>
    public class PopupMenu : ContextMenuStrip, ISupportInitialize
    {
        private LinkHost m_host;

        public PopupMenu(IContainer container) : base(container)
        {
            Initialize();
        }

        public PopupMenu(BarManager manager)
        {
            Manager = manager;
            Initialize();
        }

        public BarManager Manager { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public event CancelEventHandler BeforePopup;

        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        /// <summary>
        /// Shows the menu at a point on the screen.
        /// </summary>
        public void ShowPopup(Point point)
        {
            Show(point);
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Makes the menu items again, so images of the manager set meanwhile are shown.
        /// </summary>
        public void EndInit()
        {
            m_host.Rebuild();
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            base.OnOpening(e);
            if (!e.Cancel)
                BeforePopup?.Invoke(this, e);
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            CloseUp?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_host?.Dispose();
            base.Dispose(disposing);
        }

        private void Initialize()
        {
            ItemLinks = new BarItemLinkCollection();
            LinksPersistInfo = new LinksInfo(ItemLinks);
            m_host = new LinkHost(Items, ItemLinks, LinkHostKind.Menu, () => Manager, null);
        }
    }
}
