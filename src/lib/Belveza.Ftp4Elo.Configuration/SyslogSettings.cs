using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Transport of syslog messages, for incoming bindings and forwarding servers alike.
    /// </summary>
    public enum SyslogProtocol
    {
        Udp,
        Tcp
    }

    /// <summary>
    /// The service's syslog receiver: whether it runs, where it writes, the ports it listens on
    /// (Bindings) and the servers it can forward messages to (ForwardingServers).
    /// </summary>
    [Serializable]
    public class SyslogSettings : NotifyingSettings
    {
        private bool m_enabled = false;
        private string m_outputDir = null;
        private ServerConfigCollection<SyslogBinding> m_bindings = new ServerConfigCollection<SyslogBinding>();
        private ServerConfigCollection<SyslogForwardingServerSettings> m_forwardingServers = new ServerConfigCollection<SyslogForwardingServerSettings>();

        public bool Enabled
        {
            get { return m_enabled; }
            set { SetValue(ref m_enabled, value); }
        }

        /// <summary>
        /// Folder the received messages are written to; a binding's OutputFileName is relative to it.
        /// </summary>
        public string OutputDir
        {
            get { return m_outputDir; }
            set { SetValue(ref m_outputDir, value); }
        }

        public ServerConfigCollection<SyslogBinding> Bindings
        {
            get { return m_bindings; }
            set { SetValue(ref m_bindings, value ?? new ServerConfigCollection<SyslogBinding>()); }
        }

        public ServerConfigCollection<SyslogForwardingServerSettings> ForwardingServers
        {
            get { return m_forwardingServers; }
            set { SetValue(ref m_forwardingServers, value ?? new ServerConfigCollection<SyslogForwardingServerSettings>()); }
        }
    }

    /// <summary>
    /// A port the syslog receiver listens on.
    /// </summary>
    [Serializable]
    public class SyslogBinding : CloningBase<SyslogBinding>
    {
        public SyslogBinding()
        {
            Enabled = true;
            Port = 514;
            Protocol = SyslogProtocol.Udp;
        }

        public bool Enabled { get; set; }

        public int Port { get; set; }

        public SyslogProtocol Protocol { get; set; }

        /// <summary>
        /// File name or rotation pattern of the messages received on this port.
        /// </summary>
        public string OutputFileName { get; set; }

        public string Prefix { get; set; }

        public bool AppendPrefix { get; set; }

        /// <summary>
        /// Comma-separated Ids of the SyslogForwardingServerSettings that receive a copy of each
        /// message (the value the page's checked combo writes).
        /// </summary>
        public string ForwardingServers { get; set; }
    }

    /// <summary>
    /// A syslog server that received messages can be forwarded to, referred to by Id.
    /// </summary>
    [Serializable]
    public class SyslogForwardingServerSettings : CloningBase<SyslogForwardingServerSettings>
    {
        public SyslogForwardingServerSettings()
        {
            Id = Guid.NewGuid().ToString();
            Port = 514;
            Protocol = SyslogProtocol.Udp;
        }

        public string Id { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public SyslogProtocol Protocol { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Application { get; set; }

        public string Environment { get; set; }

        /// <summary>
        /// How the server is offered in a binding's "Forward to servers" list, e.g. "log1:514 (Udp)".
        /// </summary>
        public string DisplayName
        {
            get { return string.Format("{0}:{1} ({2})", Host, Port, Protocol); }
        }
    }
}
