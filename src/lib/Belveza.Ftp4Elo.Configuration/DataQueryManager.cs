using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The stored SQL queries: every *.sql file in the queries folder and its subfolders, read
    /// when the manager is created.
    /// </summary>
    public class DataQueryManager
    {
        private const string QueryFileExtension = ".sql";

        private readonly string m_queriesPath;
        private readonly Dictionary<string, DataQuery> m_queries = new Dictionary<string, DataQuery>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the queries of queriesPath; null takes the "queries" folder of the configuration
        /// folder (Ftp4EloGlobals.ConfigPath).
        /// </summary>
        public DataQueryManager(string queriesPath)
        {
            m_queriesPath = string.IsNullOrEmpty(queriesPath) ? Path.Combine(Ftp4EloGlobals.ConfigPath, "queries") : queriesPath;
            Load();
        }

        public string QueriesPath
        {
            get { return m_queriesPath; }
        }

        /// <summary>
        /// The queries by Name (ignoring case). Where two subfolders hold a file of the same name,
        /// the one nearer the queries folder wins (then the first in ordinal path order).
        /// </summary>
        public IDictionary<string, DataQuery> Queries
        {
            get { return m_queries; }
        }

        private void Load()
        {
            if (!Directory.Exists(m_queriesPath))
                return;

            string root = Path.GetFullPath(m_queriesPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // All files are listed and filtered here, as the file system may match patterns with case.
            IEnumerable<string> files = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Where(f => string.Equals(Path.GetExtension(f), QueryFileExtension, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f.Count(c => c == Path.DirectorySeparatorChar))
                .ThenBy(f => f, StringComparer.Ordinal);

            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (m_queries.ContainsKey(name))
                    continue;

                string directory = Path.GetDirectoryName(file);
                string subPath = directory.Length > root.Length ? directory.Substring(root.Length + 1) : string.Empty;
                m_queries.Add(name, new DataQuery { Name = name, SubPath = subPath, FileName = file });
            }
        }
    }
}
