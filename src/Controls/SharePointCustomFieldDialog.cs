/*
 * Collects the settings for a new SharePoint custom field in a modal form and hands them back
 * through CustomField. The constructor fills the type list from the CustomFieldType enum names and
 * lays out the editors. Ok_Click validates the input, builds the CustomField and closes the form
 * with DialogResult.OK. Cancel closes without setting CustomField, so callers should read it only
 * after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    internal sealed class SharePointCustomFieldDialog : XtraForm
    {
        public SharePointCustomFieldDialog()
        {
            this.Text = "Add SharePoint custom field";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(500, 205);
            // The combo holds enum names as strings, which Ok_Click parses back into the enum;
            // TEXT is preselected.
            m_type.Properties.Items.AddRange(Enum.GetNames(typeof(Belveza.Sharepoint.CustomFieldType)));
            m_type.SelectedItem = Belveza.Sharepoint.CustomFieldType.TEXT.ToString();

            // Rows 0 to 2 hold label and editor pairs, row 3 puts the checkbox in the editor
            // column with no label, and row 4 holds the buttons.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10), ColumnCount = 2, RowCount = 5 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, 0, "Internal name", m_name);
            AddRow(layout, 1, "Display name", m_displayName);
            AddRow(layout, 2, "Field type", m_type);
            layout.Controls.Add(m_defaultView, 1, 3);
            // Right-to-left flow puts the first added button, Cancel, at the far right, with
            // Create to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            SimpleButton cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Create has no DialogResult, so a failed check in Ok_Click leaves the form open;
            // Ok_Click sets the result itself once the field is built.
            SimpleButton ok = new SimpleButton { Text = "Create" };
            ok.Click += Ok_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 1, 4);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private readonly TextEdit m_name = new TextEdit();
        private readonly TextEdit m_displayName = new TextEdit();
        private readonly ComboBoxEdit m_type = new ComboBoxEdit();
        private readonly CheckEdit m_defaultView = new CheckEdit { Text = "Add to default view" };
        public Belveza.Sharepoint.CustomField CustomField { get; private set; }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_name.Text))
            {
                XtraMessageBox.Show("Enter an internal field name.", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Belveza.Sharepoint.CustomFieldType fieldType;
            // Falls back to TEXT when the edit value is empty or is not an enum name.
            if (!Enum.TryParse(Convert.ToString(m_type.EditValue), out fieldType)) fieldType = Belveza.Sharepoint.CustomFieldType.TEXT;
            // Both names are trimmed, and a blank display name takes the internal name, so '
            // Status ' with an empty display name gives 'Status' for both Name and DisplayName.
            CustomField = new Belveza.Sharepoint.CustomField
            {
                Name = m_name.Text.Trim(),
                DisplayName = string.IsNullOrWhiteSpace(m_displayName.Text) ? m_name.Text.Trim() : m_displayName.Text.Trim(),
                FieldType = fieldType,
                AddToDefaultView = m_defaultView.Checked
            };
            DialogResult = DialogResult.OK;
            Close();
        }

        private static void AddRow(TableLayoutPanel layout, int row, string caption, Control editor)
        {
            editor.Dock = DockStyle.Fill;
            layout.Controls.Add(new LabelControl { Text = caption, Dock = DockStyle.Fill }, 0, row);
            layout.Controls.Add(editor, 1, row);
        }
    }
}
