using System;
using System.IO;
using System.Linq;
using Belveza.Diagnostics;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Finds the installation folder of UDS4 from its service.
    /// </summary>
    /// <remarks>
    /// The services of this machine are listed as Belveza.Diagnostics.LocalServices does it
    /// (Windows: the service control manager and registry; elsewhere: systemd units and init.d
    /// scripts). The UDS service is the first whose name starts with "UDS"; its program lies in
    /// INSTALL\bin (or directly in INSTALL).
    /// </remarks>
    public static class UdsUtils
    {
        private const string UDS_SERVICE_PREFIX = "UDS";

        /// <summary>
        /// The UDS installation folder, or null when no UDS service with a program is found.
        /// </summary>
        public static string GetUdsPath()
        {
            string[] names;
            try
            {
                names = LocalServices.GetServiceNames(null);
            }
            catch (Exception)
            {
                return null;
            }

            foreach (string name in names.Where(n => n.StartsWith(UDS_SERVICE_PREFIX, StringComparison.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
            {
                string exe = EloUtils.GetServiceExe(name);
                if (exe == null)
                    continue;

                string dir = Path.GetDirectoryName(exe);
                if (String.Equals(Path.GetFileName(dir), "bin", StringComparison.OrdinalIgnoreCase))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
            return null;
        }
    }
}
