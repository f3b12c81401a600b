// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a one-line editor whose popup
// edits the whole multi-line text, with OK and Cancel.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The text box takes typing while the text is a single line; text with line breaks shows as
    /// one line and is edited in the popup. A click outside the popup keeps its changes.
    /// </summary>
    public class MemoExEdit : PopupBaseEdit
    {
        public MemoExEdit() : this(new RepositoryItemMemoExEdit())
        {
        }

        protected internal MemoExEdit(RepositoryItemMemoExEdit properties) : base(properties)
        {
        }

        public new RepositoryItemMemoExEdit Properties => (RepositoryItemMemoExEdit)base.Properties;

        protected override bool IsTextEditable => base.IsTextEditable && !base.GetDisplayText().Contains("\n");

        protected override bool AcceptsOnClickOutside => true;

        protected override string GetDisplayText()
        {
            return base.GetDisplayText().Replace("\r\n", " ").Replace('\n', ' ');
        }

        protected override Control CreatePopupControl()
        {
            var panel = new Panel { Size = new Size(Math.Max(Width, 300), 180), BackColor = SystemColors.Control };
            var memo = new TextBox
            {
                Multiline = true,
                AcceptsReturn = true,
                AcceptsTab = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Text = base.GetDisplayText().Replace("\r\n", "\n").Replace("\n", Environment.NewLine)
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 30 };
            var cancel = new Button { Text = "Cancel", Width = 75 };
            var ok = new Button { Text = "OK", Width = 75 };
            cancel.Click += (s, e) => ClosePopup(false);
            ok.Click += (s, e) => ClosePopup(true);
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            panel.Controls.Add(memo);
            panel.Controls.Add(buttons);
            panel.Tag = memo;
            panel.GotFocus += (s, e) => memo.Focus();
            return panel;
        }

        protected override void AcceptPopupValue(Control content)
        {
            var memo = (TextBox)content.Tag;
            if (memo.Modified)
                ChangeEditValue(memo.Text);
        }
    }
}
