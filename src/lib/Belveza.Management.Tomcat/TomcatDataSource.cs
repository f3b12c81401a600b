using System;

namespace Belveza.Management.Tomcat
{
    /// <summary>
    /// A JNDI data source of a servlet container: the attributes of a
    /// &lt;Resource auth="Container" type="javax.sql.DataSource" .../&gt; element.
    /// </summary>
    public class TomcatDataSource
    {
        public TomcatDataSource()
        {
            Auth = "Container";
            Type = "javax.sql.DataSource";
        }

        /// <summary>
        /// A data source with the pool settings for production use: at most 100 active and 30 idle
        /// connections, 10 s to wait for one, connections tested when taken from the pool.
        /// </summary>
        public static TomcatDataSource CreateProdDataSource()
        {
            TomcatDataSource ds = new TomcatDataSource();
            ds.MaxActive = 100;
            ds.MaxIdle = 30;
            ds.MaxWait = 10000;
            ds.TestOnBorrow = true;
            return ds;
        }

        /// <summary>
        /// The JNDI name, e.g. "jdbc/Archive".
        /// </summary>
        public string Name { get; set; }

        public string Auth { get; set; }

        public string Type { get; set; }

        public string DriverClassName { get; set; }

        public string Url { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public int MaxActive { get; set; }

        public int MaxIdle { get; set; }

        /// <summary>
        /// Milliseconds to wait for a free connection (-1: without limit).
        /// </summary>
        public int MaxWait { get; set; }

        public bool TestOnBorrow { get; set; }
    }
}
