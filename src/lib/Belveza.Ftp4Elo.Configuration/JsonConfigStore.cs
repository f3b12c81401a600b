using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The JSON configuration files of the configuration folder. Each file is one object of a
    /// config file class (CredentialStoreFile, SideBarConfig, ...), loaded on first query and kept,
    /// so every caller gets the same object and the same list instances; the screens edit those
    /// lists in place and Save writes the changed files back.
    /// </summary>
    public class JsonConfigStore
    {
        private static readonly object s_singletonLock = new object();
        private static JsonConfigStore s_singleton = null;
        private static List<Type> s_knownFileTypes = null;

        private readonly object m_lock = new object();
        private readonly string m_configPath;
        private readonly List<Type> m_loadOrder = new List<Type>();
        private readonly Dictionary<Type, object> m_configFiles = new Dictionary<Type, object>();
        /// <summary>
        /// The text each file had when it was loaded (for a missing file: the text of the new
        /// empty object), so Save writes only the files whose content changed.
        /// </summary>
        private readonly Dictionary<Type, string> m_savedText = new Dictionary<Type, string>();

        /// <summary>
        /// Creates the store on the configuration folder; the last store created is the one
        /// GetSingleton returns.
        /// </summary>
        public JsonConfigStore(string configPath)
        {
            if (string.IsNullOrEmpty(configPath))
                throw new ArgumentNullException(nameof(configPath));

            m_configPath = configPath;

            lock (s_singletonLock)
            {
                s_singleton = this;
            }
        }

        public static JsonConfigStore GetSingleton()
        {
            lock (s_singletonLock)
            {
                return s_singleton;
            }
        }

        public string ConfigPath
        {
            get { return m_configPath; }
        }

        #region Query

        /// <summary>
        /// Returns the config file object of type T, loaded from its file in the configuration
        /// folder, or a new empty one when the file does not exist.
        /// </summary>
        public T Query<T>() where T : class
        {
            return (T)Query(typeof(T));
        }

        public object Query(Type configFileType)
        {
            if (configFileType == null)
                throw new ArgumentNullException(nameof(configFileType));

            lock (m_lock)
            {
                object configFile;
                if (!m_configFiles.TryGetValue(configFileType, out configFile))
                {
                    string savedText;
                    configFile = Load(configFileType, out savedText);
                    m_configFiles[configFileType] = configFile;
                    m_savedText[configFileType] = savedText;
                    m_loadOrder.Add(configFileType);
                }
                return configFile;
            }
        }

        /// <summary>
        /// Returns the value of a public property (a list, for the dashboard) of the config file
        /// object of the given type; null when the type is null or has no such property.
        /// </summary>
        public object QueryObject(Type configFileType, string propertyName)
        {
            if (configFileType == null || string.IsNullOrEmpty(propertyName))
                return null;

            PropertyInfo property = configFileType.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || property.GetIndexParameters().Length > 0)
                return null;

            return property.GetValue(Query(configFileType));
        }

        /// <summary>
        /// Every config file object: the file classes of the program (those marked with
        /// JsonConfigFileAttribute) are loaded first, then come the other files queried so far.
        /// </summary>
        public IEnumerable<object> GetConfigFiles()
        {
            foreach (Type type in GetKnownFileTypes())
                Query(type);

            lock (m_lock)
            {
                return m_loadOrder.Select(i => m_configFiles[i]).ToList();
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes every loaded config file whose content differs from its file.
        /// </summary>
        public void Save()
        {
            lock (m_lock)
            {
                foreach (Type type in m_loadOrder)
                {
                    string text = Serialize(m_configFiles[type]);
                    if (string.Equals(text, m_savedText[type], StringComparison.Ordinal))
                        continue;

                    WriteFile(GetFilePath(type), text);
                    m_savedText[type] = text;
                }
            }
        }

        #endregion

        #region Files

        /// <summary>
        /// The file name of a config file class: the one its JsonConfigFileAttribute names, else
        /// the class name with the extension ".json".
        /// </summary>
        public static string GetFileName(Type configFileType)
        {
            if (configFileType == null)
                throw new ArgumentNullException(nameof(configFileType));

            var attribute = configFileType.GetCustomAttribute<JsonConfigFileAttribute>(false);
            if (attribute != null && !string.IsNullOrEmpty(attribute.FileName))
                return attribute.FileName;

            return configFileType.Name + ".json";
        }

        public string GetFilePath(Type configFileType)
        {
            return Path.Combine(m_configPath, GetFileName(configFileType));
        }

        private object Load(Type configFileType, out string savedText)
        {
            string path = GetFilePath(configFileType);
            object configFile = null;

            if (File.Exists(path))
            {
                savedText = File.ReadAllText(path, Encoding.UTF8);
                try
                {
                    configFile = JsonConvert.DeserializeObject(savedText, configFileType, CreateSettings());
                }
                catch (JsonException ex)
                {
                    throw new InvalidDataException(string.Format("The configuration file '{0}' is not valid JSON for {1}: {2}", path, configFileType.Name, ex.Message), ex);
                }

                // A file holding only "null" or whitespace counts as empty.
                if (configFile == null)
                    configFile = Activator.CreateInstance(configFileType, true);
            }
            else
            {
                configFile = Activator.CreateInstance(configFileType, true);
                savedText = Serialize(configFile);
            }

            return configFile;
        }

        private static string Serialize(object configFile)
        {
            return JsonConvert.SerializeObject(configFile, CreateSettings());
        }

        /// <summary>
        /// Writes through a temporary file, so a failed write leaves the old file whole.
        /// </summary>
        private static void WriteFile(string path, string text)
        {
            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            string tempPath = path + ".tmp";
            File.WriteAllText(tempPath, text, new UTF8Encoding(false));
            if (File.Exists(path))
                File.Delete(path);
            File.Move(tempPath, path);
        }

        private static JsonSerializerSettings CreateSettings()
        {
            return new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                // Lists created by the constructors are replaced by the file's lists, not added to.
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                TypeNameHandling = TypeNameHandling.None
            };
        }

        private static List<Type> GetKnownFileTypes()
        {
            lock (s_singletonLock)
            {
                if (s_knownFileTypes == null)
                {
                    Type[] types;
                    try
                    {
                        types = typeof(JsonConfigStore).Assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // Types whose dependencies cannot be loaded are left out.
                        types = ex.Types.Where(i => i != null).ToArray();
                    }

                    s_knownFileTypes = types
                        .Where(i => i.IsClass && !i.IsAbstract && i.IsDefined(typeof(JsonConfigFileAttribute), false))
                        .OrderBy(i => i.FullName, StringComparer.Ordinal)
                        .ToList();
                }
                return s_knownFileTypes;
            }
        }

        #endregion
    }

    /// <summary>
    /// Names the file, in the configuration folder, that a JSON config file class is stored in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class JsonConfigFileAttribute : Attribute
    {
        public JsonConfigFileAttribute(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
