using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The CSV data import of an import rule ("Data-Import" tab): the import service looks up the
    /// record of the CSV file whose KeyColumn equals the value of KeyExpression for the document
    /// and adds the record's columns to the document's meta data.
    /// </summary>
    [Serializable]
    public class CSVDataImportSettings : CloningBase<CSVDataImportSettings>
    {
        public CSVDataImportSettings()
        {
            Delimiter = ";";
            HasHeader = true;
        }

        public bool UseDataImport { get; set; }

        /// <summary>
        /// The CSV file; a relative path is relative to the configuration folder.
        /// </summary>
        public string FileName { get; set; }

        public string Delimiter { get; set; }

        /// <summary>
        /// Whether the first line names the columns (otherwise they are Column1, Column2 ...).
        /// </summary>
        public bool HasHeader { get; set; }

        public string KeyColumn { get; set; }

        /// <summary>
        /// The expression (e.g. "{Invoice.Number}") whose value is looked up in KeyColumn.
        /// </summary>
        public string KeyExpression { get; set; }
    }
}
