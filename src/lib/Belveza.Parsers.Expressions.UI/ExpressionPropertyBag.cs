using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Belveza.Parsers.Expressions.UI
{
    /// <summary>
    /// A set of sample values (e.g. one sample document's meta keys) that the editor's Test button
    /// evaluates an expression with. A bag is kept in the editor's PropertyBagsDir as an XML file
    /// (&lt;ExpressionPropertyBag&gt; with Name and Properties/ExpressionProperty Name, Value; the
    /// value carries its type as xsi:type).
    /// </summary>
    public class ExpressionPropertyBag
    {
        private ExpressionPropertyCollection m_properties = new ExpressionPropertyCollection();

        public ExpressionPropertyBag()
        {
        }

        public string Name { get; set; }

        public ExpressionPropertyCollection Properties
        {
            get { return m_properties; }
            set { m_properties = value ?? new ExpressionPropertyCollection(); }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? "<Default>" : Name;
        }

        internal static ExpressionPropertyBag Load(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ExpressionPropertyBag));
            ExpressionPropertyBag bag;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                bag = (ExpressionPropertyBag)serializer.Deserialize(reader);
            }
            if (string.IsNullOrEmpty(bag.Name))
                bag.Name = Path.GetFileNameWithoutExtension(fileName);
            return bag;
        }

        internal void Save(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ExpressionPropertyBag));
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                serializer.Serialize(writer, this);
            }
        }
    }

    /// <summary>
    /// One sample value: Name is the text the expression uses (e.g. "{Invoice.Number}"), Value
    /// the value in its own type (a string, number or date).
    /// </summary>
    public class ExpressionProperty
    {
        public ExpressionProperty()
        {
        }

        public string Name { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Name + " = " + Value;
        }
    }

    public class ExpressionPropertyCollection : BindingList<ExpressionProperty>
    {
        public ExpressionPropertyCollection()
        {
        }
    }
}
