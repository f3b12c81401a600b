using System;

namespace Belveza.Ftp4Elo.Configuration.Security
{
    /// <summary>
    /// An Azure AD application registration of the credential store: the application with its
    /// tenant and either a client secret or a certificate (PFX file or its data). SharePoint
    /// repositories and mail actions refer to it by Id.
    /// </summary>
    [Serializable]
    public class AzureClientSecret : JsonConfigItem<AzureClientSecret>
    {
        public AzureClientSecret()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationId { get; set; }
        public string TenantId { get; set; }
        public string ClientSecret { get; set; }
        public string PfxFileName { get; set; }
        public string PfxPassword { get; set; }
        public byte[] PfxFileData { get; set; }
    }
}
