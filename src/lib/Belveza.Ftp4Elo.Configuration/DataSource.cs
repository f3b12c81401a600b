using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A JDBC data source of the import service (data pollers, migration, sync databases). It can
    /// also be published as a JNDI resource (jdbc/&lt;Name&gt;) to ELO's servlet containers.
    /// Changes are announced so an editor shows values the program fills in (e.g. a default URL).
    /// </summary>
    [Serializable]
    public class DataSource : CloningBase<DataSource>, INotifyPropertyChanged
    {
        private string m_name;
        private string m_driverName;
        private string m_jdbcUrl;
        private string m_userName;
        private string m_password;
        private string m_database;
        private string m_servletContainers;
        private string m_quotePrefix;
        private string m_quoteSuffix;
        // The pool settings default to those of Tomcat's connection pool.
        private int m_maxActive = 8;
        private int m_maxIdle = 8;
        private int m_maxWait = -1;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public DataSource()
        {
        }

        public string Name
        {
            get { return m_name; }
            set { Set(ref m_name, value); }
        }

        /// <summary>
        /// The JDBC driver class, e.g. org.postgresql.Driver.
        /// </summary>
        public string DriverName
        {
            get { return m_driverName; }
            set { Set(ref m_driverName, value); }
        }

        public string JdbcUrl
        {
            get { return m_jdbcUrl; }
            set { Set(ref m_jdbcUrl, value); }
        }

        public string UserName
        {
            get { return m_userName; }
            set { Set(ref m_userName, value); }
        }

        public string Password
        {
            get { return m_password; }
            set { Set(ref m_password, value); }
        }

        /// <summary>
        /// The database, when JdbcUrl does not name it.
        /// </summary>
        public string Database
        {
            get { return m_database; }
            set { Set(ref m_database, value); }
        }

        /// <summary>
        /// The servlet container services to publish to, comma separated; see
        /// GetServetContainersServices.
        /// </summary>
        public string ServletContainers
        {
            get { return m_servletContainers; }
            set { Set(ref m_servletContainers, value); }
        }

        public int MaxActive
        {
            get { return m_maxActive; }
            set { Set(ref m_maxActive, value); }
        }

        public int MaxIdle
        {
            get { return m_maxIdle; }
            set { Set(ref m_maxIdle, value); }
        }

        /// <summary>
        /// Milliseconds to wait for a free connection; -1 waits without limit.
        /// </summary>
        public int MaxWait
        {
            get { return m_maxWait; }
            set { Set(ref m_maxWait, value); }
        }

        /// <summary>
        /// The quote put before identifiers in generated SQL (e.g. [ or ").
        /// </summary>
        public string QuotePrefix
        {
            get { return m_quotePrefix; }
            set { Set(ref m_quotePrefix, value); }
        }

        public string QuoteSuffix
        {
            get { return m_quoteSuffix; }
            set { Set(ref m_quoteSuffix, value); }
        }

        /// <summary>
        /// The service names listed in ServletContainers, in their order (duplicates kept). An
        /// entry starting with '-' is a partial name of this machine's ELO services:
        /// "-IX" on host MYHOST stands for "ELO-MYHOST-IX".
        /// </summary>
        public string[] GetServetContainersServices()
        {
            if (string.IsNullOrWhiteSpace(m_servletContainers))
                return new string[0];

            string prefix = "ELO-" + Environment.MachineName.ToUpperInvariant();
            List<string> services = new List<string>();
            foreach (string part in m_servletContainers.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string service = part.Trim();
                if (service.Length == 0)
                    continue;
                services.Add(service.StartsWith("-", StringComparison.Ordinal) ? prefix + service : service);
            }
            return services.ToArray();
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
