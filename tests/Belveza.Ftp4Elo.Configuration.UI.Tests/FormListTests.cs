/*
 * Shows the list dialog with two sample files, focuses the second row and clicks Select while the
 * dialog is shown. The test then checks that the dialog's Result is that very object from the
 * source list, not a copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class FormListTests
    {
        [Fact]
        public void ListDialogReturnsThePickedRecord()
        {
            var files = new List<XMLSimulationFile> { new XMLSimulationFile { Caption = "first" }, new XMLSimulationFile { Caption = "second" } };
            using (var dialog = new FormList { Text = "Pick a sample", DataSource = files })
            {
                dialog.Shown += (s, e) =>
                {
                    var view = (ColumnView)AllControls(dialog).OfType<GridControl>().Single().FocusedView;
                    // Row handle 1 is the second record, "second", so a result equal to files[0]
                    // would show that the focus was ignored.
                    view.FocusedRowHandle = 1;
                    AllControls(dialog).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == "Select").PerformClick();
                };

                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Same(files[1], dialog.Result);
            }
        }
    }
}
