// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): the bar item base. An item is
// shown through its links; each link shows as a System.Windows.Forms ToolStripItem.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never
    }

    public enum BarItemPaintStyle
    {
        Standard,
        CaptionGlyph
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link, MouseButtons button)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }

        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// The images of a bar item. Image is shown as given; an index picks an image from the Images
    /// (or, for a large ribbon button, LargeImages) of the item's manager.
    /// </summary>
    public class BarItemImageOptions
    {
        private readonly BarItem m_owner;
        private Image m_image;
        private int m_imageIndex = -1;
        private int m_largeImageIndex = -1;
        private SvgImage m_svgImage;

        internal BarItemImageOptions(BarItem owner)
        {
            m_owner = owner;
        }

        public Image Image
        {
            get => m_image;
            set { m_image = value; m_owner.OnChanged(); }
        }

        public int ImageIndex
        {
            get => m_imageIndex;
            set { m_imageIndex = value; m_owner.OnChanged(); }
        }

        public int LargeImageIndex
        {
            get => m_largeImageIndex;
            set { m_largeImageIndex = value; m_owner.OnChanged(); }
        }

        /// <summary>
        /// Kept, not drawn (the stand-in SvgImage holds no picture).
        /// </summary>
        public SvgImage SvgImage
        {
            get => m_svgImage;
            set { m_svgImage = value; m_owner.OnChanged(); }
        }
    }

    /// <summary>
    /// The base of the bar items. Caption, Enabled, Visibility, Hint and the images are shown on
    /// every link of the item at once; a click on any link raises ItemClick with that link.
    /// </summary>
    public abstract class BarItem : Component
    {
        private readonly List<BarItemLink> m_links = new List<BarItemLink>();
        private string m_caption = string.Empty;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility = BarItemVisibility.Always;
        private string m_hint;
        private RibbonItemStyles m_ribbonStyle;

        protected BarItem()
        {
            ImageOptions = new BarItemImageOptions(this);
        }

        public int Id { get; set; } = -1;

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Caption
        {
            get => m_caption;
            set { m_caption = value ?? string.Empty; OnChanged(); }
        }

        public bool Enabled
        {
            get => m_enabled;
            set { m_enabled = value; OnChanged(); }
        }

        public BarItemVisibility Visibility
        {
            get => m_visibility;
            set { m_visibility = value; OnChanged(); }
        }

        public string Hint
        {
            get => m_hint;
            set { m_hint = value; OnChanged(); }
        }

        public BarItemPaintStyle PaintStyle { get; set; }

        /// <summary>
        /// Large shows the item in a ribbon group with its image above the caption.
        /// </summary>
        public RibbonItemStyles RibbonStyle
        {
            get => m_ribbonStyle;
            set { m_ribbonStyle = value; OnChanged(); }
        }

        public BarItemImageOptions ImageOptions { get; }

        public Image Glyph
        {
            get => ImageOptions.Image;
            set => ImageOptions.Image = value;
        }

        public int ImageIndex
        {
            get => ImageOptions.ImageIndex;
            set => ImageOptions.ImageIndex = value;
        }

        /// <summary>
        /// The manager whose Items hold the item (a ribbon's manager for ribbon items).
        /// </summary>
        internal BarManager Manager { get; set; }

        internal IList<BarItemLink> Links => m_links;

        public event ItemClickEventHandler ItemClick;

        /// <summary>
        /// Raises ItemClick as a click on the link does; the sender is the item's manager.
        /// </summary>
        internal void RaiseItemClick(BarItemLink link)
        {
            ItemClick?.Invoke((object)Manager ?? this, new ItemClickEventArgs(this, link, MouseButtons.Left));
        }

        internal void OnChanged()
        {
            foreach (var link in m_links.ToArray())
                link.UpdateViews();
        }

        /// <summary>
        /// Makes the ToolStripItem that shows one link in a host; the host calls UpdateView next.
        /// </summary>
        internal virtual ToolStripItem CreateView(LinkView view)
        {
            ToolStripItem item;
            if (view.Host.Kind == LinkHostKind.Menu)
                item = new ToolStripMenuItem();
            else
                item = new ToolStripButton();
            item.Click += (s, e) => RaiseItemClick(view.Link);
            return item;
        }

        /// <summary>
        /// Writes the item's settings into a view of one of its links.
        /// </summary>
        internal virtual void UpdateView(LinkView view)
        {
            var item = view.Item;
            item.Text = m_caption;
            item.Enabled = m_enabled;
            item.Available = m_visibility != BarItemVisibility.Never;
            item.ToolTipText = string.IsNullOrEmpty(m_hint) ? null : m_hint;

            var manager = Manager ?? view.Host.Manager;
            Image image = null;
            bool large = false;
            if (view.Host.Kind == LinkHostKind.Ribbon)
            {
                image = BarManager.GetImage(manager?.LargeImages, ImageOptions.LargeImageIndex);
                large = image != null || (m_ribbonStyle & RibbonItemStyles.Large) != 0;
            }
            if (image == null)
                image = ImageOptions.Image ?? BarManager.GetImage(manager?.Images, ImageOptions.ImageIndex);
            item.Image = image;
            item.ImageScaling = ToolStripItemImageScaling.None;
            item.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            item.DisplayStyle = view.Link.ShowItemText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var link in m_links.ToArray())
                    link.Links?.Remove(link);
                Manager?.Items.Remove(this);
            }
            base.Dispose(disposing);
        }
    }
}
