// Stand-in for the vendor's WPF code editor (Belveza.Forms.Wpf.IDE), which cannot run under Mono:
// the settings a SimpleCodeEditor is opened with.
namespace Belveza.Forms.Wpf.IDE
{
    public class CodeEditorSettings
    {
        public CodeEditorSettings()
        {
        }

        /// <summary>
        /// Shows the list of open documents beside the editor; picking one shows it.
        /// </summary>
        public bool ShowScriptExplorer { get; set; } = true;

        /// <summary>
        /// The editor is shown with ShowDialog: OK and Cancel buttons end it with a result.
        /// </summary>
        public bool ModalMode { get; set; }
    }
}
