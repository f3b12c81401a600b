/*
 * Holds the monitoring alerts and sources as two collections and tells listeners when either
 * collection is replaced. The setters turn null into a new empty collection and raise
 * PropertyChanged only for a different collection. Changes made inside a collection are not raised
 * by this class.
 */
using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration.Monitoring
{
    /// <summary>
    /// The monitoring section of the server configuration: the sources the service watches and the
    /// alerts it sends.
    /// </summary>
    [Serializable]
    public class MonitoringConfig : INotifyPropertyChanged
    {
        private ServerConfigCollection<MonitoringAlert> m_alerts = new ServerConfigCollection<MonitoringAlert>();
        private ServerConfigCollection<MonitoringSource> m_sources = new ServerConfigCollection<MonitoringSource>();

        /// <summary>
        /// Keeps the handlers out of binary serialization, which would otherwise try to serialize
        /// the subscribers along with the configuration.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public ServerConfigCollection<MonitoringAlert> Alerts
        {
            get { return m_alerts; }
            set
            {
                value = value ?? new ServerConfigCollection<MonitoringAlert>();
                // Assigning the collection already held raises no event; null always gives a new
                // collection and so does raise one.
                if (value == m_alerts)
                    return;
                m_alerts = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alerts)));
            }
        }

        public ServerConfigCollection<MonitoringSource> Sources
        {
            get { return m_sources; }
            set
            {
                value = value ?? new ServerConfigCollection<MonitoringSource>();
                if (value == m_sources)
                    return;
                m_sources = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Sources)));
            }
        }
    }
}
