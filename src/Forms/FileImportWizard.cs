/*
 * Collects a job name, import path, import mode and optional meta format on a setup page and turns
 * them into an import job. The job's action list holds an XML import action and, in plain-files
 * mode, a file metadata action as well. Every change to a setup input, and the setup page's
 * commit, runs SynchronizeGeneratedObjects, which rewrites the job, the shared action objects and
 * the summary memo from the current inputs. The XML page edits the same XmlImportAction instance
 * the job holds, so its edits reach the job directly. Callers read the three public objects after
 * the dialog closes with OK.
 */
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;

using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms;

public class FileImportWizard : XtraForm
{
    private readonly WizardControl m_wizard = new();

    /// <summary>
    /// The pages appear in the order BuildUi adds them to the wizard: setup, XML import, summary.
    /// </summary>
    private readonly WelcomeWizardPage m_pageSetup = new();
    private readonly WizardPage m_pageXmlImport = new();
    private readonly CompletionWizardPage m_pageSummary = new();

    private readonly PanelControl m_panelSetup = new();
    private readonly TextEdit m_txtBaseName = new();
    private readonly TextEdit m_txtPath = new();
    private readonly RadioGroup m_rgMode = new();
    private readonly LookUpEdit m_leMetaFormat = new();
    private readonly MemoEdit m_memoSummary = new();

    private readonly PanelControl m_panelXmlImport = new();
    private readonly XMLImportActionControl m_xmlImportControl = new();

    /// <summary>
    /// Starts true so the constructor's first sync writes the XML action's directory, extensions
    /// and rules file. Afterwards only InputChanged raises it, so a sync run from the page commit
    /// alone keeps what the user entered on the XML page.
    /// </summary>
    private bool m_setupInputsChanged = true;

    public FileImportWizard()
    {
        // The three objects exist before BuildUi because BuildUi binds the XML control to
        // XmlImportAction. The final sync then fills them from the default inputs, which replaces
        // the rules file name set here with one derived from the job name.
        GeneratedImportJob = new ImportDir { Enabled = true };
        XmlImportAction = new XMLImportAction
        {
            ImportRulesFile = "importrules.xml"
        };
        FileMetadataAction = new FileMetadataInfoAction
        {
            Extensions = "*.*"
        };
        BuildUi();
        SynchronizeGeneratedObjects();
    }

    /// <summary>
    /// Set only in the constructor; the wizard mutates these same instances rather than replacing
    /// them, so the references held by the XML control and the job's action list stay valid.
    /// </summary>
    public ImportDir GeneratedImportJob { get; private set; }
    public XMLImportAction XmlImportAction { get; private set; }
    public FileMetadataInfoAction FileMetadataAction { get; private set; }

    private void BuildUi()
    {
        SuspendLayout();

        Text = "File import wizard";
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new System.Drawing.Size(760, 560);
        MinimizeBox = false;
        MaximizeBox = false;

        m_wizard.Dock = System.Windows.Forms.DockStyle.Fill;
        m_wizard.WizardStyle = WizardStyle.WizardAero;
        m_wizard.Pages.AddRange(new BaseWizardPage[]
        {
            m_pageSetup,
            m_pageXmlImport,
            m_pageSummary
        });
        m_wizard.FinishClick += Wizard_FinishClick;
        Controls.Add(m_wizard);

        m_pageSetup.Text = "File Import Setup";
        m_pageSetup.PageCommit += PageSetup_PageCommit;
        m_pageSetup.PageValidating += PageSetup_PageValidating;
        m_pageSetup.Controls.Add(m_panelSetup);
        m_panelSetup.Dock = System.Windows.Forms.DockStyle.Fill;

        var lblBaseName = new LabelControl { Location = new System.Drawing.Point(36, 36), Text = "Job name" };
        var lblPath = new LabelControl { Location = new System.Drawing.Point(36, 76), Text = "Import path" };
        var lblMode = new LabelControl { Location = new System.Drawing.Point(36, 118), Text = "Import type" };
        var lblMetaFormat = new LabelControl { Location = new System.Drawing.Point(36, 260), Text = "Meta format" };

        m_txtBaseName.Location = new System.Drawing.Point(180, 33);
        m_txtBaseName.Size = new System.Drawing.Size(320, 20);
        // Default values here and at the mode group are assigned before the change handlers are
        // attached further down, so building the UI raises no InputChanged.
        m_txtBaseName.EditValue = "file_import";

        m_txtPath.Location = new System.Drawing.Point(180, 73);
        m_txtPath.Size = new System.Drawing.Size(480, 20);
        m_txtPath.EditValue = "C:\\ELOprofessional\\data\\import";

        m_rgMode.Location = new System.Drawing.Point(180, 118);
        m_rgMode.Size = new System.Drawing.Size(330, 100);
        m_rgMode.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(FileImportWizardMode.PlainFiles, "Plain files"));
        m_rgMode.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(FileImportWizardMode.FilesAndXmlInternal, "Files + XML (internal)"));
        m_rgMode.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(FileImportWizardMode.FilesAndCustomMetaformat, "Files + Custom metaformat"));
        m_rgMode.EditValue = FileImportWizardMode.PlainFiles;
        m_rgMode.SelectedIndexChanged += InputChanged;

        m_txtBaseName.EditValueChanged += InputChanged;
        m_txtPath.EditValueChanged += InputChanged;

        m_leMetaFormat.Location = new System.Drawing.Point(180, 257);
        m_leMetaFormat.Size = new System.Drawing.Size(320, 20);
        m_leMetaFormat.Properties.DisplayMember = "Caption";
        m_leMetaFormat.Properties.ValueMember = "Id";
        m_leMetaFormat.Properties.NullText = string.Empty;
        // Rows come from the server configuration's format registry. ValueMember makes EditValue
        // the selected format's Id, which SynchronizeGeneratedObjects casts to a nullable Guid and
        // ResolveMetaFormatCaption looks up again.
        m_leMetaFormat.Properties.DataSource = ServerConfig.GetInstance().FormatRegistry.Formats;
        m_leMetaFormat.EditValueChanged += InputChanged;


        m_panelSetup.Controls.Add(lblBaseName);
        m_panelSetup.Controls.Add(lblPath);
        m_panelSetup.Controls.Add(lblMode);
        m_panelSetup.Controls.Add(lblMetaFormat);
        m_panelSetup.Controls.Add(m_txtBaseName);
        m_panelSetup.Controls.Add(m_txtPath);
        m_panelSetup.Controls.Add(m_rgMode);
        m_panelSetup.Controls.Add(m_leMetaFormat);

        m_pageXmlImport.Text = "XML Import Action";
        m_pageXmlImport.Controls.Add(m_panelXmlImport);
        m_panelXmlImport.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        m_panelXmlImport.Dock = System.Windows.Forms.DockStyle.Fill;
        m_xmlImportControl.Dock = System.Windows.Forms.DockStyle.Fill;
        // The control edits the same XmlImportAction that SynchronizeGeneratedObjects writes and
        // adds to the job, so values changed on this page end up in GeneratedImportJob without
        // copying.
        m_xmlImportControl.DataSource = XmlImportAction;
        m_panelXmlImport.Controls.Add(m_xmlImportControl);
        m_pageSummary.Text = "Summary";
        m_pageSummary.Controls.Add(m_memoSummary);
        m_memoSummary.Dock = System.Windows.Forms.DockStyle.Fill;
        m_memoSummary.Properties.ReadOnly = true;

        ResumeLayout(false);

    }

    /// <summary>
    /// Marks the setup inputs dirty before syncing so the XML action's directory, extensions and
    /// rules file are rebuilt from the new name and path.
    /// </summary>
    private void InputChanged(object sender, System.EventArgs e)
    {
        m_setupInputsChanged = true;
        SynchronizeGeneratedObjects();
    }

    /// <summary>
    /// Syncs again when leaving the setup page; InputChanged has already cleared the dirty flag, so
    /// this refreshes the job and summary without resetting XML page edits.
    /// </summary>
    private void PageSetup_PageCommit(object sender, System.EventArgs e)
    {
        SynchronizeGeneratedObjects();
    }

    /// <summary>
    /// Checks the inputs in order and stops at the first failure, so only one message shows. A name
    /// or path of only whitespace is rejected, and a meta format is required only in
    /// custom-metaformat mode.
    /// </summary>
    private void PageSetup_PageValidating(object sender, WizardPageValidatingEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(BaseName))
        {
            e.Valid = false;
            e.ErrorText = "Please specify a job name.";
            e.ErrorIconType = System.Windows.Forms.MessageBoxIcon.Error;
            return;
        }

        if (string.IsNullOrWhiteSpace(ImportPath))
        {
            e.Valid = false;
            e.ErrorText = "Please specify an import path.";
            e.ErrorIconType = System.Windows.Forms.MessageBoxIcon.Error;
            return;
        }

        if (Mode == FileImportWizardMode.FilesAndCustomMetaformat && m_leMetaFormat.EditValue == null)
        {
            e.Valid = false;
            e.ErrorText = "Please choose a custom meta format.";
            e.ErrorIconType = System.Windows.Forms.MessageBoxIcon.Error;
            return;
        }

        e.Valid = true;
    }

    /// <summary>
    /// The setup page's commit has built the generated objects and the XML page has edited them;
    /// any exception keeps the wizard open and shows its message instead.
    /// </summary>
    private void Wizard_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Setting DialogResult to OK before closing lets the caller tell a finished wizard from a
        // cancelled one and then read the generated objects.
        try
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        catch (System.Exception ex)
        {
            e.Cancel = true;
            XtraMessageBox.Show(this, ex.Message, "File import wizard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// A null EditValue becomes an empty string before trimming, so "  invoices " yields "invoices"
    /// and an empty editor yields an empty string.
    /// </summary>
    private string BaseName => System.Convert.ToString(m_txtBaseName.EditValue ?? string.Empty).Trim();

    private string ImportPath => System.Convert.ToString(m_txtPath.EditValue ?? string.Empty).Trim();

    /// <summary>
    /// A null selection counts as PlainFiles.
    /// </summary>
    private FileImportWizardMode Mode => (FileImportWizardMode)(m_rgMode.EditValue ?? FileImportWizardMode.PlainFiles);

    /// <summary>
    /// Rebuilds everything from the current inputs on each call, so it can run any number of times.
    /// Example: with name "  invoices " and the dirty flag set, Alias becomes "invoices",
    /// Description "File import job for invoices" and the rules file "importrules-invoices.xml"; a
    /// blank name falls back to "file_import".
    /// </summary>
    private void SynchronizeGeneratedObjects()
    {
        var baseName = string.IsNullOrWhiteSpace(BaseName) ? "file_import" : BaseName;

        GeneratedImportJob.Alias = baseName;
        GeneratedImportJob.Description = "File import job for " + baseName;
        GeneratedImportJob.Path = ImportPath;
        // Clearing first keeps repeated syncs from adding the same action objects twice.
        GeneratedImportJob.Actions.Clear();

        if (m_setupInputsChanged)
        {
            m_setupInputsChanged = false;
            XmlImportAction.ImportDir = ImportPath;
            XmlImportAction.Extensions = "*.xml";
            XmlImportAction.ImportRulesFile = "importrules-" + baseName + ".xml";
        }

        switch (Mode)
        {
            // PlainFiles puts the metadata action before the XML action in the job's list and
            // points it at the import path for all files.
            case FileImportWizardMode.PlainFiles:
                GeneratedImportJob.Extensions = "*.*";
                FileMetadataAction.TargetDir = ImportPath;
                FileMetadataAction.Extensions = "*.*";
                XmlImportAction.MetaFormatId = null;
                GeneratedImportJob.Actions.Add(FileMetadataAction);
                GeneratedImportJob.Actions.Add(XmlImportAction);
                break;
            // Both XML modes leave out the metadata action. Only the custom mode carries a meta
            // format Id, and the other modes reset it to null so that a format chosen earlier does
            // not stick.
            case FileImportWizardMode.FilesAndXmlInternal:
                GeneratedImportJob.Extensions = "*.*";
                XmlImportAction.MetaFormatId = null;
                GeneratedImportJob.Actions.Add(XmlImportAction);
                break;
            case FileImportWizardMode.FilesAndCustomMetaformat:
                GeneratedImportJob.Extensions = "*.*";
                // EditValue stays null until a format is picked; while it is null in this mode,
                // page validation keeps the user on the setup page.
                XmlImportAction.MetaFormatId = (System.Guid?)m_leMetaFormat.EditValue;
                GeneratedImportJob.Actions.Add(XmlImportAction);
                break;
        }

        // The lookup is usable only in custom-metaformat mode. Its selection is kept but the other
        // modes ignore it.
        m_leMetaFormat.Enabled = (Mode == FileImportWizardMode.FilesAndCustomMetaformat);

        // The summary page shows this text, with each action listed by its ToString on its own
        // indented line.
        m_memoSummary.EditValue =
            "Import job" + System.Environment.NewLine +
            "  Alias: " + GeneratedImportJob.Alias + System.Environment.NewLine +
            "  Path: " + GeneratedImportJob.Path + System.Environment.NewLine +
            "  Mode: " + Mode + System.Environment.NewLine +
            "  Extensions: " + GeneratedImportJob.Extensions + System.Environment.NewLine +
            "  Meta format: " + ResolveMetaFormatCaption() + System.Environment.NewLine + System.Environment.NewLine +
            "Actions" + System.Environment.NewLine +
            (GeneratedImportJob.Actions.Count == 0 ? "  <plain file import only>" : string.Join(System.Environment.NewLine, GeneratedImportJob.Actions.Cast<Action>().Select(a => "  " + a)));
    }

    /// <summary>
    /// Finds the registry entry whose Id equals the lookup's selection and returns its caption, or
    /// "&lt;internal&gt;" when no entry matches.
    /// </summary>
    private string ResolveMetaFormatCaption()
    {
        var format = ServerConfig.GetInstance().FormatRegistry.Formats.FirstOrDefault(i => i.Id.Equals((System.Guid?)m_leMetaFormat.EditValue ?? null));
        return format != null ? format.Caption : "<internal>";
    }
}
