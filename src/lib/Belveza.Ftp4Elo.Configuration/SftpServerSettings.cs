using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Settings of the service's embedded SFTP server, through which clients drop files into the
    /// import folders over SSH; edited on the "SFTP server" page.
    /// </summary>
    [Serializable]
    public class SftpServerSettings : NotifyingSettings
    {
        #region Private data members

        private bool m_enabled = false;
        private int m_port = 22;
        private string m_rootDir = null;
        private string m_hostKeyFile = null;
        private string m_userName = null;
        private string m_password = null;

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
        /// The folder the SFTP clients see as their root.
        /// </summary>
        public string RootDir
        {
            get { return m_rootDir; }
            set { SetValue(ref m_rootDir, value); }
        }

        /// <summary>
        /// The private key file that identifies the server to its clients.
        /// </summary>
        public string HostKeyFile
        {
            get { return m_hostKeyFile; }
            set { SetValue(ref m_hostKeyFile, value); }
        }

        public string UserName
        {
            get { return m_userName; }
            set { SetValue(ref m_userName, value); }
        }

        [PasswordPropertyText(true)]
        public string Password
        {
            get { return m_password; }
            set { SetValue(ref m_password, value); }
        }

        #endregion
    }
}
