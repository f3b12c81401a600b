namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System.Windows.Forms;
    using Belveza.Forms.ControlBuilder;
    using DevExpress.XtraLayout;

    /// <summary>
    /// Settings page of the FtpServer part of a ServerConfig. The editors are built from the
    /// settings object's properties and bound to it, so an edit goes straight into the
    /// configuration.
    /// </summary>
    public class FTPServerControl : TaggedUserControl, IDataSourceControl
    {
        private object m_dataSource = null;
        private LayoutControl m_layoutControl = null;

        public FTPServerControl()
        {
            this.Caption = "FTP server";
            this.Description = this.Caption;
            this.Text = this.Caption;
            this.Name = "FTPServerControl";
        }

        /// <summary>
        /// Expects a ServerConfig; each assignment builds the page anew for its FtpServer settings.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                ServerConfig config = value as ServerConfig;
                SettingsPageBuilder.Build(this, ref m_layoutControl, config == null ? null : config.FtpServer, "FTP server");
            }
        }
    }

    /// <summary>
    /// Builds the settings pages of the FTP and SFTP servers: a layout with one bound editor per
    /// property of the settings object.
    /// </summary>
    internal static class SettingsPageBuilder
    {
        public static void Build(Control host, ref LayoutControl layoutControl, object settings, string groupText)
        {
            if (layoutControl != null)
            {
                host.Controls.Remove(layoutControl);
                layoutControl.Dispose();
                layoutControl = null;
            }
            if (settings == null)
                return;

            layoutControl = new LayoutControl();
            layoutControl.Dock = DockStyle.Fill;
            LayoutControlGroup group = layoutControl.AddGroup(groupText);
            new WinFormsControlBuilder().InstallEditors(group, settings, true, EditorLabelLocation.Default);
            host.Controls.Add(layoutControl);
        }
    }
}
