using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration.Monitoring
{
    /// <summary>
    /// An alert of the monitoring configuration; the list shows each by its kind and a one-line
    /// summary. Every kind is listed here with XmlInclude, as server.xml holds them in one list.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(MailAlert))]
    public abstract class MonitoringAlert : CloningBase<MonitoringAlert>
    {
        [XmlIgnore]
        public abstract string TypeName { get; }

        [XmlIgnore]
        public abstract string Summary { get; }
    }

    /// <summary>
    /// An alert sent by mail to Recipients.
    /// </summary>
    [Serializable]
    public class MailAlert : MonitoringAlert
    {
        /// <summary>
        /// Mail addresses, separated by commas or semicolons.
        /// </summary>
        public string Recipients { get; set; }

        public override string TypeName
        {
            get { return "Mail-Alert"; }
        }

        public override string Summary
        {
            get { return string.IsNullOrEmpty(Recipients) ? "Mail (no recipients)" : "Mail to " + Recipients; }
        }
    }
}
