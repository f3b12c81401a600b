using System;
using System.Collections.Generic;
using System.Linq;

namespace Belveza.Parsers.Expressions
{
    /// <summary>
    /// Parses and evaluates the expressions of the import rules (meta mappings, conditions,
    /// variables, short name, date). An expression is one term:
    /// <list type="bullet">
    /// <item>a text in single quotes, a quote doubled inside it: 'it''s'</item>
    /// <item>a number: 255, -1, 2.5 (a dot as decimal separator)</item>
    /// <item>a reference, looked up in the ExpressionDictionary by its whole text:
    /// {Object.Property} and {$SysVariable} (meta keys), &lt;Variable&gt;, [MASKFIELD]</item>
    /// <item>a function call whose arguments are terms: Concat(Left({Subject}, 250), '.eml')</item>
    /// </list>
    /// There are no operators; comparisons and logic are functions (Equals, If, And ...).
    /// Function names ignore case.
    /// </summary>
    public class ExpressionParser
    {
        private static readonly ExpressionFunctionCollection s_standardFunctions = ExpressionFunctionLibrary.Create();

        public ExpressionParser()
        {
            m_functions = ExpressionFunctionLibrary.Create();
        }

        /// <summary>
        /// The functions expressions can call, by group.
        /// </summary>
        public ExpressionFunctionCollection Functions
        {
            get { return m_functions; }
        }
        private readonly ExpressionFunctionCollection m_functions;

        /// <summary>
        /// Evaluates the expression with the given values. An empty expression gives null.
        /// Throws ExpressionException for a malformed expression, an unknown function or key, or
        /// a function failing on its arguments.
        /// </summary>
        public object Eval(string expression, ExpressionDictionary values)
        {
            ExpressionNode root = ExpressionReader.Parse(expression);
            if (root == null)
                return null;
            return root.Evaluate(m_functions, values ?? new ExpressionDictionary());
        }

        /// <summary>
        /// True when the expression is well formed; empty counts as well formed.
        /// </summary>
        public static bool CheckExpression(string expression)
        {
            string[] problems;
            string[] missedExpression;
            return CheckExpression(expression, out problems, out missedExpression);
        }

        /// <summary>
        /// Checks the syntax and the argument count of each call to a standard function, without
        /// evaluating. problems gets one "Position n: ..." line per fault; missedExpression the
        /// names of called functions that are not standard functions (user script functions or
        /// misspellings), which do not make the expression fail the check.
        /// </summary>
        public static bool CheckExpression(string expression, out string[] problems, out string[] missedExpression)
        {
            List<string> problemList = new List<string>();
            List<string> missedList = new List<string>();
            try
            {
                ExpressionNode root = ExpressionReader.Parse(expression);
                if (root != null)
                    root.Check(s_standardFunctions, problemList, missedList);
            }
            catch (ExpressionException ex)
            {
                problemList.Add(FormatProblem(ex.Position, ex.Message));
            }
            problems = problemList.ToArray();
            missedExpression = missedList.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            return problems.Length == 0;
        }

        internal static string FormatProblem(int position, string message)
        {
            return position > 0 ? string.Format("Position {0}: {1}", position, message) : message;
        }
    }
}
