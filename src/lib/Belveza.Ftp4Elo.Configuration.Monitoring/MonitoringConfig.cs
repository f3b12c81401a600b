using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration.Monitoring
{
    /// <summary>
    /// The monitoring section of the server configuration: the alerts the service sends.
    /// </summary>
    [Serializable]
    public class MonitoringConfig : INotifyPropertyChanged
    {
        private ServerConfigCollection<MonitoringAlert> m_alerts = new ServerConfigCollection<MonitoringAlert>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public ServerConfigCollection<MonitoringAlert> Alerts
        {
            get { return m_alerts; }
            set
            {
                value = value ?? new ServerConfigCollection<MonitoringAlert>();
                if (value == m_alerts)
                    return;
                m_alerts = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alerts)));
            }
        }
    }
}
