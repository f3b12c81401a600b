// Stand-in for the Paperless-ngx and CMIS servers (stubs/Belveza.ECM): a server is one JSON file
// on this machine, named by the URL the repository is configured with (a local path or a file:
// URL). This file resolves the URL and reads the file.
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace Belveza.ECM.StandIn
{
    internal static class ServerFile
    {
        /// <summary>
        /// "file:///data/server.json" and "/data/server.json" name the same file; a relative path
        /// is taken from the current directory. Any other scheme (http:, https:) names a real
        /// server, which this stand-in cannot reach.
        /// </summary>
        public static string ResolvePath(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw Unreachable(url, "The server URL is empty.");

            string value = url.Trim();
            if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                Uri uri;
                if (!Uri.TryCreate(value, UriKind.Absolute, out uri))
                    throw Unreachable(url, "The URL is not valid.");
                return uri.LocalPath;
            }

            int scheme = value.IndexOf("://", StringComparison.Ordinal);
            if (scheme > 1)
                throw Unreachable(url, "Only local server files (a path or a file: URL) can be reached.");

            return Path.GetFullPath(value);
        }

        /// <summary>
        /// Reads the server file a URL names. A missing or unreadable file fails like an
        /// unreachable server.
        /// </summary>
        public static T Read<T>(string url)
        {
            string path = ResolvePath(url);
            string text;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw Unreachable(url, ex.Message);
            }

            try
            {
                T data = JsonConvert.DeserializeObject<T>(text);
                if (data == null)
                    throw Unreachable(url, "The server file is empty.");
                return data;
            }
            catch (JsonException ex)
            {
                throw Unreachable(url, "The server file is not valid JSON: " + ex.Message);
            }
        }

        public static WebException Unreachable(string url, string reason)
        {
            return new WebException("Unable to connect to the remote server " + url + ": " + reason, WebExceptionStatus.ConnectFailure);
        }
    }
}
