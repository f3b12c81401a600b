// Stand-in for the vendor's WPF code editor (Belveza.Forms.Wpf.IDE), which cannot run under Mono:
// the editor of one document, a plain multi-line text box in a fixed-width font.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belveza.Forms.Wpf.IDE
{
    public class CodeEditorControl : TextBox
    {
        public CodeEditorControl()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            TextWrapping = TextWrapping.NoWrap;
            FontFamily = new FontFamily("Consolas, Courier New");
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// Kept; the text box shows every language as plain text.
        /// </summary>
        public CodeLanguage CodeLanguage { get; set; }

        public string GetText()
        {
            return Text;
        }
    }
}
