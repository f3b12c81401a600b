// Stand-in for the DevExpress WinForms suite (DevExpress.XtraLayout): layout items, written from the
// program's callers. An item takes a cell of its group and places its control (and caption) in it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType
    {
        Default,
        Custom
    }

    /// <summary>
    /// The base of all layout items. Location and Size given by a designer order the items of a
    /// group (by Y, then X; items with the same Y share a row) and give their designed heights and
    /// width shares; items added by code are placed below the ones already there.
    /// </summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        internal const int LabelGap = 5;

        private string m_text;
        private bool m_textVisible = true;
        private LayoutVisibility m_visibility = LayoutVisibility.Always;
        private Point m_location;
        private Size m_size;
        private Padding? m_padding;
        private Locations m_textLocation;
        private LayoutControl m_owner;

        public string Name { get; set; }

        /// <summary>
        /// CustomizationFormText and AllowHide are only stored in this stub. In DevExpress they set
        /// the item's text in the runtime customization form and whether the user may hide the item
        /// there.
        /// </summary>
        public string CustomizationFormText { get; set; }

        public bool AllowHide { get; set; } = true;

        public virtual string Text
        {
            get => m_text;
            set { m_text = value; OnChanged(); }
        }

        public bool TextVisible
        {
            get => m_textVisible;
            set { m_textVisible = value; OnChanged(); }
        }

        public Size TextSize { get; set; }

        public Locations TextLocation
        {
            get => m_textLocation;
            set { m_textLocation = value; OnChanged(); }
        }

        public LayoutVisibility Visibility
        {
            get => m_visibility;
            set { m_visibility = value; OnChanged(); }
        }

        public Point Location
        {
            get => m_location;
            set { m_location = value; HasDesignedLocation = true; OnChanged(); }
        }

        public Size Size
        {
            get => m_size;
            set { m_size = value; HasDesignedSize = true; OnChanged(); }
        }

        public Padding Padding
        {
            get => m_padding ?? DefaultPadding;
            set { m_padding = value; OnChanged(); }
        }

        public event MouseEventHandler MouseUp;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnChanged();
        }

        /// <summary>
        /// The group or tabbed group that holds this item.
        /// </summary>
        internal BaseLayoutItem Parent { get; set; }

        internal LayoutControl Owner
        {
            get => m_owner ?? Parent?.Owner;
            set => m_owner = value;
        }

        internal bool HasDesignedSize { get; private set; }

        internal bool HasDesignedLocation { get; private set; }

        /// <summary>
        /// The cell given to the item by the last arrangement, in unscrolled layout coordinates.
        /// </summary>
        internal Rectangle Bounds { get; set; }

        internal virtual Padding DefaultPadding => new Padding(2, 2, 2, 2);

        /// <summary>
        /// Only LayoutVisibility.Always counts as shown in this stub. DevExpress also shows
        /// OnlyInRuntime items whenever the layout is not in customization mode.
        /// </summary>
        internal bool IsShown => m_visibility == LayoutVisibility.Always;

        internal bool HasTopText => m_textVisible && m_textLocation == Locations.Top;

        internal bool HasLeftText => m_textVisible && m_textLocation != Locations.Top;

        /// <summary>
        /// Places the item below the items already in its new group.
        /// </summary>
        internal void SetOrderLocation(Point location)
        {
            m_location = location;
        }

        internal int OrderHeight => HasDesignedSize ? Math.Max(m_size.Height, 1) : 1;

        internal abstract int MeasureHeight(LayoutControl owner);

        internal abstract bool IsStretchable(LayoutControl owner);

        internal abstract void Arrange(LayoutControl owner, Rectangle bounds);

        /// <summary>
        /// Hides the controls of an item that is not shown (hidden item, other tab page).
        /// </summary>
        internal abstract void HideContent();

        internal virtual void Paint(LayoutControl owner, Graphics graphics)
        {
        }

        internal virtual BaseLayoutItem HitTest(Point point)
        {
            return Bounds.Contains(point) ? this : null;
        }

        /// <summary>
        /// The width the item's left caption needs, for aligning captions within a group.
        /// </summary>
        internal virtual int MeasureLabelWidth(LayoutControl owner)
        {
            return 0;
        }

        internal void RaiseMouseUp(MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }

        internal void OnChanged()
        {
            Owner?.RequestArrange();
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control m_control;
        private int m_controlHeight;
        private Size m_minSize;
        private Size m_maxSize;
        private SizeConstraintsType m_sizeConstraintsType;
        private Rectangle m_labelBounds;

        public LayoutControlItem()
        {
        }

        public LayoutControlItem(LayoutControl layoutControl, Control control)
        {
            Owner = layoutControl;
            Control = control;
            if (control != null && control.Parent != layoutControl)
                layoutControl.Controls.Add(control);
        }

        public Control Control
        {
            get => m_control;
            set
            {
                m_control = value;
                m_controlHeight = value?.Height ?? 0;
                OnChanged();
            }
        }

        public Size MinSize
        {
            get => m_minSize;
            set { m_minSize = value; OnChanged(); }
        }

        public Size MaxSize
        {
            get => m_maxSize;
            set { m_maxSize = value; OnChanged(); }
        }

        public SizeConstraintsType SizeConstraintsType
        {
            get => m_sizeConstraintsType;
            set { m_sizeConstraintsType = value; OnChanged(); }
        }

        private bool HasFixedHeight => m_sizeConstraintsType == SizeConstraintsType.Custom && m_maxSize.Height > 0;

        internal override int MeasureHeight(LayoutControl owner)
        {
            int height;
            if (HasDesignedSize)
            {
                height = Size.Height;
            }
            else
            {
                var padding = Padding;
                height = Math.Max(m_controlHeight, 20) + padding.Top + padding.Bottom;
                if (HasTopText)
                    height += owner.Font.Height + 2;
            }
            // Custom constraints limit only the height in this stub, and the widths of MinSize and
            // MaxSize are ignored. DevExpress's Custom constraints limit the item's width as well.
            if (m_sizeConstraintsType == SizeConstraintsType.Custom)
            {
                if (m_maxSize.Height > 0)
                    height = Math.Min(height, m_maxSize.Height);
                height = Math.Max(height, m_minSize.Height);
            }
            return height;
        }

        internal override bool IsStretchable(LayoutControl owner)
        {
            return !HasFixedHeight && MeasureHeight(owner) > 36;
        }

        internal override int MeasureLabelWidth(LayoutControl owner)
        {
            if (!HasLeftText)
                return 0;
            int width = TextRenderer.MeasureText(Text ?? string.Empty, owner.Font).Width;
            return Math.Max(width, TextSize.Width);
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            Bounds = bounds;
            var padding = Padding;
            var content = new Rectangle(bounds.X + padding.Left, bounds.Y + padding.Top,
                Math.Max(bounds.Width - padding.Left - padding.Right, 0),
                Math.Max(bounds.Height - padding.Top - padding.Bottom, 0));
            var controlBounds = content;
            m_labelBounds = Rectangle.Empty;
            if (HasTopText)
            {
                int textHeight = owner.Font.Height;
                m_labelBounds = new Rectangle(content.X, content.Y, content.Width, textHeight);
                controlBounds = new Rectangle(content.X, content.Y + textHeight + 2, content.Width,
                    Math.Max(content.Height - textHeight - 2, 0));
            }
            else if (HasLeftText)
            {
                int labelWidth = (Parent as LayoutControlGroup)?.LabelWidth ?? MeasureLabelWidth(owner);
                int lineHeight = Math.Min(content.Height, Math.Max(m_controlHeight, 20));
                m_labelBounds = new Rectangle(content.X, content.Y, labelWidth, lineHeight);
                controlBounds = new Rectangle(content.X + labelWidth + LabelGap, content.Y,
                    Math.Max(content.Width - labelWidth - LabelGap, 0), content.Height);
            }
            if (m_control == null || m_control.IsDisposed)
                return;
            if (m_control.Parent != owner)
                owner.Controls.Add(m_control);
            controlBounds.Offset(owner.ScrollOffset);
            m_control.Bounds = controlBounds;
            m_control.Visible = true;
        }

        internal override void HideContent()
        {
            m_labelBounds = Rectangle.Empty;
            if (m_control != null && !m_control.IsDisposed)
                m_control.Visible = false;
        }

        internal override void Paint(LayoutControl owner, Graphics graphics)
        {
            if (m_labelBounds.IsEmpty || string.IsNullOrEmpty(Text))
                return;
            bool enabled = m_control == null || m_control.Enabled;
            var flags = TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine
                | (HasTopText ? TextFormatFlags.Top : TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(graphics, Text, owner.Font, m_labelBounds,
                enabled ? owner.ForeColor : SystemColors.GrayText, flags);
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; } = true;

        internal override int MeasureHeight(LayoutControl owner)
        {
            return HasDesignedSize ? Size.Height : 10;
        }

        internal override bool IsStretchable(LayoutControl owner)
        {
            return true;
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            Bounds = bounds;
        }

        internal override void HideContent()
        {
        }
    }
}
