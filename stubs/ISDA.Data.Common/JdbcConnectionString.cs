// Stand-in for the outside library ISDA.Data.Common: reads a JDBC URL of the PostgreSQL, MariaDB
// or MySQL driver into a DataSource.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ISDA.Data.Common
{
    /// <summary>
    /// A JDBC URL: jdbc:postgresql://host[:port][/database][?key=value&amp;...] (also
    /// jdbc:postgresql:database), jdbc:mariadb://... and jdbc:mysql://... Several hosts may be
    /// given separated by commas. The parameters user, password, ssl/sslmode/useSSL, connectTimeout
    /// and (PostgreSQL) currentSchema are taken over; others are ignored.
    /// </summary>
    public class JdbcConnectionString
    {
        private readonly string m_url;
        private readonly DataSourceProvider m_provider;
        private readonly string m_server;
        private readonly int m_port;
        private readonly string m_database;
        private readonly Dictionary<string, string> m_parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public JdbcConnectionString(string jdbcUrl)
        {
            if (string.IsNullOrWhiteSpace(jdbcUrl)) throw new ArgumentException("The JDBC URL is empty.");

            m_url = jdbcUrl.Trim();

            if (!m_url.StartsWith("jdbc:", StringComparison.OrdinalIgnoreCase)) throw new FormatException("Not a JDBC URL (jdbc:...): " + m_url);

            string rest = m_url.Substring(5);
            int colon = rest.IndexOf(':');
            if (colon <= 0) throw new FormatException("The JDBC URL names no driver: " + m_url);

            string driver = rest.Substring(0, colon).ToLowerInvariant();
            rest = rest.Substring(colon + 1);

            switch (driver)
            {
                case "postgresql":
                    m_provider = DataSourceProvider.PostgreSql;
                    break;
                case "mariadb":
                case "mysql":
                    m_provider = DataSourceProvider.MySql;
                    break;
                default:
                    throw new NotSupportedException("No .NET provider for JDBC URLs of the driver '" + driver + "' (supported: postgresql, mariadb, mysql).");
            }

            int question = rest.IndexOf('?');
            if (question >= 0)
            {
                foreach (string pair in rest.Substring(question + 1).Split(new[] { '&', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
                    m_parameters[key] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1));
                }
                rest = rest.Substring(0, question);
            }

            if (rest.StartsWith("//", StringComparison.Ordinal))
            {
                rest = rest.Substring(2);
                int slash = rest.IndexOf('/');
                string hosts = slash < 0 ? rest : rest.Substring(0, slash);
                m_database = slash < 0 ? null : Uri.UnescapeDataString(rest.Substring(slash + 1));

                parseHosts(hosts, out m_server, out m_port);
            }
            else
            {
                // jdbc:postgresql:database and jdbc:postgresql:/ mean the local server.
                m_server = "localhost";
                m_port = 0;
                m_database = Uri.UnescapeDataString(rest.TrimStart('/'));
            }

            if (string.IsNullOrEmpty(m_database)) m_database = null;
        }

        /// <summary>
        /// A new DataSource with the server, database, login and settings of the URL.
        /// </summary>
        public DataSource ToDataSource()
        {
            DataSource ds = new DataSource(m_provider, m_server, m_port);
            ds.DatabaseName = m_database;

            string value;
            if (m_parameters.TryGetValue("user", out value)) ds.UserName = value;
            if (m_parameters.TryGetValue("password", out value)) ds.Password = value;

            if (m_provider == DataSourceProvider.PostgreSql)
            {
                if (m_parameters.TryGetValue("sslmode", out value)) ds.Options["SSL Mode"] = postgresSslMode(value);
                else if (m_parameters.TryGetValue("ssl", out value) && isTrue(value)) ds.Options["SSL Mode"] = "Require";
                // pgJDBC counts connectTimeout in seconds.
                if (m_parameters.TryGetValue("connectTimeout", out value)) ds.Options["Timeout"] = seconds(value, 1);
                if (m_parameters.TryGetValue("currentSchema", out value)) ds.Options["Search Path"] = value;
            }
            else
            {
                if (m_parameters.TryGetValue("sslMode", out value)) ds.Options["SslMode"] = mySqlSslMode(value);
                else if (m_parameters.TryGetValue("useSSL", out value) || m_parameters.TryGetValue("useSsl", out value)) ds.Options["SslMode"] = isTrue(value) ? "Required" : "None";
                // MariaDB/MySQL Connector/J count connectTimeout in milliseconds.
                if (m_parameters.TryGetValue("connectTimeout", out value)) ds.Options["Connection Timeout"] = seconds(value, 1000);
            }

            return ds;
        }

        public override string ToString()
        {
            return m_url;
        }

        private static void parseHosts(string hosts, out string server, out int port)
        {
            List<string> names = new List<string>();
            port = 0;

            foreach (string host in hosts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = host;
                string portText = null;

                if (host.StartsWith("[", StringComparison.Ordinal))
                {
                    // [IPv6 address]:port
                    int close = host.IndexOf(']');
                    if (close < 0) throw new FormatException("Invalid host in JDBC URL: " + host);
                    name = host.Substring(1, close - 1);
                    if (close + 1 < host.Length && host[close + 1] == ':') portText = host.Substring(close + 2);
                }
                else
                {
                    int colon = host.LastIndexOf(':');
                    if (colon >= 0)
                    {
                        name = host.Substring(0, colon);
                        portText = host.Substring(colon + 1);
                    }
                }

                if (!string.IsNullOrEmpty(portText))
                {
                    int value;
                    if (!int.TryParse(portText, NumberStyles.None, CultureInfo.InvariantCulture, out value) || value <= 0 || value > 65535)
                    {
                        throw new FormatException("Invalid port in JDBC URL: " + portText);
                    }
                    // The providers take one port for all hosts: the first one given.
                    if (port == 0) port = value;
                }

                names.Add(name);
            }

            if (names.Count == 0) names.Add("localhost");

            server = string.Join(",", names);
        }

        private static bool isTrue(string value)
        {
            return value.Length == 0 || string.Compare(value, "true", StringComparison.OrdinalIgnoreCase) == 0;
        }

        private static string seconds(string value, int unitsPerSecond)
        {
            int number;
            if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out number)) throw new FormatException("Invalid connectTimeout in JDBC URL: " + value);

            return ((number + unitsPerSecond - 1) / unitsPerSecond).ToString(CultureInfo.InvariantCulture);
        }

        private static string postgresSslMode(string value)
        {
            switch (value.ToLowerInvariant())
            {
                case "disable": return "Disable";
                case "allow": return "Allow";
                case "prefer": return "Prefer";
                case "require": return "Require";
                case "verify-ca": return "VerifyCA";
                case "verify-full": return "VerifyFull";
                default: throw new FormatException("Invalid sslmode in JDBC URL: " + value);
            }
        }

        private static string mySqlSslMode(string value)
        {
            switch (value.ToLowerInvariant())
            {
                case "disable":
                case "disabled": return "None";
                case "trust":
                case "preferred": return "Preferred";
                case "required": return "Required";
                case "verify-ca":
                case "verify_ca": return "VerifyCA";
                case "verify-full":
                case "verify_identity": return "VerifyFull";
                default: throw new FormatException("Invalid sslMode in JDBC URL: " + value);
            }
        }
    }
}
