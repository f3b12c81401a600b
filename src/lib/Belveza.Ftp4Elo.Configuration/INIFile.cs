using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// How an INI file is read.
    /// </summary>
    public class INIConfig
    {
        public INIConfig()
        {
            GlobalSectionName = String.Empty;
            CommentChars = new[] { ';', '#' };
        }

        /// <summary>
        /// The name of the section that holds the values written before the first [section]
        /// line (the section exists only when there are such values).
        /// </summary>
        public string GlobalSectionName { get; set; }

        /// <summary>
        /// The text encoding; null reads the byte order mark, or else takes UTF-8 when the bytes
        /// are valid UTF-8 and Windows-1252 (what ELO's .inf files use) when not.
        /// </summary>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// Characters that start a comment line.
        /// </summary>
        public char[] CommentChars { get; set; }
    }

    /// <summary>
    /// A section of an INI file: its values in the order of the file (a key may occur twice).
    /// </summary>
    public class INISection
    {
        private readonly List<INIValue> m_values = new List<INIValue>();

        public INISection(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public int Count
        {
            get { return m_values.Count; }
        }

        public INIValue this[int index]
        {
            get { return m_values[index]; }
        }

        /// <summary>
        /// The first value of that key (case ignored), or null.
        /// </summary>
        public INIValue this[string name]
        {
            get { return m_values.FirstOrDefault(v => String.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IList<INIValue> Values
        {
            get { return m_values.AsReadOnly(); }
        }

        internal void Add(INIValue value)
        {
            m_values.Add(value);
        }

        public override string ToString()
        {
            return "[" + Name + "]";
        }
    }

    /// <summary>
    /// A key = value line of an INI file. The value is trimmed; quotes around it stay.
    /// </summary>
    public class INIValue
    {
        public INIValue(INISection section, string name, string value)
        {
            Section = section;
            Name = name;
            Value = value;
        }

        public INISection Section { get; private set; }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }

    /// <summary>
    /// An INI file: [section] lines, key=value lines below them, comment lines starting with one
    /// of the config's comment characters. A line without '=' is a key with an empty value.
    /// Sections of the same name are joined.
    /// </summary>
    public class INIFile
    {
        private readonly List<INISection> m_sections = new List<INISection>();

        private INIFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public IList<INISection> Sections
        {
            get { return m_sections.AsReadOnly(); }
        }

        /// <summary>
        /// The section of that name (case ignored), or null.
        /// </summary>
        public INISection GetSection(string name)
        {
            return m_sections.FirstOrDefault(s => String.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the stream, or the file when no stream is given (the stream is read from its
        /// current position and left open); with neither it reads an empty file.
        /// </summary>
        public static INIFile Load(string fileName, Stream stream, INIConfig config)
        {
            if (config == null)
                config = new INIConfig();

            byte[] data;
            if (stream != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    data = ms.ToArray();
                }
            }
            else
            {
                data = String.IsNullOrEmpty(fileName) ? new byte[0] : File.ReadAllBytes(fileName);
            }

            INIFile file = new INIFile(fileName);
            file.Parse(Decode(data, config.Encoding), config);
            return file;
        }

        private void Parse(string text, INIConfig config)
        {
            char[] comments = config.CommentChars ?? new char[0];
            INISection current = null;

            using (StringReader reader = new StringReader(text))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string l = line.Trim();
                    if (l.Length == 0 || comments.Contains(l[0]))
                        continue;

                    if (l[0] == '[' && l.IndexOf(']') > 0)
                    {
                        string name = l.Substring(1, l.IndexOf(']') - 1).Trim();
                        current = GetSection(name);
                        if (current == null)
                        {
                            current = new INISection(name);
                            m_sections.Add(current);
                        }
                        continue;
                    }

                    if (current == null)
                    {
                        string globalName = config.GlobalSectionName ?? String.Empty;
                        current = GetSection(globalName);
                        if (current == null)
                        {
                            current = new INISection(globalName);
                            m_sections.Insert(0, current);
                        }
                    }

                    int eq = l.IndexOf('=');
                    string key = eq < 0 ? l : l.Substring(0, eq).Trim();
                    string value = eq < 0 ? String.Empty : l.Substring(eq + 1).Trim();
                    current.Add(new INIValue(current, key, value));
                }
            }
        }

        private static string Decode(byte[] data, Encoding encoding)
        {
            if (encoding != null)
            {
                int skip = encoding.GetPreamble().Length > 0 && data.Take(encoding.GetPreamble().Length).SequenceEqual(encoding.GetPreamble()) ? encoding.GetPreamble().Length : 0;
                return encoding.GetString(data, skip, data.Length - skip);
            }

            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                return Encoding.UTF8.GetString(data, 3, data.Length - 3);
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
                return Encoding.Unicode.GetString(data, 2, data.Length - 2);
            if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
                return Encoding.BigEndianUnicode.GetString(data, 2, data.Length - 2);

            try
            {
                return new UTF8Encoding(false, true).GetString(data);
            }
            catch (DecoderFallbackException)
            {
            }

            try
            {
                return Encoding.GetEncoding(1252).GetString(data);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding(28591).GetString(data);
            }
        }
    }
}
