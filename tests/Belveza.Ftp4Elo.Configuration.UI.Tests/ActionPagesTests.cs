/*
 * Drives the richer action editors through their UI as a user would, and checks that the results
 * land in the action, its files or the server configuration. Show hosts a page docked in a sized
 * form, Bound finds the one editor of a type bound to a property, and Sql runs statements against
 * the PostgreSQL database at PostgresUrl. Tests that touch the static
 * Ftp4EloConfigDashboard.ConfigPath save it first and restore it in finally. Modal dialogs are
 * answered through UserPlay.WhileModal and WhileModals while the click that opens them runs. The
 * poller and migration export tests need that database reachable.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using DevExpress.XtraEditors;
using ISDA.Data.Common;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;
using DataSource = Belveza.Ftp4Elo.Configuration.DataSource;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The action editors of the job editor's action tabs: each gets its action as the job
    /// editor hands it over, and the user's work must reach the action (or its files).
    /// </summary>
    public class ActionPagesTests
    {
        /// <summary>
        /// Serves both as the JdbcUrl of the data sources added to ServerConfig and, converted by
        /// JdbcConnectionString, as the connection target for Sql.
        /// </summary>
        private const string PostgresUrl = "jdbc:postgresql://127.0.0.1:5432/ftp4elo_test";

        private static Form Show(Control page)
        {
            var form = new Form { Width = 900, Height = 800 };
            // Docking with Fill makes the page follow the form's client area, so a later change to
            // the form's height resizes what it hosts.
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            form.Show();
            return form;
        }

        /// <summary>
        /// The type argument filters first, then Single throws unless exactly one editor of that
        /// type binds the property.
        /// </summary>
        private static T Bound<T>(Control page, string property) where T : BaseEdit =>
            AllControls(page).OfType<T>().Single(c => c.DataBindings.Cast<Binding>().Any(b => b.BindingMemberInfo.BindingField == property));

        private static void Sql(string sql)
        {
            // Each call opens and disposes its own connection. The whole string is sent as one
            // command text, which lets callers join several statements with semicolons.
            var dataSource = new JdbcConnectionString(PostgresUrl).ToDataSource();
            dataSource.UserName = "ftp4elo";
            dataSource.Password = "ftp4elo";
            using (var connection = ConnectionBuilder.Build(dataSource, true))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DataPollerChoosesItsRulesFileAndEditsItWithSamplesReadFromPostgres()
        {
            // ConfigPath is static, so it is saved here and put back in finally whatever the test
            // does in between.
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    // Three rows go in but the action's PreviewTop is 2, so only Alpha and Beta
                    // should become samples. Dropping the table first keeps a leftover from an
                    // earlier run from adding rows.
                    Sql("DROP TABLE IF EXISTS poller_orders; CREATE TABLE poller_orders (id int, customer varchar(40));" +
                        " INSERT INTO poller_orders VALUES (1, 'Alpha'), (2, 'Beta'), (3, 'Gamma');");
                    var rules = new ImportRulesDefFile();
                    rules.ImportRules.Add(new ImportRule { DisplayName = "orders" });
                    // The rules file is written under the name the file dialog picks later, with
                    // one rule named orders and no samples yet.
                    rules.Save(folder.File("importrules_orders.xml"));

                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        // The name erp is what the action's DataSource refers to, and the JDBC URL
                        // and account match those Sql uses.
                        ServerConfig.GetInstance().DataSources.Add(new DataSource { Name = "erp", JdbcUrl = PostgresUrl, UserName = "ftp4elo", Password = "ftp4elo" });
                        var action = new DataPollerAction { DataSource = "erp", Query = "SELECT id, customer FROM poller_orders ORDER BY id;", PreviewTop = 2 };
                        var page = new DataPollerActionControl { DataSource = action };
                        using (Show(page))
                        {
                            var rulesFile = Bound<ButtonEdit>(page, "ImportRulesFile");
                            UserPlay.WhileModal(dialog =>
                            {
                                // The file name box is the empty one; the other shows the filter.
                                AllControls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text.Length == 0).Text = folder.File("importrules_orders.xml");
                                // After Open closes the dialog, the assertions require the editor
                                // to store and show the bare file name, not the full path typed
                                // into the dialog.
                                UserPlay.Click(dialog, "Open");
                            }, () => rulesFile.Controls.OfType<Button>().Single().PerformClick());
                            Assert.Equal("importrules_orders.xml", action.ImportRulesFile);
                            Assert.Equal("importrules_orders.xml", rulesFile.Text);

                            // Save & Close in the import rules dialog writes the rules file,
                            // including samples taken from the query limited by PreviewTop.
                            UserPlay.WhileModal(dialog => UserPlay.Click(dialog, "Save & Close"),
                                () => UserPlay.Click(page, "Edit import rules..."));
                        }
                    }
                    // The file is read back from disk after the main window is disposed, so only
                    // what was written counts. Assert.Single also requires that no second rule was
                    // added.
                    var samples = Assert.Single(ImportRulesDefFile.FromFile(folder.File("importrules_orders.xml")).ImportRules).SimulationPropertyBags;
                    // Sample property names are the query's column names wrapped in braces, and
                    // the values follow the ORDER BY id row order.
                    Assert.Equal(new[] { "Alpha", "Beta" }, samples.Select(b => b.Properties.Single(p => p.Name == "{customer}").Value));
                    // The int id column must map to the Integer simulation type, not to text.
                    Assert.Equal(SimulationPropertyType.Integer, samples[0].Properties.Single(p => p.Name == "{id}").Type);
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                    // The table is dropped even when an assertion fails, so no test rows stay
                    // behind.
                    Sql("DROP TABLE IF EXISTS poller_orders;");
                }
            }
        }

        [Fact]
        public void GenericActionEditorBuildsTheDefinitionsEditorsAndWritesAValue()
        {
            // Three definitions drive the layout: Target with no group, and Mode and Verbose in
            // the Options group. The editors must appear in definition order, each carrying its
            // definition in Tag.
            var definition = new GenericActionDefinition { Name = "Archive script" };
            definition.Properties.Add(new GenericActionPropertyDefinition { Name = "Target", Caption = "Target folder", Type = GenericActionPropertyType.Text });
            definition.Properties.Add(new GenericActionPropertyDefinition { Name = "Mode", Caption = "Mode", Group = "Options", Type = GenericActionPropertyType.Lookup, DataSource = "StringList:[copy,move]" });
            definition.Properties.Add(new GenericActionPropertyDefinition { Name = "Verbose", Caption = "Verbose", Group = "Options", Type = GenericActionPropertyType.Boolean });
            var action = new GenericAction { Definition = definition };
            // Mode starts with a value, so the editor must show an existing value and not only
            // write a new one.
            action.Properties.SetMember("Mode", "copy");
            var page = new GenericActionControl { DataSource = action };
            using (Show(page))
            {
                var editors = AllControls(page).OfType<BaseEdit>().Where(e => e.Tag is GenericActionPropertyDefinition).ToList();
                Assert.Equal(new[] { "Target", "Mode", "Verbose" }, editors.Select(e => ((GenericActionPropertyDefinition)e.Tag).Name));
                var mode = (ComboBoxEdit)editors[1];
                Assert.Equal("copy", mode.EditValue);
                // On the Options tab, the drop-down shows its value.
                AllControls(page).OfType<DevExpress.XtraLayout.LayoutControl>().Single().Root.Items.OfType<DevExpress.XtraLayout.TabbedControlGroup>().Single().SelectedTabPageIndex = 1;
                // The visible inner TextBox is what the user sees. This checks that the value is
                // displayed after the tab switch, not just held in EditValue.
                Assert.Equal("copy", AllControls(mode).OfType<TextBox>().Single(t => t.Visible).Text);
                // The Lookup's DataSource string must yield exactly copy and move as items, in
                // that order.
                Assert.Equal(new object[] { "copy", "move" }, mode.Properties.Items.Cast<object>());
                Assert.IsType<CheckEdit>(editors[2]);

                mode.EditValue = "move";
            }
            // The property is read only after the form is disposed, and no explicit WriteValue is
            // called, so setting EditValue alone must reach action.Properties.
            Assert.Equal("move", action.Properties.GetMember("Mode"));
        }

        [Fact]
        public void MigrationExportEditorTestsItsDatabaseAndPreviewsTheProfileJson()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    Ftp4EloConfigDashboard.ConfigPath = folder.Path;
                    ServerConfig.GetInstance().DataSources.Add(new DataSource { Name = "migration", JdbcUrl = PostgresUrl, UserName = "ftp4elo", Password = "ftp4elo" });
                    var action = new MigrationExportAction();
                    var page = new MigrationExportActionControl { DataSource = action };
                    using (Show(page))
                    {
                        string message = null;
                        // With no data source chosen, the test button must show only this message
                        // box and not start a connection.
                        UserPlay.WhileModal(box => { message = MessageText(box); UserPlay.Click(box, "OK"); },
                            () => UserPlay.Click(page, "Test database connection..."));
                        Assert.Equal("Select a configured JDBC data source first.", message);

                        Bound<LookUpEdit>(page, "DataSource").EditValue = "migration";
                        // With a data source chosen, two modals follow in order: an option dialog
                        // where the second option is picked, then the result box. WhileModals
                        // answers them in the order its handlers are given.
                        UserPlay.WhileModals(() => UserPlay.Click(page, "Test database connection..."),
                            options => { ((RadioButtonDialog)options).SelectedOptionIndex = 1; UserPlay.Click(options, "OK"); },
                            box => { message = MessageText(box); UserPlay.Click(box, "OK"); });
                        // Only the start of the message is fixed, so details after it do not fail
                        // the test.
                        Assert.StartsWith("Connection to data source successful.", message);

                        Bound<TextEdit>(page, "MigrationJobId").EditValue = "job-42";
                        // DoEvents runs the queued messages, so the read-only JSON preview is
                        // refreshed from the new job id before its text is read.
                        Application.DoEvents();
                        var json = AllControls(page).OfType<MemoEdit>().Single(m => m.Properties.ReadOnly);
                        // The preview must be indented JSON with a space after the colon, and the
                        // job id must appear there as typed.
                        Assert.Contains("\"MigrationJobId\": \"job-42\"", json.Text);
                    }
                    Assert.Equal("migration", action.DataSource);
                    Assert.Equal("job-42", action.Profile.MigrationJobId);
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        [Fact]
        public void MigrationExportEditorInAShortJobEditorTabCanBeScrolledToItsBottom()
        {
            var job = new ImportDir();
            job.Actions.Add(new MigrationExportAction());
            var jobEditor = new Controls.ImportDirControl { DataSource = job };
            using (var form = Show(jobEditor))
            {
                // The form is shrunk after it is shown, so the tab page becomes shorter than the
                // editor and must scroll.
                form.Height = 600;
                var page = AllControls(jobEditor).OfType<MigrationExportActionControl>().Single();
                // page.Parent is cast to XtraTabPage, so the editor must sit directly on its tab
                // page.
                AllControls(jobEditor).OfType<DevExpress.XtraTab.XtraTabControl>().Single().SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)page.Parent;
                Application.DoEvents();
                // With auto-scroll, the display rectangle can be taller than the visible area. A
                // height of at least the editor's means the scroll range reaches its bottom.
                Assert.True(page.Parent.DisplayRectangle.Height >= page.Height, "the tab page cannot scroll to the editor's bottom");
            }
        }

        [Fact]
        public void PdfAnalyzerEditorWritesThePatternFile()
        {
            var action = new PDFAnalyzerAction();
            // Reuses Edit, so these editors go through the same bind, set and write-back steps as
            // the single-field editors.
            ActionEditorTests.Edit(new PDFAnalyzerActionControl(), action, "PatternFile", "patterns_invoices.xml");
            Assert.Equal("patterns_invoices.xml", action.PatternFile);
        }

        [Fact]
        public void Ps2PdfEditorWritesTheSingleFilesFlag()
        {
            var action = new PS2PDFAction();
            ActionEditorTests.Edit(new PS2PDFActionControl(), action, "CreateSingleFiles", true);
            Assert.True(action.CreateSingleFiles);
        }
    }
}
