// Stand-in for the vendor's licence management (Belveza.Security.LicenseManagement): the shape of
// a licence certificate as BasicConfigControl and Ftp4EloConfigDashboard read it. A certificate
// only comes from a container whose signature the vendor's key confirms; that key is not part of
// this stand-in, so no certificate is ever created (the constructors are private and unused).
using System;
using System.Collections.Generic;

namespace Belveza.Security.LicenseManagement
{
    /// <summary>
    /// A validated licence: who holds it, until when, and which licensed options (feature names)
    /// it grants.
    /// </summary>
    public class LicenseCertificate
    {
        private LicenseCertificate()
        {
        }

        public Licensee Licensee { get; }

        /// <summary>
        /// The end of the licence; null for a licence without expiration.
        /// </summary>
        public DateTime? ValidUntil { get; }

        public IList<LicenseOption> Options { get; } = new List<LicenseOption>();
    }

    /// <summary>
    /// The holder of a licence. Name1 is the licensee name the ELO server reports for its serial.
    /// </summary>
    public class Licensee
    {
        private Licensee()
        {
        }

        public string Name1 { get; }
    }

    /// <summary>
    /// A licensed option; its Name is a feature name such as "Core" or "Monitoring".
    /// </summary>
    public class LicenseOption
    {
        private LicenseOption()
        {
        }

        public string Name { get; }
    }
}
