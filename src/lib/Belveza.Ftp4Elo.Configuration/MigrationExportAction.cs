using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Exports the documents, folders and schema of the job's ELO repository into the migration
    /// database DataSource (a JDBC data source), as its Profile says. The profile is the JSON
    /// document the migration exporter reads; it is kept in server.xml in that form
    /// (ProfileJson).
    /// </summary>
    [Serializable]
    public class MigrationExportAction : Action
    {
        private MigrationProfile m_profile = new MigrationProfile();

        public MigrationExportAction()
        {
        }

        /// <summary>
        /// The name of the JDBC data source (ServerConfig.DataSources) of the migration database.
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// What is exported. Never null.
        /// </summary>
        [XmlIgnore]
        public MigrationProfile Profile
        {
            get { return m_profile; }
            set { m_profile = value ?? new MigrationProfile(); }
        }

        /// <summary>
        /// Profile as JSON (unset values left out): the form it is written to server.xml in.
        /// </summary>
        [Browsable(false)]
        [XmlElement("Profile")]
        public string ProfileJson
        {
            get { return MigrationProfile.ToJson(m_profile); }
            set { Profile = MigrationProfile.FromJson(value); }
        }

        public override string ToString()
        {
            return "Migration export";
        }
    }

    /// <summary>
    /// The settings of a migration export: the migration job it belongs to, the output file, the
    /// object-id and timestamp range, what is included, and the masks (DocMasks, empty: all), map
    /// domains and fixed metadata (MetaData) of the export.
    /// </summary>
    [Serializable]
    public class MigrationProfile
    {
        public MigrationProfile()
        {
            ExportStep = 1000;
            MaxExportFiles = 1;
        }

        public string MigrationJobId { get; set; }

        public string OutputFileName { get; set; }

        /// <summary>
        /// The number of objects exported per step.
        /// </summary>
        public int ExportStep { get; set; }

        public int MaxExportFiles { get; set; }

        public int? MinObjId { get; set; }

        public int? MaxObjId { get; set; }

        public string MinTStamp { get; set; }

        public string MaxTStamp { get; set; }

        public bool IncludeRelation { get; set; }

        public bool IncludeArcPath { get; set; }

        public bool IncludeDocHistory { get; set; }

        public bool IncludeEloDmDocs { get; set; }

        public bool IncludeReport { get; set; }

        public bool IncludeDocumentContent { get; set; }

        public bool IncludeSchema { get; set; }

        public string[] DocMasks { get; set; }

        public string[] MapDomains { get; set; }

        public Dictionary<string, string> MetaData { get; set; }

        /// <summary>
        /// The profile as indented JSON without the unset (null) values; null for no profile.
        /// </summary>
        public static string ToJson(MigrationProfile profile)
        {
            if (profile == null)
                return null;

            return JsonConvert.SerializeObject(profile, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }

        /// <summary>
        /// Reads a profile written by ToJson; empty text gives a new profile. Metadata names are
        /// compared case-insensitively, as the editor keeps them.
        /// </summary>
        public static MigrationProfile FromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return new MigrationProfile();

            MigrationProfile profile = JsonConvert.DeserializeObject<MigrationProfile>(json) ?? new MigrationProfile();
            if (profile.MetaData != null)
                profile.MetaData = new Dictionary<string, string>(profile.MetaData, StringComparer.OrdinalIgnoreCase);
            return profile;
        }
    }
}
