using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Belveza.Security
{
    public static class CertificateTools
    {
        /// <summary>
        /// Writes the certificate (without its private key) to a PEM file: the DER data in Base64,
        /// 64 characters a line, between BEGIN/END CERTIFICATE lines; ASCII, the file is replaced.
        /// </summary>
        public static void ExportToPEM(X509Certificate2 certificate, string path)
        {
            if (certificate == null)
                throw new ArgumentNullException(nameof(certificate));

            File.WriteAllText(path, ToPEM(certificate), Encoding.ASCII);
        }

        internal static string ToPEM(X509Certificate2 certificate)
        {
            string base64 = Convert.ToBase64String(certificate.Export(X509ContentType.Cert));
            StringBuilder sb = new StringBuilder();
            sb.Append("-----BEGIN CERTIFICATE-----\n");
            for (int i = 0; i < base64.Length; i += 64)
                sb.Append(base64, i, Math.Min(64, base64.Length - i)).Append('\n');
            sb.Append("-----END CERTIFICATE-----\n");
            return sb.ToString();
        }
    }
}
