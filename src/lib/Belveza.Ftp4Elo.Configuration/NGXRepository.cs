using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A Paperless-ngx server (EndPointURL), reached with an API token.
    /// </summary>
    [Serializable]
    public class NGXRepository : RepositoryBase
    {
        public NGXRepository()
        {
        }

        public string Token { get; set; }

        public override string Type
        {
            get { return "NGX"; }
        }
    }
}
