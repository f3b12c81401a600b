/*
 * Runs connection pooling, mask field listing and doc type synchronisation against a repository
 * file copied into a temporary folder. xUnit builds a new instance for each test, so each test
 * gets its own copy. The constructor copies sample-repository.json from the output folder and
 * clears IXConnectionManager's pool. Dispose clears the pool again and deletes the folder, because
 * the pool is static and would otherwise carry logins between tests. Config builds a configuration
 * whose IndexServerURL is the copied file's path.
 */
using System;
using System.IO;
using System.Linq;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;
using DevExpress.XtraEditors.Repository;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// Runs against a copy of the ELO stand-in's sample repository (users Administrator/elo and
    /// import/import; mask 12 "Invoice").
    /// </summary>
    public class EloTests : IDisposable
    {
        private readonly TestFolder m_folder = new TestFolder();
        private readonly string m_repository;

        public EloTests()
        {
            m_repository = m_folder.File("repository.json");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-repository.json"), m_repository);
            IXConnectionManager.FreeConnections();
        }

        public void Dispose()
        {
            IXConnectionManager.FreeConnections();
            m_folder.Dispose();
        }

        private ELOIXConfig Config(string user, string password) =>
            new ELOIXConfig { IndexServerURL = m_repository, UserName = user, Password = password };

        [Fact]
        public void ConnectionManagerPoolsOneLoginPerUrlAndLogsInAgainOnOtherCredentials()
        {
            var first = IXConnectionManager.GetByIXConfig(Config("Administrator", "elo"));
            // User names that differ only in case return the same wrapper, so the pool must match
            // user names without regard to case.
            Assert.Same(first, IXConnectionManager.GetByIXConfig(Config("administrator", "elo")));

            var other = IXConnectionManager.GetByIXConfig(Config("import", "import"));
            Assert.NotSame(first, other);
            // A login with other credentials on the same URL replaces the pooled one, and the
            // earlier wrapper is disconnected.
            Assert.False(first.IsConnected());

            var runAs = Config("import", "import");
            runAs.RunAs = "Administrator";
            // RunAs is part of the match, so the same credentials with RunAs set get a wrapper of
            // their own.
            Assert.NotSame(other, IXConnectionManager.GetByIXConfig(runAs));
        }

        [Fact]
        public void ConnectionManagerPoolsNothingWhenTheLoginFails()
        {
            // A failed login throws and leaves nothing pooled, so the correct login that follows
            // must connect.
            Assert.ThrowsAny<Exception>(() => IXConnectionManager.GetByIXConfig(Config("Administrator", "wrong")));

            var good = IXConnectionManager.GetByIXConfig(Config("Administrator", "elo"));
            Assert.True(good.IsConnected());
        }

        [Fact]
        public void MaskFieldNamesAreSortedWithEloFnameAndMainscaleAndEmptyForAnUnknownMask()
        {
            var wrapper = IXConnectionManager.GetByIXConfig(Config("Administrator", "elo"));
            var combo = new RepositoryItemComboBox();

            combo.FillELOMaskComboBoxFieldNames(wrapper, "12");
            var names = combo.Items.Cast<object>().Select(i => i.ToString()).ToList();
            Assert.Contains("ELO_FNAME", names);
            Assert.Contains("MAINSCALE", names);
            Assert.True(names.Contains("INVOICE_NO"), string.Join("|", names));
            // The names must already come back in current-culture order, not only contain the
            // expected fields.
            Assert.Equal(names.OrderBy(n => n, StringComparer.CurrentCulture), names);

            // An unknown mask id must yield an empty list, which also means items from the
            // previous fill are cleared.
            combo.FillELOMaskComboBoxFieldNames(wrapper, "999");
            Assert.Empty(combo.Items);
        }

        [Fact]
        public void DocTypeSyncCreatesTheMissingDocTypeAndUpdatesAnExistingOne()
        {
            var wrapper = IXConnectionManager.GetByIXConfig(Config("Administrator", "elo"));
            var rule = new ImportRule { DocType = "Invoice", ChildDocType = "Contract" };
            rule.DocTypes.Add(new DocTypeDefinition { Name = "Contract" });

            var candidates = DocTypeSyncService.CollectCandidates(rule);
            // The candidates are the rule's DocType and ChildDocType, ordered by name.
            Assert.Equal(new[] { "Contract", "Invoice" }, candidates.Select(c => c.MaskName));

            // Contract already exists in rule.DocTypes and is only updated. Invoice is new and
            // takes its fields from the server's mask. A count of 2 shows no duplicate entry was
            // added.
            var results = DocTypeSyncService.Synchronize(rule, candidates, true, wrapper);

            Assert.False(results.Single(r => r.MaskName == "Contract").IsNew);
            Assert.True(results.Single(r => r.MaskName == "Invoice").IsNew);
            var invoice = rule.DocTypes.Single(d => d.Name == "Invoice");
            Assert.True(invoice.Properties.Any(p => p.Name == "INVOICE_NO"), string.Join("|", invoice.Properties.Select(p => p.Name)));
            Assert.Equal(2, rule.DocTypes.Count);
        }
    }
}
