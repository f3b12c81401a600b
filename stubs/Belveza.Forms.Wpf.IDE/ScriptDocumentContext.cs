// Stand-in for the vendor's WPF code editor (Belveza.Forms.Wpf.IDE), which cannot run under Mono:
// one document open in a SimpleCodeEditor (a tab holding its editor control).
using System;
using System.Windows.Controls;

namespace Belveza.Forms.Wpf.IDE
{
    public class ScriptDocumentContext
    {
        private readonly Action<ScriptDocumentContext> m_close;
        private readonly Button m_closeButton;
        private bool m_closeable = true;

        internal ScriptDocumentContext(string documentName, CodeEditorControl editorControl, Action<ScriptDocumentContext> close)
        {
            DocumentName = documentName;
            EditorControl = editorControl;
            m_close = close;

            m_closeButton = new Button { Content = "x", Padding = new System.Windows.Thickness(4, 0, 4, 0), Margin = new System.Windows.Thickness(6, 0, 0, 0) };
            m_closeButton.Click += (s, e) => m_close(this);
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(new TextBlock { Text = documentName });
            header.Children.Add(m_closeButton);
            Tab = new TabItem { Header = header, Content = editorControl };
        }

        public string DocumentName { get; }

        public CodeEditorControl EditorControl { get; }

        /// <summary>
        /// Shows the tab's close button; a closed document leaves the editor.
        /// </summary>
        public bool Closeable
        {
            get { return m_closeable; }
            set
            {
                m_closeable = value;
                m_closeButton.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        internal TabItem Tab { get; }
    }
}
