/*
 * Turns expression text into a tree of nodes by recursive descent. Parse reads one term and then
 * requires the end of the text. ReadTerm picks text, reference, number or call by the first
 * non-space character, and ReadCall calls ReadTerm again for each argument. One reader holds the
 * text and a cursor that every Read method moves past what it consumed. Each node keeps the
 * 1-based position of its start; a CallNode resolves its function by name at evaluation and passes
 * argument thunks, so the function decides which arguments are evaluated. Check walks the same
 * tree without evaluating.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Belveza.Parsers.Expressions
{
    /// <summary>
    /// Reads an expression (syntax: see ExpressionParser) into a tree of nodes.
    /// </summary>
    internal sealed class ExpressionReader
    {
        private readonly string m_text;
        /// <summary>
        /// Index of the next unread character; it only moves forward.
        /// </summary>
        private int m_pos;

        private ExpressionReader(string text)
        {
            m_text = text;
        }

        /// <summary>
        /// The tree of the expression, or null for an empty one; throws ExpressionException with
        /// the position of the first fault.
        /// </summary>
        public static ExpressionNode Parse(string text)
        {
            // Blank text is not an error: it gives a null tree, which Eval turns into null.
            if (string.IsNullOrWhiteSpace(text))
                return null;
            ExpressionReader reader = new ExpressionReader(text);
            ExpressionNode root = reader.ReadTerm();
            reader.SkipWhiteSpace();
            // Leftover text after the one term is a fault. For "'a' 'b'" the second quote is
            // reported at position 5.
            if (!reader.AtEnd)
                throw reader.Error(string.Format("Unexpected '{0}' after the end of the expression (values are joined with Concat)", reader.Current));
            return root;
        }

        private bool AtEnd
        {
            get { return m_pos >= m_text.Length; }
        }

        private char Current
        {
            get { return m_text[m_pos]; }
        }

        private char Peek(int offset)
        {
            int i = m_pos + offset;
            // Returns '\0' past the end, so lookahead needs no bounds checks. '\0' is neither a
            // digit nor a quote.
            return i < m_text.Length ? m_text[i] : '\0';
        }

        private ExpressionException Error(string message)
        {
            return Error(message, m_pos);
        }

        private static ExpressionException Error(string message, int index)
        {
            // Indices become 1-based positions, so the reader never reports 0. CallNode relies on
            // this, treating a position above 0 as a fault that already has its place.
            return new ExpressionException(message, index + 1);
        }

        private void SkipWhiteSpace()
        {
            while (!AtEnd && char.IsWhiteSpace(Current))
                m_pos++;
        }

        private static bool IsNameStart(char c)
        {
            // A name may start with a letter, '_' or '$' but not a digit; IsNamePart also allows
            // digits.
            return char.IsLetter(c) || c == '_' || c == '$';
        }

        private static bool IsNamePart(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$';
        }

        private ExpressionNode ReadTerm()
        {
            SkipWhiteSpace();
            // A term was required here, as after the last comma of "Concat('a',".
            if (AtEnd)
                throw Error("Unexpected end of the expression");
            char c = Current;
            switch (c)
            {
                case '\'':
                    return ReadText();
                case '{':
                    return ReadReference('}');
                case '<':
                    return ReadReference('>');
                case '[':
                    return ReadReference(']');
                case '"':
                    throw Error("Text is written in single quotes");
            }
            // A number starts with a digit, with '-' or '.' before a digit, or with '-.' before a
            // digit. This accepts 3, -3, .5 and -.5, while a lone '-' falls through to the error
            // below.
            if (char.IsDigit(c) || ((c == '-' || c == '.') && char.IsDigit(Peek(1))) || (c == '-' && Peek(1) == '.' && char.IsDigit(Peek(2))))
                return ReadNumber();
            if (IsNameStart(c))
                return ReadCall();
            throw Error(string.Format("Unexpected '{0}'", c));
        }

        private ExpressionNode ReadText()
        {
            // The opening quote's index is kept so an unclosed text is reported where it began.
            int start = m_pos;
            m_pos++;
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (AtEnd)
                    throw Error("Text without closing quote", start);
                char c = Current;
                if (c == '\'')
                {
                    // A doubled quote is one quote in the text: 'it''s' reads as it's.
                    if (Peek(1) == '\'')
                    {
                        sb.Append('\'');
                        m_pos += 2;
                        continue;
                    }
                    m_pos++;
                    break;
                }
                sb.Append(c);
                m_pos++;
            }
            return new LiteralNode(sb.ToString(), start + 1);
        }

        private ExpressionNode ReadReference(char close)
        {
            int start = m_pos;
            char open = Current;
            // The reference ends at the first closing character; there is no escape for it.
            int end = m_text.IndexOf(close, start + 1);
            if (end < 0)
                throw Error(string.Format("'{0}' without closing '{1}'", open, close), start);
            string inner = m_text.Substring(start + 1, end - start - 1);
            if (inner.Trim().Length == 0)
                throw Error(string.Format("Empty reference {0}{1}", open, close), start);
            // These characters cannot be part of a key, so a forgotten closer is caught rather
            // than swallowed up to a later one. In "Concat({A, {B})" the ',' is reported at
            // position 10.
            int nested = inner.IndexOfAny(new char[] { open, '\'', '(', ')', ',', '\r', '\n' });
            if (nested >= 0)
                throw Error(string.Format("Unexpected '{0}' inside {1}{2}", inner[nested], open, close), start + 1 + nested);
            m_pos = end + 1;
            // The key is the whole text including its brackets and any inner spaces: {Subject} is
            // looked up as "{Subject}".
            return new ReferenceNode(m_text.Substring(start, end - start + 1), start + 1);
        }

        private ExpressionNode ReadNumber()
        {
            int start = m_pos;
            if (Current == '-')
                m_pos++;
            while (!AtEnd && char.IsDigit(Current))
                m_pos++;
            bool fraction = false;
            // A fraction needs a digit after the dot, so "1." is rejected below rather than read
            // as 1.
            if (!AtEnd && Current == '.' && char.IsDigit(Peek(1)))
            {
                fraction = true;
                m_pos++;
                while (!AtEnd && char.IsDigit(Current))
                    m_pos++;
            }
            // Rejects a number running into a name or a second dot, as in 12abc or 1.2.3.
            if (!AtEnd && (IsNamePart(Current) || Current == '.'))
                throw Error(string.Format("Unexpected '{0}' in a number", Current));
            string text = m_text.Substring(start, m_pos - start);
            object value;
            int i;
            long l;
            decimal d;
            // The smallest fitting type is taken. 255 gives int, 3000000000 gives long, 2.5 gives
            // decimal, and a whole number beyond long's range also gives decimal. Only text beyond
            // decimal's range fails.
            if (!fraction && int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i))
                value = i;
            else if (!fraction && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
                value = l;
            else if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d))
                value = d;
            else
                throw Error(string.Format("The number {0} is too large", text), start);
            return new LiteralNode(value, start + 1);
        }

        private ExpressionNode ReadCall()
        {
            int start = m_pos;
            while (!AtEnd && IsNamePart(Current))
                m_pos++;
            string name = m_text.Substring(start, m_pos - start);
            SkipWhiteSpace();
            // White space may come between the name and '('. A bare word fails here with a hint
            // about quotes.
            if (AtEnd || Current != '(')
                throw Error(string.Format("'{0}' is not followed by '(' (text is written in single quotes)", name), start);
            m_pos++;
            List<ExpressionNode> arguments = new List<ExpressionNode>();
            SkipWhiteSpace();
            // An empty list, as in Now(), gives a call with no arguments. A stray comma, as in
            // "Concat('a',)", fails in ReadTerm.
            if (!AtEnd && Current == ')')
            {
                m_pos++;
                return new CallNode(name, arguments, start + 1);
            }
            while (true)
            {
                arguments.Add(ReadTerm());
                SkipWhiteSpace();
                if (AtEnd)
                    throw Error(string.Format("Missing ')' of {0}", name), start);
                if (Current == ',')
                {
                    m_pos++;
                    continue;
                }
                if (Current == ')')
                {
                    m_pos++;
                    break;
                }
                throw Error(string.Format("Expected ',' or ')' in the arguments of {0}, found '{1}'", name, Current));
            }
            return new CallNode(name, arguments, start + 1);
        }
    }

    #region Nodes

    internal abstract class ExpressionNode
    {
        protected ExpressionNode(int position)
        {
            Position = position;
        }

        /// <summary>
        /// 1-based position in the expression text.
        /// </summary>
        public int Position { get; private set; }

        public abstract object Evaluate(ExpressionFunctionCollection functions, ExpressionDictionary values);

        public virtual void Check(ExpressionFunctionCollection functions, List<string> problems, List<string> missed)
        {
        }
    }

    internal sealed class LiteralNode : ExpressionNode
    {
        private readonly object m_value;

        public LiteralNode(object value, int position)
            : base(position)
        {
            m_value = value;
        }

        public override object Evaluate(ExpressionFunctionCollection functions, ExpressionDictionary values)
        {
            return m_value;
        }
    }

    internal sealed class ReferenceNode : ExpressionNode
    {
        private readonly string m_key;

        public ReferenceNode(string key, int position)
            : base(position)
        {
            m_key = key;
        }

        public override object Evaluate(ExpressionFunctionCollection functions, ExpressionDictionary values)
        {
            object value;
            if (!values.TryGetValue(m_key, out value))
                throw new ExpressionException("Unknown key " + m_key, Position);
            // An unknown key fails with the reference's position. DBNull is returned as null, so
            // functions see a single kind of missing value.
            return value is DBNull ? null : value;
        }
    }

    internal sealed class CallNode : ExpressionNode
    {
        private readonly string m_name;
        private readonly List<ExpressionNode> m_arguments;

        public CallNode(string name, List<ExpressionNode> arguments, int position)
            : base(position)
        {
            m_name = name;
            m_arguments = arguments;
        }

        public override object Evaluate(ExpressionFunctionCollection functions, ExpressionDictionary values)
        {
            ExpressionFunction function = functions[m_name];
            if (function == null)
                throw new ExpressionException("Unknown function " + m_name, Position);
            // The argument count is checked before any argument is evaluated.
            string problem = function.CheckArgumentCount(m_arguments.Count);
            if (problem != null)
                throw new ExpressionException(problem, Position);
            // Each thunk evaluates its node only when called, and calling it again evaluates the
            // node again. Functions added with Add call every thunk once.
            Func<object>[] arguments = m_arguments
                .Select(a => (Func<object>)(() => a.Evaluate(functions, values)))
                .ToArray();
            try
            {
                return function.Invoke(arguments);
            }
            catch (ExpressionException ex)
            {
                // A fault of this function's own checks gets the function's name and position;
                // one from an argument already has its own.
                if (ex.Position > 0)
                    throw;
                throw new ExpressionException(function.Name + ": " + ex.Message, Position, ex);
            }
            catch (Exception ex)
            {
                // Any other exception, such as one from a .NET call, gets the function's name and
                // position and is kept as the inner exception.
                throw new ExpressionException(function.Name + ": " + ex.Message, Position, ex);
            }
        }

        public override void Check(ExpressionFunctionCollection functions, List<string> problems, List<string> missed)
        {
            ExpressionFunction function = functions[m_name];
            if (function == null)
            {
                // A name that is not found is recorded as missed rather than as a problem.
                missed.Add(m_name);
            }
            else
            {
                string problem = function.CheckArgumentCount(m_arguments.Count);
                if (problem != null)
                    problems.Add(ExpressionParser.FormatProblem(Position, problem));
            }
            // The walk descends even below an unknown function, so faults in its arguments are
            // still reported.
            foreach (ExpressionNode argument in m_arguments)
                argument.Check(functions, problems, missed);
        }
    }

    #endregion
}
