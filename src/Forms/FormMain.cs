using DevExpress.XtraTreeList;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    /// <summary>
    /// The main window: the ribbon, the navigation tree and the page container, run by the
    /// dashboard. Save & Close writes the server configuration and the JSON config files and
    /// closes the window; Cancel closes it.
    /// </summary>
    public class FormMain : FormRibbon
    {
        private readonly ServerConfig m_config;

        public FormMain(ServerConfig config)
        {
            m_config = config;
            Text = "Ftp4Elo configuration";
            Size = new System.Drawing.Size(1200, 800);

            var tree = new TreeList { Dock = DockStyle.Left, Width = 240, SelectImageList = new ImageList() };
            var container = new Panel { Dock = DockStyle.Fill };
            Controls.Add(tree);
            Controls.Add(container);
            // Docked after the ribbon, the fill panel last.
            tree.BringToFront();
            container.BringToFront();

            var dashboard = new Ftp4EloConfigDashboard { MainForm = this, ContainerControl = container };
            ((Controls.IContextContainer)this).ActiveContextControl = dashboard;
            dashboard.RootNode = tree.AppendNode(new object[] { "Configuration" }, null);
            dashboard.DataSource = config;
            tree.ExpandAll();
            // The root was focused when it was appended, before the dashboard listened; focusing it
            // again shows the basic configuration page.
            tree.FocusedNode = null;
            tree.FocusedNode = dashboard.RootNode;
        }

        protected override bool OnSave()
        {
            m_config.Save();
            Ftp4EloConfigDashboard.ConfigStore.Save();
            Close();
            return true;
        }
    }
}
