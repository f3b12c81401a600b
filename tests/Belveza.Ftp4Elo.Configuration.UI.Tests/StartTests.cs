/*
 * Runs the whole program through ProgramStart.Start on a temp configuration folder and checks the
 * main form end to end. The tests save and restart to see the configuration come back, and walk
 * every tree node to see that each one shows a page. They also call RunJob and ResetJob against
 * StandInHttpService. Items and Node find tool strip items and tree nodes by their text anywhere
 * in the form. Each test restores the static ConfigPath in finally, and the one that changes
 * EnabledFeatures restores that as well.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Ftp4EloHttpService;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Returns the items of every ToolStrip anywhere under the parent; menu strips count too,
        /// since they are ToolStrips.
        /// </summary>
        private static IEnumerable<ToolStripItem> Items(Control parent) =>
            AllControls(parent).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>());

        /// <summary>
        /// Returns the first node with the caption, searched depth first through all levels; throws
        /// if none matches.
        /// </summary>
        private static TreeListNode Node(FormMain main, string caption) =>
            AllNodes(AllControls(main).OfType<TreeList>().Single().Nodes.Cast<TreeListNode>()).First(n => n.GetDisplayText(0) == caption);

        [Fact]
        public void SaveWritesTheConfigurationAndANewStartShowsIt()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        // A fresh folder starts with the default tree and shows the basic
                        // configuration page.
                        Assert.Contains(Node(main, "Configuration").Nodes.Cast<TreeListNode>(), n => n.GetDisplayText(0) == "Repositories");
                        Assert.Contains(AllControls(main), c => c is BasicConfigControl && c.Visible);

                        ServerConfig.GetInstance().HttpServer.Port = 8181;
                        // There are two changes for the two stores: the port goes to server.xml
                        // and the environment parameter goes to the JSON store.
                        Ftp4EloConfigDashboard.ConfigStore.Query<SysEnvironment>().Parameters.Add(new SysEnvironmentParameter { Name = "STAGE", Value = "test" });
                        // The item text doubles the ampersand so that it shows literally; the
                        // replace turns it back into the caption.
                        Items(main).First(i => i.Text.Replace("&&", "&") == "Save & Close").PerformClick();
                    }
                    // Reads server.xml directly, apart from the program, after Save & Close and
                    // the form's dispose.
                    Assert.Equal(8181, ServerConfig.Load(folder.File("server.xml")).HttpServer.Port);

                    // A second start drops the statics, so what shows here was read back from the
                    // folder.
                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        var tree = AllControls(main).OfType<TreeList>().Single();
                        tree.FocusedNode = Node(main, "Web server");
                        // The port must show as text in a visible editor of the Web server page.
                        Assert.Contains(AllControls(main), c => c is HttpServerControl && AllControls(c).Any(e => e.Visible && e.Text == "8181"));
                        tree.FocusedNode = Node(main, "Environment");
                        var environment = (ColumnView)AllControls(main).OfType<SysEnvironmentControl>().Single().Controls.OfType<GridControl>().Single().MainView;
                        Assert.Equal("STAGE", environment.GetRowCellValue(0, "Name"));
                    }
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        [Fact]
        public void EveryTreeNodeShowsItsPageWithTheLicensedFeatures()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            var oldFeatures = Ftp4EloConfigDashboard.EnabledFeatures;
            using (var folder = new TestFolder())
            {
                try
                {
                    Ftp4EloConfigDashboard.EnabledFeatures = FeatureList.All;
                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        var tree = AllControls(main).OfType<TreeList>().Single();
                        // Pages go into the one panel that is docked Fill directly on the main
                        // form.
                        var container = (Panel)AllControls(main).Single(c => c is Panel && c.Dock == DockStyle.Fill && c.Parent == main);
                        var nodes = AllNodes(tree.Nodes.Cast<TreeListNode>()).Select(n => n.GetDisplayText(0)).ToList();
                        Assert.Contains("Printer emulation", nodes);
                        Assert.Contains("Scheduled tasks", nodes);
                        var shown = new List<string>();
                        var pages = new HashSet<Control>();
                        foreach (var node in AllNodes(tree.Nodes.Cast<TreeListNode>()).ToList())
                        {
                            tree.FocusedNode = node;
                            Application.DoEvents();
                            // A node counts only if it leaves a single page in the panel that no
                            // earlier node showed; a node that shows nothing, or keeps the
                            // previous page, is not counted.
                            if (container.Controls.Count == 1 && pages.Add(container.Controls[0]))
                                shown.Add(node.GetDisplayText(0));
                        }
                        // These only group their lists.
                        var groups = new[] { "Security", "Monitoring", "Side-Bar" };
                        // The comparison keeps order, so every non-group node, in tree order, must
                        // have shown a page of its own.
                        Assert.Equal(nodes.Except(groups), shown.Except(groups));
                    }
                }
                finally
                {
                    Ftp4EloConfigDashboard.EnabledFeatures = oldFeatures;
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        [Fact]
        public void RunJobAnswersTheServicesStatusForAKnownAndAnUnknownJob()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            using (var service = new StandInHttpService(0, new[] { "inbox" }, folder.Path).Start())
            {
                try
                {
                    Ftp4EloConfigDashboard.ConfigPath = folder.Path;
                    Ftp4EloConfigDashboard.HostName = "127.0.0.1";
                    ServerConfig.GetInstance().HttpServer.Port = service.Port;

                    // The service knows only the job inbox, so inbox answers OK and nope answers
                    // NotFound; ResetJob on inbox answers OK too.
                    Assert.Equal(HttpStatusCode.OK, Ftp4EloConfigDashboard.RunJob("inbox").StatusCode);
                    Assert.Equal(HttpStatusCode.NotFound, Ftp4EloConfigDashboard.RunJob("nope").StatusCode);
                    Assert.Equal(HttpStatusCode.OK, Ftp4EloConfigDashboard.ResetJob("inbox").StatusCode);
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }
    }
}
