// Stand-in for the outside library ISDA.Data.Common: opens an ADO.NET connection to a DataSource,
// through Npgsql for PostgreSQL and MySqlConnector for MariaDB/MySQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;
using Npgsql;

namespace ISDA.Data.Common
{
    public static class ConnectionBuilder
    {
        /// <summary>
        /// A connection to the data source, opened when open is set (a failed open throws the
        /// provider's exception with the server's message).
        /// </summary>
        public static IDbConnection Build(DataSource dataSource, bool open)
        {
            if (dataSource == null) throw new ArgumentNullException(nameof(dataSource));

            DbConnection connection;

            if (dataSource.Provider == DataSourceProvider.PostgreSql)
            {
                NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
                builder.Host = dataSource.Server;
                if (dataSource.Port > 0) builder.Port = dataSource.Port;
                if (dataSource.DatabaseName != null) builder.Database = dataSource.DatabaseName;
                if (dataSource.UserName != null) builder.Username = dataSource.UserName;
                if (dataSource.Password != null) builder.Password = dataSource.Password;
                foreach (KeyValuePair<string, string> option in dataSource.Options) builder[option.Key] = option.Value;

                connection = new NpgsqlConnection(builder.ConnectionString);
            }
            else
            {
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
                builder.Server = dataSource.Server;
                if (dataSource.Port > 0) builder.Port = (uint)dataSource.Port;
                if (dataSource.DatabaseName != null) builder.Database = dataSource.DatabaseName;
                if (dataSource.UserName != null) builder.UserID = dataSource.UserName;
                if (dataSource.Password != null) builder.Password = dataSource.Password;
                foreach (KeyValuePair<string, string> option in dataSource.Options) builder[option.Key] = option.Value;

                connection = new MySqlConnection(builder.ConnectionString);
            }

            if (open)
            {
                try
                {
                    connection.Open();
                }
                catch
                {
                    connection.Dispose();
                    throw;
                }
            }

            return connection;
        }
    }
}
