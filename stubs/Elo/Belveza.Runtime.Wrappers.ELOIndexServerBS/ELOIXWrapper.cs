// Stand-in for the vendor's ELO index server wrapper (Belveza.Runtime.Wrappers.ELOIndexServerBS,
// stubs/Elo): one index server session with the mask reads the program makes, over the ELO client
// stand-in (EloixClient.IndexServer) and its local JSON repository file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using Elo.StandIn;
using EloixClient.IndexServer;

namespace Belveza.Runtime.Wrappers.ELOIndexServerBS
{
    public class ELOIXWrapper : IDisposable
    {
        /// <summary>
        /// The separator of archive paths: "¶Invoices¶2024" is the folder 2024 in Invoices.
        /// </summary>
        public const string ELODelimiter = "\u00b6";

        private readonly ELOIXConfig m_config;
        private readonly ELODocMaskCache m_maskCache;
        private IXConnection m_connection;

        public ELOIXWrapper(ELOIXConfig config)
        {
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            m_config = config;
            m_maskCache = new ELODocMaskCache(i => FindMask(i));
        }

        public ELOIXConfig Config
        {
            get { return m_config; }
        }

        /// <summary>
        /// The session's index server calls; fails when not logged in.
        /// </summary>
        public IXServicePortIF IndexServer
        {
            get { return Connection.Ix; }
        }

        /// <summary>
        /// Masks read once per session; an unknown mask gives null.
        /// </summary>
        public ELODocMaskCache MaskCache
        {
            get { return m_maskCache; }
        }

        internal IXConnection Connection
        {
            get
            {
                if (!IsConnected())
                    throw new InvalidOperationException("Not connected to the index server " + m_config.IndexServerURL + ".");
                return m_connection;
            }
        }

        /// <summary>
        /// Logs in with the configuration's URL, user, password and run-as user, ending an earlier
        /// session of this wrapper first. Fails like the server: a WebException for an unreachable
        /// one, an AuthenticationException for refused credentials.
        /// </summary>
        public void Login()
        {
            Logout();

            IXConnFactory factory = new IXConnFactory(m_config.IndexServerURL, string.IsNullOrEmpty(m_config.ApplicationID) ? "ELOIXWrapper" : m_config.ApplicationID, "1.0");
            m_connection = factory.Create(m_config.UserName, m_config.Password, Environment.MachineName, string.IsNullOrEmpty(m_config.RunAs) ? null : m_config.RunAs);
        }

        public void Logout()
        {
            m_maskCache.Clear();
            if (m_connection != null)
            {
                IXConnection connection = m_connection;
                m_connection = null;
                connection.Logout();
            }
        }

        public bool IsConnected()
        {
            return m_connection != null && m_connection.IsLoggedIn;
        }

        /// <summary>
        /// Reads a mask (by number, GUID or name) from the server, not from the cache; an unknown
        /// mask fails.
        /// </summary>
        public ELODocMask ReadMask(string maskId)
        {
            ELODocMask mask = FindMask(maskId);
            if (mask == null)
                throw new InvalidOperationException("[ELOIX:5023]Mask not found: " + maskId);
            return mask;
        }

        /// <summary>
        /// The mask number for a mask name, number or GUID, or -1 when the repository has no such
        /// mask.
        /// </summary>
        public int LookupMaskName(string maskName)
        {
            MaskData mask = Connection.Data.FindMask(maskName);
            return mask != null ? mask.Id : -1;
        }

        /// <summary>
        /// The keywording forms (masks) usable for documents and/or folders: mask number (as text)
        /// to mask name.
        /// </summary>
        public Hashtable GetKeywordingFormNames(bool documentMasks, bool folderMasks)
        {
            Hashtable result = new Hashtable();
            foreach (MaskData mask in Connection.Data.Masks)
            {
                if ((documentMasks && mask.DocumentMask) || (folderMasks && mask.FolderMask))
                    result[mask.Id.ToString()] = mask.Name;
            }
            return result;
        }

        /// <summary>
        /// The keywording forms (masks) usable for documents, sorted by name, to list with their
        /// Name.
        /// </summary>
        public List<ELODocMask> GetKeywordingFormNames2()
        {
            return Connection.Data.Masks
                .Where(i => i.DocumentMask)
                .OrderBy(i => i.Name, StringComparer.OrdinalIgnoreCase)
                .Select(ToDocMask)
                .ToList();
        }

        public void Dispose()
        {
            try
            {
                Logout();
            }
            catch (Exception)
            {
            }
        }

        private ELODocMask FindMask(string maskId)
        {
            MaskData mask = Connection.Data.FindMask(maskId);
            return mask != null ? ToDocMask(mask) : null;
        }

        private static ELODocMask ToDocMask(MaskData mask)
        {
            List<ELODocMaskLine> lines = new List<ELODocMaskLine>();
            for (int i = 0; i < mask.Lines.Count; i++)
            {
                MaskLineData line = mask.Lines[i];
                lines.Add(new ELODocMaskLine(i, string.IsNullOrEmpty(line.Name) ? line.Key : line.Name, line.Key, line.Type));
            }
            return new ELODocMask(mask.Id, mask.Name, lines);
        }
    }
}
