/*
 * Builds a mail download action, the job or jobs that run it, and an import rule for the
 * downloaded mails through a five-page wizard, and on finish writes that rule to an XML file in
 * the configuration folder. On Load, missing model objects are created, the repository and
 * client-secret lists are filled, and the editors are bound to the model.
 * SynchronizeGeneratedObjects then runs again on nearly every change: state edits, page changes,
 * page commits, and repository, mask or secret choices. It derives job aliases, rule names, the
 * XML import action and the summary from the base name and mode. A connection wrapper is cached
 * per selected repository and published, with the repository and its config, through the shared
 * Ftp4EloConfigDashboard properties until the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWizard;
using Belveza.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.Security;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using ELO=Belveza.Ftp4Elo.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
	/// <summary>
	/// Selects how many jobs are generated: SingleJob names only the export job after the base name
	/// and removes any XMLImportAction from the import job. DownloadAndExportJob gives both jobs
	/// "_export"/"_import" aliases and makes the import job read the export job's path.
	/// </summary>
	public enum MailArchivingWizardMode
	{
		SingleJob,
		DownloadAndExportJob
	}

	/// <summary>
	/// Callers may preset MailAction, the two jobs and the two rules before showing the form; any
	/// left null are created on Load, and all are edited in place.
	/// </summary>
	public class MailArchivingWizard : XtraForm
	{
		/// <summary>
		/// Holds base name, mode and the Azure-credential flag; it is the data source of
		/// wizardStateBindingSource, and each real change re-runs synchronisation through
		/// State_PropertyChanged.
		/// </summary>
		private readonly MailArchivingWizardState m_state = new MailArchivingWizardState();
		private ExchangeDownloadActionControl m_exchangeDownloadActionControl;
		private StructureSettingsControl m_structureSettingsControl;
		private MetaMappingListControl m_metaMappingControl;
		/// <summary>
		/// File name derived from the base name on each synchronisation; null until the first one,
		/// in which case callers fall back to "importrules-mail-import.xml".
		/// </summary>
		private string m_generatedImportRuleFileName;
		private LookUpEdit m_leRepository;
		private ComboBoxEdit m_cmbTargetMask;
		private LookUpEdit m_leClientSecret;
		private LabelControl m_lblRepository;
		private LabelControl m_lblTargetMask;
		private LabelControl m_lblCredential;
		/// <summary>
		/// Connection opened by EnsureWizardIxContext; it belongs to this form and is disposed when
		/// the repository changes or the form closes.
		/// </summary>
		private ELOIXWrapper m_ixWrapper;
		/// <summary>
		/// Repository Id that m_ixWrapper belongs to; compared case-insensitively against the
		/// current selection to decide whether the wrapper can be reused.
		/// </summary>
		private string m_connectedRepositoryId;
		/// <summary>
		/// Repository Id whose form names are in the target-mask list; cleared on repository change
		/// so the next drop-down reloads the names.
		/// </summary>
		private string m_loadedMaskRepositoryId;

		private WizardControl wizardControl1;
		private WelcomeWizardPage welcomeWizardPageSetup;
		private WizardPage wizardPageStructureTree;
		private WizardPage wizardPageKeywording;
		private WizardPage wizardPageOptions;
		private CompletionWizardPage completionWizardPageSummary;
		private PanelControl panelControlSetup;
		private TextEdit txtBaseName;
		private LabelControl lblMode;
		private LabelControl lblDownloaderType;
		private LabelControl lblBaseName;
		private ComboBoxEdit cmbDownloaderType;
		private RadioGroup rgMode;
		private CheckEdit chkAzureCredential;
		private LabelControl lblGeneratedImportJob;
		private LabelControl lblGeneratedImportJobValue;
		private LabelControl lblGeneratedExportRuleValue;
		private LabelControl lblGeneratedExportRule;
		private LabelControl lblGeneratedImportRuleValue;
		private LabelControl lblGeneratedImportRule;
		private LabelControl lblGeneratedExportJobValue;
		private LabelControl lblGeneratedExportJob;
		private MemoEdit memoStructureTree;
		private MemoEdit memoKeywording;
		private PanelControl panelControlOptions;
		private CheckEdit chkPurge;
		private SpinEdit sePurgeDays;
		private LabelControl lblPurgeDays;
		private TextEdit txtPurgeField;
		private LabelControl lblPurgeField;
		private CheckEdit chkPurgeMoveToOtherFolder;
		private CheckEdit chkEmails;
		private CheckEdit chkMetaFilesAttachments;
		private CheckEdit chkMetaFiles;
		private CheckEdit chkAttachments;
		private CheckEdit chkUseNetExporter;
		private CheckEdit chkWriteSignalFiles;
		private CheckEdit chkMakeSubDirs;
		private CheckEdit chkTagMails;
		private CheckEdit chkRecursive;
		private CheckEdit chkExportInline;
		private CheckEdit chkReExport;
		private TextEdit txtExcludeFolderRegEx;
		private LabelControl lblExcludeFolderRegEx;
		private SpinEdit seMaxItems;
		private LabelControl lblMaxItems;
		private MemoEdit memoSummary;
		private BindingSource mailActionBindingSource;
		private BindingSource wizardStateBindingSource;
		private BindingSource exportJobBindingSource;
		private BindingSource importJobBindingSource;
		private BindingSource exportRuleBindingSource;
		private BindingSource importRuleBindingSource;
		private IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first because every later step uses the designer-created
		/// controls; the setup extensions come last because they reposition designer labels.
		/// </summary>
		public MailArchivingWizard()
		{
			InitializeComponent();

			InitializeWizardState();
			BindWizardControls();
			InitializeOptionsPage();
            InitializeSetupExtensions();
        }

		/// <summary>
		/// Bound to the options page and the downloader-type combo; if left null,
		/// EnsureModelObjects creates one with CustomCredential and Emails enabled.
		/// </summary>
		public ExchangeDownloadAction MailAction { get; set; }

		public ImportDir ExportJob { get; set; }

		public ImportDir ImportJob { get; set; }

		public ImportRule ExportRule { get; set; }

		public ImportRule ImportRuleDefinition { get; set; }

		/// <summary>
		/// Forwards to the wizard state; once the window handle exists, assigning a new value
		/// triggers a full synchronisation, which may normalise the value again.
		/// </summary>
		public string BaseName
		{
			get { return m_state.BaseName; }
			set { m_state.BaseName = value; }
		}

		public MailArchivingWizardMode Mode
		{
			get { return m_state.Mode; }
			set { m_state.Mode = value; }
		}

		public bool AzureCredential
		{
			get { return m_state.AzureCredential; }
			set { m_state.AzureCredential = value; }
		}

		private void InitializeWizardState()
		{
			// Synchronisation is wired here and not on binding, so changes typed into the setup
			// page, and values set by code, reach the generated objects.
			m_state.PropertyChanged += State_PropertyChanged;
			Load += MailArchivingWizard_Load;
			FormClosed += MailArchivingWizard_FormClosed;
			wizardControl1.FinishClick += wizardControl1_FinishClick;
		}

		private void BindWizardControls()
		{
			// The designer binds txtBaseName, rgMode and chkAzureCredential to this source, so
			// pointing it at m_state makes those editors write straight into the state.
			wizardStateBindingSource.DataSource = m_state;
		}

		private void InitializeOptionsPage()
		{
			// The designer-built option editors are removed; ExchangeDownloadActionControl edits
			// MailAction instead once UpdateBindings gives it a data source.
			panelControlOptions.Controls.Clear();
			panelControlOptions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

			m_exchangeDownloadActionControl = new ExchangeDownloadActionControl();
			m_exchangeDownloadActionControl.Dock = DockStyle.Fill;
			panelControlOptions.Controls.Add(m_exchangeDownloadActionControl);
		}

        /// <summary>
        /// Adds the repository, target-mask and credential rows to the setup page at fixed
        /// positions, 30 pixels apart from y 227.
        /// </summary>
        private void InitializeSetupExtensions()
        {
            m_lblRepository = new LabelControl
            {
                Location = new System.Drawing.Point(48, 230),
                Text = "Target repository"
            };

            m_leRepository = new LookUpEdit
            {
                Location = new System.Drawing.Point(177, 227),
                Size = new System.Drawing.Size(270, 20)
            };
            // The lookup shows AliasName but its EditValue is the repository Id, which
            // GetSelectedRepository matches as a string.
            m_leRepository.Properties.DisplayMember = "AliasName";
            m_leRepository.Properties.ValueMember = "Id";
            m_leRepository.Properties.NullText = string.Empty;
            // Choosing a repository re-runs synchronisation, which stores the Id on both jobs and
            // drops a connection to a different repository.
            m_leRepository.EditValueChanged += SetupSelectionChanged;

            m_lblTargetMask = new LabelControl
            {
                Location = new System.Drawing.Point(48, 260),
                Text = "Target mask"
            };

            m_cmbTargetMask = new ComboBoxEdit
            {
                Location = new System.Drawing.Point(177, 257),
                Size = new System.Drawing.Size(270, 20)
            };
            m_cmbTargetMask.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            m_cmbTargetMask.EditValueChanged += SetupSelectionChanged;
            // The mask list is filled lazily when the drop-down opens, because reading form names
            // may open a repository connection with a wait dialog.
            m_cmbTargetMask.QueryPopUp += TargetMaskQueryPopUp;

            m_lblCredential = new LabelControl
            {
                Location = new System.Drawing.Point(48, 290),
                Text = "Azure credential"
            };

            m_leClientSecret = new LookUpEdit
            {
                Location = new System.Drawing.Point(177, 287),
                Size = new System.Drawing.Size(270, 20)
            };
            m_leClientSecret.Properties.DisplayMember = "ApplicationId";
            m_leClientSecret.Properties.ValueMember = "Id";
            m_leClientSecret.Properties.NullText = string.Empty;
            m_leClientSecret.Properties.Columns.Add(new LookUpColumnInfo("ApplicationId", "Client-Id", 130));
            m_leClientSecret.Properties.Columns.Add(new LookUpColumnInfo("ApplicationName", "Name", 120));
            // Choosing a secret copies its client and tenant data into MailAction before
            // synchronising.
            m_leClientSecret.EditValueChanged += ClientSecretSelectionChanged;
            // Switching to ModernCredential forces the Azure-credential flag on and locks its
            // checkbox.
            cmbDownloaderType.EditValueChanged += (sender, e) => RefreshAuthenticationUi();

            panelControlSetup.Controls.Add(m_lblRepository);
            panelControlSetup.Controls.Add(m_leRepository);
            panelControlSetup.Controls.Add(m_lblTargetMask);
            panelControlSetup.Controls.Add(m_cmbTargetMask);
            panelControlSetup.Controls.Add(m_lblCredential);
            panelControlSetup.Controls.Add(m_leClientSecret);
            // The checkbox is moved below the repository, mask and credential rows added above,
            // away from its designer position; the generated job and rule names move below it.
            chkAzureCredential.Location = new System.Drawing.Point(48, 320);
            // Each generated-name row moves down 100 pixels, for example the import job row from y
            // 260 to 360, to clear the added rows.
            foreach (Control label in new Control[] { lblGeneratedImportJob, lblGeneratedImportJobValue, lblGeneratedExportJob, lblGeneratedExportJobValue, lblGeneratedImportRule, lblGeneratedImportRuleValue, lblGeneratedExportRule, lblGeneratedExportRuleValue })
                label.Top += 100;
        }

		/// <summary>
		/// Replaces the designer content of the structure-tree and keywording pages with editors
		/// for ImportRuleDefinition; called once from UpdateBindings.
		/// </summary>
		private void InitializeRuleEditors()
		{
			wizardPageStructureTree.Controls.Clear();
			wizardPageKeywording.Controls.Clear();

			m_structureSettingsControl = new StructureSettingsControl();
			m_structureSettingsControl.Dock = DockStyle.Fill;
			wizardPageStructureTree.Controls.Add(m_structureSettingsControl);

			m_metaMappingControl = new MetaMappingListControl();
			m_metaMappingControl.Dock = DockStyle.Fill;
			wizardPageKeywording.Controls.Add(m_metaMappingControl);
		}

		/// <summary>
		/// EnsureModelObjects runs first because LoadRepositoryChoices reads ImportJob.RepositoryID
		/// and the mask entry reads ImportRuleDefinition.DocType.
		/// </summary>
		private void MailArchivingWizard_Load(object sender, EventArgs e)
		{
			EnsureModelObjects();
            LoadRepositoryChoices();
            LoadClientSecretChoices();
            UpdateBindings();
            SynchronizeGeneratedObjects();
		}

		/// <summary>
		/// Called on Load and at the start of every synchronisation, so any model property a caller
		/// has set back to null is recreated with defaults.
		/// </summary>
		private void EnsureModelObjects()
		{
			if (MailAction == null)
			{
				MailAction = new ExchangeDownloadAction();
				MailAction.DownloaderType = O365DownloaderType.CustomCredential;
				MailAction.Emails = true;
			}

			if (ExportJob == null)
				ExportJob = CreateImportJob();

			if (ImportJob == null)
				ImportJob = CreateImportJob();

			if (ExportRule == null)
				ExportRule = new ImportRule();

			if (ImportRuleDefinition == null)
				ImportRuleDefinition = new ImportRule();

			// Reapplied on every call, so DocType and EloFormName are reset to "E-Mail" here and
			// then set to the chosen mask by ApplySelectedMask later in the same synchronisation.
			ApplyMailImportRuleDefaults(ImportRuleDefinition);
			LoadTemplateRuleDefaults(ImportRuleDefinition);

			// A preset export job alias such as "Sales_export" becomes the base name "Sales", so
			// reopening a generated job reproduces its names.
			if (string.IsNullOrWhiteSpace(m_state.BaseName))
			{
				if (!string.IsNullOrWhiteSpace(ExportJob.Alias))
					m_state.BaseName = NormalizeBaseName(ExportJob.Alias);
				else
					m_state.BaseName = "mail_archiving";
			}

			if (MailAction.DownloaderType == O365DownloaderType.Undefined)
				MailAction.DownloaderType = O365DownloaderType.CustomCredential;

			if (string.IsNullOrWhiteSpace(ImportRuleDefinition.DocType))
				ImportRuleDefinition.DocType = "E-Mail";

			if (string.IsNullOrWhiteSpace(ImportRuleDefinition.EloFormName))
				ImportRuleDefinition.EloFormName = "E-Mail";
		}

		/// <summary>
		/// Points each binding source and editor at the current model objects; editors are bound to
		/// the instances present at this moment.
		/// </summary>
		private void UpdateBindings()
		{
			mailActionBindingSource.DataSource = MailAction;
			exportJobBindingSource.DataSource = ExportJob;
			importJobBindingSource.DataSource = ImportJob;
			exportRuleBindingSource.DataSource = ExportRule;
			importRuleBindingSource.DataSource = ImportRuleDefinition;

			m_exchangeDownloadActionControl.DataSource = MailAction;

			// The rule editors are created on first binding, after EnsureModelObjects has given
			// ImportRuleDefinition its meta mappings.
			if (m_structureSettingsControl == null || m_metaMappingControl == null)
				InitializeRuleEditors();

			m_structureSettingsControl.DataSource = ImportRuleDefinition;
			m_metaMappingControl.DataSource = ImportRuleDefinition.MetaMappings;
			m_metaMappingControl.ImportRule = ImportRuleDefinition;
			m_metaMappingControl.MaskName = ImportRuleDefinition.DocType;
            m_cmbTargetMask.EditValue = ImportRuleDefinition.DocType;
            // Setting the secret lookup can raise ClientSecretSelectionChanged, which copies the
            // stored client data into MailAction again.
            m_leClientSecret.EditValue = MailAction.ClientSecretId;
            RefreshAuthenticationUi();
		}

		/// <summary>
		/// Runs for every real state change, including those made by synchronisation itself; the
		/// setters ignore equal values, so the nested pass settles after one round.
		/// </summary>
		private void State_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Before the handle exists, Load has not filled the repository and mask lists, so
			// changes made while the form is being set up are left for Load to apply.
			if (!IsHandleCreated)
				return;

			SynchronizeGeneratedObjects();
			RefreshAuthenticationUi();
		}

        private static ImportDir CreateImportJob()
        {
            return new ImportDir()
            {
                Enabled = true
            };
        }

		/// <summary>
		/// Trims the input and strips any trailing "_import" or "_export" suffixes,
		/// case-insensitively, in a loop; blank input gives "mail_archiving".
		/// </summary>
		private string NormalizeBaseName(string value)
		{
			var result = (value ?? string.Empty).Trim();

			if (string.IsNullOrEmpty(result))
				return "mail_archiving";

			// Repeats so stacked suffixes all go: "Mail_Import_export " becomes "Mail_Import",
			// then "Mail"; "_export" alone becomes an empty string, which page validation rejects.
			while (result.EndsWith("_import", StringComparison.OrdinalIgnoreCase) || result.EndsWith("_export", StringComparison.OrdinalIgnoreCase))
			{
				if (result.EndsWith("_import", StringComparison.OrdinalIgnoreCase))
					result = result.Substring(0, result.Length - "_import".Length);
				else if (result.EndsWith("_export", StringComparison.OrdinalIgnoreCase))
					result = result.Substring(0, result.Length - "_export".Length);
			}

			return result.Trim();
		}

		/// <summary>
		/// Central step rerun after every edit; it rewrites the aliases, descriptions and rule
		/// names of the generated objects from the normalised base name and mode.
		/// </summary>
		private void SynchronizeGeneratedObjects()
		{
			EnsureModelObjects();

			// Writing the normalised name back changes the state only if the name differs, which
			// triggers one nested synchronisation with the stable value.
			var baseName = NormalizeBaseName(m_state.BaseName);
			m_state.BaseName = baseName;

			EnsureActionAssignedToExportJob();
			// This runs before m_generatedImportRuleFileName is set below, so on the first pass
			// the import action gets the fallback file name and the derived one from the next pass
			// or from SaveGeneratedImportRule.
			EnsureImportActionAssignedToImportJob();
			ApplySelectedRepository();
			ApplySelectedMask();

			// With base name "crm", this branch yields jobs "crm_export" and "crm_import", rules
			// with the same names and file "importrules-crm-mail-import.xml".
			if (m_state.Mode == MailArchivingWizardMode.DownloadAndExportJob)
			{
				ExportJob.Alias = baseName + "_export";
				ExportJob.Description = "Download/export job for " + baseName;
				ImportJob.Alias = baseName + "_import";
				ImportJob.Description = "Import job for " + baseName;

				ApplyRuleNames(ExportRule, baseName + "_export");
				ApplyRuleNames(ImportRuleDefinition, baseName + "_import");

				m_generatedImportRuleFileName = "importrules-" + baseName + "-mail-import.xml";
			}
			else
			{
				ExportJob.Alias = baseName;
				ExportJob.Description = "Mail archiving job for " + baseName;

				// In single-job mode an import job alias or import rule name that is already set
				// is kept, and only an empty one receives the "_import" default.
				if (string.IsNullOrWhiteSpace(ImportJob.Alias))
					ImportJob.Alias = baseName + "_import";

				ApplyRuleNames(ExportRule, baseName);

				if (string.IsNullOrWhiteSpace(ImportRuleDefinition.DisplayName))
					ApplyRuleNames(ImportRuleDefinition, baseName + "_import");

				m_generatedImportRuleFileName = "importrules-" + baseName + "-mail-import.xml";
			}

			// Set after ApplyRuleNames so the import rule keeps these field expressions instead of
			// the plain rule name as ShortName.
			ImportRuleDefinition.ShortName = "IsEmpty(Left({Subject},128), '- kein Betreff -')";
			ImportRuleDefinition.XDate = "TryCatch(ParseDate({DateTimeSent}, 'yyyyMMddHHmmss'), NullValue())";

			UpdateModeDependentUi();
			UpdateSummary();
		}

		/// <summary>
		/// If the export job already holds a different ExchangeDownloadAction, MailAction is not
		/// added and the existing action stays in place.
		/// </summary>
		private void EnsureActionAssignedToExportJob()
		{
			if (ExportJob.Actions == null)
				ExportJob.Actions = new ActionCollection();

			if (!ExportJob.Actions.OfType<ExchangeDownloadAction>().Any(a => a == MailAction))
			{
				var existing = ExportJob.Actions.OfType<ExchangeDownloadAction>().FirstOrDefault();
				if (existing == null)
					ExportJob.Actions.Add(MailAction);
			}
		}

		/// <summary>
		/// Adds or updates an XMLImportAction reading "*.xml" from the export job's path in two-job
		/// mode, and removes the first XMLImportAction in single-job mode.
		/// </summary>
		private void EnsureImportActionAssignedToImportJob()
		{
			if (ImportJob.Actions == null)
				ImportJob.Actions = new ActionCollection();

			var importAction = ImportJob.Actions.OfType<XMLImportAction>().FirstOrDefault();

			if (m_state.Mode == MailArchivingWizardMode.DownloadAndExportJob)
			{
				if (importAction == null)
				{
					importAction = new XMLImportAction();
					ImportJob.Actions.Add(importAction);
				}

				importAction.Extensions = "*.xml";
				importAction.ImportDir = ExportJob.Path;
				importAction.ImportRulesFile = m_generatedImportRuleFileName ?? "importrules-mail-import.xml";
			}
			else if (importAction != null)
			{
				ImportJob.Actions.Remove(importAction);
			}
		}

		/// <summary>
		/// Gives one name to the rule's display, short and global names; a null rule is skipped.
		/// </summary>
		private static void ApplyRuleNames(ImportRule rule, string name)
		{
			if (rule == null)
				return;

			rule.DisplayName = name;
			rule.ShortName = name;
			rule.GlobalName = name;
		}

		/// <summary>
		/// Import job and import rule rows are shown only in two-job mode; their values still
		/// update in single-job mode.
		/// </summary>
		private void UpdateModeDependentUi()
		{
			var isDownloadAndExport = m_state.Mode == MailArchivingWizardMode.DownloadAndExportJob;

			lblGeneratedImportJobValue.Text = ImportJob != null ? ImportJob.Alias : "-";
			lblGeneratedExportJobValue.Text = ExportJob != null ? ExportJob.Alias : "-";
			lblGeneratedImportRuleValue.Text = isDownloadAndExport && ImportRuleDefinition != null ? ImportRuleDefinition.DisplayName : "-";
			lblGeneratedExportRuleValue.Text = ExportRule != null ? ExportRule.DisplayName : "-";

			lblGeneratedImportJob.Visible = isDownloadAndExport;
			lblGeneratedImportJobValue.Visible = isDownloadAndExport;
			lblGeneratedImportRule.Visible = isDownloadAndExport;
			lblGeneratedImportRuleValue.Visible = isDownloadAndExport;
		}

		/// <summary>
		/// Rebuilds the read-only summary text from MailAction, the state and the generated names,
		/// showing "-" for missing or blank values.
		/// </summary>
		private void UpdateSummary()
		{
			memoSummary.EditValue =
				"Mail action" + Environment.NewLine +
                "  DownloaderType: " + MailAction.DownloaderType.ToString() + Environment.NewLine +
                "  AzureCredential: " + m_state.AzureCredential.ToString() + Environment.NewLine +
                "  Purge: " + MailAction.Purge.ToString() + Environment.NewLine +
				"  Purge days: " + (MailAction.PurgeMinAgeInDays.HasValue ? MailAction.PurgeMinAgeInDays.Value.ToString() : "-") + Environment.NewLine +
				"  Purge field: " + (string.IsNullOrWhiteSpace(MailAction.PurgeProperty) ? "-" : MailAction.PurgeProperty) + Environment.NewLine +
				Environment.NewLine +
				"Generated objects" + Environment.NewLine +
				"  Export job: " + (ExportJob != null ? ExportJob.Alias : "-") + Environment.NewLine +
				"  Import job: " + (ImportJob != null ? ImportJob.Alias : "-") + Environment.NewLine +
				"  Export rule: " + (ExportRule != null ? ExportRule.DisplayName : "-") + Environment.NewLine +
				"  Import rule: " + (ImportRuleDefinition != null ? ImportRuleDefinition.DisplayName : "-") + Environment.NewLine +
				"  Import rule file: " + (string.IsNullOrWhiteSpace(m_generatedImportRuleFileName) ? "-" : m_generatedImportRuleFileName);
		}

		/// <summary>
		/// Validates the normalised name, so blank input passes as "mail_archiving" while a name
		/// made only of suffixes, such as "_import", is refused.
		/// </summary>
		private void welcomeWizardPageSetup_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			var baseName = NormalizeBaseName(m_state.BaseName);

			if (string.IsNullOrWhiteSpace(baseName))
			{
				e.Valid = false;
				e.ErrorIconType = MessageBoxIcon.Error;
				e.ErrorText = "Please specify a base name for the generated mail archiving job.";
				return;
			}

			e.Valid = true;
		}

		/// <summary>
		/// Leaving the setup page opens, or reuses, the connection to the selected repository
		/// before the rule editor pages are shown.
		/// </summary>
		private void welcomeWizardPageSetup_PageCommit(object sender, EventArgs e)
		{
            EnsureWizardIxContext(true);
			SynchronizeGeneratedObjects();
		}

		private void wizardPageOptions_PageCommit(object sender, EventArgs e)
		{
			SynchronizeGeneratedObjects();
		}

		private void wizardControl1_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
		{
			SynchronizeGeneratedObjects();
		}

        private void SetupSelectionChanged(object sender, EventArgs e)
        {
            SynchronizeGeneratedObjects();
        }

        private void ClientSecretSelectionChanged(object sender, EventArgs e)
        {
            ApplySelectedClientSecret();
            SynchronizeGeneratedObjects();
        }

        /// <summary>
        /// Synchronises and saves the rule file before closing; any exception cancels the finish,
        /// keeps the wizard open and shows the message.
        /// </summary>
        private void wizardControl1_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SynchronizeGeneratedObjects();
                SaveGeneratedImportRule();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                DevExpress.XtraEditors.XtraMessageBox.Show(this, ex.Message, "Mail archiving wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Sets the mail form name and turns off both automatic mapping options, so only the
		/// explicit meta mappings apply.
		/// </summary>
		private void ApplyMailImportRuleDefaults(ImportRule rule)
		{
			if (rule == null)
				return;

			rule.DocType = "E-Mail";
			rule.EloFormName = "E-Mail";
			rule.AutoMapMetaFields = false;
			rule.AutoMapMapFields = false;
		}

        /// <summary>
        /// Preselects the repository matching ImportJob.RepositoryID (compared as strings, ignoring
        /// case), else the default one, else the first; with an empty list nothing is selected.
        /// </summary>
        private void LoadRepositoryChoices()
        {
            var repositories = ServerConfig.GetInstance().Repositories.GetELORepositories(true).OfType<Repository>().ToList();
            m_leRepository.Properties.DataSource = repositories;

            Repository selectedRepository = null;

            if (!string.IsNullOrWhiteSpace(ImportJob.RepositoryID))
                selectedRepository = repositories.FirstOrDefault(i => string.Equals(i.Id.ToString(), ImportJob.RepositoryID, StringComparison.OrdinalIgnoreCase));

            if (selectedRepository == null)
                selectedRepository = repositories.FirstOrDefault(i => i.Default) ?? repositories.FirstOrDefault();

            if (selectedRepository != null)
                m_leRepository.EditValue = selectedRepository.Id;

            EnsureTargetMaskEntry();
        }

        private void LoadClientSecretChoices()
        {
            // The credential store is queried anew on each call; its ClientSecrets list becomes
            // the lookup's rows.
            var credentialStore = (CredentialStoreFile)JsonConfigStore.GetSingleton().Query<CredentialStoreFile>();
            m_leClientSecret.Properties.DataSource = credentialStore.ClientSecrets;
        }

        /// <summary>
        /// Looks up the repository again by the lookup's Id on every call rather than caching the
        /// object, so each call sees the current server configuration.
        /// </summary>
        private Repository GetSelectedRepository()
        {
            if (m_leRepository.EditValue == null)
                return null;

            var selectedRepositoryId = Convert.ToString(m_leRepository.EditValue);

            return ServerConfig.GetInstance().Repositories
                .GetELORepositories(true)
                .OfType<Repository>()
                .FirstOrDefault(i => string.Equals(i.Id.ToString(), selectedRepositoryId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Form names for a repository are read once; later drop-downs for the same repository only
        /// make sure the current mask is listed.
        /// </summary>
        private void LoadTargetMasks(Repository repository)
        {
            // The current edit value wins over the rule's DocType, which wins over "E-Mail", so a
            // chosen mask survives reloads.
            var selectedMask = Convert.ToString(m_cmbTargetMask.EditValue ?? ImportRuleDefinition.DocType ?? "E-Mail");
            var repositoryId = repository != null ? repository.Id.ToString() : null;

            if (string.Equals(m_loadedMaskRepositoryId, repositoryId, StringComparison.OrdinalIgnoreCase) && m_cmbTargetMask.Properties.Items.Count > 0)
            {
                if (!m_cmbTargetMask.Properties.Items.Contains(selectedMask))
                    m_cmbTargetMask.Properties.Items.Add(selectedMask);

                m_cmbTargetMask.EditValue = selectedMask;
                return;
            }

            // "E-Mail" is placed first in every rebuilt list, so the default mask can be chosen
            // even without a connection.
            m_cmbTargetMask.Properties.Items.Clear();
            m_cmbTargetMask.Properties.Items.Add("E-Mail");

            if (repository != null)
            {
                try
                {
                    var ixWrapper = EnsureWizardIxContext(true);

                    if (ixWrapper != null)
                    {
                        var names = ixWrapper.GetKeywordingFormNames(true, true);
                        foreach (string key in names.Keys)
                        {
                            var formName = Convert.ToString(names[key]);
                            if (!m_cmbTargetMask.Properties.Items.Contains(formName))
                                m_cmbTargetMask.Properties.Items.Add(formName);
                        }

                        // The cache Id is recorded only after names were read; if connecting fails
                        // or throws, the next drop-down tries again.
                        m_loadedMaskRepositoryId = repositoryId;
                    }
                }
                catch
                {
                }
            }

            // A mask that the repository no longer lists is still added, so the saved choice is
            // not lost.
            if (!m_cmbTargetMask.Properties.Items.Contains(selectedMask))
                m_cmbTargetMask.Properties.Items.Add(selectedMask);

            m_cmbTargetMask.EditValue = selectedMask;
        }

        /// <summary>
        /// Applies the selected repository to both jobs and publishes it, with its index-server
        /// config, to the dashboard; no selection leaves everything unchanged.
        /// </summary>
        private void ApplySelectedRepository()
        {
            var repository = GetSelectedRepository();

            if (repository == null)
                return;

            var repositoryId = repository.Id.ToString();

            // A different repository makes the open connection and the loaded mask names stale, so
            // both are dropped here.
            if (!string.Equals(m_connectedRepositoryId, repositoryId, StringComparison.OrdinalIgnoreCase))
            {
                DisposeWizardIxWrapper();
                m_loadedMaskRepositoryId = null;
            }

            ExportJob.RepositoryID = repository.Id.ToString();
            ImportJob.RepositoryID = repository.Id.ToString();

            try
            {
                var ixConfig = repository.GetIXConfig(false, null, "FTP4ELOConfig - Mail Wizard", null);

                if (!string.IsNullOrEmpty(repository.FolderMaskId))
                    ixConfig.StructureMaskID = repository.FolderMaskId;

                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["Repository"] = repository;
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"] = ixConfig;
            }
            catch
            {
                // If building the config fails, only the repository is published and any IXConfig
                // entry already in the dashboard stays.
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["Repository"] = repository;
            }

            EnsureTargetMaskEntry();
        }

        /// <summary>
        /// Copies the chosen mask into both the DocType and the form name of the import rule; a
        /// null or blank choice becomes "E-Mail".
        /// </summary>
        private void ApplySelectedMask()
        {
            var maskName = Convert.ToString(m_cmbTargetMask.EditValue ?? "E-Mail");

            if (string.IsNullOrWhiteSpace(maskName))
                maskName = "E-Mail";

            ImportRuleDefinition.DocType = maskName;
            ImportRuleDefinition.EloFormName = maskName;

            if (m_metaMappingControl != null)
                m_metaMappingControl.MaskName = maskName;
        }

        private void ApplySelectedClientSecret()
        {
            // Convert.ToString turns a cleared lookup into an empty Id, which matches no stored
            // secret.
            MailAction.ClientSecretId = Convert.ToString(m_leClientSecret.EditValue);

            var credentialStore = (CredentialStoreFile)JsonConfigStore.GetSingleton().Query<CredentialStoreFile>();
            var secret = credentialStore.ClientSecrets.FirstOrDefault(i => string.Equals(i.Id, MailAction.ClientSecretId, StringComparison.OrdinalIgnoreCase));

            // With no matching secret, the client Id, tenant and secret already in MailAction stay
            // unchanged.
            if (secret == null)
                return;

            MailAction.ClientId = secret.ApplicationId;
            MailAction.TenantId = secret.TenantId;

            // A stored secret that is blank does not overwrite one already set on the action.
            if (!string.IsNullOrWhiteSpace(secret.ClientSecret))
                MailAction.ClientSecret = secret.ClientSecret;
        }

        /// <summary>
        /// ModernCredential turns the Azure-credential flag on and locks it; the secret lookup is
        /// usable whenever that flag is on.
        /// </summary>
        private void RefreshAuthenticationUi()
        {
            var isModern = MailAction != null && MailAction.DownloaderType == O365DownloaderType.ModernCredential;

            if (isModern)
            {
                // Setting the state raises a change that runs synchronisation and this method
                // again; the second pass changes nothing.
                m_state.AzureCredential = true;
                chkAzureCredential.Checked = true;
            }

            chkAzureCredential.Enabled = !isModern;
            m_leClientSecret.Enabled = isModern || m_state.AzureCredential;
        }

        /// <summary>
        /// Seeds a new rule from a template file and the default mail mappings; a rule that already
        /// has mappings, or has no structure tree, is left untouched.
        /// </summary>
        private void LoadTemplateRuleDefaults(ImportRule rule)
        {
            if (rule == null)
                return;

            if (rule.StructureTree == null || rule.MetaMappings.Count > 0)
                return;

            // The template is the first import rules file of the configuration folder whose name
            // holds "hkls".
            var templateDirectory = Ftp4EloGlobals.ConfigPath;
            // No folder or no matching file means only the default mappings are added.
            var templateFile = Directory.Exists(templateDirectory) ? Directory.EnumerateFiles(templateDirectory, "*hkls*.xml", SearchOption.TopDirectoryOnly).FirstOrDefault() : null;
            if (string.IsNullOrWhiteSpace(templateFile) || !File.Exists(templateFile))
            {
                EnsureDefaultMetaMappings(rule);
                return;
            }

            var templateRule = ImportRulesDefFile.FromFile(templateFile).ImportRules.FirstOrDefault();
            if (templateRule == null)
            {
                EnsureDefaultMetaMappings(rule);
                return;
            }

            // The template's tree and mappings are cloned so edits in the wizard never change the
            // loaded template objects.
            rule.StructureTree = CloneStructureTree(templateRule.StructureTree);
            rule.StructuresMode = templateRule.StructuresMode;
            rule.MetaMappings = CloneMetaMappings(templateRule.MetaMappings);
            EnsureDefaultMetaMappings(rule);
        }

        /// <summary>
        /// Fills fourteen mail destination fields with source expressions, without overwriting
        /// sources already set on the rule.
        /// </summary>
        private void EnsureDefaultMetaMappings(ImportRule rule)
        {
            AddOrUpdateMetaMapping(rule, "ELOOUTL1", "{Sender}");
            AddOrUpdateMetaMapping(rule, "ELOOUTL2", "Split({ToRecipients}, '¶')");
            AddOrUpdateMetaMapping(rule, "ELOOUTL3", "{ECMObjectID}");
            AddOrUpdateMetaMapping(rule, "ELOOUTL4", "Left({InternetMessageId},255)");
            AddOrUpdateMetaMapping(rule, "ELOOUTL5", "Left({ConversationId},255)");
            AddOrUpdateMetaMapping(rule, "ELOOUTL6", "{FolderPath}");
            AddOrUpdateMetaMapping(rule, "EWSCLASSNAME", "{ItemClass}");
            AddOrUpdateMetaMapping(rule, "EWSIMPORTANCE", "{Importance}");
            AddOrUpdateMetaMapping(rule, "EWSMAILBOX", "{MailboxAddress}");
            AddOrUpdateMetaMapping(rule, "EWSMESSAGEID", "Left({ItemId}, 255)");
            AddOrUpdateMetaMapping(rule, "ELOOUTLREF", "{References}");
            AddOrUpdateMetaMapping(rule, "EWSCATEGORIES", "{Categories}");
            AddOrUpdateMetaMapping(rule, "EWSSTATUSFLAG", "{FlagStatus}");
            AddOrUpdateMetaMapping(rule, "ELO_FNAME", "Concat(Left({Subject},250), '.eml')");
        }

        /// <summary>
        /// Matches destinations ignoring case; SingleOrDefault throws if the rule holds two
        /// mappings with the same destination.
        /// </summary>
        private static void AddOrUpdateMetaMapping(ImportRule rule, string destination, string source)
        {
            var existing = rule.MetaMappings.SingleOrDefault(i => string.Equals(i.Destination, destination, StringComparison.OrdinalIgnoreCase));
            if (existing == null)
            {
                existing = new MetaMapping
                {
                    Destination = destination
                };

                rule.MetaMappings.Add(existing);
            }

            // Only an empty source is filled, so template or user values take precedence over
            // these defaults.
            if (string.IsNullOrWhiteSpace(existing.Source))
                existing.Source = source;
        }

        /// <summary>
        /// Writes a new rules file containing only a clone of the import rule, replacing a file of
        /// the same name in the configuration folder.
        /// </summary>
        private void SaveGeneratedImportRule()
        {
            var configPath = Ftp4EloGlobals.ConfigPath;
            var generatedFile = Path.Combine(configPath, m_generatedImportRuleFileName ?? "importrules-mail-import.xml");

            var rules = new ImportRulesDefFile();
            rules.ImportRules.Add((ImportRule)ImportRuleDefinition.Clone());
            rules.FileName = generatedFile;
            rules.Save(generatedFile);

            // The action stores the bare file name, not the full path, matching the fallback name
            // format used elsewhere.
            var importAction = ImportJob.Actions.OfType<XMLImportAction>().FirstOrDefault();
            if (importAction != null)
                importAction.ImportRulesFile = Path.GetFileName(generatedFile);
        }

        /// <summary>
        /// Each drop-down opening reloads masks for the current repository, which reuses cached
        /// names if the repository is unchanged.
        /// </summary>
        private void TargetMaskQueryPopUp(object sender, CancelEventArgs e)
        {
            LoadTargetMasks(GetSelectedRepository());
        }

        private void MailArchivingWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            DisposeWizardIxWrapper();
        }

        /// <summary>
        /// Makes sure the list holds at least "E-Mail" and the current mask, without reading names
        /// from the repository.
        /// </summary>
        private void EnsureTargetMaskEntry()
        {
            var selectedMask = Convert.ToString(m_cmbTargetMask.EditValue ?? ImportRuleDefinition.DocType ?? "E-Mail");

            if (m_cmbTargetMask.Properties.Items.Count == 0)
                m_cmbTargetMask.Properties.Items.Add("E-Mail");

            if (!m_cmbTargetMask.Properties.Items.Contains(selectedMask))
                m_cmbTargetMask.Properties.Items.Add(selectedMask);

            m_cmbTargetMask.EditValue = selectedMask;
        }

        /// <summary>
        /// Returns the cached wrapper for the selected repository, or connects through a wait
        /// dialog when interactive is true; on abort or failure, or with no repository, it returns
        /// null.
        /// </summary>
        private ELOIXWrapper EnsureWizardIxContext(bool interactive)
        {
            var repository = GetSelectedRepository();

            if (repository == null)
                return null;

            var repositoryId = repository.Id.ToString();

            // Reuse keeps the dashboard entries pointing at this repository and wrapper without
            // building a new config.
            if (m_ixWrapper != null && string.Equals(m_connectedRepositoryId, repositoryId, StringComparison.OrdinalIgnoreCase))
            {
                UpdateDashboardIxContext(repository, null, m_ixWrapper);
                return m_ixWrapper;
            }

            var ixConfig = repository.GetIXConfig(false, null, "FTP4ELOConfig - Mail Wizard", null);

            if (!string.IsNullOrEmpty(repository.FolderMaskId))
                ixConfig.StructureMaskID = repository.FolderMaskId;

            // Publishing the new config with no wrapper removes any wrapper entry left from
            // another repository.
            UpdateDashboardIxContext(repository, ixConfig, null);

            // Non-interactive callers only get the dashboard prepared; they never trigger a
            // connection.
            if (!interactive)
                return null;

            var action = new ImportRuleListControl.IXConnectAction(ixConfig);

            using (var waitDialog = new WaitDialog(action))
            {
                waitDialog.SetCaption("Connecting to " + ixConfig.IndexServerURL);
                waitDialog.SetDescription("Press ESC to abort");
                waitDialog.ShowDialog();
            }

            // An aborted or failed connection keeps the previous wrapper and repository Id
            // untouched.
            if (action.IXWrapper == null)
                return null;

            // The old wrapper is disposed only once the new connection exists, then replaced.
            DisposeWizardIxWrapper();
            m_ixWrapper = action.IXWrapper;
            m_connectedRepositoryId = repositoryId;
            UpdateDashboardIxContext(repository, ixConfig, m_ixWrapper);
            return m_ixWrapper;
        }

        /// <summary>
        /// Other configuration screens read these dashboard entries; a null config keeps the
        /// previous one, while a null wrapper removes the wrapper entry.
        /// </summary>
        private void UpdateDashboardIxContext(Repository repository, Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration.ELOIXConfig ixConfig, ELOIXWrapper ixWrapper)
        {
            Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["Repository"] = repository;

            if (ixConfig != null)
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"] = ixConfig;

            if (ixWrapper != null)
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXWrapperImportRule"] = ixWrapper;
            else if (Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.ContainsKey("IXWrapperImportRule"))
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove("IXWrapperImportRule");
        }

        /// <summary>
        /// Also clears the connected Id and the dashboard wrapper entry, so no other screen keeps
        /// using a disposed connection.
        /// </summary>
        private void DisposeWizardIxWrapper()
        {
            if (m_ixWrapper != null)
            {
                m_ixWrapper.Dispose();
                m_ixWrapper = null;
            }

            m_connectedRepositoryId = null;

            if (Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.ContainsKey("IXWrapperImportRule"))
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove("IXWrapperImportRule");
        }

        /// <summary>
        /// Deep-copies the tree; each top-level element is cloned with its children and mappings.
        /// </summary>
        private static StructureTree CloneStructureTree(StructureTree source)
        {
            var result = new StructureTree();

            foreach (var element in source)
            {
                result.Add(CloneElement(element));
            }

            return result;
        }

        /// <summary>
        /// Copies the scalar settings, then recursively clones the element's own mappings and every
        /// child element.
        /// </summary>
        private static Element CloneElement(Element source)
        {
            var result = new Element
            {
                BusinessObjectMappingID = source.BusinessObjectMappingID,
                Condition = source.Condition,
                EmptyFolderBehavior = source.EmptyFolderBehavior,
                MaskId = source.MaskId,
                MustExist = source.MustExist,
                ObjectType = source.ObjectType,
                PartialName = source.PartialName,
                SortMode = source.SortMode,
                Type = source.Type,
                Value = source.Value
            };

            result.MetaMappings = CloneMetaMappings(source.MetaMappings);

            foreach (var child in source.Children)
            {
                result.Children.Add(CloneElement(child));
            }

            return result;
        }

        /// <summary>
        /// Creates new MetaMapping objects with the same caption, condition, destination and
        /// source, so the copies can be edited independently.
        /// </summary>
        private static MetaMappingCollection CloneMetaMappings(MetaMappingCollection source)
        {
            var result = new MetaMappingCollection();

            foreach (var item in source)
            {
                result.Add(new MetaMapping
                {
                    Caption = item.Caption,
                    Condition = item.Condition,
                    Destination = item.Destination,
                    Source = item.Source
                });
            }

            return result;
        }

		/// <summary>
		/// Disposes the designer container, which owns the six binding sources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: five pages, the setup editors bound to wizardStateBindingSource and the
		/// downloader combo bound to mailActionBindingSource.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			wizardControl1 = new WizardControl();
			welcomeWizardPageSetup = new WelcomeWizardPage();
			panelControlSetup = new PanelControl();
			lblGeneratedExportRuleValue = new LabelControl();
			lblGeneratedExportRule = new LabelControl();
			lblGeneratedImportRuleValue = new LabelControl();
			lblGeneratedImportRule = new LabelControl();
			lblGeneratedExportJobValue = new LabelControl();
			lblGeneratedExportJob = new LabelControl();
			lblGeneratedImportJobValue = new LabelControl();
			lblGeneratedImportJob = new LabelControl();
			chkAzureCredential = new CheckEdit();
			rgMode = new RadioGroup();
			cmbDownloaderType = new ComboBoxEdit();
			txtBaseName = new TextEdit();
			lblMode = new LabelControl();
			lblDownloaderType = new LabelControl();
			lblBaseName = new LabelControl();
			wizardPageStructureTree = new WizardPage();
			memoStructureTree = new MemoEdit();
			wizardPageKeywording = new WizardPage();
			memoKeywording = new MemoEdit();
			wizardPageOptions = new WizardPage();
			panelControlOptions = new PanelControl();
			seMaxItems = new SpinEdit();
			lblMaxItems = new LabelControl();
			txtExcludeFolderRegEx = new TextEdit();
			lblExcludeFolderRegEx = new LabelControl();
			chkUseNetExporter = new CheckEdit();
			chkWriteSignalFiles = new CheckEdit();
			chkMakeSubDirs = new CheckEdit();
			chkTagMails = new CheckEdit();
			chkRecursive = new CheckEdit();
			chkExportInline = new CheckEdit();
			chkReExport = new CheckEdit();
			chkMetaFilesAttachments = new CheckEdit();
			chkMetaFiles = new CheckEdit();
			chkAttachments = new CheckEdit();
			chkEmails = new CheckEdit();
			chkPurgeMoveToOtherFolder = new CheckEdit();
			txtPurgeField = new TextEdit();
			lblPurgeField = new LabelControl();
			sePurgeDays = new SpinEdit();
			lblPurgeDays = new LabelControl();
			chkPurge = new CheckEdit();
			completionWizardPageSummary = new CompletionWizardPage();
			memoSummary = new MemoEdit();
			mailActionBindingSource = new BindingSource(components);
			wizardStateBindingSource = new BindingSource(components);
			exportJobBindingSource = new BindingSource(components);
			importJobBindingSource = new BindingSource(components);
			exportRuleBindingSource = new BindingSource(components);
			importRuleBindingSource = new BindingSource(components);
			((ISupportInitialize)wizardControl1).BeginInit();
			wizardControl1.SuspendLayout();
			welcomeWizardPageSetup.SuspendLayout();
			((ISupportInitialize)panelControlSetup).BeginInit();
			panelControlSetup.SuspendLayout();
			((ISupportInitialize)chkAzureCredential.Properties).BeginInit();
			((ISupportInitialize)rgMode.Properties).BeginInit();
			((ISupportInitialize)cmbDownloaderType.Properties).BeginInit();
			((ISupportInitialize)txtBaseName.Properties).BeginInit();
			wizardPageStructureTree.SuspendLayout();
			((ISupportInitialize)memoStructureTree.Properties).BeginInit();
			wizardPageKeywording.SuspendLayout();
			((ISupportInitialize)memoKeywording.Properties).BeginInit();
			wizardPageOptions.SuspendLayout();
			((ISupportInitialize)panelControlOptions).BeginInit();
			panelControlOptions.SuspendLayout();
			((ISupportInitialize)seMaxItems.Properties).BeginInit();
			((ISupportInitialize)txtExcludeFolderRegEx.Properties).BeginInit();
			((ISupportInitialize)chkUseNetExporter.Properties).BeginInit();
			((ISupportInitialize)chkWriteSignalFiles.Properties).BeginInit();
			((ISupportInitialize)chkMakeSubDirs.Properties).BeginInit();
			((ISupportInitialize)chkTagMails.Properties).BeginInit();
			((ISupportInitialize)chkRecursive.Properties).BeginInit();
			((ISupportInitialize)chkExportInline.Properties).BeginInit();
			((ISupportInitialize)chkReExport.Properties).BeginInit();
			((ISupportInitialize)chkMetaFilesAttachments.Properties).BeginInit();
			((ISupportInitialize)chkMetaFiles.Properties).BeginInit();
			((ISupportInitialize)chkAttachments.Properties).BeginInit();
			((ISupportInitialize)chkEmails.Properties).BeginInit();
			((ISupportInitialize)chkPurgeMoveToOtherFolder.Properties).BeginInit();
			((ISupportInitialize)txtPurgeField.Properties).BeginInit();
			((ISupportInitialize)sePurgeDays.Properties).BeginInit();
			((ISupportInitialize)chkPurge.Properties).BeginInit();
			completionWizardPageSummary.SuspendLayout();
			((ISupportInitialize)memoSummary.Properties).BeginInit();
			((ISupportInitialize)mailActionBindingSource).BeginInit();
			((ISupportInitialize)wizardStateBindingSource).BeginInit();
			((ISupportInitialize)exportJobBindingSource).BeginInit();
			((ISupportInitialize)importJobBindingSource).BeginInit();
			((ISupportInitialize)exportRuleBindingSource).BeginInit();
			((ISupportInitialize)importRuleBindingSource).BeginInit();
			SuspendLayout();
			// 
			// wizardControl1
			// 
			wizardControl1.Controls.Add(welcomeWizardPageSetup);
			wizardControl1.Controls.Add(wizardPageStructureTree);
			wizardControl1.Controls.Add(wizardPageKeywording);
			wizardControl1.Controls.Add(wizardPageOptions);
			wizardControl1.Controls.Add(completionWizardPageSummary);
			wizardControl1.Dock = DockStyle.Fill;
			wizardControl1.Location = new System.Drawing.Point(0, 0);
			wizardControl1.Name = "wizardControl1";
			wizardControl1.Pages.AddRange(new BaseWizardPage[] { welcomeWizardPageSetup, wizardPageStructureTree, wizardPageKeywording, wizardPageOptions, completionWizardPageSummary });
			wizardControl1.Size = new System.Drawing.Size(840, 620);
			wizardControl1.WizardStyle = WizardStyle.WizardAero;
			wizardControl1.SelectedPageChanged += wizardControl1_SelectedPageChanged;
			// 
			// welcomeWizardPageSetup
			// 
			welcomeWizardPageSetup.Controls.Add(panelControlSetup);
			welcomeWizardPageSetup.Name = "welcomeWizardPageSetup";
			welcomeWizardPageSetup.Size = new System.Drawing.Size(780, 452);
			welcomeWizardPageSetup.Text = "Mail Archiving Setup";
			welcomeWizardPageSetup.PageCommit += welcomeWizardPageSetup_PageCommit;
			welcomeWizardPageSetup.PageValidating += welcomeWizardPageSetup_PageValidating;
			// 
			// panelControlSetup
			// 
			panelControlSetup.Controls.Add(lblGeneratedExportRuleValue);
			panelControlSetup.Controls.Add(lblGeneratedExportRule);
			panelControlSetup.Controls.Add(lblGeneratedImportRuleValue);
			panelControlSetup.Controls.Add(lblGeneratedImportRule);
			panelControlSetup.Controls.Add(lblGeneratedExportJobValue);
			panelControlSetup.Controls.Add(lblGeneratedExportJob);
			panelControlSetup.Controls.Add(lblGeneratedImportJobValue);
			panelControlSetup.Controls.Add(lblGeneratedImportJob);
			panelControlSetup.Controls.Add(chkAzureCredential);
			panelControlSetup.Controls.Add(rgMode);
			panelControlSetup.Controls.Add(cmbDownloaderType);
			panelControlSetup.Controls.Add(txtBaseName);
			panelControlSetup.Controls.Add(lblMode);
			panelControlSetup.Controls.Add(lblDownloaderType);
			panelControlSetup.Controls.Add(lblBaseName);
			panelControlSetup.Dock = DockStyle.Fill;
			panelControlSetup.Location = new System.Drawing.Point(0, 0);
			panelControlSetup.Name = "panelControlSetup";
			panelControlSetup.Size = new System.Drawing.Size(780, 452);
			panelControlSetup.TabIndex = 0;
			// 
			// lblGeneratedExportRuleValue
			// 
			lblGeneratedExportRuleValue.Location = new System.Drawing.Point(177, 341);
			lblGeneratedExportRuleValue.Name = "lblGeneratedExportRuleValue";
			lblGeneratedExportRuleValue.Size = new System.Drawing.Size(4, 13);
			lblGeneratedExportRuleValue.TabIndex = 14;
			lblGeneratedExportRuleValue.Text = "-";
			// 
			// lblGeneratedExportRule
			// 
			lblGeneratedExportRule.Location = new System.Drawing.Point(51, 341);
			lblGeneratedExportRule.Name = "lblGeneratedExportRule";
			lblGeneratedExportRule.Size = new System.Drawing.Size(101, 13);
			lblGeneratedExportRule.TabIndex = 13;
			lblGeneratedExportRule.Text = "Generated export rule";
			// 
			// lblGeneratedImportRuleValue
			// 
			lblGeneratedImportRuleValue.Location = new System.Drawing.Point(177, 314);
			lblGeneratedImportRuleValue.Name = "lblGeneratedImportRuleValue";
			lblGeneratedImportRuleValue.Size = new System.Drawing.Size(4, 13);
			lblGeneratedImportRuleValue.TabIndex = 12;
			lblGeneratedImportRuleValue.Text = "-";
			// 
			// lblGeneratedImportRule
			// 
			lblGeneratedImportRule.Location = new System.Drawing.Point(51, 314);
			lblGeneratedImportRule.Name = "lblGeneratedImportRule";
			lblGeneratedImportRule.Size = new System.Drawing.Size(99, 13);
			lblGeneratedImportRule.TabIndex = 11;
			lblGeneratedImportRule.Text = "Generated import rule";
			// 
			// lblGeneratedExportJobValue
			// 
			lblGeneratedExportJobValue.Location = new System.Drawing.Point(177, 287);
			lblGeneratedExportJobValue.Name = "lblGeneratedExportJobValue";
			lblGeneratedExportJobValue.Size = new System.Drawing.Size(4, 13);
			lblGeneratedExportJobValue.TabIndex = 10;
			lblGeneratedExportJobValue.Text = "-";
			// 
			// lblGeneratedExportJob
			// 
			lblGeneratedExportJob.Location = new System.Drawing.Point(51, 287);
			lblGeneratedExportJob.Name = "lblGeneratedExportJob";
			lblGeneratedExportJob.Size = new System.Drawing.Size(98, 13);
			lblGeneratedExportJob.TabIndex = 9;
			lblGeneratedExportJob.Text = "Generated export job";
			// 
			// lblGeneratedImportJobValue
			// 
			lblGeneratedImportJobValue.Location = new System.Drawing.Point(177, 260);
			lblGeneratedImportJobValue.Name = "lblGeneratedImportJobValue";
			lblGeneratedImportJobValue.Size = new System.Drawing.Size(4, 13);
			lblGeneratedImportJobValue.TabIndex = 8;
			lblGeneratedImportJobValue.Text = "-";
			// 
			// lblGeneratedImportJob
			// 
			lblGeneratedImportJob.Location = new System.Drawing.Point(51, 260);
			lblGeneratedImportJob.Name = "lblGeneratedImportJob";
			lblGeneratedImportJob.Size = new System.Drawing.Size(96, 13);
			lblGeneratedImportJob.TabIndex = 7;
			lblGeneratedImportJob.Text = "Generated import job";
			// 
			// chkAzureCredential
			// 
			chkAzureCredential.DataBindings.Add(new Binding("EditValue", wizardStateBindingSource, "AzureCredential", true, DataSourceUpdateMode.OnPropertyChanged));
			chkAzureCredential.Location = new System.Drawing.Point(48, 201);
			chkAzureCredential.Name = "chkAzureCredential";
			chkAzureCredential.Properties.Caption = "Use AzureCredential based authentication";
			chkAzureCredential.Size = new System.Drawing.Size(311, 19);
			chkAzureCredential.TabIndex = 6;
			// 
			// rgMode
			// 
			rgMode.DataBindings.Add(new Binding("EditValue", wizardStateBindingSource, "Mode", true, DataSourceUpdateMode.OnPropertyChanged));
			rgMode.Location = new System.Drawing.Point(177, 96);
			rgMode.Name = "rgMode";
			rgMode.Properties.Items.AddRange(new RadioGroupItem[] {
				new RadioGroupItem(MailArchivingWizardMode.SingleJob, "SingleJob"),
				new RadioGroupItem(MailArchivingWizardMode.DownloadAndExportJob, "DownloadAndExportJob")});
			rgMode.Size = new System.Drawing.Size(270, 79);
			rgMode.TabIndex = 5;
			// 
			// cmbDownloaderType
			// 
			cmbDownloaderType.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "DownloaderType", true, DataSourceUpdateMode.OnPropertyChanged));
			cmbDownloaderType.Location = new System.Drawing.Point(177, 56);
			cmbDownloaderType.Name = "cmbDownloaderType";
			cmbDownloaderType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			cmbDownloaderType.Properties.Items.AddRange(new object[] {
				O365DownloaderType.Undefined,
				O365DownloaderType.ModernCredential,
				O365DownloaderType.CustomCredential});
			cmbDownloaderType.Size = new System.Drawing.Size(270, 20);
			cmbDownloaderType.TabIndex = 4;
			// 
			// txtBaseName
			// 
			txtBaseName.DataBindings.Add(new Binding("EditValue", wizardStateBindingSource, "BaseName", true, DataSourceUpdateMode.OnPropertyChanged));
			txtBaseName.Location = new System.Drawing.Point(177, 22);
			txtBaseName.Name = "txtBaseName";
			txtBaseName.Size = new System.Drawing.Size(270, 20);
			txtBaseName.TabIndex = 3;
			// 
			// lblMode
			// 
			lblMode.Location = new System.Drawing.Point(48, 99);
			lblMode.Name = "lblMode";
			lblMode.Size = new System.Drawing.Size(26, 13);
			lblMode.TabIndex = 2;
			lblMode.Text = "Mode";
			// 
			// lblDownloaderType
			// 
			lblDownloaderType.Location = new System.Drawing.Point(48, 59);
			lblDownloaderType.Name = "lblDownloaderType";
			lblDownloaderType.Size = new System.Drawing.Size(79, 13);
			lblDownloaderType.TabIndex = 1;
			lblDownloaderType.Text = "DownloaderType";
			// 
			// lblBaseName
			// 
			lblBaseName.Location = new System.Drawing.Point(48, 25);
			lblBaseName.Name = "lblBaseName";
			lblBaseName.Size = new System.Drawing.Size(81, 13);
			lblBaseName.TabIndex = 0;
			lblBaseName.Text = "(Base)Name of job";
			// 
			// wizardPageStructureTree
			// 
			wizardPageStructureTree.Controls.Add(memoStructureTree);
			wizardPageStructureTree.Name = "wizardPageStructureTree";
			wizardPageStructureTree.Size = new System.Drawing.Size(780, 452);
			wizardPageStructureTree.Text = "Import Rule Structure Tree";
			// 
			// memoStructureTree
			// 
			memoStructureTree.Dock = DockStyle.Fill;
			memoStructureTree.EditValue = "Blank page placeholder for the import rule structure tree.\r\n\r\nThis page will later host the structure tree editor for the generated import rule.";
			memoStructureTree.Location = new System.Drawing.Point(0, 0);
			memoStructureTree.Name = "memoStructureTree";
			memoStructureTree.Properties.ReadOnly = true;
			memoStructureTree.Size = new System.Drawing.Size(780, 452);
			memoStructureTree.TabIndex = 0;
			// 
			// wizardPageKeywording
			// 
			wizardPageKeywording.Controls.Add(memoKeywording);
			wizardPageKeywording.Name = "wizardPageKeywording";
			wizardPageKeywording.Size = new System.Drawing.Size(780, 452);
			wizardPageKeywording.Text = "Import Rule Keywording";
			// 
			// memoKeywording
			// 
			memoKeywording.Dock = DockStyle.Fill;
			memoKeywording.EditValue = "Blank page placeholder for import rule keywording mapping.\r\n\r\nThis page will later host the keywording mapping UI for the generated import rule.";
			memoKeywording.Location = new System.Drawing.Point(0, 0);
			memoKeywording.Name = "memoKeywording";
			memoKeywording.Properties.ReadOnly = true;
			memoKeywording.Size = new System.Drawing.Size(780, 452);
			memoKeywording.TabIndex = 0;
			// 
			// wizardPageOptions
			// 
			wizardPageOptions.Controls.Add(panelControlOptions);
			wizardPageOptions.Name = "wizardPageOptions";
			wizardPageOptions.Size = new System.Drawing.Size(780, 452);
			wizardPageOptions.Text = "Mail Archiving Options";
			wizardPageOptions.PageCommit += wizardPageOptions_PageCommit;
			// 
			// panelControlOptions
			// 
			panelControlOptions.Controls.Add(seMaxItems);
			panelControlOptions.Controls.Add(lblMaxItems);
			panelControlOptions.Controls.Add(txtExcludeFolderRegEx);
			panelControlOptions.Controls.Add(lblExcludeFolderRegEx);
			panelControlOptions.Controls.Add(chkUseNetExporter);
			panelControlOptions.Controls.Add(chkWriteSignalFiles);
			panelControlOptions.Controls.Add(chkMakeSubDirs);
			panelControlOptions.Controls.Add(chkTagMails);
			panelControlOptions.Controls.Add(chkRecursive);
			panelControlOptions.Controls.Add(chkExportInline);
			panelControlOptions.Controls.Add(chkReExport);
			panelControlOptions.Controls.Add(chkMetaFilesAttachments);
			panelControlOptions.Controls.Add(chkMetaFiles);
			panelControlOptions.Controls.Add(chkAttachments);
			panelControlOptions.Controls.Add(chkEmails);
			panelControlOptions.Controls.Add(chkPurgeMoveToOtherFolder);
			panelControlOptions.Controls.Add(txtPurgeField);
			panelControlOptions.Controls.Add(lblPurgeField);
			panelControlOptions.Controls.Add(sePurgeDays);
			panelControlOptions.Controls.Add(lblPurgeDays);
			panelControlOptions.Controls.Add(chkPurge);
			panelControlOptions.Dock = DockStyle.Fill;
			panelControlOptions.Location = new System.Drawing.Point(0, 0);
			panelControlOptions.Name = "panelControlOptions";
			panelControlOptions.Size = new System.Drawing.Size(780, 452);
			panelControlOptions.TabIndex = 0;
			// 
			// seMaxItems
			// 
			seMaxItems.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "MaxItems", true, DataSourceUpdateMode.OnPropertyChanged));
			seMaxItems.Location = new System.Drawing.Point(164, 400);
			seMaxItems.Name = "seMaxItems";
			seMaxItems.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			seMaxItems.Properties.IsFloatValue = false;
			seMaxItems.Properties.MaskSettings.Set("mask", "N00");
			seMaxItems.Size = new System.Drawing.Size(120, 20);
			seMaxItems.TabIndex = 20;
			// 
			// lblMaxItems
			// 
			lblMaxItems.Location = new System.Drawing.Point(42, 403);
			lblMaxItems.Name = "lblMaxItems";
			lblMaxItems.Size = new System.Drawing.Size(42, 13);
			lblMaxItems.TabIndex = 19;
			lblMaxItems.Text = "MaxItems";
			// 
			// txtExcludeFolderRegEx
			// 
			txtExcludeFolderRegEx.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "ExcludeFolderRegEx", true, DataSourceUpdateMode.OnPropertyChanged));
			txtExcludeFolderRegEx.Location = new System.Drawing.Point(164, 366);
			txtExcludeFolderRegEx.Name = "txtExcludeFolderRegEx";
			txtExcludeFolderRegEx.Size = new System.Drawing.Size(497, 20);
			txtExcludeFolderRegEx.TabIndex = 18;
			// 
			// lblExcludeFolderRegEx
			// 
			lblExcludeFolderRegEx.Location = new System.Drawing.Point(42, 369);
			lblExcludeFolderRegEx.Name = "lblExcludeFolderRegEx";
			lblExcludeFolderRegEx.Size = new System.Drawing.Size(102, 13);
			lblExcludeFolderRegEx.TabIndex = 17;
			lblExcludeFolderRegEx.Text = "ExcludeFolderRegEx";
			// 
			// chkUseNetExporter
			// 
			chkUseNetExporter.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "UseNetExporter", true, DataSourceUpdateMode.OnPropertyChanged));
			chkUseNetExporter.Location = new System.Drawing.Point(393, 320);
			chkUseNetExporter.Name = "chkUseNetExporter";
			chkUseNetExporter.Properties.Caption = "Use .NET exporter";
			chkUseNetExporter.Size = new System.Drawing.Size(125, 19);
			chkUseNetExporter.TabIndex = 16;
			// 
			// chkWriteSignalFiles
			// 
			chkWriteSignalFiles.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "WriteSignalFiles", true, DataSourceUpdateMode.OnPropertyChanged));
			chkWriteSignalFiles.Location = new System.Drawing.Point(393, 284);
			chkWriteSignalFiles.Name = "chkWriteSignalFiles";
			chkWriteSignalFiles.Properties.Caption = "Write signal files";
			chkWriteSignalFiles.Size = new System.Drawing.Size(125, 19);
			chkWriteSignalFiles.TabIndex = 15;
			// 
			// chkMakeSubDirs
			// 
			chkMakeSubDirs.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "MakeSubDirs", true, DataSourceUpdateMode.OnPropertyChanged));
			chkMakeSubDirs.Location = new System.Drawing.Point(393, 248);
			chkMakeSubDirs.Name = "chkMakeSubDirs";
			chkMakeSubDirs.Properties.Caption = "Make sub directories";
			chkMakeSubDirs.Size = new System.Drawing.Size(151, 19);
			chkMakeSubDirs.TabIndex = 14;
			// 
			// chkTagMails
			// 
			chkTagMails.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "TagMails", true, DataSourceUpdateMode.OnPropertyChanged));
			chkTagMails.Location = new System.Drawing.Point(393, 212);
			chkTagMails.Name = "chkTagMails";
			chkTagMails.Properties.Caption = "Tag mails";
			chkTagMails.Size = new System.Drawing.Size(97, 19);
			chkTagMails.TabIndex = 13;
			// 
			// chkRecursive
			// 
			chkRecursive.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "Recursive", true, DataSourceUpdateMode.OnPropertyChanged));
			chkRecursive.Location = new System.Drawing.Point(393, 176);
			chkRecursive.Name = "chkRecursive";
			chkRecursive.Properties.Caption = "Recursive";
			chkRecursive.Size = new System.Drawing.Size(97, 19);
			chkRecursive.TabIndex = 12;
			// 
			// chkExportInline
			// 
			chkExportInline.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "ExportInline", true, DataSourceUpdateMode.OnPropertyChanged));
			chkExportInline.Location = new System.Drawing.Point(393, 140);
			chkExportInline.Name = "chkExportInline";
			chkExportInline.Properties.Caption = "Export inline content";
			chkExportInline.Size = new System.Drawing.Size(131, 19);
			chkExportInline.TabIndex = 11;
			// 
			// chkReExport
			// 
			chkReExport.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "ReExport", true, DataSourceUpdateMode.OnPropertyChanged));
			chkReExport.Location = new System.Drawing.Point(393, 104);
			chkReExport.Name = "chkReExport";
			chkReExport.Properties.Caption = "Re-export";
			chkReExport.Size = new System.Drawing.Size(97, 19);
			chkReExport.TabIndex = 10;
			// 
			// chkMetaFilesAttachments
			// 
			chkMetaFilesAttachments.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "MetaFilesAttachments", true, DataSourceUpdateMode.OnPropertyChanged));
			chkMetaFilesAttachments.Location = new System.Drawing.Point(42, 320);
			chkMetaFilesAttachments.Name = "chkMetaFilesAttachments";
			chkMetaFilesAttachments.Properties.Caption = "Write attachment meta files";
			chkMetaFilesAttachments.Size = new System.Drawing.Size(178, 19);
			chkMetaFilesAttachments.TabIndex = 9;
			// 
			// chkMetaFiles
			// 
			chkMetaFiles.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "MetaFiles", true, DataSourceUpdateMode.OnPropertyChanged));
			chkMetaFiles.Location = new System.Drawing.Point(42, 284);
			chkMetaFiles.Name = "chkMetaFiles";
			chkMetaFiles.Properties.Caption = "Write meta files";
			chkMetaFiles.Size = new System.Drawing.Size(113, 19);
			chkMetaFiles.TabIndex = 8;
			// 
			// chkAttachments
			// 
			chkAttachments.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "Attachments", true, DataSourceUpdateMode.OnPropertyChanged));
			chkAttachments.Location = new System.Drawing.Point(42, 248);
			chkAttachments.Name = "chkAttachments";
			chkAttachments.Properties.Caption = "Download attachments";
			chkAttachments.Size = new System.Drawing.Size(146, 19);
			chkAttachments.TabIndex = 7;
			// 
			// chkEmails
			// 
			chkEmails.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "Emails", true, DataSourceUpdateMode.OnPropertyChanged));
			chkEmails.Location = new System.Drawing.Point(42, 212);
			chkEmails.Name = "chkEmails";
			chkEmails.Properties.Caption = "Download e-mails";
			chkEmails.Size = new System.Drawing.Size(118, 19);
			chkEmails.TabIndex = 6;
			// 
			// chkPurgeMoveToOtherFolder
			// 
			chkPurgeMoveToOtherFolder.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "PurgeMoveToOtherFolder", true, DataSourceUpdateMode.OnPropertyChanged));
			chkPurgeMoveToOtherFolder.Location = new System.Drawing.Point(42, 176);
			chkPurgeMoveToOtherFolder.Name = "chkPurgeMoveToOtherFolder";
			chkPurgeMoveToOtherFolder.Properties.Caption = "Purge by moving to another folder";
			chkPurgeMoveToOtherFolder.Size = new System.Drawing.Size(214, 19);
			chkPurgeMoveToOtherFolder.TabIndex = 5;
			// 
			// txtPurgeField
			// 
			txtPurgeField.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "PurgeProperty", true, DataSourceUpdateMode.OnPropertyChanged));
			txtPurgeField.Location = new System.Drawing.Point(164, 100);
			txtPurgeField.Name = "txtPurgeField";
			txtPurgeField.Size = new System.Drawing.Size(233, 20);
			txtPurgeField.TabIndex = 4;
			// 
			// lblPurgeField
			// 
			lblPurgeField.Location = new System.Drawing.Point(42, 103);
			lblPurgeField.Name = "lblPurgeField";
			lblPurgeField.Size = new System.Drawing.Size(55, 13);
			lblPurgeField.TabIndex = 3;
			lblPurgeField.Text = "Purge field";
			// 
			// sePurgeDays
			// 
			sePurgeDays.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "PurgeMinAgeInDays", true, DataSourceUpdateMode.OnPropertyChanged));
			sePurgeDays.Location = new System.Drawing.Point(164, 64);
			sePurgeDays.Name = "sePurgeDays";
			sePurgeDays.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			sePurgeDays.Properties.IsFloatValue = false;
			sePurgeDays.Properties.MaskSettings.Set("mask", "N00");
			sePurgeDays.Size = new System.Drawing.Size(120, 20);
			sePurgeDays.TabIndex = 2;
			// 
			// lblPurgeDays
			// 
			lblPurgeDays.Location = new System.Drawing.Point(42, 67);
			lblPurgeDays.Name = "lblPurgeDays";
			lblPurgeDays.Size = new System.Drawing.Size(108, 13);
			lblPurgeDays.TabIndex = 1;
			lblPurgeDays.Text = "Purge min age in days";
			// 
			// chkPurge
			// 
			chkPurge.DataBindings.Add(new Binding("EditValue", mailActionBindingSource, "Purge", true, DataSourceUpdateMode.OnPropertyChanged));
			chkPurge.Location = new System.Drawing.Point(42, 28);
			chkPurge.Name = "chkPurge";
			chkPurge.Properties.Caption = "Enable purge handling";
			chkPurge.Size = new System.Drawing.Size(150, 19);
			chkPurge.TabIndex = 0;
			// 
			// completionWizardPageSummary
			// 
			completionWizardPageSummary.Controls.Add(memoSummary);
			completionWizardPageSummary.Name = "completionWizardPageSummary";
			completionWizardPageSummary.Size = new System.Drawing.Size(780, 452);
			completionWizardPageSummary.Text = "Summary";
			// 
			// memoSummary
			// 
			memoSummary.Dock = DockStyle.Fill;
			memoSummary.Location = new System.Drawing.Point(0, 0);
			memoSummary.Name = "memoSummary";
			memoSummary.Properties.ReadOnly = true;
			memoSummary.Size = new System.Drawing.Size(780, 452);
			memoSummary.TabIndex = 0;
			// 
			// binding sources
			// 
			mailActionBindingSource.DataSource = typeof(ExchangeDownloadAction);
			exportJobBindingSource.DataSource = typeof(ImportDir);
			importJobBindingSource.DataSource = typeof(ImportDir);
			exportRuleBindingSource.DataSource = typeof(ImportRule);
			importRuleBindingSource.DataSource = typeof(ImportRule);
			// 
			// MailArchivingWizard
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(840, 620);
			Controls.Add(wizardControl1);
			MinimizeBox = false;
			Name = "MailArchivingWizard";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Mail Archiving Wizard";
			((ISupportInitialize)wizardControl1).EndInit();
			wizardControl1.ResumeLayout(false);
			welcomeWizardPageSetup.ResumeLayout(false);
			((ISupportInitialize)panelControlSetup).EndInit();
			panelControlSetup.ResumeLayout(false);
			panelControlSetup.PerformLayout();
			((ISupportInitialize)chkAzureCredential.Properties).EndInit();
			((ISupportInitialize)rgMode.Properties).EndInit();
			((ISupportInitialize)cmbDownloaderType.Properties).EndInit();
			((ISupportInitialize)txtBaseName.Properties).EndInit();
			wizardPageStructureTree.ResumeLayout(false);
			((ISupportInitialize)memoStructureTree.Properties).EndInit();
			wizardPageKeywording.ResumeLayout(false);
			((ISupportInitialize)memoKeywording.Properties).EndInit();
			wizardPageOptions.ResumeLayout(false);
			((ISupportInitialize)panelControlOptions).EndInit();
			panelControlOptions.ResumeLayout(false);
			panelControlOptions.PerformLayout();
			((ISupportInitialize)seMaxItems.Properties).EndInit();
			((ISupportInitialize)txtExcludeFolderRegEx.Properties).EndInit();
			((ISupportInitialize)chkUseNetExporter.Properties).EndInit();
			((ISupportInitialize)chkWriteSignalFiles.Properties).EndInit();
			((ISupportInitialize)chkMakeSubDirs.Properties).EndInit();
			((ISupportInitialize)chkTagMails.Properties).EndInit();
			((ISupportInitialize)chkRecursive.Properties).EndInit();
			((ISupportInitialize)chkExportInline.Properties).EndInit();
			((ISupportInitialize)chkReExport.Properties).EndInit();
			((ISupportInitialize)chkMetaFilesAttachments.Properties).EndInit();
			((ISupportInitialize)chkMetaFiles.Properties).EndInit();
			((ISupportInitialize)chkAttachments.Properties).EndInit();
			((ISupportInitialize)chkEmails.Properties).EndInit();
			((ISupportInitialize)chkPurgeMoveToOtherFolder.Properties).EndInit();
			((ISupportInitialize)txtPurgeField.Properties).EndInit();
			((ISupportInitialize)sePurgeDays.Properties).EndInit();
			((ISupportInitialize)chkPurge.Properties).EndInit();
			completionWizardPageSummary.ResumeLayout(false);
			((ISupportInitialize)memoSummary.Properties).EndInit();
			((ISupportInitialize)mailActionBindingSource).EndInit();
			((ISupportInitialize)wizardStateBindingSource).EndInit();
			((ISupportInitialize)exportJobBindingSource).EndInit();
			((ISupportInitialize)importJobBindingSource).EndInit();
			((ISupportInitialize)exportRuleBindingSource).EndInit();
			((ISupportInitialize)importRuleBindingSource).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Each setter stores a value and raises PropertyChanged only when it differs; this
		/// equality check stops the synchronisation loop.
		/// </summary>
		private sealed class MailArchivingWizardState : INotifyPropertyChanged
		{
			/// <summary>
			/// Matches the fallback name of NormalizeBaseName, so an untouched wizard generates
			/// "mail_archiving" objects.
			/// </summary>
			private string m_baseName = "mail_archiving";
			private MailArchivingWizardMode m_mode = MailArchivingWizardMode.SingleJob;
			private bool m_azureCredential;

			public string BaseName
			{
				get { return m_baseName; }
				set
				{
					// Ordinal comparison means a case-only edit, such as "Mail" to "mail", still
					// counts as a change and resynchronises.
					if (string.Equals(m_baseName, value, StringComparison.Ordinal))
						return;

					m_baseName = value;
					RaisePropertyChanged("BaseName");
				}
			}

			public MailArchivingWizardMode Mode
			{
				get { return m_mode; }
				set
				{
					if (m_mode == value)
						return;

					m_mode = value;
					RaisePropertyChanged("Mode");
				}
			}

			public bool AzureCredential
			{
				get { return m_azureCredential; }
				set
				{
					if (m_azureCredential == value)
						return;

					m_azureCredential = value;
					RaisePropertyChanged("AzureCredential");
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;

			private void RaisePropertyChanged(string propertyName)
			{
				// Copying the delegate first means a handler removed between the null check and
				// the call cannot cause a null call.
				var handler = PropertyChanged;
				if (handler != null)
					handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
