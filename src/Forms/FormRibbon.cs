/*
 * Base ribbon window for the configuration editors. The constructor adjusts the designer-built
 * ribbon, and the VisibleElements flags decide whether the simulation and repository groups are
 * shown. The New, Edit and Delete buttons follow whichever IContextControl is set as the active
 * context: they refresh on its FlagsChanged event, and Edit and Delete clicks are forwarded to its
 * Execute. Save and Cancel go through the virtual OnSave and OnExit hooks. The simulation,
 * doc-type sync, keywording and property-bag handlers cast the form to FormDataDialog and work on
 * its ImportRule DataSource. Simulation copies configs and sample files into a temp folder and
 * runs an external JVM process on them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
	/// <summary>
	/// Summary description for FormRibbon.
	/// </summary>
	public partial class FormRibbon : DevExpress.XtraBars.Ribbon.RibbonForm, Controls.IContextContainer
	{
		#region m_activeContextControl
		/// <summary>
		/// The actively displayed context control
		/// </summary>
		private Controls.IContextControl m_activeContextControl = null;
		#endregion
		#region MainRibbon (readonly)
		/// <summary>
		/// Gets the main ribbon control.
		/// </summary>
		/// <value>The main ribbon.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonControl MainRibbon
		{
			// Protected accessors like this one hand subclasses the ribbon, page and groups
			// created by the designer part, whose fields are private, so subclasses can add their
			// own items to them.
			get
			{
				return ribbon;
			}
		}
		#endregion
		#region MainRibbonPage (readonly)
		/// <summary>
		/// Gets the main ribbon page.
		/// </summary>
		/// <value>The main ribbon page.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonPage MainRibbonPage
		{
			get
			{
				return ribbonPage1;
			}
		}
		#endregion
		#region MainFileRibbonGroup (readonly)
		/// <summary>
		/// Gets the main file ribbon group.
		/// </summary>
		/// <value>The main file ribbon group.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonPageGroup MainFileRibbonGroup
		{
			get
			{
				return ribbonPageGroup1;
			}
		}
		#endregion
		#region MainEditRibbonGroup (readonly)
		/// <summary>
		/// Gets the main edit ribbon group.
		/// </summary>
		/// <value>The main edit ribbon group.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonPageGroup MainEditRibbonGroup
		{
			get
			{
				return ribbonPageGroup2;
			}
		}
		#endregion
		#region MainExitRibbonGroup (readonly)
		/// <summary>
		/// Gets the main exit ribbon group.
		/// </summary>
		/// <value>The main exit ribbon group.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonPageGroup MainExitRibbonGroup
		{
			get
			{
				return ribbonPageGroup4;
			}
		}
		#endregion
		#region SourceDataRibbonGroup (readonly)
        /// <summary>
        /// Gets the source data ribbon group.
        /// </summary>
        /// <value>The source data ribbon group.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonPageGroup SourceDataRibbonGroup
		{
			get
			{
				return rpgSourceData;
			}
		}
		#endregion
		#region RepositoryRibbonGroup (readonly)
        /// <summary>
        /// Gets the repository ribbon group.
        /// </summary>
        /// <value>The repository ribbon group.</value>
		protected DevExpress.XtraBars.Ribbon.RibbonPageGroup RepositoryRibbonGroup
		{
			get
			{
				return rpgRepository;
			}
		}
		#endregion

		#region RibbonFormElements
        /// <summary>
        /// Bit mask of accessible ribbon elements.
        /// </summary>
        [Flags]
		public enum RibbonFormElements
		{
			/// <summary>
			/// No elements
			/// </summary>
			None = 0x00,
            /// <summary>
            /// Has simulation elements
            /// </summary>
            SimulationMenu = 0x01,
            /// <summary>
            /// Has repository elements
            /// </summary>
            RepositoryMenu = 0x02
		}
		#endregion

		#region VisibleElements {get; set;}
		/// <summary>
		/// Gets or sets the visible elements.
		/// </summary>
		/// <value>The visible elements.</value>
		public RibbonFormElements VisibleElements
		{
			get
			{
				return m_visibleElements;
			}
			set
			{
				// The field is stored before the refresh so that RefreshVisibleElements reads the
				// new flags. Assigning the same value again simply reapplies the visibility.
				m_visibleElements = value;

                RefreshVisibleElements();
			}
		}
		#endregion

		#region ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="FormRibbon"/> class.
		/// </summary>
		public FormRibbon()
		{
			// Must run first: every control used below, including btnCreateMasks and
			// beSimulationXMLFileEdit, is created here and is null before this call.
			InitializeComponent();


            // Overrides the designer settings for this button, which give it another caption and
            // hide it. It still only appears while the Repository group is visible.
            btnCreateMasks.Caption = "Sync doc types";
            btnCreateMasks.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

            UiIconHelper.ApplyCommonActionIcons(
                btnNew,
                btnEdit,
                btnDelete,
                btnCreateMasks);

            ScreenCapture.RegisterHotKey(this);


            // The handler is attached here rather than in the designer part. It opens the
            // simulation file picker when the button of the XML-file editor is pressed.
            beSimulationXMLFileEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beSimulationXMLFileEdit_ButtonPressed);

            // With the default None flags, the simulation and repository groups stay hidden until
            // a caller sets VisibleElements.
            RefreshVisibleElements();

            //hardcoded Sys-Variables ExpressionGroup here:
            Parsers.Expressions.UI.ExpressionGroup sysvars = Parsers.Expressions.UI.FormExpressionEditor.ExpressionGroups["Sys-Variables"];
            // ExpressionGroups is reached through the FormExpressionEditor type, so all forms
            // share it. The Sys-Variables group is built only when the lookup yields null, which
            // keeps later forms from adding it a second time.
            if (sysvars == null)
            {
                sysvars = new Parsers.Expressions.UI.ExpressionGroup();
                sysvars.Caption = "Sys-Variables";
                sysvars.Items.Add("{$DocFileName}");
                sysvars.Items.Add("{$MetaFileName}");
                sysvars.Items.Add("{$PreviewFileName}");
                sysvars.Items.Add("{$SigFileName}");
                
                sysvars.Items.Add("{$DocFileName.FullPath}");
                sysvars.Items.Add("{$MetaFileName.FullPath}");

                sysvars.Items.Add("{$FullText}");
                sysvars.Items.Add("{$DocVersion.Version}");
                sysvars.Items.Add("{$DocVersion.Comment}");
                sysvars.Items.Add("{$DocVersion.Extension}");
                sysvars.Items.Add("{$DocVersion.Size}");

                sysvars.Items.Add("{$Sord.id}");
                sysvars.Items.Add("{$Sord.guid}");
                sysvars.Items.Add("{$ShortName}");
                sysvars.Items.Add("{$NewDocument}");

                sysvars.Items.Add("{$XDate}");
                sysvars.Items.Add("{$IDate}");

                Parsers.Expressions.UI.FormExpressionEditor.ExpressionGroups.Add(sysvars);
            }
        }

        /// <summary>
        /// Lets the user pick one of the configured XML simulation files. On OK the choice is shown
        /// in the ribbon editor, remembered for the current import rule, and saved with the config
        /// cache.
        /// </summary>
        private void beSimulationXMLFileEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (FormList frmList = new FormList())
            {
                // A FormDataDialog uses the config cache of its own import rule; any other form
                // falls back to the shared ServerConfigCache instance.
                ServerConfigCache conf = null;
                if (this is FormDataDialog) conf = ((ImportRule)((Forms.FormDataDialog)this).DataSource).GetConfigCache();
                else conf = ServerConfigCache.GetInstance();

                frmList.Text = "XML simulation files";
                frmList.ListControlType = typeof(Controls.XMLSimulationFileListControl);
                frmList.DataSource = conf.XMLSimulationFiles;

                // Cancel leaves the editor value, the history and the stored cache untouched.
                if (frmList.ShowDialog() == DialogResult.OK)
                {
                    XMLSimulationFile rs = (XMLSimulationFile)frmList.Result;
                    beSimulationXMLFile.EditValue = rs;
                    if (this is FormDataDialog)
                    {
                        FormDataDialog frmDD = (FormDataDialog)this;
                        ImportRule irSrc = (ImportRule)frmDD.DataSource;
                        // The history maps the import rule's Guid string to the chosen file's Guid
                        // string, one entry per rule. Picking again for the same rule overwrites
                        // the earlier entry.
                        conf.ImportRuleSimFileHistory[irSrc.Guid.ToString()] = rs.Guid.ToString();
                    }
                    conf.Save();
                    RefreshXMLSimulationFile(rs);

                    // Re-evaluated after the editor value changes, because the Current file entry
                    // depends on it.
                    RefreshSimMenu();
                }
            }
        }

        #endregion

        /// <summary>
        /// Outside a FormDataDialog the whole Simulate submenu is disabled, because the simulation
        /// handlers cast the form to that type. Inside one, All samples is always shown, and
        /// Current file only while an XML file is chosen in the editor.
        /// </summary>
        protected void RefreshSimMenu() 
        {
            if (this is FormDataDialog)
            {
                btnSimulateAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                btnSimulateCurrent.Visibility = beSimulationXMLFile.EditValue != null ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                btnSimulate.Enabled = false;
            }
        }

        #region OnKeyUp(KeyEventArgs e)
        /// <summary>
        /// Closes the window when Escape is released.
        /// </summary>
        /// <param name="e">Key event arguments.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Close runs after the base handler, so KeyUp subscribers still see the Escape key
            // first.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        #endregion

        /// <summary>
        /// Raised by the active context control when its supported actions change. The sender is
        /// cast back to IContextControl, so this handler is meant only for that control's event.
        /// </summary>
        private void m_ftp4EloDashboard_FlagsChanged(object sender, EventArgs e)
        {
            Controls.IContextControl ctlCtx = (Controls.IContextControl)sender;
            changeButtonEnabled(ctlCtx);
        }

        /// <summary>
        /// A null control disables New, Delete and Edit; otherwise each button follows
        /// SupportsAction for its own action.
        /// </summary>
        private void changeButtonEnabled(Controls.IContextControl ctxCtl)
        {
            btnNew.Enabled = (ctxCtl != null && ctxCtl.SupportsAction(UI.Controls.ContextAction.New));
            btnDelete.Enabled = (ctxCtl != null && ctxCtl.SupportsAction(UI.Controls.ContextAction.Delete));
            btnEdit.Enabled = (ctxCtl != null && ctxCtl.SupportsAction(UI.Controls.ContextAction.Edit));
        }

        #region OnSave()
        /// <summary>
        /// Hook method for saving associated FormDataDialog details.
        /// </summary>
        /// <returns></returns>
        protected virtual Boolean OnSave()
        {
            // The default does no work and reports success, and overrides place the saving work
            // here. btnSave_ItemClick does not read the returned value.
            return true;
        }
        #endregion

        #region OnExit()
        /// <summary>
        /// Hook method for leaving a FormDataDialog details window.
        /// </summary>
        protected virtual void OnExit()
        {
            // By default Cancel just closes the form; subclasses override this to change what
            // Cancel does.
            Close();
        }
        #endregion

        #region ribbon_Click

        private void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnSave();
        }

        private void btnExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnExit();
        }

        private void btnWebsite_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the vendor web page through the shell. UseShellExecute is set because on .NET
            // Core and later it defaults to false, and an address cannot be started as a process
            // without it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.quanenia.example") { UseShellExecute = true });
        }

        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The modal about dialog gets null as its constructor argument and is disposed once it
            // closes.
            using (FormAbout oAbout = new FormAbout(null))
            {
                oAbout.ShowDialog();
            }
        }

        private void ribbon_ApplicationButtonDoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the application button closes the form directly, without calling
            // OnExit.
            this.Close();
        }
        #endregion

        #region IContextControl - Members

        /// <summary>
        /// Gets or sets the active context control.
        /// </summary>
        /// <value></value>
        Controls.IContextControl Controls.IContextContainer.ActiveContextControl
        {
            get
            {
                return m_activeContextControl;
            }
            set
            {
                // The handler is removed from the previous control before the field is replaced,
                // so a control that is no longer active cannot toggle the buttons. Removing with a
                // new delegate instance works because delegates with the same target and method
                // compare equal. Setting the same control twice therefore ends with a single
                // subscription.
                if (m_activeContextControl != null)
                    m_activeContextControl.FlagsChanged -= new System.EventHandler(m_ftp4EloDashboard_FlagsChanged);
                
                m_activeContextControl = value;
                if (value != null)
                    value.FlagsChanged += new System.EventHandler(m_ftp4EloDashboard_FlagsChanged);

                // Also runs for null, which disables New, Delete and Edit until another control is
                // set.
                changeButtonEnabled(value);
            }
        }

        #endregion

        #region btnEdit_ItemClick
        /// <summary>
        /// Delegates the action to the inner active context control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Does nothing when no control is active; otherwise the button's enabled state, kept
            // by changeButtonEnabled, decides whether this click can happen at all.
            if (m_activeContextControl != null)
                m_activeContextControl.Execute(UI.Controls.ContextAction.Edit);
        }
        #endregion

        #region btnDelete_ItemClick
        /// <summary>
        /// Delegates delete action to the inner active context control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (m_activeContextControl != null)
                m_activeContextControl.Execute(UI.Controls.ContextAction.Delete);
        }
        #endregion

		#region VisibleElements

        /// <summary>
        /// Pushes ribbon visibility modifications to its underlying elements
        /// </summary>
		protected void RefreshVisibleElements() 
		{
			// Each group is visible only when its bit is set. With SimulationMenu | RepositoryMenu
			// (value 3) both groups show. With SimulationMenu alone (value 1), 1 & 2 is 0, so the
			// repository group is hidden.
			rpgSourceData.Visible = (m_visibleElements & RibbonFormElements.SimulationMenu) == RibbonFormElements.SimulationMenu;
			rpgRepository.Visible = (m_visibleElements & RibbonFormElements.RepositoryMenu) == RibbonFormElements.RepositoryMenu;
		}

		#endregion

        /// <summary>
        /// Starts at None, and the constructor's RefreshVisibleElements call applies it, so both
        /// optional groups start hidden.
        /// </summary>
        private RibbonFormElements m_visibleElements = RibbonFormElements.None;

        private void lblXMLSimFileInfo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // When the label's Tag holds an Exception, its message is shown as the XML processing
            // error. Any other Tag value, including null, makes the click do nothing.
            if (lblXMLSimFileInfo.Tag is Exception) 
            {
                Exception ex = (Exception)lblXMLSimFileInfo.Tag;
                MessageBox.Show("Error processing XML file: " + ex.Message,
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Does the simulation with all samples
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnSimulateAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            doSimulation(true);
        }

        /// <summary>
        /// Does the simulation with the actual sample
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnSimulateCurrent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            doSimulation(false);
        }

        #region createMasks()
        /// <summary>
        /// Opens the selective doc-type sync dialog for the current import rule and
        /// synchronizes selected import-rule masks and business-object masks.
        /// </summary>
        private void createMasks()
        {
            // Casts the form to FormDataDialog and its DataSource to ImportRule, so this must run
            // only from such a dialog. CollectCandidates gathers the masks that the selection
            // dialog offers.
            ImportRule ir = (ImportRule)((FormDataDialog)this).DataSource;
            List<DocTypeSyncCandidate> candidates = DocTypeSyncService.CollectCandidates(ir);

            if (candidates.Count == 0)
            {
                XtraMessageBox.Show("No import-rule or business-object masks are available for synchronization.", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Null when no repository wrapper is registered. The dialog only learns whether a
            // wrapper is available, while Synchronize receives the wrapper itself.
            Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper ixw = getIxWrapper();

            using (DocTypeSyncDialog dlg = new DocTypeSyncDialog(candidates, ixw != null))
            {
                // Any result other than OK abandons the sync with nothing changed.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                IReadOnlyList<DocTypeSyncCandidate> selectedCandidates = dlg.SelectedCandidates;
                if (selectedCandidates.Count == 0)
                {
                    XtraMessageBox.Show("No doc types were selected for synchronization.", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    // CompareWithEcm comes from the dialog. Any exception from the sync is caught
                    // below and shown with its message, and the dialog is disposed either way.
                    List<DocTypeSyncResult> results = DocTypeSyncService.Synchronize(ir, selectedCandidates, dlg.CompareWithEcm, ixw);

                    if (results.Count == 0)
                    {
                        XtraMessageBox.Show("No doc types were changed.", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // One line per result. For example, mask Invoice with schema S1, 5 properties
                    // and IsNew true gives "Invoice [S1] - 5 properties - new"; for existing masks
                    // the suffix is empty.
                    IEnumerable<string> summary = results.Select(i => $"{i.MaskName} [{i.AppliedSchema}] - {i.PropertyCount} properties{(i.IsNew ? " - new" : string.Empty)}");
                    XtraMessageBox.Show("Doc type definitions synchronized.\r\n\r\n" + string.Join("\r\n", summary), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception e)
                {
                    XtraMessageBox.Show("Error while synchronizing doc type definitions:\r\n\r\n" + e.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region getIxWrapper()
        /// <summary>
        /// Gets the ELO wrapper or null if not available.
        /// </summary>
        /// <returns>The ELO wrapper or null.</returns>
        private Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper getIxWrapper()
        {
            Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper ixw = null;
            // The wrapper is stored under the key IXWrapperImportRule in the dashboard singleton's
            // ExtendedProperties. Without that key the result is null, which callers treat as
            // having no repository connection.
            if (Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.ContainsKey("IXWrapperImportRule"))
            {
                ixw = (Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXWrapperImportRule"];
            }
            return ixw;
        }
        #endregion

        #region doSimulation(bool all)

        /// <summary>
        /// Does the simulation with all the samples specified in the config or
        /// selected sample depending on parameter value
        /// </summary>
        /// <param name="all">if set to <c>true</c> all samples will be used, else the actually selected sample is used</param>
        private void doSimulation(bool all)
        {
            ServerConfigCache cache = null;
            // The server config comes from the dashboard singleton. The rule, the XML import
            // action and the import dir (the action's grandparent) come from this dialog, so any
            // other form or Context type fails on these casts.
            ServerConfig sc = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            ImportRule ir = (ImportRule)((FormDataDialog)this).DataSource;
            XMLImportAction xia = (XMLImportAction)((FormDataDialog)this).Context;
            ImportDir imd = xia.Parent.Parent;

            // Without a parent collection the import dir has no index to pass as /d, so the run is
            // refused.
            if (imd.Parent == null) //cannot simulate within this context
            {
                MessageBox.Show("Simulation is not supported within this context.\r\nRe-open import rules through main window, import rules",
                    "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (this is FormDataDialog) cache = ((ImportRule)((FormDataDialog)this).DataSource).GetConfigCache();
            else cache = ServerConfigCache.GetInstance();

            List<string> args = new List<string>();
            // The folder name uses Environment.TickCount, for example Sim_123456 under TempDir. A
            // leftover folder with the same name is deleted with its contents first, so each run
            // starts empty.
            string tmpDir = Path.Combine(Ftp4EloConfigDashboard.TempDir, "Sim_" + Environment.TickCount);
            if (Directory.Exists(tmpDir)) Directory.Delete(tmpDir, true);
            // These folder and copy steps run before the try block, so an exception from them does
            // not reach the error message box below.
            Directory.CreateDirectory(tmpDir);

            // The simulation reads the copies written here: the server config as server.xml, and
            // the rule's grandparent config under its own file name.
            sc.SaveCopy(Path.Combine(tmpDir, "server.xml"));
            ir.Parent.Parent.SaveCopy(Path.Combine(tmpDir, Path.GetFileName(ir.Parent.Parent.FileName)));

            // These give, for example, /c "...\Sim_123456" /d "2" /a "0": the config folder, the
            // import dir's index within its parent, and the action's index within its parent.
            args.Add(string.Format("/c \"{0}\"", tmpDir));
            args.Add(string.Format("/d \"{0}\"", imd.Parent.IndexOf(imd)));
            args.Add(string.Format("/a \"{0}\"", xia.Parent.IndexOf(xia)));

            try
            {
                // When all is true, every configured sample file is copied and passed as /i.
                // Otherwise only the file equal to the editor value is used, so with nothing
                // chosen no /i argument is added.
                foreach (XMLSimulationFile xsf in cache.XMLSimulationFiles)
                {
                    if (all || xsf.Equals(beSimulationXMLFile.EditValue))
                    {
                        string source = ir.GetConfigCache().GetFullPath(xsf);
                        string target = Path.Combine(tmpDir, Path.GetFileName(source));

                        // File.Copy does not overwrite, so two sample files with the same file name in
                        // different folders throw here, as does a missing sample file; the error is
                        // shown in the simulation message box.
                        File.Copy(source, target);

                        //XML file (samples)
                        args.Add(string.Format("/i \"{0}\"", target));
                    }
                }

                // PrepareJVMProcess builds the process for the main jar and the XML import action
                // class. The collected arguments are appended, after a space, to whatever
                // arguments it has already set.
                using (System.Diagnostics.Process prc = Tools.PrepareJVMProcess(
                    Ftp4EloConfigDashboard.ServiceName, Ftp4EloConfigDashboard.LibPath,
                    JavaLibConstants.MAIN_JAR_FILE,
                    JavaLibConstants.CLASS_XML_IMPORT_ACTION, false))
                {


                    // args always holds at least the three entries added above, so the append
                    // happens on every run.
                    if (args.Count > 0)
                        prc.StartInfo.Arguments += " " + string.Join(" ", args.ToArray());

                    if (prc.Start())
                    {
                        // WaitForExit blocks the UI thread until the JVM ends. Only a zero exit
                        // code opens the temp folder in the shell; any other code becomes an
                        // exception carrying the process's standard error text, which is read
                        // before the wait so that a full pipe cannot stall the JVM.
                        string errorOutput = prc.StandardError.ReadToEnd();
                        prc.WaitForExit();
                        if (prc.ExitCode == 0)
                        {
                            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(tmpDir) { UseShellExecute = true });
                        }
                        else
                        {
                            throw new Exception("Unexpected result code " + prc.ExitCode + "\r\n" + errorOutput);
                        }
                    }
                    else
                    {
                        // A false result from Start goes down the same error path as a non-zero
                        // exit code.
                        throw new Exception("Unable to start JVM");
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try block, from the file copies to the exit code, ends
                // here as a single message box, and the temp folder is left on disk.
                string err = "Error while running simulation:\r\n\r\n{0}";
                err = string.Format(err, e.Message);

                MessageBox.Show(err, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        private void btnCreateMasks_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            createMasks();
        }

        private void btnSimulateKeywording_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Requires a FormDataDialog whose DataSource is an ImportRule and whose Context is an
            // XMLImportAction; otherwise the casts throw.
            ImportRule ir = (ImportRule)((FormDataDialog)this).DataSource;
            XMLImportAction xia = (XMLImportAction)((FormDataDialog)this).Context;
            ImportDir imd = xia.Parent.Parent;

            // A null wrapper means there is no repository connection, which stops the preview with
            // an error message.
            if (getIxWrapper() != null)
            {
                // Only the first business-object mapping is previewed, with the business object
                // that the mapping names.
                if (ir.BusinessObjectMappings.Count > 0)
                {
                    BusinessObjectContext bctx = new BusinessObjectContext();
                    BusinessObjectMapping map = ir.BusinessObjectMappings[0];
                    // The business object is looked up by the mapping's ObjectID.
                    BusinessObject bo = ir.BusinessObjects.GetById(map.ObjectID.Value);

                    Belveza.Ftp4Elo.Client.ComServer.Application comApp = new Belveza.Ftp4Elo.Client.ComServer.Application();

                    bctx.Object = bo;
                    bctx.IXWrapper = getIxWrapper();
                    bctx.Mapping = map;
                    bctx.ImportAction = xia;
                    bctx.ImportRule = ir;
                    
                    // The context bundles the object, wrapper, mapping, action and rule for the
                    // keywording dialog of the COM server application. Null is passed as the
                    // second argument.
                    comApp.ShowKeywordingDialog(bctx, null);
                }
                else
                {
                    XtraMessageBox.Show("No business objects have been specified. Cannot continue.",
                        "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                XtraMessageBox.Show("No connection to ELO repository!",
                    "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnPropBagFromXML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Requires the form to be a FormDataDialog with an ImportRule DataSource; the new bags
            // are added to that rule.
            ImportRule ir = (ImportRule)((FormDataDialog)this).DataSource;
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                fd.Filter = "XML files (*.xml)|*.xml";
                // Several XML files can be picked. Each is handled on its own, with its own
                // success or failure message.
                fd.Multiselect = true;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    // Declared outside the loop, so the format chosen for the first unrecognized
                    // file is reused for every later one in the same selection without asking
                    // again.
                    XMLMetaDocumentFormat fsel = null;
                    foreach (string f in fd.FileNames)
                    {
                        try
                        {
                            ECM.Formats.Xml.XMLMetaDocument[] dox = null;
                            bool multi = false;

                            // Files in the native XML meta format are read directly. multi tells
                            // whether the file holds a container of several documents or a single
                            // document.
                            if (ECM.Formats.Xml.XMLMetaDocument.IsValidFile(f, ref multi))
                            {
                                if (multi)
                                    dox = ECM.Formats.Xml.XMLMetaDocumentContainer.FromFile(f).Documents;
                                else dox = new ECM.Formats.Xml.XMLMetaDocument[] { 
                                ECM.Formats.Xml.XMLMetaDocument.FromFile(f) };
                            }
                            else 
                            {
                                // The registered formats are sorted before they are offered, so
                                // the list order comes from their own comparison.
                                List<XMLMetaDocumentFormat> formats = new List<XMLMetaDocumentFormat>();
                                formats.AddRange(ServerConfig.GetInstance().FormatRegistry.Formats.ToArray());
                                formats.Sort();

                                if (fsel == null)
                                {
                                    using (Belveza.Forms.RadioButtonDialog frm = new Belveza.Forms.RadioButtonDialog())
                                    {
                                        frm.DisplayMember = "Caption";
                                        frm.DataSource = formats;
                                        // Cancel leaves the whole handler. Remaining files are
                                        // skipped, while bags already added from earlier files
                                        // stay on the rule.
                                        if (frm.ShowDialog() == DialogResult.Cancel)
                                        {
                                            return;
                                        }
                                        fsel = (XMLMetaDocumentFormat)frm.SelectedOptionValue;
                                    }
                                }
                                // The file is converted with the chosen format into one document.
                                dox = new ECM.Formats.Xml.XMLMetaDocument[] { 
                                XMLMetaDocumentFormatConverter.Convert(fsel, f) }; 
                            }

                            // Each document becomes its own bag named after the file, so a
                            // container file holding three documents adds three bags with the same
                            // name.
                            foreach(ECM.Formats.Xml.XMLMetaDocument dx in dox) {
                                SimulationPropertyBag spb = new SimulationPropertyBag();
                                spb.Name = Path.GetFileName(f);
                                spb.Description = "Imported from " + f;
                                // Metadata keys become properties named in braces; for example, a
                                // key Invoice becomes {Invoice}, the same placeholder form the
                                // Sys-Variables group uses.
                                foreach (ECM.Formats.Xml.XMLMetaKey key in dx.Metadata)
                                {
                                    spb.Properties.Add(new SimulationProperty() { 
                                        Name = "{" + key.Name + "}", 
                                        Value = key.Value 
                                    });
                                }

                                if (!string.IsNullOrEmpty(dx.DocFile))
                                {
                                    // The document file supplies both the bare file-name variable
                                    // and the full-path variable. Neither is set when DocFile is
                                    // null or empty.
                                    spb.Properties.Set("{$DocFileName}",
                                        Path.GetFileName(dx.DocFile));
                                    spb.Properties.Set("{$DocFileName.FullPath}",
                                        dx.DocFile);
                                }

                                if (!string.IsNullOrEmpty(dx.FileName))
                                {
                                    spb.Properties.Set("{$MetaFileName}",
                                        Path.GetFileName(dx.FileName));
                                    spb.Properties.Set("{$MetaFileName.FullPath}",
                                        dx.FileName);
                                }

                                ir.SimulationPropertyBags.Add(spb);
                            }
                            // Shown once per file, after all of that file's documents have been
                            // added.
                            XtraMessageBox.Show("New property bag created.", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            // Any exception while reading, converting or adding is reported as an
                            // unrecognized format, and the loop continues with the next file.
                            XtraMessageBox.Show("The file format is not being recognized.",
                                "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        private void btnPropBagFromCSV_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ImportRule ir = (ImportRule)((FormDataDialog)this).DataSource;
            string msg = "Specify file paths of CSV for the data set, Row-Id column for merge, Max-Records";
            // The prompt is prefilled with a sample of the expected layout, one entry per line:
            // the CSV paths, then the merge column, then the record count.
            string tplt = "C:\\TestDaten\\CSV\\bestellungen\\bestellungen.2021.csv\r\nC:\\TestDaten\\CSV\\produkte\\produkte.2021.csv\r\nBestellnummer\r\n1";

            if (Belveza.Forms.DialogTools.PromptInput("Sample data from CSV", msg, true,
                    ref tplt, false) == true)
            {
                // The prompt text is split on line feeds and each line trimmed, which also strips
                // the carriage returns. A line with a colon or a rooted path is taken as a path and
                // kept only if the file exists; the first integer line sets Max-Records, and the first
                // remaining line names the merge column.
                string[] content = tplt.Split('\n');
                List<string> fileNames = new List<string>();
                int? recs = null;
                string col = null;
                bool fall = true;

                for (int i = 0; i < content.Length; i++)
                {
                    content[i] = content[i].Trim();
                    // A colon anywhere in the line marks it as a path. A column name containing a
                    // colon would therefore be treated as a file and dropped unless such a file
                    // exists.
                    if (content[i].Contains(":") || Path.IsPathRooted(content[i]))
                    {
                        //assume path
                        try
                        {
                            if (File.Exists(content[i]))
                            {
                                fileNames.Add(content[i]);
                            }
                        }
                        catch (Exception fex)
                        {
                        }
                    }
                    else
                    {
                        int recsTmp = 0;
                        // For example, the lines "C:\data\a.csv", "OrderNo" and "5" give fileNames
                        // [C:\data\a.csv] if that file exists, col "OrderNo" and recs 5. Later
                        // number or text lines are ignored. An empty line counts as text, so an
                        // empty line before the column line sets col to an empty string.
                        if (int.TryParse(content[i], out recsTmp))
                        {
                            if (!recs.HasValue)
                                recs = recsTmp;
                        }
                        else if (col == null) col = content[i];
                    }
                }

                // Without a number line, one record is imported.
                if (!recs.HasValue) recs = 1;

                CYMEVEL.Data.Csv.CsvDataSet ds = new CYMEVEL.Data.Csv.CsvDataSet(fileNames.ToArray(),
                    col, fall);

                // Only the first table of the data set is read.
                DataTable tbl = ds.Tables[0];
                int rec = 0;

                string filex = string.Join(", ", fileNames.ToArray());
                foreach (DataRow drx in tbl.Rows)
                {
                    // The merge column is passed along when each row is turned into a document.
                    ECM.Formats.Xml.XMLMetaDocument doc = ECM.Formats.Xml.XMLMetaDocument.FromDataRow(drx, col);
                    rec++;
                    SimulationPropertyBag spb = new SimulationPropertyBag();
                    // For example, files C:\a.csv and C:\b.csv give the name "C:\a.csv_C:\b.csv"
                    // and a description with a 1-based record number.
                    spb.Name = filex.Replace(", ", "_");
                    spb.Description = "Imported from [" + filex + "], Record #" + (rec);
                    foreach (ECM.Formats.Xml.XMLMetaKey key in doc.Metadata)
                    {
                        SimulationProperty simx = new SimulationProperty()
                        {
                            Name = "{" + key.Name + "}",
                            Value = key.Value
                        };
                        try
                        {
                            // A type name that is missing or not a SimulationPropertyType member
                            // makes Parse throw. The exception is ignored, and the property keeps
                            // its default type.
                            simx.Type = (SimulationPropertyType)Enum.Parse(typeof(SimulationPropertyType), key.Type);
                        }
                        catch (Exception pex)
                        {
                        }
                        spb.Properties.Add(simx);
                    }

                    foreach (var tc in doc.Tables)
                    {
                        // Only the first row of each table is used. Each of its values becomes a
                        // property named {table::column}, for example {Items::Price}.
                        if(tc.Rows.Count > 0) {
                            var row = tc.Rows[0];
                            foreach (var vx in row.Values) 
                            {
                                string vname = "{" + tc.Name + "::" + vx.Name + "}";

                                SimulationProperty simx = new SimulationProperty()
                                {
                                    Name = vname,
                                    Value = vx.Value
                                };
                                try
                                {
                                    simx.Type = (SimulationPropertyType)Enum.Parse(typeof(SimulationPropertyType), vx.Type);
                                }
                                catch (Exception pex)
                                {
                                }
                                spb.Properties.Add(simx);
                            }
                        }
                    }

                    ir.SimulationPropertyBags.Add(spb);

                    // The check comes after the bag is added, so one bag is created even when recs
                    // is 0 or negative, provided the table has rows. With recs 5 and 3 rows, all 3
                    // are imported.
                    if (rec >= recs) break;
                }
            }
        }
    }
}
