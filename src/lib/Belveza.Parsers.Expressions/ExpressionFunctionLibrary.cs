/*
 * Builds the collection of standard functions that expressions can call, together with the
 * conversions those functions share. Create registers each function through Add or AddLazy. Add
 * evaluates every argument up front and hands the body the values. AddLazy hands over the argument
 * thunks, so If, And, Or, IsEmpty and TryCatch evaluate only what they need. The bodies read their
 * inputs through ToText, ToLength, ToDate, ToBool, IsEmptyValue and AreEqual, and these throw
 * ExpressionException on values they cannot read. Each call to Create builds new function objects.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace Belveza.Parsers.Expressions
{
    /// <summary>
    /// The standard functions of the expressions, by group. Text results are plain strings; a
    /// missing value (NullValue(), a null key) is null and counts as empty text. Numbers are read
    /// and written in the invariant culture.
    /// </summary>
    internal static class ExpressionFunctionLibrary
    {
        public const string GroupText = "Text";
        public const string GroupDate = "Date";
        public const string GroupLogic = "Logic";
        public const string GroupSpecial = "Null and errors";

        /// <summary>
        /// Separator of the values of a list (Split's result) written as text: ELO's separator of
        /// multi-value index fields.
        /// </summary>
        public const string ListSeparator = "¶";

        /// <summary>
        /// Concat, And and Or pass -1 as their maximum argument count; every other function gives a
        /// fixed range.
        /// </summary>
        public static ExpressionFunctionCollection Create()
        {
            ExpressionFunctionCollection c = new ExpressionFunctionCollection();

            #region Text
            // Text turns null into empty text, so Concat('a', NullValue()) gives 'a'. A list
            // argument is joined with ListSeparator.
            Add(c, "Concat", GroupText, "Joins the values as text; empty values add nothing.", new[] { "value1", "value2" }, 1, -1,
                a => string.Concat(a.Select(v => Text(v))));
            Add(c, "Left", GroupText, "The first length characters of the text (all of a shorter text).", new[] { "text", "length" }, 2, 2,
                a =>
                {
                    string s = ToText(a[0]);
                    // ToLength runs even when the text is null, so Left(NullValue(), -1) still
                    // throws. Left('abc', 5) gives 'abc' and Left('abc', 2) gives 'ab'.
                    int n = ToLength(a[1]);
                    // A null text stays null here rather than becoming empty text.
                    return s == null || s.Length <= n ? s : s.Substring(0, n);
                });
            Add(c, "Right", GroupText, "The last length characters of the text (all of a shorter text).", new[] { "text", "length" }, 2, 2,
                a =>
                {
                    string s = ToText(a[0]);
                    int n = ToLength(a[1]);
                    // Right('abcde', 2) takes Substring(5 - 2), which is 'de'.
                    return s == null || s.Length <= n ? s : s.Substring(s.Length - n);
                });
            Add(c, "Substring", GroupText, "The part of the text from start (0 is the first character), to its end or of at most length characters.", new[] { "text", "start", "length" }, 2, 3,
                a =>
                {
                    string s = ToText(a[0]);
                    int start = ToLength(a[1]);
                    if (s == null)
                        return null;
                    // A start at or past the end gives empty text rather than an error:
                    // Substring('abc', 5) is ''.
                    if (start >= s.Length)
                        return string.Empty;
                    // The length is clipped to what remains. Substring('abcdef', 4, 10) takes
                    // Min(10, 2) = 2 characters, giving 'ef'.
                    int n = a.Length > 2 ? Math.Min(ToLength(a[2]), s.Length - start) : s.Length - start;
                    return s.Substring(start, n);
                });
            Add(c, "Length", GroupText, "The number of characters of the text.", new[] { "text" }, 1, 1,
                a => Text(a[0]).Length);
            Add(c, "Trim", GroupText, "The text without leading and trailing white space.", new[] { "text" }, 1, 1,
                a => ToText(a[0])?.Trim());
            Add(c, "Upper", GroupText, "The text in upper case.", new[] { "text" }, 1, 1,
                a => ToText(a[0])?.ToUpperInvariant());
            Add(c, "Lower", GroupText, "The text in lower case.", new[] { "text" }, 1, 1,
                a => ToText(a[0])?.ToLowerInvariant());
            Add(c, "Replace", GroupText, "The text with every search text replaced (case-sensitive).", new[] { "text", "search", "replacement" }, 3, 3,
                a =>
                {
                    string s = ToText(a[0]);
                    string search = Text(a[1]);
                    // An empty search text is rejected here, because string.Replace throws on an
                    // empty old value. A null replacement removes the search text.
                    if (search.Length == 0)
                        throw new ExpressionException("The search text is empty");
                    return s?.Replace(search, Text(a[2]));
                });
            Add(c, "Contains", GroupText, "True when the text contains the search text (case-sensitive).", new[] { "text", "search" }, 2, 2,
                a => Text(a[0]).IndexOf(Text(a[1]), StringComparison.Ordinal) >= 0);
            Add(c, "Split", GroupText, "The list of the parts of the text between the separators (e.g. for a multi-value field).", new[] { "text", "separator" }, 2, 2,
                a =>
                {
                    string s = ToText(a[0]);
                    string separator = Text(a[1]);
                    if (separator.Length == 0)
                        throw new ExpressionException("The separator is empty");
                    // Null or empty text gives an empty array rather than one empty part.
                    // StringSplitOptions.None keeps empty parts: 'a;;b' split at ';' gives 'a', ''
                    // and 'b'. The array counts as empty for IsEmptyValue.
                    return string.IsNullOrEmpty(s) ? new string[0] : s.Split(new[] { separator }, StringSplitOptions.None);
                });
            #endregion

            #region Date
            Add(c, "ParseDate", GroupDate, "Reads the text as a date of the given format, e.g. 'yyyyMMddHHmmss'; fails when it does not match.", new[] { "text", "format" }, 2, 2,
                a =>
                {
                    object value = a[0];
                    // A DateTime passes through unchanged, so ParseDate can be applied to a value
                    // that is already a date. Null is read as empty text.
                    if (value is DateTime)
                        return value;
                    string s = Text(value).Trim();
                    string format = Text(a[1]);
                    DateTime result;
                    // The exact format is required. The Trim and AllowWhiteSpaces only let padding
                    // around the text pass.
                    if (!DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                        throw new ExpressionException(string.Format("'{0}' does not match the date format '{1}'", s, format));
                    return result;
                });
            Add(c, "FormatDate", GroupDate, "Writes the date in the given format, e.g. 'dd.MM.yyyy'.", new[] { "date", "format" }, 2, 2,
                a =>
                {
                    object value = a[0];
                    // Null, blank text and an empty list give null rather than failing. Any other
                    // value goes through ToDate.
                    if (IsEmptyValue(value))
                        return null;
                    return ToDate(value).ToString(Text(a[1]), CultureInfo.InvariantCulture);
                });
            Add(c, "Now", GroupDate, "The current date and time.", new string[0], 0, 0,
                a => DateTime.Now);
            #endregion

            #region Logic
            AddLazy(c, "If", GroupLogic, "then when the condition is true, else otherwise (null without else).", new[] { "condition", "then", "else" }, 2, 3,
                args => ToBool(args[0]()) ? args[1]() : (args.Length > 2 ? args[2]() : null));
            Add(c, "Equals", GroupLogic, "True when both values are equal: as numbers when both are numbers, as dates when both are dates, else as text (case-sensitive).", new[] { "value1", "value2" }, 2, 2,
                a => AreEqual(a[0], a[1]));
            Add(c, "Not", GroupLogic, "True when the value is false.", new[] { "value" }, 1, 1,
                a => !ToBool(a[0]));
            AddLazy(c, "And", GroupLogic, "True when all values are true.", new[] { "value1", "value2" }, 2, -1,
                args => args.All(v => ToBool(v())));
            AddLazy(c, "Or", GroupLogic, "True when one of the values is true.", new[] { "value1", "value2" }, 2, -1,
                args => args.Any(v => ToBool(v())));
            AddLazy(c, "IsEmpty", GroupLogic, "With one argument: true when the value is empty. With two: the value, or fallback when it is empty.", new[] { "value", "fallback" }, 1, 2,
                args =>
                {
                    object value = args[0]();
                    if (args.Length == 1)
                        return IsEmptyValue(value);
                    // The fallback is evaluated only when needed, and blank text counts as empty:
                    // IsEmpty('  ', 'x') gives 'x'.
                    return IsEmptyValue(value) ? args[1]() : value;
                });
            #endregion

            #region Null and errors
            Add(c, "NullValue", GroupSpecial, "No value (null).", new string[0], 0, 0,
                a => null);
            AddLazy(c, "TryCatch", GroupSpecial, "The value of the expression, or of fallback when evaluating it fails.", new[] { "expression", "fallback" }, 2, 2,
                args =>
                {
                    try
                    {
                        // Any exception from the first argument leads to the fallback, including
                        // an unknown key or function inside it. A failure of the fallback itself
                        // propagates.
                        return args[0]();
                    }
                    catch (Exception)
                    {
                        return args[1]();
                    }
                });
            #endregion

            return c;
        }

        /// <summary>
        /// Every argument is evaluated in order before the body runs, so one failing argument stops
        /// the call even if the body would not use it.
        /// </summary>
        private static void Add(ExpressionFunctionCollection c, string name, string group, string description, string[] parameters,
            int minArguments, int maxArguments, Func<object[], object> body)
        {
            c.Add(new ExpressionFunction(name, group, description, parameters, minArguments, maxArguments,
                args => body(args.Select(a => a()).ToArray())));
        }

        /// <summary>
        /// A function that evaluates its arguments itself, only as far as it needs them.
        /// </summary>
        private static void AddLazy(ExpressionFunctionCollection c, string name, string group, string description, string[] parameters,
            int minArguments, int maxArguments, Func<Func<object>[], object> body)
        {
            c.Add(new ExpressionFunction(name, group, description, parameters, minArguments, maxArguments, body));
        }

        #region Conversions

        /// <summary>
        /// The value as text: null stays null; a date in the sortable form (2024-01-31T23:59:59),
        /// numbers in the invariant culture, a list joined with ListSeparator.
        /// </summary>
        public static string ToText(object value)
        {
            // DBNull counts as null. Strings are tested before IEnumerable because a string is
            // itself enumerable and would otherwise be joined character by character.
            if (value == null || value is DBNull)
                return null;
            string s = value as string;
            if (s != null)
                return s;
            if (value is DateTime)
                return ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
            IEnumerable list = value as IEnumerable;
            if (list != null)
                return string.Join(ListSeparator, list.Cast<object>().Select(v => Text(v)));
            IFormattable formattable = value as IFormattable;
            // Numbers and other formattable values use the invariant culture, so 2.5m becomes
            // '2.5' whatever the machine culture.
            if (formattable != null)
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        private static string Text(object value)
        {
            return ToText(value) ?? string.Empty;
        }

        private static bool IsNumber(object value)
        {
            // Only boxed numeric types count; numeric text does not. AreEqual and ToBool rely on
            // this to tell text from numbers.
            return value is int || value is long || value is decimal || value is double || value is float
                || value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte;
        }

        private static bool TryNumber(object value, out decimal number)
        {
            number = 0;
            if (IsNumber(value))
            {
                // A double or float outside decimal's range makes Convert.ToDecimal throw
                // OverflowException, which is reported as not a number.
                try
                {
                    number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            string s = value as string;
            // NumberStyles.Number allows surrounding white space, a sign, a decimal point and
            // thousands separators, so '1,000.5' reads as 1000.5. Any other type gives false.
            return s != null && decimal.TryParse(s.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number);
        }

        private static int ToLength(object value)
        {
            decimal number;
            // Whole values from 0 to int.MaxValue pass, whether number or text: 3, 3.0m and '3'
            // all give 3, while 2.5, -1 and 'x' throw.
            if (!TryNumber(value, out number) || number != decimal.Truncate(number) || number < 0 || number > int.MaxValue)
                throw new ExpressionException(string.Format("'{0}' is not a whole number from 0 on", Text(value)));
            return (int)number;
        }

        private static DateTime ToDate(object value)
        {
            if (value is DateTime)
                return (DateTime)value;
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).DateTime;
            string s = Text(value).Trim();
            DateTime result;
            // The invariant culture is tried first, so a text it can read is never given the
            // current culture's order of day and month.
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                return result;
            throw new ExpressionException(string.Format("'{0}' is not a date", s));
        }

        /// <summary>
        /// false for null, empty text, "false", 0 and an empty list; true for any other value.
        /// </summary>
        private static bool ToBool(object value)
        {
            // A bool is returned before the emptiness test, so false stays false, and true stays
            // true.
            if (value is bool)
                return (bool)value;
            if (IsEmptyValue(value))
                return false;
            string s = value as string;
            if (s != null)
            {
                bool b;
                // bool.TryParse ignores case, so 'TRUE' is true. Text that is neither a bool nor a
                // number, such as 'no', falls through to true.
                if (bool.TryParse(s.Trim(), out b))
                    return b;
            }
            decimal number;
            if ((s != null || IsNumber(value)) && TryNumber(value, out number))
                return number != 0;
            // A non-empty list or a date lands here and is true.
            return true;
        }

        private static bool IsEmptyValue(object value)
        {
            if (value == null || value is DBNull)
                return true;
            string s = value as string;
            if (s != null)
                return s.Trim().Length == 0;
            ICollection collection = value as ICollection;
            // An ICollection such as Split's array is empty at count 0. Numbers, dates and false
            // are never empty.
            return collection != null && collection.Count == 0;
        }

        private static bool AreEqual(object a, object b)
        {
            bool aEmpty = a == null || a is DBNull;
            bool bEmpty = b == null || b is DBNull;
            if (aEmpty || bEmpty)
                return aEmpty && bEmpty || Text(a).Length == 0 && Text(b).Length == 0;
            decimal x, y;
            // The comparison is numeric when at least one side is a number and both read as
            // numbers. Equals(1, '1.0') is true, but Equals('1', '1.0') compares as text and is
            // false.
            if ((IsNumber(a) || IsNumber(b)) && TryNumber(a, out x) && TryNumber(b, out y))
                return x == y;
            // Dates are compared as dates only when both sides are DateTime. Against text, a date
            // is compared in its sortable text form.
            if (a is DateTime && b is DateTime)
                return (DateTime)a == (DateTime)b;
            return string.Equals(Text(a), Text(b), StringComparison.Ordinal);
        }

        #endregion
    }
}
