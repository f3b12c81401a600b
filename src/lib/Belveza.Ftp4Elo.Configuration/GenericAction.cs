using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// An action described by a definition instead of a class of its own (e.g. a PowerShell
    /// script with its parameters): Definition lists the properties the editor builds a field for,
    /// Properties holds the values set for them. Both are written with the action, so a job keeps
    /// working with the definition it was configured with.
    /// </summary>
    [Serializable]
    public class GenericAction : Action
    {
        private GenericActionPropertyBag m_properties = new GenericActionPropertyBag();

        public GenericAction()
        {
        }

        public GenericActionDefinition Definition { get; set; }

        /// <summary>
        /// The values of the definition's properties, by property name. Never null.
        /// </summary>
        public GenericActionPropertyBag Properties
        {
            get { return m_properties; }
            set { m_properties = value ?? new GenericActionPropertyBag(); }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Definition?.Name) ? "Generic action" : Definition.Name;
        }
    }

    /// <summary>
    /// What a generic action is: its name and the properties it takes, in the order the editor
    /// shows them.
    /// </summary>
    [Serializable]
    public class GenericActionDefinition
    {
        private List<GenericActionPropertyDefinition> m_properties = new List<GenericActionPropertyDefinition>();

        public GenericActionDefinition()
        {
        }

        public string Name { get; set; }

        [XmlArrayItem("Property")]
        public List<GenericActionPropertyDefinition> Properties
        {
            get { return m_properties; }
            set { m_properties = value ?? new List<GenericActionPropertyDefinition>(); }
        }
    }

    /// <summary>
    /// One property of a generic action definition.
    /// </summary>
    [Serializable]
    public class GenericActionPropertyDefinition
    {
        public GenericActionPropertyDefinition()
        {
        }

        /// <summary>
        /// The key of the value in GenericAction.Properties.
        /// </summary>
        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// The tab the editor shows the property on; empty means the common tab.
        /// </summary>
        public string Group { get; set; }

        public GenericActionPropertyType Type { get; set; }

        /// <summary>
        /// The file-dialog filter of a File property (e.g. "PowerShell|*.ps1").
        /// </summary>
        public string Extensions { get; set; }

        /// <summary>
        /// The shell verb (e.g. "edit") a File property's file can be opened with.
        /// </summary>
        public string Verb { get; set; }

        /// <summary>
        /// The value used while none is set; the editor shows it as the empty field's text.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// The choices of a Lookup property: "StringList:[a,b,c]", or "ELO:..." for the
        /// keywording forms of the job's ELO repository.
        /// </summary>
        public string DataSource { get; set; }

        public override string ToString()
        {
            return Caption ?? Name ?? string.Empty;
        }
    }

    /// <summary>
    /// The editor a generic action property gets.
    /// </summary>
    public enum GenericActionPropertyType
    {
        Text = 0,
        File,
        Directory,
        Script,
        Password,
        Boolean,
        Multiline,
        Lookup,
        Button
    }

    /// <summary>
    /// The values of a generic action, as name/value entries (names compared case-insensitively).
    /// A value is a string, a bool or a number; any other value is kept as its invariant text.
    /// </summary>
    [Serializable]
    public class GenericActionPropertyBag : Collection<GenericActionPropertyValue>
    {
        public GenericActionPropertyBag()
        {
        }

        /// <summary>
        /// The value of the property, or null when none is set.
        /// </summary>
        public object GetMember(string name)
        {
            GenericActionPropertyValue entry = Find(name);
            return entry == null ? null : entry.Value;
        }

        /// <summary>
        /// Sets the value of the property; null (or DBNull) removes it.
        /// </summary>
        public void SetMember(string name, object value)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            GenericActionPropertyValue entry = Find(name);
            if (value == null || value is DBNull)
            {
                if (entry != null)
                    Remove(entry);
                return;
            }

            if (entry == null)
            {
                entry = new GenericActionPropertyValue { Name = name };
                Add(entry);
            }
            entry.Value = Normalize(value);
        }

        private GenericActionPropertyValue Find(string name)
        {
            foreach (GenericActionPropertyValue entry in this)
            {
                if (entry != null && string.Equals(entry.Name, name, StringComparison.OrdinalIgnoreCase))
                    return entry;
            }
            return null;
        }

        private static object Normalize(object value)
        {
            if (value is string || value is bool || value is int || value is long || value is double || value is decimal || value is DateTime)
                return value;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// One value of a generic action; written with its XML schema type, so it reads back as the
    /// same kind of value.
    /// </summary>
    [Serializable]
    public class GenericActionPropertyValue
    {
        public GenericActionPropertyValue()
        {
        }

        [XmlAttribute]
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
