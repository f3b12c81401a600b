// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Docking): the dock manager, which
// keeps the dock panels of a form and docks the panels it adds into that form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component, ISupportInitialize
    {
        private readonly ReadOnlyPanelCollection m_panels;
        private readonly ReadOnlyPanelCollection m_rootPanels;
        private DockPanel m_activePanel;
        private int m_panelCount;
        private int m_containerCount;

        public DockManager(IContainer container)
        {
            container?.Add(this);
            m_panels = new ReadOnlyPanelCollection(this);
            m_rootPanels = new ReadOnlyPanelCollection(this);
        }

        /// <summary>
        /// The form (or other container) that AddPanel docks its panels into.
        /// </summary>
        public ContainerControl Form { get; set; }

        /// <summary>
        /// Every panel of the manager, the tab and split containers included.
        /// </summary>
        public ReadOnlyPanelCollection Panels => m_panels;

        /// <summary>
        /// The panels docked directly into the form.
        /// </summary>
        public ReadOnlyPanelCollection RootPanels => m_rootPanels;

        /// <summary>
        /// Full type names of the form's controls that stay at the form's edges outside the docked
        /// panels (such as bars and ribbons).
        /// </summary>
        public StringCollection TopZIndexControls { get; } = new StringCollection();

        /// <summary>
        /// Setting it brings the panel to the front of the tab containers that hold it.
        /// </summary>
        public DockPanel ActivePanel
        {
            get => m_activePanel;
            set
            {
                var oldPanel = m_activePanel;
                m_activePanel = value;
                oldPanel?.Invalidate();
                value?.Activate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Creates a panel with an empty ControlContainer and docks it into the form; a filling
        /// panel takes the room the other docked controls leave.
        /// </summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = DockPanel.Create(this, false);
            panel.Size = new Size(200, 200);
            panel.Dock = dock;
            m_rootPanels.Add(panel);
            var form = Form;
            if (form != null)
            {
                form.Controls.Add(panel);
                if (dock == DockingStyle.Fill)
                {
                    panel.BringToFront();
                }
                else
                {
                    // Docked after the top-z-index controls, so those keep the outer edges.
                    int index = -1;
                    foreach (Control control in form.Controls)
                    {
                        if (control != panel && TopZIndexControls.Contains(control.GetType().FullName))
                        {
                            int controlIndex = form.Controls.GetChildIndex(control);
                            index = index < 0 ? controlIndex : Math.Min(index, controlIndex);
                        }
                    }
                    if (index >= 0)
                        form.Controls.SetChildIndex(panel, index);
                }
            }
            return panel;
        }

        /// <summary>
        /// Names a panel made by AddPanel as DevExpress does (dockPanelN, panelContainerN) and
        /// registers it.
        /// </summary>
        internal void AddNewPanel(DockPanel panel)
        {
            var container = panel.Controls.OfType<ControlContainer>().FirstOrDefault();
            if (container == null)
            {
                m_containerCount++;
                panel.Name = "panelContainer" + m_containerCount;
            }
            else
            {
                m_panelCount++;
                panel.Name = "dockPanel" + m_panelCount;
                container.Name = panel.Name + "_Container";
            }
            panel.Text = panel.Name;
            Register(panel);
        }

        internal void Register(DockPanel panel)
        {
            panel.DockManager = this;
            if (!m_panels.Contains(panel))
                m_panels.Add(panel);
        }

        internal void ReplaceRootPanel(DockPanel oldPanel, DockPanel newPanel)
        {
            m_rootPanels.Replace(oldPanel, newPanel);
        }
    }

    /// <summary>
    /// The dock manager's list of panels; AddRange (called by the designer) registers panels with
    /// the manager.
    /// </summary>
    public class ReadOnlyPanelCollection : IEnumerable<DockPanel>
    {
        private readonly DockManager m_manager;
        private readonly List<DockPanel> m_panels = new List<DockPanel>();

        internal ReadOnlyPanelCollection(DockManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(DockPanel[] panels)
        {
            foreach (var panel in panels)
            {
                if (!m_panels.Contains(panel))
                    m_panels.Add(panel);
                m_manager.Register(panel);
            }
        }

        public IEnumerator<DockPanel> GetEnumerator()
        {
            // A copy, so panels may be added while the caller walks the list.
            return new List<DockPanel>(m_panels).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal bool Contains(DockPanel panel)
        {
            return m_panels.Contains(panel);
        }

        internal void Add(DockPanel panel)
        {
            if (!m_panels.Contains(panel))
                m_panels.Add(panel);
        }

        internal void Replace(DockPanel oldPanel, DockPanel newPanel)
        {
            int index = m_panels.IndexOf(oldPanel);
            if (index >= 0)
                m_panels[index] = newPanel;
        }
    }
}
