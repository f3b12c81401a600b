using System;

namespace Belveza.Ftp4Elo.Configuration.Monitoring
{
    /// <summary>
    /// What a monitoring source watches.
    /// </summary>
    public enum MonitoringSourceType
    {
        /// <summary>
        /// A folder; the source reports files that stay in it longer than MaxAgeMinutes.
        /// </summary>
        Directory,

        /// <summary>
        /// A log file; the source reports lines with errors.
        /// </summary>
        LogFile,

        /// <summary>
        /// A Windows service; the source reports it when it is not running.
        /// </summary>
        Service
    }

    /// <summary>
    /// Something the service's monitoring watches (MonitoringConfig.Sources); what it finds is sent
    /// through the alerts.
    /// </summary>
    [Serializable]
    public class MonitoringSource : CloningBase<MonitoringSource>
    {
        public MonitoringSource()
        {
            Enabled = true;
            SourceType = MonitoringSourceType.Directory;
            CheckIntervalMinutes = 5;
            MaxAgeMinutes = 60;
        }

        public bool Enabled { get; set; }

        public string Name { get; set; }

        public MonitoringSourceType SourceType { get; set; }

        /// <summary>
        /// The folder, log file or service name the source watches.
        /// </summary>
        public string Location { get; set; }

        public int CheckIntervalMinutes { get; set; }

        /// <summary>
        /// For a folder: the age in minutes from which a waiting file is reported.
        /// </summary>
        public int MaxAgeMinutes { get; set; }

        public override string ToString()
        {
            return Name ?? Location ?? string.Empty;
        }
    }
}
