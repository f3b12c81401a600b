using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Belveza.Management.Tomcat
{
    /// <summary>
    /// The options of a Tomcat (or other procrun-run servlet container) service as its installer
    /// wrote them to the registry: HKLM\SOFTWARE\Apache Software Foundation\Procrun 2.0\SERVICE\
    /// Parameters\Java, value Options (a multi-string of JVM options such as
    /// -Dcatalina.base=... and -Dcatalina.home=...). On Windows both registry views are read; under
    /// Mono the same key is read from Mono's file-backed registry (/etc/mono/registry for
    /// HKEY_LOCAL_MACHINE), where a service can be registered the same way.
    /// </summary>
    public class TomcatOptions
    {
        private const string PROCRUN_KEY = @"SOFTWARE\Apache Software Foundation\Procrun 2.0\{0}\Parameters";
        private const string CATALINA_BASE = "-Dcatalina.base=";
        private const string CATALINA_HOME = "-Dcatalina.home=";

        private TomcatOptions(string serviceName)
        {
            ServiceName = serviceName;
            JvmOptions = new string[0];
        }

        public string ServiceName { get; private set; }

        /// <summary>
        /// The instance folder (catalina.base; catalina.home when no base is set): its conf folder
        /// holds server.xml and context.xml.
        /// </summary>
        public string BaseDir { get; private set; }

        /// <summary>
        /// The installation folder (catalina.home; catalina.base when no home is set).
        /// </summary>
        public string HomeDir { get; private set; }

        public string[] JvmOptions { get; private set; }

        /// <summary>
        /// Reads the options of the service. With throwIfMissing a service without settings, or
        /// without catalina.base/home among its options, throws; otherwise null (no settings) or
        /// options with null folders are returned.
        /// </summary>
        public static TomcatOptions FromRegistry(string serviceName, bool throwIfMissing)
        {
            if (String.IsNullOrWhiteSpace(serviceName))
                throw new ArgumentNullException(nameof(serviceName));

            string[] options = ReadOptions(serviceName.Trim());
            if (options == null)
            {
                if (throwIfMissing)
                    throw new InvalidOperationException("No servlet container settings found in the registry for service " + serviceName);
                return null;
            }

            TomcatOptions result = new TomcatOptions(serviceName.Trim());
            result.JvmOptions = options;
            string baseDir = GetOption(options, CATALINA_BASE);
            string homeDir = GetOption(options, CATALINA_HOME);
            result.BaseDir = baseDir ?? homeDir;
            result.HomeDir = homeDir ?? baseDir;

            if (result.BaseDir == null && throwIfMissing)
                throw new InvalidOperationException("The settings of service " + serviceName + " name no catalina.base or catalina.home");
            return result;
        }

        private static string GetOption(string[] options, string prefix)
        {
            string option = options.FirstOrDefault(o => o.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            if (option == null)
                return null;
            string value = option.Substring(prefix.Length).Trim().Trim('"');
            return value.Length == 0 ? null : value;
        }

        private static string[] ReadOptions(string serviceName)
        {
            string keyName = String.Format(PROCRUN_KEY, serviceName) + @"\Java";
            List<RegistryKey> roots = new List<RegistryKey>();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                roots.Add(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64));
                roots.Add(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
            }
            else
            {
                roots.Add(Registry.LocalMachine);
            }

            foreach (RegistryKey root in roots)
            {
                using (RegistryKey key = root.OpenSubKey(keyName))
                {
                    if (key == null)
                        continue;
                    object value = key.GetValue("Options");
                    if (value is string[] multi)
                        return multi.Where(o => !String.IsNullOrWhiteSpace(o)).Select(o => o.Trim()).ToArray();
                    if (value is string single)
                        return single.Split(new[] { '\0', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(o => o.Trim()).Where(o => o.Length > 0).ToArray();
                    return new string[0];
                }
            }
            return null;
        }
    }
}
