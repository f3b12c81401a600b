using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belveza.Diagnostics;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Finds the ELO server installation and the services of this machine.
    /// </summary>
    /// <remarks>
    /// Windows is asked for its installed services and their programs; elsewhere the answers come
    /// from what this machine has (systemd units and init.d scripts, see
    /// Belveza.Diagnostics.LocalServices) and from the file system. An ELO server service is one
    /// whose name starts with "ELO" (ELO-HOST-1, ELOas ...); ELO's setup puts each server's
    /// servlet container below INSTALL\servers\, so the folder above "servers" is the
    /// installation. Without such a service the usual folders are tried: C:\ELO,
    /// C:\ELOenterprise, C:\ELOprofessional on Windows, /opt/ELO and /opt/elo elsewhere.
    /// </remarks>
    public static class EloUtils
    {
        private const string ELO_SERVICE_PREFIX = "ELO";

        /// <summary>
        /// An installed ELO service.
        /// </summary>
        public class EloService
        {
            public EloService(string name, string executable)
            {
                Name = name;
                Executable = executable;
            }

            public string Name { get; private set; }

            /// <summary>
            /// The program of the service, or null when not found.
            /// </summary>
            public string Executable { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// The program file of the service (for a procrun service its prunsrv executable), or null
        /// when the service or its program is not found.
        /// </summary>
        public static string GetServiceExe(string serviceName)
        {
            try
            {
                return LocalServices.GetExecutable(serviceName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The ELO services of the machine (null: this machine), sorted by name; empty when there
        /// are none or the services cannot be listed.
        /// </summary>
        public static EloService[] GetELOServices(string machineName)
        {
            string[] names;
            try
            {
                names = LocalServices.GetServiceNames(machineName);
            }
            catch (Exception)
            {
                return new EloService[0];
            }

            bool local = String.IsNullOrEmpty(machineName);
            return names
                .Where(n => n.StartsWith(ELO_SERVICE_PREFIX, StringComparison.OrdinalIgnoreCase))
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .Select(n => new EloService(n, local ? GetServiceExe(n) : null))
                .ToArray();
        }

        /// <summary>
        /// The installation folder of the ELO server, or null when none is found.
        /// </summary>
        public static string GetELOInstallPath()
        {
            foreach (EloService service in GetELOServices(null))
            {
                string dir = GetFolderAbove(service.Executable, "servers");
                if (dir != null)
                    return dir;
            }

            IEnumerable<string> candidates = Environment.OSVersion.Platform == PlatformID.Win32NT
                ? new[] { @"C:\ELO", @"C:\ELOenterprise", @"C:\ELOprofessional" }
                : new[] { "/opt/ELO", "/opt/elo" };
            return candidates.FirstOrDefault(Directory.Exists);
        }

        /// <summary>
        /// The folder that holds the folder named marker on the path of the file, or null.
        /// </summary>
        internal static string GetFolderAbove(string file, string marker)
        {
            if (String.IsNullOrEmpty(file))
                return null;
            for (string dir = Path.GetDirectoryName(file); !String.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
            {
                if (String.Equals(Path.GetFileName(dir), marker, StringComparison.OrdinalIgnoreCase))
                {
                    string parent = Path.GetDirectoryName(dir);
                    return Directory.Exists(parent) ? parent : null;
                }
            }
            return null;
        }
    }
}
