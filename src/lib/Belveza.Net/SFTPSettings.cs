using System;

namespace Belveza.Net
{
    /// <summary>
    /// Where and how an SFTPClient logs in. ServerURL is "sftp://host[:port][/folder]" (also
    /// "ssh://..." or just "host[:port][/folder]"); the port defaults to 22 and the folder, when
    /// given, must exist on the server ("/~/folder" lies in the login's home). With PrivateKeyFileBytes the key is tried first and the
    /// password second; a key protected by a passphrase is opened with Password as passphrase.
    /// </summary>
    public class SFTPSettings
    {
        public const int DefaultPort = 22;

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ServerURL { get; set; }

        /// <summary>
        /// The private key file's content (OpenSSH or PEM format); null to log in by password.
        /// </summary>
        public byte[] PrivateKeyFileBytes { get; set; }

        internal string Host
        {
            get { return parseServerURL().Host; }
        }

        internal int Port
        {
            get
            {
                Uri uri = parseServerURL();
                return uri.IsDefaultPort || uri.Port <= 0 ? DefaultPort : uri.Port;
            }
        }

        /// <summary>
        /// The folder part of ServerURL without its trailing slash; empty when none is given. As in
        /// sftp URLs, "/~/folder" is relative to the login's home and "/folder" absolute.
        /// </summary>
        internal string Folder
        {
            get
            {
                string path = Uri.UnescapeDataString(parseServerURL().AbsolutePath).TrimEnd('/');
                if (path == "/~") return string.Empty;
                return path.StartsWith("/~/", StringComparison.Ordinal) ? path.Substring(3) : path;
            }
        }

        private Uri parseServerURL()
        {
            string url = (ServerURL ?? string.Empty).Trim();

            if (url.Length == 0) throw new ArgumentException("No server URL is set.");

            // A bare "host[:port][/folder]" is read as an sftp URL.
            if (url.IndexOf("://", StringComparison.Ordinal) < 0) url = "sftp://" + url;

            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
            {
                throw new ArgumentException("Invalid server URL: " + ServerURL);
            }

            if (string.Compare(uri.Scheme, "sftp", StringComparison.OrdinalIgnoreCase) != 0 && string.Compare(uri.Scheme, "ssh", StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new ArgumentException("The server URL must use sftp:// or ssh://: " + ServerURL);
            }

            return uri;
        }
    }
}
