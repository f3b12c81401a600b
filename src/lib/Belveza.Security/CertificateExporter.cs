using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Belveza.Security
{
    /// <summary>
    /// Gets the TLS certificate of a server from its URL (https://host[:port], ldaps://host[:port],
    /// or any scheme with a host and port, spoken TLS from the first byte), or reads a certificate
    /// file (DER or PEM, a path or a file: URI). The certificate is taken as the server sends
    /// it: it is not checked, so that untrusted certificates can be fetched to be trusted.
    /// </summary>
    public class CertificateExporter : IDisposable
    {
        private const int TIMEOUT_MILLIS = 15000;

        private readonly string m_url;
        private X509Certificate2 m_serverCertificate;
        private X509Certificate2 m_issuerCertificate;
        private TcpClient m_client;

        public CertificateExporter(string url)
        {
            if (String.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException(nameof(url));
            m_url = url.Trim();
        }

        public string Url
        {
            get { return m_url; }
        }

        /// <summary>
        /// The server's own certificate (serverCertificate true), or the certificate at the top
        /// of the chain it sent (its issuing authority; the server's own when it sent no chain).
        /// A file gives its (first) certificate either way.
        /// </summary>
        public X509Certificate2 GetCertificate(bool serverCertificate)
        {
            if (m_serverCertificate == null)
                Fetch();
            return serverCertificate ? m_serverCertificate : (m_issuerCertificate ?? m_serverCertificate);
        }

        /// <summary>
        /// A file name for the certificate: "host_port.pem" for a server, the file's own name with
        /// ".pem" for a file.
        /// </summary>
        public string GetExportFileName()
        {
            Uri uri;
            if (IsServerUrl(out uri))
            {
                string name = uri.Host + "_" + GetPort(uri) + ".pem";
                foreach (char c in Path.GetInvalidFileNameChars())
                    name = name.Replace(c, '_');
                return name;
            }
            return Path.GetFileNameWithoutExtension(GetFilePath()) + ".pem";
        }

        private void Fetch()
        {
            Uri uri;
            if (!IsServerUrl(out uri))
            {
                m_serverCertificate = ReadFile(GetFilePath());
                return;
            }

            m_client = new TcpClient();
            m_client.ReceiveTimeout = TIMEOUT_MILLIS;
            m_client.SendTimeout = TIMEOUT_MILLIS;
            if (!m_client.ConnectAsync(uri.Host, GetPort(uri)).Wait(TIMEOUT_MILLIS))
                throw new TimeoutException(String.Format("No connection to {0}:{1}", uri.Host, GetPort(uri)));

            X509Certificate2 issuer = null;
            using (SslStream ssl = new SslStream(m_client.GetStream(), false, (sender, certificate, chain, errors) =>
            {
                if (chain != null && chain.ChainElements.Count > 1)
                    issuer = new X509Certificate2(chain.ChainElements[chain.ChainElements.Count - 1].Certificate);
                return true;
            }))
            {
                ssl.AuthenticateAsClient(uri.Host);
                if (ssl.RemoteCertificate == null)
                    return;
                m_serverCertificate = new X509Certificate2(ssl.RemoteCertificate);
            }
            m_issuerCertificate = issuer;
        }

        private bool IsServerUrl(out Uri uri)
        {
            return Uri.TryCreate(m_url, UriKind.Absolute, out uri) && !uri.IsFile && !uri.IsUnc && uri.Scheme.Length > 1 && !String.IsNullOrEmpty(uri.Host);
        }

        private string GetFilePath()
        {
            Uri uri;
            if (Uri.TryCreate(m_url, UriKind.Absolute, out uri) && uri.IsFile)
                return uri.LocalPath;
            return m_url;
        }

        private static int GetPort(Uri uri)
        {
            if (!uri.IsDefaultPort && uri.Port > 0)
                return uri.Port;
            switch (uri.Scheme.ToLowerInvariant())
            {
                case "ldaps": return 636;
                case "ftps": return 990;
                case "imaps": return 993;
                case "pop3s": return 995;
                case "smtps": return 465;
                default: return uri.Port > 0 ? uri.Port : 443;
            }
        }

        /// <summary>
        /// Reads the first certificate of a DER or PEM file.
        /// </summary>
        internal static X509Certificate2 ReadFile(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            string text = Encoding.ASCII.GetString(data);
            const string begin = "-----BEGIN CERTIFICATE-----";
            const string end = "-----END CERTIFICATE-----";
            int b = text.IndexOf(begin, StringComparison.Ordinal);
            if (b >= 0)
            {
                int e = text.IndexOf(end, b, StringComparison.Ordinal);
                if (e < 0)
                    throw new InvalidDataException("Incomplete PEM certificate in " + path);
                string base64 = text.Substring(b + begin.Length, e - b - begin.Length);
                data = Convert.FromBase64String(base64.Replace("\r", "").Replace("\n", "").Replace(" ", ""));
            }
            return new X509Certificate2(data);
        }

        public void Dispose()
        {
            if (m_client != null)
            {
                m_client.Close();
                m_client = null;
            }
        }
    }
}
