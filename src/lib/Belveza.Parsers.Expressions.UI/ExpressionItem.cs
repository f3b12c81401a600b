using System.ComponentModel;

namespace Belveza.Parsers.Expressions.UI
{
    /// <summary>
    /// An entry of an expression group in the editor's tree: the text a double-click inserts
    /// (Caption, e.g. "{Invoice.Number}", "&lt;Variable&gt;" or "{$DocFileName}") and the value
    /// the Test button gives it.
    /// </summary>
    public class ExpressionItem
    {
        private string m_caption = string.Empty;
        private string m_sampleValue = string.Empty;
        private ExpressionItemCollection m_subItems = new ExpressionItemCollection();

        public ExpressionItem()
        {
        }

        public ExpressionItem(string caption)
        {
            m_caption = caption;
        }

        public ExpressionItem(string caption, string sampleValue)
        {
            m_caption = caption;
            m_sampleValue = sampleValue;
        }

        /// <summary>
        /// Lets a plain string be used where an item is expected (group.Items.Add("{$XDate}")).
        /// The string becomes the caption and the sample stays empty.
        /// </summary>
        public static implicit operator ExpressionItem(string caption)
        {
            return new ExpressionItem(caption);
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public string SampleValue
        {
            get { return m_sampleValue; }
            set { m_sampleValue = value; }
        }

        /// <summary>
        /// Shown as child nodes of the item's node.
        /// </summary>
        public ExpressionItemCollection SubItems
        {
            get { return m_subItems; }
            set { m_subItems = value; }
        }

        /// <summary>
        /// Used for tooltips and the status bar, for example "{Doc.Title} := Invoice". The " :=
        /// value" part is left off when there is no sample.
        /// </summary>
        public override string ToString()
        {
            string result = m_caption;
            if (!string.IsNullOrEmpty(m_sampleValue))
                result += " := " + m_sampleValue;
            return result;
        }
    }

    public class ExpressionItemCollection : BindingList<ExpressionItem>
    {
        public ExpressionItemCollection()
        {
        }
    }
}
