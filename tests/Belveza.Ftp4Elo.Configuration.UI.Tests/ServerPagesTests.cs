/*
 * Checks three server pages on their own. Two are bound to a new ServerConfig, and the Java list
 * reads a temp folder of runtime folders. Hosted puts a page in a shown form so its bindings and
 * editor handlers run. The tests then change an editor or a bound list and read back the
 * configuration or the page's state. The Java test moves the static Ftp4EloGlobals.JavaPath and
 * restores it in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class ServerPagesTests
    {
        /// <summary>
        /// The host form is not closed here; the page is handed back so that it can wrap a new
        /// expression.
        /// </summary>
        private static T Hosted<T>(T page) where T : Control
        {
            var form = new Form();
            form.Controls.Add(page);
            form.Show();
            return page;
        }

        [Fact]
        public void HttpServerPageWritesTheChosenEngineAndGreysConnectorsForTomcat()
        {
            var config = new ServerConfig();
            var page = Hosted(new HttpServerControl { DataSource = config });
            var engine = AllControls(page).OfType<ComboBoxEdit>().Single();
            // The connector group is a private field, so it is read by reflection to check whether
            // it is enabled.
            var connectors = (GroupControl)typeof(HttpServerControl).GetField("gcAddConnectors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

            // Setting EditValue writes through the binding at once: Tomcat lands in
            // HttpServer.ServerEngine and disables the connector group, and Basic enables the
            // group again.
            engine.EditValue = HttpServerEngine.Tomcat;
            Assert.Equal(HttpServerEngine.Tomcat, config.HttpServer.ServerEngine);
            Assert.False(connectors.Enabled);

            engine.EditValue = HttpServerEngine.Basic;
            Assert.True(connectors.Enabled);
        }

        [Fact]
        public void SyslogPageOffersTheForwardingServersAndBindsTheEnableFlag()
        {
            var config = new ServerConfig();
            config.Syslog.ForwardingServers.Add(new SyslogForwardingServerSettings { Host = "localhost", Port = 514 });
            var page = Hosted(new SyslogControl { DataSource = config });
            var grids = AllControls(page).OfType<GridControl>().ToList();
            // The column editor of the first grid offers one entry per forwarding server: one
            // after setup, then two after the Add below, without the page being rebuilt.
            var forwarding = (RepositoryItemCheckedComboBoxEdit)((GridView)grids[0].MainView).Columns["ForwardingServers"].ColumnEdit;
            Assert.Single(forwarding.Items);

            config.Syslog.ForwardingServers.Add(new SyslogForwardingServerSettings { Host = "127.0.0.1", Port = 1514 });
            Assert.Equal(2, forwarding.Items.Count);

            // The page's only CheckEdit is bound to Syslog.Enabled.
            AllControls(page).OfType<CheckEdit>().Single().Checked = true;
            Assert.True(config.Syslog.Enabled);
        }

        [Fact]
        public void JavaRuntimeListShowsEachRuntimeFolderByName()
        {
            string oldJavaPath = Ftp4EloGlobals.JavaPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    // jre-b is made first and gets bin/java.exe, while jre-a has none, so the rows
                    // test both the sorting by name and the text for a missing executable.
                    Directory.CreateDirectory(Path.Combine(folder.Path, "jre-b", "bin"));
                    File.WriteAllText(Path.Combine(folder.Path, "jre-b", "bin", "java.exe"), "");
                    Directory.CreateDirectory(Path.Combine(folder.Path, "jre-a"));
                    Ftp4EloGlobals.JavaPath = folder.Path;

                    var list = new JavaRuntimeListControl();
                    list.RefreshRuntimes();
                    // The grid is the list control's first child, and its data source is the row
                    // list that RefreshRuntimes built.
                    var rows = (List<JavaRuntimeListControl.RuntimeRow>)((GridControl)list.Controls[0]).DataSource;

                    Assert.Equal(new[] { "jre-a", "jre-b" }, rows.Select(r => r.Name));
                    Assert.Equal("[java.exe not found]", rows[0].Java);
                    Assert.Equal(Path.Combine(folder.Path, "jre-b", "bin", "java.exe"), rows[1].Java);
                }
                finally
                {
                    Ftp4EloGlobals.JavaPath = oldJavaPath;
                }
            }
        }
    }
}
