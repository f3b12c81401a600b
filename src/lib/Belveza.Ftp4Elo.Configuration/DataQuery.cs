using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A stored SQL query: a .sql file in the queries folder (see DataQueryManager). Data pollers
    /// refer to it by Name.
    /// </summary>
    [Serializable]
    public class DataQuery
    {
        public DataQuery()
        {
        }

        /// <summary>
        /// The file name without extension.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The subfolder of the queries folder holding the file; empty for the folder itself.
        /// </summary>
        public string SubPath { get; set; }

        /// <summary>
        /// The full path of the query file.
        /// </summary>
        public string FileName { get; set; }
    }
}
