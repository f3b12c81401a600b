/*
 * Shows the options of an Exchange download action in two layout groups, Export and Purge, with
 * one editor per option. Each editor is bound through the one BindingSource to a member of
 * whatever object is set as DataSource. AddEditor places an editor, binds it and adds a captioned
 * layout item. AddCheck and NewSpinEdit prepare check boxes and whole-number spin editors before
 * passing them on to it. All bindings are made in the constructor before any action is set,
 * because they point at the BindingSource and not at the action.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Drawing;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    /// <summary>
    /// The editor of an Exchange download action's options: what is exported (mails, attachments,
    /// meta files, folders) and which exported mails are purged. The login (downloader type and
    /// Azure application) is chosen where the action is created. Every editor writes its edit into
    /// the action at once.
    /// </summary>
    public sealed class ExchangeDownloadActionControl : XtraUserControl, IDataSourceControl
    {
        /// <summary>
        /// The one binding source behind every editor; changing its DataSource switches all editors
        /// to another action at once.
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();
        private readonly LayoutControl m_layout = new LayoutControl();

        public ExchangeDownloadActionControl()
        {
            MinimumSize = new Size(480, 420);
            Size = MinimumSize;
            m_layout.Dock = DockStyle.Fill;
            Controls.Add(m_layout);

            // Groups are appended to the layout root in order, so Export is placed before Purge.
            LayoutControlGroup export = m_layout.Root.AddGroup();
            export.Text = "Export";
            // Max items gets a whole-number spin editor limited to 0 through int.MaxValue by
            // NewSpinEdit.
            AddEditor(export, "Max items", NewSpinEdit(), nameof(ExchangeDownloadAction.MaxItems));
            AddEditor(export, "Exclude folders (regex)", new TextEdit(), nameof(ExchangeDownloadAction.ExcludeFolderRegEx));
            AddCheck(export, "E-mails", nameof(ExchangeDownloadAction.Emails));
            AddCheck(export, "Attachments", nameof(ExchangeDownloadAction.Attachments));
            AddCheck(export, "Meta files", nameof(ExchangeDownloadAction.MetaFiles));
            AddCheck(export, "Meta files for attachments", nameof(ExchangeDownloadAction.MetaFilesAttachments));
            AddCheck(export, "Export inline attachments", nameof(ExchangeDownloadAction.ExportInline));
            AddCheck(export, "Export again", nameof(ExchangeDownloadAction.ReExport));
            AddCheck(export, "Recursive", nameof(ExchangeDownloadAction.Recursive));
            AddCheck(export, "Tag mails", nameof(ExchangeDownloadAction.TagMails));
            AddCheck(export, "Sub folders", nameof(ExchangeDownloadAction.MakeSubDirs));
            AddCheck(export, "Write signal files", nameof(ExchangeDownloadAction.WriteSignalFiles));
            AddCheck(export, "Use .NET exporter", nameof(ExchangeDownloadAction.UseNetExporter));

            LayoutControlGroup purge = m_layout.Root.AddGroup();
            purge.Text = "Purge";
            AddCheck(purge, "Purge exported mails", nameof(ExchangeDownloadAction.Purge));
            AddCheck(purge, "Move to other folder", nameof(ExchangeDownloadAction.PurgeMoveToOtherFolder));
            SpinEdit purgeDays = NewSpinEdit();
            // Allowing null input lets the user clear the field, so the bound nullable property
            // can be set to null.
            purgeDays.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            AddEditor(purge, "Purge min age in days", purgeDays, nameof(ExchangeDownloadAction.PurgeMinAgeInDays));
            // The spin editor holds a decimal, which Mono's binding does not convert to int?.
            purgeDays.DataBindings[0].Parse += (_s, e) => e.Value = e.Value is decimal days ? (int?)(int)days : null;
            AddEditor(purge, "Purge field", new TextEdit(), nameof(ExchangeDownloadAction.PurgeProperty));
        }

        public object DataSource
        {
            get => m_bindingSource.DataSource;
            set => m_bindingSource.DataSource = value;
        }

        /// <summary>
        /// IsFloatValue false keeps the values whole. This matters for the int? parse handler
        /// above, whose cast to int would drop any fraction.
        /// </summary>
        private static SpinEdit NewSpinEdit()
        {
            var edit = new SpinEdit();
            edit.Properties.IsFloatValue = false;
            edit.Properties.MinValue = 0;
            edit.Properties.MaxValue = int.MaxValue;
            return edit;
        }

        /// <summary>
        /// The caption is both the check box's own text and the item's text; the item's text is
        /// hidden so the caption is not shown twice.
        /// </summary>
        private void AddCheck(LayoutControlGroup group, string caption, string propertyName)
        {
            var check = new CheckEdit { Text = caption };
            AddEditor(group, caption, check, propertyName).TextVisible = false;
        }

        /// <summary>
        /// The editor joins the layout's controls before it gets a layout item. The binding formats
        /// values and writes every change straight into the source. The item is returned so that
        /// AddCheck can hide its text.
        /// </summary>
        private LayoutControlItem AddEditor(LayoutControlGroup group, string caption, BaseEdit editor, string propertyName)
        {
            m_layout.Controls.Add(editor);
            editor.DataBindings.Add("EditValue", m_bindingSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
            return group.AddItem(caption, editor);
        }
    }
}
