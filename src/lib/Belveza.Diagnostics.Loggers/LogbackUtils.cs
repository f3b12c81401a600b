using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Belveza.Diagnostics.Loggers
{
    /// <summary>
    /// Reads and sets the log folder of a logback.xml file. The log files are the texts of the
    /// appenders' &lt;file&gt; and &lt;fileNamePattern&gt; elements; ${NAME} (and
    /// ${NAME:-default}) in them is replaced by the &lt;property name="NAME" value="..."/&gt; of
    /// the file, or by the environment variable of that name.
    /// </summary>
    public static class LogbackUtils
    {
        private static readonly Regex s_variable = new Regex(@"\$\{([^}:]+)(?::-([^}]*))?\}");
        private static readonly Regex s_leadingVariable = new Regex(@"^\$\{([^}:]+)(?::-[^}]*)?\}[/\\]");

        /// <summary>
        /// The folders the appenders write their log files to, in the order of the file, each
        /// once; empty when no appender writes a file.
        /// </summary>
        public static string[] GetLogPaths(string logbackFile)
        {
            XDocument doc = XDocument.Load(logbackFile);
            Dictionary<string, string> properties = GetProperties(doc);

            List<string> paths = new List<string>();
            foreach (XElement element in GetFileElements(doc))
            {
                string file = Resolve(element.Value.Trim(), properties);
                string dir = GetDirectory(file);
                if (!String.IsNullOrEmpty(dir) && !paths.Contains(dir))
                    paths.Add(dir);
            }
            return paths.ToArray();
        }

        /// <summary>
        /// Makes the appenders write their log files into the folder. A file name that starts with
        /// a property (${LOG_DIR}/app.log) gets the folder as the property's value; any other file
        /// name keeps its own name and gets the folder in front of it.
        /// </summary>
        public static void SetLogPath(string logbackFile, string directory)
        {
            if (String.IsNullOrEmpty(directory))
                throw new ArgumentNullException(nameof(directory));

            XDocument doc = XDocument.Load(logbackFile, LoadOptions.PreserveWhitespace);
            directory = directory.TrimEnd('/', '\\');

            List<XElement> files = GetFileElements(doc).ToList();
            if (files.Count == 0)
                throw new InvalidOperationException("No appender writing a file found in " + logbackFile);

            foreach (XElement element in files)
            {
                string file = element.Value.Trim();
                Match m = s_leadingVariable.Match(file);
                XElement property = m.Success ? FindProperty(doc, m.Groups[1].Value) : null;
                if (property != null)
                {
                    property.SetAttributeValue("value", directory);
                    continue;
                }

                string name = file.Substring(GetDirectory(file).Length).TrimStart('/', '\\');
                element.Value = directory + "/" + name;
            }

            doc.Save(logbackFile);
        }

        private static IEnumerable<XElement> GetFileElements(XDocument doc)
        {
            return doc.Descendants()
                .Where(e => e.Name.LocalName == "appender")
                .SelectMany(a => a.Descendants().Where(e => e.Name.LocalName == "file" || e.Name.LocalName == "fileNamePattern"))
                .Where(e => !String.IsNullOrWhiteSpace(e.Value));
        }

        private static Dictionary<string, string> GetProperties(XDocument doc)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            foreach (XElement e in doc.Descendants().Where(e => e.Name.LocalName == "property" || e.Name.LocalName == "variable"))
            {
                string name = (string)e.Attribute("name");
                string value = (string)e.Attribute("value");
                if (!String.IsNullOrEmpty(name) && value != null)
                    properties[name] = value;
            }
            return properties;
        }

        private static XElement FindProperty(XDocument doc, string name)
        {
            return doc.Descendants()
                .Where(e => e.Name.LocalName == "property" || e.Name.LocalName == "variable")
                .FirstOrDefault(e => (string)e.Attribute("name") == name && e.Attribute("value") != null);
        }

        private static string Resolve(string text, Dictionary<string, string> properties)
        {
            // Properties may refer to other properties; a few rounds resolve such chains.
            for (int round = 0; round < 5 && s_variable.IsMatch(text); round++)
            {
                text = s_variable.Replace(text, m =>
                {
                    string value;
                    if (properties.TryGetValue(m.Groups[1].Value, out value))
                        return value;
                    value = Environment.GetEnvironmentVariable(m.Groups[1].Value);
                    if (value != null)
                        return value;
                    return m.Groups[2].Success ? m.Groups[2].Value : m.Value;
                });
            }
            return text;
        }

        private static string GetDirectory(string file)
        {
            int slash = Math.Max(file.LastIndexOf('/'), file.LastIndexOf('\\'));
            return slash < 0 ? String.Empty : file.Substring(0, slash);
        }
    }
}
