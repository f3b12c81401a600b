using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration.Security
{
    /// <summary>
    /// The JSON file of the mandatories.
    /// </summary>
    [JsonConfigFile("mandatories.json")]
    public class MandatoryFile
    {
        private BindingList<Mandatory> m_mandatories = new BindingList<Mandatory>();

        public MandatoryFile()
        {
        }

        [JsonProperty]
        public BindingList<Mandatory> Mandatories
        {
            get { return m_mandatories; }
            private set { m_mandatories = value ?? new BindingList<Mandatory>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    [Serializable]
    public class Mandatory : JsonConfigItem<Mandatory>
    {
        public Mandatory()
        {
        }

        public string Name { get; set; }
    }
}
