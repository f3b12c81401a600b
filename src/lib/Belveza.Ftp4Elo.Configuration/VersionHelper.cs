using System;
using System.Reflection;

namespace Belveza.Ftp4Elo.Configuration
{
    public static class VersionHelper
    {
        /// <summary>
        /// The package (product) version of the program: the entry assembly's informational
        /// version without a pre-release or build suffix ("1.2.3-beta+abc" gives 1.2.3), else its
        /// file version. With includeRevision false only major.minor.build is kept. Null when
        /// there is no entry assembly or no readable version.
        /// </summary>
        public static Version GetPackageVersion(bool includeRevision)
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null) return null;

            Version version = Parse(assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion)
                ?? Parse(assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version);
            if (version == null) return null;

            int build = Math.Max(version.Build, 0);
            if (includeRevision)
                return new Version(version.Major, version.Minor, build, Math.Max(version.Revision, 0));
            return new Version(version.Major, version.Minor, build);
        }

        private static Version Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;

            int end = text.IndexOfAny(new[] { '-', '+', ' ' });
            if (end >= 0) text = text.Substring(0, end);

            Version version;
            return Version.TryParse(text, out version) ? version : null;
        }
    }
}
