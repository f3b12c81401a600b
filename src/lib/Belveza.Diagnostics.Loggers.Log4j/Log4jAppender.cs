using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belveza.Diagnostics.Loggers.Log4j
{
    /// <summary>
    /// An appender of a log4j.properties file: log4j.appender.NAME=CLASS and its properties
    /// log4j.appender.NAME.PROPERTY=VALUE (the property names keep their dots, e.g.
    /// "layout.ConversionPattern").
    /// </summary>
    public class Log4jAppender
    {
        private readonly Log4jAppenderPropertyCollection m_properties = new Log4jAppenderPropertyCollection();

        public Log4jAppender(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The appender class (e.g. org.apache.log4j.RollingFileAppender), or null when the file
        /// gives only properties.
        /// </summary>
        public string ClassName { get; internal set; }

        public Log4jAppenderPropertyCollection Properties
        {
            get { return m_properties; }
        }

        public override string ToString()
        {
            return Name + "=" + ClassName;
        }
    }

    public class Log4jAppenderCollection : Collection<Log4jAppender>
    {
        /// <summary>
        /// The appender of that name (case ignored), or null.
        /// </summary>
        public Log4jAppender GetByName(string name)
        {
            return this.FirstOrDefault(a => String.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
