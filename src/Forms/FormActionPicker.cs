/*
 * Lets the user pick one action definition, shown in two grid views over the same data: icon tiles
 * and a list grouped by category. Setting DataSource wraps each element of an enumerable in an
 * ActionChoice whose display strings are worked out once. A value that is not enumerable is kept
 * as it is. OnLoad binds the grid, so DataSource must be set before the form loads. The grid
 * columns are unbound and are filled by View_CustomUnboundColumnData. Selection and focus changes
 * switch OK on or off, and OK or a double-click stores the first selected data row's definition in
 * Result.
 */
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    public partial class FormActionPicker : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// One grid row: the definition the caller passed in, plus the text, category and
        /// repository list shown for it.
        /// </summary>
        private sealed class ActionChoice
        {
            public object Definition { get; set; }
            public string Text { get; set; }
            public string Category { get; set; }
            public string SupportedRepositories { get; set; }
        }

        private object m_dataSource = null;
        private object m_result = null;
        /// <summary>
        /// Bitmaps already made, keyed by the icon returned for a definition, so each icon is
        /// converted only once.
        /// </summary>
        private readonly Dictionary<Icon, Bitmap> m_iconBitmaps = new Dictionary<Icon, Bitmap>();

        public FormActionPicker()
        {
            InitializeComponent();
        }

        public object DataSource
        {
            get { return this.m_dataSource; }
            // For example, a list of two definitions becomes two ActionChoice rows, while a single
            // object is stored unwrapped.
            set
            {
                var collection = value as IEnumerable;
                m_dataSource = collection == null
                    ? value
                    : collection.Cast<object>().Select(CreateChoice).ToList();
            }
        }

        public object Result
        {
            get { return this.m_result; }
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The grid is bound only here; setting DataSource after load does not change what is
            // shown.
            gcMain.DataSource = m_dataSource;
        }

        private Bitmap GetImage(object row)
        {
            // Works for both wrapped rows and raw definitions, since the grid may hold either.
            object definition = (row as ActionChoice)?.Definition ?? row;
            Icon icon = ActionIconHelper.GetIcon(definition);
            Bitmap bmp;
            if (!m_iconBitmaps.TryGetValue(icon, out bmp))
            {
                // Takes the 64x64 size from the icon, matching the large tile style of the
                // explorer view.
                using (Icon img = new Icon(icon, new Size(64, 64)))
                {
                    bmp = img.ToBitmap();
                }

                m_iconBitmaps[icon] = bmp;
            }

            return bmp;
        }

        private void cmdViewIcons_Click(object sender, System.EventArgs e)
        {
            gcMain.MainView = winExplorerView1;
        }

        private void cmdViewList_Click(object sender, System.EventArgs e)
        {
            gcMain.MainView = gridView1;
        }

        private void View_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Only supplies values; the views are not editable, so set requests are ignored.
            if (!e.IsGetData) return;
            object row = e.Row;
            ActionChoice choice = row as ActionChoice;
            // Rows that are not ActionChoice fall back to category "Standard" and an empty
            // repository list.
            if (e.Column.FieldName == "gcolText")
            {
                if (choice != null) e.Value = choice.Text;
                else
                {
                    Type type = row as Type;
                    // For a Type row, an instance is created only to read its ToString, so that
                    // type needs a public parameterless constructor.
                    e.Value = type != null ? Activator.CreateInstance(type).ToString() : row?.ToString();
                }
            }
            else if (e.Column.FieldName == "gcolCategory") e.Value = choice?.Category ?? "Standard";
            else if (e.Column.FieldName == "gcolRepositories") e.Value = choice?.SupportedRepositories ?? string.Empty;
            else if (e.Column.FieldName == "gcolImage")
            {
                e.Value = this.GetImage(row);
            }
        }

        private void setOKEnabled(bool enabled)
        {
            cmdOK.Enabled = enabled;
        }

        /// <summary>
        /// Both views share these handlers, and the sender is the view whose state changed.
        /// </summary>
        private void View_SelectionChanged(object sender, SelectionChangedEventArgs e) { UpdateOkEnabled(sender as ColumnView); }
        private void View_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) { UpdateOkEnabled(sender as ColumnView); }
        /// <summary>
        /// OK is enabled only while at least one data row is selected; group rows in the list view
        /// do not count.
        /// </summary>
        private void UpdateOkEnabled(ColumnView view) { setOKEnabled(SelectedDataRows(view).Length > 0); }

        /// <summary>
        /// The handles of the view's selected data rows; group rows, whose handles are negative,
        /// are left out.
        /// </summary>
        private static int[] SelectedDataRows(ColumnView view) => view == null ? new int[0] : view.GetSelectedRows().Where(h => h >= 0).ToArray();

        private void View_DoubleClick(object sender, EventArgs e)
        {
            // FocusedView is whichever of the two views is currently shown.
            ColumnView view = gcMain.FocusedView as ColumnView;
            if (SelectedDataRows(view).Length > 0)
            {
                this.cmdOK_Click(this.cmdOK, EventArgs.Empty);
                // Does what a click on OK does: stores the result, then ends the dialog with OK.
                this.DialogResult = cmdOK.DialogResult;
                this.Hide();
            }
        }
        private void cmdOK_Click(object sender, EventArgs e)
        {
            ColumnView view = gcMain.FocusedView as ColumnView;
            int[] dataRows = SelectedDataRows(view);
            // With no data row, DialogResult is reset to None, overriding the OK button's own
            // result so the dialog stays open.
            if (dataRows.Length > 0)
            {
                // Only the first selected data row is returned.
                object row = view.GetRow(dataRows[0]);
                m_result = (row as ActionChoice)?.Definition ?? row;
            }
            else this.DialogResult = DialogResult.None;
        }

        private static ActionChoice CreateChoice(object definition)
        {
            Type type = definition as Type;
            string text = type != null ? Activator.CreateInstance(type).ToString() : definition?.ToString();
            // A blank category becomes "Standard". A null repository list becomes an empty string,
            // and {"A","B"} gives "A, B".
            ActionMetadata metadata = ActionMetadataCatalog.Get(definition);
            return new ActionChoice
            {
                Definition = definition,
                Text = text,
                Category = string.IsNullOrWhiteSpace(metadata.Category) ? "Standard" : metadata.Category,
                SupportedRepositories = string.Join(", ", metadata.SupportedRepositoryTypes ?? new string[0])
            };
        }
    }
}
