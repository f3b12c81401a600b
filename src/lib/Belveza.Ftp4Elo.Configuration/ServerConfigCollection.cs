using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A list section of the ServerConfig (repositories, data sources, ports...). The grids edit it
    /// directly; its owner is set when the ServerConfig is created or loaded, so a change through
    /// a list can mark that configuration dirty.
    /// </summary>
    [Serializable]
    public class ServerConfigCollection<T> : BindingList<T>, IAssociatedServerConfig
    {
        [NonSerialized]
        private ServerConfig m_serverConfig;

        public ServerConfig GetServerConfig()
        {
            return m_serverConfig;
        }

        internal void SetServerConfig(ServerConfig serverConfig)
        {
            m_serverConfig = serverConfig;
        }
    }
}
