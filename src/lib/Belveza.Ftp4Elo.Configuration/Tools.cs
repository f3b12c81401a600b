using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Helpers of the configuration program: the Java runtime of the import service and its
    /// procrun service settings, path lists, URIs and the logon languages.
    /// </summary>
    /// <remarks>
    /// The Java runtime has several names; they agree as follows. A "VM path" is the JVM library
    /// (bin\server\jvm.dll, lib/server/libjvm.so), as procrun stores it in its Jvm setting ("auto"
    /// meaning: find one). A "JVM path" is a Java home folder. GetProcRunVMPath reads the service's
    /// setting, GetJavaVMPath discovers a runtime (the runtimes below Ftp4EloGlobals.JavaPath,
    /// JAVA_HOME, the installed ones), and GetBestJVMPath returns the Java home to use:
    /// Ftp4EloGlobals.JVMPath when set, else the service's runtime, else the discovered one.
    /// </remarks>
    public static class Tools
    {
        /// <summary>
        /// A logon language: Name is the ISO code stored in the configuration, Caption its
        /// English name.
        /// </summary>
        public sealed class LanguageName
        {
            public LanguageName()
            {
            }

            public LanguageName(string name, string caption)
            {
                Name = name;
                Caption = caption;
            }

            public string Name { get; set; }

            public string Caption { get; set; }

            public override string ToString()
            {
                return Caption;
            }
        }

        #region Constants

        private const string AUTO = "auto";
        private const string DEFAULT_STORE_PASSWORD = "changeit";
        private const string PROCRUN_REGISTRY_KEY = @"SOFTWARE\Apache Software Foundation\Procrun 2.0\{0}\Parameters\Java";
        private const string PROCRUN_SETTINGS_FILE = "{0}.procrun.properties";
        private const string PROCRUN_JVM = "Jvm";
        private const string PROCRUN_JVM_MS = "JvmMs";
        private const string PROCRUN_JVM_MX = "JvmMx";

        // The logon languages offered (ISO 639-1 codes, as the ELO and SAP logons take them).
        private static readonly string[][] s_languages = new string[][]
        {
            new[] { "ar", "Arabic" }, new[] { "bg", "Bulgarian" }, new[] { "ca", "Catalan" },
            new[] { "cs", "Czech" }, new[] { "da", "Danish" }, new[] { "de", "German" },
            new[] { "el", "Greek" }, new[] { "en", "English" }, new[] { "es", "Spanish" },
            new[] { "et", "Estonian" }, new[] { "fi", "Finnish" }, new[] { "fr", "French" },
            new[] { "he", "Hebrew" }, new[] { "hi", "Hindi" }, new[] { "hr", "Croatian" },
            new[] { "hu", "Hungarian" }, new[] { "id", "Indonesian" }, new[] { "it", "Italian" },
            new[] { "ja", "Japanese" }, new[] { "kk", "Kazakh" }, new[] { "ko", "Korean" },
            new[] { "lt", "Lithuanian" }, new[] { "lv", "Latvian" }, new[] { "ms", "Malay" },
            new[] { "nl", "Dutch" }, new[] { "no", "Norwegian" }, new[] { "pl", "Polish" },
            new[] { "pt", "Portuguese" }, new[] { "ro", "Romanian" }, new[] { "ru", "Russian" },
            new[] { "sk", "Slovak" }, new[] { "sl", "Slovenian" }, new[] { "sr", "Serbian" },
            new[] { "sv", "Swedish" }, new[] { "th", "Thai" }, new[] { "tr", "Turkish" },
            new[] { "uk", "Ukrainian" }, new[] { "vi", "Vietnamese" }, new[] { "zh", "Chinese" },
        };

        #endregion

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        private static bool IsAuto(string path)
        {
            return string.IsNullOrWhiteSpace(path) || string.Equals(path.Trim(), AUTO, StringComparison.OrdinalIgnoreCase);
        }

        #region Languages, paths, URIs, streams

        public static List<LanguageName> GetLanguageNames()
        {
            return s_languages.Select(l => new LanguageName(l[0], l[1])).OrderBy(l => l.Caption, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Appends a folder to a path list (such as PATH or PSModulePath) unless the list already
        /// holds it.
        /// </summary>
        public static string JoinPath(string pathList, string path)
        {
            if (string.IsNullOrEmpty(pathList)) return path ?? string.Empty;
            if (string.IsNullOrEmpty(path)) return pathList;

            char separator = Path.PathSeparator;
            StringComparison comparison = IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string trimmed = TrimSeparators(path);
            foreach (string part in pathList.Split(separator))
            {
                if (string.Equals(TrimSeparators(part), trimmed, comparison)) return pathList;
            }

            return pathList.TrimEnd(separator) + separator + path;
        }

        private static string TrimSeparators(string path)
        {
            return path.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// True for an absolute URI of a server (https://..., ldaps://...), false for a file name
        /// or a file: URI.
        /// </summary>
        public static bool IsUri(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;

            Uri uri;
            if (!Uri.TryCreate(value.Trim(), UriKind.Absolute, out uri)) return false;

            // A drive letter ("C:\...") parses as a one-letter scheme.
            return !uri.IsFile && !uri.IsUnc && uri.Scheme.Length > 1 && !string.IsNullOrEmpty(uri.Host);
        }

        /// <summary>
        /// Writes the stream (from its start, when it can seek) to a file, replacing the file.
        /// </summary>
        public static void WriteStreamToFile(Stream stream, string path)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException(nameof(path));

            if (stream.CanSeek) stream.Position = 0;

            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);

            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(fs);
            }
        }

        #endregion

        #region Java runtime

        /// <summary>
        /// Returns the Java home to use (see the class remarks), or with a file name the path of
        /// that file in it (keytool.exe, cacerts, java.exe; ".exe" is dropped where executables
        /// have none). The path is returned even when the file is missing, so the caller can name
        /// it; null when no Java runtime is found.
        /// </summary>
        public static string GetBestJVMPath(string javaHome = null, string fileName = null)
        {
            string home = ToJavaHome(javaHome);
            if (home == null) home = ToJavaHome(Ftp4EloGlobals.JVMPath);
            if (home == null) home = ToJavaHome(GetProcRunVMPath(Ftp4EloGlobals.ServiceName));
            if (home == null) home = ToJavaHome(GetJavaVMPath());
            if (home == null) return null;

            if (string.IsNullOrEmpty(fileName)) return home;

            return FindInJavaHome(home, fileName);
        }

        /// <summary>
        /// Finds a Java runtime and returns its JVM library, or null: first the runtimes that come
        /// with the service (Ftp4EloGlobals.JavaPath, newest name first), then JAVA_HOME, then the
        /// installed ones (Windows registry, /usr/lib/jvm).
        /// </summary>
        public static string GetJavaVMPath()
        {
            foreach (string home in GetJavaHomeCandidates())
            {
                string vm = FindVMLibrary(home);
                if (vm != null) return vm;
            }
            return null;
        }

        /// <summary>
        /// The JVM library that procrun starts the service with ("auto" or a path), or null when
        /// the service has no procrun settings.
        /// </summary>
        public static string GetProcRunVMPath(string serviceName)
        {
            return ReadProcRunValue(serviceName, PROCRUN_JVM) as string;
        }

        /// <summary>
        /// The initial and maximum Java heap of the service in MB ({JvmMs, JvmMx}); 0 means the
        /// JVM's default.
        /// </summary>
        public static int[] GetProcRunVMMemory(string serviceName)
        {
            return new int[] { ToInt(ReadProcRunValue(serviceName, PROCRUN_JVM_MS)), ToInt(ReadProcRunValue(serviceName, PROCRUN_JVM_MX)) };
        }

        /// <summary>
        /// Writes the initial and maximum Java heap of the service in MB ({JvmMs, JvmMx}). On
        /// Windows this writes procrun's registry settings and needs administrator rights.
        /// </summary>
        public static void SetProcRunVMMemory(string serviceName, int[] memory)
        {
            if (string.IsNullOrEmpty(serviceName)) throw new ArgumentNullException(nameof(serviceName));
            if (memory == null || memory.Length < 2) throw new ArgumentException("Minimum and maximum memory expected", nameof(memory));
            if (memory[0] < 0 || memory[1] < 0) throw new ArgumentOutOfRangeException(nameof(memory), "Memory must not be negative");
            if (memory[1] > 0 && memory[0] > memory[1]) throw new ArgumentException("Minimum memory exceeds maximum memory", nameof(memory));

            WriteProcRunValues(serviceName, new Dictionary<string, int> { { PROCRUN_JVM_MS, memory[0] }, { PROCRUN_JVM_MX, memory[1] } });
        }

        /// <summary>
        /// Imports a certificate file into a Java keystore with keytool (alias: the file name when
        /// none is given; store password: Java's default). Throws with keytool's output on failure.
        /// </summary>
        public static void InstallCertToJavaKeystore(string certPath, string alias, string keystorePath, string keytoolPath)
        {
            if (!File.Exists(certPath)) throw new FileNotFoundException("Certificate file not found", certPath);
            if (!File.Exists(keytoolPath)) throw new FileNotFoundException("keytool not found", keytoolPath);
            if (string.IsNullOrEmpty(keystorePath)) throw new ArgumentNullException(nameof(keystorePath));

            if (string.IsNullOrEmpty(alias)) alias = Path.GetFileNameWithoutExtension(certPath);

            ProcessStartInfo si = new ProcessStartInfo(keytoolPath)
            {
                Arguments = string.Format("-importcert -noprompt -trustcacerts -alias {0} -file {1} -keystore {2} -storepass {3}",
                    Quote(alias), Quote(certPath), Quote(keystorePath), DEFAULT_STORE_PASSWORD),
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };

            using (Process process = Process.Start(si))
            {
                var stdout = process.StandardOutput.ReadToEndAsync();
                var stderr = process.StandardError.ReadToEndAsync();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    string message = (stdout.Result + Environment.NewLine + stderr.Result).Trim();
                    throw new InvalidOperationException(string.Format("keytool exited with code {0}: {1}", process.ExitCode, message));
                }
            }
        }

        /// <summary>
        /// Prepares (does not start) a Java process that runs a class of the service's libraries:
        /// the service's Java runtime and heap settings, class path = the jar file and every jar
        /// in libPath, working folder libPath. Standard error is redirected (standard output when
        /// asked), so callers add their arguments to StartInfo.Arguments and read the errors.
        /// </summary>
        public static Process PrepareJVMProcess(string serviceName, string libPath, string jarFile, string className, bool redirectStandardOutput)
        {
            if (string.IsNullOrEmpty(libPath)) throw new ArgumentNullException(nameof(libPath));
            if (string.IsNullOrEmpty(className)) throw new ArgumentNullException(nameof(className));

            string java = GetBestJVMPath(ToJavaHome(GetProcRunVMPath(serviceName)), "java.exe");
            if (java == null || !File.Exists(java))
            {
                // The java on the PATH.
                java = IsWindows ? "java.exe" : "java";
            }

            StringBuilder args = new StringBuilder();
            int[] memory = string.IsNullOrEmpty(serviceName) ? new int[2] : GetProcRunVMMemory(serviceName);
            if (memory[0] > 0) args.AppendFormat(CultureInfo.InvariantCulture, "-Xms{0}m ", memory[0]);
            if (memory[1] > 0) args.AppendFormat(CultureInfo.InvariantCulture, "-Xmx{0}m ", memory[1]);

            List<string> classPath = new List<string>();
            if (!string.IsNullOrEmpty(jarFile)) classPath.Add(Path.Combine(libPath, jarFile));
            classPath.Add(Path.Combine(libPath, "*"));
            args.Append("-cp ").Append(Quote(string.Join(Path.PathSeparator.ToString(), classPath))).Append(' ').Append(className);

            Process process = new Process();
            process.StartInfo.FileName = java;
            process.StartInfo.Arguments = args.ToString();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = redirectStandardOutput;
            if (Directory.Exists(libPath)) process.StartInfo.WorkingDirectory = libPath;

            return process;
        }

        /// <summary>
        /// A Java home from a folder, a JVM library or an executable inside it; null for "auto",
        /// an empty value or a path that does not exist.
        /// </summary>
        private static string ToJavaHome(string path)
        {
            if (IsAuto(path)) return null;

            path = path.Trim();
            string dir = Directory.Exists(path) ? path : (File.Exists(path) ? Path.GetDirectoryName(path) : null);
            if (dir == null) return null;

            // Up from bin\server\jvm.dll (or jre\bin\..., lib/server/libjvm.so) to the folder
            // whose bin holds the java executable.
            for (string d = dir; !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
            {
                if (File.Exists(Path.Combine(d, "bin", "java.exe")) || File.Exists(Path.Combine(d, "bin", "java")))
                    return d;
            }

            return Directory.Exists(path) ? path : null;
        }

        private static IEnumerable<string> GetJavaHomeCandidates()
        {
            string bundled = Ftp4EloGlobals.JavaPath;
            if (Directory.Exists(bundled))
            {
                foreach (string d in SafeGetDirectories(bundled).OrderByDescending(d => d, StringComparer.OrdinalIgnoreCase))
                    yield return d;
            }

            string javaHome = Environment.GetEnvironmentVariable("JAVA_HOME");
            if (!string.IsNullOrEmpty(javaHome)) yield return javaHome;

            if (IsWindows)
            {
                foreach (string d in GetRegisteredJavaHomes())
                    yield return d;
            }
            else
            {
                foreach (string root in new[] { "/usr/lib/jvm", "/usr/java", "/Library/Java/JavaVirtualMachines" })
                {
                    if (!Directory.Exists(root)) continue;

                    string defaultJava = Path.Combine(root, "default-java");
                    if (Directory.Exists(defaultJava)) yield return defaultJava;

                    foreach (string d in SafeGetDirectories(root).OrderByDescending(d => d, StringComparer.Ordinal))
                    {
                        string macHome = Path.Combine(d, "Contents", "Home");
                        yield return Directory.Exists(macHome) ? macHome : d;
                    }
                }
            }
        }

        /// <summary>
        /// The Java runtimes registered by their installers (what procrun's "auto" uses).
        /// </summary>
        private static IEnumerable<string> GetRegisteredJavaHomes()
        {
            List<string> homes = new List<string>();
            string[] keys = { @"SOFTWARE\JavaSoft\JDK", @"SOFTWARE\JavaSoft\Java Runtime Environment", @"SOFTWARE\JavaSoft\Java Development Kit" };

            try
            {
                foreach (RegistryView view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                {
                    using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    {
                        foreach (string keyName in keys)
                        {
                            using (RegistryKey key = hklm.OpenSubKey(keyName))
                            {
                                string version = key?.GetValue("CurrentVersion") as string;
                                if (string.IsNullOrEmpty(version)) continue;

                                using (RegistryKey versionKey = key.OpenSubKey(version))
                                {
                                    string home = (versionKey?.GetValue("RuntimeLib") as string) ?? (versionKey?.GetValue("JavaHome") as string);
                                    if (!string.IsNullOrEmpty(home)) homes.Add(ToJavaHome(home) ?? home);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // No registry access: nothing registered.
            }

            return homes;
        }

        private static string[] SafeGetDirectories(string path)
        {
            try
            {
                return Directory.GetDirectories(path);
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        private static string FindVMLibrary(string javaHome)
        {
            if (string.IsNullOrEmpty(javaHome) || !Directory.Exists(javaHome)) return null;

            string[] names = IsWindows ? new[] { "jvm.dll" } : new[] { "libjvm.so", "libjvm.dylib" };
            string[] dirs = { Path.Combine("bin", "server"), Path.Combine("bin", "client"), Path.Combine("jre", "bin", "server"),
                Path.Combine("jre", "bin", "client"), Path.Combine("lib", "server"), Path.Combine("lib", "client") };

            foreach (string dir in dirs)
            {
                foreach (string name in names)
                {
                    string candidate = Path.Combine(javaHome, dir, name);
                    if (File.Exists(candidate)) return candidate;
                }
            }

            // Older layouts such as jre/lib/amd64/server/libjvm.so.
            foreach (string name in names)
            {
                string found = SafeFindFile(javaHome, name);
                if (found != null) return found;
            }

            return null;
        }

        private static string FindInJavaHome(string home, string fileName)
        {
            List<string> names = new List<string>();
            if (!IsWindows && fileName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                names.Add(fileName.Substring(0, fileName.Length - 4));
            names.Add(fileName);

            string[] dirs = { "bin", Path.Combine("lib", "security"), Path.Combine("jre", "bin"), Path.Combine("jre", "lib", "security") };
            foreach (string name in names)
            {
                foreach (string dir in dirs)
                {
                    string candidate = Path.Combine(home, dir, name);
                    if (File.Exists(candidate)) return candidate;
                }
            }

            foreach (string name in names)
            {
                string found = SafeFindFile(home, name);
                if (found != null) return found;
            }

            return Path.Combine(home, "bin", names[0]);
        }

        private static string SafeFindFile(string root, string name)
        {
            try
            {
                return Directory.EnumerateFiles(root, name, SearchOption.AllDirectories)
                    .OrderBy(p => p.IndexOf("server", StringComparison.OrdinalIgnoreCase) >= 0 ? 0 : 1)
                    .FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Quote(string value)
        {
            return "\"" + value + "\"";
        }

        #endregion

        #region Procrun settings

        // Procrun keeps a service's Java settings in the registry on Windows. Elsewhere (no
        // procrun) they are read from and written to <ConfigPath>/<service>.procrun.properties
        // with the same names (Jvm=..., JvmMs=..., JvmMx=...).

        private static object ReadProcRunValue(string serviceName, string name)
        {
            if (string.IsNullOrEmpty(serviceName)) return null;

            if (IsWindows)
            {
                try
                {
                    foreach (RegistryView view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                    {
                        using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                        using (RegistryKey key = hklm.OpenSubKey(string.Format(PROCRUN_REGISTRY_KEY, serviceName)))
                        {
                            object value = key?.GetValue(name);
                            if (value != null) return value;
                        }
                    }
                }
                catch (Exception)
                {
                    // No registry access: no settings.
                }
                return null;
            }

            string result;
            return ReadProcRunFile(serviceName).TryGetValue(name, out result) ? result : null;
        }

        private static void WriteProcRunValues(string serviceName, IDictionary<string, int> values)
        {
            if (IsWindows)
            {
                RegistryView view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                string keyName = string.Format(PROCRUN_REGISTRY_KEY, serviceName);

                // The service may have been installed by a 32-bit procrun.
                using (RegistryKey hklm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (RegistryKey existing32 = hklm32.OpenSubKey(keyName))
                {
                    if (existing32 != null) view = RegistryView.Registry32;
                }

                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (RegistryKey key = hklm.OpenSubKey(keyName, true))
                {
                    if (key == null) throw new InvalidOperationException("No procrun settings found for service " + serviceName);
                    foreach (var v in values) key.SetValue(v.Key, v.Value, RegistryValueKind.DWord);
                }
                return;
            }

            Dictionary<string, string> settings = ReadProcRunFile(serviceName);
            foreach (var v in values) settings[v.Key] = v.Value.ToString(CultureInfo.InvariantCulture);

            string file = GetProcRunFile(serviceName);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, settings.Select(s => s.Key + "=" + s.Value));
        }

        private static string GetProcRunFile(string serviceName)
        {
            return Path.Combine(Ftp4EloGlobals.ConfigPath, string.Format(PROCRUN_SETTINGS_FILE, serviceName));
        }

        private static Dictionary<string, string> ReadProcRunFile(string serviceName)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string file = GetProcRunFile(serviceName);
            if (!File.Exists(file)) return settings;

            foreach (string line in File.ReadAllLines(file))
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("#") || l.StartsWith("!")) continue;

                int eq = l.IndexOf('=');
                if (eq <= 0) continue;
                settings[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
            }

            return settings;
        }

        private static int ToInt(object value)
        {
            if (value is int i) return i;

            int parsed;
            if (value is string s && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed)) return parsed;

            return 0;
        }

        #endregion
    }
}
