using System;
using System.Collections.Generic;

namespace Belveza.Parsers.Expressions
{
    /// <summary>
    /// The values an expression is evaluated with, keyed by the reference as it is written in the
    /// expression, brackets included: "{Invoice.Number}" (meta key), "{$DocFileName}" (system
    /// variable), "&lt;Name&gt;" (rule variable), "[MASKFIELD]" (mask field). Keys ignore case.
    /// A value is text or a typed value (number, date, string array).
    /// </summary>
    public class ExpressionDictionary : Dictionary<string, object>
    {
        public ExpressionDictionary()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
