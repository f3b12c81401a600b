using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Keeps ELO folders of the job's repository and folders of SharePoint document libraries or
    /// CMIS repositories in step, one Assignments entry per pair of folders.
    /// </summary>
    [Serializable]
    public class SharePointSyncAction : Action
    {
        private BindingList<SharePointSyncAssignment> m_assignments = new BindingList<SharePointSyncAssignment>();

        public SharePointSyncAction()
        {
        }

        [XmlArrayItem("Assignment")]
        public BindingList<SharePointSyncAssignment> Assignments
        {
            get { return m_assignments; }
            set { m_assignments = value ?? new BindingList<SharePointSyncAssignment>(); }
        }

        public override string ToString()
        {
            return "SharePoint sync";
        }

        /// <summary>
        /// A deep copy's list does not listen to its assignments' changes again by itself, so it is
        /// rebuilt around them (the BindingList constructor hooks every item).
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_assignments = new BindingList<SharePointSyncAssignment>((m_assignments ?? new BindingList<SharePointSyncAssignment>()).ToList());
        }
    }

    /// <summary>
    /// One synchronised pair of folders: the ELO folder SourceFolderId and the folder
    /// TargetFolderId of a target repository (a SharePoint or CMIS repository of the
    /// configuration, by alias). A SharePoint target also names the site and the document library
    /// (id, with name and URL kept for display) and the Azure application (CredentialId) that
    /// reaches them. Masks filter the ELO documents by their mask, as MaskMode says. With
    /// UseSyncDatabase the sync state is kept in the data source SyncDataSource (empty: the
    /// service's SQLite default). Changes are announced, so the grid shows values set by code.
    /// </summary>
    [Serializable]
    public class SharePointSyncAssignment : INotifyPropertyChanged
    {
        private SharePointSyncDirection m_direction;
        private string m_sourceFolderId;
        private string m_targetRepository;
        private string m_targetRepositoryType;
        private string m_credentialId;
        private string m_targetSiteId;
        private string m_targetSiteName;
        private string m_targetSiteUrl;
        private string m_targetListId;
        private string m_targetListName;
        private string m_targetListUrl;
        private string m_targetFolderId;
        private bool m_includeReferences;
        private SharePointSyncMaskMode m_maskMode;
        private string m_masks;
        private bool m_useSyncDatabase;
        private string m_syncDataSource;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public SharePointSyncAssignment()
        {
        }

        public SharePointSyncDirection Direction
        {
            get { return m_direction; }
            set { Set(ref m_direction, value); }
        }

        /// <summary>
        /// The ELO folder (object id or path).
        /// </summary>
        public string SourceFolderId
        {
            get { return m_sourceFolderId; }
            set { Set(ref m_sourceFolderId, value); }
        }

        /// <summary>
        /// The AliasName of the target repository.
        /// </summary>
        public string TargetRepository
        {
            get { return m_targetRepository; }
            set { Set(ref m_targetRepository, value); }
        }

        /// <summary>
        /// The kind of the target repository (RepositoryBase.Type, e.g. "SharePoint" or "CMIS").
        /// </summary>
        public string TargetRepositoryType
        {
            get { return m_targetRepositoryType; }
            set { Set(ref m_targetRepositoryType, value); }
        }

        /// <summary>
        /// The Id of the credential store's Azure client secret used for a SharePoint target.
        /// </summary>
        public string CredentialId
        {
            get { return m_credentialId; }
            set { Set(ref m_credentialId, value); }
        }

        public string TargetSiteId
        {
            get { return m_targetSiteId; }
            set { Set(ref m_targetSiteId, value); }
        }

        public string TargetSiteName
        {
            get { return m_targetSiteName; }
            set { Set(ref m_targetSiteName, value); }
        }

        public string TargetSiteUrl
        {
            get { return m_targetSiteUrl; }
            set { Set(ref m_targetSiteUrl, value); }
        }

        public string TargetListId
        {
            get { return m_targetListId; }
            set { Set(ref m_targetListId, value); }
        }

        public string TargetListName
        {
            get { return m_targetListName; }
            set { Set(ref m_targetListName, value); }
        }

        public string TargetListUrl
        {
            get { return m_targetListUrl; }
            set { Set(ref m_targetListUrl, value); }
        }

        /// <summary>
        /// The folder in the target (id or path); empty means the library's or repository's root.
        /// </summary>
        public string TargetFolderId
        {
            get { return m_targetFolderId; }
            set { Set(ref m_targetFolderId, value); }
        }

        /// <summary>
        /// Also synchronises the documents that are only referenced in the ELO folder.
        /// </summary>
        public bool IncludeReferences
        {
            get { return m_includeReferences; }
            set { Set(ref m_includeReferences, value); }
        }

        public SharePointSyncMaskMode MaskMode
        {
            get { return m_maskMode; }
            set { Set(ref m_maskMode, value); }
        }

        /// <summary>
        /// The ELO mask names MaskMode applies, separated by ';' or ','.
        /// </summary>
        public string Masks
        {
            get { return m_masks; }
            set { Set(ref m_masks, value); }
        }

        public bool UseSyncDatabase
        {
            get { return m_useSyncDatabase; }
            set { Set(ref m_useSyncDatabase, value); }
        }

        /// <summary>
        /// The name of the data source (ServerConfig.DataSources) of the sync database.
        /// </summary>
        public string SyncDataSource
        {
            get { return m_syncDataSource; }
            set { Set(ref m_syncDataSource, value); }
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Which way a SharePoint sync assignment copies: from ELO to the target, from the target to
    /// ELO, or both ways.
    /// </summary>
    public enum SharePointSyncDirection
    {
        EloToTarget = 0,
        TargetToElo,
        Bidirectional
    }

    /// <summary>
    /// How the Masks of a SharePoint sync assignment filter the ELO documents: not at all, only
    /// those masks, or all but those masks.
    /// </summary>
    public enum SharePointSyncMaskMode
    {
        All = 0,
        Include,
        Exclude
    }
}
