using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Belveza.Azure.Graph;

namespace Belveza.Ftp4Elo.Configuration.Security
{
    /// <summary>
    /// Logs a Graph helper in with an Azure application of the credential store.
    /// </summary>
    public static class AzureClientSecretValidationAction
    {
        /// <summary>
        /// Initializes the helper with the application's client secret, or, when no secret is
        /// stored, with its certificate (PFX data first, else the PFX file). The returned object
        /// is the helper itself: disposing it ends the session.
        /// </summary>
        public static IDisposable InitializeGraphHelper(GraphHelper graphHelper, AzureClientSecret clientSecret)
        {
            if (graphHelper == null)
                throw new ArgumentNullException(nameof(graphHelper));
            if (clientSecret == null)
                throw new ArgumentNullException(nameof(clientSecret));

            if (!string.IsNullOrEmpty(clientSecret.ClientSecret))
            {
                graphHelper.Initialize(clientSecret.TenantId, clientSecret.ApplicationId, clientSecret.ClientSecret);
            }
            else if ((clientSecret.PfxFileData != null && clientSecret.PfxFileData.Length > 0) || !string.IsNullOrWhiteSpace(clientSecret.PfxFileName))
            {
                byte[] pfx = clientSecret.PfxFileData != null && clientSecret.PfxFileData.Length > 0
                    ? clientSecret.PfxFileData
                    : File.ReadAllBytes(clientSecret.PfxFileName);
                graphHelper.Initialize(clientSecret.TenantId, clientSecret.ApplicationId, new X509Certificate2(pfx, clientSecret.PfxPassword, X509KeyStorageFlags.Exportable));
            }
            else
            {
                throw new InvalidOperationException("The Azure application '" + (clientSecret.ApplicationName ?? clientSecret.ApplicationId) + "' has neither a client secret nor a certificate.");
            }

            return graphHelper;
        }
    }
}
