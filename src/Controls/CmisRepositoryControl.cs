/*
 * Edits a CmisRepository through a two-column form of labelled editors and checks its settings
 * with a live connection. Setting DataSource clears and recreates two-way bindings that write each
 * change back to the repository as it is edited. The test button builds connection options from
 * the bound object, connects on a pool thread through CmisClient, and reports either the
 * repository name and id or the error message.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Belveza.ECM.CMIS;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Configuration control for a CMIS (CMIS SDK for .NET) repository, including a test
    /// button that performs a connection handshake through <see cref="CmisClient"/>.
    /// </summary>
    public sealed class CmisRepositoryControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// This is null when DataSource was given anything other than a CmisRepository; Bind then
        /// leaves the editors unbound and TestAsync does nothing.
        /// </summary>
        private CmisRepository m_repository;

        private readonly TextEdit m_alias = new TextEdit();
        private readonly TextEdit m_endpoint = new TextEdit();
        private readonly TextEdit m_repositoryId = new TextEdit();
        private readonly TextEdit m_user = new TextEdit();
        private readonly TextEdit m_password = new TextEdit();
        private readonly ComboBoxEdit m_binding = new ComboBoxEdit();
        private readonly TextEdit m_authProvider = new TextEdit();
        private readonly CheckEdit m_enabled = new CheckEdit { Text = "Enabled" };
        private readonly SimpleButton m_test = new SimpleButton { Text = "Test connection", Width = 130 };

        public CmisRepositoryControl()
        {
            Text = "CMIS repository";
            MinimumSize = new System.Drawing.Size(620, 330);
            m_password.Properties.UseSystemPasswordChar = true;
            // The binding choices are the enum names as strings, matching the string Binding
            // property that ToOptions parses back.
            m_binding.Properties.Items.AddRange(Enum.GetNames(typeof(CmisBinding)));
            var table = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                Padding = new Padding(10),
                ColumnCount = 2,
                RowCount = 9
            };
            // The caption column is a fixed 180 pixels, and the editors take the remaining width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            Add(table, 0, "Alias", m_alias);
            Add(table, 1, "CMIS endpoint URL", m_endpoint);
            Add(table, 2, "Repository ID (optional)", m_repositoryId);
            Add(table, 3, "Binding", m_binding);
            Add(table, 4, "Username", m_user);
            Add(table, 5, "Password", m_password);
            Add(table, 6, "Authentication provider", m_authProvider);
            table.Controls.Add(m_enabled, 1, 7);
            table.Controls.Add(m_test, 1, 8);
            // TestAsync catches its own exceptions, so a failed test shows up as a message box
            // rather than escaping the click handler.
            m_test.Click += async (s, e) => await TestAsync();
            Controls.Add(table);
        }

        public object DataSource
        {
            get => m_repository;
            set
            {
                m_repository = value as CmisRepository;
                Bind();
            }
        }

        /// <summary>
        /// Places a caption in column 0 and the editor, stretched to fill, in column 1 of the given
        /// row.
        /// </summary>
        private static void Add(TableLayoutPanel table, int row, string caption, Control editor)
        {
            table.Controls.Add(new LabelControl
            {
                Text = caption,
                Dock = DockStyle.Fill,
                AutoSizeMode = LabelAutoSizeMode.None
            }, 0, row);
            editor.Dock = DockStyle.Fill;
            table.Controls.Add(editor, 1, row);
        }

        private void Bind()
        {
            // Existing bindings are removed first so that switching to another repository, or to
            // null, leaves no editor bound to the previous object.
            foreach (Control control in new Control[] { m_alias, m_endpoint, m_repositoryId, m_binding, m_user, m_password, m_authProvider, m_enabled })
                control.DataBindings.Clear();
            if (m_repository == null)
                return;
            Bind(m_alias, nameof(TextEdit.EditValue), nameof(CmisRepository.AliasName));
            Bind(m_endpoint, nameof(TextEdit.EditValue), nameof(CmisRepository.EndpointUrl));
            Bind(m_repositoryId, nameof(TextEdit.EditValue), nameof(CmisRepository.RepositoryId));
            Bind(m_binding, nameof(TextEdit.EditValue), nameof(CmisRepository.Binding));
            Bind(m_user, nameof(TextEdit.EditValue), nameof(CmisRepository.UserName));
            Bind(m_password, nameof(TextEdit.EditValue), nameof(CmisRepository.Password));
            Bind(m_authProvider, nameof(TextEdit.EditValue), nameof(CmisRepository.AuthenticationProviderClass));
            Bind(m_enabled, nameof(CheckEdit.Checked), nameof(CmisRepository.Enabled));
        }

        /// <summary>
        /// With formatting enabled and OnPropertyChanged, the repository property is updated on
        /// each editor change, not only when focus leaves.
        /// </summary>
        private void Bind(Control control, string property, string member) =>
            control.DataBindings.Add(property, m_repository, member, true, DataSourceUpdateMode.OnPropertyChanged);

        private async Task TestAsync()
        {
            if (m_repository == null)
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                // The connection runs on the thread pool so the form stays responsive. The await
                // resumes on the UI thread, where the message box and the cursor reset run.
                string result = await Task.Run(() =>
                {
                    using (var client = new CmisClient(ToOptions()))
                    {
                        var session = client.Connect();
                        return session.RepositoryInfo.Name + " (" + session.RepositoryInfo.Id + ")";
                    }
                });
                XtraMessageBox.Show("Connected to CMIS repository " + result, "CMIS", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("CMIS connection failed:\r\n" + ex.Message, "CMIS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A null Binding defaults to AtomPub, and names match case-insensitively, so "atompub"
        /// parses. An unknown name throws inside the task and is reported by the catch in
        /// TestAsync.
        /// </summary>
        private CmisConnectionOptions ToOptions() => new CmisConnectionOptions
        {
            EndpointUrl = m_repository.EndpointUrl,
            RepositoryId = m_repository.RepositoryId,
            UserName = m_repository.UserName,
            Password = m_repository.Password,
            Binding = (CmisBinding)Enum.Parse(typeof(CmisBinding), m_repository.Binding ?? "AtomPub", true),
            AuthenticationProviderClass = m_repository.AuthenticationProviderClass
        };
    }
}
