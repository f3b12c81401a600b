// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): the connection factory
// and the connection. The "server" is the local JSON repository file the URL names (stubs/Elo).
using System;
using Elo.StandIn;

namespace EloixClient.IndexServer
{
    public class IXConnFactory
    {
        private readonly string m_url;
        private readonly string m_appName;
        private readonly string m_appVersion;

        public IXConnFactory(string url, string appName, string appVersion)
        {
            m_url = url;
            m_appName = appName;
            m_appVersion = appVersion;
        }

        /// <summary>
        /// Logs in. Fails with a WebException when the URL names no repository file (an
        /// unreachable server), and with an AuthenticationException when the user, password or
        /// run-as user is refused.
        /// </summary>
        public IXConnection Create(string userName, string password, string computerName, string runAsUser)
        {
            RepositoryFile file = RepositoryFile.Open(m_url);
            string sessionUser = file.CheckLogin(userName, password, runAsUser);
            return new IXConnection(file, sessionUser);
        }
    }

    public class IXConnection : IDisposable
    {
        private readonly RepositoryFile m_file;
        private readonly IndexServerPort m_ix;
        private bool m_loggedIn;

        internal IXConnection(RepositoryFile file, string userName)
        {
            m_file = file;
            m_ix = new IndexServerPort(this);
            m_loggedIn = true;
            UserName = userName;
        }

        /// <summary>
        /// The index server calls of this session; they fail once the session is logged out.
        /// </summary>
        public IXServicePortIF Ix
        {
            get { return m_ix; }
        }

        internal string UserName { get; }

        internal bool IsLoggedIn
        {
            get { return m_loggedIn; }
        }

        /// <summary>
        /// The repository data, for a session that is still logged in.
        /// </summary>
        internal RepositoryData Data
        {
            get
            {
                if (!m_loggedIn)
                    throw new InvalidOperationException("[ELOIX:2001]The session is logged out.");
                return m_file.Data;
            }
        }

        public void Logout()
        {
            m_loggedIn = false;
        }

        public void Dispose()
        {
            Logout();
        }
    }
}
