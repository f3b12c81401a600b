using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A CMIS repository (Alfresco, SharePoint CMIS, ...).
    /// </summary>
    [Serializable]
    public class CmisRepository : RepositoryBase
    {
        public CmisRepository()
        {
            Binding = "AtomPub";
        }

        /// <summary>
        /// The CMIS service URL; the same value as EndPointURL.
        /// </summary>
        [XmlIgnore]
        public string EndpointUrl
        {
            get { return EndPointURL; }
            set { EndPointURL = value; }
        }

        /// <summary>
        /// The repository on the server; empty takes the server's first repository.
        /// </summary>
        public string RepositoryId { get; set; }

        /// <summary>
        /// The name of a Belveza.ECM.CMIS.CmisBinding member (AtomPub by default).
        /// </summary>
        public string Binding { get; set; }

        public string Password { get; set; }

        public string AuthenticationProviderClass { get; set; }

        public override string Type
        {
            get { return "CMIS"; }
        }
    }
}
