using System;
using System.Net;

namespace Belveza.Ftp4Elo.Configuration.HttpRemoteControl
{
    /// <summary>
    /// The answer of the import service's remote control (/remotecontrol/runjob, resetjob): the
    /// HTTP status it sent, taken over by plain assignment of an HttpStatusCode.
    /// </summary>
    [Serializable]
    public struct RunJobResult
    {
        public static readonly RunJobResult InternalServerError = new RunJobResult(HttpStatusCode.InternalServerError);

        private readonly HttpStatusCode m_statusCode;

        public RunJobResult(HttpStatusCode statusCode)
        {
            m_statusCode = statusCode;
        }

        public HttpStatusCode StatusCode
        {
            get { return m_statusCode; }
        }

        public static implicit operator RunJobResult(HttpStatusCode statusCode)
        {
            return new RunJobResult(statusCode);
        }

        public override string ToString()
        {
            return ((int)m_statusCode).ToString() + " " + m_statusCode.ToString();
        }
    }
}
