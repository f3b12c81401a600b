// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): message and input boxes,
// shown as real System.Windows.Forms dialogs.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// This stub hands every overload to the standard WinForms MessageBox, whereas the suite shows
    /// its own skinned message form.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    public static class XtraInputBox
    {
        /// <summary>
        /// Asks for one line of text; returns what the user typed, or null when cancelled.
        /// </summary>
        public static string Show(string prompt, string title, string defaultResponse)
        {
            // A plain WinForms form with a fixed layout is built here, while the suite shows its
            // own skinned input dialog.
            using (var form = new Form())
            {
                var label = new Label { Text = prompt, AutoSize = true, Location = new Point(12, 12), MaximumSize = new Size(360, 0) };
                var textBox = new TextBox { Text = defaultResponse ?? string.Empty, Width = 360 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 26) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 26) };
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.ClientSize = new Size(384, 100);
                form.Load += (s, e) =>
                {
                    textBox.Location = new Point(12, label.Bottom + 8);
                    ok.Location = new Point(form.ClientSize.Width - 184, textBox.Bottom + 12);
                    cancel.Location = new Point(form.ClientSize.Width - 92, textBox.Bottom + 12);
                    form.ClientSize = new Size(form.ClientSize.Width, cancel.Bottom + 12);
                    textBox.SelectAll();
                    form.ActiveControl = textBox;
                };
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : null;
            }
        }
    }
}
