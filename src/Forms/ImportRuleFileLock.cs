/*
 * Guards an import rule file with a companion lock file that holds the name of the user holding
 * it. TryAcquire creates the lock directory if needed, opens the lock file so that other processes
 * may only read it, truncates it and writes the name. The returned instance keeps that stream
 * open, and so holds the lock, until Dispose closes it and deletes the file. On failure it returns
 * null and sets lockOwner to any name found in the file.
 */
using System;
using System.IO;
using System.Text;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    internal sealed class ImportRuleFileLock : IDisposable
    {
        public string FileName { get; private set; }
        public string LockFileName { get; private set; }
        public string UserName { get; private set; }

        private FileStream m_stream;

        public static ImportRuleFileLock TryAcquire(string fileName,
                                                    string userName,
                                                    out string lockOwner)
        {
            lockOwner = null;

            if (string.IsNullOrWhiteSpace(fileName)) return null;

            string lockFile = ConfigFileSyncHelper.GetLockFilePath(fileName);
            if (string.IsNullOrWhiteSpace(lockFile)) return null;

            string lockDir = Path.GetDirectoryName(lockFile);
            if (!Directory.Exists(lockDir)) Directory.CreateDirectory(lockDir);

            // A leftover file that no open stream holds can still be reopened, so acquisition may
            // succeed with lockOwner already set to the old name.
            if (File.Exists(lockFile))
            {
                lockOwner = ReadOwner(lockFile);
            }

            try
            {
                FileStream fs = new FileStream(lockFile,
                                               FileMode.OpenOrCreate,
                                               FileAccess.ReadWrite,
                                               FileShare.Read);

                // Truncation keeps a longer earlier name from showing through. Without it, writing
                // "bob" over "administrator" would leave "bobinistrator".
                fs.SetLength(0);
                byte[] bytes = Encoding.UTF8.GetBytes(userName ?? Environment.UserName);
                fs.Write(bytes, 0, bytes.Length);
                fs.Flush(true);

                return new ImportRuleFileLock()
                {
                    FileName = fileName,
                    LockFileName = lockFile,
                    UserName = userName ?? Environment.UserName,
                    m_stream = fs
                };
            }
            catch (IOException)
            {
                // The open fails while another instance holds the stream, because that holder
                // shares only read access. The file is read again only if the first read found no
                // name.
                if (string.IsNullOrWhiteSpace(lockOwner) && File.Exists(lockFile))
                {
                    lockOwner = ReadOwner(lockFile);
                }

                return null;
            }
        }

        /// <summary>
        /// The name in the lock file, or null when it cannot be read. Write access is shared, so
        /// the read succeeds while another instance holds the lock.
        /// </summary>
        private static string ReadOwner(string lockFile)
        {
            try
            {
                using (FileStream rs = new FileStream(lockFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(rs, Encoding.UTF8))
                    return reader.ReadToEnd().Trim();
            }
            catch { return null; }
        }

        public void Dispose()
        {
            if (m_stream != null)
            {
                try
                {
                    m_stream.Dispose();
                }
                finally
                {
                    // Clearing the stream first makes a second Dispose call do nothing.
                    m_stream = null;
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(LockFileName) &&
                            File.Exists(LockFileName))
                            File.Delete(LockFileName);
                    }
                    catch { }
                }
            }
        }
    }
}
