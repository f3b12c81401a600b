/*
 * Checks that FormActionPicker returns the action type chosen in its grid. ShowDialog blocks until
 * the dialog closes, so the choice is made from the Shown handler. That handler focuses the row
 * whose Definition is UnzipAction and clicks cmdOK, after which the dialog result and Result are
 * checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class ActionPickerTests
    {
        [Fact]
        public void ActionPickerReturnsThePickedActionType()
        {
            using (var picker = new FormActionPicker { DataSource = new[] { typeof(SleepAction), typeof(UnzipAction), typeof(XMLExportAction) } })
            {
                picker.Shown += (s, e) =>
                {
                    var view = (ColumnView)AllControls(picker).OfType<GridControl>().Single().FocusedView;
                    // Rows are matched through a Definition property read by reflection, because
                    // the grid's row objects wrap the types. Single requires exactly one row for
                    // UnzipAction.
                    view.FocusedRowHandle = Enumerable.Range(0, view.DataRowCount)
                        .Single(h => Equals(view.GetRow(h).GetType().GetProperty("Definition").GetValue(view.GetRow(h)), typeof(UnzipAction)));
                    AllControls(picker).OfType<SimpleButton>().Single(b => b.Name == "cmdOK").PerformClick();
                };

                Assert.Equal(DialogResult.OK, picker.ShowDialog());
                Assert.Equal(typeof(UnzipAction), picker.Result);
            }
        }
    }
}
