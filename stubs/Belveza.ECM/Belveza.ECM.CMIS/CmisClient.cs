// Stand-in for the vendor's CMIS client (Belveza.ECM.CMIS), which talks to a CMIS server through
// the CMIS SDK and cannot be had here: the server is a local JSON file named by the endpoint URL
// (see sample-cmis.json) holding its users and the info of its repositories.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Belveza.ECM.StandIn;
using Newtonsoft.Json;

namespace Belveza.ECM.CMIS
{
    public class CmisClient : IDisposable
    {
        private readonly CmisConnectionOptions m_options;
        private bool m_disposed;

        public CmisClient(CmisConnectionOptions options)
        {
            m_options = options ?? throw new ArgumentNullException(nameof(options));
        }

        /// <summary>
        /// Opens a session on the repository: the server file must be readable (else a
        /// WebException ConnectFailure), the user and password must match one of its users (else
        /// a WebException ProtocolError 401), and the repository id, when given, must name one of
        /// its repositories (else an ArgumentException, as the SDK's session factory gives).
        /// </summary>
        public CmisSession Connect()
        {
            if (m_disposed)
                throw new ObjectDisposedException(nameof(CmisClient));
            if (!Enum.IsDefined(typeof(CmisBinding), m_options.Binding))
                throw new ArgumentException("Unknown CMIS binding: " + m_options.Binding);

            ServerData data = ServerFile.Read<ServerData>(m_options.EndpointUrl);
            UserData user = (data.Users ?? new List<UserData>()).FirstOrDefault(i =>
                string.Equals(i.Name, m_options.UserName, StringComparison.Ordinal)
                && string.Equals(i.Password ?? string.Empty, m_options.Password ?? string.Empty, StringComparison.Ordinal));
            if (user == null)
                throw new WebException("The remote server returned an error: (401) Unauthorized.", WebExceptionStatus.ProtocolError);

            List<CmisRepositoryInfo> repositories = data.Repositories ?? new List<CmisRepositoryInfo>();
            CmisRepositoryInfo info = string.IsNullOrEmpty(m_options.RepositoryId)
                ? repositories.FirstOrDefault()
                : repositories.FirstOrDefault(i => string.Equals(i.Id, m_options.RepositoryId, StringComparison.Ordinal));
            if (info == null)
                throw new ArgumentException(string.IsNullOrEmpty(m_options.RepositoryId)
                    ? "The server has no repository."
                    : "Repository '" + m_options.RepositoryId + "' not found.");

            return new CmisSession(info);
        }

        public void Dispose()
        {
            m_disposed = true;
        }

        private sealed class ServerData
        {
            [JsonProperty("users")]
            public List<UserData> Users { get; set; }

            [JsonProperty("repositories")]
            public List<CmisRepositoryInfo> Repositories { get; set; }
        }

        private sealed class UserData
        {
            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("password")]
            public string Password { get; set; }
        }
    }
}
