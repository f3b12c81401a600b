using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration.DatabaseSchema
{
    /// <summary>
    /// What the JDBC tester (belveza-jdbc-tester.jar) reports of a database on its standard
    /// output, as XML: the requested tables with their columns and the SQL type names the driver
    /// knows.
    /// &lt;Schema&gt;&lt;Tables&gt;&lt;Table Name=".."&gt;&lt;Column Name=".." Type=".."/&gt;&lt;/Table&gt;&lt;/Tables&gt;
    /// &lt;SQLTypes&gt;&lt;SQLType&gt;VARCHAR&lt;/SQLType&gt;&lt;/SQLTypes&gt;&lt;/Schema&gt;
    /// </summary>
    [Serializable]
    [XmlRoot("Schema")]
    public class Schema
    {
        private List<SchemaTable> m_tables = new List<SchemaTable>();
        private List<string> m_sqlTypes = new List<string>();

        public Schema()
        {
        }

        [XmlArray("Tables")]
        [XmlArrayItem("Table")]
        public List<SchemaTable> Tables
        {
            get { return m_tables; }
            set { m_tables = value ?? new List<SchemaTable>(); }
        }

        [XmlArray("SQLTypes")]
        [XmlArrayItem("SQLType")]
        public List<string> SQLTypes
        {
            get { return m_sqlTypes; }
            set { m_sqlTypes = value ?? new List<string>(); }
        }

        /// <summary>
        /// Reads a schema; empty output gives an empty schema.
        /// </summary>
        public static Schema FromReader(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            string text = reader.ReadToEnd();
            if (string.IsNullOrWhiteSpace(text))
                return new Schema();

            try
            {
                using (StringReader stringReader = new StringReader(text))
                {
                    return (Schema)new XmlSerializer(typeof(Schema)).Deserialize(stringReader);
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidDataException("The database schema cannot be read: " + (ex.InnerException ?? ex).Message, ex);
            }
        }

        /// <summary>
        /// Takes over the content of another schema, so holders of this instance see it.
        /// </summary>
        public void OverwriteWith(Schema other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));

            m_tables = new List<SchemaTable>(other.Tables);
            m_sqlTypes = new List<string>(other.SQLTypes);
        }
    }

    [Serializable]
    public class SchemaTable
    {
        private List<SchemaColumn> m_columns = new List<SchemaColumn>();

        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Column")]
        public List<SchemaColumn> Columns
        {
            get { return m_columns; }
            set { m_columns = value ?? new List<SchemaColumn>(); }
        }
    }

    [Serializable]
    public class SchemaColumn
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The SQL type name, e.g. VARCHAR.
        /// </summary>
        [XmlAttribute]
        public string Type { get; set; }
    }
}
