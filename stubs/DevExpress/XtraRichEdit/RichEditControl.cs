// Stand-in for the DevExpress WinForms suite (DevExpress.XtraRichEdit): a document editor over a
// RichTextBox that keeps the document as HTML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    /// <summary>
    /// HtmlText returns what was assigned; the box shows its text (tags stripped, block ends as
    /// line breaks). When the user edits the text, HtmlText becomes that text as simple HTML, one
    /// line per line. Both raise HtmlTextChanged.
    /// </summary>
    public class RichEditControl : Control
    {
        private readonly RichTextBox m_textBox;
        private string m_htmlText;
        private bool m_updating;

        public RichEditControl()
        {
            m_textBox = new RichTextBox { Dock = DockStyle.Fill, DetectUrls = false };
            m_textBox.TextChanged += TextBox_TextChanged;
            Controls.Add(m_textBox);
        }

        public string HtmlText
        {
            get => m_htmlText;
            set
            {
                m_htmlText = value;
                ShowText(HtmlToText(value));
                HtmlTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string Text
        {
            get => m_textBox.Text;
            set => HtmlText = TextToHtml(value);
        }

        public event EventHandler HtmlTextChanged;

        private void ShowText(string text)
        {
            m_updating = true;
            try
            {
                m_textBox.Text = text;
            }
            finally
            {
                m_updating = false;
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_updating)
                return;
            m_htmlText = TextToHtml(m_textBox.Text);
            OnTextChanged(EventArgs.Empty);
            HtmlTextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_textBox.Focus();
        }

        /// <summary>
        /// The text of an HTML document; a value without tags is taken as plain text.
        /// </summary>
        private static string HtmlToText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            if (!Regex.IsMatch(html, @"<[a-zA-Z!/]"))
                return html;
            var options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            string text = Regex.Replace(html, @"<(head|style|script)\b.*?</\1\s*>", string.Empty, options);
            text = Regex.Replace(text, @"<!--.*?-->", string.Empty, options);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", options);
            text = Regex.Replace(text, @"<li\b[^>]*>", "\n\u2022 ", options);
            text = Regex.Replace(text, @"</?(p|div|h[1-6]|ul|ol|table|tr|blockquote|pre)\b[^>]*>", "\n", options);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            var lines = new List<string>();
            foreach (var line in text.Split('\n').Select(l => l.Trim()))
            {
                if (line.Length > 0 || (lines.Count > 0 && lines[lines.Count - 1].Length > 0))
                    lines.Add(line);
            }
            return string.Join(Environment.NewLine, lines).TrimEnd();
        }

        private static string TextToHtml(string text)
        {
            var lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n').Select(WebUtility.HtmlEncode);
            return "<html><body>" + string.Join("<br>" + Environment.NewLine, lines) + "</body></html>";
        }
    }
}
