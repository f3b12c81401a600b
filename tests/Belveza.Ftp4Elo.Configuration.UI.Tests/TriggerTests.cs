/*
 * Checks that the trigger list shows a trigger's StartTime, which is stored as seconds after
 * midnight, as a time of today, and stores an edited time back as seconds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class TriggerTests
    {
        [Fact]
        public void TriggerTimesAreShownAsTimesAndStoredAsSecondsAfterMidnight()
        {
            var task = new TaskItem();
            task.Triggers.Add(new TaskItemTrigger { StartTime = 3660 });
            var list = new TaskItemTriggerListControl { DataSource = task.Triggers };
            var form = new Form();
            form.Controls.Add(list);
            form.Show();
            var view = (GridView)list.Controls.OfType<GridControl>().Single().MainView;
            // The column is found by its Name, colStartTime, not by its caption.
            GridColumn start = view.Columns.Cast<GridColumn>().Single(c => c.Name == "colStartTime");

            // 3660 s is 1 h 1 min, so the grid shows today at 01:01:00.
            Assert.Equal(DateTime.Today.AddSeconds(3660), view.GetRowCellValue(0, start));
            view.SetRowCellValue(0, start, DateTime.Today.Add(new TimeSpan(13, 5, 30)));
            // 13:05:30 gives 13 × 3600 + 5 × 60 + 30 = 47130 seconds.
            Assert.Equal(47130, task.Triggers[0].StartTime);
            form.Close();
        }
    }
}
