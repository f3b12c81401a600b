using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using DevExpress.XtraEditors;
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

        /// <summary>
        /// In the rule dialog's Doc-Types tab a stored property type shows its name before any
        /// editor has opened; the user picks a property type from the lookup that the tab fills
        /// when it opens: the cell shows the type's name, not its number.
        /// </summary>
        [Fact]
        public void LookupCellShowsTheNameOfThePickedValue()
        {
            FeatureList features = Ftp4EloConfigDashboard.EnabledFeatures;
            var rule = new ImportRule { DisplayName = "contracts" };
            rule.DocTypes.Add(new DocTypeDefinition { Name = "Contract" });
            rule.DocTypes[0].Properties.Add(new DocTypeProperty { Name = "Amount", GeneralPropertyType = GeneralPropertyType.Date });
            string stored = null, shown = null;
            try
            {
                Ftp4EloConfigDashboard.EnabledFeatures = FeatureList.All;
                using (var rules = new RuleCommandsTests())
                    rules.InRuleDialog(rule, dialog =>
                    {
                        ShowTab(dialog, "Doc-Types");
                        var tab = AllControls(dialog).OfType<DocTypeDefinitionListControl>().Single();
                        var properties = AllControls(tab).OfType<GridControl>().Single().ViewCollection.OfType<ColumnView>().First(v => v.Columns["PropertyTypeValue"] != null);
                        var grid = AllControls(tab).OfType<DataGridView>().First(g => g.Columns.Cast<DataGridViewColumn>().Any(c => c.HeaderText == "Property type"));
                        DataGridViewCell cell = grid.Rows[0].Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Property type").Index];
                        stored = (string)cell.FormattedValue;
                        grid.CurrentCell = cell;
                        properties.ShowEditor();
                        ((LookUpEdit)properties.ActiveEditor).EditValue = (int)GeneralPropertyType.Decimal;
                        properties.CloseEditor();
                        shown = (string)cell.FormattedValue;
                    });
            }
            finally
            {
                Ftp4EloConfigDashboard.EnabledFeatures = features;
            }
            Assert.Equal("Date", stored);
            Assert.Equal("Decimal", shown);
        }
    }
}
