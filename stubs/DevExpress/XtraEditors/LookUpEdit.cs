// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a lookup editor; the popup
// lists the rows of Properties.DataSource, the editor shows the DisplayMember of the picked row and
// its EditValue is the row's ValueMember.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : PopupBaseEdit
    {
        private bool m_typed;

        public LookUpEdit() : this(new RepositoryItemLookUpEdit())
        {
        }

        protected internal LookUpEdit(RepositoryItemLookUpEdit properties) : base(properties)
        {
        }

        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        /// <summary>
        /// The row of the data source that the value picks; null when none is.
        /// </summary>
        public object GetSelectedDataRow()
        {
            return Properties.GetDataSourceRowByKeyValue(EditValue);
        }

        /// <summary>
        /// Typed text is kept until the editor is left (or Enter is pressed); it then picks the
        /// row whose display text it is, or the first that starts with it.
        /// </summary>
        protected override bool ApplyTextInput(string text)
        {
            m_typed = true;
            return true;
        }

        protected override void OnTextBoxLeave()
        {
            CommitTypedText();
            base.OnTextBoxLeave();
        }

        protected override void OnTextBoxKeyDown(KeyEventArgs e)
        {
            base.OnTextBoxKeyDown(e);
            if (e.KeyCode == Keys.Enter && m_typed)
            {
                CommitTypedText();
                RefreshDisplay();
                e.Handled = true;
            }
        }

        protected override Control CreatePopupControl()
        {
            var p = Properties;
            var list = new ListView
            {
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = false,
                HideSelection = false,
                BorderStyle = BorderStyle.None,
                HeaderStyle = p.ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None
            };
            List<LookUpColumnInfo> columns = p.Columns.Where(c => c.Visible).ToList();
            if (columns.Count == 0)
                columns.Add(new LookUpColumnInfo(p.DisplayMember, p.DisplayMember));
            foreach (var column in columns)
                list.Columns.Add(column.Caption ?? column.FieldName, column.Width > 0 ? column.Width : 100);

            IEnumerable<object> rows = p.GetRows().Cast<object>();
            LookUpColumnInfo sortColumn = columns.FirstOrDefault(c => c.SortOrder != ColumnSortOrder.None);
            if (sortColumn != null)
            {
                // Rows are compared by their text here, so 10 sorts before 9 in ascending order,
                // while DevExpress sorts by the field values themselves.
                Func<object, string> key = r => Convert.ToString(RepositoryItemLookUpEdit.GetFieldValue(r, sortColumn.FieldName));
                rows = sortColumn.SortOrder == ColumnSortOrder.Descending
                    ? rows.OrderByDescending(key, StringComparer.CurrentCultureIgnoreCase)
                    : rows.OrderBy(key, StringComparer.CurrentCultureIgnoreCase);
            }
            object current = GetSelectedDataRow();
            ListViewItem selected = null;
            foreach (var row in rows)
            {
                string[] cells = columns.Select(c => FormatCell(RepositoryItemLookUpEdit.GetFieldValue(row, c.FieldName), c.FormatString)).ToArray();
                var item = new ListViewItem(cells) { Tag = row };
                list.Items.Add(item);
                if (current != null && ReferenceEquals(row, current))
                    selected = item;
            }
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Width <= 0)
                    list.Columns[i].Width = -2;
            }
            if (selected != null)
            {
                selected.Selected = true;
                selected.Focused = true;
            }

            int rowHeight = list.Font.Height + 6;
            // The visible row count is capped at a fixed 12 here, while DevExpress takes it from
            // Properties.DropDownRows, which is 7 by default.
            list.Height = (Math.Max(1, Math.Min(list.Items.Count, 12)) + (p.ShowHeader ? 1 : 0)) * rowHeight + 6;
            list.Width = p.PopupWidth > 0 ? p.PopupWidth : Math.Max(Width, list.Columns.Cast<ColumnHeader>().Sum(c => Math.Max(c.Width, 60)) + 24);
            list.MouseClick += (s, e) =>
            {
                if (list.GetItemAt(e.X, e.Y) != null)
                    ClosePopup(true);
            };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    ClosePopup(true);
                }
            };
            if (selected != null)
                list.HandleCreated += (s, e) => selected.EnsureVisible();
            return list;
        }

        protected override Size GetPopupSize(Control content)
        {
            return new Size(Properties.PopupWidth > 0 ? Properties.PopupWidth : Math.Max(Width, content.Width), content.Height);
        }

        protected override void AcceptPopupValue(Control content)
        {
            var list = (ListView)content;
            if (list.SelectedItems.Count > 0)
            {
                m_typed = false;
                ChangeEditValue(Properties.GetRowValue(list.SelectedItems[0].Tag));
            }
        }

        private void CommitTypedText()
        {
            if (!m_typed)
                return;
            m_typed = false;
            string text = TextBox.Text;
            if (text.Length == 0)
            {
                ChangeEditValue(null);
                return;
            }
            var rows = Properties.GetRows().Cast<object>().ToList();
            object row = rows.FirstOrDefault(r => string.Equals(Properties.GetRowDisplayText(r), text, StringComparison.CurrentCultureIgnoreCase))
                ?? rows.FirstOrDefault(r => Properties.GetRowDisplayText(r).StartsWith(text, StringComparison.CurrentCultureIgnoreCase));
            if (row != null)
                ChangeEditValue(Properties.GetRowValue(row));
        }

        private static string FormatCell(object value, string format)
        {
            if (!string.IsNullOrEmpty(format) && value is IFormattable formattable)
                return formattable.ToString(format, null);
            return Convert.ToString(value);
        }
    }
}
