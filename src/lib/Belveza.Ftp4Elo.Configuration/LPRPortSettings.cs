using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A printer-emulation port: the service listens on Port for LPR print jobs and writes them to
    /// OutputDir.
    /// </summary>
    [Serializable]
    public class LPRPortSettings : CloningBase<LPRPortSettings>
    {
        [NonSerialized]
        private ServerConfig m_parentConfig;

        public LPRPortSettings()
        {
            Enabled = true;
            Port = 515;
        }

        public bool Enabled { get; set; }

        public string AliasName { get; set; }

        public int Port { get; set; }

        public string OutputDir { get; set; }

        /// <summary>
        /// How the port hands on the received jobs; read by the service as it is written.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// The configuration the port belongs to (set by ServerConfig; not written to server.xml).
        /// </summary>
        [XmlIgnore]
        public ServerConfig ParentConfig
        {
            get { return m_parentConfig; }
            set { m_parentConfig = value; }
        }
    }
}
