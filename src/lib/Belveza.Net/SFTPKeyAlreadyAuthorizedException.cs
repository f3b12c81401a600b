/*
 * Signals that a key upload found the same key already listed in the server's authorized_keys, so
 * nothing was appended to the file.
 */
using System;

namespace Belveza.Net
{
    /// <summary>
    /// Thrown by SSHTools.UploadAuthorizedKey when the server's authorized_keys already holds the key.
    /// </summary>
    [Serializable]
    public class SFTPKeyAlreadyAuthorizedException : Exception
    {
        public SFTPKeyAlreadyAuthorizedException()
            : base("The key is already authorized on the server.")
        {
        }

        public SFTPKeyAlreadyAuthorizedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, the constructor that deserialization of a
        /// [Serializable] exception calls.
        /// </summary>
        protected SFTPKeyAlreadyAuthorizedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
