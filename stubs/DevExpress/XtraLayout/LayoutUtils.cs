// Stand-in for the DevExpress WinForms suite (DevExpress.XtraLayout.Utils): the visibility, insert
// position and padding values of layout items.
namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility
    {
        Always,
        Never
    }

    public enum InsertType
    {
        Bottom
    }

    /// <summary>
    /// The space around an item's content. Unlike System.Windows.Forms.Padding, the constructor
    /// takes left, right, top, bottom.
    /// </summary>
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }
    }
}
