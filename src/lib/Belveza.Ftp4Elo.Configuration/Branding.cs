using System.Drawing;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The vendor and product names the program shows. No logo artwork ships, so the logos are
    /// null and the screens keep their own images.
    /// </summary>
    public class Branding
    {
        private static readonly Branding s_default = new Branding("Quanenia", "http://www.quanenia.example", "FTP4ELO");

        private readonly string m_vendorName;
        private readonly string m_vendorURL;
        private readonly string m_defaultServiceName;

        protected Branding(string vendorName, string vendorURL, string defaultServiceName)
        {
            m_vendorName = vendorName;
            m_vendorURL = vendorURL;
            m_defaultServiceName = defaultServiceName;
        }

        /// <summary>
        /// The branding of this installation; never null.
        /// </summary>
        public static Branding GetBranding()
        {
            return s_default;
        }

        public string VendorName
        {
            get { return m_vendorName; }
        }

        public string VendorURL
        {
            get { return m_vendorURL; }
        }

        /// <summary>
        /// The name of the import service's Windows service.
        /// </summary>
        public string DefaultServiceName
        {
            get { return m_defaultServiceName; }
        }

        /// <summary>
        /// The product logo, or null when none ships.
        /// </summary>
        public virtual Bitmap GetLogo()
        {
            return null;
        }

        /// <summary>
        /// The vendor logo, or null when none ships.
        /// </summary>
        public virtual Image GetVendorLogo()
        {
            return null;
        }
    }
}
