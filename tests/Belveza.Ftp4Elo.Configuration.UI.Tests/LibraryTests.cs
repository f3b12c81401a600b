/*
 * Exercises shared libraries directly, with no form involved. A log4j properties file is read,
 * rewritten and read again. JDBC URLs become data sources that open live connections. SFTP clients
 * log in first with a password and then with a key the test generates and uploads, and license
 * containers are checked for failing validation. The database and SFTP tests need the loopback
 * servers named in the class summary, and every file-based test works inside a TestFolder that is
 * disposed at the end.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Belveza.Diagnostics.Loggers.Log4j;
using Belveza.Net;
using Belveza.Security.LicenseManagement;
using ISDA.Data.Common;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The data-access and SFTP tests use the servers that .ci/servers.sh starts on loopback
    /// (user ftp4elo, password ftp4elo; SFTP on port 2222).
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void Log4jRootLevelAndLogFileAreReadAndChanged()
        {
            using (var folder = new TestFolder())
            {
                string props = folder.File("log4j.properties");
                // The file has a leading comment line, a root logger at INFO that uses appender
                // FI, and FI's file path; the last assertion checks that the rewrite keeps the
                // comment at the top.
                File.WriteAllText(props, "# service log\nlog4j.rootLogger=INFO, FI\nlog4j.appender.FI=org.apache.log4j.RollingFileAppender\nlog4j.appender.FI.File=/var/log/old.log\n");

                var before = Log4jSettingsFile.FromFile(props);
                Assert.Equal(Log4jLogLevel.Info, before.Loggers.GetByName(Log4jSettingsFile.ROOT_LOGGER).Level);

                // One call changes both the FI appender's File path and the root level; reading
                // the file back proves that both reached the disk.
                Log4jUtils.SetLogFilePathLevel(props, "/var/log/new.log", Log4jLogLevel.Debug);

                var after = Log4jSettingsFile.FromFile(props);
                Assert.Equal(Log4jLogLevel.Debug, after.Loggers.GetByName(Log4jSettingsFile.ROOT_LOGGER).Level);
                Assert.Equal("/var/log/new.log", after.Appenders.GetByName("FI").Properties.GetByName("File").Value);
                Assert.StartsWith("# service log", File.ReadAllText(props));
            }
        }

        /// <summary>
        /// Each case pairs a JDBC URL with a fragment of the message that this server sends when a
        /// password is refused.
        /// </summary>
        [Theory]
        [InlineData("jdbc:postgresql://127.0.0.1:5432/ftp4elo_test", "password authentication failed")]
        [InlineData("jdbc:mariadb://127.0.0.1:3306/ftp4elo_test", "Access denied")]
        public void JdbcUrlOpensAConnectionAndAWrongPasswordGivesTheServersMessage(string url, string refusal)
        {
            // The URL supplies the driver, host, port and database; user and password are then set
            // on the resulting data source.
            var dataSource = new JdbcConnectionString(url).ToDataSource();
            dataSource.UserName = "ftp4elo";
            dataSource.Password = "ftp4elo";
            using (var connection = ConnectionBuilder.Build(dataSource, true))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT 1";
                // The scalar is compared as a string because the two drivers can return different
                // numeric types for the literal.
                Assert.Equal("1", Convert.ToString(command.ExecuteScalar()));
            }

            dataSource.Password = "wrong";
            // ThrowsAny accepts any exception type because the providers differ; Dispose only runs
            // if Build unexpectedly succeeds.
            var error = Assert.ThrowsAny<Exception>(() => ConnectionBuilder.Build(dataSource, true).Dispose());
            Assert.Contains(refusal, error.Message);
        }

        [Fact]
        public void SftpConnectsWithAPasswordAndWithACreatedKey()
        {
            var settings = new SFTPSettings { ServerURL = "sftp://127.0.0.1:2222", UserName = "ftp4elo", Password = "ftp4elo" };
            using (var client = new SFTPClient(settings))
                client.OpenConnection();

            using (var folder = new TestFolder())
            {
                string key = folder.File("id_test");
                // The random comment makes this public key differ from those of earlier runs, so
                // the first upload is not refused as a duplicate.
                SSHTools.CreateSSHKey(key, 2048, "rsa", null, "ftp4elo test " + Guid.NewGuid().ToString("N"));
                SSHTools.UploadAuthorizedKey(key + ".pub", settings);

                // These settings carry only the private key bytes and no password, so a successful
                // connection proves that the upload worked.
                var keyOnly = new SFTPSettings { ServerURL = settings.ServerURL, UserName = "ftp4elo", PrivateKeyFileBytes = File.ReadAllBytes(key) };
                using (var client = new SFTPClient(keyOnly))
                    client.OpenConnection();
                // Uploading the same public key a second time is expected to raise
                // SFTPKeyAlreadyAuthorizedException.
                Assert.Throws<SFTPKeyAlreadyAuthorizedException>(() => SSHTools.UploadAuthorizedKey(key + ".pub", settings));
            }
        }

        [Fact]
        public void ALicenceFileNeverValidates()
        {
            using (var folder = new TestFolder())
            {
                string container = folder.File("license.xml");
                // A container with a one-field certificate passes the file-type check, but reading
                // its plain version throws CryptographicException.
                File.WriteAllText(container, "<LicenseCertificateContainer><Certificate>AAAA</Certificate></LicenseCertificateContainer>");
                Assert.True(LicenseCertificateContainer.IsContainerFile(container));
                Assert.Throws<CryptographicException>(() => LicenseCertificateContainer.FromFile(container).PlainVersion);

                string plain = folder.File("license.lic");
                File.WriteAllText(plain, "Licensee=Anyone\nOptions=All\n");
                // Building a container from a plain key-value license file is expected to throw as
                // well.
                Assert.Throws<CryptographicException>(() => LicenseCertificateContainer.MakeContainer(plain, "Anyone"));
            }
        }
    }
}
