using System;
using System.Collections.Generic;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The answer of a data service query: the values it returned by key, and the address that
    /// was queried (without the credentials, which travel in headers).
    /// </summary>
    public class DataServiceResult
    {
        private readonly Dictionary<string, string> m_keys;

        public DataServiceResult(string queryUrl, Dictionary<string, string> keys)
        {
            QueryUrl = queryUrl;
            m_keys = keys ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string QueryUrl { get; private set; }

        public Dictionary<string, string> Keys
        {
            get { return m_keys; }
        }
    }
}
