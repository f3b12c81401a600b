// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Controls): the settings enums
// of the editors.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// How the text box of a button editor works: typed into, read-only (a popup editor then opens
    /// its popup on a click) or hidden (only the buttons show).
    /// </summary>
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum BorderStyles { Default, NoBorder }

    public enum CheckStyles { Standard }

    public enum ProgressViewStyle { Solid, Broken }

    public enum BestFitMode { None, BestFitResizePopup }
}
