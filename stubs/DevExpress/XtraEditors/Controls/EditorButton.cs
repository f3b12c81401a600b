// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Controls): the buttons of a
// button editor and the arguments of their events.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// The kind of a button decides the glyph it shows. The numbers are those of the suite, so a
    /// designer file's cast such as (ButtonPredefines)7 means the same button.
    /// </summary>
    public enum ButtonPredefines
    {
        Glyph = 0,
        Close = 1,
        Left = 3,
        Down = 5,
        Ellipsis = 6,
        Combo = 7,
        Minus = 12,
        Delete = 15,
        Search = 18,
        DropDown = 21
    }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }

        public SvgImage SvgImage { get; set; }

        public Size SvgImageSize { get; set; }
    }

    public class EditorButton
    {
        private ButtonPredefines m_kind;
        private string m_caption;

        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            m_kind = kind;
            m_caption = string.Empty;
            Width = -1;
            Enabled = true;
            Visible = true;
            ImageOptions = new EditorButtonImageOptions();
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip,
            ToolTipAnchor toolTipAnchor)
        {
            m_kind = kind;
            m_caption = caption ?? string.Empty;
            Width = width;
            Enabled = enabled;
            Visible = visible;
            IsLeft = isLeft;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions();
            ToolTip = toolTip;
            Tag = tag;
        }

        public ButtonPredefines Kind
        {
            get => m_kind;
            set { m_kind = value; Collection?.OnButtonChanged(); }
        }

        public string Caption
        {
            get => m_caption;
            set { m_caption = value ?? string.Empty; Collection?.OnButtonChanged(); }
        }

        public object Tag { get; set; }

        /// <summary>
        /// The width in pixels; -1 sizes the button to its glyph or caption.
        /// </summary>
        public int Width { get; }

        public bool Enabled { get; }

        public bool Visible { get; }

        public bool IsLeft { get; }

        public EditorButtonImageOptions ImageOptions { get; }

        public string ToolTip { get; }

        internal EditorButtonCollection Collection { get; set; }
    }

    /// <summary>
    /// The buttons of a button editor's Properties. Any change is passed to the editor, which
    /// rebuilds its buttons.
    /// </summary>
    public class EditorButtonCollection : Collection<EditorButton>
    {
        private readonly Action m_changed;
        private readonly Func<bool> m_isLoading;
        private EditorButton m_defaultButton;

        internal EditorButtonCollection(Action changed, Func<bool> isLoading)
        {
            m_changed = changed;
            m_isLoading = isLoading;
        }

        /// <summary>
        /// Adds the button a new editor starts with. Buttons a designer file adds while the
        /// Properties are initializing replace it, as the designer lists every button it keeps.
        /// </summary>
        internal void AddDefault(EditorButton button)
        {
            Add(button);
            m_defaultButton = button;
        }

        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons)
                Add(button);
        }

        internal void OnButtonChanged()
        {
            m_changed();
        }

        protected override void InsertItem(int index, EditorButton item)
        {
            if (m_defaultButton != null && m_isLoading() && Count == 1 && this[0] == m_defaultButton)
            {
                base.RemoveItem(0);
                m_defaultButton.Collection = null;
                index = 0;
            }
            m_defaultButton = null;
            item.Collection = this;
            base.InsertItem(index, item);
            m_changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
            m_defaultButton = null;
            m_changed();
        }

        protected override void SetItem(int index, EditorButton item)
        {
            this[index].Collection = null;
            item.Collection = this;
            base.SetItem(index, item);
            m_defaultButton = null;
            m_changed();
        }

        protected override void ClearItems()
        {
            foreach (var button in this)
                button.Collection = null;
            base.ClearItems();
            m_defaultButton = null;
            m_changed();
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
