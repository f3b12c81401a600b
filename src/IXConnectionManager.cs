/*
 * Keeps one logged-in index server wrapper per server URL in a static pool shared by all callers.
 * GetByRepository builds a connection configuration from a repository and passes it to
 * GetByIXConfig. GetByIXConfig returns the pooled wrapper while its user, password and RunAs still
 * match; otherwise it logs the old wrapper out and logs a new one in. FreeConnections logs out
 * every pooled wrapper and empties the pool.
 */
using System;
using System.Collections.Generic;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    public static class IXConnectionManager
    {
        static IXConnectionManager()
        {
            m_ixConnectionPool = new Dictionary<string, ELOIXWrapper>();
            m_syncObject = new object();
        }

        /// <summary>
        /// Keyed by the index server URL string exactly as given, with no normalisation, so two
        /// spellings of one URL give two separate pooled connections.
        /// </summary>
        private static Dictionary<string, ELOIXWrapper> m_ixConnectionPool;
        private static object m_syncObject;

        public static void FreeConnections()
        {
            foreach (ELOIXWrapper wrapper in m_ixConnectionPool.Values)
            {
                // Logout failures are ignored so one broken connection cannot keep the others from
                // being released.
                try { wrapper.Logout(); } catch (Exception) { }
            }

            m_ixConnectionPool.Clear();
        }

        public static ELOIXWrapper GetByRepository(Repository rep)
        {
            ELOIXConfig c = new ELOIXConfig();
            SysEnvironment env = SysEnvironment.GetInstance();
            // Environment placeholders in URL, user and password are expanded before use, the
            // language is copied unchanged and RunAs is not set here.
            c.IndexServerURL = env.ExpandEnvironment(((RepositoryBase)rep).EndPointURL);
            c.UserName = env.ExpandEnvironment(((RepositoryBase)rep).UserName);
            c.Password = env.ExpandEnvironment(rep.Password);
            c.Language = rep.Language;

            return IXConnectionManager.GetByIXConfig(c);
        }

        public static ELOIXWrapper GetByIXConfig(ELOIXConfig ixConfig)
        {
            string uniqueID = string.Format("{0}", ixConfig.IndexServerURL);

            ELOIXWrapper ixWrapper = null;

            // A null URL also formats to an empty key and ends here.
            if (string.IsNullOrEmpty(uniqueID)) throw new Exception("Index Server URL is empty");

            lock (m_syncObject)
            {
                if (m_ixConnectionPool.ContainsKey(uniqueID))
                {
                    ixWrapper = m_ixConnectionPool[uniqueID];

                    bool reConnect = false;
                    // User name and RunAs compare ignoring case, the password case-sensitively; a
                    // change of language alone keeps the existing connection.
                    if (string.Compare(ixWrapper.Config.UserName, ixConfig.UserName, true) != 0 ||
                        string.Compare(ixWrapper.Config.Password, ixConfig.Password) != 0 ||
                        string.Compare(ixWrapper.Config.RunAs, ixConfig.RunAs, true) != 0)
                    {
                        reConnect = true;
                    }

                    if (reConnect)
                    {
                        m_ixConnectionPool.Remove(uniqueID);
                        try { if (ixWrapper.IsConnected()) ixWrapper.Logout(); } catch (Exception) { }
                        ixWrapper = null;
                    }
                }

                if (ixWrapper == null)
                {
                    ixWrapper = new ELOIXWrapper(ixConfig);

                    // Login runs before Add and inside the lock, so a failed login throws with
                    // nothing pooled for this URL, and any replaced entry has already been removed
                    // above.
                    ixWrapper.Login();

                    m_ixConnectionPool.Add(uniqueID, ixWrapper);
                }
            }
            return ixWrapper;
        }
    }
}
