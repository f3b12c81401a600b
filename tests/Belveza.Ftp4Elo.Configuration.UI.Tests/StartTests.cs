using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraTreeList;
using Ftp4EloHttpService;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class StartTests
    {
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        private static IEnumerable<ToolStripItem> Items(Control parent) =>
            AllControls(parent).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>());

        [Fact]
        public void MainWindowShowsTheTreeAndTheBasicPageAndSaveWritesTheConfiguration()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    Ftp4EloConfigDashboard.ConfigPath = folder.Path;
                    Ftp4EloConfigDashboard.Init();
                    var config = ServerConfig.GetInstance();
                    using (var main = new FormMain(config))
                    {
                        main.Show();
                        var root = AllControls(main).OfType<TreeList>().Single().Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().First();
                        var pages = root.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetDisplayText(0)).ToList();
                        Assert.Contains("Repositories", pages);
                        Assert.Contains("Import jobs", pages);
                        Assert.Contains(AllControls(main), c => c is BasicConfigControl && c.Visible);

                        config.HttpServer.Port = 8181;
                        Items(main).First(i => i.Text.Replace("&&", "&") == "Save & Close").PerformClick();
                    }
                    Assert.Equal(8181, ServerConfig.Load(folder.File("server.xml")).HttpServer.Port);
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        private static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> AllNodes(IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()))
                    yield return child;
            }
        }

        [Fact]
        public void EveryTreeNodeShowsItsPage()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    Ftp4EloConfigDashboard.ConfigPath = folder.Path;
                    Ftp4EloConfigDashboard.Init();
                    using (var main = new FormMain(ServerConfig.GetInstance()))
                    {
                        main.Show();
                        var tree = AllControls(main).OfType<TreeList>().Single();
                        var container = (Panel)AllControls(main).Single(c => c is Panel && c.Dock == DockStyle.Fill && c.Parent == main);
                        var shown = new List<string>();
                        var pages = new HashSet<Control>();
                        foreach (var node in AllNodes(tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()).ToList())
                        {
                            tree.FocusedNode = node;
                            Application.DoEvents();
                            if (container.Controls.Count == 1 && pages.Add(container.Controls[0]))
                                shown.Add(node.GetDisplayText(0));
                        }
                        // "Security" only groups its lists.
                        Assert.Equal(AllNodes(tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()).Select(n => n.GetDisplayText(0)).Where(n => n != "Security"), shown.Where(n => n != "Security"));
                    }
                }
                finally
                {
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
