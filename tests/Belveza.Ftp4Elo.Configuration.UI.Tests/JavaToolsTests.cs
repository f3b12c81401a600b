using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.DatabaseSchema;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Npgsql;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The jobs that run the import service's Java libraries, here the stand-in built by
    /// stubs/Ftp4EloServiceJava/build.sh: the JDBC tester, the meta file converter and the
    /// simulation of an import rule.
    /// </summary>
    public class JavaToolsTests
    {
        /// <summary>
        /// These tests log in as ftp4elo with password ftp4elo, so the server must accept that user
        /// on the ftp4elo_test database.
        /// </summary>
        private const string PostgresUrl = "jdbc:postgresql://127.0.0.1:5432/ftp4elo_test";

        internal static string Root()
        {
            // Each pass drops the last path segment, and the first folder that holds the .sln
            // wins. If no ancestor holds it, GetDirectoryName returns null at the root and
            // Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Belveza.Ftp4Elo.Configuration.UI.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// For example, a root of /src gives /src/stubs/Ftp4EloServiceJava/bin/lib.
        /// </summary>
        internal static string JavaLib() => Path.Combine(Root(), "stubs", "Ftp4EloServiceJava", "bin", "lib");

        private static string TestConnection(DataSource dataSource)
        {
            // The page sits in a shown form so that a click on its button runs as it does in the
            // program.
            var page = new DataSourceControl { DataSource = dataSource };
            var form = new Form();
            form.Controls.Add(page);
            form.Show();
            string message = null;
            // The handlers take the modal windows in the order they open: first the choice dialog,
            // closed with OK, then the message box, whose text is kept before it is closed.
            UserPlay.WhileModals(() => UserPlay.Click(page, "Test connection..."),
                choice => UserPlay.Click(choice, "OK"),
                box => { message = MessageText(box); UserPlay.Click(box, "OK"); });
            form.Close();
            return message;
        }

        [Fact]
        public void JavaTesterConnectsToPostgreSqlAndShowsTheServersRefusal()
        {
            // LibPath is static, so each test sets it itself and does not depend on the order the
            // tests run in.
            Ftp4EloConfigDashboard.LibPath = JavaLib();
            var dataSource = new DataSource { DriverName = "org.postgresql.Driver", JdbcUrl = PostgresUrl, UserName = "ftp4elo", Password = "ftp4elo" };

            Assert.StartsWith("Connection to data source successful.", TestConnection(dataSource));

            // A URL that names no database connects to the data source's Database.
            dataSource.JdbcUrl = "jdbc:postgresql://127.0.0.1:5432/";
            dataSource.Database = "ftp4elo_test";
            Assert.StartsWith("Connection to data source successful.", TestConnection(dataSource));

            // With a wrong password the tester's message also carries the server's own refusal
            // text, checked below.
            dataSource.Password = "wrong";
            string refusal = TestConnection(dataSource);
            Assert.StartsWith("Connection test failed.", refusal);
            Assert.Contains("password authentication failed for user \"ftp4elo\"", refusal);
        }

        [Fact]
        public void JavaTesterReadsTheTablesOfTheDatabase()
        {
            Ftp4EloConfigDashboard.LibPath = JavaLib();
            // The table is prepared through Npgsql directly, not through the Java library.
            // Dropping it first means every run starts from the same two-column table.
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=ftp4elo_test;Username=ftp4elo;Password=ftp4elo"))
            {
                connection.Open();
                using (var command = new NpgsqlCommand("DROP TABLE IF EXISTS java_tools_invoice; CREATE TABLE java_tools_invoice (number varchar(20), amount numeric(10,2))", connection))
                    command.ExecuteNonQuery();
            }
            var dataSource = new DataSource { DriverName = "org.postgresql.Driver", JdbcUrl = PostgresUrl, UserName = "ftp4elo", Password = "ftp4elo" };

            // The schema is read for the named table only. Its columns come back in declaration
            // order, with type names that leave out length and precision (varchar, numeric).
            Schema schema = JDBCHelper.GetSchemaInfo(dataSource, new[] { "java_tools_invoice" }, true);

            var table = schema.Tables.Single(t => t.Name == "java_tools_invoice");
            Assert.Equal(new[] { "number:varchar", "amount:numeric" }, table.Columns.Select(c => c.Name + ":" + c.Type));
            Assert.Contains("varchar", schema.SQLTypes);
        }

        [Fact]
        public void MetaFormatTestConvertsTheSampleFile()
        {
            Ftp4EloConfigDashboard.LibPath = JavaLib();
            using (var folder = new TestFolder())
            {
                // The sample has number 4711 and a customer element whose text is ACME and whose
                // id attribute is C-9.
                File.WriteAllText(folder.File("invoice.xml"), "<invoice><number>4711</number><customer id=\"C-9\">ACME</customer></invoice>");
                var format = new XMLMetaDocumentFormat { Name = "invoice", Type = MetaFileDescriptorType.PresetXml, SampleFileName = folder.File("invoice.xml") };
                // One mapping takes an element's text and the other takes an attribute, so
                // CustomerId must come out as C-9, not ACME.
                format.Properties.Add(new XMLMetaDocumentFormatProperty { XPath = "/invoice/number", Field = "InvoiceNo" });
                format.Properties.Add(new XMLMetaDocumentFormatProperty { XPath = "/invoice/customer", Attribute = "id", Field = "CustomerId" });
                var page = new MetaFormatControl { DataSource = format };
                var form = new Form();
                form.Controls.Add(page);
                form.Show();
                // The .xml files already in the temp folder are recorded, so the converter's
                // output is the new file that contains <XMLMetaDocument>.
                var before = new HashSet<string>(Directory.GetFiles(Path.GetTempPath(), "*.xml"));

                // The result opens in the shell, which a machine without a desktop has not: Mono
                // says so in a message box.
                var menu = (PopupMenu)AllControls(page).OfType<DropDownButton>().Single(b => b.Text == "Test file...").DropDownControl;
                // "Test file..." is a drop-down button. Its popup menu item runs the conversion,
                // and the message box that follows is closed with OK.
                UserPlay.WhileModal(box => UserPlay.Click(box, "OK"), () => UserPlay.ClickMenu(menu, "Test with sample file..."));
                form.Close();

                // Filtering on content keeps other new .xml files in the temp folder from
                // matching. Single fails if there is no such file or more than one.
                string result = Directory.GetFiles(Path.GetTempPath(), "*.xml").Except(before)
                    .Single(f => File.ReadAllText(f).Contains("<XMLMetaDocument>"));
                var document = Belveza.ECM.Formats.Xml.XMLMetaDocument.FromFile(result);
                // The file is deleted before the assertions, so a failing assertion leaves no file
                // behind.
                File.Delete(result);
                Assert.Equal(new[] { "InvoiceNo=4711", "CustomerId=C-9" }, document.Metadata.Select(k => k.Name + "=" + k.Value));
            }
        }

        [Fact]
        public void SimulationOfAnImportRuleEvaluatesItOnTheSample()
        {
            // The configuration path is restored in the finally block, so later tests see the path
            // they had before.
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            Ftp4EloConfigDashboard.LibPath = JavaLib();
            using (var folder = new TestFolder())
            {
                try
                {
                    // The sample configuration: its job's XML import uses importrules-invoices.xml,
                    // and serverconfig.cache.xml lists sample-invoice.xml.
                    foreach (string file in Directory.GetFiles(Path.Combine(Root(), "samples", "config")))
                        File.Copy(file, folder.File(Path.GetFileName(file)));
                    // The Sim_* folders already in TempDir are recorded, so this run's simulation
                    // folders can be told apart and removed afterwards.
                    var before = new HashSet<string>(Directory.GetDirectories(Ftp4EloConfigDashboard.TempDir, "Sim_*"));
                    bool shown = false;
                    string missing = null;

                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        // The first file is focused, and Edit on it opens the window that lists
                        // its rules.
                        var files = ProgramStart.ShowPage<ImportRuleDefFileListControl>(main, "Import rules");
                        ((ColumnView)AllControls(files).OfType<GridControl>().Single().MainView).FocusedRowHandle = 0;

                        // The simulation opens its folder in the shell, which a machine without a
                        // desktop has not: Mono says so in a message box.
                        UserPlay.WhileModals(() => files.Execute(ContextAction.Edit),
                            list => list.BeginInvoke((System.Action)(() =>
                            {
                                // BeginInvoke defers this work until the list window's modal loop
                                // is running. Inside it, Edit on the first rule opens the rule
                                // dialog, which the next handler takes.
                                var rulesPage = AllControls(list).OfType<ImportRuleListControl>().Single();
                                ((ColumnView)AllControls(rulesPage).OfType<GridControl>().Single().MainView).FocusedRowHandle = 0;
                                rulesPage.Execute(ContextAction.Edit);
                                list.Close();
                            })),
                            dialog => dialog.BeginInvoke((System.Action)(() =>
                            {
                                // "Simulate" is a drop-down in the rule dialog's tool strip, and
                                // "All samples" runs the rule on each sample that the
                                // configuration lists.
                                var simulate = (ToolStripDropDownItem)AllControls(dialog).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Simulate");
                                var allSamples = simulate.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "All samples");
                                // Available is read before the click, so the assertion checks that
                                // the item was offered at all.
                                shown = allSamples.Available;
                                allSamples.PerformClick();
                                // A sample file that is gone is named in the simulation's message box.
                                File.Delete(folder.File("sample-invoice.xml"));
                                // The second run comes after the sample is deleted, and its
                                // message box is the last handler, which stores the text in
                                // missing.
                                allSamples.PerformClick();
                                dialog.Close();
                            })),
                            box => UserPlay.Click(box, "OK"),
                            box => { missing = UserPlay.MessageText(box); UserPlay.Click(box, "OK"); });
                    }

                    Assert.True(shown);
                    Assert.Contains("sample-invoice.xml", missing);
                    // Only the first run finds the sample, so exactly one new Sim_ folder should
                    // hold sample-invoice.simulation.xml. All new folders are removed before the
                    // content is checked.
                    var simulations = Directory.GetDirectories(Ftp4EloConfigDashboard.TempDir, "Sim_*").Except(before).ToList();
                    string result = File.ReadAllText(Path.Combine(simulations.Single(d => File.Exists(Path.Combine(d, "sample-invoice.simulation.xml"))), "sample-invoice.simulation.xml"));
                    simulations.ForEach(d => Directory.Delete(d, true));
                    // The expected short name and field values come from the rules in the copied
                    // sample configuration, applied to the invoice 4711 from ACME.
                    Assert.Contains("<ShortName>Invoice 4711</ShortName>", result);
                    Assert.Contains("<Field Name=\"INVOICE_NO\">4711</Field>", result);
                    Assert.Contains("<Field Name=\"CUSTOMER\">ACME</Field>", result);
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }
    }
}
