using System;
using System.Collections.Generic;
using System.IO;
using Belveza.Diagnostics;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Program-wide state: the folders of the import service installation, its service name and
    /// host. Every path can be set by the start; an unset path is derived from HomePath (or from
    /// ConfigPath for the folders that live in the configuration).
    /// </summary>
    public static class Ftp4EloGlobals
    {
        private static string m_homePath = null;
        private static string m_configPath = null;
        private static string m_libPath = null;
        private static string m_javaPath = null;
        private static string m_jvmPath = null;
        private static string m_propertyBagsPath = null;
        private static string m_powerShellModulePath = null;
        private static string m_hostName = null;
        private static string m_serviceName = null;
        private static ServiceStatusMonitor m_statusMonitor = null;

        /// <summary>
        /// The installation folder of the import service; by default the folder of the program.
        /// </summary>
        public static string HomePath
        {
            get
            {
                if (string.IsNullOrEmpty(m_homePath))
                {
                    return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                }
                return m_homePath;
            }
            set { m_homePath = value; }
        }

        /// <summary>
        /// The configuration folder (server.xml, the JSON config files, the logger configuration).
        /// </summary>
        public static string ConfigPath
        {
            get { return string.IsNullOrEmpty(m_configPath) ? Path.Combine(HomePath, "config") : m_configPath; }
            set { m_configPath = value; }
        }

        /// <summary>
        /// The folder of the service's Java libraries (jar files).
        /// </summary>
        public static string LibPath
        {
            get { return string.IsNullOrEmpty(m_libPath) ? Path.Combine(HomePath, "lib") : m_libPath; }
            set { m_libPath = value; }
        }

        /// <summary>
        /// The folder holding the Java runtimes that come with the service, one subfolder each.
        /// </summary>
        public static string JavaPath
        {
            get { return string.IsNullOrEmpty(m_javaPath) ? Path.Combine(HomePath, "java") : m_javaPath; }
            set { m_javaPath = value; }
        }

        /// <summary>
        /// The Java home chosen for the service; null or "auto" lets Tools.GetBestJVMPath find one.
        /// </summary>
        public static string JVMPath
        {
            get { return m_jvmPath; }
            set { m_jvmPath = value; }
        }

        public static string PropertyBagsPath
        {
            get { return string.IsNullOrEmpty(m_propertyBagsPath) ? Path.Combine(ConfigPath, "propertybags") : m_propertyBagsPath; }
            set { m_propertyBagsPath = value; }
        }

        public static string PowerShellModulePath
        {
            get { return string.IsNullOrEmpty(m_powerShellModulePath) ? Path.Combine(ConfigPath, "PSModules") : m_powerShellModulePath; }
            set { m_powerShellModulePath = value; }
        }

        /// <summary>
        /// The logger configuration of the service: log4j.properties in the configuration folder,
        /// or logback.xml when only that one exists.
        /// </summary>
        public static string LoggerConfigFile
        {
            get
            {
                string log4j = Path.Combine(ConfigPath, "log4j.properties");
                string logback = Path.Combine(ConfigPath, "logback.xml");
                if (!File.Exists(log4j) && File.Exists(logback))
                {
                    return logback;
                }
                return log4j;
            }
        }

        /// <summary>
        /// The host the service runs on (its remote control is reached there).
        /// </summary>
        public static string HostName
        {
            get { return string.IsNullOrEmpty(m_hostName) ? "localhost" : m_hostName; }
            set { m_hostName = value; }
        }

        public static string ServiceName
        {
            get { return string.IsNullOrEmpty(m_serviceName) ? Branding.GetBranding().DefaultServiceName : m_serviceName; }
            set { m_serviceName = value; }
        }

        /// <summary>
        /// The stage (e.g. DEV, TEST, PROD) this configuration belongs to: the expanded value of the
        /// environment parameter SysEnvironment.STAGE_VARIABLE, or an empty string.
        /// </summary>
        public static string StageName
        {
            get
            {
                SysEnvironment env = SysEnvironment.GetInstance();
                string stage = env?.GetParameterValue(SysEnvironment.STAGE_VARIABLE);
                return stage ?? string.Empty;
            }
        }

        /// <summary>
        /// The monitor that polls the state of the shown services (set by the basic configuration
        /// screen; a previous monitor is disposed when replaced).
        /// </summary>
        public static ServiceStatusMonitor StatusMonitor
        {
            get { return m_statusMonitor; }
            set
            {
                if (m_statusMonitor != null && !ReferenceEquals(m_statusMonitor, value))
                {
                    m_statusMonitor.Dispose();
                }
                m_statusMonitor = value;
            }
        }

        /// <summary>
        /// The program's folders by name, for display.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetAllPaths()
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Home", HomePath),
                new KeyValuePair<string, string>("Config", ConfigPath),
                new KeyValuePair<string, string>("Lib", LibPath),
                new KeyValuePair<string, string>("Java", JavaPath),
                new KeyValuePair<string, string>("JVM", Tools.GetBestJVMPath()),
                new KeyValuePair<string, string>("Property bags", PropertyBagsPath),
                new KeyValuePair<string, string>("PowerShell modules", PowerShellModulePath),
                new KeyValuePair<string, string>("Program", AppDomain.CurrentDomain.BaseDirectory),
            };
        }
    }
}
