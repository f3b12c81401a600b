using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A repository the import service writes to (ELO, SAP, CMIS, SharePoint, Paperless-ngx),
    /// kept in ServerConfig.Repositories. Import dirs refer to it by Id. EndPointURL is the one
    /// server address of every kind; the kinds' own names for it (Repository.Url,
    /// SAPRepository.IndexConnectorURL, CmisRepository.EndpointUrl, SharePointRepository.SiteUrl)
    /// forward to it and are not written to server.xml.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Repository))]
    [XmlInclude(typeof(SAPRepository))]
    [XmlInclude(typeof(CmisRepository))]
    [XmlInclude(typeof(SharePointRepository))]
    [XmlInclude(typeof(NGXRepository))]
    public abstract class RepositoryBase : CloningBase<RepositoryBase>
    {
        protected RepositoryBase()
        {
            Id = Guid.NewGuid();
            Enabled = true;
        }

        /// <summary>
        /// The key import dirs store (ImportDir.RepositoryID) as Id.ToString().
        /// </summary>
        public Guid Id { get; set; }

        public string AliasName { get; set; }

        public string EndPointURL { get; set; }

        public string UserName { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// The kind shown in the repository grid ("ELO", "SAP", "CMIS", "SharePoint", "NGX").
        /// </summary>
        public abstract string Type { get; }
    }
}
