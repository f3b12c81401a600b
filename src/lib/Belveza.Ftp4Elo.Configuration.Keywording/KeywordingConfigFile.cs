using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration.Keywording
{
    /// <summary>
    /// The JSON file of the keywording framework's profiles.
    /// </summary>
    [JsonConfigFile("keywording.json")]
    public class KeywordingConfigFile
    {
        private BindingList<KeywordingProfile> m_profiles = new BindingList<KeywordingProfile>();

        public KeywordingConfigFile()
        {
        }

        [JsonProperty]
        public BindingList<KeywordingProfile> Profiles
        {
            get { return m_profiles; }
            private set { m_profiles = value ?? new BindingList<KeywordingProfile>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    [Serializable]
    public class KeywordingProfile : JsonConfigItem<KeywordingProfile>
    {
        public KeywordingProfile()
        {
        }

        public string Name { get; set; }
    }
}
