using System;

namespace Belveza.Parsers.Expressions
{
    /// <summary>
    /// A malformed expression, or one that cannot be evaluated (unknown function or key, wrong
    /// number of arguments, a function that fails on its arguments).
    /// </summary>
    public class ExpressionException : Exception
    {
        public ExpressionException(string message)
            : base(message)
        {
            m_position = -1;
        }

        public ExpressionException(string message, int position)
            : base(message)
        {
            m_position = position;
        }

        public ExpressionException(string message, Exception innerException)
            : base(message, innerException)
        {
            m_position = -1;
        }

        public ExpressionException(string message, int position, Exception innerException)
            : base(message, innerException)
        {
            m_position = position;
        }

        /// <summary>
        /// The 1-based character position in the expression the problem was found at, or -1.
        /// </summary>
        public int Position
        {
            get { return m_position; }
        }
        private readonly int m_position;
    }
}
