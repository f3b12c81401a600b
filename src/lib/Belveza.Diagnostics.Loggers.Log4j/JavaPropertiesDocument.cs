/*
 * Keeps the physical lines of a properties file in m_lines and rebuilds m_entries from them in
 * Parse. Load calls Parse after reading, and Set calls it after each edit, so every Entry's
 * FirstLine and LineCount index the current lines. Parse joins continued lines into one logical
 * line, Split cuts it into a raw key and value, and Unescape turns the escapes into characters.
 * Set goes the other way, building one line with EscapeKey and EscapeValue, which both go through
 * AppendEscaped. Save writes m_lines back as they are, except for the lines Set replaced or
 * inserted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Belveza.Diagnostics.Loggers.Log4j
{
    /// <summary>
    /// A Java .properties file read by the rules of java.util.Properties.load (ISO-8859-1,
    /// comments starting with # or !, key and value split by '=', ':' or white space, a trailing
    /// backslash continues the line, backslash escapes). It can change single entries and save
    /// the file again; every other line, comments included, stays as it was.
    /// </summary>
    internal class JavaPropertiesDocument
    {
        /// <summary>
        /// A key and value and the physical lines they were read from.
        /// </summary>
        internal class Entry
        {
            /// <summary>
            /// Key and Value hold unescaped text; FirstLine is the index in m_lines of the entry's
            /// first physical line, and LineCount counts that line and its continuation lines.
            /// </summary>
            public string Key;
            public string Value;
            public int FirstLine;
            public int LineCount;
        }

        private static readonly Encoding s_encoding = Encoding.GetEncoding(28591);

        /// <summary>
        /// m_lines is the content itself; m_entries is derived from it and has to be rebuilt by
        /// Parse after every change to m_lines.
        /// </summary>
        private readonly List<string> m_lines = new List<string>();
        private readonly List<Entry> m_entries = new List<Entry>();

        public IList<Entry> Entries
        {
            get { return m_entries; }
        }

        public static JavaPropertiesDocument Load(string path)
        {
            JavaPropertiesDocument doc = new JavaPropertiesDocument();
            doc.m_lines.AddRange(File.ReadAllLines(path, s_encoding));
            doc.Parse();
            return doc;
        }

        public void Save(string path)
        {
            File.WriteAllLines(path, m_lines, s_encoding);
        }

        /// <summary>
        /// The last entry of that key (the one java.util.Properties keeps), or null.
        /// </summary>
        public Entry Find(string key)
        {
            // Searching from the end returns the later of two entries with the same key.
            for (int i = m_entries.Count - 1; i >= 0; i--)
            {
                if (String.Equals(m_entries[i].Key, key, StringComparison.Ordinal))
                    return m_entries[i];
            }
            return null;
        }

        /// <summary>
        /// Sets the value of an entry: its lines are replaced by one line "key=value". A new key
        /// is written after the line afterLine (an index of a physical line), or at the end when
        /// afterLine is negative.
        /// </summary>
        public void Set(string key, string value, int afterLine = -1)
        {
            string line = EscapeKey(key) + "=" + EscapeValue(value);
            Entry entry = Find(key);
            if (entry != null)
            {
                m_lines.RemoveRange(entry.FirstLine, entry.LineCount);
                m_lines.Insert(entry.FirstLine, line);
            }
            else if (afterLine >= 0 && afterLine < m_lines.Count)
            {
                // Only keys not present yet get here, so afterLine has no effect for an existing
                // key; an afterLine at or past the line count falls through to appending.
                m_lines.Insert(afterLine + 1, line);
            }
            else
            {
                m_lines.Add(line);
            }
            // Re-parsing brings every Entry's FirstLine and LineCount back in step with the edited
            // lines.
            Parse();
        }

        private void Parse()
        {
            m_entries.Clear();
            int i = 0;
            while (i < m_lines.Count)
            {
                int first = i;
                // Leading blanks are dropped before the comment test, so an indented "# x" is a
                // comment too; blank lines and comments make no entry.
                string line = m_lines[i].TrimStart(' ', '\t', '\f');
                i++;
                if (line.Length == 0 || line[0] == '#' || line[0] == '!')
                    continue;

                StringBuilder logical = new StringBuilder();
                while (true)
                {
                    // A continued line is joined without its final backslash, and the next line
                    // loses its leading blanks, so "a=1," plus a backslash followed by "   2"
                    // gives "a=1,2".
                    if (EndsWithContinuation(line) && i < m_lines.Count)
                    {
                        logical.Append(line, 0, line.Length - 1);
                        line = m_lines[i].TrimStart(' ', '\t', '\f');
                        i++;
                        continue;
                    }
                    // A continuation on the file's last line has nothing to join, so only the
                    // backslash is dropped.
                    if (EndsWithContinuation(line))
                        line = line.Substring(0, line.Length - 1);
                    logical.Append(line);
                    break;
                }

                string key;
                string value;
                Split(logical.ToString(), out key, out value);
                // i now points past the last line used, so i - first counts the first line and all
                // its continuations.
                m_entries.Add(new Entry { Key = key, Value = value, FirstLine = first, LineCount = i - first });
            }
        }

        /// <summary>
        /// Only an odd run of trailing backslashes continues the line: a line ending in two
        /// backslashes ends with an escaped backslash, while one ending in three continues.
        /// </summary>
        private static bool EndsWithContinuation(string line)
        {
            int count = 0;
            for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--)
                count++;
            return count % 2 == 1;
        }

        private static void Split(string line, out string key, out string value)
        {
            int pos = 0;
            StringBuilder rawKey = new StringBuilder();
            while (pos < line.Length)
            {
                char c = line[pos];
                // An escaped character stays in the key together with its backslash, so an escaped
                // '=' or blank does not end the key; Unescape removes the backslash afterwards.
                if (c == '\\' && pos + 1 < line.Length)
                {
                    rawKey.Append(c).Append(line[pos + 1]);
                    pos += 2;
                    continue;
                }
                if (c == '=' || c == ':' || c == ' ' || c == '\t' || c == '\f')
                    break;
                rawKey.Append(c);
                pos++;
            }

            // Blanks, at most one '=' or ':', and blanks again are skipped, so "a : b" gives key
            // "a" and value "b", while "a b = c" gives key "a" and value "b = c".
            while (pos < line.Length && (line[pos] == ' ' || line[pos] == '\t' || line[pos] == '\f'))
                pos++;
            if (pos < line.Length && (line[pos] == '=' || line[pos] == ':'))
                pos++;
            while (pos < line.Length && (line[pos] == ' ' || line[pos] == '\t' || line[pos] == '\f'))
                pos++;

            key = Unescape(rawKey.ToString());
            value = Unescape(line.Substring(pos));
        }

        private static string Unescape(string text)
        {
            if (text.IndexOf('\\') < 0)
                return text;

            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // A backslash that is the last character is kept as it is.
                if (c != '\\' || i + 1 >= text.Length)
                {
                    sb.Append(c);
                    continue;
                }

                char n = text[++i];
                switch (n)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        int code;
                        if (i + 4 < text.Length && Int32.TryParse(text.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        {
                            sb.Append((char)code);
                            i += 4;
                        }
                        else
                        {
                            sb.Append('u');
                        }
                        break;
                    // Any other escaped character stands for itself: a backslash before '=' gives
                    // '=', and two backslashes give one.
                    default: sb.Append(n); break;
                }
            }
            return sb.ToString();
        }

        private static string EscapeKey(string key)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in key)
            {
                // These characters are escaped anywhere in the key, so the written key reads back
                // whole and a leading '#' or '!' does not turn the line into a comment.
                if (c == ' ' || c == '=' || c == ':' || c == '#' || c == '!')
                    sb.Append('\\');
                AppendEscaped(sb, c);
            }
            return sb.ToString();
        }

        private static string EscapeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                // Leading blanks would be skipped when the file is read.
                if (i == 0 && value[i] == ' ')
                    sb.Append('\\');
                AppendEscaped(sb, value[i]);
            }
            return sb.ToString();
        }

        private static void AppendEscaped(StringBuilder sb, char c)
        {
            switch (c)
            {
                case '\\': sb.Append("\\\\"); break;
                case '\t': sb.Append("\\t"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < 0x20 || c > 0x7e)
                        sb.Append("\\u").Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
                    else
                        sb.Append(c);
                    break;
            }
        }
    }
}
