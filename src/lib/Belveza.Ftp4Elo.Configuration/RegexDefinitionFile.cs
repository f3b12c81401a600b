using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The named regular expressions of the configuration (a JSON config file of the store), which
    /// import rules refer to by caption.
    /// </summary>
    [JsonConfigFile("regexdefinitions.json")]
    public class RegexDefinitionFile
    {
        private BindingList<RegexDefinition> m_definitions = new BindingList<RegexDefinition>();

        public RegexDefinitionFile()
        {
        }

        [JsonProperty]
        public BindingList<RegexDefinition> Definitions
        {
            get { return m_definitions; }
            private set { m_definitions = value ?? new BindingList<RegexDefinition>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    /// <summary>
    /// A regular expression with its options and the sample lines it is tested with. A change
    /// to any property marks it dirty (not part of the clone or its MD5).
    /// </summary>
    [Serializable]
    public class RegexDefinition : JsonConfigItem<RegexDefinition>, IDirty
    {
        private string m_regex;
        private string m_caption;
        private string m_testSamples;
        private int m_rank;
        private bool m_ignoreCase;
        private bool m_multiLine;
        private bool m_singleLine;
        [NonSerialized]
        private bool m_isDirty;

        public RegexDefinition()
        {
        }

        public string Regex
        {
            get { return m_regex; }
            set { if (!Equals(m_regex, value)) { m_regex = value; m_isDirty = true; } }
        }

        public string Caption
        {
            get { return m_caption; }
            set { if (!Equals(m_caption, value)) { m_caption = value; m_isDirty = true; } }
        }

        /// <summary>
        /// Sample lines, one per line, that the expression is tested against.
        /// </summary>
        public string TestSamples
        {
            get { return m_testSamples; }
            set { if (!Equals(m_testSamples, value)) { m_testSamples = value; m_isDirty = true; } }
        }

        /// <summary>
        /// The sort order of the definitions.
        /// </summary>
        public int Rank
        {
            get { return m_rank; }
            set { if (!Equals(m_rank, value)) { m_rank = value; m_isDirty = true; } }
        }

        public bool IgnoreCase
        {
            get { return m_ignoreCase; }
            set { if (!Equals(m_ignoreCase, value)) { m_ignoreCase = value; m_isDirty = true; } }
        }

        public bool MultiLine
        {
            get { return m_multiLine; }
            set { if (!Equals(m_multiLine, value)) { m_multiLine = value; m_isDirty = true; } }
        }

        public bool SingleLine
        {
            get { return m_singleLine; }
            set { if (!Equals(m_singleLine, value)) { m_singleLine = value; m_isDirty = true; } }
        }

        [JsonIgnore]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>
        /// The expression with its options; throws ArgumentException for an invalid pattern.
        /// </summary>
        public System.Text.RegularExpressions.Regex GetRegex()
        {
            if (m_regex == null) throw new ArgumentNullException(nameof(Regex), "The regular expression is empty");

            RegexOptions options = RegexOptions.None;
            if (m_ignoreCase) options |= RegexOptions.IgnoreCase;
            if (m_multiLine) options |= RegexOptions.Multiline;
            if (m_singleLine) options |= RegexOptions.Singleline;

            return new System.Text.RegularExpressions.Regex(m_regex, options);
        }

        [OnDeserialized]
        private void OnDeserializedDefinition(StreamingContext context)
        {
            // Just read (from the file or as a clone): unchanged.
            m_isDirty = false;
        }

        public override string ToString()
        {
            return Caption ?? m_regex;
        }
    }
}
