using System;

namespace Belveza.Ftp4Elo.Configuration
{
    public enum ServicePoolType
    {
        /// <summary>
        /// A group of services defined in the configuration.
        /// </summary>
        Custom,

        /// <summary>
        /// A group the program builds itself (e.g. the detected ELO services).
        /// </summary>
        Internal
    }

    /// <summary>
    /// A group of Windows services that the basic configuration page shows together and restarts
    /// together.
    /// </summary>
    [Serializable]
    public class ServicePool : CloningBase<ServicePool>
    {
        public ServicePool()
        {
            Services = string.Empty;
            Type = ServicePoolType.Custom;
        }

        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Comma-separated service names.
        /// </summary>
        public string Services { get; set; }

        public ServicePoolType Type { get; set; }
    }
}
