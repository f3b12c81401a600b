// Stand-in for the vendor's licence management (Belveza.Security.LicenseManagement): the licence
// container file (ftp4elo.lic / ddi4elo.lic beside the configuration). It reads the file the
// program names, but it NEVER validates a licence: the vendor's keys are not part of it, so it
// neither opens a container's certificate nor makes a container from a licence file. Nothing
// (program start, setting or file) lets a licence pass; the program keeps the features of an
// unlicensed installation (FeatureList.Core).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Belveza.Security.LicenseManagement
{
    /// <summary>
    /// A licence container: an XML file whose root element is LicenseCertificateContainer and that
    /// holds the signed, encrypted certificate of one licensee. A licence file of the older kind
    /// (any other content) is turned into a container for a licensee with MakeContainer.
    /// </summary>
    public class LicenseCertificateContainer
    {
        private const string ContainerElement = "LicenseCertificateContainer";

        private readonly string m_fileName;

        private LicenseCertificateContainer(string fileName)
        {
            m_fileName = fileName;
        }

        #region Static methods

        /// <summary>
        /// True when the file is a licence container (its root element is
        /// LicenseCertificateContainer); false for a missing file or any other content.
        /// </summary>
        public static bool IsContainerFile(string fileName)
        {
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            try
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    return reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == ContainerElement;
                }
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a licence container file. Its certificate is only reached through PlainVersion.
        /// </summary>
        /// <exception cref="InvalidDataException">The file is no licence container.</exception>
        public static LicenseCertificateContainer FromFile(string fileName)
        {
            if (!IsContainerFile(fileName))
                throw new InvalidDataException("'" + fileName + "' is no licence container file.");

            // The whole file must be well-formed; its signed content is only looked at by PlainVersion.
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(fileName);
            return new LicenseCertificateContainer(fileName);
        }

        /// <summary>
        /// Would make a container from a licence file for the named licensee; that needs the
        /// vendor's key, which this stand-in does not have, so it always fails after reading the
        /// file and writes nothing.
        /// </summary>
        /// <exception cref="CryptographicException">Always.</exception>
        public static LicenseCertificateContainer MakeContainer(string licenseFile, string licenseeName)
        {
            File.ReadAllBytes(licenseFile);
            throw new CryptographicException("The licence file '" + licenseFile + "' cannot be checked for licensee '"
                + licenseeName + "': this installation has no licence key.");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The certificate inside the container once its signature is verified. The stand-in has
        /// no key to verify it with, so it always throws.
        /// </summary>
        /// <exception cref="CryptographicException">Always.</exception>
        public LicenseCertificate PlainVersion
        {
            get
            {
                throw new CryptographicException("The licence container '" + m_fileName
                    + "' cannot be verified: this installation has no licence key.");
            }
        }

        #endregion
    }
}
