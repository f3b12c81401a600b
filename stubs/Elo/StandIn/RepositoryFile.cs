// Stand-in for the ELO index server (stubs/Elo): one repository is one JSON file on this machine,
// named by the index server URL (a local path or a file: URL). This file reads and writes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Elo.StandIn
{
    /// <summary>
    /// A repository file. The data is read again whenever the file changed on disk since the last
    /// read, so several connections to one file see each other's saved changes.
    /// </summary>
    internal sealed class RepositoryFile
    {
        private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = { new StringEnumConverter() },
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly string m_path;
        private readonly object m_syncObject = new object();
        private RepositoryData m_data;
        private DateTime m_readTime;

        private RepositoryFile(string path)
        {
            m_path = path;
        }

        public string Path
        {
            get { return m_path; }
        }

        /// <summary>
        /// Opens the repository an index server URL names. A URL that names no readable
        /// repository file fails like an unreachable server.
        /// </summary>
        public static RepositoryFile Open(string url)
        {
            string path = ResolvePath(url);
            RepositoryFile file = new RepositoryFile(path);
            file.Read();
            return file;
        }

        /// <summary>
        /// "file:///data/repo.json" and "/data/repo.json" name the same file; a relative path is
        /// taken from the current directory. Any other scheme (http:, https:) names a real server,
        /// which this stand-in cannot reach.
        /// </summary>
        internal static string ResolvePath(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw Unreachable(url, "The index server URL is empty.");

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
                throw Unreachable(url, "Only local repository files (a path or a file: URL) can be reached.");

            return System.IO.Path.GetFullPath(value);
        }

        /// <summary>
        /// The current data, read again when the file changed. Fails like an unreachable server
        /// when the file is gone or cannot be read.
        /// </summary>
        public RepositoryData Data
        {
            get
            {
                lock (m_syncObject)
                {
                    Read();
                    return m_data;
                }
            }
        }

        /// <summary>
        /// Checks a login: the user must exist (ignoring case) with exactly this password, and a
        /// run-as user, when given, must exist too. Returns the user's name as stored.
        /// </summary>
        public string CheckLogin(string userName, string password, string runAs)
        {
            RepositoryData data = Data;
            UserData user = data.Users.FirstOrDefault(i => string.Equals(i.Name, userName, StringComparison.OrdinalIgnoreCase));
            if (user == null || !string.Equals(user.Password ?? string.Empty, password ?? string.Empty, StringComparison.Ordinal))
                throw new AuthenticationException("[ELOIX:5023]Invalid user name or password. User: " + userName);

            if (!string.IsNullOrEmpty(runAs))
            {
                UserData runAsUser = data.Users.FirstOrDefault(i => string.Equals(i.Name, runAs, StringComparison.OrdinalIgnoreCase));
                if (runAsUser == null)
                    throw new AuthenticationException("[ELOIX:5023]Unknown run-as user: " + runAs);
                return runAsUser.Name;
            }

            return user.Name;
        }

        private void Read()
        {
            DateTime writeTime;
            try
            {
                if (!File.Exists(m_path))
                    throw Unreachable(m_path, "No repository file at this location.");

                writeTime = File.GetLastWriteTimeUtc(m_path);
                if (m_data != null && writeTime == m_readTime)
                    return;

                RepositoryData data = JsonConvert.DeserializeObject<RepositoryData>(File.ReadAllText(m_path), s_settings);
                if (data == null)
                    throw Unreachable(m_path, "The repository file is empty.");
                data.Normalize();
                m_data = data;
                m_readTime = writeTime;
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw Unreachable(m_path, ex.Message);
            }
        }

        private static WebException Unreachable(string url, string reason)
        {
            return new WebException("Unable to connect to the remote server " + url + ": " + reason, WebExceptionStatus.ConnectFailure);
        }
    }

    #region JSON data

    internal sealed class RepositoryData
    {
        [JsonProperty("_about", Order = -2)]
        public string About { get; set; }
        public ServerInfoData ServerInfo { get; set; }
        public List<UserData> Users { get; set; }
        public List<MaskData> Masks { get; set; }
        public List<AspectData> Aspects { get; set; }
        public List<FolderData> Folders { get; set; }
        public List<WorkflowData> WorkflowTemplates { get; set; }

        internal void Normalize()
        {
            ServerInfo = ServerInfo ?? new ServerInfoData();
            Users = Users ?? new List<UserData>();
            Masks = Masks ?? new List<MaskData>();
            Aspects = Aspects ?? new List<AspectData>();
            Folders = Folders ?? new List<FolderData>();
            WorkflowTemplates = WorkflowTemplates ?? new List<WorkflowData>();
            foreach (MaskData mask in Masks)
            {
                mask.Lines = mask.Lines ?? new List<MaskLineData>();
                mask.AspectAssocs = mask.AspectAssocs ?? new Dictionary<string, int>();
            }
            foreach (AspectData aspect in Aspects)
                aspect.Lines = aspect.Lines ?? new List<AspectLineData>();
            foreach (WorkflowData workflow in WorkflowTemplates)
                workflow.Nodes = workflow.Nodes ?? new List<WorkflowNodeData>();
        }

        /// <summary>
        /// A mask by number, GUID or name (name ignoring case), or null.
        /// </summary>
        public MaskData FindMask(string maskId)
        {
            if (string.IsNullOrWhiteSpace(maskId))
                return null;

            string value = maskId.Trim();
            int number;
            if (int.TryParse(value, out number))
            {
                MaskData byNumber = Masks.FirstOrDefault(i => i.Id == number);
                if (byNumber != null)
                    return byNumber;
            }

            return Masks.FirstOrDefault(i => string.Equals(i.Guid, value, StringComparison.OrdinalIgnoreCase))
                ?? Masks.FirstOrDefault(i => string.Equals(i.Name, value, StringComparison.OrdinalIgnoreCase));
        }
    }

    internal sealed class ServerInfoData
    {
        /// <summary>
        /// The server's serial; its first line is the licensee name.
        /// </summary>
        public string Serno { get; set; }
        public int NbOfServerLicenses { get; set; }
    }

    internal sealed class UserData
    {
        public string Name { get; set; }
        public string Password { get; set; }
    }

    internal sealed class MaskData
    {
        public int Id { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public bool DocumentMask { get; set; } = true;
        public bool FolderMask { get; set; }
        public List<MaskLineData> Lines { get; set; }
        /// <summary>
        /// Association alias to aspect id.
        /// </summary>
        public Dictionary<string, int> AspectAssocs { get; set; }
    }

    internal sealed class MaskLineData
    {
        /// <summary>
        /// The field's group name (what import rules map to).
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// The label shown in ELO.
        /// </summary>
        public string Name { get; set; }
        public Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects.LineType Type { get; set; }
    }

    internal sealed class AspectData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<AspectLineData> Lines { get; set; }
    }

    internal sealed class AspectLineData
    {
        public string Key { get; set; }
        public string Type { get; set; }
    }

    internal sealed class FolderData
    {
        public string Name { get; set; }
        public List<FolderData> Folders { get; set; }
        public List<string> Documents { get; set; }
    }

    internal sealed class WorkflowData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<WorkflowNodeData> Nodes { get; set; }
    }

    internal sealed class WorkflowNodeData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ELO's node type: 0 start, 2 user node, 3 end ...
        /// </summary>
        public int Type { get; set; }
    }

    #endregion
}
