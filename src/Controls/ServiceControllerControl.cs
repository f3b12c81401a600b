/*
 * Shows one named service's state in a label and enables Start or Stop to match it.
 * RefreshServiceStatus takes the state from Ftp4EloGlobals.StatusMonitor when the monitor returns
 * one, and otherwise from LocalServices. It keeps that state in m_status and calls RefreshButtons,
 * which sets both buttons from the cached value and DisableServiceControl. A button click goes
 * through RunAction to ControlService. ControlService reads the state again from the machine and
 * sends the start or stop through ServiceController on Windows, or through systemctl or an
 * /etc/init.d script elsewhere. It can wait for the new state, and ends with a refresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using Belveza.Diagnostics;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Status, start and stop of one service of this machine, by name. The state is the one the
    /// machine gives (Windows' service manager; elsewhere systemd or /etc/init.d, see
    /// Belveza.Diagnostics.LocalServices); a service that is not installed shows as such and
    /// cannot be controlled.
    /// </summary>
    public class ServiceControllerControl : XtraUserControl
    {
        /// <summary>
        /// Set by the button that was clicked; ControlService maps Start to the target state
        /// Running and Stop to Stopped.
        /// </summary>
        public enum ControlAction { Start, Stop }

        /// <summary>
        /// How long a start or stop is waited for.
        /// </summary>
        private static readonly TimeSpan m_controlTimeout = TimeSpan.FromSeconds(60);

        private LabelControl lblServiceName;
        /// <summary>
        /// The state text; BasicConfigControl writes its own note here when service control is
        /// switched off.
        /// </summary>
        internal LabelControl lblServiceState;
        private SimpleButton cmdStart;
        private SimpleButton cmdStop;
        /// <summary>
        /// Never null, because the setter turns null into an empty string, which
        /// RefreshServiceStatus shows as "No service".
        /// </summary>
        private string m_serviceName = string.Empty;
        private bool m_disableServiceControl = false;
        /// <summary>
        /// Last state read by RefreshServiceStatus. Null means either no service name or a service
        /// that is not installed, and in both cases the two buttons stay disabled.
        /// </summary>
        private ServiceControllerStatus? m_status = null;

        public ServiceControllerControl()
        {
            InitializeComponent();
            // Runs before any name is set, so m_status is still null and both buttons start
            // disabled.
            RefreshButtons();
        }

        #region ServiceName {get; set;}
        public string ServiceName
        {
            get { return m_serviceName; }
            set
            {
                m_serviceName = value ?? string.Empty;
                lblServiceName.Text = string.Format("Service '{0}':", m_serviceName);
                // Setting the name reads the state at once, so the label and the buttons follow
                // the new service.
                RefreshServiceStatus();
            }
        }
        #endregion

        #region DisableServiceControl {get; set;}
        /// <summary>
        /// True disables Start and Stop (e.g. while a whole service group restarts); the state is
        /// still shown.
        /// </summary>
        public bool DisableServiceControl
        {
            get { return m_disableServiceControl; }
            set
            {
                m_disableServiceControl = value;
                // Only the buttons are recomputed; the state label keeps its text.
                RefreshButtons();
            }
        }
        #endregion

        /// <summary>
        /// Reads the service's state (the shared status monitor's last poll when it watches the
        /// service, else the machine directly) and shows it.
        /// </summary>
        public void RefreshServiceStatus()
        {
            // An empty name returns early without asking the monitor or the machine.
            if (string.IsNullOrEmpty(m_serviceName))
            {
                m_status = null;
                lblServiceState.Text = "No service";
                RefreshButtons();
                return;
            }

            ServiceStatusMonitor monitor = Ftp4EloGlobals.StatusMonitor;
            // A null here, from a missing monitor or from a monitor that does not watch this
            // service, leads to a direct read from the machine.
            ServiceControllerStatus? status = monitor != null ? monitor.GetStatus(m_serviceName) : null;
            if (status == null)
                status = LocalServices.GetStatus(m_serviceName);

            m_status = status;
            lblServiceState.Text = StatusText(status);
            RefreshButtons();
        }

        /// <summary>
        /// Starts or stops the service; with wait, returns once the service has reached the
        /// state (or throws after the timeout). Throws when the service does not exist or the
        /// machine refuses.
        /// </summary>
        public void ControlService(ControlAction action, bool wait)
        {
            // Reads the machine directly instead of the monitor, so the decision below uses a
            // fresh state.
            ServiceControllerStatus? status = LocalServices.GetStatus(m_serviceName);
            if (status == null)
                throw new InvalidOperationException(string.Format("Service '{0}' does not exist on this machine.", m_serviceName));

            ServiceControllerStatus target = action == ControlAction.Start ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            // A service that already has the target state gets no command; for example, Stop on a
            // Stopped service only refreshes. A pending state such as StartPending differs from
            // Running, so the command is still sent.
            if (status != target)
            {
                if (LocalServices.IsWindows)
                {
                    using (ServiceController sc = new ServiceController(m_serviceName))
                    {
                        if (action == ControlAction.Start)
                            sc.Start();
                        else
                            sc.Stop();
                        if (wait)
                            sc.WaitForStatus(target, m_controlTimeout);
                    }
                }
                else
                {
                    string verb = action == ControlAction.Start ? "start" : "stop";
                    // A /run/systemd/system directory marks a systemd host; otherwise the service
                    // name is used as a script name under /etc/init.d.
                    if (Directory.Exists("/run/systemd/system"))
                        Run("systemctl", verb + " " + m_serviceName);
                    else
                        Run(Path.Combine("/etc/init.d", m_serviceName), verb);

                    if (wait)
                        WaitForStatus(target);
                }
            }

            // Reached only when nothing threw; after a failure, RunAction does the refresh itself.
            RefreshServiceStatus();
        }

        /// <summary>
        /// Polls LocalServices every 250 ms and throws once more than 60 s have passed, which is
        /// about 240 polls. A service that disappears reads as null, never equals the target, and
        /// so runs into the timeout.
        /// </summary>
        private void WaitForStatus(ServiceControllerStatus target)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (LocalServices.GetStatus(m_serviceName) != target)
            {
                if (sw.Elapsed > m_controlTimeout)
                    throw new System.ServiceProcess.TimeoutException(string.Format("Service '{0}' did not reach the state {1}.", m_serviceName, target));
                System.Threading.Thread.Sleep(250);
            }
        }

        private static void Run(string program, string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;
            using (Process p = Process.Start(psi))
            {
                // Both streams are read to their end before the exit wait. Error text, then
                // output, make up the message for a non-zero exit.
                string output = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                // WaitForExit takes milliseconds, so the 60 s timeout becomes 60000.
                if (!p.WaitForExit((int)m_controlTimeout.TotalMilliseconds))
                {
                    // A failing Kill is ignored, so the caller sees the timeout exception below.
                    try { p.Kill(); } catch (Exception) { }
                    throw new System.ServiceProcess.TimeoutException(program + " " + arguments + " did not finish.");
                }
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(string.Format("{0} {1} failed ({2}): {3}", program, arguments, p.ExitCode, (error + output).Trim()));
            }
        }

        private static string StatusText(ServiceControllerStatus? status)
        {
            // Null is shown as not installed; any state not listed below falls back to its enum
            // name.
            if (status == null)
                return "Not installed";

            switch (status.Value)
            {
                case ServiceControllerStatus.Running: return "Running";
                case ServiceControllerStatus.Stopped: return "Stopped";
                case ServiceControllerStatus.StartPending: return "Starting...";
                case ServiceControllerStatus.StopPending: return "Stopping...";
                case ServiceControllerStatus.Paused: return "Paused";
                case ServiceControllerStatus.PausePending: return "Pausing...";
                case ServiceControllerStatus.ContinuePending: return "Continuing...";
                default: return status.Value.ToString();
            }
        }

        private void RefreshButtons()
        {
            // Both buttons need a known state and control switched on. Start is enabled only from
            // Stopped and Stop only from Running, so pending or paused states disable both.
            bool controllable = !m_disableServiceControl && m_status != null;
            cmdStart.Enabled = controllable && m_status == ServiceControllerStatus.Stopped;
            cmdStop.Enabled = controllable && m_status == ServiceControllerStatus.Running;
        }

        private void cmdStart_Click(object sender, EventArgs e)
        {
            RunAction(ControlAction.Start);
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            RunAction(ControlAction.Stop);
        }

        private void RunAction(ControlAction action)
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Disabled for the blocking call; the refresh inside ControlService, or the one
                // after an error, sets them again.
                cmdStart.Enabled = false;
                cmdStop.Enabled = false;
                // Runs on the UI thread and waits up to 60 s for the target state, with the wait
                // cursor shown meanwhile.
                ControlService(action, true);
            }
            catch (Exception ex)
            {
                // The lower-cased action name gives "start" or "stop" in the message.
                XtraMessageBox.Show(string.Format("Cannot {0} service '{1}':\r\n{2}", action.ToString().ToLower(), m_serviceName, ex.Message),
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                RefreshServiceStatus();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        private void InitializeComponent()
        {
            this.lblServiceName = new DevExpress.XtraEditors.LabelControl();
            this.lblServiceState = new DevExpress.XtraEditors.LabelControl();
            this.cmdStart = new DevExpress.XtraEditors.SimpleButton();
            this.cmdStop = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblServiceName
            // 
            this.lblServiceName.Location = new System.Drawing.Point(3, 6);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Size = new System.Drawing.Size(220, 13);
            this.lblServiceName.TabIndex = 0;
            this.lblServiceName.Text = "Service '':";
            // 
            // lblServiceState
            // 
            this.lblServiceState.Location = new System.Drawing.Point(229, 6);
            this.lblServiceState.Name = "lblServiceState";
            this.lblServiceState.Size = new System.Drawing.Size(180, 13);
            this.lblServiceState.TabIndex = 1;
            this.lblServiceState.Text = "Unknown";
            // 
            // cmdStart
            // 
            this.cmdStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdStart.Location = new System.Drawing.Point(440, 1);
            this.cmdStart.Name = "cmdStart";
            this.cmdStart.Size = new System.Drawing.Size(80, 24);
            this.cmdStart.TabIndex = 2;
            this.cmdStart.Text = "Start";
            this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdStop.Location = new System.Drawing.Point(523, 1);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(80, 24);
            this.cmdStop.TabIndex = 3;
            this.cmdStop.Text = "Stop";
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // ServiceControllerControl
            // 
            this.Controls.Add(this.cmdStop);
            this.Controls.Add(this.cmdStart);
            this.Controls.Add(this.lblServiceState);
            this.Controls.Add(this.lblServiceName);
            this.MinimumSize = new System.Drawing.Size(200, 26);
            this.Name = "ServiceControllerControl";
            this.Size = new System.Drawing.Size(606, 26);
            this.ResumeLayout(false);
        }
    }
}
