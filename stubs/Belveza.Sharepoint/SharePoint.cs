// Stand-in for the vendor's SharePoint client library (Belveza.Sharepoint): a SharePoint
// connection over CSOM with app-only login and custom-field creation, working through the CSOM
// stand-in (stubs/Microsoft.SharePoint.Client) on the data file of the stand-in Graph service.
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Microsoft.SharePoint.Client;

namespace Belveza.Sharepoint
{
    public enum AuthMode
    {
        AzureADAppOnly
    }

    /// <summary>
    /// TEXT is the same member as Text under the spelling the field dialog uses.
    /// </summary>
    public enum CustomFieldType
    {
        Text,
        Note,
        Number,
        User,
        DateTime,
        Date,
        Taxonomy,
        TEXT = Text
    }

    public class CustomField
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public CustomFieldType FieldType { get; set; }
        public bool AddToDefaultView { get; set; }
        public bool Hidden { get; set; }
        public bool AllowMultipleValues { get; set; }
    }

    public class SharePoint : IDisposable
    {
        private readonly ClientContext m_clientContext;

        /// <summary>
        /// userName and password are for user logins and unused with AzureADAppOnly, which logs in
        /// with the application's client secret, or, without one, with its certificate (PFX data
        /// first, else the PFX file).
        /// </summary>
        public SharePoint(AuthMode authMode, string userName, string password, string siteUrl, string applicationId, string clientSecret, string tenantId, string pfxFileName, string pfxPassword, byte[] pfxFileData)
        {
            if (string.IsNullOrWhiteSpace(siteUrl))
                throw new ArgumentException("A site URL is required.", nameof(siteUrl));
            if (authMode != AuthMode.AzureADAppOnly)
                throw new NotSupportedException("Authentication mode " + authMode + " is not supported.");

            string secret = clientSecret;
            if (string.IsNullOrEmpty(secret))
            {
                byte[] pfx = pfxFileData != null && pfxFileData.Length > 0
                    ? pfxFileData
                    : (!string.IsNullOrWhiteSpace(pfxFileName) ? System.IO.File.ReadAllBytes(pfxFileName) : null);
                if (pfx == null)
                    throw new InvalidOperationException("Neither a client secret nor a certificate was given.");
                using (X509Certificate2 certificate = new X509Certificate2(pfx, pfxPassword))
                    secret = certificate.Thumbprint;
            }

            m_clientContext = new ClientContext(siteUrl)
            {
                Credentials = new NetworkCredential(applicationId, secret, tenantId)
            };
        }

        public ClientContext ClientContext => m_clientContext;
        public Web Web => m_clientContext.Web;

        /// <summary>
        /// Creates the field in the list (CAML schema with the field's type) and runs the query.
        /// </summary>
        public void CreateCustomField(List list, CustomField customField)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));
            if (customField == null || string.IsNullOrWhiteSpace(customField.Name))
                throw new ArgumentException("A field name is required.", nameof(customField));

            XElement schema = new XElement("Field",
                new XAttribute("ID", "{" + Guid.NewGuid() + "}"),
                new XAttribute("Name", customField.Name),
                new XAttribute("StaticName", customField.Name),
                new XAttribute("DisplayName", string.IsNullOrWhiteSpace(customField.DisplayName) ? customField.Name : customField.DisplayName),
                new XAttribute("Hidden", customField.Hidden ? "TRUE" : "FALSE"));
            switch (customField.FieldType)
            {
                case CustomFieldType.Note:
                    schema.Add(new XAttribute("Type", "Note"), new XAttribute("RichText", "FALSE"));
                    break;
                case CustomFieldType.Number:
                    schema.Add(new XAttribute("Type", "Number"));
                    break;
                case CustomFieldType.User:
                    schema.Add(new XAttribute("Type", customField.AllowMultipleValues ? "UserMulti" : "User"), new XAttribute("Mult", customField.AllowMultipleValues ? "TRUE" : "FALSE"));
                    break;
                case CustomFieldType.DateTime:
                    schema.Add(new XAttribute("Type", "DateTime"), new XAttribute("Format", "DateTime"));
                    break;
                case CustomFieldType.Date:
                    schema.Add(new XAttribute("Type", "DateTime"), new XAttribute("Format", "DateOnly"));
                    break;
                case CustomFieldType.Taxonomy:
                    schema.Add(new XAttribute("Type", customField.AllowMultipleValues ? "TaxonomyFieldTypeMulti" : "TaxonomyFieldType"), new XAttribute("Mult", customField.AllowMultipleValues ? "TRUE" : "FALSE"));
                    break;
                default:
                    schema.Add(new XAttribute("Type", "Text"));
                    break;
            }

            list.Fields.AddFieldAsXml(schema.ToString(SaveOptions.DisableFormatting), customField.AddToDefaultView, AddFieldOptions.AddFieldInternalNameHint);
            m_clientContext.ExecuteQuery();
        }

        public void Dispose()
        {
            m_clientContext.Dispose();
        }
    }
}
