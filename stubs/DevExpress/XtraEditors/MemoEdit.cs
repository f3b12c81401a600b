// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a multi-line text editor over
// a multi-line TextBox.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit() : this(new RepositoryItemMemoEdit())
        {
        }

        protected internal MemoEdit(RepositoryItemMemoEdit properties) : base(properties)
        {
            Size = new System.Drawing.Size(100, 96);
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        protected override TextBox CreateTextBox()
        {
            return new TextBox { Multiline = true };
        }

        /// <summary>
        /// Mono keeps a multi-line TextBox at one line's height until the editor is laid out again
        /// once the controls exist.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        protected override void UpdateDisplay()
        {
            var p = Properties;
            TextBox.WordWrap = p.WordWrap;
            TextBox.ScrollBars = p.ScrollBars;
            TextBox.AcceptsTab = p.AcceptsTab;
            TextBox.AcceptsReturn = p.AcceptsReturn;
            base.UpdateDisplay();
        }
    }
}
