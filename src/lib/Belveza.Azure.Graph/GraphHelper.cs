/*
 * Provides an app-only Microsoft Graph client. Initialize stores the tenant and client id with
 * either a secret or a certificate and drops any cached token and client. GetClient then lazily
 * builds a GraphServiceClient on the shared HttpClient, and its TokenProvider calls back into
 * GetAccessToken. That method caches the token under m_tokenLock and requests a new one through
 * the client credentials grant, signing a JWT assertion when a certificate is set. The SharePoint
 * methods follow OdataNextLink to the last page. Initialize must come before any Graph call, or
 * GetClient throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Kiota.Abstractions.Authentication;
using Newtonsoft.Json.Linq;

namespace Belveza.Azure.Graph
{
    /// <summary>
    /// The vendor's Microsoft Graph helper: an app-only (client credentials) login against the
    /// token endpoint and the SharePoint site and list calls of the program. The Graph base URL
    /// and the token endpoint are settings (DefaultGraphBaseUrl / DefaultTokenEndpoint, read from
    /// the environment variables FTP4ELO_GRAPH_BASE_URL and FTP4ELO_GRAPH_TOKEN_ENDPOINT), so the
    /// helper can be pointed at a Graph service on this machine.
    /// </summary>
    public class GraphHelper : IDisposable
    {
        #region Members
        /// <summary>
        /// Used both to filter lists to document libraries and as the default template when
        /// creating one.
        /// </summary>
        private const string DocumentLibraryTemplate = "documentLibrary";
        /// <summary>
        /// Shared by the Graph client and the token requests; it is disposed with the helper.
        /// </summary>
        private readonly HttpClient m_httpClient = new HttpClient();
        /// <summary>
        /// Built on first use by GetClient and cleared by SetCredentials, so new credentials get a
        /// new client.
        /// </summary>
        private GraphServiceClient m_client;
        private string m_tenantId;
        private string m_clientId;
        private string m_clientSecret;
        private X509Certificate2 m_certificate;
        /// <summary>
        /// Guarded by m_tokenLock together with m_accessTokenExpires, which holds the UTC expiry.
        /// </summary>
        private string m_accessToken;
        private DateTime m_accessTokenExpires;
        private readonly object m_tokenLock = new object();
        #endregion

        public GraphHelper()
        {
            // The static defaults are copied here, so changing them later does not affect helpers
            // that already exist.
            GraphBaseUrl = DefaultGraphBaseUrl;
            TokenEndpoint = DefaultTokenEndpoint;
        }

        #region Settings
        /// <summary>
        /// The Graph base URL used by new helpers (environment variable FTP4ELO_GRAPH_BASE_URL).
        /// </summary>
        public static string DefaultGraphBaseUrl { get; set; } =
            Environment.GetEnvironmentVariable("FTP4ELO_GRAPH_BASE_URL") ?? "https://graph.microsoft.com/v1.0";

        /// <summary>
        /// The OAuth2 token endpoint used by new helpers; {0} is replaced by the tenant id
        /// (environment variable FTP4ELO_GRAPH_TOKEN_ENDPOINT).
        /// </summary>
        public static string DefaultTokenEndpoint { get; set; } =
            Environment.GetEnvironmentVariable("FTP4ELO_GRAPH_TOKEN_ENDPOINT") ?? "https://login.microsoftonline.com/{0}/oauth2/v2.0/token";

        /// <summary>
        /// GetClient reads this only when it builds the client, while GetAccessToken reads it on
        /// every token request to form the scope.
        /// </summary>
        public string GraphBaseUrl { get; set; }
        public string TokenEndpoint { get; set; }
        #endregion

        #region Initialization
        /// <summary>
        /// The secret is not checked; a null secret is later sent as an empty client_secret.
        /// </summary>
        public void Initialize(string tenantId, string clientId, string clientSecret)
        {
            SetCredentials(tenantId, clientId);
            m_clientSecret = clientSecret;
            m_certificate = null;
        }

        public void Initialize(string tenantId, string clientId, X509Certificate2 certificate)
        {
            SetCredentials(tenantId, clientId);
            m_clientSecret = null;
            // From here the helper owns the certificate: Dispose disposes it.
            m_certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
        }

        private void SetCredentials(string tenantId, string clientId)
        {
            // Validation runs before any assignment, so a rejected call leaves the earlier
            // credentials and token in place.
            if (string.IsNullOrWhiteSpace(tenantId))
                throw new ArgumentException("A tenant id is required.", nameof(tenantId));
            if (string.IsNullOrWhiteSpace(clientId))
                throw new ArgumentException("An application (client) id is required.", nameof(clientId));

            m_tenantId = tenantId.Trim();
            m_clientId = clientId.Trim();
            // Dropping the token forces the next call to request one for the new credentials; the
            // old expiry no longer matters once the token is null.
            m_accessToken = null;
            m_client = null;
        }

        public GraphServiceClient GetClient()
        {
            // A null client id means neither Initialize overload has succeeded yet.
            if (m_clientId == null)
                throw new InvalidOperationException("The Graph helper has not been initialized.");

            if (m_client == null)
            {
                Uri baseUri = new Uri(GraphBaseUrl.TrimEnd('/'));
                BaseBearerTokenAuthenticationProvider authentication = new BaseBearerTokenAuthenticationProvider(new TokenProvider(this, baseUri.Host));
                m_client = new GraphServiceClient(m_httpClient, authentication, baseUri.ToString().TrimEnd('/'));
            }

            return m_client;
        }
        #endregion

        #region SharePoint
        /// <summary>
        /// Lists the sites the application can see; a blank search text finds all of them.
        /// </summary>
        public async Task<IEnumerable<Site>> GetSharepointSites(string searchText)
        {
            // "*" is used as the search text, which lets a blank search list every site.
            string search = string.IsNullOrWhiteSpace(searchText) ? "*" : searchText;
            List<Site> sites = new List<Site>();
            SiteCollectionResponse page = await GetClient().Sites.GetAsync(config => config.QueryParameters.Search = search).ConfigureAwait(false);
            // A null page ends the loop, and so does a page without a next link; each next link is
            // requested as a full URL.
            while (page != null)
            {
                if (page.Value != null)
                    sites.AddRange(page.Value);
                if (string.IsNullOrEmpty(page.OdataNextLink))
                    break;
                page = await GetClient().Sites.WithUrl(page.OdataNextLink).GetAsync().ConfigureAwait(false);
            }

            return sites;
        }

        /// <summary>
        /// Resolves a site from its URL (https://host/sites/name) through the Graph form
        /// sites/{host}:/{path}.
        /// </summary>
        public async Task<Site> GetSharepointSite(string siteUrl)
        {
            if (string.IsNullOrWhiteSpace(siteUrl))
                throw new ArgumentException("A site URL is required.", nameof(siteUrl));

            Uri uri = new Uri(siteUrl.Trim());
            string path = uri.AbsolutePath.TrimEnd('/');
            string requestUrl = GetClient().RequestAdapter.BaseUrl.TrimEnd('/') + "/sites/" + uri.Host + (path.Length > 0 ? ":" + path : string.Empty);
            // WithUrl replaces the whole request URL, so the indexer here only provides a builder
            // that returns a Site.
            return await GetClient().Sites[uri.Host].WithUrl(requestUrl).GetAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Lists the lists of a site. Hidden lists are left out unless includeHidden is set;
        /// documentLibrariesOnly keeps only the lists made from the document-library template.
        /// </summary>
        public async Task<IEnumerable<List>> GetSharepointLists(string siteUrl, bool includeHidden, bool documentLibrariesOnly)
        {
            // This costs one extra request to turn the URL into the site id that the lists call
            // needs.
            Site site = await GetSharepointSite(siteUrl).ConfigureAwait(false);
            if (site == null || string.IsNullOrWhiteSpace(site.Id))
                throw new InvalidOperationException("Microsoft Graph returned no SharePoint site for " + siteUrl + ".");

            List<List> lists = new List<List>();
            // "list" is selected so that ListProp is filled. Without it, the hidden filter below
            // would keep every list and the document-library filter would drop them all.
            ListCollectionResponse page = await GetClient().Sites[site.Id].Lists.GetAsync(config =>
                config.QueryParameters.Select = new[] { "id", "name", "displayName", "webUrl", "list" }).ConfigureAwait(false);
            while (page != null)
            {
                if (page.Value != null)
                    lists.AddRange(page.Value);
                if (string.IsNullOrEmpty(page.OdataNextLink))
                    break;
                page = await GetClient().Sites[site.Id].Lists.WithUrl(page.OdataNextLink).GetAsync().ConfigureAwait(false);
            }

            // The filters run here, after all pages are loaded; a list with no hidden flag counts
            // as visible.
            return lists
                .Where(list => includeHidden || list.ListProp?.Hidden != true)
                .Where(list => !documentLibrariesOnly || string.Equals(list.ListProp?.Template, DocumentLibraryTemplate, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// Creates a list or library (template, e.g. "documentLibrary" or "genericList") in a site
        /// given by its Graph id, with an optional description and extra columns.
        /// </summary>
        public async Task<List> CreateSharepointLibrary(string siteId, string displayName, string template, string description, IEnumerable<ColumnDefinition> columns)
        {
            if (string.IsNullOrWhiteSpace(siteId))
                throw new ArgumentException("A site id is required.", nameof(siteId));
            if (string.IsNullOrWhiteSpace(displayName))
                throw new ArgumentException("A display name is required.", nameof(displayName));

            // A blank template falls back to documentLibrary, and no columns gives a null Columns.
            List list = new List
            {
                DisplayName = displayName,
                Description = description,
                ListProp = new ListInfo { Template = string.IsNullOrWhiteSpace(template) ? DocumentLibraryTemplate : template },
                Columns = columns?.ToList()
            };

            return await GetClient().Sites[siteId].Lists.PostAsync(list).ConfigureAwait(false);
        }
        #endregion

        #region Token
        /// <summary>
        /// Returns a valid access token, requesting a new one (client credentials grant) when
        /// none is held or it expires within a minute.
        /// </summary>
        internal string GetAccessToken(CancellationToken cancellationToken)
        {
            // TokenProvider calls this from thread-pool tasks; the lock lets one request run while
            // other callers wait and then reuse its token.
            lock (m_tokenLock)
            {
                // The token is renewed one minute early. With expires_in 3600 received at
                // 10:00:00, it is reused until 10:59:00.
                if (m_accessToken != null && DateTime.UtcNow < m_accessTokenExpires.AddMinutes(-1))
                    return m_accessToken;

                Uri graphUri = new Uri(GraphBaseUrl);
                Dictionary<string, string> form = new Dictionary<string, string>
                {
                    ["grant_type"] = "client_credentials",
                    ["client_id"] = m_clientId,
                    ["scope"] = graphUri.GetLeftPart(UriPartial.Authority) + "/.default"
                };
                // The tenant id is escaped before it fills the {0} placeholder, e.g. tenant "t1"
                // gives ".../t1/oauth2/v2.0/token".
                string endpoint = string.Format(TokenEndpoint, Uri.EscapeDataString(m_tenantId));
                if (m_certificate != null)
                {
                    form["client_assertion_type"] = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";
                    // The assertion's audience is the same endpoint the form is posted to.
                    form["client_assertion"] = CreateClientAssertion(endpoint);
                }
                else
                {
                    form["client_secret"] = m_clientSecret ?? string.Empty;
                }

                // The call waits synchronously because await is not allowed inside a lock;
                // ConfigureAwait(false) keeps it from needing the caller's synchronization
                // context.
                using (HttpResponseMessage response = m_httpClient.PostAsync(endpoint, new FormUrlEncodedContent(form), cancellationToken).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    string body = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                    JObject json = null;
                    // A body that is not JSON leaves json null, and the raw body then becomes the
                    // error text.
                    try
                    {
                        json = JObject.Parse(body);
                    }
                    catch (Newtonsoft.Json.JsonException)
                    {
                    }

                    // A success status whose body has no access_token is treated as a failure too.
                    if (!response.IsSuccessStatusCode || json?["access_token"] == null)
                    {
                        string error = (string)json?["error_description"] ?? (string)json?["error"] ?? body;
                        throw new InvalidOperationException("The token request failed (" + (int)response.StatusCode + " " + response.ReasonPhrase + "): " + error);
                    }

                    m_accessToken = (string)json["access_token"];
                    // A missing expires_in falls back to 3600 seconds.
                    m_accessTokenExpires = DateTime.UtcNow.AddSeconds((int?)json["expires_in"] ?? 3600);
                    return m_accessToken;
                }
            }
        }

        /// <summary>
        /// A JWT signed with the application's certificate (RS256), as the token endpoint expects
        /// for certificate credentials.
        /// </summary>
        private string CreateClientAssertion(string audience)
        {
            // Seconds since the Unix epoch, the time unit that nbf and exp use.
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            JObject header = new JObject
            {
                ["alg"] = "RS256",
                ["typ"] = "JWT",
                ["x5t"] = Base64Url(m_certificate.GetCertHash())
            };
            // The assertion is valid from now for 600 seconds, and a new jti makes each assertion
            // unique.
            JObject payload = new JObject
            {
                ["aud"] = audience,
                ["iss"] = m_clientId,
                ["sub"] = m_clientId,
                ["jti"] = Guid.NewGuid().ToString(),
                ["nbf"] = now,
                ["exp"] = now + 600
            };
            // The JSON is written without whitespace, then joined as base64url(header) + "." +
            // base64url(payload).
            string unsigned = Base64Url(Encoding.UTF8.GetBytes(header.ToString(Newtonsoft.Json.Formatting.None))) + "." +
                Base64Url(Encoding.UTF8.GetBytes(payload.ToString(Newtonsoft.Json.Formatting.None)));
            // GetRSAPrivateKey gives null when the certificate has no RSA private key; the using
            // block disposes the key once the signature is made.
            using (RSA key = m_certificate.GetRSAPrivateKey())
            {
                if (key == null)
                    throw new InvalidOperationException("The certificate has no RSA private key.");
                byte[] signature = key.SignData(Encoding.ASCII.GetBytes(unsigned), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                return unsigned + "." + Base64Url(signature);
            }
        }

        private static string Base64Url(byte[] data)
        {
            // Base64url turns the bytes FB FF into "+/8=" and then into "-_8".
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Connects Kiota's bearer authentication to the helper's cached token.
        /// </summary>
        private sealed class TokenProvider : IAccessTokenProvider
        {
            private readonly GraphHelper m_owner;

            public TokenProvider(GraphHelper owner, string graphHost)
            {
                m_owner = owner;
                AllowedHostsValidator = new AllowedHostsValidator(new[] { graphHost });
            }

            public AllowedHostsValidator AllowedHostsValidator { get; }

            public Task<string> GetAuthorizationTokenAsync(Uri uri, Dictionary<string, object> additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
            {
                // Requests to any other host get an empty token instead of the Graph token.
                if (!AllowedHostsValidator.IsUrlHostValid(uri))
                    return Task.FromResult(string.Empty);
                // Task.Run moves the blocking token request off the calling thread.
                return Task.Run(() => m_owner.GetAccessToken(cancellationToken), cancellationToken);
            }
        }
        #endregion

        public void Dispose()
        {
            m_client = null;
            m_accessToken = null;
            m_clientSecret = null;
            m_certificate?.Dispose();
            m_certificate = null;
            // The HttpClient is disposed here, so the helper is not used again after Dispose.
            m_httpClient.Dispose();
        }
    }
}
