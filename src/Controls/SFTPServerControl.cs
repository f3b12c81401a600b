namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using DevExpress.XtraLayout;

    /// <summary>
    /// Settings page of the SftpServer part of a ServerConfig. The editors are built from the
    /// settings object's properties and bound to it, so an edit goes straight into the
    /// configuration.
    /// </summary>
    public class SFTPServerControl : TaggedUserControl, IDataSourceControl
    {
        private object m_dataSource = null;
        private LayoutControl m_layoutControl = null;

        public SFTPServerControl()
        {
            this.Caption = "SFTP server";
            this.Description = this.Caption;
            this.Text = this.Caption;
            this.Name = "SFTPServerControl";
        }

        /// <summary>
        /// Expects a ServerConfig; each assignment builds the page anew for its SftpServer settings.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                ServerConfig config = value as ServerConfig;
                SettingsPageBuilder.Build(this, ref m_layoutControl, config == null ? null : config.SftpServer, "SFTP server");
            }
        }
    }
}
