using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// An SFTP server the service copies its backups to; it logs in with UserName and Password
    /// or with the stored key pair.
    /// </summary>
    [Serializable]
    public class BackupTarget : CloningBase<BackupTarget>
    {
        public BackupTarget()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public string Alias { get; set; }

        public string ServerURL { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The private key file as imported or created (PEM/OpenSSH bytes); null when none.
        /// </summary>
        public byte[] PrivateKey { get; set; }

        public byte[] PublicKey { get; set; }

        /// <summary>
        /// Passphrase of PrivateKey; null when the key is not protected.
        /// </summary>
        public string PrivateKeyPassphrase { get; set; }
    }
}
