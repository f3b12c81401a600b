using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Belveza.Diagnostics.Loggers.UI;

namespace Belveza.Diagnostics.Loggers.Log4j
{
    /// <summary>
    /// Changes the log file and level of a log4j.properties file and shows log files.
    /// </summary>
    public static class Log4jUtils
    {
        private const string DEFAULT_APPENDER = "FI";
        private const string FILE_PROPERTY = "File";

        /// <summary>
        /// Writes into the properties file the log file of the root logger's first appender
        /// ("FI" when the root logger names none), when logFile is not null, and the root
        /// logger's level, when level is given; the root logger keeps its appenders and every
        /// other line of the file stays. Throws when the root logger (for a level) or the
        /// appender (for a file) is missing.
        /// </summary>
        public static void SetLogFilePathLevel(string propertiesFile, string logFile, Log4jLogLevel? level = null)
        {
            if (String.IsNullOrEmpty(propertiesFile))
                throw new ArgumentNullException(nameof(propertiesFile));

            JavaPropertiesDocument doc = JavaPropertiesDocument.Load(propertiesFile);
            Log4jSettingsFile settings = Log4jSettingsFile.FromDocument(propertiesFile, doc);
            Log4jLogger rootLogger = settings.Loggers.GetByName(Log4jSettingsFile.ROOT_LOGGER);

            if (level.HasValue)
            {
                if (rootLogger == null)
                    throw new InvalidOperationException("No root logger (log4j.rootLogger) found in " + propertiesFile);

                string rootKey = doc.Find(Log4jSettingsFile.ROOT_LOGGER_KEY) != null ? Log4jSettingsFile.ROOT_LOGGER_KEY : Log4jSettingsFile.ROOT_CATEGORY_KEY;
                string value = level.Value.ToString().ToUpperInvariant();
                if (rootLogger.AppenderNames.Length > 0)
                    value += ", " + String.Join(", ", rootLogger.AppenderNames);
                doc.Set(rootKey, value);
            }

            if (logFile != null)
            {
                string appenderName = DEFAULT_APPENDER;
                if (rootLogger != null && rootLogger.AppenderNames.Length > 0)
                    appenderName = rootLogger.AppenderNames[0];

                Log4jAppender appender = settings.Appenders.GetByName(appenderName);
                if (appender == null)
                    throw new InvalidOperationException(String.Format("No appender {0} found in {1}", appenderName, propertiesFile));

                string prefix = Log4jSettingsFile.APPENDER_PREFIX + appender.Name;
                var appenderEntries = doc.Entries.Where(e => e.Key == prefix || e.Key.StartsWith(prefix + ".", StringComparison.Ordinal)).ToList();
                Log4jAppenderProperty fileProperty = appender.Properties.GetByName(FILE_PROPERTY);
                string key = prefix + "." + (fileProperty != null ? fileProperty.Name : FILE_PROPERTY);

                var last = appenderEntries.OrderBy(e => e.FirstLine).Last();
                doc.Set(key, logFile, last.FirstLine + last.LineCount - 1);
            }

            doc.Save(propertiesFile);
        }

        /// <summary>
        /// Opens a window that shows the end of the log file and follows what is appended to it.
        /// </summary>
        public static void TailLogFile(string logFile)
        {
            if (!File.Exists(logFile))
                throw new FileNotFoundException("Log file not found", logFile);

            LogTailForm form = new LogTailForm(logFile);
            form.Show();
        }

        /// <summary>
        /// Opens the log file with the configured viewer, or with the shell's program for the file
        /// when no viewer is set. The viewer is a program path, optionally followed by arguments;
        /// "%1" or "{0}" in it stands for the file, otherwise the file is added as last argument.
        /// </summary>
        public static Process OpenLogFile(string logFile, string viewer)
        {
            if (!File.Exists(logFile))
                throw new FileNotFoundException("Log file not found", logFile);

            if (String.IsNullOrWhiteSpace(viewer))
                return Process.Start(new ProcessStartInfo(logFile) { UseShellExecute = true });

            string program;
            string arguments;
            SplitCommand(viewer.Trim(), out program, out arguments);

            string quoted = "\"" + logFile + "\"";
            if (arguments.Contains("%1") || arguments.Contains("{0}"))
                arguments = arguments.Replace("\"%1\"", quoted).Replace("%1", quoted).Replace("\"{0}\"", quoted).Replace("{0}", quoted);
            else
                arguments = (arguments + " " + quoted).Trim();

            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
        }

        private static void SplitCommand(string command, out string program, out string arguments)
        {
            if (File.Exists(command))
            {
                program = command;
                arguments = String.Empty;
                return;
            }

            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                if (end > 0)
                {
                    program = command.Substring(1, end - 1);
                    arguments = command.Substring(end + 1).Trim();
                    return;
                }
            }

            int space = command.IndexOf(' ');
            program = space < 0 ? command : command.Substring(0, space);
            arguments = space < 0 ? String.Empty : command.Substring(space + 1).Trim();
        }
    }
}
