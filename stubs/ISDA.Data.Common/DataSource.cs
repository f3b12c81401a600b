// Stand-in for the outside library ISDA.Data.Common: a database to connect to, as
// JdbcConnectionString.ToDataSource makes it and ConnectionBuilder.Build opens it.
using System;
using System.Collections.Generic;

namespace ISDA.Data.Common
{
    /// <summary>
    /// The database engines a DataSource can name.
    /// </summary>
    internal enum DataSourceProvider
    {
        PostgreSql,
        MySql
    }

    /// <summary>
    /// Server, database and login of one database. Callers copy the settings of their own data
    /// source over the ones read from the JDBC URL, and those may be blank: a null or empty
    /// DatabaseName, UserName or Password keeps the value the URL gave.
    /// </summary>
    public class DataSource
    {
        private string m_databaseName = null;
        private string m_userName = null;
        private string m_password = null;
        private readonly Dictionary<string, string> m_options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal DataSource(DataSourceProvider provider, string server, int port)
        {
            Provider = provider;
            Server = server;
            Port = port;
        }

        public string DatabaseName
        {
            get { return m_databaseName; }
            set { if (!string.IsNullOrEmpty(value)) m_databaseName = value; }
        }

        public string UserName
        {
            get { return m_userName; }
            set { if (!string.IsNullOrEmpty(value)) m_userName = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { if (!string.IsNullOrEmpty(value)) m_password = value; }
        }

        internal DataSourceProvider Provider { get; private set; }

        /// <summary>
        /// Host name or address; several hosts are separated by commas.
        /// </summary>
        internal string Server { get; private set; }

        /// <summary>
        /// 0 for the engine's default port.
        /// </summary>
        internal int Port { get; private set; }

        /// <summary>
        /// Further connection settings under the provider's connection-string keywords.
        /// </summary>
        internal Dictionary<string, string> Options
        {
            get { return m_options; }
        }

        public override string ToString()
        {
            string scheme = Provider == DataSourceProvider.PostgreSql ? "postgresql" : "mysql";
            string port = Port > 0 ? ":" + Port : string.Empty;

            return scheme + "://" + Server + port + "/" + DatabaseName;
        }
    }

    /// <summary>
    /// A list of data sources (the query editor's DataSourceList).
    /// </summary>
    public class DataSourceList : List<DataSource>
    {
    }
}
