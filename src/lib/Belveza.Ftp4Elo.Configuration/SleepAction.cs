using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Waits Timeout milliseconds before the next action runs.
    /// </summary>
    [Serializable]
    public class SleepAction : Action
    {
        public SleepAction()
        {
            Timeout = 1000;
        }

        public int Timeout { get; set; }

        public override string ToString()
        {
            return "Sleep (" + Timeout + " ms)";
        }
    }
}
