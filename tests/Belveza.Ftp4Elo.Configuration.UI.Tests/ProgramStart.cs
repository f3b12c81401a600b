using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    internal static class ProgramStart
    {
        /// <summary>
        /// What the start does, in a fresh process: the folder's server.xml and JSON store are read
        /// anew (the statics of an earlier start in this test process are dropped).
        /// </summary>
        public static FormMain Start(string folder)
        {
            Ftp4EloConfigDashboard.ConfigPath = folder;
            typeof(Ftp4EloConfigDashboard).GetField("m_configStore", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(ServerConfig).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ((System.Collections.IDictionary)typeof(Ftp4EloConfigDashboard).GetField("m_jsonListControls", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Ftp4EloConfigDashboard.Init();
            var main = new FormMain(ServerConfig.GetInstance());
            main.Show();
            return main;
        }

        /// <summary>
        /// The page that the tree node with the caption shows, as a click on the node shows it.
        /// </summary>
        public static T ShowPage<T>(FormMain main, string node) where T : Control
        {
            var tree = UserPlay.AllControls(main).OfType<TreeList>().Single();
            tree.FocusedNode = UserPlay.AllNodes(tree.Nodes.Cast<TreeListNode>()).First(n => n.GetDisplayText(0) == node);
            return UserPlay.AllControls(main).OfType<T>().Single(c => c.Visible);
        }
    }
}
