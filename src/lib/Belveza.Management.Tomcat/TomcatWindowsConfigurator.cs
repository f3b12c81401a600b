using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Belveza.Management.Tomcat
{
    /// <summary>
    /// Writes settings into the configuration files of a servlet container instance
    /// (BaseDir\conf). A data source becomes a &lt;Resource&gt; of the shared context file
    /// conf\context.xml, so every web application of the container finds it by its JNDI name.
    /// </summary>
    public class TomcatWindowsConfigurator
    {
        private readonly TomcatOptions m_options;

        public TomcatWindowsConfigurator(TomcatOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            m_options = options;
        }

        public TomcatOptions Options
        {
            get { return m_options; }
        }

        public string ContextFile
        {
            get { return Path.Combine(Path.Combine(m_options.BaseDir, "conf"), "context.xml"); }
        }

        /// <summary>
        /// Adds the data source to conf\context.xml, or replaces the resource of the same name;
        /// the rest of the file stays. A missing file is created with an empty &lt;Context&gt;.
        /// The pool sizes are written under the names of both DBCP versions (maxActive/maxWait
        /// of Tomcat 7 and older, maxTotal/maxWaitMillis of Tomcat 8 and newer).
        /// </summary>
        public void ConfigureDataSource(TomcatDataSource dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException(nameof(dataSource));
            if (String.IsNullOrEmpty(dataSource.Name))
                throw new ArgumentException("The data source has no name", nameof(dataSource));
            if (String.IsNullOrEmpty(m_options.BaseDir) || !Directory.Exists(m_options.BaseDir))
                throw new DirectoryNotFoundException("Servlet container folder not found: " + m_options.BaseDir);

            string file = ContextFile;
            XDocument doc;
            if (File.Exists(file))
            {
                doc = XDocument.Load(file, LoadOptions.PreserveWhitespace);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                doc = new XDocument(new XElement("Context"));
            }

            XElement context = doc.Root;
            if (context == null || context.Name.LocalName != "Context")
                throw new InvalidDataException(file + " has no <Context> root element");

            XElement resource = context.Elements("Resource").FirstOrDefault(r => (string)r.Attribute("name") == dataSource.Name);
            if (resource == null)
            {
                resource = new XElement("Resource");
                context.Add(new XText("  "), resource, new XText(Environment.NewLine));
            }

            resource.SetAttributeValue("name", dataSource.Name);
            resource.SetAttributeValue("auth", dataSource.Auth);
            resource.SetAttributeValue("type", dataSource.Type);
            resource.SetAttributeValue("driverClassName", dataSource.DriverClassName);
            resource.SetAttributeValue("url", dataSource.Url);
            resource.SetAttributeValue("username", dataSource.UserName);
            resource.SetAttributeValue("password", dataSource.Password);
            resource.SetAttributeValue("maxActive", dataSource.MaxActive);
            resource.SetAttributeValue("maxTotal", dataSource.MaxActive);
            resource.SetAttributeValue("maxIdle", dataSource.MaxIdle);
            resource.SetAttributeValue("maxWait", dataSource.MaxWait);
            resource.SetAttributeValue("maxWaitMillis", dataSource.MaxWait);
            resource.SetAttributeValue("testOnBorrow", dataSource.TestOnBorrow ? "true" : "false");

            doc.Save(file);
        }
    }
}
