using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Settings of the service's embedded FTP server, through which clients drop files into the
    /// import folders; edited on the "FTP server" page.
    /// </summary>
    [Serializable]
    public class FtpServerSettings : NotifyingSettings
    {
        #region Private data members

        private bool m_enabled = false;
        private int m_port = 21;
        private string m_rootDir = null;
        private string m_passiveIP = null;
        private string m_passivePorts = null;
        private int m_maxConnections = 10;

        #endregion

        #region Public properties

        public bool Enabled
        {
            get { return m_enabled; }
            set { SetValue(ref m_enabled, value); }
        }

        public int Port
        {
            get { return m_port; }
            set { SetValue(ref m_port, value); }
        }

        /// <summary>
        /// The folder the FTP clients see as their root.
        /// </summary>
        public string RootDir
        {
            get { return m_rootDir; }
            set { SetValue(ref m_rootDir, value); }
        }

        /// <summary>
        /// The address announced to clients in passive mode; empty means the local address.
        /// </summary>
        public string PassiveIP
        {
            get { return m_passiveIP; }
            set { SetValue(ref m_passiveIP, value); }
        }

        /// <summary>
        /// The port range for passive data connections, e.g. "50000-50100"; empty means any free port.
        /// </summary>
        public string PassivePorts
        {
            get { return m_passivePorts; }
            set { SetValue(ref m_passivePorts, value); }
        }

        public int MaxConnections
        {
            get { return m_maxConnections; }
            set { SetValue(ref m_maxConnections, value); }
        }

        #endregion
    }
}
