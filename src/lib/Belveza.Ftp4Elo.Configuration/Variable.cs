using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A variable of an import rule: an expression (Value) the service evaluates when the event
    /// EventName of the XML import is raised (see XMLImportEvents), in the order of Rank. Other
    /// expressions of the rule refer to it as &lt;Name&gt;.
    /// </summary>
    [Serializable]
    public class Variable : CloningBase<Variable>
    {
        public Variable()
        {
        }

        public string Name { get; set; }

        /// <summary>
        /// The expression that gives the variable its value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Evaluation order; lower ranks first.
        /// </summary>
        public int Rank { get; set; }

        /// <summary>
        /// The XML import event (a name from XMLImportEvents.GetEventList()) after which the
        /// variable is evaluated.
        /// </summary>
        public string EventName { get; set; }
    }

    /// <summary>
    /// The variables of an import rule.
    /// </summary>
    [Serializable]
    public class VariableCollection : BindingList<Variable>
    {
        public VariableCollection()
        {
        }
    }
}
