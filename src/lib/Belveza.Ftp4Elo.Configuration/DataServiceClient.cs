using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Queries the data service of an import rule with sample meta data, as the import service does
    /// for a document. For SAPIdxConnector it sends
    /// GET &lt;IndexConnector URL&gt;/idx/call?sap_type=json&amp;&lt;parameters&gt; with the
    /// repository's HTTP user and password in the X-SAP-Idx-User / X-SAP-Idx-Pass headers (the
    /// request the generated ELO forms send too) and reads the JSON answer into keys: a nested
    /// value is named by its path in the {Key} form, e.g. "{header.BELNR}" or "{items[0].MATNR}".
    /// </summary>
    public class DataServiceClient
    {
        private const int TimeoutMilliseconds = 30000;

        private static readonly Regex m_placeholder = new Regex(@"^\{(?<name>[^{}]+)\}$");

        private readonly ImportRule m_importRule;
        private readonly Action m_action;
        private readonly ServerConfig m_serverConfig;

        /// <summary>
        /// The action is the import step the rule belongs to; its import job's repository is the
        /// service when the settings name none. Without a serverConfig the repositories are those
        /// of ServerConfig.GetInstance().
        /// </summary>
        public DataServiceClient(ImportRule importRule, Action action, ServerConfig serverConfig = null)
        {
            if (importRule == null)
                throw new ArgumentNullException(nameof(importRule));

            m_importRule = importRule;
            m_action = action;
            m_serverConfig = serverConfig;
        }

        /// <summary>
        /// Runs the query. Parameter values of the form "{Key}" take the value of that key from
        /// metaKeys or, failing that, systemVariables (ignoring case); a key "{Object.Property}"
        /// that is not given is also looked up as "{Property}". Throws WebException for an HTTP
        /// error of the service and DataServiceException for unusable settings or answers.
        /// </summary>
        public DataServiceResult QueryDataService(Dictionary<string, string> metaKeys, Dictionary<string, string> systemVariables = null)
        {
            DataServiceSettings settings = m_importRule.DataServiceSettings;
            if (settings == null)
                throw new DataServiceException("The import rule has no data service settings.");

            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Dictionary<string, string> source in new[] { systemVariables, metaKeys })
            {
                if (source == null)
                    continue;
                foreach (KeyValuePair<string, string> pair in source)
                {
                    if (pair.Key != null)
                        values[pair.Key] = pair.Value;
                }
            }

            switch (settings.ServiceType)
            {
                case DataServiceType.SAPIdxConnector:
                    return QuerySAPIdxConnector(settings, values);
                default:
                    throw new DataServiceException(string.Format("The data service type {0} reads a data source of the import service and cannot be queried here.", settings.ServiceType));
            }
        }

        #region SAP IndexConnector

        private DataServiceResult QuerySAPIdxConnector(DataServiceSettings settings, Dictionary<string, string> values)
        {
            SAPRepository repository = FindSAPRepository(settings);
            if (string.IsNullOrWhiteSpace(repository.EndPointURL))
                throw new DataServiceException(string.Format("The SAP repository {0} has no IndexConnector URL.", repository.AliasName));

            List<KeyValuePair<string, string>> query = new List<KeyValuePair<string, string>>();
            query.Add(new KeyValuePair<string, string>("sap_type", "json"));
            query.AddRange(SelectParameters(settings.Parameters, values));

            string url = repository.EndPointURL.Trim().TrimEnd('/') + "/idx/call?" +
                string.Join("&", query.Select(i => Uri.EscapeDataString(i.Key) + "=" + Uri.EscapeDataString(i.Value)));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Accept = "application/json";
            request.Timeout = TimeoutMilliseconds;
            request.ReadWriteTimeout = TimeoutMilliseconds;
            if (!string.IsNullOrEmpty(repository.HTTPUserName))
                request.Headers["X-SAP-Idx-User"] = repository.HTTPUserName;
            if (!string.IsNullOrEmpty(repository.HTTPPassword))
                request.Headers["X-SAP-Idx-Pass"] = repository.HTTPPassword;

            string text;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream, GetEncoding(response), true))
            {
                text = reader.ReadToEnd();
            }

            return new DataServiceResult(url, ParseJson(text));
        }

        /// <summary>
        /// The SAP repository DataSourceID names (by Id or alias), or else the repository of the
        /// import job of the action.
        /// </summary>
        private SAPRepository FindSAPRepository(DataServiceSettings settings)
        {
            ServerConfig config = m_serverConfig ?? ServerConfig.GetInstance();
            RepositoryBase repository;
            string name;
            if (!string.IsNullOrWhiteSpace(settings.DataSourceID))
            {
                name = settings.DataSourceID.Trim();
                repository = config.Repositories.GetById(name) ??
                    config.Repositories.FirstOrDefault(i => i != null && string.Equals(i.AliasName, name, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                ImportDir importDir = m_action?.Parent?.Parent;
                name = importDir?.RepositoryID;
                repository = importDir == null ? null : config.Repositories.GetById(importDir.RepositoryID);
            }

            if (repository == null)
                throw new DataServiceException(string.IsNullOrEmpty(name)
                    ? "No SAP repository is given for the data service (neither in its settings nor by the import job)."
                    : string.Format("The repository {0} of the data service does not exist.", name));
            SAPRepository sap = repository as SAPRepository;
            if (sap == null)
                throw new DataServiceException(string.Format("The repository {0} of the data service is no SAP repository.", repository.AliasName ?? name));
            return sap;
        }

        /// <summary>
        /// The parameters without a set name, then those of the first named set (in list order)
        /// whose required parameters all have a value. Parameters left without a value are not
        /// sent.
        /// </summary>
        private static List<KeyValuePair<string, string>> SelectParameters(ParameterCollection parameters, Dictionary<string, string> values)
        {
            List<Parameter> all = (parameters ?? new ParameterCollection()).Where(i => i != null && !string.IsNullOrWhiteSpace(i.Name)).ToList();
            List<Parameter> selected = all.Where(i => string.IsNullOrWhiteSpace(i.ParameterSetName)).ToList();

            foreach (Parameter parameter in selected)
            {
                if (parameter.Required && string.IsNullOrEmpty(ResolveValue(parameter.Value, values)))
                    throw new DataServiceException(string.Format("The required parameter {0} has no value.", parameter.Name));
            }

            List<string> setNames = all.Where(i => !string.IsNullOrWhiteSpace(i.ParameterSetName))
                .Select(i => i.ParameterSetName.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
            if (setNames.Count > 0)
            {
                string fulfilled = setNames.FirstOrDefault(set => all
                    .Where(i => string.Equals((i.ParameterSetName ?? string.Empty).Trim(), set, StringComparison.OrdinalIgnoreCase) && i.Required)
                    .All(i => !string.IsNullOrEmpty(ResolveValue(i.Value, values))));
                if (fulfilled == null)
                    throw new DataServiceException(string.Format("No parameter set has values for all of its required parameters ({0}).", string.Join(", ", setNames)));
                selected.AddRange(all.Where(i => string.Equals((i.ParameterSetName ?? string.Empty).Trim(), fulfilled, StringComparison.OrdinalIgnoreCase)));
            }

            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            foreach (Parameter parameter in selected)
            {
                string value = ResolveValue(parameter.Value, values);
                if (!string.IsNullOrEmpty(value))
                    result.Add(new KeyValuePair<string, string>(parameter.Name.Trim(), value));
            }
            return result;
        }

        private static string ResolveValue(string value, Dictionary<string, string> values)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            Match match = m_placeholder.Match(value.Trim());
            if (!match.Success)
                return value;

            string found;
            if (values.TryGetValue(match.Value, out found))
                return found;
            string name = match.Groups["name"].Value;
            int dot = name.IndexOf('.');
            if (dot > 0 && dot < name.Length - 1 && values.TryGetValue("{" + name.Substring(dot + 1) + "}", out found))
                return found;
            return null;
        }

        #endregion

        #region Answer

        private static Encoding GetEncoding(HttpWebResponse response)
        {
            try
            {
                if (!string.IsNullOrEmpty(response.CharacterSet))
                    return Encoding.GetEncoding(response.CharacterSet);
            }
            catch (ArgumentException)
            {
            }
            return new UTF8Encoding(false);
        }

        /// <summary>
        /// The values of a JSON answer by their path; dates and numbers stay as the service wrote
        /// them.
        /// </summary>
        private static Dictionary<string, string> ParseJson(string text)
        {
            Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(text))
                return keys;

            JToken root;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                {
                    root = JToken.ReadFrom(reader);
                }
            }
            catch (JsonException ex)
            {
                string start = text.Length > 200 ? text.Substring(0, 200) + "..." : text;
                throw new DataServiceException("The data service did not answer with JSON: " + start, ex);
            }

            Flatten(root, string.Empty, keys);
            return keys;
        }

        private static void Flatten(JToken token, string path, Dictionary<string, string> keys)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    foreach (JProperty property in ((JObject)token).Properties())
                        Flatten(property.Value, path.Length == 0 ? property.Name : path + "." + property.Name, keys);
                    break;
                case JTokenType.Array:
                    JArray array = (JArray)token;
                    for (int i = 0; i < array.Count; i++)
                        Flatten(array[i], path + "[" + i + "]", keys);
                    break;
                default:
                    JValue value = token as JValue;
                    string text = value == null || value.Value == null
                        ? string.Empty
                        : Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture);
                    if (value != null && value.Type == JTokenType.Boolean)
                        text = text.ToLowerInvariant();
                    keys["{" + (path.Length == 0 ? "Value" : path) + "}"] = text;
                    break;
            }
        }

        #endregion
    }
}
