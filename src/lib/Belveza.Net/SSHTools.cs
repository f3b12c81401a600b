using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Renci.SshNet;
using Renci.SshNet.Security;

namespace Belveza.Net
{
    /// <summary>
    /// Key pairs for SFTP logins: creates them, derives the public key of a private key file and
    /// adds a public key to the server's ~/.ssh/authorized_keys.
    /// </summary>
    public static class SSHTools
    {
        /// <summary>
        /// Reads a private key file (OpenSSH or PEM format; a PuTTY key fails) and returns its public
        /// key: with authorizedKeysFormat the line "type base64 comment" that authorized_keys and a
        /// ".pub" file hold, otherwise the bare SSH key blob. A protected key needs its passphrase.
        /// </summary>
        public static byte[] GetPublicKey(string keyFile, string passphrase, string comment, bool authorizedKeysFormat)
        {
            byte[] blob;

            using (PrivateKeyFile key = string.IsNullOrEmpty(passphrase) ? new PrivateKeyFile(keyFile) : new PrivateKeyFile(keyFile, passphrase))
            {
                blob = key.HostKeyAlgorithms.First().Data;
            }

            return authorizedKeysFormat ? Encoding.ASCII.GetBytes(formatPublicKey(blob, comment)) : blob;
        }

        /// <summary>
        /// Creates a key pair of keyType "dsa" or "rsa": the private key goes to keyFile in the
        /// OpenSSL PEM format ("-----BEGIN DSA/RSA PRIVATE KEY-----", AES-128-CBC encrypted when a
        /// passphrase is given) and the public key line to keyFile + ".pub". DSA keys are 1024 bits
        /// whatever bits says, as the SSH protocol defines them.
        /// </summary>
        public static void CreateSSHKey(string keyFile, int bits, string keyType, string passphrase, string comment)
        {
            byte[] der;
            byte[] blob;
            string pemName;

            switch ((keyType ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "dsa":
                case "dss":
                case "ssh-dss":
                    using (DSACryptoServiceProvider dsa = new DSACryptoServiceProvider(1024))
                    {
                        DSAParameters p = dsa.ExportParameters(true);
                        der = derSequence(derInteger(new byte[] { 0 }), derInteger(p.P), derInteger(p.Q), derInteger(p.G), derInteger(p.Y), derInteger(p.X));
                        blob = sshBlob("ssh-dss", p.P, p.Q, p.G, p.Y);
                        pemName = "DSA PRIVATE KEY";
                    }
                    break;

                case "rsa":
                case "ssh-rsa":
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(bits < 1024 ? 1024 : bits))
                    {
                        RSAParameters p = rsa.ExportParameters(true);
                        der = derSequence(derInteger(new byte[] { 0 }), derInteger(p.Modulus), derInteger(p.Exponent), derInteger(p.D), derInteger(p.P), derInteger(p.Q), derInteger(p.DP), derInteger(p.DQ), derInteger(p.InverseQ));
                        blob = sshBlob("ssh-rsa", p.Exponent, p.Modulus);
                        pemName = "RSA PRIVATE KEY";
                    }
                    break;

                default:
                    throw new NotSupportedException("Unsupported key type: " + keyType + " (dsa or rsa)");
            }

            File.WriteAllText(keyFile, toPem(pemName, der, passphrase));
            File.WriteAllText(keyFile + ".pub", formatPublicKey(blob, comment));
        }

        /// <summary>
        /// Logs in with the settings and appends the public key line of publicKeyFile to
        /// ~/.ssh/authorized_keys, creating ~/.ssh (mode 700) and the file (mode 600) when missing.
        /// Throws SFTPKeyAlreadyAuthorizedException when the file already holds the key.
        /// </summary>
        public static void UploadAuthorizedKey(string publicKeyFile, SFTPSettings settings)
        {
            string line = File.ReadAllLines(publicKeyFile).Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0 && !l.StartsWith("#"));
            string keyData = line == null ? null : findKeyData(line);

            if (keyData == null) throw new InvalidDataException("No OpenSSH public key found in " + publicKeyFile);

            using (SFTPClient sftp = new SFTPClient(settings))
            {
                sftp.OpenConnection();
                SftpClient client = sftp.Client;

                // authorized_keys lives in the login's home, where the session started (before
                // OpenConnection entered the folder of ServerURL).
                string sshDir = sftp.HomeDirectory.TrimEnd('/') + "/.ssh";
                string authorizedKeys = sshDir + "/authorized_keys";

                if (!client.Exists(sshDir))
                {
                    client.CreateDirectory(sshDir);
                    client.ChangePermissions(sshDir, 700); // SSH.NET reads the octal digits
                }

                string existing = client.Exists(authorizedKeys) ? client.ReadAllText(authorizedKeys) : null;

                if (existing != null)
                {
                    foreach (string authorized in existing.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (findKeyData(authorized.Trim()) == keyData) throw new SFTPKeyAlreadyAuthorizedException();
                    }

                    string separator = existing.Length > 0 && !existing.EndsWith("\n") ? "\n" : string.Empty;
                    client.AppendAllText(authorizedKeys, separator + line + "\n");
                }
                else
                {
                    client.WriteAllText(authorizedKeys, line + "\n");
                }

                client.ChangePermissions(authorizedKeys, 600);
            }
        }

        #region Helpers

        /// <summary>
        /// The base64 key of an authorized_keys or ".pub" line (options and comment aside), or null
        /// when the line holds no key whose blob names the same type as the line.
        /// </summary>
        private static string findKeyData(string line)
        {
            string[] tokens = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            for (int n = 0; n + 1 < tokens.Length; n++)
            {
                try
                {
                    byte[] blob = Convert.FromBase64String(tokens[n + 1]);
                    if (blob.Length > 4 && blobType(blob) == tokens[n]) return tokens[n + 1];
                }
                catch (FormatException)
                {
                }
            }

            return null;
        }

        private static string blobType(byte[] blob)
        {
            int length = (blob[0] << 24) | (blob[1] << 16) | (blob[2] << 8) | blob[3];

            return length > 0 && length <= blob.Length - 4 ? Encoding.ASCII.GetString(blob, 4, length) : null;
        }

        private static string formatPublicKey(byte[] blob, string comment)
        {
            string line = blobType(blob) + " " + Convert.ToBase64String(blob);

            return string.IsNullOrWhiteSpace(comment) ? line + "\n" : line + " " + comment.Trim() + "\n";
        }

        /// <summary>
        /// The SSH wire format of a public key: the type name, then each number as an mpint.
        /// </summary>
        private static byte[] sshBlob(string type, params byte[][] numbers)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                writeSshString(stream, Encoding.ASCII.GetBytes(type));
                foreach (byte[] number in numbers) writeSshString(stream, positive(number));

                return stream.ToArray();
            }
        }

        private static void writeSshString(Stream stream, byte[] data)
        {
            stream.WriteByte((byte)(data.Length >> 24));
            stream.WriteByte((byte)(data.Length >> 16));
            stream.WriteByte((byte)(data.Length >> 8));
            stream.WriteByte((byte)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// An unsigned big-endian number as a two's complement one: leading zeros dropped, one zero
        /// put before a set high bit.
        /// </summary>
        private static byte[] positive(byte[] number)
        {
            int start = 0;
            while (start < number.Length - 1 && number[start] == 0) start++;

            byte[] trimmed = number.Skip(start).ToArray();

            return trimmed.Length > 0 && (trimmed[0] & 0x80) != 0 ? new byte[] { 0 }.Concat(trimmed).ToArray() : trimmed;
        }

        private static byte[] derInteger(byte[] number)
        {
            return derElement(0x02, positive(number));
        }

        private static byte[] derSequence(params byte[][] elements)
        {
            return derElement(0x30, elements.SelectMany(e => e).ToArray());
        }

        private static byte[] derElement(byte tag, byte[] content)
        {
            List<byte> result = new List<byte> { tag };

            if (content.Length < 0x80)
            {
                result.Add((byte)content.Length);
            }
            else
            {
                List<byte> length = new List<byte>();
                for (int n = content.Length; n > 0; n >>= 8) length.Insert(0, (byte)n);

                result.Add((byte)(0x80 | length.Count));
                result.AddRange(length);
            }

            result.AddRange(content);

            return result.ToArray();
        }

        /// <summary>
        /// OpenSSL's traditional PEM; with a passphrase the DER is AES-128-CBC encrypted under the
        /// key MD5(passphrase + first 8 IV bytes) (EVP_BytesToKey), as "DEK-Info" tells readers.
        /// </summary>
        private static string toPem(string name, byte[] der, string passphrase)
        {
            StringBuilder pem = new StringBuilder();
            pem.Append("-----BEGIN ").Append(name).Append("-----\n");

            byte[] data = der;

            if (!string.IsNullOrEmpty(passphrase))
            {
                byte[] iv = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(iv);

                byte[] key;
                using (MD5 md5 = MD5.Create())
                {
                    key = md5.ComputeHash(Encoding.UTF8.GetBytes(passphrase).Concat(iv.Take(8)).ToArray());
                }

                using (Aes aes = Aes.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
                    {
                        data = encryptor.TransformFinalBlock(der, 0, der.Length);
                    }
                }

                pem.Append("Proc-Type: 4,ENCRYPTED\n");
                pem.Append("DEK-Info: AES-128-CBC,").Append(BitConverter.ToString(iv).Replace("-", string.Empty)).Append("\n\n");
            }

            string base64 = Convert.ToBase64String(data);
            for (int n = 0; n < base64.Length; n += 64) pem.Append(base64.Substring(n, Math.Min(64, base64.Length - n))).Append("\n");

            pem.Append("-----END ").Append(name).Append("-----\n");

            return pem.ToString();
        }

        #endregion
    }
}
