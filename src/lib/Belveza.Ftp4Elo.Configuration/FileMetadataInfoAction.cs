using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Writes an XML meta document with the file-system metadata (name, size, dates...) next to
    /// each file matching Extensions into TargetDir, so a following XML import can import plain
    /// files.
    /// </summary>
    [Serializable]
    public class FileMetadataInfoAction : Action
    {
        public FileMetadataInfoAction()
        {
            Extensions = "*.*";
        }

        /// <summary>
        /// The file masks, separated by ';' or ','.
        /// </summary>
        public string Extensions { get; set; }

        /// <summary>
        /// The folder the files and their meta documents are written to.
        /// </summary>
        public string TargetDir { get; set; }

        public override string ToString()
        {
            return "File metadata info";
        }
    }
}
