// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): the bar items the program uses:
// buttons, sub menus, in-place editors and static text.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarStaticItemSize
    {
        Content,
        Spring
    }

    /// <summary>
    /// A button: a ToolStripButton in bars and ribbon groups, a menu item in menus.
    /// </summary>
    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
        }

        /// <summary>
        /// Makes the item with a new id in the manager's Items.
        /// </summary>
        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            if (manager != null)
            {
                Id = manager.GetNewItemId();
                manager.Items.Add(this);
            }
        }
    }

    /// <summary>
    /// A sub menu: a drop-down button in bars and ribbon groups, a menu item with a drop-down in
    /// menus. The drop-down shows the item's ItemLinks.
    /// </summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection();
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarItemLinkCollection ItemLinks { get; }

        public LinksInfo LinksPersistInfo { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        internal override ToolStripItem CreateView(LinkView view)
        {
            ToolStripDropDownItem item;
            if (view.Host.Kind == LinkHostKind.Menu)
                item = new ToolStripMenuItem();
            else
                item = new ToolStripDropDownButton();
            var host = new LinkHost(item.DropDownItems, ItemLinks, LinkHostKind.Menu, () => Manager ?? view.Host.Manager, null);
            view.Cleanup = host.Dispose;
            return item;
        }
    }

    /// <summary>
    /// An in-place editor: each link hosts, beside the caption, an editor that the Edit repository
    /// item creates. EditValue is shown by all of them; an edit in any of them sets it.
    /// </summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem m_edit;
        private object m_editValue;
        private int m_editWidth = 100;

        public RepositoryItem Edit
        {
            get => m_edit;
            set
            {
                m_edit = value;
                RebuildViews();
            }
        }

        public object EditValue
        {
            get => m_editValue;
            set
            {
                if (Equals(m_editValue, value))
                    return;
                m_editValue = value;
                OnChanged();
            }
        }

        public int EditWidth
        {
            get => m_editWidth;
            set { m_editWidth = value; OnChanged(); }
        }

        internal override ToolStripItem CreateView(LinkView view)
        {
            var panel = new EditItemPanel(m_edit?.CreateEditor());
            var editor = panel.Editor;
            if (editor != null)
            {
                editor.EditValue = m_editValue;
                // The editor's events live on the shared repository item, so the sender tells
                // which editor changed.
                EventHandler changed = (s, e) =>
                {
                    if (s == editor)
                        EditValue = editor.EditValue;
                };
                editor.EditValueChanged += changed;
                view.Cleanup = () => editor.EditValueChanged -= changed;
            }
            return new ToolStripControlHost(panel) { AutoSize = false };
        }

        internal override void UpdateView(LinkView view)
        {
            var host = (ToolStripControlHost)view.Item;
            host.Enabled = Enabled;
            host.Available = Visibility != BarItemVisibility.Never;
            host.ToolTipText = Hint;
            var panel = (EditItemPanel)host.Control;
            panel.Caption.Text = view.Link.ShowItemText ? Caption : string.Empty;
            panel.Caption.Visible = panel.Caption.Text.Length > 0;
            if (panel.Editor != null)
                panel.Editor.EditValue = m_editValue;
            panel.DesiredWidth = (panel.Caption.Visible ? panel.Caption.PreferredWidth : 0) + m_editWidth;
            host.Size = new Size(panel.DesiredWidth, panel.Height);
        }

        private void RebuildViews()
        {
            foreach (var link in Links.ToArray())
                link.Links?.OnChanged();
        }

        /// <summary>
        /// The caption on the left, the editor filling the rest.
        /// </summary>
        private sealed class EditItemPanel : Panel
        {
            public EditItemPanel(BaseEdit editor)
            {
                Height = 22;
                Margin = Padding.Empty;
                Caption = new Label { AutoSize = true, Dock = DockStyle.Left, Padding = new Padding(0, 4, 4, 0) };
                Editor = editor;
                if (editor != null)
                {
                    editor.Dock = DockStyle.Fill;
                    Controls.Add(editor);
                }
                Controls.Add(Caption);
            }

            public Label Caption { get; }

            public BaseEdit Editor { get; }

            public int DesiredWidth { get; set; }

            public override Size GetPreferredSize(Size proposedSize)
            {
                return new Size(DesiredWidth, Height);
            }
        }
    }

    /// <summary>
    /// Static text (with an optional image); clicking it raises ItemClick. In a bottom bar, Spring
    /// makes it take the free width.
    /// </summary>
    public class BarStaticItem : BarItem
    {
        private BarStaticItemSize m_autoSize;
        private int m_leftIndent;
        private StringAlignment m_textAlignment;

        public BarStaticItemSize AutoSize
        {
            get => m_autoSize;
            set { m_autoSize = value; OnChanged(); }
        }

        public int LeftIndent
        {
            get => m_leftIndent;
            set { m_leftIndent = value; OnChanged(); }
        }

        public StringAlignment TextAlignment
        {
            get => m_textAlignment;
            set { m_textAlignment = value; OnChanged(); }
        }

        public int Width { get; set; }

        internal override ToolStripItem CreateView(LinkView view)
        {
            var label = new ToolStripStatusLabel();
            label.Click += (s, e) => RaiseItemClick(view.Link);
            return label;
        }

        internal override void UpdateView(LinkView view)
        {
            base.UpdateView(view);
            var label = (ToolStripStatusLabel)view.Item;
            label.Spring = m_autoSize == BarStaticItemSize.Spring;
            label.TextAlign = m_textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight
                : m_textAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            label.Margin = new Padding(m_leftIndent, label.Margin.Top, label.Margin.Right, label.Margin.Bottom);
        }
    }
}
