/*
 * Shows the import rules of one rule file in a grid, with each rule's actions as a detail level,
 * and opens per-rule editors that may need a live repository connection. When DataSource is set
 * and the parent form has no context yet, the XML import actions that use this rule file are found
 * in the server config and offered as context, the first one preselected. Before a new or edited
 * item is opened, EnsureRepositoryConnection picks the repository of the selected action's import
 * dir, connects behind a wait dialog and stores the client in the dashboard's ExtendedProperties.
 * OnNewItem and OnEditItem run the base edit while that entry exists, then dispose the result and
 * remove the cached keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belveza.Forms;
using DevExpress.XtraBars;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.ECM.PaperlessNGX;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
	public partial class ImportRuleListControl : ListControl, IDataSourceControl
	{
		public ImportRuleListControl ()
		{
			InitializeComponent ();

			// limit vertical sizing
			MinimumSize = Size;

			Text = "Import rules";
			HookGridControl (gcImportRules, typeof (ImportRule));

			// add new-context selector ribbon button
			m_ribbonFormElements = FormRibbon.RibbonFormElements.SimulationMenu | FormRibbon.RibbonFormElements.RepositoryMenu;

			// add edit-control descriptors
			if (Ftp4EloConfigDashboard.EnabledFeatures.HasFlag(FeatureList.BusinessLogic))
				m_editControls.Add(new EditControlDescriptor (typeof (DocTypeDefinitionListControl), null, "Doc-Types", null, UiIconHelper.LoadBitmap ("invoice-ticket-svgrepo-com.ico", 16, 16), "Business-Logic"));
			// Descriptors are added in this order, so Doc-Types comes first only when
			// BusinessLogic is enabled. User scripts is gated through SupportsFeature on the
			// instance, not through EnabledFeatures.
			m_editControls.Add(new EditControlDescriptor(typeof(ImportRuleControl), null, "Keywording", null, TreeIcons.keywording));
			m_editControls.Add (new EditControlDescriptor (typeof (VariableControl), null, "Variables", null, TreeIcons.variables));
			if (Ftp4EloConfigDashboard.GetInstance().SupportsFeature(FeatureList.Scripting))
				m_editControls.Add (new EditControlDescriptor (typeof (UserScriptControl), null, "User scripts", null, TreeIcons.script_code));
			m_editControls.Add(new EditControlDescriptor(typeof(StructureSettingsControl), null, "Structures", null, TreeIcons.arcpath));
			m_editControls.Add (new EditControlDescriptor (typeof (MapDataListControl), null, "Map-Data", null, TreeIcons.map));
			m_editControls.Add (new EditControlDescriptor (typeof (WorkflowRuleControl), null, "Workflow", null, TreeIcons.workflow));
			m_editControls.Add (new EditControlDescriptor (typeof (CSVDataImportControl), null, "Data-Import", null, TreeIcons.csvimport));
			m_editControls.Add (new EditControlDescriptor (typeof (DataServiceSettingsControl), null, "Data-Service", null, TreeIcons.database));
			m_editControls.Add (new EditControlDescriptor (typeof (HtmlDocumentationControl), null, "Documentation", null, TreeIcons.csvimport));
			m_editControls.Add (new EditControlDescriptor (typeof (TestRecommendationsControl), null, "test recommendations", null, TreeIcons.csvimport));
			// These three share the "Business-Logic" group label with Doc-Types and appear only
			// under the same feature flag.
			if (Ftp4EloConfigDashboard.EnabledFeatures.HasFlag(FeatureList.BusinessLogic)) {
				m_editControls.Add (new EditControlDescriptor (typeof (ValidityCheckListControl), null, "Validity", null, TreeIcons.script_lightning, "Business-Logic"));
				m_editControls.Add (new EditControlDescriptor (typeof (BusinessObjectListControl), null, "Business-Objects", null, TreeIcons.key, "Business-Logic"));
				m_editControls.Add (new EditControlDescriptor (typeof (BusinessObjectMappingListControl), null, "Business-Mappings", null, TreeIcons.key, "Business-Logic"));
			}
			// Simulation is added whatever features are enabled.
			m_editControls.Add (new EditControlDescriptor (typeof (SimulationPropertyBagListControl), null, "Simulation", null, TreeIcons.key, "Simulation"));



			// add further context menu actions:
			AddNewCommand ("Copy item...", OnCopyItemClick);

		}


		/// <summary>
		/// Copies only the focused row, even though the view allows multi-select. The clone's name
		/// gets a prefix, so a rule "Invoices" is added as "Copy of Invoices" to the collection
		/// bound as DataSource.
		/// </summary>
		protected void OnCopyItemClick (object sender, ItemClickEventArgs e)
		{
			var importRule = this.gvImportRules.GetFocusedRow () as ImportRule;

			if (importRule != null) {
				var clone = (ImportRule)importRule.Clone ();
				clone.DisplayName = "Copy of " + clone.DisplayName;
				var newImportRuleCollection = (this.DataSource as ImportRuleCollection);
				newImportRuleCollection.Add (clone);
			} else {
				DevExpress.XtraEditors.XtraMessageBox.Show ("No import rule has been selected", "PROBLEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}


		protected override void OnControlAdded (System.Windows.Forms.ControlEventArgs e)
		{
			
			base.OnControlAdded (e);
		}


		/// <summary>
		/// Logs in to the ELO index server inside a wait dialog. Finished is set whether or not
		/// login succeeded.
		/// </summary>
		public class IXConnectAction : ActionBase
		{
			private ELOIXConfig m_ixConfig = null;
			private ELOIXWrapper m_ixWrapper = null;

			public IXConnectAction (ELOIXConfig ixConfig)
			{
				m_ixConfig = ixConfig;
			}

			public ELOIXWrapper IXWrapper {
				get { return m_ixWrapper; }
			}

			public override void Execute ()
			{
				try {
					ELOIXWrapper w = new ELOIXWrapper (m_ixConfig);
					w.Login ();
					// The wrapper is published only after Login returns, so any failure leaves
					// IXWrapper null and the exception itself is not kept.
					m_ixWrapper = w;
				} catch (System.Exception) {
				}

				this.Finished = true;
			}

		}

		/// <summary>
		/// Builds a Paperless client and tests it; on failure Client is null and Error holds the
		/// exception, so callers tell success from failure by Client.
		/// </summary>
		public class NGXConnectAction : ActionBase
		{
			public NGXConnectAction (NGXRepository repository)
			{
				m_repository = repository;
			}

			public PaperlessClient Client { get; private set; }
			public Exception Error { get; private set; }

			public override void Execute ()
			{
				try {
					Client = new PaperlessClient (m_repository.EndPointURL, m_repository.Token);
					// GetAwaiter().GetResult() blocks until the async test ends and rethrows its
					// exception directly rather than wrapped in an AggregateException.
					Client.TestConnection ().GetAwaiter ().GetResult ();
				} catch (Exception ex) {
					// The client may already exist when the test throws, so it is disposed before
					// being cleared.
					Client?.Dispose ();
					Client = null;
					Error = ex;
				}

				Finished = true;
			}

			private readonly NGXRepository m_repository;
		}
		/// <summary>
		/// Unlike the NGX action, Client is the repository itself, set only after TestConnection
		/// returns without throwing.
		/// </summary>
		public class SharePointConnectAction : ActionBase
		{
			public SharePointConnectAction (SharePointRepository repository)
			{
				m_repository = repository;
			}

			public SharePointRepository Client { get; private set; }
			public Exception Error { get; private set; }

			public override void Execute ()
			{
				try {
					SharePointConnectionHelper.TestConnection (m_repository);
					Client = m_repository;
				} catch (Exception ex) {
					Client = null;
					Error = ex;
				}

				Finished = true;
			}

			private readonly SharePointRepository m_repository;
		}

		/// <summary>
		/// Gives EnsureRepositoryConnection a non-null result for a SharePoint connection, so the
		/// callers still run their key cleanup, while disposing it leaves the repository object
		/// untouched.
		/// </summary>
		private sealed class SharePointConnectionMarker : IDisposable
		{
			public void Dispose ()
			{
			}
		}

		public object DataSource {
			get {
				return gcImportRules.DataSource;
			}

			set {
				this.gcImportRules.DataSource = value;

				// Context discovery runs only for a non-null source and only while the parent form
				// has no context selected.
				if (value != null) {
					var l = (FormList)this.ParentForm;

					if (l.ContextSelectorValue == null) {

						// The collection's Parent is the rule file; only its file name is compared
						// below.
						var ixDataDef = ((ImportRuleCollection)this.DataSource).Parent;
						var config = (ServerConfig)Ftp4EloConfigDashboard.GetInstance ().DataSource;
						List<XMLImportAction> actions = new List<XMLImportAction> ();

						foreach (ImportDir id in config.ImportDirectories) {
							foreach (Action _a in id.Actions) {
								if (_a is XMLImportAction) {
									var ia = (XMLImportAction)_a;
									// Case-insensitive compare on file name only, so
									// ImportRulesFile "rules.xml" matches a FileName of
									// "C:\cfg\Rules.XML".
									if (String.Compare (ia.ImportRulesFile, System.IO.Path.GetFileName (ixDataDef.FileName), true) == 0) {
										actions.Add ((XMLImportAction)_a);
									}

								}
							}
						}

						// With no matching action the selector stays empty, so
						// EnsureRepositoryConnection later finds no XMLImportAction and connects
						// nothing.
						if (actions.Count > 0) {
							l.ContextSelectorDataSource = actions;
							l.ContextSelectorValue = actions [0];
						}

						// The namespace text box is bound to the rule file only on this path, not
						// when a context was already selected.
						this.importRulesDefFileBindingSource.DataSource = ixDataDef;
					}

				}
			}
		}

		/// <summary>
		/// Returns the connected client (or a marker) as IDisposable, or null when nothing
		/// connected. Callers own the result and must dispose it.
		/// </summary>
		protected IDisposable EnsureRepositoryConnection ()
		{
			RepositoryBase repository = null;
			ELOIXConfig ixconfig = null;
			IDisposable res = null;
			XMLImportAction xia = null;
			var config = (ServerConfig)Ftp4EloConfigDashboard.GetInstance ().DataSource;

			if (this.ParentForm is FormList) {
				FormList l = (FormList)this.ParentForm;
				if (l.ContextSelectorValue is XMLImportAction) {
					xia = (XMLImportAction)l.ContextSelectorValue;
				}
			}

			// Repository choice and cache reset happen only with an XMLImportAction selected;
			// otherwise repository and ixconfig stay null and the method returns null.
			if (xia != null) {
				// The action's grandparent is the import dir; an explicit RepositoryID there takes
				// precedence over any default.
				if (xia.Parent != null && xia.Parent.Parent != null && !string.IsNullOrEmpty (xia.Parent.Parent.RepositoryID)) {
					repository = config.Repositories.GetById (xia.Parent.Parent.RepositoryID);
					// An unknown ID returns null before ExtendedProperties is touched, so earlier
					// cached entries stay in place.
					if (repository == null) {
						DevExpress.XtraEditors.XtraMessageBox.Show ("Invalid repository is assigned to import dir: " + xia.Parent.Parent.Alias + "\r\n\r\nPlease fix repository assignment in import dir config", "PROBLEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return null;
					}
				} else {
					// Fallback is the first repository from GetELORepositories(true), else the
					// first enabled NGX one; a SharePoint repository is reached only through an
					// explicit RepositoryID. The result may still be null.
					repository = (RepositoryBase)config.Repositories.GetELORepositories (true).FirstOrDefault () ?? (RepositoryBase)config.Repositories.OfType<NGXRepository> ().FirstOrDefault (i => i.Enabled);
				}


				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties ["Repository"] = repository;

				// remove previous caches
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("IXWrapperImportRule");
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("PaperlessClientImportRule");
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("SharePointClientImportRule");

				// prepare es repository connection
				var elorepository = repository as Repository;
				// Only an ELO repository produces an IX config; for any other type IXConfig is
				// stored as null.
				if (elorepository != null) {
					ixconfig = new ELOIXConfig ();
					ixconfig.UserName = repository.UserName;
					ixconfig.Password = elorepository.Password;
					ixconfig.ApplicationID = "Ftp4EloConfig - ImportRule Manager";
					ixconfig.IndexServerURL = elorepository.Url;
					if (!String.IsNullOrEmpty (elorepository.FolderMaskId))
						ixconfig.StructureMaskID = elorepository.FolderMaskId;
				}
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties ["IXConfig"] = ixconfig;
			}

			// Type is tested in order NGX, SharePoint, then ELO via ixconfig; each path stores its
			// client under its own key.
			if (repository is NGXRepository ngxRepository) {
				var connectAction = new NGXConnectAction (ngxRepository);
				var waitDialog = new WaitDialog (connectAction);
				waitDialog.SetCaption ("Connecting to " + ngxRepository.EndPointURL);
				waitDialog.SetDescription ("Press ESC to abort");
				waitDialog.ShowDialog ();

				if (connectAction.Client != null) {
					Ftp4EloConfigDashboard.GetInstance ().ExtendedProperties ["PaperlessClientImportRule"] = connectAction.Client;
					res = connectAction.Client;
				} else if (connectAction.Error != null) {
					DevExpress.XtraEditors.XtraMessageBox.Show ("Could not connect to Paperless NGX:\r\n" + connectAction.Error.Message, "PROBLEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			} else if (repository is SharePointRepository sharePointRepository) {
				var connectAction = new SharePointConnectAction (sharePointRepository);
				var waitDialog = new WaitDialog (connectAction);
				waitDialog.SetCaption ("Connecting to " + sharePointRepository.EndPointURL);
				waitDialog.SetDescription ("Press ESC to abort");
				waitDialog.ShowDialog ();

				if (connectAction.Client != null) {
					Ftp4EloConfigDashboard.GetInstance().ExtendedProperties ["SharePointClientImportRule"] = connectAction.Client;
					res = new SharePointConnectionMarker ();
				} else if (connectAction.Error != null) {
					DevExpress.XtraEditors.XtraMessageBox.Show ("Could not connect to SharePoint:\r\n" + connectAction.Error.Message, "PROBLEM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			} else if (ixconfig != null) {
				var connectAction = new IXConnectAction (ixconfig);
				var waitDialog = new WaitDialog (connectAction);
				waitDialog.SetCaption ("Connecting to " + ixconfig.IndexServerURL);
				waitDialog.SetDescription ("Press ESC to abort");
				waitDialog.ShowDialog ();

				if (connectAction.IXWrapper != null) {
					Ftp4EloConfigDashboard.GetInstance().ExtendedProperties ["IXWrapperImportRule"] = connectAction.IXWrapper;
					res = connectAction.IXWrapper;
				}
			}

			return res;
		}

		/// <summary>
		/// Connection comes first so the cached client is in ExtendedProperties while the base
		/// opens the new item. Cleanup runs only for a non-null result; a failed attempt already
		/// cleared the keys.
		/// </summary>
		protected override void OnNewItem ()
		{
			var res = this.EnsureRepositoryConnection ();
			base.OnNewItem ();

			if(res != null) {
				res.Dispose ();
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("IXWrapperImportRule");
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("PaperlessClientImportRule");
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("SharePointClientImportRule");
			}
		}

		/// <summary>
		/// Same connect, edit, dispose and clear order as OnNewItem.
		/// </summary>
		protected override void OnEditItem ()
		{
			var res = EnsureRepositoryConnection ();
			base.OnEditItem ();
			if (res != null) {
				res.Dispose ();
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("IXWrapperImportRule");
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("PaperlessClientImportRule");
				Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.Remove ("SharePointClientImportRule");
			}
		}
	}
}
