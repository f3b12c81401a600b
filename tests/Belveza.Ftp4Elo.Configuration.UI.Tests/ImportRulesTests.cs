/*
 * Tests the configuration model without any UI. A rule file is saved and read back, and a rule is
 * cloned deeply. Validity checks apply bounds, the empty value and patterns. An import job is
 * copied under a new alias, and the server config cache keeps a simulation choice. A rule file
 * lock refuses a second user while it is held.
 */
using System.Linq;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class ImportRulesTests
    {
        /// <summary>
        /// Gives each rule one meta mapping and one validity check, so the round trip and the clone
        /// have nested parts to compare.
        /// </summary>
        private static ImportRule NewRule(string name)
        {
            var rule = new ImportRule { DisplayName = name };
            rule.MetaMappings.Add(new MetaMapping { Destination = "INVOICE_NO", Source = "{Invoice.Number}" });
            rule.ValidityChecks.Add(new ValidityCheck { Caption = "amount", Type = ValidityCheckType.Decimal });
            return rule;
        }

        [Fact]
        public void RulesFileSavedAndReadBackKeepsItsRulesAndParts()
        {
            using (var folder = new TestFolder())
            {
                var file = new ImportRulesDefFile();
                file.ImportRules.Add(NewRule("invoices"));
                file.Save(folder.File("importrules.xml"));

                var read = ImportRulesDefFile.FromFile(folder.File("importrules.xml"));
                var rule = Assert.Single(read.ImportRules);
                Assert.Equal("invoices", rule.DisplayName);
                // The Guid survives the round trip, so a rule keeps its identity across save and
                // load.
                Assert.Equal(file.ImportRules[0].Guid, rule.Guid);
                Assert.Equal("{Invoice.Number}", Assert.Single(rule.MetaMappings).Source);
                Assert.Equal(ValidityCheckType.Decimal, Assert.Single(rule.ValidityChecks).Type);
                // The rule's parent's parent is the file just read, so parent links are set up on
                // load and do not point at the saved instance.
                Assert.Same(read, rule.Parent.Parent);
            }
        }

        [Fact]
        public void CloneOfARuleIsDeepAndKeepsItsFile()
        {
            var file = new ImportRulesDefFile();
            var rule = NewRule("invoices");
            file.ImportRules.Add(rule);

            // Changing the clone's mapping and clearing its checks must leave the original
            // untouched, which proves those lists were copied. The clone still sits under the
            // original's file.
            var clone = rule.Clone();
            clone.MetaMappings[0].Source = "{Other}";
            clone.ValidityChecks.Clear();

            Assert.Equal("{Invoice.Number}", rule.MetaMappings[0].Source);
            Assert.Single(rule.ValidityChecks);
            Assert.Same(file, clone.Parent.Parent);
        }

        [Fact]
        public void ValidityCheckAcceptsAndRejectsByTypeBoundsAndFormats()
        {
            // With bounds "1" to "10", "5" passes, "11" is above the maximum, "five" is no
            // integer, and "" fails until AllowEmpty is set.
            var number = new ValidityCheck { Type = ValidityCheckType.Integer, Min = "1", Max = "10" };
            Assert.True(number.PerformCheck("5", false).Success);
            Assert.False(number.PerformCheck("11", false).Success);
            Assert.False(number.PerformCheck("five", false).Success);
            Assert.False(number.PerformCheck("", false).Success);
            number.AllowEmpty = true;
            Assert.True(number.PerformCheck("", false).Success);

            var pattern = new ValidityCheck { Type = ValidityCheckType.Regex, Formats = new[] { "[A-Z]{2}\\d{4}" } };
            Assert.True(pattern.PerformCheck("AB1234", false).Success);
            // "AB1234x" fails although it starts with a match, so the pattern has to cover the
            // whole value.
            Assert.False(pattern.PerformCheck("AB1234x", false).Success);
        }

        [Fact]
        public void CopyImportDirCopiesAJobUnderANewAlias()
        {
            var config = new ServerConfig();
            var job = new ImportDir { Alias = "inbox", Path = "/data/inbox" };
            job.Actions.Add(new SleepAction { Timeout = 500 });
            config.ImportDirs.Add(job);

            config.CopyImportDir("inbox", "inbox2", false);

            var copy = config.ImportDirs.Single(d => d.Alias == "inbox2");
            Assert.Equal("/data/inbox", copy.Path);
            Assert.Equal(500, ((SleepAction)Assert.Single(copy.Actions)).Timeout);
            // The copied job has its own action object with the same timeout. The config is marked
            // dirty, which shows the copy counts as a change.
            Assert.NotSame(job.Actions[0], copy.Actions[0]);
            Assert.True(config.IsDirty);
        }

        [Fact]
        public void SimulationCacheAnswersNullForAnUnknownRuleAndKeepsASavedChoice()
        {
            using (var folder = new TestFolder())
            {
                var cache = ServerConfigCache.Load(folder.File("serverconfig.cache.xml"));
                // An unknown rule key gives null rather than throwing.
                Assert.Null(cache.ImportRuleSimFileHistory["no-such-rule"]);
                cache.ImportRuleSimFileHistory["rule-1"] = "sample-1";
                cache.Save();

                var read = ServerConfigCache.Load(folder.File("serverconfig.cache.xml"));
                Assert.Equal("sample-1", read.ImportRuleSimFileHistory["rule-1"]);
            }
        }

        [Fact]
        public void RuleFileLockRefusesASecondUserAndNamesTheHolder()
        {
            using (var folder = new TestFolder())
            {
                string rules = folder.File("importrules.xml");
                // TryAcquire returns a disposable lock, or null with the holder's name in owner.
                // Disposing the first lock frees the file, so the later call for the second user
                // succeeds.
                using (var first = ImportRuleFileLock.TryAcquire(rules, "alice", out string owner))
                {
                    Assert.NotNull(first);
                    Assert.Null(ImportRuleFileLock.TryAcquire(rules, "bob", out owner));
                    Assert.Equal("alice", owner);
                }
                using (var again = ImportRuleFileLock.TryAcquire(rules, "bob", out string owner2))
                {
                    Assert.NotNull(again);
                }
            }
        }
    }
}
