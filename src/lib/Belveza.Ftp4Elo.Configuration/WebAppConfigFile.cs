using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The JSON file of the web applications.
    /// </summary>
    [JsonConfigFile("webapps.json")]
    public class WebAppConfigFile
    {
        private BindingList<WebApp> m_webApps = new BindingList<WebApp>();

        public WebAppConfigFile()
        {
        }

        [JsonProperty]
        public BindingList<WebApp> WebApps
        {
            get { return m_webApps; }
            private set { m_webApps = value ?? new BindingList<WebApp>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    [Serializable]
    public class WebApp : JsonConfigItem<WebApp>
    {
        public WebApp()
        {
        }

        public string Name { get; set; }
    }
}
