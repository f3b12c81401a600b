using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A meta format: how the import service turns a customer's meta file (XML, INI, JSON) into
    /// a meta document. Kept in ServerConfig.FormatRegistry; the service's converter reads the
    /// file SaveAs writes. Relative file names are taken from the configuration folder.
    /// </summary>
    [Serializable]
    public class XMLMetaDocumentFormat : CloningBase<XMLMetaDocumentFormat>, IComparable
    {
        private string m_sampleFileName;
        private byte[] m_sampleFileData;
        private BindingList<XMLMetaDocumentFormatProperty> m_properties = new BindingList<XMLMetaDocumentFormatProperty>();

        public XMLMetaDocumentFormat()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        public MetaFileDescriptorType Type { get; set; }

        /// <summary>
        /// The XSL file that turns an Xml meta file into a meta document.
        /// </summary>
        public string XslFileName { get; set; }

        /// <summary>
        /// An XPath that must find a node for a file to be of this format (empty: no check).
        /// </summary>
        public string XPathCheck { get; set; }

        /// <summary>
        /// The converter makes one meta document per node XPathCheck finds.
        /// </summary>
        public bool XPathBreakApart { get; set; }

        public bool XPathSeparateVersionWithoutNodes { get; set; }

        /// <summary>
        /// A sample meta file for the mapping editors. Choosing another file drops the embedded
        /// copy of the previous one.
        /// </summary>
        public string SampleFileName
        {
            get { return m_sampleFileName; }
            set
            {
                if (string.Equals(m_sampleFileName, value, StringComparison.Ordinal))
                    return;
                m_sampleFileName = value;
                m_sampleFileData = null;
            }
        }

        /// <summary>
        /// Keep a copy of the sample file in the format, so it does not depend on the file.
        /// </summary>
        public bool EmbedFile { get; set; }

        /// <summary>
        /// The embedded copy of the sample file, taken from SampleFileName the first time it is
        /// needed. Declared after SampleFileName, so reading a stored format keeps its copy.
        /// </summary>
        public byte[] SampleFileData
        {
            get
            {
                if (m_sampleFileData == null && EmbedFile)
                {
                    string path = ResolvePath(m_sampleFileName);
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                        m_sampleFileData = File.ReadAllBytes(path);
                }
                return m_sampleFileData;
            }
            set { m_sampleFileData = value; }
        }

        public bool ShouldSerializeSampleFileData()
        {
            return EmbedFile && SampleFileData != null;
        }

        public BindingList<XMLMetaDocumentFormatProperty> Properties
        {
            get { return m_properties; }
            set { m_properties = value ?? new BindingList<XMLMetaDocumentFormatProperty>(); }
        }

        /// <summary>
        /// The sample file's content: the embedded copy when EmbedFile is set, else the file.
        /// Null when there is no sample file; a named file that does not exist throws.
        /// </summary>
        public Stream GetSampleFileStream()
        {
            byte[] data = EmbedFile ? SampleFileData : null;
            if (data != null)
                return new MemoryStream(data, false);

            string path = ResolvePath(m_sampleFileName);
            if (string.IsNullOrEmpty(path))
                return null;
            if (!File.Exists(path))
                throw new FileNotFoundException("The sample file " + path + " does not exist.", path);
            return File.OpenRead(path);
        }

        /// <summary>
        /// Writes the format as XML (the same form as in server.xml) for the converter.
        /// </summary>
        public void SaveAs(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                new XmlSerializer(typeof(XMLMetaDocumentFormat)).Serialize(writer, this);
            }
        }

        /// <summary>
        /// Orders formats by Caption, then Name, ignoring case.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            XMLMetaDocumentFormat other = obj as XMLMetaDocumentFormat;
            if (other == null)
                throw new ArgumentException("Not an XMLMetaDocumentFormat.", nameof(obj));

            int result = string.Compare(Caption, other.Caption, StringComparison.CurrentCultureIgnoreCase);
            return result != 0 ? result : string.Compare(Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// A file name of the format, relative ones taken from the configuration folder.
        /// </summary>
        internal static string ResolvePath(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                return null;
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(Ftp4EloGlobals.ConfigPath, fileName);
        }
    }
}
