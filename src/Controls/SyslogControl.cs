/*
 * Builds a syslog settings page in code: a title, a global section with an enable check box and an
 * output directory picker, and two tabs holding grids for incoming bindings and forwarding
 * servers. Assigning a ServerConfig to DataSource binds the check box and directory editor to its
 * Syslog settings and the grids to its Bindings and ForwardingServers lists. The "Forward to
 * servers" column in the bindings grid uses a checked drop-down listing the current forwarding
 * servers. That list is rebuilt on assignment and whenever the forwarding list raises ListChanged,
 * so servers added on the second tab show up on the first. Leaving the control closes open cell
 * editors and posts the focused rows of both grids.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

using GridView = DevExpress.XtraGrid.Views.Grid.GridView;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public sealed class SyslogControl : XtraUserControl
    {
        #region Private data members

        /// <summary>
        /// Null when DataSource was given anything other than a ServerConfig.
        /// </summary>
        private ServerConfig m_config;

        private readonly CheckEdit             m_enabled      = new CheckEdit { Text = "Enable syslog service",Dock = DockStyle.Fill };
        private readonly ButtonEdit            m_outputDir    = new ButtonEdit { Dock = DockStyle.Fill };
        private readonly GridControl           m_grid         = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView              m_view         = new GridView();
        private readonly GridControl           m_forwardingGrid = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView              m_forwardingView = new GridView();
        /// <summary>
        /// Shared editor for the bindings grid's forwarding column; its items are rebuilt by
        /// RefreshForwardingAssignments.
        /// </summary>
        private readonly RepositoryItemCheckedComboBoxEdit m_forwardingAssignments = new RepositoryItemCheckedComboBoxEdit();

        #endregion

        public SyslogControl()
        {
            Text = "Syslog settings";
            MinimumSize = new System.Drawing.Size(640, 400);

            // Two columns: a fixed 105-pixel label column and the remaining width for editors.
            var tblGlobal = new TableLayoutPanel {
                            Dock = DockStyle.Fill,
                            ColumnCount = 2,
                            RowCount = 2,
                            Padding = new Padding(8,4,8,4)
                        };
            tblGlobal.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 105));
            tblGlobal.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            // The empty label fills the label cell of row 0, so the check box sits in the editor
            // column, aligned with the output directory field below.
            tblGlobal.Controls.Add(new LabelControl(), 0, 0);
            tblGlobal.Controls.Add(m_enabled, 1, 0);
            tblGlobal.Controls.Add(new LabelControl { Text = "Output directory", Dock = DockStyle.Fill, AutoSizeMode = LabelAutoSizeMode.Horizontal }, 0, 1);
            tblGlobal.Controls.Add(m_outputDir, 1, 1);

            // Replaces the default buttons with a single ellipsis button that opens the folder
            // browser.
            m_outputDir.Properties.Buttons.Clear();
            m_outputDir.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
            m_outputDir.Properties.ButtonClick += BrowseOutputDir;

            m_grid.MainView = m_view;
            m_grid.ViewCollection.Add(m_view);
            m_view.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_view.OptionsView.ShowGroupPanel = false;
            // Delete removes the focused row; the check for a handle of 0 or more skips the
            // new-item row and group rows, whose handles are negative.
            m_view.KeyDown += (s, e) => {
                                           if (e.KeyCode == Keys.Delete && m_view.FocusedRowHandle >= 0) m_view.DeleteRow(m_view.FocusedRowHandle);
                               };
            m_view.Columns.AddVisible(nameof(SyslogBinding.Enabled),        "Enabled");
            m_view.Columns.AddVisible(nameof(SyslogBinding.Port),           "Port");
            var ccProtocol = m_view.Columns.AddVisible(nameof(SyslogBinding.Protocol), "Protocol");
            var ceProtocol = new RepositoryItemComboBox();
            // Offers every value of SyslogProtocol in the cell's drop-down.
            ceProtocol.Items.AddRange(Enum.GetValues(typeof(SyslogProtocol)));
            m_grid.RepositoryItems.Add(ceProtocol);
            ccProtocol.ColumnEdit = ceProtocol;
            m_view.Columns.AddVisible(nameof(SyslogBinding.OutputFileName), "Output file / rotation pattern");
            m_view.Columns.AddVisible(nameof(SyslogBinding.Prefix),         "Prefix");
            var ccForwardingServers = m_view.Columns.AddVisible(nameof(SyslogBinding.ForwardingServers), "Forward to servers");
            m_grid.RepositoryItems.Add(m_forwardingAssignments);
            ccForwardingServers.ColumnEdit = m_forwardingAssignments;
            m_view.Columns.AddVisible(nameof(SyslogBinding.AppendPrefix), "Append prefix");

            m_forwardingGrid.MainView = m_forwardingView;
            m_forwardingGrid.ViewCollection.Add(m_forwardingView);
            m_forwardingView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_forwardingView.OptionsView.ShowGroupPanel = false;
            m_forwardingView.KeyDown += (s, e) => {
                                                     if (e.KeyCode == Keys.Delete && m_forwardingView.FocusedRowHandle >= 0) m_forwardingView.DeleteRow(m_forwardingView.FocusedRowHandle);
                                     };
            m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Host),        "Hostname / IP");
            m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Port),        "Port");
            var ccFwdProtocol = m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Protocol), "Protocol");
            var ceFwdProtocol = new RepositoryItemComboBox();
            ceFwdProtocol.Items.AddRange(Enum.GetValues(typeof(SyslogProtocol)));
            m_forwardingGrid.RepositoryItems.Add(ceFwdProtocol);
            ccFwdProtocol.ColumnEdit = ceFwdProtocol;
            m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Username),    "Username");
            var ccPassword = m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Password), "Password");
            // Masks the password while it is shown or typed in the grid cell.
            var cePassword = new RepositoryItemTextEdit { UseSystemPasswordChar = true };
            m_forwardingGrid.RepositoryItems.Add(cePassword);
            ccPassword.ColumnEdit = cePassword;
            m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Application), "Application");
            m_forwardingView.Columns.AddVisible(nameof(SyslogForwardingServerSettings.Environment), "Environment");

            var tabs = new XtraTabControl {Dock = DockStyle.Fill};

            var tabBindings = new XtraTabPage { Text = "Incoming bindings" };
            var tabForwarding = new XtraTabPage { Text = "Forwarding servers" };

            tabBindings.Controls.Add(m_grid);
            tabForwarding.Controls.Add(m_forwardingGrid);

            tabs.TabPages.AddRange(new[] { tabBindings, tabForwarding });

            var lblTitle = new LabelControl {
                                                Text = "Syslog settings",
                                                Dock = DockStyle.Fill,
                                                AutoSizeMode = LabelAutoSizeMode.Horizontal
                                            };
            // Same font family as the label, at 14 points and bold.
            lblTitle.Appearance.Font = new System.Drawing.Font(lblTitle.Font.FontFamily, 14, System.Drawing.FontStyle.Bold);
            lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

            var tblLayout = new TableLayoutPanel
                            {
                                Dock = DockStyle.Fill,
                                ColumnCount = 1,
                                RowCount = 3,
                                Padding = new Padding(8)
                            };
            // Row heights: 38 pixels for the title, 66 for the two global rows, and all remaining
            // height for the tabs.
            tblLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 38));
            tblLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 66));
            tblLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            tblLayout.Controls.Add(lblTitle, 0, 0);
            tblLayout.Controls.Add(tblGlobal, 0, 1);
            tblLayout.Controls.Add(tabs, 0, 2);

            Controls.Add(tblLayout);
        }

        #region Public properties

        public object DataSource
        {
            get => m_config;
            set {
                // The as-cast turns any other type into null, which takes the branch that unbinds
                // both grids.
                m_config = value as ServerConfig;
                // Existing bindings are removed first; adding a second binding to the same
                // EditValue property would throw on reassignment.
                m_enabled.DataBindings.Clear();
                m_outputDir.DataBindings.Clear();
                if (m_config == null)
                {
                    m_grid.DataSource = null;
                    m_forwardingGrid.DataSource = null;
                } else {
                    // OnPropertyChanged writes into the Syslog settings as soon as EditValue
                    // changes, not only when the editor is validated.
                    m_enabled.DataBindings.Add("EditValue", m_config.Syslog, "Enabled", true, DataSourceUpdateMode.OnPropertyChanged);
                    m_outputDir.DataBindings.Add("EditValue", m_config.Syslog, "OutputDir", true, DataSourceUpdateMode.OnPropertyChanged);
                    m_grid.DataSource = m_config.Syslog.Bindings;
                    m_forwardingGrid.DataSource = m_config.Syslog.ForwardingServers;
                    // Unsubscribing first keeps a repeated assignment of the same config from
                    // attaching the handler twice.
                    m_config.Syslog.ForwardingServers.ListChanged -= ForwardingServersChanged;
                    m_config.Syslog.ForwardingServers.ListChanged += ForwardingServersChanged;
                    // Fills the drop-down once, because ListChanged only reports later changes.
                    RefreshForwardingAssignments();
                }
            }
        }

        #endregion

        #region Private methods

        private void ForwardingServersChanged(object sender, ListChangedEventArgs e)
        {
            RefreshForwardingAssignments();
        }

        private void RefreshForwardingAssignments()
        {
            // Cleared before the null check, so with no config the drop-down is empty rather than
            // stale.
            m_forwardingAssignments.Items.Clear();

            if (m_config == null) return;

            foreach (var fwdServer in m_config.Syslog.ForwardingServers)
                m_forwardingAssignments.Items.Add(fwdServer.Id, fwdServer.DisplayName, CheckState.Unchecked, true);
        }

        private void BrowseOutputDir(object sender, ButtonPressedEventArgs e)
        {
            // The dialog opens at the current text; the editor only changes on OK, and the using
            // block disposes the dialog either way.
            using (var dlg = new FolderBrowserDialog { SelectedPath = m_outputDir.Text })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) m_outputDir.EditValue = dlg.SelectedPath;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // CloseEditor first writes a pending cell edit into the row, then UpdateCurrentRow
            // posts that row to its list; without both, a value typed but not committed could be
            // lost when focus moves elsewhere.
            m_view.CloseEditor();
            m_view.UpdateCurrentRow();
            m_forwardingView.CloseEditor();
            m_forwardingView.UpdateCurrentRow();
            base.OnLeave(e);
        }

        #endregion
    }
}
