using System;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;

namespace Belveza.Ftp4Elo.Configuration
{
    // Kept apart from Repository.cs because it needs the ELO index server stand-in.
    public partial class Repository
    {
        /// <summary>
        /// The index server connection settings of this repository. With expandEnvironment the
        /// URL, user and password have the SysEnvironment parameters replaced; runAs and language,
        /// when given, override the login's run-as user and the repository's Language.
        /// </summary>
        public ELOIXConfig GetIXConfig(bool expandEnvironment, string runAs, string applicationID, string language)
        {
            SysEnvironment environment = expandEnvironment ? SysEnvironment.GetInstance() : null;

            ELOIXConfig config = new ELOIXConfig();
            config.IndexServerURL = environment != null ? environment.ExpandEnvironment(EndPointURL) : EndPointURL;
            config.UserName = environment != null ? environment.ExpandEnvironment(UserName) : UserName;
            config.Password = environment != null ? environment.ExpandEnvironment(Password) : Password;
            config.ApplicationID = applicationID;
            config.Language = string.IsNullOrEmpty(language) ? Language : language;
            if (!string.IsNullOrEmpty(runAs))
                config.RunAs = runAs;
            return config;
        }
    }
}
