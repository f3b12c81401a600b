using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration.Security
{
    /// <summary>
    /// The JSON credential store: API keys, AI endpoints, client roles, Azure client secrets,
    /// user credentials and trusted hosts. Other records refer to a client secret or a user
    /// credential by its Id.
    /// </summary>
    [JsonConfigFile("credentials.json")]
    public class CredentialStoreFile
    {
        private BindingList<ApiKey> m_apiKeys = new BindingList<ApiKey>();
        private BindingList<AIEndpoint> m_aiEndpoints = new BindingList<AIEndpoint>();
        private BindingList<SecurityRole> m_securityRoles = new BindingList<SecurityRole>();
        private BindingList<AzureClientSecret> m_clientSecrets = new BindingList<AzureClientSecret>();
        private BindingList<UserCredential> m_userCredentials = new BindingList<UserCredential>();
        private BindingList<TrustedHost> m_trustedHosts = new BindingList<TrustedHost>();

        public CredentialStoreFile()
        {
        }

        [JsonProperty]
        public BindingList<ApiKey> APIKeys
        {
            get { return m_apiKeys; }
            private set { m_apiKeys = value ?? new BindingList<ApiKey>(); }
        }

        [JsonProperty]
        public BindingList<AIEndpoint> AIEndpoints
        {
            get { return m_aiEndpoints; }
            private set { m_aiEndpoints = value ?? new BindingList<AIEndpoint>(); }
        }

        [JsonProperty]
        public BindingList<SecurityRole> SecurityRoles
        {
            get { return m_securityRoles; }
            private set { m_securityRoles = value ?? new BindingList<SecurityRole>(); }
        }

        [JsonProperty]
        public BindingList<AzureClientSecret> ClientSecrets
        {
            get { return m_clientSecrets; }
            private set { m_clientSecrets = value ?? new BindingList<AzureClientSecret>(); }
        }

        [JsonProperty]
        public BindingList<UserCredential> UserCredentials
        {
            get { return m_userCredentials; }
            private set { m_userCredentials = value ?? new BindingList<UserCredential>(); }
        }

        [JsonProperty]
        public BindingList<TrustedHost> TrustedHosts
        {
            get { return m_trustedHosts; }
            private set { m_trustedHosts = value ?? new BindingList<TrustedHost>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    [Serializable]
    public class ApiKey : JsonConfigItem<ApiKey>
    {
        public ApiKey()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class AIEndpoint : JsonConfigItem<AIEndpoint>
    {
        public AIEndpoint()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class SecurityRole : JsonConfigItem<SecurityRole>
    {
        public SecurityRole()
        {
        }

        public string Name { get; set; }
    }

    /// <summary>
    /// A login of the credential store. LDAP server profiles refer to it by Id, the data poller
    /// by UserName.
    /// </summary>
    [Serializable]
    public class UserCredential : JsonConfigItem<UserCredential>
    {
        public UserCredential()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
        public string UserName { get; set; }
        public string DomainName { get; set; }
    }

    [Serializable]
    public class TrustedHost : JsonConfigItem<TrustedHost>
    {
        public TrustedHost()
        {
        }

        public string Name { get; set; }
    }
}
