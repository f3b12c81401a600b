// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): small settings types that the
// editors, grids and layout items take.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum Locations { Default, Left, Top, Right, Bottom }

    public enum ToolTipAnchor { Default, Object, Cursor }

    /// <summary>
    /// A rich tool tip; the program only passes null for it.
    /// </summary>
    public class SuperToolTip
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }
}
