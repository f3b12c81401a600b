/*
 * Holds the mailboxes and service instances of the server's JSON configuration file, whose file
 * name the JsonConfigFile attribute gives. The JsonProperty attributes let Newtonsoft.Json set
 * both lists even though their setters are private, and ExtensionData carries the fields these
 * classes have no property for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The JSON file of the server's mailboxes and service instances.
    /// </summary>
    [JsonConfigFile("serverconfig.json")]
    public class ServerConfigFile
    {
        private BindingList<Mailbox> m_mailboxes = new BindingList<Mailbox>();
        private BindingList<ServiceInstance> m_serviceInstances = new BindingList<ServiceInstance>();

        public ServerConfigFile()
        {
        }

        [JsonProperty]
        public BindingList<Mailbox> Mailboxes
        {
            get { return m_mailboxes; }
            // A null given to the setter, such as a JSON null, becomes an empty list, so Mailboxes
            // is never null for the grids.
            private set { m_mailboxes = value ?? new BindingList<Mailbox>(); }
        }

        [JsonProperty]
        public BindingList<ServiceInstance> ServiceInstances
        {
            get { return m_serviceInstances; }
            // The same null guard as Mailboxes, so ServiceInstances is never null either.
            private set { m_serviceInstances = value ?? new BindingList<ServiceInstance>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    [Serializable]
    public class Mailbox : JsonConfigItem<Mailbox>
    {
        public Mailbox()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class ServiceInstance : JsonConfigItem<ServiceInstance>
    {
        public ServiceInstance()
        {
        }

        public string Name { get; set; }
    }
}
