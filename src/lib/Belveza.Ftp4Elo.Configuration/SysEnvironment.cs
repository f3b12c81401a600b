using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The environment parameters of the configuration (a JSON config file of the store): named
    /// values that settings refer to as ${NAME} (URLs, user names, passwords...), so one
    /// configuration serves several stages. ExpandEnvironment replaces the placeholders.
    /// </summary>
    [JsonConfigFile("sysenvironment.json")]
    public class SysEnvironment
    {
        /// <summary>
        /// The parameter that names the stage (DEV, TEST, PROD...) of this configuration.
        /// </summary>
        public const string STAGE_VARIABLE = "STAGE";

        private static readonly string[] s_specialVariableNames = { STAGE_VARIABLE };
        private static readonly Regex s_placeholder = new Regex(@"\$\{([^{}]+)\}", RegexOptions.Compiled);

        private static readonly object s_fallbackLock = new object();
        private static SysEnvironment s_fallback = null;
        private static string s_fallbackPath = null;
        private static DateTime s_fallbackTime = DateTime.MinValue;

        private BindingList<SysEnvironmentParameter> m_parameters;

        public SysEnvironment()
        {
            Parameters = new BindingList<SysEnvironmentParameter>();
        }

        /// <summary>
        /// The environment of the configuration: the one the JSON store holds (the same object the
        /// environment screen edits). Before the store exists, the file is read from the
        /// configuration folder (read again when the folder or the file changes).
        /// </summary>
        public static SysEnvironment GetInstance()
        {
            JsonConfigStore store = JsonConfigStore.GetSingleton();
            if (store != null)
            {
                return store.Query<SysEnvironment>();
            }

            string path = Path.Combine(Ftp4EloGlobals.ConfigPath, JsonConfigStore.GetFileName(typeof(SysEnvironment)));
            lock (s_fallbackLock)
            {
                DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
                if (s_fallback == null || !string.Equals(s_fallbackPath, path, StringComparison.Ordinal) || time != s_fallbackTime)
                {
                    s_fallback = Load(path);
                    s_fallbackPath = path;
                    s_fallbackTime = time;
                }
                return s_fallback;
            }
        }

        private static SysEnvironment Load(string path)
        {
            if (!File.Exists(path)) return new SysEnvironment();

            var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            return JsonConvert.DeserializeObject<SysEnvironment>(File.ReadAllText(path, Encoding.UTF8), settings) ?? new SysEnvironment();
        }

        [JsonProperty]
        public BindingList<SysEnvironmentParameter> Parameters
        {
            get { return m_parameters; }
            private set
            {
                if (m_parameters != null) m_parameters.ListChanged -= Parameters_ListChanged;

                m_parameters = value ?? new BindingList<SysEnvironmentParameter>();
                m_parameters.ListChanged += Parameters_ListChanged;
                foreach (SysEnvironmentParameter p in m_parameters)
                {
                    if (p != null) p.ParentObject = this;
                }
            }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }

        private void Parameters_ListChanged(object sender, ListChangedEventArgs e)
        {
            if ((e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
                && e.NewIndex >= 0 && e.NewIndex < m_parameters.Count && m_parameters[e.NewIndex] != null)
            {
                m_parameters[e.NewIndex].ParentObject = this;
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                foreach (SysEnvironmentParameter p in m_parameters)
                {
                    if (p != null) p.ParentObject = this;
                }
            }
        }

        /// <summary>
        /// Replaces every ${NAME} whose NAME is a parameter (case-insensitive) with the parameter's
        /// value, itself expanded; unknown placeholders (and self-references) stay as they are.
        /// </summary>
        public string ExpandEnvironment(string value)
        {
            return Expand(value, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        private string Expand(string value, HashSet<string> expanding)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOf("${", StringComparison.Ordinal) < 0) return value;

            return s_placeholder.Replace(value, match =>
            {
                string name = match.Groups[1].Value.Trim();
                SysEnvironmentParameter parameter = FindParameter(name);
                if (parameter == null || expanding.Contains(name)) return match.Value;

                expanding.Add(name);
                string expanded = Expand(parameter.Value ?? string.Empty, expanding);
                expanding.Remove(name);
                return expanded;
            });
        }

        /// <summary>
        /// The parameter of that name; of several with the same name the one with the lowest rank.
        /// </summary>
        private SysEnvironmentParameter FindParameter(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;

            return m_parameters
                .Where(p => p != null && string.Equals(p.Name?.Trim(), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(p => p.Rank)
                .FirstOrDefault();
        }

        /// <summary>
        /// The expanded value of a parameter, or null when there is none of that name.
        /// </summary>
        internal string GetParameterValue(string name)
        {
            SysEnvironmentParameter parameter = FindParameter(name);
            return parameter == null ? null : ExpandEnvironment(parameter.Value ?? string.Empty);
        }

        /// <summary>
        /// The parameter names the program gives a meaning to; as placeholders ("${STAGE}") or as
        /// bare names ("STAGE").
        /// </summary>
        public IEnumerable GetSpecialVariableNames(bool asPlaceholders)
        {
            return s_specialVariableNames.Select(n => asPlaceholders ? "${" + n + "}" : n).ToList();
        }

        /// <summary>
        /// Adds the parameters marked AsVariable (expanded) to a set of environment variables for
        /// a process; with overwrite an existing variable of the same name is replaced, else kept.
        /// </summary>
        public IDictionary<string, string> GetEnvironmentVariablesDictionary(IDictionary<string, string> variables, bool overwrite)
        {
            if (variables == null) variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            var names = m_parameters
                .Where(p => p != null && p.AsVariable && !string.IsNullOrWhiteSpace(p.Name))
                .Select(p => p.Name.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase);

            foreach (string name in names)
            {
                if (overwrite || !variables.ContainsKey(name))
                {
                    variables[name] = GetParameterValue(name);
                }
            }

            return variables;
        }
    }

    /// <summary>
    /// One environment parameter (a row of the environment screen).
    /// </summary>
    [Serializable]
    public class SysEnvironmentParameter : JsonConfigItem<SysEnvironmentParameter>
    {
        [NonSerialized]
        private SysEnvironment m_parentObject;

        public SysEnvironmentParameter()
        {
        }

        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Also handed to started processes (scripts, editors) as an environment variable.
        /// </summary>
        public bool AsVariable { get; set; }

        /// <summary>
        /// The value is secret (shown and kept as a password by the service).
        /// </summary>
        public bool Encrypted { get; set; }

        /// <summary>
        /// The service needs a value for it.
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Of several parameters with one name, the lowest rank counts.
        /// </summary>
        public int Rank { get; set; }

        /// <summary>
        /// The environment this parameter belongs to.
        /// </summary>
        [JsonIgnore]
        public SysEnvironment ParentObject
        {
            get { return m_parentObject; }
            internal set { m_parentObject = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
