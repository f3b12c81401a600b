using System;
using System.IO;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Paths that let several instances of the configuration program share one configuration
    /// folder (e.g. on a network share).
    /// </summary>
    public static class ConfigFileSyncHelper
    {
        /// <summary>
        /// The folder, beside the configuration files, that holds their lock files.
        /// </summary>
        private const string LockFolderName = ".locks";

        private const string LockFileExtension = ".lock";

        /// <summary>
        /// The lock file of a configuration file: "&lt;folder of the file&gt;/.locks/&lt;file name&gt;.lock",
        /// so every program that opens the same file finds the same lock. A relative name is taken
        /// relative to the configuration folder (Ftp4EloGlobals.ConfigPath). Null for no name.
        /// </summary>
        public static string GetLockFilePath(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                return null;

            string fullPath = Path.IsPathRooted(fileName) ? fileName : Path.Combine(Ftp4EloGlobals.ConfigPath, fileName);
            fullPath = Path.GetFullPath(fullPath);

            string directory = Path.GetDirectoryName(fullPath);
            string name = Path.GetFileName(fullPath);
            if (string.IsNullOrEmpty(name))
                return null;

            return Path.Combine(directory ?? string.Empty, LockFolderName, name + LockFileExtension);
        }
    }
}
