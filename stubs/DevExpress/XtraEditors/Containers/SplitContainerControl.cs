// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): two panels side by side with
// a movable splitter, over a System.Windows.Forms SplitContainer.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// SplitterPosition is the width of Panel1 (the fixed panel). It is kept as set and applied,
    /// within the panels' minimum sizes, whenever the control has a size; moving the splitter
    /// updates it.
    /// </summary>
    public class SplitContainerControl : ContainerControl, ISupportInitialize
    {
        private readonly SplitContainer m_split;
        private int m_splitterPosition = 100;
        private bool m_applying;

        public SplitContainerControl()
        {
            m_split = new SplitContainer
            {
                Dock = DockStyle.Fill,
                Orientation = Orientation.Vertical,
                FixedPanel = FixedPanel.Panel1
            };
            m_split.SplitterMoved += (s, e) =>
            {
                if (!m_applying)
                    m_splitterPosition = m_split.SplitterDistance;
            };
            Controls.Add(m_split);
        }

        public SplitterPanel Panel1 => m_split.Panel1;

        public SplitterPanel Panel2 => m_split.Panel2;

        public int SplitterPosition
        {
            get => m_splitterPosition;
            set
            {
                m_splitterPosition = value;
                ApplySplitterPosition();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ApplySplitterPosition();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            m_applying = true;
            try
            {
                base.OnLayout(e);
            }
            finally
            {
                m_applying = false;
            }
            ApplySplitterPosition();
        }

        private void ApplySplitterPosition()
        {
            int total = m_split.Orientation == Orientation.Vertical ? m_split.Width : m_split.Height;
            int max = total - m_split.SplitterWidth - m_split.Panel2MinSize;
            if (max < m_split.Panel1MinSize)
                return;
            int distance = Math.Max(m_split.Panel1MinSize, Math.Min(m_splitterPosition, max));
            if (distance == m_split.SplitterDistance)
                return;
            m_applying = true;
            try
            {
                m_split.SplitterDistance = distance;
            }
            finally
            {
                m_applying = false;
            }
        }
    }
}
