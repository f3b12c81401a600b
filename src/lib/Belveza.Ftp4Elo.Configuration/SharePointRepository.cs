using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A SharePoint site, reached through Microsoft Graph with an Azure application secret of the
    /// credential store.
    /// </summary>
    [Serializable]
    public class SharePointRepository : RepositoryBase
    {
        public SharePointRepository()
        {
        }

        /// <summary>
        /// The site URL; the same value as EndPointURL.
        /// </summary>
        [XmlIgnore]
        public string SiteUrl
        {
            get { return EndPointURL; }
            set { EndPointURL = value; }
        }

        /// <summary>
        /// The Id of the Security.AzureClientSecret used to log in.
        /// </summary>
        public string CredentialId { get; set; }

        public override string Type
        {
            get { return "SharePoint"; }
        }
    }
}
