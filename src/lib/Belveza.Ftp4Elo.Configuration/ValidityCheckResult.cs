using System;
using System.Collections.Generic;
using System.Text;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The outcome of ValidityCheck.PerformCheck for one value: whether it passed, and the steps
    /// that led there.
    /// </summary>
    public class ValidityCheckResult
    {
        private readonly List<string> m_messages = new List<string>();
        private bool m_success = true;

        public ValidityCheckResult(string value, string errorText)
        {
            Value = value;
            ErrorText = errorText;
        }

        public bool Success
        {
            get { return m_success; }
        }

        /// <summary>
        /// The value that was tested.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// The check's message for a failed value.
        /// </summary>
        public string ErrorText { get; private set; }

        public string[] Messages
        {
            get { return m_messages.ToArray(); }
        }

        internal bool Pass(string message, bool record)
        {
            if (record)
                m_messages.Add(message);
            return true;
        }

        internal bool Fail(string message)
        {
            m_success = false;
            m_messages.Add(message);
            return false;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(m_success ? "OK" : "FAILED");
            foreach (string message in m_messages)
                sb.AppendLine("- " + message);
            if (!m_success && !string.IsNullOrEmpty(ErrorText))
                sb.AppendLine("Error text: " + ErrorText);
            return sb.ToString();
        }
    }
}
