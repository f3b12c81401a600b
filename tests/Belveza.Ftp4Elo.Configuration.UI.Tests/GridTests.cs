using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The grids of the pages as the user works in them.
    /// </summary>
    public class GridTests
    {
        /// <summary>
        /// On the Environment page the user types a name into the new-item row and presses Enter:
        /// the row is added, Delete offered for it and the new-item row is there for the next one.
        /// </summary>
        [Fact]
        public void EnterPostsTheNewItemRowAndOffersTheNextOne()
        {
            using (var folder = new TestFolder())
            using (var main = ProgramStart.Start(folder.Path))
            {
                var page = ProgramStart.ShowPage<SysEnvironmentControl>(main, "Environment");
                var view = (ColumnView)AllControls(page).OfType<GridControl>().Single().MainView;
                var grid = AllControls(page).OfType<DataGridView>().Single();
                foreach (string name in new[] { "STAGE", "TENANT" })
                {
                    grid.CurrentCell = grid.Rows[grid.RowCount - 1].Cells[0];
                    view.ShowEditor();
                    TextBox box = AllControls(view.ActiveEditor).OfType<TextBox>().First();
                    box.Text = name;
                    typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { Keys.Enter });
                    Assert.True(page.SupportsAction(ContextAction.Delete));
                }
                Assert.Equal(new[] { "STAGE", "TENANT" }, ((SysEnvironment)page.DataSource).Parameters.Select(p => p.Name));
                Assert.Equal(3, grid.RowCount);
            }
        }

        /// <summary>
        /// About (its ribbon group is hidden, the button still works) lists the program's folders
        /// in a grid whose columns come from the list it is given. The program is started by its
        /// Main, so that it is the entry assembly whose version About shows.
        /// </summary>
        [Fact]
        public void AboutListsTheProgramFolders()
        {
            using (var folder = new TestFolder())
            {
                string[] rows = null;
                Next(main =>
                {
                    object about = typeof(Forms.FormRibbon).GetField("btnAbout", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    WhileModal(form =>
                    {
                        var grid = AllControls(form).OfType<DataGridView>().Single();
                        rows = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue + "=" + r.Cells[1].FormattedValue).ToArray();
                        Click(form, "OK");
                    }, () => about.GetType().GetMethod("RaiseItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(about, new object[] { null }));
                    main.Close();
                });
                System.AppDomain.CurrentDomain.ExecuteAssembly(typeof(Forms.FormMain).Assembly.Location, new[] { folder.Path });
                Assert.Contains("Config=" + folder.Path, rows);
            }
        }
    }
}
