using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The kind of data service an import rule asks for further meta data. AccessImport reads a
    /// JDBC data source of the configuration (DataSourceID names it); SAPIdxConnector queries the
    /// SAP IndexConnector of an SAP repository over HTTP.
    /// </summary>
    public enum DataServiceType
    {
        AccessImport = 0,
        SAPIdxConnector = 1
    }

    /// <summary>
    /// The data service of an import rule ("Data-Service" tab): whether the rule uses one, which
    /// kind, where it is (DataSourceID: the name of a data source for AccessImport; the Id or
    /// alias of an SAP repository for SAPIdxConnector, empty for the repository of the import
    /// job) and the parameters of its query.
    /// </summary>
    [Serializable]
    public class DataServiceSettings : CloningBase<DataServiceSettings>
    {
        private ParameterCollection m_parameters = new ParameterCollection();

        public DataServiceSettings()
        {
        }

        public bool UseDataService { get; set; }

        public DataServiceType ServiceType { get; set; }

        public string DataSourceID { get; set; }

        public ParameterCollection Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value ?? new ParameterCollection(); }
        }
    }
}
