using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Downloads the mails of an Exchange Online (Office 365) mailbox into the job's folder, as
    /// mail files and/or attachments with meta files, for the import that follows. It logs in
    /// with an Azure application (ClientId, TenantId, ClientSecret, copied from the credential
    /// store entry ClientSecretId) and can purge the mails it has exported.
    /// </summary>
    [Serializable]
    public class ExchangeDownloadAction : Action
    {
        public ExchangeDownloadAction()
        {
        }

        public O365DownloaderType DownloaderType { get; set; }

        #region Azure application

        /// <summary>
        /// The Id of the credential store's Azure client secret (Security.AzureClientSecret) the
        /// application values below were copied from.
        /// </summary>
        public string ClientSecretId { get; set; }

        public string ClientId { get; set; }

        public string TenantId { get; set; }

        public string ClientSecret { get; set; }

        #endregion

        #region What is exported

        public int MaxItems { get; set; }

        /// <summary>
        /// Mail folders whose name matches this regular expression are skipped.
        /// </summary>
        public string ExcludeFolderRegEx { get; set; }

        public bool UseNetExporter { get; set; }

        public bool WriteSignalFiles { get; set; }

        public bool MakeSubDirs { get; set; }

        public bool TagMails { get; set; }

        public bool Recursive { get; set; }

        public bool ExportInline { get; set; }

        public bool ReExport { get; set; }

        public bool MetaFilesAttachments { get; set; }

        public bool MetaFiles { get; set; }

        public bool Attachments { get; set; }

        public bool Emails { get; set; }

        #endregion

        #region Purge

        /// <summary>
        /// Removes exported mails from the mailbox (or moves them, with PurgeMoveToOtherFolder).
        /// </summary>
        public bool Purge { get; set; }

        public bool PurgeMoveToOtherFolder { get; set; }

        /// <summary>
        /// Only mails at least this many days old are purged; null sets no minimum age.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? PurgeMinAgeInDays { get; set; }

        public string PurgeProperty { get; set; }

        #endregion

        public override string ToString()
        {
            return "Exchange download";
        }
    }

    /// <summary>
    /// How an Exchange download logs in. ModernCredential always uses the Azure application of
    /// ClientSecretId; with CustomCredential the application is optional. Undefined means none was
    /// chosen yet.
    /// </summary>
    public enum O365DownloaderType
    {
        Undefined = 0,
        ModernCredential = 1,
        CustomCredential = 2
    }
}
