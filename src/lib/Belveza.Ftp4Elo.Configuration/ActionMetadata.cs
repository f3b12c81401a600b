using System;
using System.Collections.Generic;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// What the action picker shows about an action type besides its name: the category it is
    /// grouped under and the kinds of repository (RepositoryBase.Type) the action works with; an
    /// empty list means the action does not use a repository.
    /// </summary>
    public sealed class ActionMetadata
    {
        public ActionMetadata(string category, params string[] supportedRepositoryTypes)
        {
            Category = category;
            SupportedRepositoryTypes = supportedRepositoryTypes ?? new string[0];
        }

        public string Category { get; private set; }

        public string[] SupportedRepositoryTypes { get; private set; }
    }

    /// <summary>
    /// The metadata of the action types the configuration knows.
    /// </summary>
    public static class ActionMetadataCatalog
    {
        public const string DefaultCategory = "Standard";

        private static readonly ActionMetadata s_default = new ActionMetadata(DefaultCategory);

        private static readonly Dictionary<Type, ActionMetadata> s_metadata = new Dictionary<Type, ActionMetadata>
        {
            { typeof(XMLImportAction), new ActionMetadata("Import", "ELO", "SAP", "CMIS", "SharePoint", "NGX") },
            { typeof(AutomationServiceAction), new ActionMetadata("Import", "ELO") },
            { typeof(XMLExportAction), new ActionMetadata("Export", "ELO") },
            { typeof(FileMetadataInfoAction), new ActionMetadata("Files") },
            { typeof(UnzipAction), new ActionMetadata("Files") },
            { typeof(PDFAnalyzerAction), new ActionMetadata("Conversion") },
            { typeof(PS2PDFAction), new ActionMetadata("Conversion") },
            { typeof(ServiceControlAction), new ActionMetadata("System") },
            { typeof(SleepAction), new ActionMetadata("System") },
            { typeof(DataPollerAction), new ActionMetadata("Import", "ELO", "SAP", "CMIS", "SharePoint", "NGX") },
            { typeof(ExchangeDownloadAction), new ActionMetadata("Download") },
            { typeof(GenericAction), new ActionMetadata(DefaultCategory) },
            { typeof(LdapImportAction), new ActionMetadata("Synchronization", "ELO") },
            { typeof(SharePointSyncAction), new ActionMetadata("Synchronization", "SharePoint") },
            { typeof(MigrationExportAction), new ActionMetadata("Migration", "ELO") },
            { typeof(MigrationImportAction), new ActionMetadata("Migration", "ELO") },
        };

        /// <summary>
        /// The metadata of an action definition: an action Type, an action object or the definition
        /// of a generic action. Anything else (null included) gets the default category and no
        /// repository; never null.
        /// </summary>
        public static ActionMetadata Get(object definition)
        {
            Type type = definition as Type ?? (definition as Action)?.GetType();
            if (definition is GenericActionDefinition)
                type = typeof(GenericAction);
            ActionMetadata metadata;
            if (type != null && s_metadata.TryGetValue(type, out metadata))
                return metadata;

            return s_default;
        }
    }
}
