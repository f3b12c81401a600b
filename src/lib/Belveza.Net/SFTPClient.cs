using System;
using System.Collections.Generic;
using System.IO;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Belveza.Net
{
    /// <summary>
    /// An SFTP session to the server of an SFTPSettings (SSH.NET underneath). The server's host key
    /// is accepted as it is.
    /// </summary>
    public class SFTPClient : IDisposable
    {
        private readonly SFTPSettings m_settings;
        private SftpClient m_client = null;
        private string m_homeDirectory = null;

        public SFTPClient(SFTPSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            m_settings = settings;
        }

        /// <summary>
        /// Logs in and, when ServerURL names a folder, changes into it, so a missing folder fails
        /// here. Does nothing while connected.
        /// </summary>
        public void OpenConnection()
        {
            if (m_client != null && m_client.IsConnected) return;

            closeConnection();

            List<AuthenticationMethod> methods = new List<AuthenticationMethod>();

            if (m_settings.PrivateKeyFileBytes != null && m_settings.PrivateKeyFileBytes.Length > 0)
            {
                methods.Add(new PrivateKeyAuthenticationMethod(m_settings.UserName, loadPrivateKey()));
            }

            if (!string.IsNullOrEmpty(m_settings.Password))
            {
                methods.Add(new PasswordAuthenticationMethod(m_settings.UserName, m_settings.Password));
            }

            if (methods.Count == 0) throw new InvalidOperationException("Neither a password nor a private key is set.");

            ConnectionInfo info = new ConnectionInfo(m_settings.Host, m_settings.Port, m_settings.UserName, methods.ToArray());
            SftpClient client = new SftpClient(info);

            try
            {
                client.Connect();
                m_homeDirectory = client.WorkingDirectory;

                string folder = m_settings.Folder;
                if (folder.Length > 0) client.ChangeDirectory(folder);
            }
            catch
            {
                client.Dispose();
                throw;
            }

            m_client = client;
        }

        /// <summary>
        /// The open session (for SSHTools).
        /// </summary>
        internal SftpClient Client
        {
            get
            {
                if (m_client == null || !m_client.IsConnected) throw new InvalidOperationException("The connection is not open.");

                return m_client;
            }
        }

        /// <summary>
        /// The folder the session started in: the login's home on SFTP servers.
        /// </summary>
        internal string HomeDirectory
        {
            get { return m_homeDirectory; }
        }

        private PrivateKeyFile loadPrivateKey()
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(m_settings.PrivateKeyFileBytes))
                {
                    return new PrivateKeyFile(stream);
                }
            }
            catch (SshPassPhraseNullOrEmptyException)
            {
                // A protected key: the password is its passphrase, as when the key was imported.
                using (MemoryStream stream = new MemoryStream(m_settings.PrivateKeyFileBytes))
                {
                    return new PrivateKeyFile(stream, m_settings.Password);
                }
            }
        }

        private void closeConnection()
        {
            if (m_client != null)
            {
                try
                {
                    if (m_client.IsConnected) m_client.Disconnect();
                }
                finally
                {
                    m_client.Dispose();
                    m_client = null;
                }
            }
        }

        public void Dispose()
        {
            closeConnection();
        }
    }
}
