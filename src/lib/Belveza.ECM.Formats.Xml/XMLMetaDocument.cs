using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Belveza.ECM.Formats.Xml
{
    /// <summary>
    /// The meta data of one document as the import service reads it: the document file, its
    /// meta keys and sub-tables (e.g. invoice positions). On disk (XmlSerializer):
    /// <code>
    /// &lt;XMLMetaDocument&gt;
    ///   &lt;DocFile&gt;invoice.pdf&lt;/DocFile&gt;
    ///   &lt;Metadata&gt;&lt;MetaKey Name="Number" Type="String"&gt;4711&lt;/MetaKey&gt;...&lt;/Metadata&gt;
    ///   &lt;Tables&gt;&lt;Table Name="Positions"&gt;&lt;Row&gt;&lt;Value Name="Pos"&gt;1&lt;/Value&gt;...&lt;/Row&gt;...&lt;/Table&gt;&lt;/Tables&gt;
    /// &lt;/XMLMetaDocument&gt;
    /// </code>
    /// Several documents in one file form an XMLMetaDocumentContainer.
    /// </summary>
    [Serializable]
    [XmlRoot(RootElementName)]
    public class XMLMetaDocument
    {
        internal const string RootElementName = "XMLMetaDocument";

        private static readonly object m_serializerLock = new object();
        private static XmlSerializer m_serializer = null;

        private string m_fileName = null;
        private string m_docFile = null;
        private List<XMLMetaKey> m_metadata = new List<XMLMetaKey>();
        private List<XMLMetaTable> m_tables = new List<XMLMetaTable>();

        public XMLMetaDocument()
        {
        }

        #region Reading

        /// <summary>
        /// Whether the file is a meta document (multi false) or a container of several (multi
        /// true), judged by its root element. Anything else, or no readable XML, gives false.
        /// </summary>
        public static bool IsValidFile(string fileName, ref bool multi)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            try
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element)
                        return false;

                    if (reader.LocalName == RootElementName)
                    {
                        multi = false;
                        return true;
                    }
                    if (reader.LocalName == XMLMetaDocumentContainer.RootElementName)
                    {
                        multi = true;
                        return true;
                    }
                    return false;
                }
            }
            catch (XmlException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a meta document file; FileName becomes its full path. A file that is no meta
        /// document throws InvalidDataException.
        /// </summary>
        public static XMLMetaDocument FromFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            fileName = Path.GetFullPath(fileName);
            XMLMetaDocument document;
            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    document = (XMLMetaDocument)GetSerializer().Deserialize(stream);
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidDataException(string.Format("The file {0} is no XML meta document: {1}", fileName, (ex.InnerException ?? ex).Message), ex);
            }
            document.FileName = fileName;
            return document;
        }

        /// <summary>
        /// A meta document from a data row (e.g. one record of a CSV data set): one meta key per
        /// column, typed by the column's data type. The rows related to it become its tables:
        /// the child rows of each relation of its table, and the rows of every other table of
        /// its data set that have the same value in keyColumn.
        /// </summary>
        public static XMLMetaDocument FromDataRow(DataRow row, string keyColumn)
        {
            if (row == null)
                throw new ArgumentNullException(nameof(row));

            XMLMetaDocument document = new XMLMetaDocument();
            foreach (DataColumn column in row.Table.Columns)
                document.Metadata.Add(CreateKey(column, row[column]));

            List<DataTable> related = new List<DataTable>();
            foreach (DataRelation relation in row.Table.ChildRelations)
            {
                XMLMetaTable table = new XMLMetaTable { Name = relation.ChildTable.TableName };
                foreach (DataRow child in row.GetChildRows(relation))
                    table.Rows.Add(CreateRow(child));
                document.Tables.Add(table);
                related.Add(relation.ChildTable);
            }

            DataSet dataSet = row.Table.DataSet;
            if (dataSet != null && !string.IsNullOrEmpty(keyColumn) && row.Table.Columns.Contains(keyColumn))
            {
                string key = FormatValue(row[keyColumn]);
                foreach (DataTable other in dataSet.Tables)
                {
                    if (other == row.Table || related.Contains(other) || !other.Columns.Contains(keyColumn))
                        continue;

                    XMLMetaTable table = new XMLMetaTable { Name = other.TableName };
                    foreach (DataRow otherRow in other.Rows)
                    {
                        if (otherRow.RowState != DataRowState.Deleted && string.Equals(FormatValue(otherRow[keyColumn]), key, StringComparison.Ordinal))
                            table.Rows.Add(CreateRow(otherRow));
                    }
                    document.Tables.Add(table);
                }
            }
            return document;
        }

        internal static XmlSerializer GetSerializer()
        {
            lock (m_serializerLock)
            {
                if (m_serializer == null)
                    m_serializer = new XmlSerializer(typeof(XMLMetaDocument));
                return m_serializer;
            }
        }

        private static XMLMetaTableRow CreateRow(DataRow row)
        {
            XMLMetaTableRow result = new XMLMetaTableRow();
            foreach (DataColumn column in row.Table.Columns)
                result.Values.Add(CreateKey(column, row[column]));
            return result;
        }

        private static XMLMetaKey CreateKey(DataColumn column, object value)
        {
            return new XMLMetaKey { Name = column.ColumnName, Value = FormatValue(value), Type = GetTypeName(column.DataType) };
        }

        /// <summary>
        /// Database nulls become empty strings; other values are written in the invariant culture
        /// (dates as ISO 8601).
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string GetTypeName(Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(DateTime))
                return "DateTime";
            if (target == typeof(decimal))
                return "Decimal";
            if (target == typeof(double))
                return "Double";
            if (target == typeof(float))
                return "Float";
            if (target == typeof(byte) || target == typeof(short) || target == typeof(int) || target == typeof(long))
                return "Integer";
            return "String";
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The meta file this document was read from (not saved in the document).
        /// </summary>
        [XmlIgnore]
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        /// <summary>
        /// The document file the meta data belongs to.
        /// </summary>
        public string DocFile
        {
            get { return m_docFile; }
            set { m_docFile = value; }
        }

        [XmlArray("Metadata")]
        [XmlArrayItem("MetaKey")]
        public List<XMLMetaKey> Metadata
        {
            get { return m_metadata; }
            set { m_metadata = value ?? new List<XMLMetaKey>(); }
        }

        [XmlArray("Tables")]
        [XmlArrayItem("Table")]
        public List<XMLMetaTable> Tables
        {
            get { return m_tables; }
            set { m_tables = value ?? new List<XMLMetaTable>(); }
        }

        #endregion
    }

    /// <summary>
    /// A named sub-table of a meta document.
    /// </summary>
    [Serializable]
    public class XMLMetaTable
    {
        private string m_name = null;
        private List<XMLMetaTableRow> m_rows = new List<XMLMetaTableRow>();

        [XmlAttribute]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        [XmlElement("Row")]
        public List<XMLMetaTableRow> Rows
        {
            get { return m_rows; }
            set { m_rows = value ?? new List<XMLMetaTableRow>(); }
        }
    }

    /// <summary>
    /// One row of a sub-table: its values by column name.
    /// </summary>
    [Serializable]
    public class XMLMetaTableRow
    {
        private List<XMLMetaKey> m_values = new List<XMLMetaKey>();

        [XmlElement("Value")]
        public List<XMLMetaKey> Values
        {
            get { return m_values; }
            set { m_values = value ?? new List<XMLMetaKey>(); }
        }
    }
}
