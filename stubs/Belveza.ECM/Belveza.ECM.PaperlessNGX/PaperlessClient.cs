// Stand-in for the vendor's Paperless-ngx REST client (Belveza.ECM.PaperlessNGX), which cannot be
// had here: the server is a local JSON file named by the endpoint URL (see sample-paperless.json),
// holding the API token the server accepts and the answers it gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Belveza.ECM.PaperlessNGX.API.Model;
using Belveza.ECM.StandIn;
using Newtonsoft.Json;

namespace Belveza.ECM.PaperlessNGX
{
    public class PaperlessClient : IDisposable
    {
        private readonly string m_endPointUrl;
        private readonly string m_token;
        private bool m_disposed;

        public PaperlessClient(string endPointUrl, string token)
        {
            m_endPointUrl = endPointUrl;
            m_token = token;
        }

        /// <summary>
        /// The custom field definitions of the server (GET api/custom_fields/), read from the
        /// server file on every call.
        /// </summary>
        public PagedResult<PaperlessCustomFieldDefinition> CustomFields
        {
            get
            {
                ServerData data = ReadAuthorized();
                return new PagedResult<PaperlessCustomFieldDefinition>(data.CustomFields ?? new List<PaperlessCustomFieldDefinition>());
            }
        }

        /// <summary>
        /// Reaches the server and checks the token, as a GET of api/ with the token would. Fails
        /// with a WebException: ConnectFailure when the server file cannot be read, ProtocolError
        /// (401) when the token is missing or wrong.
        /// </summary>
        public Task TestConnection()
        {
            return Task.Run(() => { ReadAuthorized(); });
        }

        public void Dispose()
        {
            m_disposed = true;
        }

        private ServerData ReadAuthorized()
        {
            if (m_disposed)
                throw new ObjectDisposedException(nameof(PaperlessClient));

            ServerData data = ServerFile.Read<ServerData>(m_endPointUrl);
            if (string.IsNullOrEmpty(m_token))
                throw Unauthorized("Authentication credentials were not provided.");
            if (data.Tokens == null || !data.Tokens.Contains(m_token, StringComparer.Ordinal))
                throw Unauthorized("Invalid token.");
            return data;
        }

        private static WebException Unauthorized(string detail)
        {
            return new WebException("The remote server returned an error: (401) Unauthorized. " + detail, WebExceptionStatus.ProtocolError);
        }

        private sealed class ServerData
        {
            [JsonProperty("tokens")]
            public List<string> Tokens { get; set; }

            [JsonProperty("custom_fields")]
            public List<PaperlessCustomFieldDefinition> CustomFields { get; set; }
        }
    }
}
