using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Imports what a migration export wrote into the migration database DataSource (a JDBC data
    /// source) into the job's ELO repository: the schema, the documents with their files, and the
    /// archive paths, each when its flag is set. ExistingObjectsMethod says what happens to
    /// objects the repository already has.
    /// </summary>
    [Serializable]
    public class MigrationImportAction : Action
    {
        public MigrationImportAction()
        {
            ImportSchema = true;
            ImportDocuments = true;
            ImportDocumentFiles = true;
            ImportArcPaths = true;
        }

        /// <summary>
        /// The name of the JDBC data source (ServerConfig.DataSources) of the migration database.
        /// </summary>
        public string DataSource { get; set; }

        public MigrationExistingObjectsMethod ExistingObjectsMethod { get; set; }

        public bool ImportSchema { get; set; }

        public bool ImportDocuments { get; set; }

        public bool ImportDocumentFiles { get; set; }

        public bool ImportArcPaths { get; set; }

        public override string ToString()
        {
            return "Migration import";
        }
    }

    /// <summary>
    /// What a migration import does with an object the repository already has.
    /// </summary>
    public enum MigrationExistingObjectsMethod
    {
        Skip = 0,
        Overwrite = 1
    }
}
