using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Program-wide settings kept in server.xml.
    /// </summary>
    [Serializable]
    public class GlobalSettings : INotifyPropertyChanged
    {
        private string m_logFileViewer = null;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Program the log files are opened with; empty means the shell's default.
        /// </summary>
        public string LogFileViewer
        {
            get { return m_logFileViewer; }
            set
            {
                if (m_logFileViewer == value)
                    return;
                m_logFileViewer = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LogFileViewer)));
            }
        }
    }
}
