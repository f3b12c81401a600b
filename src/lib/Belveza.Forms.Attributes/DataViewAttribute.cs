using System;

namespace Belveza.Forms.Attributes
{
    /// <summary>
    /// How a grid over a list of the data type shows it: the properties shown as columns, in this
    /// order. Without it, a grid shows every browsable property that is not a list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DataViewAttribute : Attribute
    {
        private readonly string[] m_columns;

        public DataViewAttribute(params string[] columns)
        {
            m_columns = columns ?? new string[0];
        }

        public string[] Columns
        {
            get { return m_columns; }
        }
    }
}
