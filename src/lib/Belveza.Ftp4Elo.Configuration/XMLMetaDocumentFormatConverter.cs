/*
 * Builds an XMLMetaDocument from a meta file according to an XMLMetaDocumentFormat. Convert checks
 * its arguments, then either runs the format's XSL file over the whole file (Xml type) or goes
 * through ReadValues to a reader for INI, JSON or preset XML, turning each field/value pair into a
 * meta key. The readers walk format.Properties in order and hand each found or missing value to
 * Add, which enforces Required and picks the key name. XML input is parsed first so CheckXPath can
 * reject a file of another format before anything is read. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Belveza.ECM.Formats.Xml;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Reads a meta file with a meta format into a meta document, as the import service does.
    /// </summary>
    public static class XMLMetaDocumentFormatConverter
    {
        /// <summary>
        /// An Xml format runs its XSL file, which must produce a meta document; the other kinds
        /// read each format property into a meta key named by its Field. A file that fails the
        /// format's XPath check or lacks a required value is rejected (InvalidDataException).
        /// </summary>
        public static XMLMetaDocument Convert(XMLMetaDocumentFormat format, string fileName)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The meta file " + fileName + " does not exist.", fileName);

            XMLMetaDocument document;
            // Xml formats never look at Properties: the document is whatever the XSL output file
            // holds.
            if (format.Type == MetaFileDescriptorType.Xml)
            {
                document = TransformWithXsl(format, fileName);
            }
            else
            {
                document = new XMLMetaDocument();
                // Pairs arrive in property order, and each one is added by its own call, so two
                // properties with the same field name give two Add calls.
                foreach (KeyValuePair<string, string> value in ReadValues(format, fileName))
                    document.Metadata.Add(new XMLMetaKey { Name = value.Key, Value = value.Value });
            }
            // Set after both branches, so the returned document points at the input meta file
            // whatever the branch produced.
            document.FileName = fileName;
            return document;
        }

        /// <summary>
        /// The field name and value of every format property found in the file, in the order of
        /// the properties (PresetXml, Inf and Json formats).
        /// </summary>
        public static IList<KeyValuePair<string, string>> ReadValues(XMLMetaDocumentFormat format, string fileName)
        {
            switch (format.Type)
            {
                case MetaFileDescriptorType.PresetXml:
                    return ReadXml(format, fileName);
                case MetaFileDescriptorType.Inf:
                    return ReadIni(format, fileName);
                case MetaFileDescriptorType.Json:
                    return ReadJson(format, fileName);
                default:
                    // Convert never gets here for Xml because it branches first, but a direct
                    // ReadValues call with an Xml format does.
                    throw new NotSupportedException("A " + format.Type + " format is converted by its XSL file.");
            }
        }

        private static XMLMetaDocument TransformWithXsl(XMLMetaDocumentFormat format, string fileName)
        {
            // ResolvePath gives null for a blank name and prefixes a relative name with the
            // configuration folder; a null result and a missing file both end in
            // FileNotFoundException.
            string xslFileName = XMLMetaDocumentFormat.ResolvePath(format.XslFileName);
            if (string.IsNullOrEmpty(xslFileName) || !File.Exists(xslFileName))
                throw new FileNotFoundException("The XSL file of meta format " + format.Name + " does not exist.", xslFileName);

            // The file is parsed here only for the XPath check; the transform below reads it again
            // from disk.
            CheckXPath(format, LoadXml(fileName), fileName);

            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(xslFileName);
            // GetTempFileName creates an empty file; the finally deletes it whether the transform
            // or FromFile succeeds or throws, so FromFile has finished with it before deletion.
            string resultFileName = Path.GetTempFileName();
            try
            {
                transform.Transform(fileName, resultFileName);
                return XMLMetaDocument.FromFile(resultFileName);
            }
            finally
            {
                File.Delete(resultFileName);
            }
        }

        private static IList<KeyValuePair<string, string>> ReadXml(XMLMetaDocumentFormat format, string fileName)
        {
            XmlDocument xml = LoadXml(fileName);
            CheckXPath(format, xml, fileName);

            List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
            foreach (XMLMetaDocumentFormatProperty property in format.Properties)
            {
                // A property without an XPath is skipped entirely, even when Required, so it never
                // raises a missing-value error.
                if (string.IsNullOrEmpty(property.XPath))
                    continue;

                XmlNode node = xml.SelectSingleNode(property.XPath);
                string value = null;
                if (node != null)
                {
                    // Example: with XPath "/meta/doc" on <doc id="7">x</doc>, Attribute "id"
                    // yields "7" and no Attribute yields "x"; an absent attribute gives null,
                    // which counts as missing.
                    if (string.IsNullOrEmpty(property.Attribute))
                        value = node.InnerText;
                    else
                        value = node.Attributes?[property.Attribute]?.Value;
                }
                Add(values, property, property.XPath, value, fileName);
            }
            return values;
        }

        private static IList<KeyValuePair<string, string>> ReadIni(XMLMetaDocumentFormat format, string fileName)
        {
            // Section and key names ignore case; the first of two equal keys counts. Keys before
            // the first section belong to the section "Global", as the INI editor lists them.
            INIFile ini = INIFile.Load(fileName, null, new INIConfig { GlobalSectionName = "Global" });

            List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
            foreach (XMLMetaDocumentFormatProperty property in format.Properties)
            {
                if (string.IsNullOrEmpty(property.Name))
                    continue;

                // A null Section is looked up under the empty name; a missing section or key
                // yields null.
                string value = ini.GetSection(property.Section ?? string.Empty)?[property.Name]?.Value;
                // The source text only feeds the error message: Section "Doc" and Name "Title"
                // give "Doc.Title", a null Section gives ".Title".
                Add(values, property, property.Section + "." + property.Name, value, fileName);
            }
            return values;
        }

        private static IList<KeyValuePair<string, string>> ReadJson(XMLMetaDocumentFormat format, string fileName)
        {
            // The whole file is parsed at once, so the root may be an object, array or scalar;
            // invalid JSON throws from Parse.
            JToken root = JToken.Parse(File.ReadAllText(fileName));

            List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
            foreach (XMLMetaDocumentFormatProperty property in format.Properties)
            {
                if (string.IsNullOrEmpty(property.XPath))
                    continue;

                // XPath holds a JSONPath here; SelectToken returns null when nothing matches and
                // throws when the path matches more than one token.
                JToken token = root.SelectToken(property.XPath);
                string value = null;
                // A JSON null has a null Value and so counts as missing; numbers are formatted
                // invariantly, so 12.5 stays "12.5" in any culture; objects and arrays become
                // compact JSON text such as {"a":1}.
                if (token is JValue jsonValue)
                    value = jsonValue.Value == null ? null : jsonValue.ToString(null, CultureInfo.InvariantCulture);
                else if (token != null)
                    value = token.ToString(Newtonsoft.Json.Formatting.None);
                Add(values, property, property.XPath, value, fileName);
            }
            return values;
        }

        private static XmlDocument LoadXml(string fileName)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            return xml;
        }

        private static void CheckXPath(XMLMetaDocumentFormat format, XmlDocument xml, string fileName)
        {
            // A blank XPathCheck skips the check.
            if (!string.IsNullOrWhiteSpace(format.XPathCheck) && xml.SelectSingleNode(format.XPathCheck) == null)
                throw new InvalidDataException("The file " + fileName + " is not of meta format " + format.Name + " (" + format.XPathCheck + " finds nothing).");
        }

        private static void Add(List<KeyValuePair<string, string>> values, XMLMetaDocumentFormatProperty property, string source, string value, string fileName)
        {
            // Only null means missing: an empty string found in the file is a value and is added.
            if (value == null)
            {
                if (property.Required)
                    throw new InvalidDataException("The file " + fileName + " has no value for the required field " + property.Field + " (" + source + ").");
                return;
            }

            // The key is Field, falling back to Name; an INI property with Name "Title" and no
            // Field gives the key "Title". With both empty the value is dropped without an error.
            string field = string.IsNullOrEmpty(property.Field) ? property.Name : property.Field;
            if (!string.IsNullOrEmpty(field))
                values.Add(new KeyValuePair<string, string>(field, value));
        }
    }
}
