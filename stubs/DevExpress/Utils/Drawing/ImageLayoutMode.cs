// Stand-in for the DevExpress WinForms suite (DevExpress.Utils.Drawing): drawing settings that only
// style.
namespace DevExpress.Utils.Drawing
{
    public enum ImageLayoutMode
    {
        Default, Stretch, ZoomInside, ZoomOutside, StretchHorizontal, StretchVertical, Squeeze,
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
    }

    public enum ProgressAnimationMode { Default, Cycle, PingPong }
}
