using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The caption/editor rows of the plain record editors, and their binding to the record: each
    /// editor's EditValue is bound to a member of the record's BindingSource and written back on
    /// every change, so the record holds the edits even if the editor never loses focus.
    /// </summary>
    internal static class EditorRows
    {
        public static TableLayoutPanel CreateTable(int rowCount)
        {
            var table = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                Padding = new Padding(10),
                ColumnCount = 2,
                RowCount = rowCount
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            return table;
        }

        public static void Add(TableLayoutPanel table, int row, string caption, Control editor)
        {
            if (caption != null)
            {
                table.Controls.Add(new LabelControl
                {
                    Text = caption,
                    Dock = DockStyle.Fill,
                    AutoSizeMode = LabelAutoSizeMode.None
                }, 0, row);
            }
            editor.Dock = DockStyle.Fill;
            table.Controls.Add(editor, 1, row);
        }

        public static void Bind(BaseEdit editor, BindingSource source, string member)
        {
            editor.DataBindings.Add(nameof(BaseEdit.EditValue), source, member, true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
