using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Extracts the archives matching Extensions into OutputDir and moves each extracted archive
    /// to ArchiveDir.
    /// </summary>
    [Serializable]
    public class UnzipAction : Action
    {
        public UnzipAction()
        {
            Extensions = "*.zip";
        }

        public string OutputDir { get; set; }

        public string ArchiveDir { get; set; }

        /// <summary>
        /// The password of encrypted archives.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The archive file masks, separated by ';' or ','.
        /// </summary>
        public string Extensions { get; set; }

        /// <summary>
        /// Keeps the folders of the archive below OutputDir.
        /// </summary>
        public bool CreateDirectories { get; set; }

        /// <summary>
        /// Writes a signal file after each extracted archive, so a following job starts only on
        /// complete output.
        /// </summary>
        public bool WriteSignalFiles { get; set; }

        /// <summary>
        /// Also extracts archives found inside the extracted files.
        /// </summary>
        public bool Recursive { get; set; }

        public override string ToString()
        {
            return "Unzip";
        }
    }
}
