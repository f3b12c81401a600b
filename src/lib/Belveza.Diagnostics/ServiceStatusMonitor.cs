using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Belveza.Diagnostics
{
    public class ServiceStatusChangedEventArgs : EventArgs
    {
        public ServiceStatusChangedEventArgs(string serviceName, ServiceControllerStatus? status)
        {
            ServiceName = serviceName;
            Status = status;
        }

        public string ServiceName { get; private set; }

        /// <summary>
        /// The new state; null when the service is not installed.
        /// </summary>
        public ServiceControllerStatus? Status { get; private set; }
    }

    /// <summary>
    /// Polls the state of a set of services in the background and tells of changes. The first
    /// poll runs at once; StatusChanged is raised on a pool thread for each service whose state
    /// differs from the last poll (the first poll reports every service). How the state is
    /// found on this machine: see LocalServices.
    /// </summary>
    public class ServiceStatusMonitor : IDisposable
    {
        private readonly string[] m_serviceNames;
        private readonly Dictionary<string, ServiceControllerStatus?> m_status = new Dictionary<string, ServiceControllerStatus?>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_sync = new object();
        private readonly System.Threading.Timer m_timer;
        private int m_polling = 0;
        private bool m_disposed = false;

        public event EventHandler<ServiceStatusChangedEventArgs> StatusChanged;

        public ServiceStatusMonitor(string[] serviceNames, int refreshMillis)
        {
            if (serviceNames == null)
                throw new ArgumentNullException(nameof(serviceNames));
            if (refreshMillis <= 0)
                throw new ArgumentOutOfRangeException(nameof(refreshMillis));

            m_serviceNames = serviceNames.Where(n => !String.IsNullOrWhiteSpace(n)).Select(n => n.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            RefreshMillis = refreshMillis;
            m_timer = new System.Threading.Timer(s => Refresh(), null, 0, refreshMillis);
        }

        public string[] ServiceNames
        {
            get { return (string[])m_serviceNames.Clone(); }
        }

        public int RefreshMillis { get; private set; }

        /// <summary>
        /// The state found by the last poll; null when the service is not installed or not yet
        /// polled.
        /// </summary>
        public ServiceControllerStatus? GetStatus(string serviceName)
        {
            lock (m_sync)
            {
                ServiceControllerStatus? status;
                return m_status.TryGetValue(serviceName, out status) ? status : null;
            }
        }

        /// <summary>
        /// Polls every service now (a poll already running is not started twice).
        /// </summary>
        public void Refresh()
        {
            if (Interlocked.Exchange(ref m_polling, 1) == 1)
                return;
            try
            {
                foreach (string name in m_serviceNames)
                {
                    if (m_disposed)
                        return;

                    ServiceControllerStatus? status = LocalServices.GetStatus(name);
                    bool changed;
                    lock (m_sync)
                    {
                        ServiceControllerStatus? old;
                        changed = !m_status.TryGetValue(name, out old) || old != status;
                        m_status[name] = status;
                    }
                    if (changed)
                        StatusChanged?.Invoke(this, new ServiceStatusChangedEventArgs(name, status));
                }
            }
            finally
            {
                Interlocked.Exchange(ref m_polling, 0);
            }
        }

        public void Dispose()
        {
            m_disposed = true;
            m_timer.Dispose();
        }
    }
}
