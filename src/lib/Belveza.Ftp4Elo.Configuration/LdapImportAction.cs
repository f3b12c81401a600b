using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Synchronises the users of AD/LDAP directories (Servers) into ELO: it copies directory
    /// attributes into ELO UserInfo fields (FieldMappings), and with Onboarding/Offboarding
    /// creates or unlocks, resp. locks and renames (LockUserPrefix), the ELO users that are (no
    /// longer) eligible through ApplicationUsersGroup. MaxChangesCount caps the changes of one
    /// run.
    /// </summary>
    [Serializable]
    public class LdapImportAction : Action
    {
        private BindingList<LdapServerProfile> m_servers = new BindingList<LdapServerProfile>();
        private BindingList<LdapFieldMapping> m_fieldMappings = new BindingList<LdapFieldMapping>();
        private BindingList<LdapExternalDirectory> m_externalDirectories = new BindingList<LdapExternalDirectory>();

        public LdapImportAction()
        {
        }

        [XmlArrayItem("Server")]
        public BindingList<LdapServerProfile> Servers
        {
            get { return m_servers; }
            set { m_servers = value ?? new BindingList<LdapServerProfile>(); }
        }

        [XmlArrayItem("Mapping")]
        public BindingList<LdapFieldMapping> FieldMappings
        {
            get { return m_fieldMappings; }
            set { m_fieldMappings = value ?? new BindingList<LdapFieldMapping>(); }
        }

        [XmlArrayItem("Directory")]
        public BindingList<LdapExternalDirectory> ExternalDirectories
        {
            get { return m_externalDirectories; }
            set { m_externalDirectories = value ?? new BindingList<LdapExternalDirectory>(); }
        }

        public bool Onboarding { get; set; }

        public bool Offboarding { get; set; }

        public string ApplicationUsersGroup { get; set; }

        public string LockUserPrefix { get; set; }

        /// <summary>
        /// The most user changes one run applies; 0 sets no limit.
        /// </summary>
        public int MaxChangesCount { get; set; }

        public override string ToString()
        {
            return "LDAP import";
        }
    }

    /// <summary>
    /// One AD/LDAP server of an LDAP import: where it is, the credential-store entry it binds with
    /// (CredentialId is a UserCredential's Id), the attribute that identifies a user in ELO, the
    /// organizational units read, and the directory groups that become ELO groups.
    /// </summary>
    [Serializable]
    public class LdapServerProfile : CloningBase<LdapServerProfile>
    {
        private BindingList<LdapOrgUnit> m_orgUnits = new BindingList<LdapOrgUnit>();
        private BindingList<LdapGroupMapping> m_groupMappings = new BindingList<LdapGroupMapping>();

        public LdapServerProfile()
        {
        }

        /// <summary>
        /// The profile's alias.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The server (host[:port] or ldap:// URL).
        /// </summary>
        public string Server { get; set; }

        public string CredentialId { get; set; }

        public LdapPrimaryKeyField PrimaryKey { get; set; }

        /// <summary>
        /// An LDAP filter added to the user query, e.g. (!(userAccountControl:1.2.840.113556.1.4.803:=2)).
        /// </summary>
        public string AdditionalFilter { get; set; }

        public string DomainUsersGroup { get; set; }

        public string DomainAdminsGroup { get; set; }

        [XmlArrayItem("OrgUnit")]
        public BindingList<LdapOrgUnit> OrgUnits
        {
            get { return m_orgUnits; }
            set { m_orgUnits = value ?? new BindingList<LdapOrgUnit>(); }
        }

        [XmlArrayItem("GroupMapping")]
        public BindingList<LdapGroupMapping> GroupMappings
        {
            get { return m_groupMappings; }
            set { m_groupMappings = value ?? new BindingList<LdapGroupMapping>(); }
        }

        public override string ToString()
        {
            return Name ?? Server ?? string.Empty;
        }
    }

    /// <summary>
    /// The directory attribute that identifies a user, and is matched against the ELO user.
    /// </summary>
    public enum LdapPrimaryKeyField
    {
        SamAccountName = 0,
        UserPrincipalName,
        ObjectGuid
    }

    /// <summary>
    /// An organizational unit whose users an LDAP server profile reads.
    /// </summary>
    [Serializable]
    public class LdapOrgUnit
    {
        public LdapOrgUnit()
        {
        }

        public string DistinguishedName { get; set; }

        /// <summary>
        /// An LDAP filter for the users of this unit; empty takes all.
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Also reads the units below this one.
        /// </summary>
        public bool Recursive { get; set; }
    }

    /// <summary>
    /// A directory group whose members become members of an ELO group.
    /// </summary>
    [Serializable]
    public class LdapGroupMapping
    {
        public LdapGroupMapping()
        {
        }

        public string SourceGroup { get; set; }

        public string DestinationGroup { get; set; }
    }

    /// <summary>
    /// A directory attribute copied into an ELO UserInfo field (Name, Email, NTName, Property1...).
    /// </summary>
    [Serializable]
    public class LdapFieldMapping
    {
        public LdapFieldMapping()
        {
        }

        public string LdapAttribute { get; set; }

        public string EloField { get; set; }
    }

    /// <summary>
    /// An external directory of the LDAP import: its Name, and Pattern, an expression of the
    /// user's directory attributes (e.g. &lt;SamAccountName&gt;).
    /// </summary>
    [Serializable]
    public class LdapExternalDirectory
    {
        public LdapExternalDirectory()
        {
        }

        public string Name { get; set; }

        public string Pattern { get; set; }
    }
}
