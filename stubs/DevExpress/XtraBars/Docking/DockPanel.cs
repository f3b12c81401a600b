// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Docking): the dock panels, each
// with a caption bar and a close button, and the split and tab containers that AddPanel makes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>
    /// This stub lays out dock panels inside their own form and container panels only, and its
    /// enums are cut down: DockingStyle has just Float, Left and Fill, and DockVisibility has no
    /// AutoHide, whereas DevExpress also offers Top, Bottom and Right docking and auto-hidden
    /// panels.
    /// </summary>
    public enum DockingStyle { Float, Left, Fill }

    public enum DockVisibility { Visible, Hidden }

    /// <summary>
    /// DevExpress also offers Top and Left tab positions; this stub knows only Bottom and Right.
    /// </summary>
    public enum TabsPosition { Bottom, Right }

    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; }
    }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    public class DockPanelOptions
    {
        private readonly DockPanel m_panel;
        private bool m_showCloseButton = true;

        internal DockPanelOptions(DockPanel panel)
        {
            m_panel = panel;
        }

        public bool ShowCloseButton
        {
            get => m_showCloseButton;
            set
            {
                m_showCloseButton = value;
                m_panel.Invalidate();
            }
        }
    }

    /// <summary>
    /// The client area of a dock panel: it fills the panel below the caption bar.
    /// </summary>
    public class ControlContainer : Panel
    {
        public ControlContainer()
        {
            Dock = DockStyle.Fill;
        }
    }

    /// <summary>
    /// A panel docked into its form, or into a container panel, under a caption bar that shows Text
    /// and a close button. The close button raises ClosingPanel and, unless cancelled, hides the
    /// panel (Visibility Hidden). Other controls added to a panel that has a ControlContainer go
    /// into that container, so the container stays the panel's first control. AddPanel on a plain
    /// panel puts it and the new panel into a new container panel in its place; a container shows
    /// its child panels side by side or, when Tabbed, one at a time behind a strip of tab headers.
    /// </summary>
    public class DockPanel : Control
    {
        private readonly bool m_isContainer;
        private DockingStyle m_dock = DockingStyle.Float;
        private DockVisibility m_visibility = DockVisibility.Visible;
        private bool m_tabbed;
        private TabsPosition m_tabsPosition = TabsPosition.Bottom;
        private DockPanel m_activeChild;
        private List<DockPanel> m_tabPanels = new List<DockPanel>();
        private Rectangle[] m_tabBounds = new Rectangle[0];
        private bool m_layingOut;

        public DockPanel()
            : this(false)
        {
        }

        internal DockPanel(bool isContainer)
        {
            m_isContainer = isContainer;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Options = new DockPanelOptions(this);
        }

        public DockManager DockManager { get; internal set; }

        public Guid ID { get; set; }

        public DockPanelOptions Options { get; }

        public Size OriginalSize { get; set; }

        public new DockingStyle Dock
        {
            get => m_dock;
            set
            {
                m_dock = value;
                ApplyDock();
            }
        }

        public DockVisibility Visibility
        {
            get => m_visibility;
            set
            {
                m_visibility = value;
                RootPanel.RefreshTree();
            }
        }

        /// <summary>
        /// The container panel that holds this panel; null for a panel docked into the form.
        /// </summary>
        public DockPanel ParentPanel => Parent is DockPanel panel && panel.m_isContainer ? panel : null;

        public bool Tabbed
        {
            get => m_tabbed;
            set
            {
                m_tabbed = value;
                LayoutChildren();
            }
        }

        public TabsPosition TabsPosition
        {
            get => m_tabsPosition;
            set
            {
                m_tabsPosition = value;
                LayoutChildren();
            }
        }

        public event DockPanelCancelEventHandler ClosingPanel;

        public override Rectangle DisplayRectangle
        {
            get
            {
                if (m_isContainer)
                    return base.DisplayRectangle;
                int caption = CaptionHeight;
                return new Rectangle(1, caption, Math.Max(0, ClientSize.Width - 2), Math.Max(0, ClientSize.Height - caption - 1));
            }
        }

        private int CaptionHeight => Font.Height + 8;

        private Rectangle CloseButtonBounds
        {
            get
            {
                int size = CaptionHeight - 6;
                return new Rectangle(ClientSize.Width - size - 4, 3, size, size);
            }
        }

        private IEnumerable<DockPanel> ChildPanels => Controls.OfType<DockPanel>();

        private bool IsShown => m_visibility == DockVisibility.Visible && (!m_isContainer || ChildPanels.Any(p => p.IsShown));

        private DockPanel RootPanel
        {
            get
            {
                var panel = this;
                while (panel.ParentPanel != null)
                    panel = panel.ParentPanel;
                return panel;
            }
        }

        /// <summary>
        /// Adds a panel with an empty ControlContainer: to this panel's children when it is a
        /// container, otherwise beside this panel in a new container that takes its place.
        /// </summary>
        public DockPanel AddPanel()
        {
            var panel = Create(DockManager, false);
            if (m_isContainer)
            {
                Controls.Add(panel);
                RootPanel.RefreshTree();
                return panel;
            }
            var container = Create(DockManager, true);
            var parent = Parent;
            var parentPanel = ParentPanel;
            container.m_dock = m_dock;
            container.Bounds = Bounds;
            if (parent != null)
            {
                int index = parent.Controls.GetChildIndex(this);
                parent.Controls.Add(container);
                parent.Controls.SetChildIndex(container, index);
            }
            if (parentPanel != null && parentPanel.m_activeChild == this)
                parentPanel.m_activeChild = container;
            if (parentPanel == null)
                DockManager?.ReplaceRootPanel(this, container);
            container.Controls.Add(this);
            container.Controls.Add(panel);
            container.RootPanel.RefreshTree();
            return panel;
        }

        /// <summary>
        /// Makes the panel visible and brings it to the front of the tab containers that hold it.
        /// </summary>
        public new void Show()
        {
            Visibility = DockVisibility.Visible;
            Activate();
        }

        public new void Hide()
        {
            Visibility = DockVisibility.Hidden;
        }

        internal static DockPanel Create(DockManager manager, bool isContainer)
        {
            var panel = new DockPanel(isContainer);
            if (!isContainer)
                panel.Controls.Add(new ControlContainer());
            manager?.AddNewPanel(panel);
            return panel;
        }

        internal void Activate()
        {
            for (var child = this; child.ParentPanel != null; child = child.ParentPanel)
            {
                child.ParentPanel.m_activeChild = child;
                child.ParentPanel.LayoutChildren();
            }
            Invalidate();
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new DockPanelControlCollection(this);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ApplyDock();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
            ParentPanel?.LayoutChildren();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutChildren();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_isContainer)
                PaintTabs(e.Graphics);
            else
                PaintCaption(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (m_isContainer)
            {
                int index = Array.FindIndex(m_tabBounds, r => r.Contains(e.Location));
                if (index >= 0 && index < m_tabPanels.Count)
                    ActivateChild(m_tabPanels[index]);
            }
            else if (e.Y < CaptionHeight)
            {
                if (Options.ShowCloseButton && CloseButtonBounds.Contains(e.Location))
                    Close();
                else if (DockManager != null)
                    DockManager.ActivePanel = this;
            }
        }

        private void ActivateChild(DockPanel child)
        {
            if (child.DockManager != null)
                child.DockManager.ActivePanel = child;
            else
                child.Activate();
        }

        private void Close()
        {
            var args = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, args);
            if (!args.Cancel)
                Visibility = DockVisibility.Hidden;
        }

        private void ApplyDock()
        {
            if (ParentPanel != null)
            {
                base.Dock = DockStyle.None;
                return;
            }
            switch (m_dock)
            {
                case DockingStyle.Left:
                    base.Dock = DockStyle.Left;
                    break;
                case DockingStyle.Fill:
                    base.Dock = DockStyle.Fill;
                    break;
                // In this stub a Float panel only loses its docking and keeps its bounds inside
                // its parent, while DevExpress moves a floating panel into a separate float form
                // outside the dock layout.
                default:
                    base.Dock = DockStyle.None;
                    break;
            }
        }

        /// <summary>
        /// Shows or hides this panel and the panels below it after a change of Visibility, active
        /// tab or children.
        /// </summary>
        private void RefreshTree()
        {
            if (ParentPanel == null)
                Visible = IsShown;
            if (!m_isContainer)
                return;
            LayoutChildren();
            foreach (var child in ChildPanels.ToList())
                child.RefreshTree();
        }

        private void LayoutChildren()
        {
            if (!m_isContainer || m_layingOut)
                return;
            m_layingOut = true;
            try
            {
                var children = ChildPanels.ToList();
                var shown = children.Where(p => p.IsShown).ToList();
                var area = ClientRectangle;
                m_tabPanels = new List<DockPanel>();
                m_tabBounds = new Rectangle[0];
                if (m_tabbed)
                {
                    if (m_activeChild == null || !shown.Contains(m_activeChild))
                        m_activeChild = shown.FirstOrDefault();
                    if (shown.Count > 0)
                    {
                        m_tabPanels = shown;
                        area = LayoutTabs(area);
                    }
                    foreach (var child in children)
                    {
                        if (child == m_activeChild)
                            child.Bounds = area;
                        child.Visible = child == m_activeChild;
                    }
                }
                else
                {
                    // Shown children split the width evenly and always sit side by side, ignoring
                    // each panel's size and dock side. For example, 301 pixels over three panels
                    // gives 100, 100 and 101. DevExpress sizes split children from their own
                    // sizes, can stack them vertically and lets the user resize them with a
                    // splitter; this stub has no splitter.
                    int x = area.X;
                    for (int i = 0; i < shown.Count; i++)
                    {
                        int width = (area.Right - x) / (shown.Count - i);
                        shown[i].Bounds = new Rectangle(x, area.Y, width, area.Height);
                        x += width;
                    }
                    foreach (var child in children)
                        child.Visible = shown.Contains(child);
                }
            }
            finally
            {
                m_layingOut = false;
            }
            Invalidate();
        }

        /// <summary>
        /// Places the tab headers of m_tabPanels and returns the room left for the active panel.
        /// </summary>
        private Rectangle LayoutTabs(Rectangle area)
        {
            int headerHeight = Font.Height + 10;
            var widths = m_tabPanels.Select(p => Math.Max(40, TextRenderer.MeasureText(p.Text ?? string.Empty, Font).Width + 16)).ToList();
            m_tabBounds = new Rectangle[m_tabPanels.Count];
            if (m_tabsPosition == TabsPosition.Right)
            {
                int width = Math.Min(widths.Max(), Math.Max(area.Width / 2, 40));
                for (int i = 0; i < m_tabBounds.Length; i++)
                    m_tabBounds[i] = new Rectangle(area.Right - width, area.Y + i * headerHeight, width, headerHeight);
                return new Rectangle(area.X, area.Y, Math.Max(0, area.Width - width), area.Height);
            }
            int x = area.X;
            for (int i = 0; i < m_tabBounds.Length; i++)
            {
                m_tabBounds[i] = new Rectangle(x, area.Bottom - headerHeight, widths[i], headerHeight);
                x += widths[i];
            }
            return new Rectangle(area.X, area.Y, area.Width, Math.Max(0, area.Height - headerHeight));
        }

        private void PaintCaption(Graphics graphics)
        {
            bool active = DockManager != null && DockManager.ActivePanel == this;
            var caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var brush = new SolidBrush(active ? SystemColors.ActiveCaption : SystemColors.ControlLight))
                graphics.FillRectangle(brush, caption);
            var textColor = active ? SystemColors.ActiveCaptionText : ForeColor;
            int textRight = Options.ShowCloseButton ? CloseButtonBounds.Left - 2 : caption.Right - 4;
            var textBounds = new Rectangle(caption.X + 6, caption.Y, Math.Max(0, textRight - caption.X - 6), caption.Height);
            TextRenderer.DrawText(graphics, Text, Font, textBounds, textColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            if (Options.ShowCloseButton)
            {
                var box = CloseButtonBounds;
                box.Inflate(-3, -3);
                using (var pen = new Pen(textColor, 2))
                {
                    graphics.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                    graphics.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                }
            }
            if (ClientSize.Width > 1 && ClientSize.Height > 1)
                graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        private void PaintTabs(Graphics graphics)
        {
            for (int i = 0; i < m_tabBounds.Length && i < m_tabPanels.Count; i++)
            {
                var header = m_tabBounds[i];
                bool selected = m_tabPanels[i] == m_activeChild;
                using (var brush = new SolidBrush(selected ? SystemColors.Window : SystemColors.ControlLight))
                    graphics.FillRectangle(brush, header);
                graphics.DrawRectangle(SystemPens.ControlDark, header.X, header.Y, header.Width - 1, header.Height - 1);
                TextRenderer.DrawText(graphics, m_tabPanels[i].Text ?? string.Empty, Font, header, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Hands a control added to a panel that has a ControlContainer on to that container.
        /// </summary>
        private class DockPanelControlCollection : ControlCollection
        {
            public DockPanelControlCollection(DockPanel panel)
                : base(panel)
            {
            }

            public override void Add(Control value)
            {
                var container = value is ControlContainer || value is DockPanel
                    ? null
                    : this.OfType<ControlContainer>().FirstOrDefault();
                if (container != null)
                    container.Controls.Add(value);
                else
                    base.Add(value);
            }
        }
    }
}
