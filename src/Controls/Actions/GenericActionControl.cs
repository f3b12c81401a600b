/*
 * Builds an editor form at runtime from the property definitions of a GenericAction assigned
 * through DataSource, and writes each edit straight back into that action's property bag. Setting
 * DataSource removes the previous dynamic editors and groups the definitions by Group name. It
 * then creates one tab per group, or places the editors directly in the root group when no
 * definition names a group. Each editor carries its definition in Tag, and the shared button and
 * value-changing handlers read that Tag to decide what to do. Button editors open file, folder or
 * script-text dialogs, or start an external editor with an extended environment, while lookup
 * editors are filled from a fixed list or, on first popup, from a repository connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Belveza.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;

public class GenericActionControl : XtraUserControl, IDataSourceControl
{
	/// <summary>
	/// Group name for definitions whose Group is blank, and the result of SanitizeName for empty
	/// input.
	/// </summary>
	private const string DefaultGroupName = "Common";
	private LayoutControl layoutControl1;
	private LayoutControlGroup layoutControlGroup1;
	/// <summary>
	/// Holds only a GenericAction; any other object assigned through DataSource becomes null here,
	/// and RebuildEditors then leaves the form empty.
	/// </summary>
	private GenericAction m_dataSource = null;
	private System.ComponentModel.IContainer components = null;

	public GenericActionControl()
	{
		InitializeComponent();

	}

	public object DataSource
	{
		get { return m_dataSource; }
		set
		{
			m_dataSource = value as GenericAction;
			// Every assignment recreates all editors, even for the same object; values are not
			// lost because each edit was already written into the action's properties.
			RebuildEditors();
		}
	}

	private void RebuildEditors()
	{
		// EndUpdate sits in the finally block, so it still runs after the early return for a
		// missing source.
		layoutControl1.BeginUpdate();
		try
		{
			ResetDynamicLayout();

			// The old editors were already removed above, so a null source or definition leaves an
			// empty layout.
			if (m_dataSource == null || m_dataSource.Definition == null)
				return;

			var groups = BuildPropertyGroups();
			// Example: Group values "Input", blank and "input" give two tabs, "Input" and
			// "Common", in order of first appearance; if every Group is blank, no tabs are made.
			var hasRealGroups = m_dataSource.Definition.Properties.Any(i => !string.IsNullOrWhiteSpace(i.Group));

			if (hasRealGroups)
			{
				var tabbedControlGroup = layoutControlGroup1.AddTabbedGroup();
				tabbedControlGroup.Name = "tabbedControlGroupDynamic";

				List<BaseLayoutItem> groupItems = new List<BaseLayoutItem>();

				foreach (var group in groups)
				{
					var layoutControlGroup = new LayoutControlGroup();
					// SanitizeName only affects the internal name, so "My Group!" becomes
					// "layoutControlGroupMy_Group_" while the tab text keeps the original
					// spelling.
					layoutControlGroup.Name = "layoutControlGroup" + SanitizeName(group.Key);
					layoutControlGroup.Text = group.Key;

					var targetGroup = layoutControlGroup;
					PopulateGroup(targetGroup, group.Value);
					groupItems.Add(targetGroup);
				}

				if (groupItems.Count > 0)
				{
					tabbedControlGroup.TabPages.AddRange(groupItems.ToArray());
					tabbedControlGroup.SelectedTabPage = (LayoutControlGroup)groupItems[0];
					tabbedControlGroup.SelectedTabPageIndex = 0;
				}
			}
			else if (groups.Count > 0)
			{
				// With no named groups, BuildPropertyGroups returns exactly one "Common" group, so
				// groups[0] covers every definition.
				PopulateGroup(layoutControlGroup1, groups[0].Value);
			}
		}
		finally
		{
			layoutControl1.EndUpdate();
		}
	}

	protected void PopulateControls()
	{
	}
	
	/// <summary>
	/// Creation errors are swallowed on purpose; the Exists check that follows decides between
	/// opening the folder and showing the warning.
	/// </summary>
	void Btn_Click(object sender, EventArgs e)
	{
		try
		{
			if (!Directory.Exists(Ftp4EloGlobals.PowerShellModulePath))
				Directory.CreateDirectory(Ftp4EloGlobals.PowerShellModulePath);
		}catch(Exception)
		{
		}

		if (Directory.Exists(Ftp4EloGlobals.PowerShellModulePath))
		{
			// UseShellExecute must be true here so the shell opens the directory in a window
			// instead of trying to run the path as a program.
			Process.Start(new ProcessStartInfo(Ftp4EloGlobals.PowerShellModulePath) { UseShellExecute = true });
		}
		else
		{
			XtraMessageBox.Show("PS-Module Path does not exist and can not be created.", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
	/// <summary>
	/// Shared by every ButtonEdit; the definition in Tag selects the behaviour by Type, and for
	/// File the button Kind separates browsing (Ellipsis) from launching (Glyph, added only when a
	/// Verb is set).
	/// </summary>
	void GenericActionControl_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
	{
		DevExpress.XtraEditors.BaseEdit? be = (DevExpress.XtraEditors.BaseEdit)sender;
		GenericActionPropertyDefinition prop = (GenericActionPropertyDefinition)be.Tag;
		if (prop.Type == GenericActionPropertyType.File)
		{
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
			{
				using (OpenFileDialog ofd = new OpenFileDialog())
				{
					if (!string.IsNullOrEmpty(prop.Extensions))
						ofd.Filter = prop.Extensions;
					// The current value is used as the starting point only when it is a string;
					// null or other values keep the dialog's default.
					if (be.EditValue is string)
					{
						ofd.FileName = (string)be.EditValue;
					}
					if (ofd.ShowDialog() == DialogResult.OK)
					{
						be.EditValue = ofd.FileName;
					}
				}
			}
			else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
			{
				try
				{
					ProcessStartInfo si = new ProcessStartInfo();
					var edit = ShellHelper.GetShellVerbExe(".ps1", "edit");
					// The action's grandparent is the import directory, which supplies the alias
					// and path variables below.
					var ctx = m_dataSource.Parent.Parent;
					si.FileName = edit;
					si.Arguments = $"\"{be.Text}\"";
					si.Verb = prop.Verb;
					// UseShellExecute must be false, otherwise the EnvironmentVariables filled
					// below are not applied to the new process.
					si.UseShellExecute = false;
					// FTP4ELO specific environment variables:
					var environmentVariables = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
					// Keys are compared ignoring case, so a second key differing only in case
					// makes Add throw; the catch below then reports it.
					environmentVariables.Add("DDI.ConfigDir", Ftp4EloConfigDashboard.ConfigPath);
					environmentVariables.Add("DDI.HomeDir", Ftp4EloConfigDashboard.HomePath);

					environmentVariables.Add("DDI.ImportDir.Alias", ctx.Alias);
					environmentVariables.Add("DDI.ImportDir.Path", ctx.PathCompiled);

					var psModulePath = Ftp4EloGlobals.PowerShellModulePath;
					if (Directory.Exists(psModulePath))
					{
						// The module directory is joined to the current process value, so modules
						// there are found as well as those already on the path.
						environmentVariables.Add("PSModulePath", Tools.JoinPath(Environment.GetEnvironmentVariable("PSModulePath"), psModulePath));
					}
					
					SysEnvironment.GetInstance().GetEnvironmentVariablesDictionary(environmentVariables, true);
					
					foreach(var v in environmentVariables)
					{
						// Existing keys are overwritten instead of added, so these values replace
						// inherited ones without a duplicate-key exception.
						if (si.EnvironmentVariables.ContainsKey(v.Key))
							si.EnvironmentVariables[v.Key] = v.Value;
						else
							si.EnvironmentVariables.Add(v.Key, v.Value);
					}

					Process.Start(si);
				}
				catch (Exception ex)
				{
					XtraMessageBox.Show($"Error starting process: {ex.Message}");
				}
			}
		}
		else if (prop.Type == GenericActionPropertyType.Directory)
		{

			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				if (be.EditValue is string)
				{
					fbd.SelectedPath = (string)be.EditValue;
				}
				if (fbd.ShowDialog() == DialogResult.OK)
				{
					be.EditValue = fbd.SelectedPath;
				}
			}
		}
		else if(prop.Type == GenericActionPropertyType.Script)
		{
			string data = null;
			if(be.EditValue is string)
			{
				data = (string)be.EditValue;
			}
			else
			{
				data = string.Empty;
			}
			using (Font font = new Font("Courier New", 10))
			{
				// Converts LF-only text for the dialog, e.g. "a\nb" becomes "a\r\nb"; text that
				// already contains any CRLF is left as it is.
				if (!data.Contains("\r\n") && data.Contains("\n"))
				{
					data = data.Replace("\n", "\r\n");
				}

				// The value is written back only on OK, and that assignment goes through
				// Be_EditValueChanging into the action.
				if (DialogTools.PromptInput("Script input", "Script input",true, ref data, false, this.ParentForm, editorFont: font))
				{
					be.EditValue = data;
				}
			}
		}
		else if(prop.Type == GenericActionPropertyType.Password)
		{
		}
	}

	/// <summary>
	/// Runs before each editor commits a value and stores the new value in the action under the
	/// definition's Name, so the action stays current without a separate save step.
	/// </summary>
	void Be_EditValueChanging(object sender, ChangingEventArgs e)
	{
		DevExpress.XtraEditors.BaseEdit? be = (DevExpress.XtraEditors.BaseEdit)sender;
		GenericActionPropertyDefinition prop = (GenericActionPropertyDefinition)be.Tag;
		m_dataSource.Properties.SetMember(prop.Name, e.NewValue);

		if (be is LookUpEdit)
		{
			LookUpEdit le = (LookUpEdit)be;

			var dr = le.GetSelectedDataRow();

			if (dr != null)
			{
			}
		}
	}

	/// <summary>
	/// Groups by trimmed Group name, ignoring case, in order of first appearance; the first
	/// spelling met becomes the key used for tab text.
	/// </summary>
	private List<KeyValuePair<string, List<GenericActionPropertyDefinition>>> BuildPropertyGroups()
	{
		var grouped = new List<KeyValuePair<string, List<GenericActionPropertyDefinition>>>();

		foreach (var prop in m_dataSource.Definition.Properties)
		{
			string groupName = string.IsNullOrWhiteSpace(prop.Group) ? DefaultGroupName : prop.Group.Trim();
			int index = grouped.FindIndex(i => string.Equals(i.Key, groupName, StringComparison.CurrentCultureIgnoreCase));

			if (index < 0)
			{
				grouped.Add(new KeyValuePair<string, List<GenericActionPropertyDefinition>>(groupName, new List<GenericActionPropertyDefinition>()));
				index = grouped.Count - 1;
			}

			grouped[index].Value.Add(prop);
		}

		// Guarantees at least one group, so RebuildEditors can always read groups[0].
		if (grouped.Count == 0)
		{
			grouped.Add(new KeyValuePair<string, List<GenericActionPropertyDefinition>>(DefaultGroupName, new List<GenericActionPropertyDefinition>()));
		}

		return grouped;
	}

	private void PopulateGroup(LayoutControlGroup targetGroup, IEnumerable<GenericActionPropertyDefinition> properties)
	{
		foreach (var prop in properties)
		{
			DevExpress.XtraEditors.BaseEdit? be = null;
			object? val = null;
			bool multiline = false;
			if (prop.Type == GenericActionPropertyType.File
				|| prop.Type == GenericActionPropertyType.Directory
				|| prop.Type == GenericActionPropertyType.Script
				|| prop.Type == GenericActionPropertyType.Password
			)
			{
				var buttonEdit = new DevExpress.XtraEditors.ButtonEdit();
				be = buttonEdit;
				buttonEdit.ButtonClick += new ButtonPressedEventHandler(GenericActionControl_ButtonClick);
				// This Glyph button is the one that starts the external editor in the ButtonClick
				// handler.
				if (prop.Type == GenericActionPropertyType.File && !string.IsNullOrEmpty(prop.Verb))
				{
					buttonEdit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton() { Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph });
				}
			}
			else if (prop.Type == GenericActionPropertyType.Text)
			{
				be = new DevExpress.XtraEditors.TextEdit();
				((TextEdit)be).Properties.PasswordChar = '\0';
			}
			else if (prop.Type == GenericActionPropertyType.Boolean)
			{
				be = new DevExpress.XtraEditors.CheckEdit();
				be.Text = prop.Caption;
			}
			else if (prop.Type == GenericActionPropertyType.Multiline)
			{
				var memoEdit = new DevExpress.XtraEditors.MemoEdit();
				memoEdit.Properties.AcceptsTab = true;
				memoEdit.Properties.AcceptsReturn = true;
				multiline = true;
				be = memoEdit;
			}
			else if (prop.Type == GenericActionPropertyType.Lookup)
			{
				be = CreateLookupEdit(prop);
			}
			else if (prop.Type == GenericActionPropertyType.Button)
			{
				// Buttons are not bound to a property, so they get no value or change handler and
				// skip the common setup through continue.
				var btn = new SimpleButton();
				btn.Text = prop.Caption;
				btn.Click += this.Btn_Click;
				btn.Tag = prop;
				this.layoutControl1.Controls.Add(btn);
				LayoutControlItem btnItem = new LayoutControlItem(layoutControl1, btn);
				btnItem.TextVisible = false;
				targetGroup.AddItem(btnItem);

				continue;
			}
			else
			{
				be = new DevExpress.XtraEditors.TextEdit();
			}

			if (be == null)
			{
				continue;
			}

			be.StyleController = this.layoutControl1;

			if (prop.DefaultValue != null)
			{
				// The default appears only as placeholder text when the value is null; it is never
				// written into the action.
				be.Properties.NullText = prop.DefaultValue;
			}

			val = m_dataSource.Properties.GetMember(prop.Name);

			// Only memo editors convert LF-only text, e.g. "x\ny" becomes "x\r\ny" on Windows, so
			// lines display separately.
			if (val is string && multiline)
			{
				var str = (string)val;
				if (str.Contains("\n") && !str.Contains(Environment.NewLine))
				{
					str = str.Replace("\n", Environment.NewLine);
					val = str;
				}
			}

			// The value is assigned before EditValueChanging is subscribed, so loading does not
			// write back into the action.
			be.EditValue = val;
			be.Tag = prop;
			be.EditValueChanging += this.Be_EditValueChanging;

			this.layoutControl1.Controls.Add(be);

			var item = new LayoutControlItem(this.layoutControl1, be);
			// A check box shows its caption as its own text, so the layout label is emptied and
			// hidden.
			item.Text = prop.Type == GenericActionPropertyType.Boolean ? string.Empty : prop.Caption;
			item.TextVisible = !(prop.Type == GenericActionPropertyType.Boolean);
			targetGroup.AddItem(item);
		}
	}

	/// <summary>
	/// DataSource is split at the first colon into a type and a remainder; e.g.
	/// "StringList:[a,b,c]" gives a combo with items a, b and c, items keep surrounding spaces, and
	/// an unknown type or no colon leaves a plain LookUpEdit with no data.
	/// </summary>
	private BaseEdit CreateLookupEdit(GenericActionPropertyDefinition prop)
	{
		var importDir = GetParentImportDir();
		var parentRep = importDir?.RepositoryID;

		BaseEdit be = new LookUpEdit();
		if (!string.IsNullOrEmpty(prop.DataSource))
		{
			string[] parts = prop.DataSource.Split(new char[] { ':' }, 2);
			if (parts.Length >= 2)
			{
				string type = parts[0];
				if (type.Equals("StringList"))
				{
					var cbe = new ComboBoxEdit();
					string sl = parts[1].TrimStart('[').TrimEnd(']');
					string[] items = sl.Split(',');
					cbe.Properties.Items.Clear();
					cbe.Properties.Items.AddRange(items);
					cbe.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
					be = cbe;
				}
				else if (type.Equals("ELO"))
				{
					var cbe = new LookUpEdit();
					cbe.Properties.TextEditStyle = TextEditStyles.Standard;
					// Data is loaded once, on the first popup; later popups skip the query because
					// DataSource is then set, and a failure sets the tooltip and cancels the
					// popup.
					cbe.QueryPopUp += (object sender, System.ComponentModel.CancelEventArgs e) =>
					{
						LookUpEdit? lookup = sender as LookUpEdit;

						try
						{
							// parentRep was captured when the editor was created, not when the
							// popup opens.
							if (lookup.Properties.DataSource == null && !string.IsNullOrEmpty(parentRep))
							{
								var rep = ServerConfig.GetInstance().Repositories.GetById(parentRep) as Repository;
								if (rep != null)
								{
									var ixw = IXConnectionManager.GetByRepository(rep);
									var masks = ixw.GetKeywordingFormNames2();
									lookup.Properties.DataSource = masks;
									lookup.Properties.DisplayMember = "Name";
									lookup.Properties.ValueMember = "Name";
								}
							}
						}
						catch (Exception ex)
						{
							cbe.ToolTip = $"Error repository: {ex.Message}";
							e.Cancel = true;
						}
					};
					be = cbe;
				}
			}
		}

		return be;
	}

	/// <summary>
	/// Returns null when there is no action or the action has no parent.
	/// </summary>
	private ImportDir GetParentImportDir()
	{
		if (m_dataSource != null && m_dataSource.Parent != null )
			return m_dataSource.Parent.Parent;
		return null;
	}

	/// <summary>
	/// Collects every hosted control from the whole tree before clearing the items, then removes
	/// and disposes each; Distinct keeps a control from being disposed twice.
	/// </summary>
	private void ResetDynamicLayout()
	{
		var controls = new List<Control>();

		foreach (BaseLayoutItem item in layoutControlGroup1.Items)
		{
			AddControls(item, controls);
		}

		layoutControlGroup1.Items.Clear();

		foreach (var control in controls.Distinct().ToList())
		{
			layoutControl1.Controls.Remove(control);
			control.Dispose();
		}
	}

	/// <summary>
	/// Recurses into groups and tab pages and collects only items that actually host a control.
	/// </summary>
	private static void AddControls(BaseLayoutItem layoutItem, List<Control> controls)
	{
		if (layoutItem is LayoutControlGroup)
		{
			foreach (BaseLayoutItem item in ((LayoutControlGroup)layoutItem).Items)
			{
				AddControls(item, controls);
			}
		}
		else if (layoutItem is LayoutControlItem)
		{
			var lci = (LayoutControlItem)layoutItem;
			if (lci.Control != null)
				controls.Add(lci.Control);
		}
		else if (layoutItem is TabbedControlGroup)
		{
			foreach (BaseLayoutItem tabPage in ((TabbedControlGroup)layoutItem).TabPages)
			{
				AddControls(tabPage, controls);
			}
		}
	}

	/// <summary>
	/// Example: "Input Files" becomes "Input_Files"; any character that is not a letter or digit
	/// becomes an underscore.
	/// </summary>
	private static string SanitizeName(string value)
	{
		if (string.IsNullOrEmpty(value))
			return DefaultGroupName;

		var chars = new System.Text.StringBuilder(value.Length);
		foreach (char c in value)
		{
			chars.Append(char.IsLetterOrDigit(c) ? c : '_');
		}

		return chars.ToString();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The root group has no borders or text and fills the control; all dynamic items are added
	/// beneath it.
	/// </summary>
	private void InitializeComponent()
	{
		this.layoutControl1 = new LayoutControl();
		this.layoutControlGroup1 = new LayoutControlGroup();
		((System.ComponentModel.ISupportInitialize)this.layoutControl1).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
		this.SuspendLayout();
		// 
		// layoutControl1
		// 
		this.layoutControl1.Dock = DockStyle.Fill;
		this.layoutControl1.Location = new Point(0, 0);
		this.layoutControl1.Name = "layoutControl1";
		this.layoutControl1.Root = this.layoutControlGroup1;
		this.layoutControl1.Size = new Size(630, 383);
		this.layoutControl1.TabIndex = 0;
		this.layoutControl1.Text = "layoutControl1";
		// 
		// layoutControlGroup1
		// 
		this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.layoutControlGroup1.GroupBordersVisible = false;
		this.layoutControlGroup1.Location = new Point(0, 0);
		this.layoutControlGroup1.Name = "layoutControlGroup1";
		this.layoutControlGroup1.Size = new Size(630, 383);
		this.layoutControlGroup1.TextVisible = false;
		// 
		// GenericActionControl
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.layoutControl1);
		this.Name = "GenericActionControl";
		this.Size = new Size(630, 383);
		((System.ComponentModel.ISupportInitialize)this.layoutControl1).EndInit();
		((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
		this.ResumeLayout(false);
	}
}
