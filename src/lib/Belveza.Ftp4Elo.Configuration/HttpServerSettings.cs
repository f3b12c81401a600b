/*
 * Keeps the embedded web server's settings as fields with preset values, each read and written
 * through a property. Every setter passes its backing field by reference to SetValue of the
 * NotifyingSettings base, so each change of a setting goes through that one method.
 * HttpServerEngine picks the engine that runs the server. The plain HTTP, SSL and proxy connectors
 * each have their own port and their own switch, next to the server-wide Enabled switch.
 */
using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The engine that runs the service's web server.
    /// </summary>
    public enum HttpServerEngine
    {
        /// <summary>
        /// Basic is the first member, so it has the value 0 and is what default(HttpServerEngine)
        /// gives; m_serverEngine also starts with it.
        /// </summary>
        Basic,
        Tomcat
    }

    /// <summary>
    /// Settings of the service's embedded web server (remote control, web apps and interfaces),
    /// edited on the "Web server" page.
    /// </summary>
    [Serializable]
    public class HttpServerSettings : NotifyingSettings
    {
        #region Private data members

        /// <summary>
        /// A new instance has the server switched off. Of the connectors only plain HTTP is on by
        /// default, on port 8080, while SSL is preset to port 8443 but switched off.
        /// </summary>
        private bool m_enabled = false;
        private int m_port = 8080;
        private string m_serverPort = null;
        private string m_userName = null;
        private string m_password = null;
        private HttpServerEngine m_serverEngine = HttpServerEngine.Basic;
        private bool m_httpConnectorEnabled = true;
        private int m_sslPort = 8443;
        private bool m_sslConnectorEnabled = false;
        /// <summary>
        /// The key store, trust store and their passwords start null, so they hold a value only
        /// once set.
        /// </summary>
        private string m_keyStoreFile = null;
        private string m_keyStorePassword = null;
        private string m_trustStoreFile = null;
        private string m_trustStorePassword = null;
        /// <summary>
        /// The proxy connector starts switched off, with port 0 and no name.
        /// </summary>
        private int m_proxyPort = 0;
        private string m_proxyName = null;
        private bool m_proxyConnectorEnabled = false;
        private string m_webAppsDir = null;
        /// <summary>
        /// The interfaces the server can offer, from the transfer directories to the SOAP/REST
        /// service, all start switched off.
        /// </summary>
        private bool m_enableTransferDirectories = false;
        private bool m_enableSimpleDateGateway = false;
        private bool m_enableSapIdxConnector = false;
        private bool m_enableSoapRestService = false;

        #endregion

        #region Public properties

        public bool Enabled
        {
            get { return m_enabled; }
            // The field is handed to SetValue by ref, so the base writes it. Assigning m_enabled
            // or any other field directly would skip SetValue and whatever it does on a change.
            set { SetValue(ref m_enabled, value); }
        }

        /// <summary>
        /// HTTP port; the remote control (run/reset job) and the start page are reached on it.
        /// </summary>
        public int Port
        {
            get { return m_port; }
            set { SetValue(ref m_port, value); }
        }

        /// <summary>
        /// The server root folder (the page's "Server root"; the name is the one the page binds).
        /// </summary>
        public string ServerPort
        {
            get { return m_serverPort; }
            set { SetValue(ref m_serverPort, value); }
        }

        public string UserName
        {
            get { return m_userName; }
            set { SetValue(ref m_userName, value); }
        }

        public string Password
        {
            get { return m_password; }
            set { SetValue(ref m_password, value); }
        }

        public HttpServerEngine ServerEngine
        {
            get { return m_serverEngine; }
            set { SetValue(ref m_serverEngine, value); }
        }

        /// <summary>
        /// This switch is separate from Enabled and starts true even though Enabled starts false,
        /// so the two hold different values on a new instance.
        /// </summary>
        public bool HTTPConnectorEnabled
        {
            get { return m_httpConnectorEnabled; }
            set { SetValue(ref m_httpConnectorEnabled, value); }
        }

        public int SSLPort
        {
            get { return m_sslPort; }
            set { SetValue(ref m_sslPort, value); }
        }

        /// <summary>
        /// SSLConnectorEnabled and SSLPort are set independently; changing the port does not switch
        /// the connector on.
        /// </summary>
        public bool SSLConnectorEnabled
        {
            get { return m_sslConnectorEnabled; }
            set { SetValue(ref m_sslConnectorEnabled, value); }
        }

        public string KeyStoreFile
        {
            get { return m_keyStoreFile; }
            set { SetValue(ref m_keyStoreFile, value); }
        }

        public string KeyStorePassword
        {
            get { return m_keyStorePassword; }
            set { SetValue(ref m_keyStorePassword, value); }
        }

        public string TrustStoreFile
        {
            get { return m_trustStoreFile; }
            set { SetValue(ref m_trustStoreFile, value); }
        }

        public string TrustStorePassword
        {
            get { return m_trustStorePassword; }
            set { SetValue(ref m_trustStorePassword, value); }
        }

        public int ProxyPort
        {
            get { return m_proxyPort; }
            set { SetValue(ref m_proxyPort, value); }
        }

        public string ProxyName
        {
            get { return m_proxyName; }
            set { SetValue(ref m_proxyName, value); }
        }

        /// <summary>
        /// ProxyConnectorEnabled is set independently of ProxyPort and ProxyName, so switching it
        /// on leaves the port at 0 until one is set.
        /// </summary>
        public bool ProxyConnectorEnabled
        {
            get { return m_proxyConnectorEnabled; }
            set { SetValue(ref m_proxyConnectorEnabled, value); }
        }

        public string WebAppsDir
        {
            get { return m_webAppsDir; }
            set { SetValue(ref m_webAppsDir, value); }
        }

        public bool EnableTransferDirectories
        {
            get { return m_enableTransferDirectories; }
            set { SetValue(ref m_enableTransferDirectories, value); }
        }

        /// <summary>
        /// The data gateway interface (the name is the one the page binds).
        /// </summary>
        public bool EnableSimpleDateGateway
        {
            get { return m_enableSimpleDateGateway; }
            set { SetValue(ref m_enableSimpleDateGateway, value); }
        }

        public bool EnableSapIdxConnector
        {
            get { return m_enableSapIdxConnector; }
            set { SetValue(ref m_enableSapIdxConnector, value); }
        }

        /// <summary>
        /// The last interface switch; like the three above it, it starts false and changes only
        /// through SetValue.
        /// </summary>
        public bool EnableSoapRestService
        {
            get { return m_enableSoapRestService; }
            set { SetValue(ref m_enableSoapRestService, value); }
        }

        #endregion
    }
}
