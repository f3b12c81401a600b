/*
 * Shows one configuration object in a ribbon dialog for editing. Assigning DataSource builds one
 * editor control for each descriptor in EditControls, or a generated editor layout when a lone
 * descriptor has no control type. Each control becomes an item in a docked navigation bar, grouped
 * by chapter, and only the first is visible. For an import rule, the dialog also tries to lock the
 * rule's definition file, restores the last simulation file, and shows the export menu and
 * mini-client group; without the lock, saving is refused. Saving validates through ISaveEvents,
 * and closing compares an MD5 snapshot taken at load time to decide whether to ask about unsaved
 * changes. Ribbon buttons for data actions are rebuilt from DataActionAttribute on the data
 * object's type, and the PS4ELO export turns the rule's mask and meta mappings into a PowerShell
 * script.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using Belveza.Forms.ControlBuilder;
using Belveza.Forms.Attributes;
using Belveza.Security;
using DevExpress.XtraBars;
using Belveza.Forms;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using IDataSourceControl = Belveza.Forms.Attributes.IDataSourceControl;
using System.Drawing;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    /// <summary>
    /// Callers fill EditControls first, optionally set Context, then assign DataSource. That
    /// assignment does all the building, so it must come last.
    /// </summary>
    public class FormDataDialog : FormRibbon
    {
        private DevExpress.XtraEditors.GroupControl gcMain;
        private DevExpress.XtraEditors.PanelControl panelMain;
        private System.Windows.Forms.Timer tmrFocus;
        private DevExpress.XtraEditors.PanelControl panelPB;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.BarButtonItem btnNew;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem navBarItem1;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private DevExpress.XtraBars.BarEditItem beSimPropertyBag;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dpNavigation;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpData;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rgrpMiniClient;
        private DevExpress.XtraBars.BarButtonItem btnMiniClient;
        /// <summary>
        /// The single visible editor inside gcMain. Navigation swaps it, and the focus timer and
        /// the save validation fallback use it.
        /// </summary>
        private Control m_activeControl = null;
        private object m_context = null;
        private object m_dataSource = null;
        /// <summary>
        /// Filled by the caller through EditControls before DataSource is assigned. Descriptor
        /// order sets the order of the navigation items, and the first created control is the one
        /// shown.
        /// </summary>
        private List<EditControlDescriptor> m_editControls = new List<EditControlDescriptor>();
        /// <summary>
        /// Stays true until the DataSource setter has finished adding groups and items. Until then,
        /// SelectedLinkChanged ignores the selection events raised while the navigation bar is
        /// rebuilt.
        /// </summary>
        private bool m_isInitting = true;
        /// <summary>
        /// Hash snapshot taken at the end of a successful load and compared in OnClosing. It stays
        /// empty for data that is not ICloningBase; OnClosing also uses an empty string for such
        /// data, so those objects never trigger the save prompt.
        /// </summary>
        private String m_dataMD5 = String.Empty;
        private BarSubItem m_btnExport = null;
        private BarButtonItem m_btnExportGen1FormPart = null;
        private BarButtonItem m_btnExportGen1Ps4Elo = null;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup m_dataActionRibbonGroup = null;
        /// <summary>
        /// Tracks the buttons created by UpdateDataActionButtons, so the next call can unlink,
        /// remove and dispose them before building new ones.
        /// </summary>
        private readonly List<BarButtonItem> m_dataActionButtons = new List<BarButtonItem>();
        /// <summary>
        /// Held while an import rule is being edited. It is released when DataSource is assigned
        /// again and in OnClosed.
        /// </summary>
        private ImportRuleFileLock m_importRuleFileLock = null;
        /// <summary>
        /// Set when the rule file lock could not be taken. While set, OnSave returns false, and the
        /// DataSource setter returns before the simulation, ribbon and snapshot setup.
        /// </summary>
        private bool m_lockUnavailable = false;
        /// <summary>
        /// Keeps OnClosing from asking twice. OnSave sets it before Hide, so closing after a
        /// successful save skips the prompt; it is cleared when validation fails or the user
        /// cancels the prompt.
        /// </summary>
        private bool m_questionAsked = false;
        private System.ComponentModel.IContainer components = null;

        public FormDataDialog()
        {
            InitializeComponent();
            // The export menu and the Actions group are added to the ribbon here but stay hidden
            // until a DataSource assignment decides what to show.
            InitializeExportMenu();
            EnsureDataActionRibbonGroup();
            ScreenCapture.RegisterHotKey(this);

            // Picks the navigation bar view that matches the current skin. For a skin named
            // "Office 2019 Colorful" the key is "SkinNav:Office 2019 Colorful"; if no such view is
            // registered, the designer's view stays.
            var skinShortName = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName;
            if (navBarControl1.AvailableNavBarViews["SkinNav:"+ skinShortName] != null)
            {
                navBarControl1.View = navBarControl1.AvailableNavBarViews["SkinNav:"+ skinShortName];
            }
        }

        /// <summary>
        /// Setting the context calls OnContextChanged, so the expression editor picks up a new
        /// import action straight away.
        /// </summary>
        public object Context
        { 
            get {return m_context;}
            set
            {
                m_context = value;
                OnContextChanged();
            }
        }

        public object DataSource
        {
            get {return m_dataSource;}
            set
            {
                // Releases any lock taken for the previous object before anything else, so
                // reassigning never keeps the old rule's file locked. This also clears
                // m_lockUnavailable.
                ReleaseImportRuleLock();
                // The config store, the server config, its repositories and every config file are
                // added as context objects to the builder used for generated editors.
                var dgr = new Belveza.Forms.ControlBuilder.WinFormsControlBuilder();
                dgr.ContextObjects.Add(Ftp4EloConfigDashboard.ConfigStore);
                dgr.ContextObjects.Add(ServerConfig.GetInstance());
                dgr.ContextObjects.Add(ServerConfig.GetInstance().Repositories);
                foreach (var i in Ftp4EloConfigDashboard.ConfigStore.GetConfigFiles())
                    dgr.ContextObjects.Add(i);

                // clear previous controls
                navBarControl1.Groups.Clear();
                
                // Maps each chapter caption to its navigation group, so descriptors with the same
                // Chapter share one group.
                Dictionary<string, NavBarGroup> dict = new Dictionary<string, NavBarGroup>();
                NavBarItem pickedItem = null;
                
                navBarControl1.Items.Clear();
                gcMain.Controls.Clear();

                // Counts only the controls actually created. Descriptors skipped by the continue
                // below do not advance it, so the first created control becomes active and every
                // later one starts hidden.
                int cidx = 0;
                for(var stidx=0; stidx<m_editControls.Count; stidx++)
                {
                    EditControlDescriptor i = m_editControls[stidx];
                    Control ctrl = null;
                    if (i.ControlType != null)
                    {
                        try
                        {
                            // Needs a public parameterless constructor. Constructor failures
                            // arrive wrapped by Activator, which is why the filter checks the
                            // whole inner chain.
                            ctrl = (Control)Activator.CreateInstance(i.ControlType);
                        }
                        catch (Exception ex) when (!EloClientAvailability.IsAvailable && IsAssemblyLoadFailure(ex))
                        {
                            // Shown only when the client is unavailable and the failure comes from
                            // loading an assembly or type. The section then shows the reason and
                            // the innermost error instead of a blank area. Any other exception
                            // leaves the setter.
                            ctrl = new LabelControl
                            {
                                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical,
                                Padding = new Padding(16),
                                Text = EloClientAvailability.UnavailableMessage
                                    + Environment.NewLine + Environment.NewLine
                                    + "This import-rule section cannot be displayed."
                                    + Environment.NewLine
                                    + GetRootMessage(ex)
                            };
                        }
                    }
                    else
                    {
                        // A descriptor without ControlType gets a generated editor layout only
                        // when it is the sole descriptor. With two or more descriptors it is
                        // skipped and gets no navigation item.
                        if (m_editControls.Count > 1)
                            continue;

                        LayoutControl lc = new LayoutControl();
                        LayoutControlGroup lg = lc.AddGroup("Controls");
                        // Installs editors for the assigned object into a "Controls" group of a
                        // fresh layout control, which then stands in as that descriptor's control.
                        dgr.InstallEditors(lg, value, true, EditorLabelLocation.Default);
                        ctrl = lc;
                    }
                    ctrl.Dock = DockStyle.Fill;
                    // Post-increment: the first control sees 0 and becomes m_activeControl; the
                    // second sees 1 and is hidden, and so on.
                    if (cidx++ > 0) 
                        ctrl.Visible = false;
                    else
                        m_activeControl = ctrl;

                    if (m_editControls.Count > 0)
                    {
                        // Items are grouped by chapter text. Only the first group created is
                        // expanded; later chapters start collapsed.
                        string chap = i.Chapter;
                        NavBarGroup ng = null;

                        if (dict.ContainsKey(chap))
                        {
                            ng = dict[chap];
                        }
                        else
                        {
                            ng = navBarControl1.Groups.Add();
                            ng.Caption = chap;
                            if (dict.Count == 0)
                                ng.Expanded = true;
                            dict.Add(chap, ng);
                        }

                        var item = navBarControl1.Items.Add();
                        item.Caption = i.Caption;
                        // The Tag carries the control, so navBarControl1_SelectedLinkChanged can
                        // show the section for the selected link.
                        item.Tag = ctrl;
                        if (i.LargeImage != null)
                            item.LargeImage = i.LargeImage;
                        if (i.SmallImage != null)
                            item.SmallImage = i.SmallImage;
                        ng.ItemLinks.Add(item);
                        item.LinkPressed += new NavBarLinkEventHandler(navItem_LinkPressed);
                    }

                    // Controls that run background work drive the progress panel through these two
                    // events.
                    if (ctrl is IBackgroundTaskControl)
                    {
                        IBackgroundTaskControl bc = (IBackgroundTaskControl)ctrl;
                        bc.BackgroundTaskFinished += new EventHandler(taskControl_BackgroundTaskFinished);
                        bc.BackgroundTaskStarted += new BackgroundTaskHandler(taskControl_BackgroundTaskStarted);
                    }
                    gcMain.Controls.Add(ctrl);
                    gcMain.ShowCaption = false;
                    m_dataSource = value;
                    // Each section that accepts a data source gets the same object, so all
                    // sections edit one shared instance.
                    if (ctrl is IDataSourceControl)
                        ((IDataSourceControl)ctrl).DataSource = value;
                    // A tagged control sets the group, form and dock panel texts. When several
                    // controls are tagged, the last one created wins until the user navigates.
                    if (ctrl is ITaggedUserControl)
                    {
                        var tuc = (ITaggedUserControl)ctrl;
                        gcMain.Text = tuc.Description;
                        this.Text = tuc.Caption;
                        dpData.Text = tuc.Description;
                    }
                    // Grows the form when a control's minimum size does not fit. With more than
                    // one descriptor, the navigation bar's width is taken off first. Example: a
                    // 725×402 area minus a 193-wide bar leaves 532×402; a control needing 600×450
                    // gives cw=68 and ch=48+30 (progress panel height), so the form grows by 68
                    // and 78.
                    var rect = gcMain.DisplayRectangle;
                    if (m_editControls.Count > 1)
                    {
                        rect = new Rectangle(rect.Left, rect.Top, rect.Width - navBarControl1.Width, rect.Height);
                    }
                    if (ctrl.MinimumSize.Width > rect.Width || ctrl.MinimumSize.Height > rect.Height)
                    {
                        var cw = ctrl.MinimumSize.Width - rect.Width;
                        var ch = ctrl.MinimumSize.Height - rect.Height;
                        ch += panelPB.Height;
                        if (cw > 0)
                            Width += cw;
                        if (ch > 0)
                            Height += ch;
                    }
                }
                // The navigation bar shows only when there is more than one descriptor to switch
                // between.
                navBarControl1.Visible = m_editControls.Count > 1;

                if (value is ImportRule)
                {
                    // When another user holds the lock, the object is still kept as DataSource but
                    // the setter returns here. Selecting the first link, the focus timer, the
                    // dirty reset, the MD5 snapshot and the data action buttons are all skipped,
                    // and m_isInitting stays set.
                    TryAcquireImportRuleLock((ImportRule)value);
                    if (m_lockUnavailable)
                    {
                        m_dataSource = value;
                        return;
                    }

                    var ir = (ImportRule)value;
                    FormExpressionEditor.ImportRule = ir;
                    // The history maps a rule GUID string to a simulation file GUID string. When
                    // an entry exists and the file is still found, that file is reloaded into the
                    // simulation.
                    var selectedSimText = ir.GetConfigCache().ImportRuleSimFileHistory[ir.Guid.ToString()];
                    if (!String.IsNullOrEmpty(selectedSimText))
                    {
                        var simFile = ir.GetConfigCache().XMLSimulationFiles.GetByGuid(selectedSimText);
                        if (simFile != null)
                            RefreshXMLSimulationFile(simFile);
                    }
                    RefreshSimMenu();
                    // The mini-client group is added to the page only once, however often
                    // DataSource is reassigned.
                    if (!ribbonPage1.Groups.Contains(rgrpMiniClient))
                        ribbonPage1.Groups.Add(rgrpMiniClient);
                    SetExportMenuVisible(true);
                }
                else
                {
                    // Objects that are not import rules get neither the mini-client group nor the
                    // export menu.
                    rgrpMiniClient.Visible = false;
                    SetExportMenuVisible(false);
                }

                // True only for exactly one group holding exactly one link. The navigation dock
                // panel is then hidden because there is nothing to switch to.
                var onlyOneGroup = navBarControl1.Groups.Count == 1 && navBarControl1.Groups[0].ItemLinks.Count == 1;
                m_isInitting = false;
                // Needs at least one group with at least one link, so EditControls must yield at
                // least one navigation item. The flag is cleared first, so this selection reaches
                // the handler; the control is already active there, so only the captions update.
                navBarControl1.SelectedLink = navBarControl1.Groups[0].ItemLinks[0];
                // The timer moves focus to the active control after the setter has returned.
                tmrFocus.Enabled = true;

                if (onlyOneGroup)
                {
                    dpNavigation.Hide();
                }

                // Change-detection baseline: the dirty flag is cleared and the MD5 is taken only
                // after every control has been bound to the object.
                if (value is IDirty)
                    ((IDirty)value).IsDirty = false;
                if (value is ICloningBase)
                    m_dataMD5 = ((ICloningBase)value).GetMD5();
                UpdateDataActionButtons(value);
            }
        }

        /// <summary>
        /// Walks the exception and each inner exception. It returns true if any of them is a
        /// file-not-found, file-load, type-load or reflection type-load failure; for example, a
        /// TargetInvocationException wrapping a FileNotFoundException gives true.
        /// </summary>
        private static bool IsAssemblyLoadFailure(Exception exception)
        {
            for (; exception != null; exception = exception.InnerException!)
            {
                if (exception is System.IO.FileNotFoundException
                    || exception is System.IO.FileLoadException
                    || exception is TypeLoadException
                    || exception is System.Reflection.ReflectionTypeLoadException)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the innermost exception's message. The argument must not be null.
        /// </summary>
        private static string GetRootMessage(Exception exception)
        {
            for (; exception.InnerException != null; exception = exception.InnerException) { }
            return exception.Message;
        }

        /// <summary>
        /// Lets callers see that the file lock for the current import rule could not be taken.
        /// </summary>
        public bool LockUnavailable
        {
            get { return m_lockUnavailable; }
        }

        /// <summary>
        /// Resets the unavailable flag, then tries to lock the file of the rule's grandparent.
        /// Without a file name, no lock is taken and the rule counts as available. A null result
        /// marks the rule unavailable and builds a message such as "...currently locked by user
        /// 'admin':\r\nrules.xml"; the user part is left out when no blocking user is reported.
        /// </summary>
        private void TryAcquireImportRuleLock(ImportRule importRule)
        {
            m_lockUnavailable = false;

            var fileName = GetImportRuleFileName(importRule);
            if (String.IsNullOrWhiteSpace(fileName))
                return;

            string blockingUser;
            m_importRuleFileLock = ImportRuleFileLock.TryAcquire(
                fileName,
                Environment.UserName,
                out blockingUser);
            if (m_importRuleFileLock == null)
            {
                m_lockUnavailable = true;
                var message = "The import rule definition file is currently locked";
                if (!String.IsNullOrWhiteSpace(blockingUser))
                    message += " by user '" + blockingUser + "'";
                message += ":\r\n" + System.IO.Path.GetFileName(fileName);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                    this,
                    message,
                    "Import rule locked",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns null when the rule or either ancestor is missing, which makes
        /// TryAcquireImportRuleLock skip locking.
        /// </summary>
        private static string GetImportRuleFileName(ImportRule importRule)
        {
            if (importRule == null ||
                importRule.Parent == null ||
                importRule.Parent.Parent == null)
                return null;

            return importRule.Parent.Parent.FileName;
        }

        /// <summary>
        /// Disposing the lock frees the file. A second call finds the field null and only clears
        /// the flag.
        /// </summary>
        private void ReleaseImportRuleLock()
        {
            if (m_importRuleFileLock != null)
            {
                m_importRuleFileLock.Dispose();
                m_importRuleFileLock = null;
            }
            m_lockUnavailable = false;
        }

        private void navItem_LinkPressed(object sender, NavBarLinkEventArgs e)
        {
        }

        /// <summary>
        /// Shows the progress panel with the task's caption. It then pumps the message queue so the
        /// panel and caption are painted right away.
        /// </summary>
        void taskControl_BackgroundTaskStarted(object sender, string caption)
        {
            marqueeProgressBarControl1.Text = caption;
            marqueeProgressBarControl1.Enabled = true;
            panelPB.Visible = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Hides the progress panel and restarts the focus timer so focus returns to the active
        /// section.
        /// </summary>
        void taskControl_BackgroundTaskFinished(object sender, EventArgs e)
        {
            marqueeProgressBarControl1.Enabled = false;
            panelPB.Visible = false;
            tmrFocus.Enabled = true;
        }

        public List<EditControlDescriptor> EditControls
        {
            get { return m_editControls; }
        }

        /// <summary>
        /// One-shot use: the timer disables itself before focusing, so each Enabled = true yields
        /// one focus attempt.
        /// </summary>
        private void tmrFocus_Tick(object sender, EventArgs e)
        {
            tmrFocus.Enabled = false;
            if (m_activeControl != null)
            {
                focusRecursive(m_activeControl);
            }
        }

        private bool focusRecursive(Control parent)
        {
            bool i = false; 
            parent.Focus();


            return i;
        }

        /// <summary>
        /// Only XMLImportAction and AutomationServiceAction contexts are passed to the expression
        /// editor. Any other context leaves its import action as it was.
        /// </summary>
        protected virtual void OnContextChanged()
        {
            if (Context is XMLImportAction || Context is AutomationServiceAction)
            {
                FormExpressionEditor.ImportAction = (Action)Context;
            }
        }

        /// <summary>
        /// Refused when the rule file lock is unavailable. The flag is set before validation, so
        /// the close caused by Hide does not ask again.
        /// </summary>
        protected override bool OnSave()
        {
            if(m_lockUnavailable)
                return false;

            base.OnSave();
            m_questionAsked = true;
            var ac = this.ActiveControl;
                // Moves focus off the active editor to the status bar before validating, so the
                // editor leaves edit mode first.
                if (ac != null)
                {
                    ribbonStatusBar.Focus();
                }
                Invalidate(true);

            var ok = true;
            // The data object's own validation takes precedence; the active control validates only
            // when the data object does not implement ISaveEvents. If neither does, ok stays true.
            if (this.DataSource is ISaveEvents)
                ok = ((ISaveEvents)this.DataSource).OnValidate();
            else if (m_activeControl is ISaveEvents)
                ok = ((ISaveEvents)m_activeControl).OnValidate();

            if (ok)
            {
                // Success sets DialogResult OK and hides the form, which ends a modal session.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                Hide();
                return true;
            }
            // After a failed validation, a later close attempt asks about unsaved changes again.
            m_questionAsked = false;
            return false;
        }

        /// <summary>
        /// Runs base handling first, then prompts at most once. Data that is not ICloningBase
        /// hashes to an empty string and matches the empty snapshot, so it never prompts. Yes saves
        /// and cancels the close if saving fails; No closes without saving; Cancel keeps the form
        /// open and allows asking again.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (m_questionAsked)
                return;

            m_questionAsked = true;
            var md5 = (this.DataSource as ICloningBase)?.GetMD5() ?? String.Empty;

            if (md5 != m_dataMD5)
            {
                var dlgResult = DevExpress.XtraEditors.XtraMessageBox.Show(
                    "Record has been changed. Do you want to save?",
                    "QUESTION",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (dlgResult == System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = !OnSave();
                }
                else if (dlgResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    m_questionAsked = false;
                }
            }
        }

        /// <summary>
        /// Releases the rule file lock before base close handling runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            ReleaseImportRuleLock();
            base.OnClosed(e);
        }

        /// <summary>
        /// Ignored while the setter is rebuilding. Otherwise it hides the old section and shows,
        /// raises and focuses the linked one, then refreshes the captions from a tagged control
        /// even when the same link is selected again.
        /// </summary>
        private void navBarControl1_SelectedLinkChanged(object sender, DevExpress.XtraNavBar.ViewInfo.NavBarSelectedLinkChangedEventArgs e)
        {
            if (m_isInitting) 
                return;
            
            if (e.Link.Item != null && e.Link.Item.Tag != null)
            {
                Control newctrl = (Control)e.Link.Item.Tag;
                if (!newctrl.Equals(m_activeControl))
                {
                    m_activeControl.Visible = false;
                    m_activeControl = newctrl;
                    m_activeControl.Visible = true;
                    m_activeControl.BringToFront();
                    m_activeControl.Focus();
                }
                if (m_activeControl is ITaggedUserControl)
                {
                    ITaggedUserControl tuc = (ITaggedUserControl)m_activeControl;
                    gcMain.Text = ((ITaggedUserControl)m_activeControl).Description;
                    this.Text = tuc.Caption;
                    dpData.Text = tuc.Description;
                }
            }
        }

        /// <summary>
        /// Starts the mini client in simulation mode for the current rule. It needs an Action
        /// context whose grandparent is the import directory. With several business objects the
        /// user picks one, and a negative answer from the prompt aborts. The client then gets the
        /// rule, the directory, its alias and the business object name, with empty command-line
        /// arguments.
        /// </summary>
        private void btnMiniClient_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Belveza.Ftp4Elo.Client.ComServer.Application app = new Client.ComServer.Application();
            Belveza.Ftp4Elo.Client.ComServer.KeywordingDialogContext ctx = new Client.ComServer.KeywordingDialogContext();
            var rule = DataSource as ImportRule;
            Belveza.Ftp4Elo.Configuration.Action action = Context as Belveza.Ftp4Elo.Configuration.Action;
            if (action == null)
            {
                Belveza.Forms.DialogTools.ShowAlertBox("Rule is not assigned to a import action (import job)");
                return;
            }
            var importDir = action.Parent.Parent;
            Belveza.Ftp4Elo.Configuration.BusinessObject bo = null;

            if (importDir == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Import-Directory is null (Context := " + Context?.ToString() + ")", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (rule.BusinessObjects.Count > 0)
            {
                if (rule.BusinessObjects.Count > 1)
                {
                    var bos = (from i in rule.BusinessObjects select i.Name).ToArray();
                    var res = (bos.Length == 1) ? 0 : Belveza.Forms.DialogTools.PromptOptions("Choose your business objects", bos, 400, 300);
                    if (res < 0)
                    {
                        return;
                    }
                    else
                        bo = rule.BusinessObjects.GetByName(bos[res]);
                }
                else
                {
                    bo = rule.BusinessObjects[0];
                }
                ctx.ImportRule = rule;
                ctx.ImportDir = importDir;
                ctx.ImportDirName = importDir.Alias;
                ctx.BusinessObjectName = bo.Name;
                ctx.Simulate = true;
                app.RunCommand(new string[0], ctx);
            }
            else
            {
                Belveza.Forms.DialogTools.ShowInfoBox("No business objects available in current import rule");
            }

        }

        /// <summary>
        /// Builds an Export submenu holding two buttons. Ids come from the ribbon manager so they
        /// do not clash. The items are registered with the ribbon before the submenu links them,
        /// any earlier link in the file group is removed so the menu appears once, and the menu
        /// starts hidden.
        /// </summary>
        private void InitializeExportMenu()
        {
            m_btnExport = new BarSubItem();
            m_btnExport.Caption = "Export";
            m_btnExport.Name = "btnExport";
            m_btnExport.Id = MainRibbon.Manager.GetNewItemId();
            m_btnExport.Visibility = BarItemVisibility.Always;
            m_btnExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            m_btnExport.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_btnExport.Enabled = true;

            m_btnExportGen1FormPart = new BarButtonItem();
            m_btnExportGen1FormPart.Caption = "Export to Gen1 Form Part";
            m_btnExportGen1FormPart.Name = "btnExportGen1FormPart";
            m_btnExportGen1FormPart.Id = MainRibbon.Manager.GetNewItemId();
            m_btnExportGen1FormPart.Visibility = BarItemVisibility.Always;
            m_btnExportGen1FormPart.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            m_btnExportGen1FormPart.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_btnExportGen1FormPart.Enabled = true;
            m_btnExportGen1FormPart.ItemClick += new ItemClickEventHandler(m_btnExportGen1FormPart_ItemClick);

            m_btnExportGen1Ps4Elo = new BarButtonItem();
            m_btnExportGen1Ps4Elo.Caption = "Generation 1 PS4ELO Export ...";
            m_btnExportGen1Ps4Elo.Name = "btnExportGen1Ps4Elo";
            m_btnExportGen1Ps4Elo.Id = MainRibbon.Manager.GetNewItemId();
            m_btnExportGen1Ps4Elo.Visibility = BarItemVisibility.Always;
            m_btnExportGen1Ps4Elo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            m_btnExportGen1Ps4Elo.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_btnExportGen1Ps4Elo.Enabled = true;
            m_btnExportGen1Ps4Elo.ItemClick += new ItemClickEventHandler(m_btnExportGen1Ps4Elo_ItemClick);

            MainRibbon.Items.Add(m_btnExport);
            MainRibbon.Items.Add(m_btnExportGen1FormPart);
            MainRibbon.Items.Add(m_btnExportGen1Ps4Elo);

            m_btnExport.LinksPersistInfo.Clear();
            m_btnExport.AddItem(m_btnExportGen1FormPart);
            m_btnExport.AddItem(m_btnExportGen1Ps4Elo);

            if (MainFileRibbonGroup.ItemLinks.Any(i => object.Equals(i.Item, m_btnExport)))
                MainFileRibbonGroup.ItemLinks.Remove(m_btnExport);
            MainFileRibbonGroup.ItemLinks.Add(m_btnExport, true);
            MainFileRibbonGroup.Visible = true;
            SetExportMenuVisible(false);
        }

        /// <summary>
        /// Never plus disabled hides the menu completely. The null checks cover calls made before
        /// InitializeExportMenu has run. Reselecting the main page and relayouting makes the change
        /// visible at once.
        /// </summary>
        private void SetExportMenuVisible(bool visible)
        {
            if (m_btnExport != null)
            {
                m_btnExport.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
                m_btnExport.Enabled = visible;
            }
            if (m_btnExportGen1FormPart != null)
            {
                m_btnExportGen1FormPart.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
                m_btnExportGen1FormPart.Enabled = visible;
            }
            if (m_btnExportGen1Ps4Elo != null)
            {
                m_btnExportGen1Ps4Elo.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
                m_btnExportGen1Ps4Elo.Enabled = visible;
            }
            MainRibbon.SelectedPage = MainRibbonPage;
            MainRibbon.Refresh();
            MainRibbon.PerformLayout();
        }

        /// <summary>
        /// Creates the Actions group only once, placed just before the exit group so it sits to its
        /// left. It is appended at the end when no exit group is found.
        /// </summary>
        private void EnsureDataActionRibbonGroup()
        {
            if (m_dataActionRibbonGroup != null)
                return;

            m_dataActionRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup
            {
                Name = "rpgDataActions",
                Text = "Actions",
                Visible = false
            };

            var exitIndex = MainRibbonPage.Groups.IndexOf(MainExitRibbonGroup);
            if (exitIndex >= 0)
                MainRibbonPage.Groups.Insert(exitIndex, m_dataActionRibbonGroup);
            else
                MainRibbonPage.Groups.Add(m_dataActionRibbonGroup);
        }

        /// <summary>
        /// First removes and disposes the buttons from the previous object. Then it reads the
        /// DataActionAttribute entries of the runtime type, including inherited ones, and makes one
        /// button per attribute that has an ActionType. Example: an empty Caption with ActionType
        /// ValidateAction gives the caption "ValidateAction" and the name
        /// "btnDataAction_ValidateAction". The group is visible only when at least one button
        /// exists.
        /// </summary>
        private void UpdateDataActionButtons(object dataContext)
        {
            EnsureDataActionRibbonGroup();

            foreach (var btn in m_dataActionButtons)
            {
                m_dataActionRibbonGroup.ItemLinks.Remove(btn);
                MainRibbon.Items.Remove(btn);
                btn.Dispose();
            }
            m_dataActionButtons.Clear();

            if (dataContext == null)
            {
                m_dataActionRibbonGroup.Visible = false;
                return;
            }

            var attrs = dataContext.GetType().GetCustomAttributes(typeof(DataActionAttribute), true)
                .OfType<DataActionAttribute>().ToArray();

            if (attrs.Length == 0)
            {
                m_dataActionRibbonGroup.Visible = false;
                return;
            }

            foreach (var attr in attrs)
            {
                if (attr.ActionType == null)
                    continue;

                var btn = new BarButtonItem();
                btn.Caption = string.IsNullOrWhiteSpace(attr.Caption) ? attr.ActionType.Name : attr.Caption;
                btn.Hint = attr.Tooltip;
                btn.Name = "btnDataAction_" + attr.ActionType.Name;
                btn.Id = MainRibbon.Manager.GetNewItemId();
                // The attribute rides on the button so the shared click handler knows which action
                // type to run.
                btn.Tag = attr;
                btn.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                btn.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
                btn.ImageOptions.SvgImage = UiIconHelper.GetDataActionSvgImage(attr.ImageName);
                btn.ItemClick += DynamicDataAction_ItemClick;

                MainRibbon.Items.Add(btn);
                m_dataActionRibbonGroup.ItemLinks.Add(btn);
                m_dataActionButtons.Add(btn);
            }

            m_dataActionRibbonGroup.Visible = m_dataActionButtons.Count > 0;
            MainRibbon.SelectedPage = MainRibbonPage;
            MainRibbon.Refresh();
            MainRibbon.PerformLayout();
        }

        /// <summary>
        /// Creates a new action instance on each click and runs it against the current DataSource.
        /// Types that do not implement IDataAction do nothing.
        /// </summary>
        private void DynamicDataAction_ItemClick(object sender, ItemClickEventArgs e)
        {
            var attr = e.Item.Tag as DataActionAttribute;
            if (attr == null || attr.ActionType == null || DataSource == null)
                return;

            var instance = Activator.CreateInstance(attr.ActionType) as IDataAction;
            if (instance != null)
                instance.Execute(DataSource);
        }

        /// <summary>
        /// Available only for import rules. It opens the form-part export dialog modally and
        /// disposes it afterwards.
        /// </summary>
        private void m_btnExportGen1FormPart_ItemClick(object sender, ItemClickEventArgs e)
        {
            var importRule = DataSource as ImportRule;
            if (importRule == null)
            {
                XtraMessageBox.Show(this,
                    "Gen1 export is only available for import rules.",
                    "Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            using (var dialog = new FormGen1FormPartExport(importRule))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Generates the script first and stops with a notice when it is empty. Otherwise it writes
        /// the chosen file as UTF-8 with a byte-order mark and also copies the script to the
        /// clipboard.
        /// </summary>
        private void m_btnExportGen1Ps4Elo_ItemClick(object sender, ItemClickEventArgs e)
        {
            var importRule = DataSource as ImportRule;
            if (importRule == null)
            {
                XtraMessageBox.Show(this,
                    "PS4ELO export is only available for import rules.",
                    "Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            var script = GeneratePs4EloExportScript(importRule);
            if (string.IsNullOrWhiteSpace(script))
            {
                XtraMessageBox.Show(this,
                    "The selected import rule has no mask/meta assignments to export.",
                    "Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "PowerShell files (*.ps1)|*.ps1|All files (*.*)|*.*";
                sfd.Title = "Export Generation 1 PS4ELO script";
                sfd.FileName = BuildSuggestedPs4EloExportFileName(importRule);

                if (sfd.ShowDialog(this) != DialogResult.OK)
                    return;

                System.IO.File.WriteAllText(sfd.FileName, script, new UTF8Encoding(true));
                System.Windows.Forms.Clipboard.SetText(script);

                XtraMessageBox.Show(this,
                    "Generation 1 PS4ELO export written to " + sfd.FileName + "\r\nThe script was also copied to the clipboard.",
                    "Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Uses the rule's display name, or "ImportRule" when there is none, and replaces every
        /// invalid file-name character with an underscore. Example: "Invoices: 2/Q" becomes
        /// "Invoices_ 2_Q.gen1.ps4elo.export.ps1".
        /// </summary>
        private static string BuildSuggestedPs4EloExportFileName(ImportRule importRule)
        {
            var baseName = importRule?.DisplayName ?? "ImportRule";
            foreach (var invalidChar in System.IO.Path.GetInvalidFileNameChars())
                baseName = baseName.Replace(invalidChar, '_');

            return baseName + ".gen1.ps4elo.export.ps1";
        }

        /// <summary>
        /// Returns an empty string when no mask has assignments, which the caller treats as nothing
        /// to export. Otherwise, after opening the connection, each mask gets a Set-ELODocMask line
        /// followed by one Insert-ELODocMaskLine per key. Example: mask "Invoice" with key "INVNO"
        /// named "Invoice number" yields the two quoted lines for it.
        /// </summary>
        private static string GeneratePs4EloExportScript(ImportRule importRule)
        {
            var maskAssignments = CollectPs4EloMaskAssignments(importRule);
            if (maskAssignments.Count == 0)
                return string.Empty;

            var sb = new StringBuilder();

            sb.AppendLine("Open-ELOConnection");
            sb.AppendLine();

            foreach (var maskAssignment in maskAssignments)
            {
                sb.AppendLine("# Mask: " + maskAssignment.MaskName);
                sb.AppendLine("Set-ELODocMask -MaskId \"" + EscapePowerShell(maskAssignment.MaskName) + "\" -Create -DocumentMask -FolderMask -SearchMask");
                sb.AppendLine();

                foreach (var metaAssignment in maskAssignment.MetaAssignments)
                    sb.AppendLine(
                        "Insert-ELODocMaskLine -MaskId \"" + EscapePowerShell(maskAssignment.MaskName) +
                        "\" -Key \"" + EscapePowerShell(metaAssignment.Key) +
                        "\" -Name \"" + EscapePowerShell(metaAssignment.Name) + "\"");

                sb.AppendLine();
            }

            sb.AppendLine("Close-ELOConnection");
            sb.AppendLine();
            sb.AppendLine("Close-ELOConnection");

            return sb.ToString();
        }

        /// <summary>
        /// Builds one export entry per business object mapping that has a mask name, keeping only
        /// entries that end up with at least one key. The rule's DocType mask then receives the
        /// meta mappings, merging into an existing entry with that mask name (compared ignoring
        /// case). The result is sorted by mask name, ignoring case.
        /// </summary>
        private static List<Ps4EloMaskAssignmentExport> CollectPs4EloMaskAssignments(ImportRule importRule)
        {
            var result = new List<Ps4EloMaskAssignmentExport>();
            if (importRule == null || importRule.BusinessObjectMappings == null)
                return result;

            foreach (BusinessObjectMapping mapping in importRule.BusinessObjectMappings)
            {
                if (mapping == null || string.IsNullOrWhiteSpace(mapping.MaskName))
                    continue;

                var maskExport = new Ps4EloMaskAssignmentExport
                {
                    MaskName = mapping.MaskName.Trim()
                };

                // A null PropertyMappings collection is treated as empty. Mappings without an
                // ExportMapping are skipped, since that text becomes the key.
                foreach (BusinessObjectPropertyMapping propertyMapping in mapping.PropertyMappings ?? Enumerable.Empty<BusinessObjectPropertyMapping>())
                {
                    if (propertyMapping == null || string.IsNullOrWhiteSpace(propertyMapping.ExportMapping))
                        continue;

                    var metaKey = propertyMapping.ExportMapping.Trim();
                    var metaName = ResolveBusinessObjectPropertyCaption(importRule, mapping, propertyMapping);
                    maskExport.AddAssignment(metaKey, metaName);
                }

                if (maskExport.MetaAssignments.Count > 0)
                {
                    maskExport.SortAssignments();
                    result.Add(maskExport);
                }
            }

            if (!String.IsNullOrEmpty(importRule.DocType))
            {
                // The case-insensitive name match lets meta mappings join a mask already collected
                // from business objects instead of creating a second entry for it.
                var maskExport = result.FirstOrDefault(i => String.Compare(i.MaskName, importRule.DocType, true) == 0);
                if (maskExport == null)
                    maskExport = new Ps4EloMaskAssignmentExport { MaskName = importRule.DocType };

                foreach (MetaMapping mapping in importRule.MetaMappings ?? Enumerable.Empty<MetaMapping>())
                {
                    if (mapping == null || string.IsNullOrWhiteSpace(mapping.Destination))
                        continue;

                    var metaKey = mapping.Destination.Trim();
                    // A blank caption falls back to the destination key, so every assignment has a
                    // display name.
                    var metaName = string.IsNullOrWhiteSpace(mapping.Caption) ? metaKey : mapping.Caption.Trim();
                    maskExport.AddAssignment(metaKey, metaName);
                }

                if (maskExport.MetaAssignments.Count > 0)
                {
                    maskExport.SortAssignments();
                    // An entry found in the list is already there; only a newly created DocType
                    // entry is appended.
                    if (!result.Contains(maskExport))
                        result.Add(maskExport);
                }
            }
            
            return result.OrderBy(x => x.MaskName, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Looks up the mapped property on its business object. It prefers the property's caption,
        /// then its name, and finally falls back to the raw ExportMapping text; the fallback is
        /// also used when there is no PropertyID. A missing ObjectID is looked up as Guid.Empty.
        /// </summary>
        private static string ResolveBusinessObjectPropertyCaption(
            ImportRule importRule,
            BusinessObjectMapping mapping,
            BusinessObjectPropertyMapping propertyMapping)
        {
            if (importRule == null || mapping == null || propertyMapping == null || !propertyMapping.PropertyID.HasValue)
                return propertyMapping?.ExportMapping;

            var businessObject = importRule.BusinessObjects?.GetById(mapping.ObjectID ?? System.Guid.Empty);
            var businessObjectProperty = businessObject?.Properties?.GetById(propertyMapping.PropertyID.Value);
            if (!string.IsNullOrWhiteSpace(businessObjectProperty?.Caption))
                return businessObjectProperty.Caption.Trim();

            if (!string.IsNullOrWhiteSpace(businessObjectProperty?.Name))
                return businessObjectProperty.Name.Trim();

            return propertyMapping.ExportMapping;
        }

        /// <summary>
        /// Escapes text for a double-quoted PowerShell string, with null becoming empty. Backticks
        /// are doubled first so the escapes added afterwards are not doubled again. Example: a"$b
        /// becomes a`"`$b.
        /// </summary>
        private static string EscapePowerShell(string value)
        {
            return (value ?? string.Empty)
                .Replace("`", "``")
                .Replace("\"", "`\"")
                .Replace("$", "`$");
        }

        /// <summary>
        /// The components container owns the focus timer and the dock manager.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the data dock panel fills the form and the navigation dock panel sits
        /// on the left holding the navigation bar. The main panel holds gcMain above a 30-pixel
        /// progress panel docked at the bottom, which starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataDialog));
            this.gcMain = new DevExpress.XtraEditors.GroupControl();
            this.panelMain = new DevExpress.XtraEditors.PanelControl();
            this.panelPB = new DevExpress.XtraEditors.PanelControl();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItem1 = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
            this.tmrFocus = new System.Windows.Forms.Timer(this.components);
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.btnNew = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.beSimPropertyBag = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpNavigation = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dpData = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.rgrpMiniClient = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.btnMiniClient = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelPB)).BeginInit();
            this.panelPB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dpNavigation.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.dpData.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 633);
            this.ribbonStatusBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ribbonStatusBar.Size = new System.Drawing.Size(945, 24);
            // 
            // gcMain
            // 
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMain.Location = new System.Drawing.Point(7, 7);
            this.gcMain.Name = "gcMain";
            this.gcMain.Size = new System.Drawing.Size(725, 402);
            this.gcMain.TabIndex = 0;
            this.gcMain.Text = "groupControl1";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.gcMain);
            this.panelMain.Controls.Add(this.panelPB);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(5);
            this.panelMain.Size = new System.Drawing.Size(739, 446);
            this.panelMain.TabIndex = 2;
            // 
            // panelPB
            // 
            this.panelPB.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelPB.Controls.Add(this.marqueeProgressBarControl1);
            this.panelPB.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPB.Location = new System.Drawing.Point(7, 409);
            this.panelPB.Name = "panelPB";
            this.panelPB.Padding = new System.Windows.Forms.Padding(4);
            this.panelPB.Size = new System.Drawing.Size(725, 30);
            this.panelPB.TabIndex = 1;
            this.panelPB.Visible = false;
            // 
            // marqueeProgressBarControl1
            // 
            this.marqueeProgressBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marqueeProgressBarControl1.EditValue = "Initializing connection ...";
            this.marqueeProgressBarControl1.Enabled = false;
            this.marqueeProgressBarControl1.Location = new System.Drawing.Point(4, 4);
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            this.marqueeProgressBarControl1.Properties.ProgressAnimationMode = DevExpress.Utils.Drawing.ProgressAnimationMode.PingPong;
            this.marqueeProgressBarControl1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.marqueeProgressBarControl1.Properties.ShowTitle = true;
            this.marqueeProgressBarControl1.Size = new System.Drawing.Size(717, 22);
            this.marqueeProgressBarControl1.TabIndex = 0;
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup2});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItem1,
            this.navBarItem2});
            this.navBarControl1.LinkSelectionMode = DevExpress.XtraNavBar.LinkSelectionModeType.OneInGroup;
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 193;
            this.navBarControl1.Size = new System.Drawing.Size(193, 446);
            this.navBarControl1.TabIndex = 2;
            this.navBarControl1.Text = "navBarControl1";
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
            this.navBarControl1.Visible = false;
            this.navBarControl1.SelectedLinkChanged += new DevExpress.XtraNavBar.ViewInfo.NavBarSelectedLinkChangedEventHandler(this.navBarControl1_SelectedLinkChanged);
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Main";
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Caption = "navBarGroup2";
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // navBarItem1
            // 
            this.navBarItem1.Caption = "navBarItem1";
            this.navBarItem1.Name = "navBarItem1";
            // 
            // navBarItem2
            // 
            this.navBarItem2.Caption = "navBarItem2";
            this.navBarItem2.Name = "navBarItem2";
            // 
            // tmrFocus
            // 
            this.tmrFocus.Tick += new System.EventHandler(this.tmrFocus_Tick);
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "File";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Edit";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Exit";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "File";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "File";
            // 
            // btnNew
            // 
            this.btnNew.Caption = "New";
            this.btnNew.Id = 0;
            this.btnNew.ImageOptions.LargeImageIndex = 0;
            this.btnNew.Name = "btnNew";
            // 
            // btnSave
            // 
            this.btnSave.Caption = "Save";
            this.btnSave.Id = 1;
            this.btnSave.ImageOptions.LargeImageIndex = 2;
            this.btnSave.Name = "btnSave";
            // 
            // beSimPropertyBag
            // 
            this.beSimPropertyBag.Caption = "Property bag";
            this.beSimPropertyBag.Edit = this.repositoryItemButtonEdit1;
            this.beSimPropertyBag.EditValue = "<Default>";
            this.beSimPropertyBag.EditWidth = 150;
            this.beSimPropertyBag.Id = 17;
            this.beSimPropertyBag.Name = "beSimPropertyBag";
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpNavigation,
            this.dpData});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
            "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            // 
            // dpNavigation
            // 
            this.dpNavigation.Controls.Add(this.dockPanel1_Container);
            this.dpNavigation.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpNavigation.ID = new System.Guid("889bf02a-6d61-4cbc-bedc-a875ca023a70");
            this.dpNavigation.Location = new System.Drawing.Point(0, 158);
            this.dpNavigation.Name = "dpNavigation";
            this.dpNavigation.Options.ShowCloseButton = false;
            this.dpNavigation.OriginalSize = new System.Drawing.Size(200, 200);
            this.dpNavigation.Size = new System.Drawing.Size(200, 475);
            this.dpNavigation.Text = "Navigation";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.navBarControl1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 26);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(193, 446);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // dpData
            // 
            this.dpData.Controls.Add(this.dockPanel2_Container);
            this.dpData.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpData.ID = new System.Guid("49327542-8f54-4779-963d-c52b18fad947");
            this.dpData.Location = new System.Drawing.Point(200, 158);
            this.dpData.Name = "dpData";
            this.dpData.OriginalSize = new System.Drawing.Size(200, 200);
            this.dpData.Size = new System.Drawing.Size(745, 475);
            this.dpData.Text = "Data";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.panelMain);
            this.dockPanel2_Container.Location = new System.Drawing.Point(3, 26);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(739, 446);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // rgrpMiniClient
            // 
            this.rgrpMiniClient.ItemLinks.Add(this.btnMiniClient);
            this.rgrpMiniClient.Name = "rgrpMiniClient";
            this.rgrpMiniClient.Text = "Client";
            // 
            // btnMiniClient
            // 
            this.btnMiniClient.Caption = "Start MiniClient ...";
            this.btnMiniClient.Id = 15;
            this.btnMiniClient.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnMiniClient.ImageOptions.SvgImage")));
            this.btnMiniClient.Name = "btnMiniClient";
            this.btnMiniClient.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMiniClient_ItemClick);
            // 
            // FormDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(945, 657);
            this.Controls.Add(this.dpData);
            this.Controls.Add(this.dpNavigation);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data dialog";
            this.Controls.SetChildIndex(this.ribbonStatusBar, 0);
            this.Controls.SetChildIndex(this.dpNavigation, 0);
            this.Controls.SetChildIndex(this.dpData, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelPB)).EndInit();
            this.panelPB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dpNavigation.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dpData.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One document mask in the export, holding its meta assignments.
        /// </summary>
        private sealed class Ps4EloMaskAssignmentExport
        {
            public string MaskName { get; set; }

            /// <summary>
            /// Kept free of duplicate keys, compared ignoring case, by AddAssignment.
            /// </summary>
            public List<Ps4EloMetaAssignmentExport> MetaAssignments { get; } = new List<Ps4EloMetaAssignmentExport>();

            /// <summary>
            /// Ignores blank keys and trims the rest. A new key gets its trimmed name, or the key
            /// itself when the name is blank. A repeated key keeps its first entry: adding
            /// "INVNO"/"Invoice no" and then "invno"/"Number" leaves one entry, INVNO named
            /// "Invoice no".
            /// </summary>
            public void AddAssignment(string key, string name)
            {
                if (string.IsNullOrWhiteSpace(key))
                    return;

                var normalizedKey = key.Trim();
                var existing = MetaAssignments.SingleOrDefault(i => string.Equals(i.Key, normalizedKey, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                {
                    MetaAssignments.Add(new Ps4EloMetaAssignmentExport
                    {
                        Key = normalizedKey,
                        Name = string.IsNullOrWhiteSpace(name) ? normalizedKey : name.Trim()
                    });
                    return;
                }

                if (string.IsNullOrWhiteSpace(existing.Name) && !string.IsNullOrWhiteSpace(name))
                    existing.Name = name.Trim();
            }

            /// <summary>
            /// Orders assignments by key, ignoring case, so the script lists a mask's lines in a
            /// stable order.
            /// </summary>
            public void SortAssignments()
            {
                MetaAssignments.Sort((x, y) => StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key));
            }
        }

        /// <summary>
        /// One key/name pair, written as a single Insert-ELODocMaskLine.
        /// </summary>
        private sealed class Ps4EloMetaAssignmentExport
        {
            public string Key { get; set; }

            public string Name { get; set; }
        }

    }
}
