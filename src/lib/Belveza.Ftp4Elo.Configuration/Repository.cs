using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// An ELO repository, reached through its index server (EndPointURL).
    /// </summary>
    [Serializable]
    public partial class Repository : RepositoryBase
    {
        public Repository()
        {
        }

        /// <summary>
        /// The index server URL; the same value as EndPointURL.
        /// </summary>
        [XmlIgnore]
        public string Url
        {
            get { return EndPointURL; }
            set { EndPointURL = value; }
        }

        public string Password { get; set; }

        /// <summary>
        /// The ELO client language (a name from Tools.GetLanguageNames, e.g. "de").
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// The mask of the folders the import creates; empty uses the server's default.
        /// </summary>
        public string FolderMaskId { get; set; }

        /// <summary>
        /// The repository the wizards pick when an import job names none.
        /// </summary>
        public bool Default { get; set; }

        /// <summary>
        /// The licensee the index server reported at the last licence check.
        /// </summary>
        public string LicenseeName { get; set; }

        public override string Type
        {
            get { return "ELO"; }
        }
    }
}
