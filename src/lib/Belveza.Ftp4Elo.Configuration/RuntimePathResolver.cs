using System;
using System.IO;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Turns a Java runtime setting into a Java home folder, agreeing with Tools (see the
    /// remarks there): "auto" (or blank) means the runtime Tools.GetJavaVMPath discovers; a path
    /// (a Java home, its java executable or its JVM library) gives the Java home it lies in.
    /// </summary>
    public static class RuntimePathResolver
    {
        private const string AUTO = "auto";

        /// <summary>
        /// The Java home of the setting; "auto" when the setting is "auto" and no runtime is found.
        /// A path that does not exist is returned as it is.
        /// </summary>
        public static string ResolveJavaHome(string setting)
        {
            if (String.IsNullOrWhiteSpace(setting) || String.Equals(setting.Trim(), AUTO, StringComparison.OrdinalIgnoreCase))
            {
                string vm = Tools.GetJavaVMPath();
                return vm == null ? AUTO : (Tools.GetBestJVMPath(vm) ?? AUTO);
            }

            setting = setting.Trim();
            if (!Directory.Exists(setting) && !File.Exists(setting))
                return setting;
            return Tools.GetBestJVMPath(setting) ?? setting;
        }
    }
}
