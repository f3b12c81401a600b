using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belveza.Diagnostics.Loggers.Log4j
{
    /// <summary>
    /// A logger of a log4j.properties file: the root logger ("rootLogger", from
    /// log4j.rootLogger) or a named one (log4j.logger.NAME or log4j.category.NAME), with its
    /// level and the names of its appenders.
    /// </summary>
    public class Log4jLogger
    {
        public Log4jLogger(string name, Log4jLogLevel level, string[] appenderNames)
        {
            Name = name;
            Level = level;
            AppenderNames = appenderNames ?? new string[0];
        }

        public string Name { get; private set; }

        public Log4jLogLevel Level { get; private set; }

        /// <summary>
        /// The level as written in the file (may be empty: the level is inherited).
        /// </summary>
        public string LevelText { get; internal set; }

        public string[] AppenderNames { get; private set; }

        public override string ToString()
        {
            return Name + "=" + Level + (AppenderNames.Length > 0 ? ", " + String.Join(", ", AppenderNames) : String.Empty);
        }
    }

    public class Log4jLoggerCollection : Collection<Log4jLogger>
    {
        /// <summary>
        /// The logger of that name (case ignored), or null.
        /// </summary>
        public Log4jLogger GetByName(string name)
        {
            return this.FirstOrDefault(l => String.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
