using System;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The JDBC data sources of the ServerConfig; actions refer to them by Name.
    /// </summary>
    [Serializable]
    public class DataSourceCollection : ServerConfigCollection<DataSource>
    {
        /// <summary>
        /// The data source of that name (ignoring case), or null.
        /// </summary>
        public DataSource GetByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            return this.FirstOrDefault(i => i != null && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
