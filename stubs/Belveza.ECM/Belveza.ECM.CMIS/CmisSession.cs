// Stand-in for the vendor's CMIS client (Belveza.ECM.CMIS): an open session and the info of its
// repository.
using Newtonsoft.Json;

namespace Belveza.ECM.CMIS
{
    public class CmisSession
    {
        internal CmisSession(CmisRepositoryInfo repositoryInfo)
        {
            RepositoryInfo = repositoryInfo;
        }

        public CmisRepositoryInfo RepositoryInfo { get; }
    }

    public class CmisRepositoryInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
