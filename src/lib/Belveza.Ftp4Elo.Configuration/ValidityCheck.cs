using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// How a validity check reads a value. Text, Regex and Exact take Min/Max as bounds of the
    /// length; Integer, Decimal and Date read the value in the current culture and take Min/Max as
    /// bounds of the number or date. Regex and Exact compare the value with the check's Formats.
    /// </summary>
    public enum ValidityCheckType
    {
        Text = 0,
        Integer = 1,
        Decimal = 2,
        Date = 3,
        Regex = 4,
        Exact = 5
    }

    /// <summary>
    /// A check of the value of a business object property (the "Validity" tab of an import rule).
    /// PerformCheck tests a value against the type, the bounds Min/Max and the Formats; the
    /// Condition, an expression on the document's data that decides whether the check applies,
    /// is evaluated by the import service, not here.
    /// </summary>
    [Serializable]
    public class ValidityCheck : CloningBase<ValidityCheck>
    {
        // A pattern that backtracks without end must not hang the editor.
        private static readonly TimeSpan RegexTimeout = TimeSpan.FromSeconds(2);

        public ValidityCheck()
        {
            ID = Guid.NewGuid();
            Type = ValidityCheckType.Text;
        }

        /// <summary>
        /// The key business object properties and mappings refer to the check by.
        /// </summary>
        public Guid ID { get; set; }

        public string Caption { get; set; }

        public ValidityCheckType Type { get; set; }

        /// <summary>
        /// Type as its int value, for the grid's lookup column; not written to the file.
        /// </summary>
        [XmlIgnore]
        public int TypeInt
        {
            get { return (int)Type; }
            set { Type = (ValidityCheckType)value; }
        }

        /// <summary>
        /// Whether an empty value passes; null counts as false.
        /// </summary>
        public bool? AllowEmpty { get; set; }

        /// <summary>
        /// Lower bound: the least length (Text, Regex, Exact), the least number (Integer,
        /// Decimal) or the earliest date (Date). Empty for none.
        /// </summary>
        public string Min { get; set; }

        /// <summary>
        /// Upper bound, as Min.
        /// </summary>
        public string Max { get; set; }

        /// <summary>
        /// Regex: the patterns of which the whole value must match one. Exact: the values of
        /// which the value must be one (case-sensitive).
        /// </summary>
        public string[] Formats { get; set; }

        /// <summary>
        /// Values to test the check with in the editor.
        /// </summary>
        public string[] SampleValues { get; set; }

        /// <summary>
        /// The message shown for a value that fails the check.
        /// </summary>
        public string ErrorText { get; set; }

        public string Condition { get; set; }

        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Tests a value. With verbose the result also lists the steps that passed; the reason of
        /// a failure is always given.
        /// </summary>
        public ValidityCheckResult PerformCheck(string value, bool verbose)
        {
            ValidityCheckResult result = new ValidityCheckResult(value, ErrorText);
            if (string.IsNullOrEmpty(value))
            {
                if (AllowEmpty == true)
                    result.Pass("The value is empty, which is allowed.", verbose);
                else
                    result.Fail("The value is empty, but a value is required.");
                return result;
            }

            switch (Type)
            {
                case ValidityCheckType.Text:
                    CheckLength(value, result, verbose);
                    break;
                case ValidityCheckType.Integer:
                    CheckBounds<long>(value, result, verbose, "a whole number", TryParseInteger);
                    break;
                case ValidityCheckType.Decimal:
                    CheckBounds<decimal>(value, result, verbose, "a decimal number", TryParseDecimal);
                    break;
                case ValidityCheckType.Date:
                    CheckBounds<DateTime>(value, result, verbose, "a date", TryParseDate);
                    break;
                case ValidityCheckType.Regex:
                    if (CheckLength(value, result, verbose))
                        CheckRegex(value, result, verbose);
                    break;
                case ValidityCheckType.Exact:
                    if (CheckLength(value, result, verbose))
                        CheckExact(value, result, verbose);
                    break;
                default:
                    result.Fail(string.Format("The check type {0} is unknown.", Type));
                    break;
            }
            return result;
        }

        #region Checks

        private bool CheckLength(string value, ValidityCheckResult result, bool verbose)
        {
            int min, max;
            if (!TryParseLengthBound(Min, "Min", result, out min) || !TryParseLengthBound(Max, "Max", result, out max))
                return false;

            if (min >= 0 && value.Length < min)
                return result.Fail(string.Format("The value has {0} characters, fewer than the least length {1}.", value.Length, min));
            if (max >= 0 && value.Length > max)
                return result.Fail(string.Format("The value has {0} characters, more than the greatest length {1}.", value.Length, max));
            return result.Pass(string.Format("The length {0} is within the bounds{1}.", value.Length, DescribeBounds()), verbose);
        }

        private bool TryParseLengthBound(string bound, string name, ValidityCheckResult result, out int length)
        {
            length = -1;
            if (string.IsNullOrWhiteSpace(bound))
                return true;
            if (int.TryParse(bound.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out length) && length >= 0)
                return true;
            return result.Fail(string.Format("{0} \"{1}\" is no valid length.", name, bound));
        }

        private delegate bool TryParse<T>(string text, CultureInfo culture, out T parsed);

        private bool CheckBounds<T>(string value, ValidityCheckResult result, bool verbose, string kind, TryParse<T> parse) where T : IComparable<T>
        {
            T parsed;
            if (!parse(value, CultureInfo.CurrentCulture, out parsed))
                return result.Fail(string.Format("The value is not {0} (culture {1}).", kind, CultureInfo.CurrentCulture.Name));
            result.Pass(string.Format("The value is {0}.", kind), verbose);

            T min, max;
            bool hasMin, hasMax;
            if (!TryParseBound(Min, "Min", kind, parse, result, out hasMin, out min) || !TryParseBound(Max, "Max", kind, parse, result, out hasMax, out max))
                return false;

            if (hasMin && parsed.CompareTo(min) < 0)
                return result.Fail(string.Format("The value is less than Min \"{0}\".", Min));
            if (hasMax && parsed.CompareTo(max) > 0)
                return result.Fail(string.Format("The value is greater than Max \"{0}\".", Max));
            return result.Pass(string.Format("The value is within the bounds{0}.", DescribeBounds()), verbose);
        }

        /// <summary>
        /// A bound is configuration text: it is read in the invariant culture and, failing that, in
        /// the current one.
        /// </summary>
        private static bool TryParseBound<T>(string bound, string name, string kind, TryParse<T> parse, ValidityCheckResult result, out bool hasBound, out T parsed)
        {
            parsed = default(T);
            hasBound = !string.IsNullOrWhiteSpace(bound);
            if (!hasBound)
                return true;
            if (parse(bound.Trim(), CultureInfo.InvariantCulture, out parsed) || parse(bound.Trim(), CultureInfo.CurrentCulture, out parsed))
                return true;
            return result.Fail(string.Format("{0} \"{1}\" is not {2}.", name, bound, kind));
        }

        private static bool TryParseInteger(string text, CultureInfo culture, out long parsed)
        {
            return long.TryParse(text, NumberStyles.Integer, culture, out parsed);
        }

        private static bool TryParseDecimal(string text, CultureInfo culture, out decimal parsed)
        {
            // No group separators: "1,5" must not pass as 15 where ',' groups thousands.
            NumberStyles styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            return decimal.TryParse(text, styles, culture, out parsed);
        }

        private static bool TryParseDate(string text, CultureInfo culture, out DateTime parsed)
        {
            return DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out parsed);
        }

        private bool CheckRegex(string value, ValidityCheckResult result, bool verbose)
        {
            string[] formats = GetFormats();
            if (formats.Length == 0)
                return result.Fail("No formats are specified.");

            foreach (string format in formats)
            {
                try
                {
                    new Regex(format);
                }
                catch (ArgumentException ex)
                {
                    return result.Fail(string.Format("The format \"{0}\" is no valid regular expression: {1}", format, ex.Message));
                }
                try
                {
                    // The whole value must match, not only a part of it.
                    if (Regex.IsMatch(value, "^(?:" + format + ")\\z", RegexOptions.None, RegexTimeout))
                        return result.Pass(string.Format("The value matches the format \"{0}\".", format), verbose);
                }
                catch (RegexMatchTimeoutException)
                {
                    return result.Fail(string.Format("The format \"{0}\" took too long to match.", format));
                }
            }
            return result.Fail(string.Format("The value matches none of the formats: {0}.", string.Join("; ", formats)));
        }

        private bool CheckExact(string value, ValidityCheckResult result, bool verbose)
        {
            string[] formats = GetFormats();
            if (formats.Length == 0)
                return result.Fail("No formats are specified.");

            if (formats.Contains(value, StringComparer.Ordinal))
                return result.Pass("The value is one of the formats.", verbose);
            return result.Fail(string.Format("The value is none of: {0}.", string.Join("; ", formats)));
        }

        private string[] GetFormats()
        {
            return (Formats ?? new string[0]).Where(i => !string.IsNullOrEmpty(i)).ToArray();
        }

        private string DescribeBounds()
        {
            List<string> parts = new List<string>();
            if (!string.IsNullOrWhiteSpace(Min))
                parts.Add("Min " + Min);
            if (!string.IsNullOrWhiteSpace(Max))
                parts.Add("Max " + Max);
            return parts.Count == 0 ? " (none set)" : " (" + string.Join(", ", parts) + ")";
        }

        #endregion
    }

    /// <summary>
    /// The validity checks of an import rule.
    /// </summary>
    [Serializable]
    public class ValidityCheckCollection : BindingList<ValidityCheck>
    {
        public ValidityCheckCollection()
        {
        }

        /// <summary>
        /// The check with that ID, or null.
        /// </summary>
        public ValidityCheck GetById(Guid id)
        {
            return this.FirstOrDefault(i => i != null && i.ID == id);
        }
    }
}
