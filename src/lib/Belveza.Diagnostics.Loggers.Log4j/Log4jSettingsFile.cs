/*
 * Reads the loggers and appenders of a log4j properties file out of a JavaPropertiesDocument.
 * FromFile loads the document and hands it to FromDocument, which can also be given a document
 * that is already loaded. FromDocument keeps one entry per key and walks those entries in file
 * order. It sorts each entry by its key prefix into a logger, built by ParseLogger and ParseLevel,
 * or into an appender's class or property. Keys with none of the prefixes are ignored.
 */
using System;
using System.Linq;

namespace Belveza.Diagnostics.Loggers.Log4j
{
    /// <summary>
    /// The loggers and appenders of a log4j 1.x properties file (log4j.properties):
    /// <code>
    /// log4j.rootLogger=INFO, FI
    /// log4j.logger.org.apache=WARN
    /// log4j.appender.FI=org.apache.log4j.RollingFileAppender
    /// log4j.appender.FI.File=logs/ftp4elo.log
    /// </code>
    /// The root logger is named "rootLogger". A logger without a readable level (empty, or a
    /// variable) gets Debug, log4j's level of the root logger.
    /// </summary>
    public class Log4jSettingsFile
    {
        /// <summary>
        /// The Name the root logger gets in Loggers, whichever of the two root keys the file uses.
        /// </summary>
        public const string ROOT_LOGGER = "rootLogger";
        internal const string ROOT_LOGGER_KEY = "log4j.rootLogger";
        internal const string ROOT_CATEGORY_KEY = "log4j.rootCategory";
        /// <summary>
        /// The prefixes end in a dot, so what follows is the logger or appender name.
        /// </summary>
        internal const string LOGGER_PREFIX = "log4j.logger.";
        internal const string CATEGORY_PREFIX = "log4j.category.";
        internal const string APPENDER_PREFIX = "log4j.appender.";

        private readonly Log4jLoggerCollection m_loggers = new Log4jLoggerCollection();
        private readonly Log4jAppenderCollection m_appenders = new Log4jAppenderCollection();

        private Log4jSettingsFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public Log4jLoggerCollection Loggers
        {
            get { return m_loggers; }
        }

        public Log4jAppenderCollection Appenders
        {
            get { return m_appenders; }
        }

        public static Log4jSettingsFile FromFile(string path)
        {
            return FromDocument(path, JavaPropertiesDocument.Load(path));
        }

        internal static Log4jSettingsFile FromDocument(string path, JavaPropertiesDocument doc)
        {
            Log4jSettingsFile file = new Log4jSettingsFile(path);

            // Later entries of a key win, as in java.util.Properties; the appenders are read
            // after their class lines so that properties find them whatever the order.
            foreach (JavaPropertiesDocument.Entry entry in doc.Entries.GroupBy(e => e.Key).Select(g => g.Last()).OrderBy(e => e.FirstLine))
            {
                string key = entry.Key;
                if (key == ROOT_LOGGER_KEY || key == ROOT_CATEGORY_KEY)
                {
                    // When the file has both log4j.rootLogger and log4j.rootCategory, the one that
                    // stands first in the file is kept.
                    if (file.m_loggers.GetByName(ROOT_LOGGER) == null)
                        file.m_loggers.Add(ParseLogger(ROOT_LOGGER, entry.Value));
                }
                else if (key.StartsWith(LOGGER_PREFIX, StringComparison.Ordinal) && key.Length > LOGGER_PREFIX.Length)
                {
                    // The name keeps its dots, so "log4j.logger.org.apache" gives "org.apache"; a
                    // bare prefix with nothing after it fails the length test and is skipped.
                    file.m_loggers.Add(ParseLogger(key.Substring(LOGGER_PREFIX.Length), entry.Value));
                }
                else if (key.StartsWith(CATEGORY_PREFIX, StringComparison.Ordinal) && key.Length > CATEGORY_PREFIX.Length)
                {
                    file.m_loggers.Add(ParseLogger(key.Substring(CATEGORY_PREFIX.Length), entry.Value));
                }
                else if (key.StartsWith(APPENDER_PREFIX, StringComparison.Ordinal) && key.Length > APPENDER_PREFIX.Length)
                {
                    string rest = key.Substring(APPENDER_PREFIX.Length);
                    // The appender name ends at the first dot:
                    // "log4j.appender.FI.layout.ConversionPattern" gives appender "FI" and
                    // property "layout.ConversionPattern".
                    int dot = rest.IndexOf('.');
                    string name = dot < 0 ? rest : rest.Substring(0, dot);

                    // This lookup compares names exactly, so "FI" and "fi" make two appenders
                    // here, even though GetByName ignores case.
                    Log4jAppender appender = file.m_appenders.FirstOrDefault(a => a.Name == name);
                    if (appender == null)
                    {
                        appender = new Log4jAppender(name);
                        file.m_appenders.Add(appender);
                    }

                    // A key ending in the dot, such as "log4j.appender.FI.", has no property name
                    // and creates only the appender.
                    if (dot < 0)
                        appender.ClassName = entry.Value.Trim();
                    else if (dot < rest.Length - 1)
                        appender.Properties.Add(new Log4jAppenderProperty(rest.Substring(dot + 1), entry.Value.Trim()));
                }
            }

            return file;
        }

        private static Log4jLogger ParseLogger(string name, string value)
        {
            // "INFO, FI, , CON" gives level text "INFO" and appenders "FI" and "CON"; an empty
            // value still yields one part, so the level text is empty and there are no appenders.
            string[] parts = value.Split(',').Select(p => p.Trim()).ToArray();
            string levelText = parts[0];
            string[] appenders = parts.Skip(1).Where(p => p.Length > 0).ToArray();

            Log4jLogger logger = new Log4jLogger(name, ParseLevel(levelText), appenders);
            logger.LevelText = levelText;
            return logger;
        }

        internal static Log4jLogLevel ParseLevel(string text)
        {
            Log4jLogLevel level;
            // Enum.TryParse also accepts numbers, so text starting with a digit is turned away
            // first, since "3" would otherwise parse as Info; case is ignored, so "warn" gives
            // Warn.
            if (!String.IsNullOrEmpty(text) && !Char.IsDigit(text[0]) && Enum.TryParse(text.Trim(), true, out level))
                return level;
            return Log4jLogLevel.Debug;
        }
    }
}
