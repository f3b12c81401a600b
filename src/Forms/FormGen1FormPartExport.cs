/*
 * Lets the user pick a business object from an import rule, tick which of its field mappings to
 * export, and edit the action-definition metadata and localizations that go with the export. The
 * controls are built in code in the constructor. They are then filled from the import rule and
 * from the action definition that Gen1FormPartExporter loads. Every change to the combo or to an
 * Include tick regenerates the preview through the exporter. Edits to the action settings are
 * written straight back into the shared ActionDefinitionButton and ImportRule objects, so the
 * export button finally passes those same objects and the ticked rows to
 * Gen1FormPartExporter.ExportFiles.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    public class FormGen1FormPartExport : XtraForm
    {
        /// <summary>
        /// Import rule being exported. Its BusinessSolutionName and EloFormName are written back
        /// from the text boxes, so callers see those edits after the form closes.
        /// </summary>
        private readonly ImportRule m_importRule;

        private readonly ComboBoxEdit cboBusinessObject;

        private readonly GridControl gridMappings;
        private readonly GridView viewMappings;
        private readonly MemoEdit memoPreview;
        private readonly SimpleButton btnSave;
        private readonly SimpleButton btnCopy;
        private readonly SimpleButton btnClose;

        private readonly TextEdit txtBusinessSolutionName;
        private readonly TextEdit txtEloFormName;
        private readonly TextEdit txtActionFileName;
        private readonly TextEdit txtDetectedBandName;
        private readonly TextEdit txtDetectedBandTextKey;
        private readonly TextEdit txtDetectedButtonName;
        private readonly TextEdit txtDetectedButtonId;
        private readonly TextEdit txtDetectedButtonTextKey;
        private readonly TextEdit txtBandLocalizationKey;
        private readonly TextEdit txtButtonLocalizationKey;
        private readonly TextEdit txtDefaultBandName;
        private readonly TextEdit txtDefaultButtonName;
        private readonly TextEdit txtCreationWorkflowName;
        private readonly ButtonEdit beSvgFile;
        private readonly GridControl gridLocalizers;
        private readonly GridView viewLocalizers;

        /// <summary>
        /// Set only while RebuildRows repopulates the field rows, so that the combo handler ignores
        /// selection events raised during that window.
        /// </summary>
        private bool m_isUpdating;

        /// <summary>
        /// Field rows for the selected business object, bound to the mappings grid. Only rows whose
        /// Include is true reach the preview and the export.
        /// </summary>
        private readonly System.ComponentModel.BindingList<Gen1FormPartFieldSelection> m_rows
            = new System.ComponentModel.BindingList<Gen1FormPartFieldSelection>();

        /// <summary>
        /// Editable copy of the button's localizations, bound to the localizers grid. It is copied
        /// back into m_actionButton.Localizations only inside UpdateActionDefinitionButtonFromUi,
        /// so grid edits reach the button on export or when a settings text box changes.
        /// </summary>
        private readonly System.ComponentModel.BindingList<ActionDefinitionButtonLocalization> m_localizers
            = new System.ComponentModel.BindingList<ActionDefinitionButtonLocalization>();

        /// <summary>
        /// Action metadata detected by the exporter. It fills the read-only text boxes and is
        /// passed unchanged to ExportFiles.
        /// </summary>
        private ActionDefinitionInfo m_actionInfo;
        /// <summary>
        /// Button definition that the UI edits in place and that is handed to ExportFiles. It stays
        /// null until InitializeActionDefinition runs.
        /// </summary>
        private ActionDefinitionButton m_actionButton;

        /// <summary>
        /// Returns the preview memo's current text. That is the last generated output, unless the
        /// user has typed into the memo since then.
        /// </summary>
        public string GeneratedContent
        {
            get { return memoPreview.Text; }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null rule, before any control is built.
        /// </summary>
        public FormGen1FormPartExport(ImportRule importRule)
        {
            m_importRule = importRule ?? throw new ArgumentNullException(nameof(importRule));

            Text = "Export To Gen1 Form Part";
            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = new Size(980, 760);
            Size = new Size(1180, 840);

            // Three rows: an auto-sized top bar for the combo, a tab control that takes all
            // remaining height, and an auto-sized button bar.
            var root = new TableLayoutPanel
            {
                ColumnCount = 1,
                RowCount = 3,
                Dock = DockStyle.Fill
            };
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Controls.Add(root);

            var panelTop = new PanelControl
            {
                Dock = DockStyle.Fill,
                Height = 54
            };
            root.Controls.Add(panelTop, 0, 0);

            var lblBusinessObject = new LabelControl
            {
                Text = "Business object",
                Location = new Point(14, 18)
            };
            panelTop.Controls.Add(lblBusinessObject);

            cboBusinessObject = new ComboBoxEdit
            {
                Location = new Point(110, 15),
                Size = new Size(380, 20)
            };
            // HideTextEditor stops free typing, so cboBusinessObject.Text is always one of the
            // names loaded into the list (or empty).
            cboBusinessObject.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // Subscribed before LoadBusinessObjects runs, so selecting the first item during
            // construction already builds the field rows.
            cboBusinessObject.SelectedIndexChanged += cboBusinessObject_SelectedIndexChanged;
            panelTop.Controls.Add(cboBusinessObject);

            var tabs = new XtraTabControl
            {
                Dock = DockStyle.Fill
            };
            root.Controls.Add(tabs, 0, 1);

            var tabMappings = new XtraTabPage
            {
                Text = "Mappings"
            };
            tabs.TabPages.Add(tabMappings);

            var tableMappings = new TableLayoutPanel
            {
                ColumnCount = 1,
                RowCount = 2,
                Dock = DockStyle.Fill
            };
            tableMappings.RowStyles.Add(new RowStyle(SizeType.Percent, 58f));
            tableMappings.RowStyles.Add(new RowStyle(SizeType.Percent, 42f));
            tabMappings.Controls.Add(tableMappings);

            var groupFields = new DevExpress.XtraEditors.GroupControl
            {
                Text = "Fields",
                Dock = DockStyle.Fill
            };
            tableMappings.Controls.Add(groupFields, 0, 0);

            gridMappings = new GridControl
            {
                Dock = DockStyle.Fill
            };
            groupFields.Controls.Add(gridMappings);

            viewMappings = new GridView(gridMappings);
            gridMappings.MainView = viewMappings;
            gridMappings.ViewCollection.Add(viewMappings);
            gridMappings.DataSource = m_rows;
            // The grid is editable as a whole, but every column except Include is locked below, so
            // the user can only toggle which fields are exported.
            viewMappings.OptionsBehavior.Editable = true;
            viewMappings.OptionsView.ShowGroupPanel = false;
            viewMappings.OptionsView.ColumnAutoWidth = false;
            // Only Include edits regenerate the preview. The other columns cannot change.
            viewMappings.CellValueChanged += viewMappings_CellValueChanged;

            var colInclude = viewMappings.Columns.AddVisible("Include", "Export");
            colInclude.Width = 70;
            var colSource = viewMappings.Columns.AddVisible("Source", "Source");
            colSource.OptionsColumn.AllowEdit = false;
            colSource.Width = 200;
            var colCaption = viewMappings.Columns.AddVisible("Caption", "Label");
            colCaption.OptionsColumn.AllowEdit = false;
            colCaption.Width = 240;
            var colDestination = viewMappings.Columns.AddVisible("Destination", "Destination");
            colDestination.OptionsColumn.AllowEdit = false;
            colDestination.Width = 220;
            var colType = viewMappings.Columns.AddVisible("FieldType", "Field type");
            colType.OptionsColumn.AllowEdit = false;
            colType.Width = 120;

            var groupPreview = new DevExpress.XtraEditors.GroupControl
            {
                Text = "Preview",
                Dock = DockStyle.Fill
            };
            tableMappings.Controls.Add(groupPreview, 0, 1);

            memoPreview = new MemoEdit
            {
                Dock = DockStyle.Fill
            };
            memoPreview.Properties.WordWrap = false;
            memoPreview.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            groupPreview.Controls.Add(memoPreview);

            var tabAction = new XtraTabPage
            {
                Text = "Action Definition"
            };
            tabs.TabPages.Add(tabAction);

            var tableActionRoot = new TableLayoutPanel
            {
                ColumnCount = 1,
                RowCount = 2,
                Dock = DockStyle.Fill
            };
            tableActionRoot.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableActionRoot.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tabAction.Controls.Add(tableActionRoot);

            var groupAction = new DevExpress.XtraEditors.GroupControl
            {
                Text = "Detected Action Metadata",
                Dock = DockStyle.Top,
                Height = 240
            };
            tableActionRoot.Controls.Add(groupAction, 0, 0);

            // Four columns hold two label/editor pairs per row. AddTextRow maps its rowIndex into
            // this grid two entries per table row.
            var tableAction = new TableLayoutPanel
            {
                ColumnCount = 4,
                RowCount = 8,
                Dock = DockStyle.Fill
            };
            tableAction.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150f));
            tableAction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableAction.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150f));
            tableAction.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            groupAction.Controls.Add(tableAction);

            // Indices 0 to 12 fill table rows 0 to 6. Index 12 lands in row 6 at columns 0 and 1,
            // which leaves row 7 free for the SVG picker added below.
            txtBusinessSolutionName  = AddTextRow(tableAction, 0, "BusinessSolutionName", readOnly: false);
            txtEloFormName           = AddTextRow(tableAction, 1, "EloFormName", readOnly: false);
            txtActionFileName        = AddTextRow(tableAction, 2, "Action file", readOnly: true);
            txtDetectedBandName      = AddTextRow(tableAction, 3, "Band name", readOnly: true);
            txtDetectedBandTextKey   = AddTextRow(tableAction, 4, "Band text key", readOnly: true);
            txtDetectedButtonName    = AddTextRow(tableAction, 5, "Button name", readOnly: true);
            txtDetectedButtonId      = AddTextRow(tableAction, 6, "Button id", readOnly: true);
            txtDetectedButtonTextKey = AddTextRow(tableAction, 7, "Button text key", readOnly: true);
            txtBandLocalizationKey   = AddTextRow(tableAction, 8, "Export band key", readOnly: false);
            txtButtonLocalizationKey = AddTextRow(tableAction, 9, "Export button key", readOnly: false);
            txtDefaultBandName       = AddTextRow(tableAction, 10, "Default band label", readOnly: false);
            txtDefaultButtonName     = AddTextRow(tableAction, 11, "Default button label", readOnly: false);
            txtCreationWorkflowName  = AddTextRow(tableAction, 12, "CreationWorkflowName", readOnly: false);

            var lblSvgFile = new LabelControl
            {
                Text = "SVG icon",
                Dock = DockStyle.Fill,
                AutoSizeMode = LabelAutoSizeMode.Vertical
            };
            tableAction.Controls.Add(lblSvgFile, 0, 7);

            // The icon picker has its text editor hidden, so its text only changes from code. That
            // happens either when a file is chosen through the ellipsis button or when
            // InitializeActionDefinition fills it.
            beSvgFile = new ButtonEdit
            {
                Dock = DockStyle.Fill
            };
            beSvgFile.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            beSvgFile.Properties.Buttons.Clear();
            beSvgFile.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis));
            beSvgFile.ButtonClick += beSvgFile_ButtonClick;
            tableAction.Controls.Add(beSvgFile, 1, 7);
            // Spans columns 1 to 3 so that the picker takes the full width of row 7 after its
            // label.
            tableAction.SetColumnSpan(beSvgFile, 3);

            var groupLocalizers = new DevExpress.XtraEditors.GroupControl
            {
                Text = "Localizers",
                Dock = DockStyle.Fill
            };
            tableActionRoot.Controls.Add(groupLocalizers, 0, 1);

            gridLocalizers = new GridControl
            {
                Dock = DockStyle.Fill
            };
            groupLocalizers.Controls.Add(gridLocalizers);

            viewLocalizers = new GridView(gridLocalizers);
            gridLocalizers.MainView = viewLocalizers;
            gridLocalizers.ViewCollection.Add(viewLocalizers);
            gridLocalizers.DataSource = m_localizers;
            viewLocalizers.OptionsBehavior.Editable = true;
            viewLocalizers.OptionsView.ShowGroupPanel = false;
            // The new-item row at the bottom lets the user add a localization. Rows left
            // completely blank are dropped when they are copied back to the button.
            viewLocalizers.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            viewLocalizers.OptionsView.ColumnAutoWidth = false;
            viewLocalizers.Columns.AddVisible("Culture", "Culture").Width = 140;
            viewLocalizers.Columns.AddVisible("BandName", "Band name").Width = 300;
            viewLocalizers.Columns.AddVisible("ButtonName", "Button name").Width = 300;
            gridLocalizers.UseEmbeddedNavigator = true;

            var panelBottom = new PanelControl
            {
                Dock = DockStyle.Fill,
                Height = 48
            };
            root.Controls.Add(panelBottom, 0, 2);

            btnSave = new SimpleButton
            {
                Text = "Export files",
                Location = new Point(12, 12)
            };
            btnSave.Click += btnSave_Click;
            panelBottom.Controls.Add(btnSave);

            btnCopy = new SimpleButton
            {
                Text = "Copy",
                Location = new Point(102, 12)
            };
            btnCopy.Click += btnCopy_Click;
            panelBottom.Controls.Add(btnCopy);

            btnClose = new SimpleButton
            {
                Text = "Close",
                Location = new Point(188, 12)
            };
            // Only closes the form. Edits already pushed into the import rule and the action
            // button stay in those objects.
            btnClose.Click += (sender, e) => Close();
            panelBottom.Controls.Add(btnClose);

            // LoadBusinessObjects selects the first item, and that triggers RebuildRows.
            // InitializeActionDefinition then fills the action fields before any settings handler
            // is attached.
            LoadBusinessObjects();
            InitializeActionDefinition();
            // Handlers are attached only after the initial text is set. Otherwise filling the
            // boxes in InitializeActionDefinition would immediately push partial values back into
            // the button and the rule.
            txtBandLocalizationKey.EditValueChanged += actionSettings_EditValueChanged;
            txtButtonLocalizationKey.EditValueChanged += actionSettings_EditValueChanged;
            txtDefaultBandName.EditValueChanged += actionSettings_EditValueChanged;
            txtDefaultButtonName.EditValueChanged += actionSettings_EditValueChanged;
            txtBusinessSolutionName.EditValueChanged += actionSettings_EditValueChanged;
            txtEloFormName.EditValueChanged += actionSettings_EditValueChanged;
            txtCreationWorkflowName.EditValueChanged += actionSettings_EditValueChanged;
            // Produces a preview even when there are no business objects and no selection event
            // ever fired. In that case m_rows is empty.
            RefreshPreview();
        }

        /// <summary>
        /// Places a label and an editor as a pair. Even indices go to columns 0–1 and odd indices
        /// to columns 2–3, on table row rowIndex / 2. Example: rowIndex 5 gives row 2 and
        /// pairColumn 2, so the label goes in column 2 and the editor in column 3. The editor is
        /// returned so that the caller can keep a reference to it.
        /// </summary>
        private static TextEdit AddTextRow(TableLayoutPanel layout, int rowIndex, string label, bool readOnly = false)
        {
            var lbl = new LabelControl
            {
                Text = label,
                Dock = DockStyle.Fill,
                AutoSizeMode = LabelAutoSizeMode.Vertical
            };
            var txt = new TextEdit
            {
                Dock = DockStyle.Fill,
                Properties = { ReadOnly = readOnly }
            };

            int row = rowIndex / 2;
            int pairColumn = (rowIndex % 2) * 2;

            layout.Controls.Add(lbl, pairColumn, row);
            layout.Controls.Add(txt, pairColumn + 1, row);
            return txt;
        }

        /// <summary>
        /// Asks the exporter for the detected action info and for a button definition derived from
        /// the rule and that info. It then shows both in the text boxes. Null strings become empty
        /// text.
        /// </summary>
        private void InitializeActionDefinition()
        {
            m_actionInfo = Gen1FormPartExporter.LoadActionDefinitionInfo(m_importRule);
            m_actionButton = Gen1FormPartExporter.EnsureActionDefinitionButton(m_importRule, m_actionInfo);

            m_localizers.Clear();
            // Fills the grid's list from the button's localizations.
            // UpdateActionDefinitionButtonFromUi later rebuilds the button's list from this one.
            foreach (var localization in m_actionButton.Localizations)
                m_localizers.Add(localization);

            txtBusinessSolutionName.Text  = m_importRule.BusinessSolutionName ?? string.Empty;
            txtEloFormName.Text           = m_importRule.EloFormName ?? string.Empty;
            txtActionFileName.Text        = m_actionInfo.ActionFileName ?? string.Empty;
            txtDetectedBandName.Text      = m_actionInfo.BandName ?? string.Empty;
            txtDetectedBandTextKey.Text   = m_actionInfo.BandTextKey ?? string.Empty;
            txtDetectedButtonName.Text    = m_actionInfo.ButtonName ?? string.Empty;
            txtDetectedButtonId.Text      = m_actionInfo.ButtonId ?? string.Empty;
            txtDetectedButtonTextKey.Text = m_actionInfo.ButtonTextKey ?? string.Empty;
            txtBandLocalizationKey.Text   = m_actionButton.BandKey ?? string.Empty;
            txtButtonLocalizationKey.Text = m_actionButton.ButtonKey ?? string.Empty;
            txtDefaultBandName.Text       = m_actionButton.BandName ?? string.Empty;
            txtDefaultButtonName.Text     = m_actionButton.ButtonName ?? string.Empty;
            txtCreationWorkflowName.Text  = m_actionButton.CreationWorkflowName ?? string.Empty;
            // Shows the stored icon file name. If there is no name but SVG bytes exist, it shows a
            // placeholder label. If there is neither, the picker is empty.
            beSvgFile.Text = string.IsNullOrWhiteSpace(m_actionButton.IconFileName)
                ? ((m_actionButton.SvgData != null && m_actionButton.SvgData.Length > 0) ? "<embedded svg>" : string.Empty)
                : m_actionButton.IconFileName;
        }

        /// <summary>
        /// Names are listed in alphabetical order. GetSelectedBusinessObject later resolves the
        /// selection back to an object by that name.
        /// </summary>
        private void LoadBusinessObjects()
        {
            cboBusinessObject.Properties.Items.Clear();

            foreach (var businessObject in m_importRule.BusinessObjects.OrderBy(i => i.Name))
            {
                cboBusinessObject.Properties.Items.Add(businessObject.Name);
            }

            // When there are no business objects, nothing is selected, so no rows are built and
            // the preview stays based on an empty list.
            if (cboBusinessObject.Properties.Items.Count > 0)
            {
                cboBusinessObject.SelectedIndex = 0;
            }
        }

        private void cboBusinessObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_isUpdating)
                return;

            RebuildRows();
        }

        /// <summary>
        /// Regenerates the preview whenever a row's Include tick changes.
        /// </summary>
        private void viewMappings_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "Include")
            {
                RefreshPreview();
            }
        }

        /// <summary>
        /// The preview is regenerated from the ticked rows before copying, so any manual edits in
        /// the memo are replaced by the generated text.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            RefreshPreview();
            Clipboard.SetText(memoPreview.Text ?? string.Empty);
            XtraMessageBox.Show(this, "Gen1 form part copied to clipboard.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The preview and the button/rule settings are synced first, so the export uses exactly
        /// what the form shows, including localizer grid edits that no event has pushed yet.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            RefreshPreview();
            UpdateActionDefinitionButtonFromUi();

            var businessObject = GetSelectedBusinessObject();
            if (businessObject is null)
            {
                XtraMessageBox.Show(this, "Please select a business object first.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Only the ticked rows are exported, along with the shared button and the detected
            // action info.
            var result = Gen1FormPartExporter.ExportFiles(
                m_importRule,
                businessObject,
                m_rows.Where(i => i.Include),
                m_actionButton,
                m_actionInfo);

            var message = new System.Text.StringBuilder();
            message.AppendLine("Export completed.");
            message.AppendLine();
            // The four base file names are always listed. The optional outputs and the
            // localization files appear only when ExportFiles reports them.
            message.AppendLine(result.BasicFileName);
            message.AppendLine(result.HeaderFileName);
            message.AppendLine(result.ValidityScriptFileName);
            message.AppendLine(result.UploadScriptFileName);
            if (!string.IsNullOrEmpty(result.FileUploadPartFileName)) message.AppendLine(result.FileUploadPartFileName);
            if (!string.IsNullOrEmpty(result.ActionDefinitionFileName)) message.AppendLine(result.ActionDefinitionFileName);
            if (!string.IsNullOrEmpty(result.IconFileName)) message.AppendLine(result.IconFileName);
            if (!string.IsNullOrEmpty(result.WorkflowFileName)) message.AppendLine(result.WorkflowFileName);
            foreach (var fileName in result.LocalizationFileNames) message.AppendLine(fileName);

            XtraMessageBox.Show(this, message.ToString(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Clears the field rows and, if a business object is selected, refills them from the
        /// exporter's selections for it. The preview is refreshed on both paths. The early return
        /// still passes through finally, which resets m_isUpdating.
        /// </summary>
        private void RebuildRows()
        {
            m_isUpdating = true;
            try
            {
                m_rows.Clear();

                var businessObject = GetSelectedBusinessObject();
                if (businessObject is null)
                {
                    RefreshPreview();
                    return;
                }

                foreach (var row in Gen1FormPartExporter.BuildSelections(m_importRule, businessObject))
                {
                    m_rows.Add(row);
                }
            }
            finally
            {
                m_isUpdating = false;
            }

            RefreshPreview();
        }

        /// <summary>
        /// Resolves the combo text to a business object in the rule. Blank text gives null without
        /// a lookup.
        /// </summary>
        private BusinessObject GetSelectedBusinessObject()
        {
            var selectedName = cboBusinessObject.Text;
            if (string.IsNullOrWhiteSpace(selectedName))
                return null;

            return m_importRule.BusinessObjects.GetByName(selectedName);
        }

        /// <summary>
        /// The whole preview is regenerated from the currently ticked rows. With none ticked, it is
        /// whatever the exporter produces for an empty sequence.
        /// </summary>
        private void RefreshPreview()
        {
            memoPreview.Text = Gen1FormPartExporter.Generate(m_rows.Where(i => i.Include));
        }

        /// <summary>
        /// Loads the chosen file's bytes into the button and stores just its file name, not the
        /// full path. A cancelled dialog leaves the current icon untouched.
        /// </summary>
        private void beSvgFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using var openFileDialog = new OpenFileDialog
            {
                Filter = "SVG files (*.svg)|*.svg|All files (*.*)|*.*"
            };

            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            m_actionButton.SvgData = File.ReadAllBytes(openFileDialog.FileName);
            m_actionButton.IconFileName = Path.GetFileName(openFileDialog.FileName);
            beSvgFile.Text = m_actionButton.IconFileName;
        }

        private void actionSettings_EditValueChanged(object sender, EventArgs e)
        {
            UpdateActionDefinitionButtonFromUi();
        }

        /// <summary>
        /// Copies every editable setting into the button and the import rule, and rebuilds the
        /// button's localizations from the grid. It returns early if the button has not been loaded
        /// yet.
        /// </summary>
        private void UpdateActionDefinitionButtonFromUi()
        {
            if (m_actionButton is null)
                return;

            m_actionButton.BandKey = txtBandLocalizationKey.Text;
            m_actionButton.ButtonKey = txtButtonLocalizationKey.Text;
            m_actionButton.BandName = txtDefaultBandName.Text;
            m_actionButton.ButtonName = txtDefaultButtonName.Text;
            m_actionButton.CreationWorkflowName = txtCreationWorkflowName.Text;
            m_importRule.BusinessSolutionName = txtBusinessSolutionName.Text;
            m_importRule.EloFormName = txtEloFormName.Text;

            var businessObject = GetSelectedBusinessObject();
            // A blank workflow name is replaced by one built from the solution name and the
            // selected business object. Writing that name into the text box raises
            // EditValueChanged again. The nested call then finds the workflow name already set (if
            // the built name is not blank) and does not rebuild it.
            if (businessObject is not null && string.IsNullOrWhiteSpace(m_actionButton.CreationWorkflowName))
            {
                m_actionButton.CreationWorkflowName = Gen1FormPartExporter.BuildCreationWorkflowName(m_importRule.BusinessSolutionName, businessObject.Name);
                txtCreationWorkflowName.Text = m_actionButton.CreationWorkflowName;
            }

            // The button's list is replaced, not merged. Null entries are skipped, and so are rows
            // whose culture, band name and button name are all blank, such as an untouched
            // new-item row.
            m_actionButton.Localizations.Clear();
            foreach (var localization in m_localizers.Where(i => i is not null))
            {
                if (string.IsNullOrWhiteSpace(localization.Culture)
                    && string.IsNullOrWhiteSpace(localization.BandName)
                    && string.IsNullOrWhiteSpace(localization.ButtonName))
                    continue;

                m_actionButton.Localizations.Add(localization);
            }
        }
    }
}
