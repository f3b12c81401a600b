using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// An SAP system served through the SAP IndexConnector web application (EndPointURL), which
    /// files into the ELO index server named by Host.
    /// </summary>
    [Serializable]
    public class SAPRepository : RepositoryBase
    {
        private BindingList<SAPRepositoryAction> m_actions = new BindingList<SAPRepositoryAction>();

        public SAPRepository()
        {
            MinConnections = 1;
            MaxConnections = 10;
        }

        /// <summary>
        /// The IndexConnector URL; the same value as EndPointURL.
        /// </summary>
        [XmlIgnore]
        public string IndexConnectorURL
        {
            get { return EndPointURL; }
            set { EndPointURL = value; }
        }

        public string HTTPUserName { get; set; }

        public string HTTPPassword { get; set; }

        /// <summary>
        /// The ELO index server URL the connector logs in to with UserName and Password.
        /// </summary>
        public string Host { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The ELO client language (a name from Tools.GetLanguageNames).
        /// </summary>
        public string Language { get; set; }

        public string SystemID { get; set; }

        public string Client { get; set; }

        /// <summary>
        /// The default SAP content repository.
        /// </summary>
        public string Repository { get; set; }

        /// <summary>
        /// The SAP content repositories served, comma separated.
        /// </summary>
        public string SAPRepositories { get; set; }

        public int MinConnections { get; set; }

        public int MaxConnections { get; set; }

        /// <summary>
        /// A connector configuration folder; when set, the settings are written there as
        /// rep-&lt;alias&gt;.xml instead of being uploaded.
        /// </summary>
        public string ExportConfigDir { get; set; }

        public string SimulationDir { get; set; }

        public BindingList<SAPRepositoryAction> Actions
        {
            get { return m_actions; }
            set { m_actions = value ?? new BindingList<SAPRepositoryAction>(); }
        }

        public override string Type
        {
            get { return "SAP"; }
        }
    }

    /// <summary>
    /// A BAPI the IndexConnector offers for an SAP repository: the ELO search it runs.
    /// </summary>
    [Serializable]
    public class SAPRepositoryAction
    {
        public SAPRepositoryAction()
        {
        }

        public string RFCName { get; set; }

        public string Type { get; set; }

        public string SearchFolderId { get; set; }

        public string SearchKey { get; set; }

        public string SearchMaskName { get; set; }

        public int SearchMax { get; set; }

        public string SearchRegisteredFunction { get; set; }
    }
}
