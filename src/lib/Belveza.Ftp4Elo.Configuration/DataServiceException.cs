using System;
using System.Runtime.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A data service cannot be queried (settings missing or wrong) or gave an answer that cannot
    /// be read. HTTP errors of the service come as WebException.
    /// </summary>
    [Serializable]
    public class DataServiceException : Exception
    {
        public DataServiceException(string message)
            : base(message)
        {
        }

        public DataServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected DataServiceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
