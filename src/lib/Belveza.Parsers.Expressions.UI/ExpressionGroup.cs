using System.Collections.Generic;
using System.ComponentModel;

namespace Belveza.Parsers.Expressions.UI
{
    /// <summary>
    /// A named folder of the editor's tree (e.g. "Meta-Keys", "Sys-Variables"). Its Caption is
    /// the node text and the key of ExpressionGroups lookups.
    /// </summary>
    public class ExpressionGroup
    {
        private string m_caption = string.Empty;
        private List<ExpressionItem> m_items = new List<ExpressionItem>();

        public ExpressionGroup()
        {
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        public List<ExpressionItem> Items
        {
            get { return m_items; }
            set { m_items = value; }
        }
    }

    public class ExpressionGroupCollection : BindingList<ExpressionGroup>
    {
        public ExpressionGroupCollection()
        {
        }

        /// <summary>
        /// The first group whose caption matches, ignoring case, or null when none does. Callers
        /// create the group on null.
        /// </summary>
        public ExpressionGroup this[string caption]
        {
            get
            {
                foreach (ExpressionGroup group in Items)
                {
                    if (string.Compare(group.Caption, caption, true) == 0)
                        return group;
                }
                return null;
            }
        }
    }
}
