using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration.Security
{
    /// <summary>
    /// The JSON file of the functional roles.
    /// </summary>
    [JsonConfigFile("functionalroles.json")]
    public class FunctionalRoleFile
    {
        private BindingList<FunctionalRole> m_roles = new BindingList<FunctionalRole>();

        public FunctionalRoleFile()
        {
        }

        [JsonProperty]
        public BindingList<FunctionalRole> Roles
        {
            get { return m_roles; }
            private set { m_roles = value ?? new BindingList<FunctionalRole>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    [Serializable]
    public class FunctionalRole : JsonConfigItem<FunctionalRole>
    {
        public FunctionalRole()
        {
        }

        public string Name { get; set; }
    }
}
