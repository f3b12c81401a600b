// Stand-in for the vendor's CMIS client (Belveza.ECM.CMIS): what a connection needs.
namespace Belveza.ECM.CMIS
{
    public class CmisConnectionOptions
    {
        /// <summary>
        /// The service URL; for the stand-in the path or file: URL of the server file (see
        /// sample-cmis.json).
        /// </summary>
        public string EndpointUrl { get; set; }

        /// <summary>
        /// The repository to open; empty opens the server's first repository.
        /// </summary>
        public string RepositoryId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public CmisBinding Binding { get; set; }

        /// <summary>
        /// A custom authentication provider class of the CMIS SDK; empty means basic
        /// authentication with UserName and Password. The stand-in checks user and password only.
        /// </summary>
        public string AuthenticationProviderClass { get; set; }
    }
}
