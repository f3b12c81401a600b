using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Polls a data source for new records and imports each record by the rules of its
    /// import-rules file. A JDBC source reads the rows of a query (inline Query, else the
    /// configured data query QueryName) from the data source DataSource; an HTTP source reads the
    /// records at RecordPath of the JSON that Endpoint answers. The watermark (the largest
    /// BookmarkColumn value imported) is kept in BookmarkFile and replaces {DateStart} in the next
    /// query; InitialDateStart is used before the first run. Changes are announced, so an editor
    /// shows a value set by code (e.g. the import-rules file picked by SelectImportRules).
    /// </summary>
    [Serializable]
    public class DataPollerAction : Action, IImportRuleAction, INotifyPropertyChanged
    {
        private DataPollerSourceType m_sourceType = DataPollerSourceType.Jdbc;
        private string m_dataSource;
        private string m_queryName;
        private string m_query;
        private int m_previewTop = 10;
        private string m_previewWhere;
        private string m_endpoint;
        private string m_credential;
        private string m_recordPath;
        private string m_importRulesFile;
        private string m_idColumn;
        private string m_bookmarkColumn;
        private string m_bookmarkFile;
        private string m_initialDateStart;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public DataPollerAction()
        {
        }

        public DataPollerSourceType SourceType
        {
            get { return m_sourceType; }
            set { Set(ref m_sourceType, value); }
        }

        /// <summary>
        /// The name of the JDBC data source (ServerConfig.DataSources) the query runs on.
        /// </summary>
        public string DataSource
        {
            get { return m_dataSource; }
            set { Set(ref m_dataSource, value); }
        }

        /// <summary>
        /// The name of a configured data query (DataQueryManager), used when Query is empty.
        /// </summary>
        public string QueryName
        {
            get { return m_queryName; }
            set { Set(ref m_queryName, value); }
        }

        /// <summary>
        /// The SQL query; {DateStart} stands for the current watermark.
        /// </summary>
        public string Query
        {
            get { return m_query; }
            set { Set(ref m_query, value); }
        }

        /// <summary>
        /// The number of rows the import-rule editor reads as sample records: 0 reads none, a
        /// negative number reads all.
        /// </summary>
        public int PreviewTop
        {
            get { return m_previewTop; }
            set { Set(ref m_previewTop, value); }
        }

        /// <summary>
        /// A condition that narrows the sample rows of the import-rule editor (not the import).
        /// </summary>
        public string PreviewWhere
        {
            get { return m_previewWhere; }
            set { Set(ref m_previewWhere, value); }
        }

        /// <summary>
        /// The URL of an HTTP source; {DateStart} stands for the current watermark.
        /// </summary>
        public string Endpoint
        {
            get { return m_endpoint; }
            set { Set(ref m_endpoint, value); }
        }

        /// <summary>
        /// The UserName of the credential-store user credential the HTTP source logs in with;
        /// empty means no authentication.
        /// </summary>
        public string Credential
        {
            get { return m_credential; }
            set { Set(ref m_credential, value); }
        }

        /// <summary>
        /// The path of the record array in the JSON an HTTP source answers; empty means the
        /// answer itself.
        /// </summary>
        public string RecordPath
        {
            get { return m_recordPath; }
            set { Set(ref m_recordPath, value); }
        }

        public string ImportRulesFile
        {
            get { return m_importRulesFile; }
            set { Set(ref m_importRulesFile, value); }
        }

        /// <summary>
        /// The column that identifies a record (the name of its import).
        /// </summary>
        public string IdColumn
        {
            get { return m_idColumn; }
            set { Set(ref m_idColumn, value); }
        }

        /// <summary>
        /// The column whose largest imported value becomes the next watermark.
        /// </summary>
        public string BookmarkColumn
        {
            get { return m_bookmarkColumn; }
            set { Set(ref m_bookmarkColumn, value); }
        }

        /// <summary>
        /// The file that keeps the watermark; empty means a default file in the import folder.
        /// </summary>
        public string BookmarkFile
        {
            get { return m_bookmarkFile; }
            set { Set(ref m_bookmarkFile, value); }
        }

        /// <summary>
        /// The {DateStart} value of the first run, before a watermark was kept.
        /// </summary>
        public string InitialDateStart
        {
            get { return m_initialDateStart; }
            set { Set(ref m_initialDateStart, value); }
        }

        public override string ToString()
        {
            return "Data poller (" + m_sourceType.ToString().ToUpperInvariant() + ")";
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
    /// Where a data poller reads its records.
    /// </summary>
    public enum DataPollerSourceType
    {
        /// <summary>
        /// Another spelling of Jdbc (Extensions.cs); declared first so Jdbc is the name the value
        /// shows, and not written to XML.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        JDBC = 0,
        Jdbc = 0,
        Http = 1
    }
}
