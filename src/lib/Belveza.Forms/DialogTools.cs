using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Forms
{
    /// <summary>
    /// The program's prompts and message boxes. Every PromptInput overload shows the same input
    /// dialog; PromptOptions lets the user pick one of several texts.
    /// </summary>
    public static class DialogTools
    {
        #region input

        /// <summary>
        /// Asks for one line of text. On OK the value gets the text and true is returned; on Cancel
        /// the value is left as it was.
        /// </summary>
        public static bool PromptInput(string prompt, ref string value)
        {
            return PromptInput(prompt, prompt, false, ref value, false, null, null);
        }

        public static bool PromptInput(string caption, string prompt, bool multiLine, ref string value, bool password)
        {
            return PromptInput(caption, prompt, multiLine, ref value, password, null, null);
        }

        /// <summary>
        /// Asks for a text: one line, or several lines in a resizable dialog (Enter then starts a
        /// new line). A password input shows its characters masked. The editor uses editorFont when
        /// one is given.
        /// </summary>
        public static bool PromptInput(string caption, string prompt, bool multiLine, ref string value, bool password,
            IWin32Window owner, Font editorFont)
        {
            using (var form = new InputForm(caption, prompt, multiLine, password, editorFont))
            {
                form.Value = value;
                if (ShowModal(form, owner) != DialogResult.OK)
                    return false;
                value = form.Value;
                return true;
            }
        }

        /// <summary>
        /// Lets the user pick one of the options in a dialog of the given size; returns the index of
        /// the picked option, or -1 when the dialog is cancelled.
        /// </summary>
        public static int PromptOptions(string caption, string[] options, int width, int height)
        {
            using (RadioButtonDialog dialog = OptionDialog.CreateRadioButtonDialog(options, caption, caption))
            {
                if (width > 0 && height > 0)
                    dialog.Size = new Size(width, height);
                if (ShowModal(dialog, null) != DialogResult.OK)
                    return -1;
                return dialog.SelectedOptionIndex;
            }
        }

        #endregion

        #region message boxes

        public static void ShowAlertBox(string message)
        {
            ShowAlertBox(message, null, false);
        }

        /// <summary>
        /// Shows a warning. Without a caption the box is titled "Warning". With allowHtmlText the
        /// message may hold simple HTML markup: line breaks and paragraphs are kept, other tags
        /// are dropped.
        /// </summary>
        public static void ShowAlertBox(string message, string caption, bool allowHtmlText)
        {
            ShowMessage(message, string.IsNullOrEmpty(caption) ? "Warning" : caption, allowHtmlText, MessageBoxIcon.Warning);
        }

        public static void ShowInfoBox(string message)
        {
            ShowInfoBox(message, null, false);
        }

        /// <summary>
        /// Shows an information. Without a caption the box is titled "Information"; allowHtmlText
        /// as for ShowAlertBox.
        /// </summary>
        public static void ShowInfoBox(string message, string caption, bool allowHtmlText)
        {
            ShowMessage(message, string.IsNullOrEmpty(caption) ? "Information" : caption, allowHtmlText, MessageBoxIcon.Information);
        }

        private static void ShowMessage(string message, string caption, bool allowHtmlText, MessageBoxIcon icon)
        {
            string text = allowHtmlText ? HtmlToText(message) : (message ?? string.Empty);
            Form owner = Form.ActiveForm;
            if (owner != null)
                XtraMessageBox.Show(owner, text, caption, MessageBoxButtons.OK, icon);
            else
                XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// The text of simple HTML markup: br and the end of p, div and li become line breaks, other
        /// tags are dropped and the common entities are decoded.
        /// </summary>
        internal static string HtmlToText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            string text = Regex.Replace(html, @"<\s*br\s*/?\s*>|<\s*/\s*(p|div|li)\s*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            return System.Net.WebUtility.HtmlDecode(text);
        }

        #endregion

        private static DialogResult ShowModal(Form form, IWin32Window owner)
        {
            if (owner == null)
                owner = Form.ActiveForm;
            if (owner != null)
            {
                form.StartPosition = FormStartPosition.CenterParent;
                return form.ShowDialog(owner);
            }
            form.StartPosition = FormStartPosition.CenterScreen;
            return form.ShowDialog();
        }

        /// <summary>
        /// The OK and Cancel buttons at the bottom of a dialog, OK on the right.
        /// </summary>
        internal static FlowLayoutPanel CreateOkCancelBar(out SimpleButton btnOK, out SimpleButton btnCancel)
        {
            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 38,
                Padding = new Padding(0, 8, 0, 0)
            };
            btnCancel = new SimpleButton { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 26) };
            btnOK = new SimpleButton { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 26) };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            return buttons;
        }

        /// <summary>
        /// The input dialog: the prompt above a text editor (a memo for several lines) and OK and
        /// Cancel below.
        /// </summary>
        private sealed class InputForm : XtraForm
        {
            private readonly TextEdit m_editor;

            public InputForm(string caption, string prompt, bool multiLine, bool password, Font editorFont)
            {
                SuspendLayout();
                Text = caption ?? string.Empty;
                Padding = new Padding(10);
                ShowInTaskbar = false;
                MinimizeBox = false;
                MaximizeBox = multiLine;
                FormBorderStyle = multiLine ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;

                var buttons = CreateOkCancelBar(out var btnOK, out SimpleButton btnCancel);

                if (multiLine)
                {
                    var memo = new MemoEdit { Name = "txtValue", Dock = DockStyle.Fill };
                    memo.Properties.AcceptsReturn = true;
                    memo.Properties.AcceptsTab = true;
                    memo.Properties.WordWrap = false;
                    memo.Properties.ScrollBars = ScrollBars.Both;
                    m_editor = memo;
                    ClientSize = new Size(640, 420);
                    MinimumSize = new Size(320, 200);
                }
                else
                {
                    m_editor = new TextEdit { Name = "txtValue", Dock = DockStyle.Top };
                    if (password)
                        m_editor.Properties.UseSystemPasswordChar = true;
                    AcceptButton = btnOK;
                }
                if (editorFont != null)
                    m_editor.Font = editorFont;
                CancelButton = btnCancel;

                Controls.Add(m_editor);
                if (!string.IsNullOrEmpty(prompt))
                {
                    var lblPrompt = new LabelControl
                    {
                        Name = "lblPrompt",
                        Text = prompt,
                        Dock = DockStyle.Top,
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Padding = new Padding(0, 0, 0, 6)
                    };
                    Controls.Add(lblPrompt);
                }
                Controls.Add(buttons);
                if (!multiLine)
                    ClientSize = new Size(440, PreferredClientHeight(prompt));
                ResumeLayout(false);
                ActiveControl = m_editor;
            }

            public string Value
            {
                get { return m_editor.Text; }
                set { m_editor.EditValue = value ?? string.Empty; }
            }

            private int PreferredClientHeight(string prompt)
            {
                int promptHeight = 0;
                if (!string.IsNullOrEmpty(prompt))
                {
                    Size size = TextRenderer.MeasureText(prompt, Font, new Size(420, 0), TextFormatFlags.WordBreak);
                    promptHeight = size.Height + 6;
                }
                return Padding.Vertical + promptHeight + m_editor.Height + 38;
            }
        }
    }
}
