using System;
using System.Xml.Serialization;

namespace Belveza.ECM.Formats.Xml
{
    /// <summary>
    /// One value of an XML meta document: &lt;MetaKey Name="..." Type="..."&gt;value&lt;/MetaKey&gt;.
    /// Type names a value type (String, Integer, Decimal, Double, Float, DateTime) and may be
    /// empty.
    /// </summary>
    [Serializable]
    public class XMLMetaKey
    {
        private string m_name = null;
        private string m_value = null;
        private string m_type = null;

        public XMLMetaKey()
        {
        }

        [XmlAttribute]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        [XmlText]
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
