/*
 * Shows one SharePoint document library's name, URL and ID above a read-only grid of its fields,
 * and lets the user add, rename or remove fields. Every remote operation goes through
 * SharePointConnectionHelper with the stored repository and library ID. Each runs on a thread-pool
 * task so the form stays responsive, and on success it is followed by LoadFieldsAsync so the grid
 * shows the server's current fields. The first load starts when the form is shown. Each handler
 * catches failures and reports them in a message box, and finally blocks restore the cursor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    internal sealed class SharePointListDetailsDialog : XtraForm
    {
        public SharePointListDetailsDialog(SharePointRepository repository, SharePointDocumentLibraryInfo library)
        {
            m_repository = repository;
            m_library = library;
            this.Text = "Document library details - " + library.Name;
            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = new Size(760, 480);
            Size = new Size(900, 600);

            m_fields.MainView = m_fieldView;
            m_fields.ViewCollection.Add(m_fieldView);
            // The grid is display-only, and without the focused-cell highlight a click reads as
            // selecting a row, which the edit and remove handlers read through the focused row.
            m_fieldView.OptionsBehavior.Editable = false;
            m_fieldView.OptionsSelection.EnableAppearanceFocusedCell = false;
            m_fieldView.OptionsView.ShowGroupPanel = false;

            LabelControl details = new LabelControl
            {
                Dock = DockStyle.Top,
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Padding = new Padding(10),
                AllowHtmlString = true,
                Text = "Name: " + library.Name +
                    "\r\nURL: <href=" + library.Url + ">" + library.Url + "</href>" +
                    "\r\nID: " + library.Id
            };
            // The href carries the library URL, and UseShellExecute has the shell open it with its
            // registered handler, such as the default browser.
            details.HyperlinkClick += (sender, args) => Process.Start(new ProcessStartInfo(args.Link) { UseShellExecute = true });

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 48, Padding = new Padding(8), FlowDirection = FlowDirection.RightToLeft };
            SimpleButton close = new SimpleButton { Text = "Close", DialogResult = DialogResult.Cancel };
            SimpleButton addField = new SimpleButton { Text = "Add custom field..." };
            SimpleButton editField = new SimpleButton { Text = "Edit selected field..." };
            SimpleButton removeField = new SimpleButton { Text = "Remove selected field..." };
            addField.Click += AddField_Click;
            editField.Click += EditField_Click;
            removeField.Click += RemoveField_Click;
            // With right-to-left flow the first added button sits at the far right, so the buttons
            // read Add, Edit, Remove, Close from left to right.
            buttons.Controls.Add(close);
            buttons.Controls.Add(removeField);
            buttons.Controls.Add(editField);
            buttons.Controls.Add(addField);
            // The fill grid is added before the top and bottom docked controls because WinForms
            // docks the last-added controls first, so the details and buttons claim their edges
            // and the grid takes the remaining space.
            Controls.Add(m_fields);
            Controls.Add(details);
            Controls.Add(buttons);
            // Loading waits for Shown so the window is visible while fields are fetched;
            // LoadFieldsAsync catches its own errors, so this async void handler does not throw.
            Shown += async (sender, args) => await LoadFieldsAsync();
        }

        private readonly SharePointRepository m_repository;
        private readonly SharePointDocumentLibraryInfo m_library;
        private readonly GridControl m_fields = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView m_fieldView = new GridView();

        private async void EditField_Click(object sender, EventArgs e)
        {
            // Null when no row is focused, for example when the grid is empty.
            SharePointFieldInfo field = m_fieldView.GetFocusedRow() as SharePointFieldInfo;
            if (field == null)
            {
                XtraMessageBox.Show("Select a field first.", "INFORMATION", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string displayName = XtraInputBox.Show("Display name for field '" + field.InternalName + "':", "Edit SharePoint field", field.Title);
            // Blank input or an unchanged title sends nothing. The check runs before trimming, so
            // ' Title ' passes and is then sent as 'Title'.
            if (string.IsNullOrWhiteSpace(displayName) || string.Equals(displayName, field.Title, StringComparison.Ordinal)) return;

            try
            {
                Cursor = Cursors.WaitCursor;
                // The await resumes on the UI thread, so the reload and the cursor reset run on
                // the thread that owns the controls.
                await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.UpdateField(m_repository, m_library.Id, field.Id, displayName.Trim()));
                await LoadFieldsAsync();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Could not update the field:\r\n\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async void RemoveField_Click(object sender, EventArgs e)
        {
            SharePointFieldInfo field = m_fieldView.GetFocusedRow() as SharePointFieldInfo;
            if (field == null)
            {
                XtraMessageBox.Show("Select a field first.", "INFORMATION", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Any answer other than Yes leaves the field untouched.
            if (XtraMessageBox.Show("Remove the SharePoint field '" + field.Title + "'?" + Environment.NewLine + Environment.NewLine + "Existing values in this column will be lost.", "CONFIRM FIELD REMOVAL", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.DeleteField(m_repository, m_library.Id, field.Id));
                await LoadFieldsAsync();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Could not remove the field:\r\n\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async System.Threading.Tasks.Task LoadFieldsAsync()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                IList<SharePointFieldInfo> fields = await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.GetFields(m_repository, m_library.Id));
                // The list is copied into a new BindingList that replaces the data source, so each
                // reload rebinds the grid rather than updating rows in place; BestFitColumns then
                // sizes the columns to the new content.
                m_fields.DataSource = new System.ComponentModel.BindingList<SharePointFieldInfo>(fields.ToList());
                m_fieldView.BestFitColumns();
            }
            catch (Exception ex)
            {
                // Reached for helper failures and, through ToList, for a null result.
                XtraMessageBox.Show("Could not load list fields:\r\n\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async void AddField_Click(object sender, EventArgs e)
        {
            // The await stays inside the using block, so the dialog and its CustomField are not
            // disposed until creation finishes.
            using (SharePointCustomFieldDialog editor = new SharePointCustomFieldDialog())
            {
                // Only an OK result, which is set after CustomField is built, leads to the create
                // call.
                if (editor.ShowDialog(this) != DialogResult.OK) return;

                try
                {
                    Cursor = Cursors.WaitCursor;
                    await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.CreateField(m_repository, m_library.Id, editor.CustomField));
                    await LoadFieldsAsync();
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Could not create the custom field:\r\n\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }
    }
}
