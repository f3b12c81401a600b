using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belveza.Diagnostics.Loggers.Log4j
{
    public class Log4jAppenderProperty
    {
        public Log4jAppenderProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }

    public class Log4jAppenderPropertyCollection : Collection<Log4jAppenderProperty>
    {
        /// <summary>
        /// The property of that name, or null. Case is ignored, as log4j sets bean properties
        /// ("file" finds "File").
        /// </summary>
        public Log4jAppenderProperty GetByName(string name)
        {
            return this.FirstOrDefault(p => String.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
