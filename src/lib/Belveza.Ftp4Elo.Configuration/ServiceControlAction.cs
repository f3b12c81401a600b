using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Stops, starts or restarts a Windows service (ServiceName is its service name).
    /// </summary>
    [Serializable]
    public class ServiceControlAction : Action
    {
        public const string Stop = "stop";
        public const string Start = "start";
        public const string Restart = "restart";

        public ServiceControlAction()
        {
            ControlCode = Restart;
        }

        public string ServiceName { get; set; }

        /// <summary>
        /// "stop", "start" or "restart".
        /// </summary>
        public string ControlCode { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(ServiceName) ? "Service control" : "Service control (" + ControlCode + " " + ServiceName + ")";
        }
    }
}
