// Stand-in for Microsoft Graph (the SharePoint sites, lists and columns calls of the vendor's
// Graph helper) and for the Azure AD token endpoint (client credentials grant). It serves the
// data of a JSON file on a loopback port and writes every change back to that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SharePointGraphService
{
    /// <summary>
    /// Answers on http://127.0.0.1:{port}/:
    /// POST /{tenant}/oauth2/v2.0/token (grant_type=client_credentials, client_id, client_secret),
    /// and, with a token from there as Bearer, under /v1.0/: GET sites[?search=], GET
    /// sites/{host}:/{path}, GET sites/{id}, GET|POST sites/{id}/lists, GET sites/{id}/lists/{id},
    /// GET|POST sites/{id}/lists/{id}/columns, GET|PATCH|DELETE sites/{id}/lists/{id}/columns/{id}.
    /// The data file: { "applications": [ { "tenantId", "clientId", "clientSecret" } ],
    /// "sites": [ { "id", "name", "displayName", "webUrl", "lists": [ { "id", "name",
    /// "displayName", "webUrl", "list": { "template", "hidden" }, "columns": [ Graph
    /// columnDefinition objects ] } ] } ] }.
    /// </summary>
    public sealed class StandInGraphService : IDisposable
    {
        private readonly int m_port;
        private readonly string m_dataFile;
        private readonly object m_lock = new object();
        private readonly HashSet<string> m_tokens = new HashSet<string>();
        private HttpListener m_listener;
        private Thread m_thread;

        public StandInGraphService(int port, string dataFile)
        {
            m_port = port;
            m_dataFile = dataFile ?? throw new ArgumentNullException(nameof(dataFile));
        }

        public int Port => m_port;
        public string DataFile => m_dataFile;

        /// <summary>The Graph base URL to give the helper, e.g. http://127.0.0.1:5080/v1.0.</summary>
        public string GraphBaseUrl => "http://127.0.0.1:" + m_port + "/v1.0";

        /// <summary>The token endpoint to give the helper; {0} stands for the tenant id.</summary>
        public string TokenEndpoint => "http://127.0.0.1:" + m_port + "/{0}/oauth2/v2.0/token";

        public StandInGraphService Start()
        {
            if (!File.Exists(m_dataFile))
                throw new FileNotFoundException("The Graph stand-in data file was not found.", m_dataFile);

            m_listener = new HttpListener();
            // Listens on plain HTTP on the loopback address, whereas Graph and the Azure AD token
            // endpoint are served only over HTTPS.
            m_listener.Prefixes.Add("http://127.0.0.1:" + m_port + "/");
            m_listener.Start();
            m_thread = new Thread(Listen) { IsBackground = true, Name = "StandInGraphService" };
            m_thread.Start();
            return this;
        }

        public void Stop()
        {
            HttpListener listener = m_listener;
            m_listener = null;
            if (listener != null)
            {
                try
                {
                    listener.Stop();
                    listener.Close();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (m_listener != null && m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }

                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                int status;
                JToken result;
                lock (m_lock)
                    status = Dispatch(context.Request, body, out result);

                context.Response.StatusCode = status;
                if (result != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(result.ToString(Formatting.None));
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    context.Response.StatusCode = 500;
                    byte[] bytes = Encoding.UTF8.GetBytes(GraphError("generalException", ex.Message).ToString(Formatting.None));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                try
                {
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Requests are never throttled here, whereas Graph can answer 429 with a Retry-After
        /// header when a caller sends too many requests.
        /// </summary>
        private int Dispatch(HttpListenerRequest request, string body, out JToken result)
        {
            string method = request.HttpMethod.ToUpperInvariant();
            // The raw path keeps the "host:/path" site form; %3A is accepted for the colon.
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
            JObject data = JObject.Parse(File.ReadAllText(m_dataFile));

            if (method == "POST" && path.EndsWith("/oauth2/v2.0/token", StringComparison.OrdinalIgnoreCase))
                return Token(data, path.Substring(0, path.IndexOf('/')), body, out result);

            if (!path.StartsWith("v1.0/", StringComparison.OrdinalIgnoreCase) && path != "v1.0")
            {
                result = GraphError("BadRequest", "Invalid version.");
                return 400;
            }

            string auth = request.Headers["Authorization"] ?? string.Empty;
            if (!auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) || !m_tokens.Contains(auth.Substring(7).Trim()))
            {
                result = GraphError("InvalidAuthenticationToken", "Access token is empty or invalid.");
                return 401;
            }

            string[] parts = path.Substring(4).Trim('/').Split(new[] { '/' }, 2);
            if (parts[0] != "sites")
                return NotFound(path, out result);

            JArray sites = (JArray)data["sites"] ?? new JArray();
            if (parts.Length == 1)
            {
                if (method != "GET")
                    return NotAllowed(out result);
                string search = request.QueryString["search"];
                IEnumerable<JToken> found = sites.Where(site => string.IsNullOrEmpty(search) || search == "*" ||
                    ((string)site["displayName"] ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0 ||
                    ((string)site["name"] ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
                result = Collection(found.Select(WithoutChildren));
                return 200;
            }

            // sites/{host}:/{path}[:/rest] or sites/{id}[/rest]
            string rest = parts[1];
            JObject siteItem;
            int colon = rest.IndexOf(':');
            int slash = rest.IndexOf('/');
            if (colon >= 0 && (slash < 0 || colon < slash))
            {
                string host = rest.Substring(0, colon);
                string afterColon = rest.Substring(colon + 1);
                int end = afterColon.IndexOf(':');
                string sitePath = (end >= 0 ? afterColon.Substring(0, end) : afterColon).TrimEnd('/');
                rest = end >= 0 ? afterColon.Substring(end + 1).Trim('/') : string.Empty;
                siteItem = sites.OfType<JObject>().FirstOrDefault(site => SameSite((string)site["webUrl"], host, sitePath));
            }
            else
            {
                string siteId = slash >= 0 ? rest.Substring(0, slash) : rest;
                rest = slash >= 0 ? rest.Substring(slash + 1) : string.Empty;
                siteItem = sites.OfType<JObject>().FirstOrDefault(site => string.Equals((string)site["id"], siteId, StringComparison.OrdinalIgnoreCase));
            }

            if (siteItem == null)
            {
                result = GraphError("itemNotFound", "Requested site could not be found");
                return 404;
            }

            if (rest.Length == 0)
            {
                if (method != "GET")
                    return NotAllowed(out result);
                result = WithoutChildren(siteItem);
                return 200;
            }

            string[] segments = rest.Split('/');
            if (segments[0] != "lists")
                return NotFound(path, out result);

            JArray lists = (JArray)siteItem["lists"];
            if (lists == null)
                siteItem["lists"] = lists = new JArray();

            if (segments.Length == 1)
            {
                if (method == "GET")
                {
                    result = Collection(lists.Select(WithoutChildren));
                    return 200;
                }
                if (method == "POST")
                    return CreateList(data, siteItem, lists, JObject.Parse(body), out result);
                return NotAllowed(out result);
            }

            JObject listItem = lists.OfType<JObject>().FirstOrDefault(list =>
                string.Equals((string)list["id"], segments[1], StringComparison.OrdinalIgnoreCase) ||
                string.Equals((string)list["displayName"], segments[1], StringComparison.OrdinalIgnoreCase));
            if (listItem == null)
            {
                result = GraphError("itemNotFound", "The specified list was not found");
                return 404;
            }

            if (segments.Length == 2)
            {
                if (method != "GET")
                    return NotAllowed(out result);
                result = WithoutChildren(listItem);
                return 200;
            }

            if (segments[2] != "columns")
                return NotFound(path, out result);

            JArray columns = (JArray)listItem["columns"];
            if (columns == null)
                listItem["columns"] = columns = new JArray();

            if (segments.Length == 3)
            {
                if (method == "GET")
                {
                    result = Collection(columns);
                    return 200;
                }
                if (method == "POST")
                    return CreateColumn(data, columns, JObject.Parse(body), out result);
                return NotAllowed(out result);
            }

            JObject column = columns.OfType<JObject>().FirstOrDefault(item => string.Equals((string)item["id"], segments[3], StringComparison.OrdinalIgnoreCase));
            if (column == null)
            {
                result = GraphError("itemNotFound", "Column not found");
                return 404;
            }

            switch (method)
            {
                case "GET":
                    result = column;
                    return 200;
                case "PATCH":
                    if (column["readOnly"]?.Type == JTokenType.Boolean && (bool)column["readOnly"])
                    {
                        result = GraphError("accessDenied", "The column is read-only.");
                        return 403;
                    }
                    foreach (JProperty property in JObject.Parse(body).Properties())
                    {
                        if (property.Name == "id" || property.Name.StartsWith("@odata", StringComparison.Ordinal))
                            continue;
                        column[property.Name] = property.Value;
                    }
                    Save(data);
                    result = column;
                    return 200;
                case "DELETE":
                    if (column["readOnly"]?.Type == JTokenType.Boolean && (bool)column["readOnly"])
                    {
                        result = GraphError("accessDenied", "The column is read-only.");
                        return 403;
                    }
                    column.Remove();
                    Save(data);
                    result = null;
                    return 204;
                default:
                    return NotAllowed(out result);
            }
        }

        /// <summary>
        /// The client credentials grant: the tenant, application and secret must match an entry of
        /// "applications"; a wrong one gets Azure AD's 401 invalid_client answer.
        /// </summary>
        private int Token(JObject data, string tenant, string body, out JToken result)
        {
            Dictionary<string, string> form = body.Split('&')
                .Where(pair => pair.Length > 0)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0].Replace('+', ' ')), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty);

            // Only these three form fields are read, and a scope field is ignored, whereas the
            // Azure AD v2.0 endpoint requires a scope for the client credentials grant and rejects
            // the request without one.
            form.TryGetValue("grant_type", out string grantType);
            form.TryGetValue("client_id", out string clientId);
            form.TryGetValue("client_secret", out string clientSecret);
            if (grantType != "client_credentials")
            {
                result = new JObject { ["error"] = "unsupported_grant_type", ["error_description"] = "AADSTS70003: The app requested an unsupported grant type." };
                return 400;
            }

            JObject application = ((JArray)data["applications"] ?? new JArray()).OfType<JObject>().FirstOrDefault(app =>
                string.Equals((string)app["clientId"], clientId, StringComparison.OrdinalIgnoreCase));
            if (application == null)
            {
                result = new JObject { ["error"] = "unauthorized_client", ["error_description"] = "AADSTS700016: Application with identifier '" + clientId + "' was not found in the directory." };
                return 400;
            }
            if (!string.Equals((string)application["tenantId"], tenant, StringComparison.OrdinalIgnoreCase))
            {
                result = new JObject { ["error"] = "invalid_request", ["error_description"] = "AADSTS90002: Tenant '" + tenant + "' not found." };
                return 400;
            }
            if (string.IsNullOrEmpty(clientSecret) || !string.Equals((string)application["clientSecret"], clientSecret, StringComparison.Ordinal))
            {
                result = new JObject { ["error"] = "invalid_client", ["error_description"] = "AADSTS7000215: Invalid client secret provided. Ensure the secret being sent in the request is the client secret value, not the client secret ID." };
                return 401;
            }

            // The access token is an opaque random hex string rather than a signed JWT as Azure AD
            // issues, so no claims can be read from it.
            string token = Guid.NewGuid().ToString("N");
            // A token stays valid until the process ends: expires_in is reported, but nothing ever
            // removes a token from this set, whereas Azure AD tokens expire after their lifetime.
            m_tokens.Add(token);
            result = new JObject { ["token_type"] = "Bearer", ["expires_in"] = 3599, ["access_token"] = token };
            return 200;
        }

        private int CreateList(JObject data, JObject site, JArray lists, JObject request, out JToken result)
        {
            string displayName = (string)request["displayName"];
            if (string.IsNullOrWhiteSpace(displayName))
            {
                result = GraphError("invalidRequest", "displayName is required.");
                return 400;
            }
            if (lists.Any(list => string.Equals((string)list["displayName"], displayName, StringComparison.OrdinalIgnoreCase)))
            {
                result = GraphError("nameAlreadyExists", "A list, survey, discussion board, or document library with the specified title already exists in this Web site.");
                return 409;
            }

            string name = new string(displayName.Where(char.IsLetterOrDigit).ToArray());
            JObject list = new JObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["name"] = name,
                ["displayName"] = displayName,
                ["description"] = request["description"],
                ["webUrl"] = ((string)site["webUrl"] ?? string.Empty).TrimEnd('/') + "/" + name,
                ["list"] = new JObject { ["template"] = (string)(request["list"] as JObject)?["template"] ?? "genericList", ["hidden"] = false },
                ["columns"] = new JArray()
            };
            foreach (JObject column in ((request["columns"] as JArray) ?? new JArray()).OfType<JObject>())
                CreateColumn(null, (JArray)list["columns"], column, out _);
            lists.Add(list);
            Save(data);
            result = WithoutChildren(list);
            return 201;
        }

        private int CreateColumn(JObject data, JArray columns, JObject request, out JToken result)
        {
            string name = (string)request["name"];
            if (string.IsNullOrWhiteSpace(name))
            {
                result = GraphError("invalidRequest", "name is required.");
                return 400;
            }
            if (columns.Any(column => string.Equals((string)column["name"], name, StringComparison.OrdinalIgnoreCase)))
            {
                result = GraphError("nameAlreadyExists", "A duplicate field name \"" + name + "\" was found.");
                return 409;
            }

            JObject created = (JObject)request.DeepClone();
            foreach (JProperty property in created.Properties().Where(p => p.Name.StartsWith("@odata", StringComparison.Ordinal)).ToList())
                property.Remove();
            created["id"] = Guid.NewGuid().ToString();
            if (created["displayName"] == null)
                created["displayName"] = name;
            if (created["hidden"] == null)
                created["hidden"] = false;
            if (created["readOnly"] == null)
                created["readOnly"] = false;
            columns.Add(created);
            if (data != null)
                Save(data);
            result = created;
            return 201;
        }

        private void Save(JObject data)
        {
            string temp = m_dataFile + ".tmp";
            File.WriteAllText(temp, data.ToString(Formatting.Indented));
            if (File.Exists(m_dataFile))
                File.Delete(m_dataFile);
            File.Move(temp, m_dataFile);
        }

        private static bool SameSite(string webUrl, string host, string sitePath)
        {
            if (!Uri.TryCreate(webUrl, UriKind.Absolute, out Uri uri))
                return false;
            return string.Equals(uri.Host, host, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(uri.AbsolutePath.TrimEnd('/'), sitePath.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }

        private static JToken WithoutChildren(JToken item)
        {
            JObject copy = (JObject)item.DeepClone();
            copy.Remove("lists");
            copy.Remove("columns");
            return copy;
        }

        private static JObject Collection(IEnumerable<JToken> items)
        {
            return new JObject { ["value"] = new JArray(items.Select(item => item.DeepClone())) };
        }

        /// <summary>
        /// Error bodies carry only a code and a message, whereas Graph error objects also include
        /// an innerError with request details.
        /// </summary>
        private static JObject GraphError(string code, string message)
        {
            return new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } };
        }

        private static int NotFound(string path, out JToken result)
        {
            result = GraphError("BadRequest", "Resource not found for the segment '" + path + "'.");
            return 400;
        }

        private static int NotAllowed(out JToken result)
        {
            result = GraphError("BadRequest", "The method is not supported for this resource.");
            return 405;
        }
    }
}
