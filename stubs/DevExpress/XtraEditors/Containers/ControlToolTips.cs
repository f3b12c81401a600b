// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the one
// System.Windows.Forms ToolTip that shows the ToolTip text of the stand-in controls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    internal static class ControlToolTips
    {
        private static ToolTip m_toolTip;

        public static void Set(Control control, string text)
        {
            if (m_toolTip == null)
            {
                if (string.IsNullOrEmpty(text))
                    return;
                m_toolTip = new ToolTip();
            }
            m_toolTip.SetToolTip(control, string.IsNullOrEmpty(text) ? null : text);
        }
    }
}
