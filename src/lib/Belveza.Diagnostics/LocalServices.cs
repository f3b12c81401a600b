/*
 * Answers which services are installed, what state each is in and which program each runs, along
 * one of two paths picked by IsWindows: ServiceController and the registry on Windows, and
 * elsewhere unit files found by FindUnitFile, systemctl called through Run and the /etc/init.d
 * scripts. Run and the Safe helpers turn failures into -1 or an empty array, so a failed probe
 * reads as unknown instead of throwing. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Belveza.Diagnostics
{
    /// <summary>
    /// The services installed on this machine, their state and their program.
    /// </summary>
    /// <remarks>
    /// Windows is asked through System.ServiceProcess and the service keys of the registry
    /// (SYSTEM\CurrentControlSet\Services\NAME\ImagePath). Mono does not implement
    /// ServiceController elsewhere, so on Linux the answers come from what the machine has: the
    /// systemd unit files (/etc/systemd/system, /run/systemd/system, /lib/systemd/system,
    /// /usr/lib/systemd/system; ExecStart gives the program), "systemctl is-active" when systemd
    /// runs, and the /etc/init.d scripts ("SCRIPT status": exit code 0 is running).
    /// </remarks>
    internal static class LocalServices
    {
        /// <summary>
        /// FindUnitFile returns the first folder in this order that holds NAME.service, so a unit
        /// in /etc/systemd/system is used before one of the same name further down.
        /// </summary>
        private static readonly string[] s_unitFolders = { "/etc/systemd/system", "/run/systemd/system", "/lib/systemd/system", "/usr/lib/systemd/system" };
        private const string INIT_D = "/etc/init.d";

        public static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// The names of the installed services (machineName null: this machine; other machines
        /// only on Windows).
        /// </summary>
        public static string[] GetServiceNames(string machineName)
        {
            if (IsWindows)
            {
                // Each ServiceController holds a handle; the finally disposes all of them even
                // when reading a name throws.
                ServiceController[] services = String.IsNullOrEmpty(machineName) ? ServiceController.GetServices() : ServiceController.GetServices(machineName);
                try
                {
                    return services.Select(s => s.ServiceName).ToArray();
                }
                finally
                {
                    foreach (ServiceController s in services)
                        s.Dispose();
                }
            }

            // Without ServiceController only this machine can be listed: null, empty, "." or its
            // own name in any case count as local, and any other name gives no services.
            if (!String.IsNullOrEmpty(machineName) && machineName != "." && !String.Equals(machineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return new string[0];

            // The ordinal SortedSet keeps a name found both as a unit and as an init.d script only
            // once, and returns the names sorted.
            SortedSet<string> names = new SortedSet<string>(StringComparer.Ordinal);
            foreach (string folder in s_unitFolders.Where(Directory.Exists))
            {
                foreach (string file in SafeGetFiles(folder, "*.service"))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    // Template units such as getty@.service give "getty@", which needs an instance
                    // name to run, so they are skipped.
                    if (!name.EndsWith("@"))
                        names.Add(name);
                }
            }
            foreach (string file in SafeGetFiles(INIT_D, "*"))
            {
                string name = Path.GetFileName(file);
                if (!name.StartsWith(".") && !name.StartsWith("README"))
                    names.Add(name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// The state of the service, or null when it is not installed (or cannot be asked).
        /// </summary>
        public static ServiceControllerStatus? GetStatus(string serviceName)
        {
            if (String.IsNullOrEmpty(serviceName))
                return null;

            if (IsWindows)
            {
                try
                {
                    using (ServiceController sc = new ServiceController(serviceName))
                    {
                        return sc.Status;
                    }
                }
                catch (InvalidOperationException)
                {
                    // Reading Status throws InvalidOperationException when no such service exists;
                    // that is reported as not installed.
                    return null;
                }
            }

            string unitFile = FindUnitFile(serviceName);
            // /run/systemd/system exists only while systemd runs, so without it systemctl is not
            // asked and the init.d script or the unit file decides.
            if (unitFile != null && Directory.Exists("/run/systemd/system"))
            {
                string output;
                // is-active exits non-zero for units that are not active, so any code of 0 or more
                // is accepted and only the printed word counts, e.g. "failed" falls to Stopped; -1
                // means systemctl could not run.
                if (Run("systemctl", "is-active " + serviceName, out output) >= 0)
                {
                    switch (output.Trim())
                    {
                        case "active": return ServiceControllerStatus.Running;
                        case "activating": return ServiceControllerStatus.StartPending;
                        case "deactivating": return ServiceControllerStatus.StopPending;
                        default: return ServiceControllerStatus.Stopped;
                    }
                }
            }

            string script = Path.Combine(INIT_D, serviceName);
            if (File.Exists(script))
            {
                string output;
                int exitCode = Run(script, "status", out output);
                if (exitCode < 0)
                    return null;
                return exitCode == 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }

            // A unit file that could not be asked still shows the service is installed, so it
            // counts as stopped; with neither a unit nor a script the result is null.
            return unitFile != null ? ServiceControllerStatus.Stopped : (ServiceControllerStatus?)null;
        }

        /// <summary>
        /// The program file the service runs (without its arguments), or null.
        /// </summary>
        public static string GetExecutable(string serviceName)
        {
            if (String.IsNullOrEmpty(serviceName))
                return null;

            string command = null;
            if (IsWindows)
            {
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
                    {
                        // OpenSubKey gives null for a service without a key, which leaves command
                        // null so the method ends with null.
                        command = key?.GetValue("ImagePath") as string;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                if (command != null)
                    command = Environment.ExpandEnvironmentVariables(command);
            }
            else
            {
                string unitFile = FindUnitFile(serviceName);
                if (unitFile != null)
                {
                    // The first non-empty ExecStart wins, with systemd's command prefixes
                    // stripped: "ExecStart=-/usr/bin/app --run" gives "/usr/bin/app --run"; an
                    // empty ExecStart= line is skipped.
                    command = SafeReadLines(unitFile)
                        .Select(l => l.Trim())
                        .Where(l => l.StartsWith("ExecStart=", StringComparison.Ordinal))
                        .Select(l => l.Substring("ExecStart=".Length).TrimStart('-', '@', '+', '!', ':').Trim())
                        .FirstOrDefault(l => l.Length > 0);
                }
                // A script-only service has no command line to parse, so the script itself is the
                // program.
                if (command == null && File.Exists(Path.Combine(INIT_D, serviceName)))
                    return Path.Combine(INIT_D, serviceName);
            }

            string program = FirstToken(command);
            return program != null && File.Exists(program) ? program : null;
        }

        private static string FirstToken(string command)
        {
            if (String.IsNullOrWhiteSpace(command))
                return null;
            command = command.Trim();
            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                // The search starts after the opening quote, so end is -1 only for an unclosed
                // quote; then the line without its quotes is used.
                return end > 0 ? command.Substring(1, end - 1) : command.Trim('"');
            }
            if (File.Exists(command))
                return command;

            // An unquoted Windows path may hold blanks: the longest prefix that is a file wins.
            string[] parts = command.Split(' ');
            // E.g. C:\Program Files\App\app.exe -k: n=3 tests the whole line, then n=2 finds
            // C:\Program Files\App\app.exe and returns it.
            for (int n = parts.Length; n > 0; n--)
            {
                string candidate = String.Join(" ", parts.Take(n));
                if (File.Exists(candidate))
                    return candidate;
            }
            // With no file found the first word is returned; the File.Exists check in
            // GetExecutable then turns it into null.
            return parts[0];
        }

        private static string FindUnitFile(string serviceName)
        {
            foreach (string folder in s_unitFolders)
            {
                string file = Path.Combine(folder, serviceName + ".service");
                if (File.Exists(file))
                    return file;
            }
            return null;
        }

        /// <summary>
        /// Returns the exit code, or -1 when the program cannot be started, throws or runs over ten
        /// seconds; output holds standard output, and stays empty on failure.
        /// </summary>
        private static int Run(string program, string arguments, out string output)
        {
            output = String.Empty;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.CreateNoWindow = true;
                using (Process p = Process.Start(psi))
                {
                    output = p.StandardOutput.ReadToEnd();
                    p.StandardError.ReadToEnd();
                    // The wait starts only after both streams have ended; a process still alive
                    // after ten seconds is killed, and a failing Kill changes nothing since -1 is
                    // returned anyway.
                    if (!p.WaitForExit(10000))
                    {
                        try { p.Kill(); } catch (Exception) { }
                        return -1;
                    }
                    return p.ExitCode;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private static string[] SafeGetFiles(string folder, string pattern)
        {
            try
            {
                return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern) : new string[0];
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// An unreadable unit gives no lines, so no ExecStart is found and the init.d fallback in
        /// GetExecutable may apply.
        /// </summary>
        private static string[] SafeReadLines(string file)
        {
            try
            {
                return File.ReadAllLines(file);
            }
            catch (Exception)
            {
                return new string[0];
            }
        }
    }
}
