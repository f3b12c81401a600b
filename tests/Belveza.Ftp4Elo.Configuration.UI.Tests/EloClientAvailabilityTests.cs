/*
 * Checks how EloClientAvailability finds EloixClientCS.dll on PATH, and how it reports the library
 * unavailable when disabled or absent. The test changes process-wide state, the PATH variable and
 * the static DisabledByCommandLine flag. Dispose, which xUnit calls after the test, restores both
 * and deletes the temporary client folder.
 */
using System;
using System.IO;
using Belveza.Ftp4Elo.Configuration.UI;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class EloClientAvailabilityTests : IDisposable
    {
        private readonly string m_oldPath = Environment.GetEnvironmentVariable("PATH");
        private readonly string m_clientDir = Path.Combine(Path.GetTempPath(), "eloclient-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", m_oldPath);
            EloClientAvailability.DisabledByCommandLine = false;
            if (Directory.Exists(m_clientDir))
                Directory.Delete(m_clientDir, true);
        }

        [Fact]
        public void ClientIsFoundOnPathAndNotWhenDisabledOrAbsent()
        {
            Directory.CreateDirectory(m_clientDir);
            string client = Path.Combine(m_clientDir, "EloixClientCS.dll");
            // An empty file is enough, since only the file's presence on PATH is being tested.
            File.WriteAllBytes(client, new byte[0]);

            // The folder is wrapped in quotes and the second entry does not exist, so the lookup
            // must strip quotes and skip missing folders.
            Environment.SetEnvironmentVariable("PATH", "\"" + m_clientDir + "\"" + Path.PathSeparator + "/nonexistent");
            Assert.Equal(client, EloClientAvailability.ResolvedClientPath);
            Assert.True(EloClientAvailability.IsAvailable);

            EloClientAvailability.DisabledByCommandLine = true;
            // The disable flag wins over a file that is present, and the message names the /noelo
            // switch.
            Assert.Null(EloClientAvailability.ResolvedClientPath);
            Assert.Contains("/noelo", EloClientAvailability.UnavailableMessage);

            EloClientAvailability.DisabledByCommandLine = false;
            Environment.SetEnvironmentVariable("PATH", "");
            Assert.Null(EloClientAvailability.ResolvedClientPath);
            Assert.False(EloClientAvailability.IsAvailable);
        }
    }
}
