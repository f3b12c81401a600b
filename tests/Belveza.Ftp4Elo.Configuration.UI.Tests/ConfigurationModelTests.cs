/*
 * Checks the configuration model without UI: a server.xml round trip through ServerConfig.Save and
 * Load, dirty tracking through lists, parameter expansion in SysEnvironment, and a JsonConfigStore
 * round trip. Each file-based test works in its own TestFolder. The assembly attribute turns off
 * parallel runs for the whole test assembly. That keeps tests that change static state, such as
 * ConfigPath, ServerConfig.GetInstance, PATH and the pooled index server connections, from
 * overlapping.
 */
using System.Linq;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class ConfigurationModelTests
    {
        [Fact]
        public void ServerXmlWrittenBySaveIsReadBackWithItsSections()
        {
            using (var folder = new TestFolder())
            {
                // Load is pointed at a file that does not exist yet in a fresh folder; it must
                // still return a config, which Save then writes.
                var config = ServerConfig.Load(folder.File("server.xml"));
                config.Repositories.Add(new Repository { AliasName = "main", Url = "http://localhost:9090/ix-main/ix", UserName = "admin" });
                config.Repositories.Add(new SAPRepository { AliasName = "sap", IndexConnectorURL = "http://localhost:9091/idx" });
                config.DataSources.Add(new DataSource { Name = "jdbc/erp", JdbcUrl = "jdbc:postgresql://localhost/erp" });
                config.HttpServer.Port = 8181;
                config.Syslog.Bindings.Add(new SyslogBinding { Port = 514, Protocol = SyslogProtocol.Tcp });
                config.Save();
                Assert.False(config.IsDirty);

                var read = ServerConfig.Load(folder.File("server.xml"));
                // GetELORepositories must leave out the SAPRepository, so Single passes with one
                // repository of each kind added.
                var elo = Assert.Single(read.Repositories.GetELORepositories());
                Assert.Equal("http://localhost:9090/ix-main/ix", elo.Url);
                Assert.Equal("admin", elo.UserName);
                var sap = read.Repositories.OfType<SAPRepository>().Single();
                // IndexConnectorURL is written and EndPointURL read back, so the SAP repository
                // must expose the same address through both.
                Assert.Equal("http://localhost:9091/idx", sap.EndPointURL);
                // Looking up JDBC/ERP finds the source named jdbc/erp, so GetByName must ignore
                // case.
                Assert.Equal("jdbc:postgresql://localhost/erp", read.DataSources.GetByName("JDBC/ERP").JdbcUrl);
                Assert.Equal(8181, read.HttpServer.Port);
                Assert.Equal(SyslogProtocol.Tcp, Assert.Single(read.Syslog.Bindings).Protocol);
                Assert.False(read.IsDirty);
            }
        }

        [Fact]
        public void AChangeThroughAListMarksTheOwningConfigDirty()
        {
            using (var folder = new TestFolder())
            {
                var config = ServerConfig.Load(folder.File("server.xml"));
                // A freshly loaded config is clean, so the dirty flag checked next can only come
                // from the Add.
                Assert.False(config.IsDirty);

                // The list must know its owning config; that link is what lets an Add on the list
                // mark the config dirty.
                IAssociatedServerConfig list = config.BackupTargets;
                Assert.Same(config, list.GetServerConfig());
                config.BackupTargets.Add(new BackupTarget());
                Assert.True(config.IsDirty);
            }
        }

        [Fact]
        public void ExpandEnvironmentReplacesDefinedParametersAndKeepsUnknownOnes()
        {
            var environment = new SysEnvironment();
            environment.Parameters.Add(new SysEnvironmentParameter { Name = "HOST", Value = "localhost" });
            environment.Parameters.Add(new SysEnvironmentParameter { Name = "URL", Value = "http://${host}:9090" });

            // Expansion is nested and case-insensitive. ${URL} becomes a value containing ${host},
            // which then matches the parameter HOST and becomes localhost. ${UNKNOWN} has no
            // parameter and stays as written.
            Assert.Equal("http://localhost:9090/ix ${UNKNOWN}", environment.ExpandEnvironment("${URL}/ix ${UNKNOWN}"));
        }

        [Fact]
        public void JsonStoreSavesAnEditedListAndReadsItBack()
        {
            using (var folder = new TestFolder())
            {
                var store = new JsonConfigStore(folder.Path);
                var credentials = store.Query<CredentialStoreFile>();
                // QueryObject, given the type and property name, must return the same list
                // instance that Query exposes.
                Assert.Same(credentials.TrustedHosts, store.QueryObject(typeof(CredentialStoreFile), "TrustedHosts"));
                credentials.TrustedHosts.Add(new TrustedHost { Name = "localhost" });
                store.Save();

                // A second store over the same folder reads from disk, so this checks what Save
                // wrote.
                var read = new JsonConfigStore(folder.Path).Query<CredentialStoreFile>();
                Assert.Equal("localhost", Assert.Single(read.TrustedHosts).Name);
            }
        }
    }
}
