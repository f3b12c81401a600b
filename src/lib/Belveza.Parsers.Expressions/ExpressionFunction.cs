using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Belveza.Parsers.Expressions
{
    /// <summary>
    /// A function that expressions can call, e.g. Left({Subject}, 128). Its arguments reach the
    /// body unevaluated (one delegate per argument), so functions such as If and TryCatch evaluate
    /// only what they need.
    /// </summary>
    public class ExpressionFunction
    {
        /// <summary>
        /// maxArguments -1 takes any number of arguments from minArguments on.
        /// </summary>
        internal ExpressionFunction(string name, string groupName, string description, string[] parameters,
            int minArguments, int maxArguments, Func<Func<object>[], object> body)
        {
            m_name = name;
            m_groupName = groupName;
            m_description = description;
            m_parameters = parameters ?? new string[0];
            m_minArguments = minArguments;
            m_maxArguments = maxArguments;
            m_body = body;
        }

        public string Name
        {
            get { return m_name; }
        }
        private readonly string m_name;

        public string GroupName
        {
            get { return m_groupName; }
        }
        private readonly string m_groupName;

        public string Description
        {
            get { return m_description; }
        }
        private readonly string m_description;

        internal int MinArguments
        {
            get { return m_minArguments; }
        }
        private readonly int m_minArguments;

        internal int MaxArguments
        {
            get { return m_maxArguments; }
        }
        private readonly int m_maxArguments;

        private readonly string[] m_parameters;
        private readonly Func<Func<object>[], object> m_body;

        /// <summary>
        /// The problem with calling the function with that many arguments, or null.
        /// </summary>
        internal string CheckArgumentCount(int count)
        {
            if (count >= m_minArguments && (m_maxArguments < 0 || count <= m_maxArguments))
                return null;
            string expected;
            if (m_maxArguments < 0) expected = "at least " + m_minArguments;
            else if (m_maxArguments == m_minArguments) expected = m_minArguments.ToString();
            else expected = m_minArguments + " to " + m_maxArguments;
            return string.Format("{0} expects {1} argument(s), not {2}", m_name, expected, count);
        }

        internal object Invoke(Func<object>[] arguments)
        {
            return m_body(arguments);
        }

        /// <summary>
        /// The call with its parameter names, e.g. "Left(text, length)": the text the editor
        /// inserts and shows for the function.
        /// </summary>
        public override string ToString()
        {
            string parameters = string.Join(", ", m_parameters);
            if (m_maxArguments < 0)
                parameters += (parameters.Length > 0 ? ", " : string.Empty) + "...";
            return m_name + "(" + parameters + ")";
        }
    }

    /// <summary>
    /// The functions of a parser; names ignore case.
    /// </summary>
    public class ExpressionFunctionCollection : IEnumerable<ExpressionFunction>
    {
        private readonly List<ExpressionFunction> m_functions = new List<ExpressionFunction>();
        private readonly Dictionary<string, ExpressionFunction> m_byName = new Dictionary<string, ExpressionFunction>(StringComparer.OrdinalIgnoreCase);

        public ExpressionFunctionCollection()
        {
        }

        /// <summary>
        /// The function of that name, or null.
        /// </summary>
        public ExpressionFunction this[string name]
        {
            get
            {
                ExpressionFunction function;
                if (name != null && m_byName.TryGetValue(name, out function))
                    return function;
                return null;
            }
        }

        /// <summary>
        /// The group names in the order their first function was added.
        /// </summary>
        public string[] GetGroupNames()
        {
            return m_functions.Select(f => f.GroupName).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>
        /// The names of the functions of one group, sorted.
        /// </summary>
        public string[] GetFunctionNames(string groupName)
        {
            return m_functions.Where(f => string.Equals(f.GroupName, groupName, StringComparison.OrdinalIgnoreCase))
                .Select(f => f.Name).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>
        /// Adds the function, or replaces the one of the same name.
        /// </summary>
        internal void Add(ExpressionFunction function)
        {
            ExpressionFunction existing;
            if (m_byName.TryGetValue(function.Name, out existing))
                m_functions.Remove(existing);
            m_functions.Add(function);
            m_byName[function.Name] = function;
        }

        public IEnumerator<ExpressionFunction> GetEnumerator()
        {
            return m_functions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
