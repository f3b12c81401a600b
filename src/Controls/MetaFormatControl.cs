/*
 * Provides the editor for one XMLMetaDocumentFormat, which describes how a metadata file of a
 * chosen type is turned into fields. The basic tab binds the format's scalar settings through a
 * BindingSource, and the format type combo decides which editor tab (XPath, INI or JSONPath) is
 * shown and which inputs are enabled. Each editor tab loads the sample file the first time it is
 * entered; then ticking tree nodes or grid rows adds or removes entries in the format's shared
 * Properties list. That list is shown by all three assignment grids. DataSource must be set before
 * any tab, check or test handler runs, because each casts it back to XMLMetaDocumentFormat.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Newtonsoft.Json.Linq;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class MetaFormatControl : TaggedUserControl, IDataSourceControl
    {
        private DevExpress.XtraTab.XtraTabPage tpJsonPathEditor;
        private JsonPathControl jsonPathControl;
        private DevExpress.XtraGrid.GridControl gcJsonPathAssignments;
        private LabelControl labelControl1;
        private TextEdit txtXslFile;
        private LabelControl labelControl2;
        private LabelControl lblPassword;
        private LabelControl lblPassivePorts;
        private LabelControl lblHost;
        private TextEdit txtFormatName;
        private TextEdit txtFormatCaption;
        private MemoEdit meDescription;
        /// <summary>
        /// Set to typeof(XMLMetaDocumentFormat) during layout so the bound editors know the
        /// property schema before a real format object is assigned.
        /// </summary>
        private BindingSource xMLMetaDocumentFormatBindingSource;
        private ComboBoxEdit cmbFormatType;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage tpBasic;
        private XtraTabPage tpXPathEditor;
        private XPathControl xPathControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl gcXPathAssignments;
        private DevExpress.XtraGrid.Columns.GridColumn gcXPath;
        private DevExpress.XtraGrid.Columns.GridColumn gcAttribute;
        private LabelControl labelControl3;
        private ButtonEdit beSampleFile;
        private CheckEdit chkEmbedFile;
        private DevExpress.XtraGrid.Columns.GridColumn gcField;
        private DevExpress.XtraGrid.Columns.GridColumn gcolRequired;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtXPathCheck;
        private DevExpress.XtraEditors.DropDownButton dropDownButton1;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem miTestSampleFile;
        private DevExpress.XtraBars.BarButtonItem miTestOtherFile;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraTab.XtraTabPage tpInfEditor;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraGrid.GridControl gcIniAssignments;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIniAssignments;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.GridControl gcIniValues;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIniValues;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Views.Grid.GridView gvXPathAssignments;
        private DevExpress.XtraEditors.CheckEdit chkBreakApartUponXPath;
        private CheckEdit checkEdit1;
        private System.ComponentModel.IContainer components = null;



        public MetaFormatControl()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it adds a page to xtraTabControl1, which is
            // created there.
            InitializeJsonPathEditor();

            // Size is 803x496 at this point, as set by InitializeComponent, so the control cannot
            // be shrunk below its designed layout.
            this.MinimumSize = this.Size;

            Caption = "Edit meta format";
            Description = "Meta format details";

            // The items are the boxed enum values rather than strings, so EditValue is a
            // MetaFileDescriptorType; the type checks in the combo and sample-file handlers depend
            // on this.
            cmbFormatType.Properties.Items.AddRange(Enum.GetValues(typeof(MetaFileDescriptorType)));

        }



        public object DataSource { 
            get
            {
                return this.xMLMetaDocumentFormatBindingSource.DataSource;
            }
            set
            {
                // The binding source is updated first so the basic-tab editors rebind. Assigning
                // null only clears the binding source and does not rebind the grids.
                this.xMLMetaDocumentFormatBindingSource.DataSource = value;
                if (value !=null)
                {
                    XMLMetaDocumentFormat xmdf = (XMLMetaDocumentFormat)value;
                    // All three grids get the same Properties collection, so an entry added by the
                    // XPath, INI or JSON handlers appears in whichever assignment grid is visible.
                    gcXPathAssignments.DataSource = xmdf.Properties;
                    gcIniAssignments.DataSource = xmdf.Properties;
                    gcJsonPathAssignments.DataSource = xmdf.Properties;
                }
                
            }
        }
        
        

        /// <summary>
        /// Runs when the user picks a type and also when binding pushes a new format's Type into
        /// the combo. Values that are not a MetaFileDescriptorType leave the UI unchanged.
        /// </summary>
        private void cmbFormatType_EditValueChanged(object sender, EventArgs e)
        {
            if (cmbFormatType.EditValue is MetaFileDescriptorType)
            {
                MetaFileDescriptorType type = (MetaFileDescriptorType)cmbFormatType.EditValue!;

                bool isPresetXml = type == MetaFileDescriptorType.PresetXml;
                bool isXml = type == MetaFileDescriptorType.Xml;
                bool isIni = type == MetaFileDescriptorType.Inf;
                bool isJson = type == MetaFileDescriptorType.Json;
                // Plain Xml is excluded here, so the sample-file editor and the embed checkbox are
                // disabled for it; the XSL file box is enabled only for Xml.
                bool isSampleFileApplicable = isPresetXml|| isIni || isJson;

                txtXslFile.Enabled = isXml;
                txtXPathCheck.Enabled = isPresetXml || isXml;
                // Only one of the three editor tabs is visible at a time, matching the selected
                // type; any other type hides all three.
                tpXPathEditor.PageVisible = isPresetXml;
                tpInfEditor.PageVisible = isIni;
                tpJsonPathEditor.PageVisible = isJson;

                beSampleFile.Enabled = isSampleFileApplicable;
                chkEmbedFile.Enabled = isSampleFileApplicable;
            }
            
        }

        /// <summary>
        /// The editor has two buttons: the ellipsis picks a new sample file and the Delete-kind
        /// button writes the stored sample back out to disk. Without a selected type, neither runs
        /// and the user is asked to choose one.
        /// </summary>
        private void beSampleFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (cmbFormatType.EditValue is MetaFileDescriptorType fileType)
            {
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    using (OpenFileDialog ofd = new OpenFileDialog())
                    {
                        if (fileType == MetaFileDescriptorType.PresetXml || fileType == MetaFileDescriptorType.Xml)
                            ofd.Filter = "XML Files (*.xml)|*.xml";
                        else if (fileType == MetaFileDescriptorType.Inf)
                            ofd.Filter = "INI files (*.ini;*.inf)|*.ini;*.inf";
                        else if (fileType == MetaFileDescriptorType.Json)
                            ofd.Filter = "JSON files (*.json)|*.json";
                        else
                            ofd.Filter = "All files (*.*)|*.*";

                        if (ofd.ShowDialog() == DialogResult.OK) {
                            
                            // The edit value changes only if the chosen file still exists. Because
                            // the binding uses OnPropertyChanged, the path reaches the format's
                            // SampleFileName at once.
                            if (File.Exists(ofd.FileName))
                            {
                                beSampleFile.EditValue = ofd.FileName;
                                // Clears the loaded editor trees and grids so the next visit to an
                                // editor tab reads the new sample instead of showing the old one.
                                resetDataSources();
                            }
                        }

                        
                    }
                }
                else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete )
                {
                    // This branch exports rather than clears: it fetches the format's sample
                    // stream and offers to save a copy. Inf has no dedicated save filter and falls
                    // through to all files.
                    XMLMetaDocumentFormat xmetaDocumentFormat = (XMLMetaDocumentFormat)DataSource;
                    Stream stream = null;
                    try
                    {
                        stream = xmetaDocumentFormat.GetSampleFileStream();
                        if (stream != null)
                        {
                            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                            {
                                if (fileType == MetaFileDescriptorType.PresetXml || fileType == MetaFileDescriptorType.Xml)
                                    saveFileDialog.Filter = "XML Files (*.xml)|*.xml";
                                else if (fileType == MetaFileDescriptorType.Json)
                                    saveFileDialog.Filter = "JSON files (*.json)|*.json";
                                else
                                    saveFileDialog.Filter = "All files (*.*)|*.*";
                                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    Tools.WriteStreamToFile(stream, saveFileDialog.FileName);

                                }
                            }

                            
                        }
                        else
                        {
                            MessageBox.Show("No sample file present", "PROBLEM",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                      
                            
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error getting sample stream: " + ex.Message, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    finally
                    {
                        // The stream is disposed on every path: after a save, after a cancelled
                        // dialog, or after an exception.
                        if (stream != null)
                            stream.Dispose();
                    }
                }


                
                
            }
            else
            {
                MessageBox.Show("Please select a format type", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }



        }

        /// <summary>
        /// Editor tabs are filled lazily, just before they are shown. Each branch loads only when
        /// its view has no data, so revisiting a tab keeps earlier state until resetDataSources
        /// clears it.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            XMLMetaDocumentFormat metaXmlDocumentFormat = (XMLMetaDocumentFormat)DataSource;

            if (e.Page.Equals(tpXPathEditor))
            {
                if (xPathControl1.DataSource == null)
                {

                    // A failed read has already been reported by getSampleStreamInteractive and
                    // yields null. The XPath view then stays empty, and the next visit tries
                    // again.
                    using (Stream stream = getSampleStreamInteractive(metaXmlDocumentFormat))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        if (stream != null)
                        {
                            xmlDocument.Load(stream);
                            xPathControl1.DataSource = xmlDocument;
                        }
                        else
                        {
                            xPathControl1.DataSource = null;
                        }
                    }
                }
            }
            else if (e.Page.Equals(tpInfEditor))
            {
                if (gvIniValues.DataSource == null)
                {

                    using (Stream stream = getSampleStreamInteractive(metaXmlDocumentFormat))
                    {
                        INIConfig iniConfig = new INIConfig();
                        // Keys that appear before any section header are grouped under a section
                        // named Global. A null encoding is passed through to INIFile.Load as it
                        // stands.
                        iniConfig.GlobalSectionName = "Global";
                        iniConfig.Encoding = null;
                        INIFile iniFile = INIFile.Load(null, stream, iniConfig);
                        BindingList<INIValue> iniValues = new BindingList<INIValue>();
                        // Flattens every value of every section into one list; each INIValue keeps
                        // its Section, which the unbound Section column and handleRowSelection
                        // read.
                        foreach (INISection iniSection in iniFile.Sections)
                        {
                            for (int i = 0; i < iniSection.Count; i++)
                            {
                                INIValue iniValue = iniSection[i];
                                iniValues.Add(iniValue);
                            }
                        }
                        gcIniValues.DataSource = iniValues;
                    }
                }
            }
            else if (e.Page.Equals(tpJsonPathEditor))
            {
                if (this.jsonPathControl.DataSource == null)
                {
                    using (Stream stream = getSampleStreamInteractive(metaXmlDocumentFormat))
                    {
                        // With no stream, the reader is null and the tree gets a null data source
                        // instead of a parse attempt.
                        using (StreamReader reader = stream == null ? null : new StreamReader(stream))
                        {
                            this.jsonPathControl.DataSource = reader == null ? null : JToken.Parse(reader.ReadToEnd());
                            // Pre-ticks the tree nodes whose paths already exist as properties, so
                            // the tree agrees with the saved assignments. JSON paths are kept in
                            // the XPath member.
                            this.jsonPathControl.SetCheckedPaths(metaXmlDocumentFormat.Properties.Select(p=>p.XPath));
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps GetSampleFileStream so the tab handlers get null instead of an exception; the
        /// error text is shown to the user first. The caller owns and disposes the returned stream.
        /// </summary>
        private Stream getSampleStreamInteractive(XMLMetaDocumentFormat xmdf)
        {
            Stream result = null;
            try
            {
                result = xmdf.GetSampleFileStream();
            }
            catch (Exception ex)
            {

                XtraMessageBox.Show("Error while reading sample file: " + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return result;
        }

        /// <summary>
        /// Nulling these three is what makes the lazy checks in
        /// xtraTabControl1_SelectedPageChanging reload on the next tab visit.
        /// </summary>
        private void resetDataSources()
        {
            this.xPathControl1.DataSource = null;

            this.gcIniValues.DataSource = null;
            this.jsonPathControl.DataSource = null;
        }

        /// <summary>
        /// Builds the JSONPath tab in code: a tree on the left and an assignment grid on the right,
        /// split at 390 pixels. The page starts hidden until the Json type is chosen.
        /// </summary>
        private void InitializeJsonPathEditor()
        {
            this.tpJsonPathEditor = new DevExpress.XtraTab.XtraTabPage
            {
                Text = "JSONPath-Editor",
                PageVisible = false
            };

            DevExpress.XtraEditors.SplitContainerControl splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl
            {
                Dock = DockStyle.Fill,
                SplitterPosition = 390
            };

            // JSON tree control links
            jsonPathControl = new JsonPathControl
            {
                Dock = DockStyle.Fill
            };
            // Tick and untick events on the tree drive the edits to the Properties list.
            jsonPathControl.JsonPathElementChecked += jsonPathControl_JsonPathElementChecked;

            // JSON assignments grid
            gcJsonPathAssignments = new DevExpress.XtraGrid.GridControl
            {
                Dock = DockStyle.Fill
            };
            var gvJsonPathAssignments = new DevExpress.XtraGrid.Views.Grid.GridView(gcJsonPathAssignments);
            
            gvJsonPathAssignments.OptionsView.ShowGroupPanel = false;
            gvJsonPathAssignments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                new DevExpress.XtraGrid.Columns.GridColumn {
                    // The JSONPath column binds to the XPath member, since JSON paths are stored
                    // in the same property used for XPath expressions.
                    Caption = "JSONPath",
                    FieldName = "XPath",
                    Visible = true,
                    VisibleIndex = 0
                },
                new DevExpress.XtraGrid.Columns.GridColumn {
                    Caption = "Field",
                    FieldName = "Field",
                    Visible = true,
                    VisibleIndex = 1
                },
                new DevExpress.XtraGrid.Columns.GridColumn {
                    Caption = "Required",
                    FieldName = "Required",
                    Visible = true,
                    VisibleIndex = 2
                }
            });
            
            gcJsonPathAssignments.MainView = gvJsonPathAssignments;
            gcJsonPathAssignments.ViewCollection.Add(gvJsonPathAssignments);

            splitContainerControl2.Panel1.Controls.Add(jsonPathControl);
            splitContainerControl2.Panel2.Controls.Add(gcJsonPathAssignments);

            this.tpJsonPathEditor.Controls.Add(splitContainerControl2);
            // Appended after the three designer pages, so it is the fourth tab.
            this.xtraTabControl1.TabPages.Add(this.tpJsonPathEditor);
        }
        /// <summary>
        /// Keeps Properties in step with the tree: ticking adds an entry for the path if none
        /// exists, and unticking removes the matching one. A repeat event in the same state changes
        /// nothing.
        /// </summary>
        private void jsonPathControl_JsonPathElementChecked(object sender, TreeNode node, string jsonPath, JToken token)
        {
            var xmlCfg = (XMLMetaDocumentFormat)DataSource;
            // Matches on the exact path string, case-sensitive.
            var existing = xmlCfg.Properties.FirstOrDefault(p => p.XPath == jsonPath);

            if (node.Checked && existing == null)
            {
                // A value under an object member is named after that member; a token whose parent
                // is not a JProperty, such as an array element, is named Item.
                string baseName = (token.Parent as JProperty)?.Name ?? "Item";
                string fieldName = baseName;
                
                int suffix = 1;
                // Field names must be unique ignoring case. Example: with base "id" and existing
                // fields "ID" and "id1", the loop tries "id1", then settles on "id2".
                while (xmlCfg.Properties.Any(p => string.Equals(p.Field, fieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    fieldName = $"{baseName}{suffix++}";
                }
                
                xmlCfg.Properties.Add(new XMLMetaDocumentFormatProperty
                {
                    XPath = jsonPath,
                    Field = fieldName,
                    Required = false
                });
            }
            else if (!node.Checked && existing != null)
            {
                xmlCfg.Properties.Remove(existing);
            }
        }

        /// <summary>
        /// The XML counterpart of the JSON handler: ticking adds one property per XPath, unticking
        /// removes it. The field name is derived from the XML node's name.
        /// </summary>
        private void xPathControl1_XPathElementChecked(object sender, TreeNode node, string xpath, XmlNode xmlNode)
        {
            XMLMetaDocumentFormatProperty existing = null;

            XMLMetaDocumentFormat metaXmlDocumentFormat = (XMLMetaDocumentFormat)DataSource;

            // Finds the existing assignment by exact, case-sensitive XPath; only the first match
            // is used.
            foreach(XMLMetaDocumentFormatProperty p in metaXmlDocumentFormat.Properties)
            {
                if (p.XPath.Equals(xpath))
                {
                    existing = p;
                    break;
                }
            }

            if (node.Checked)
            {
               
                if (existing==null)
                {

                    string possibleFieldName;
                    existing = new XMLMetaDocumentFormatProperty();
                    int suffixNumber = 0;
                    while (true)
                    {
                        // Suffix 0 means the bare node name. Example: node "Amount" with an
                        // existing field "amount" gives "Amount" first, which clashes ignoring
                        // case, then "Amount1".
                        possibleFieldName = xmlNode.Name + (suffixNumber == 0 ? "" : suffixNumber.ToString());
                        var foundFields = metaXmlDocumentFormat.Properties.SingleOrDefault(i => i.Field.ToLower().Equals(possibleFieldName.ToLower()));
                        if (foundFields == null)
                            break;
                        suffixNumber++;
                    }

                    existing.XPath = xpath;
                    existing.Field = possibleFieldName;
                    existing.Required = false;
                    
                    metaXmlDocumentFormat.Properties.Add(existing);
                }
            }
            else
            {
                if (existing!=null)
                {
                    metaXmlDocumentFormat.Properties.Remove(existing);
                }
            }
        }

        /// <summary>
        /// Copies the stored sample to a fresh temporary file and runs the conversion test on it,
        /// so the test also works when the sample is embedded rather than on disk.
        /// </summary>
        private void miTestSampleFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            XMLMetaDocumentFormat metaXmlDocumentFormat = (XMLMetaDocumentFormat)DataSource;

            Stream stream = null;
            try
            {
                stream = metaXmlDocumentFormat.GetSampleFileStream();
                if (stream != null)
                {                    
                    // GetTempFileName creates an empty file, which WriteStreamToFile then fills
                    // with the sample content.
                    string tempInputFile = Path.GetTempFileName();

                    Tools.WriteStreamToFile(stream, tempInputFile);

                    TestFile(tempInputFile);

                }
                else
                {
                    XtraMessageBox.Show("No sample file present", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                    
                    
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error getting sample stream: " + ex.Message, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }


        }

        private void miTestOtherFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // A missing or non-enum edit value gives a null nullable enum, which is not equal
                // to Json.
                MetaFileDescriptorType? type = cmbFormatType.EditValue as MetaFileDescriptorType?;
                // No type, or any type other than Json, is offered the XML filter.
                ofd.Filter = type == MetaFileDescriptorType.Json? "JSON files (*.json)|*.json": "XML files (*.xml)|*.xml";
                if (ofd.ShowDialog()==DialogResult.OK)
                {
                    TestFile(ofd.FileName);
                }
            }
        }

        /// <summary>
        /// Runs the external converter on a sample, using the format as currently edited, and opens
        /// the result or reports the first error line. The caller must provide a readable input
        /// path.
        /// </summary>
        private void TestFile(string sampleFileName)
        {
            XMLMetaDocumentFormat metaXmlDocumentFormat = (XMLMetaDocumentFormat)DataSource;

            
            
            List<string> args = new List<string>();
            
            string tempResultFile = null;
            string tempMetaXmlDocumentFormat = null;

            // Both names come from GetTempFileName, which creates the files; the format file is
            // then overwritten by SaveAs.
            tempResultFile = Path.GetTempFileName();
            tempMetaXmlDocumentFormat = Path.GetTempFileName();

            // Writes the in-memory format, including unsaved edits, so the converter tests exactly
            // what is on screen.
            metaXmlDocumentFormat.SaveAs(tempMetaXmlDocumentFormat);

            if (File.Exists(tempResultFile))
            {
                File.Delete(tempResultFile);
            }

            // The placeholder temp file is deleted and only its name is kept, with an .xml
            // extension. Example: tmpAB12.tmp in the temp folder becomes tmpAB12.xml in the same
            // folder, which the converter is expected to create.
            tempResultFile = Path.Combine(Path.GetDirectoryName(tempResultFile), Path.GetFileNameWithoutExtension(tempResultFile) + ".xml");

            // Each path is wrapped in quotes so spaces survive argument parsing; the four switches
            // are appended after the arguments PrepareJVMProcess already set.
            args.Add("/i \"" + sampleFileName + "\"");
            args.Add("/o \"" + tempResultFile + "\"");
            args.Add("/fmt \"" + tempMetaXmlDocumentFormat + "\"");
            args.Add("/workdir \"" + Ftp4EloConfigDashboard.ConfigPath + "\"");

            using (System.Diagnostics.Process process = Tools.PrepareJVMProcess(Ftp4EloConfigDashboard.ServiceName, Ftp4EloConfigDashboard.LibPath, JavaLibConstants.MAIN_JAR_FILE, JavaLibConstants.CLASS_META_FILE_CONVERTER, false))
            {



                // Only stderr is redirected; its first line becomes the error message on failure.
                process.StartInfo.RedirectStandardError = true;

                if (args.Count > 0)
                    process.StartInfo.Arguments += " " + string.Join(" ", args.ToArray());

                bool success = process.Start();
                if (success)
                {
                    // Stderr is read to the end before WaitForExit, so a full pipe buffer cannot
                    // leave the child blocked while this thread waits for it to exit.
                    string errorOutput = process.StandardError.ReadToEnd();
                    process.WaitForExit();

                    if (process.ExitCode == 0)
                    {
                        // Exit code 0 is taken as success, and the result file is opened with its
                        // shell-associated application.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(tempResultFile) { UseShellExecute = true });
                    }
                    else
                    {
                        // Only the first stderr line is shown; it is null when the process wrote
                        // nothing.
                        string errorLine = new StringReader(errorOutput).ReadLine();
                        XtraMessageBox.Show("Error while starting: " + process.ExitCode.ToString() + ", " + errorLine, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Puts the quoted executable and its full arguments on the clipboard so
                        // the failing command can be rerun by hand.
                        string commandLine = '"' + process.StartInfo.FileName + @""" " + process.StartInfo.Arguments;
                        Clipboard.SetText(commandLine);
                    }
                }
            }
           
        }

        /// <summary>
        /// Fills the unbound Section column, whose field name colSection is not a member of
        /// INIValue, with the row's section name. Set requests are ignored.
        /// </summary>
        private void gvIniValues_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                INIValue iniValue = (INIValue)e.Row;
                e.Value = iniValue.Section.Name;

             }
        }

        private void gvIniValues_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Fall 1: einzelne INIValue
            INIValue iniValue = gvIniValues.GetRow(e.ControllerRow) as INIValue;
            // When the toggled row handle maps to an INIValue, only that row is synced with
            // Properties.
            if (iniValue is not null)
            {
                bool isRowSelected = gvIniValues.IsRowSelected(e.ControllerRow);
                handleRowSelection(iniValue, isRowSelected);
                return;
            }

            // Fall 2: Mehrfachauswahl (z. B. Strg+A)
            for (int i = 0; i < gvIniValues.DataRowCount; i++)
            {
                // Otherwise every data row is resynced; this is harmless because
                // handleRowSelection only adds missing entries and removes present ones.
                int rowHandle = gvIniValues.GetRowHandle(i);
                INIValue iv = (INIValue)gvIniValues.GetRow(rowHandle);
                bool isRowSelected = gvIniValues.IsRowSelected(rowHandle);
                handleRowSelection(iv, isRowSelected);
            }
        }

        /// <summary>
        /// Mirrors one INI row's checkbox into Properties. An entry is identified by section name
        /// plus key name, both compared case-sensitively, and at most one is added per pair.
        /// </summary>
        private void handleRowSelection(INIValue iniValue, bool isRowSelected)
        {
            XMLMetaDocumentFormatProperty existing = null;

            XMLMetaDocumentFormat xmfc = (XMLMetaDocumentFormat)DataSource;

            foreach (XMLMetaDocumentFormatProperty p in xmfc.Properties)
            {
                if (p.Section.Equals(iniValue.Section.Name) && p.Name.Equals(iniValue.Name))
                {
                    existing = p;
                    break;
                }
            }

            if (isRowSelected)
            {
                if (existing == null)
                {
                    existing = new XMLMetaDocumentFormatProperty();
                    existing.Section = iniValue.Section.Name;
                    existing.Name = iniValue.Name;
                    existing.Required = false;
                    // The field name joins section and key. Example: key User in section Global
                    // gives Global.User; no uniqueness check is made here, unlike in the tree
                    // handlers.
                    existing.Field = string.Format("{0}.{1}", existing.Section, existing.Name);
                    xmfc.Properties.Add(existing);
                }
            }
            else
            {
                if (existing != null)
                {
                    xmfc.Properties.Remove(existing);
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the binding source, popup menu
        /// and bar manager created with it.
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
        /// Lays out the basic, XPath and INI tabs and binds each basic-tab editor to a property of
        /// the format. Name, Caption, Type, EmbedFile and SampleFileName push changes on every
        /// edit; the other bindings use the default update mode.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            labelControl1 = new LabelControl();
            txtXslFile = new TextEdit();
            xMLMetaDocumentFormatBindingSource = new BindingSource(components);
            labelControl2 = new LabelControl();
            lblPassword = new LabelControl();
            lblPassivePorts = new LabelControl();
            lblHost = new LabelControl();
            txtFormatName = new TextEdit();
            txtFormatCaption = new TextEdit();
            meDescription = new MemoEdit();
            cmbFormatType = new ComboBoxEdit();
            xtraTabControl1 = new XtraTabControl();
            tpBasic = new XtraTabPage();
            chkBreakApartUponXPath = new DevExpress.XtraEditors.CheckEdit();
            dropDownButton1 = new DevExpress.XtraEditors.DropDownButton();
            popupMenu1 = new DevExpress.XtraBars.PopupMenu(components);
            miTestSampleFile = new DevExpress.XtraBars.BarButtonItem();
            miTestOtherFile = new DevExpress.XtraBars.BarButtonItem();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            txtXPathCheck = new DevExpress.XtraEditors.TextEdit();
            chkEmbedFile = new CheckEdit();
            beSampleFile = new ButtonEdit();
            labelControl3 = new LabelControl();
            tpXPathEditor = new XtraTabPage();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            xPathControl1 = new XPathControl();
            gcXPathAssignments = new DevExpress.XtraGrid.GridControl();
            gvXPathAssignments = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcXPath = new DevExpress.XtraGrid.Columns.GridColumn();
            gcAttribute = new DevExpress.XtraGrid.Columns.GridColumn();
            gcField = new DevExpress.XtraGrid.Columns.GridColumn();
            gcolRequired = new DevExpress.XtraGrid.Columns.GridColumn();
            tpInfEditor = new XtraTabPage();
            splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            gcIniValues = new DevExpress.XtraGrid.GridControl();
            gvIniValues = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            gcIniAssignments = new DevExpress.XtraGrid.GridControl();
            gvIniAssignments = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)txtXslFile.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xMLMetaDocumentFormatBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtFormatName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtFormatCaption.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)meDescription.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbFormatType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            tpBasic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkBreakApartUponXPath.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtXPathCheck.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkEmbedFile.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)beSampleFile.Properties).BeginInit();
            tpXPathEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcXPathAssignments).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvXPathAssignments).BeginInit();
            tpInfEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl2).BeginInit();
            splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcIniValues).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvIniValues).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcIniAssignments).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvIniAssignments).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).BeginInit();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(9, 186);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(53, 13);
            labelControl1.TabIndex = 27;
            labelControl1.Text = "Description";
            // 
            // txtXslFile
            // 
            txtXslFile.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "XslFileName", true));
            txtXslFile.Location = new Point(117, 74);
            txtXslFile.Name = "txtXslFile";
            txtXslFile.Size = new Size(325, 20);
            txtXslFile.TabIndex = 26;
            // 
            // xMLMetaDocumentFormatBindingSource
            // 
            xMLMetaDocumentFormatBindingSource.DataSource = typeof(XMLMetaDocumentFormat);
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(9, 77);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(33, 13);
            labelControl2.TabIndex = 25;
            labelControl2.Text = "Xsl-File";
            // 
            // lblPassword
            // 
            lblPassword.Location = new Point(9, 54);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(24, 13);
            lblPassword.TabIndex = 23;
            lblPassword.Text = "Type";
            // 
            // lblPassivePorts
            // 
            lblPassivePorts.Location = new Point(9, 32);
            lblPassivePorts.Name = "lblPassivePorts";
            lblPassivePorts.Size = new Size(27, 13);
            lblPassivePorts.TabIndex = 21;
            lblPassivePorts.Text = "Name";
            // 
            // lblHost
            // 
            lblHost.Location = new Point(9, 10);
            lblHost.Name = "lblHost";
            lblHost.Size = new Size(37, 13);
            lblHost.TabIndex = 19;
            lblHost.Text = "Caption";
            // 
            // txtFormatName
            // 
            txtFormatName.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));
            txtFormatName.Location = new Point(117, 30);
            txtFormatName.Name = "txtFormatName";
            txtFormatName.Size = new Size(145, 20);
            txtFormatName.TabIndex = 22;
            // 
            // txtFormatCaption
            // 
            txtFormatCaption.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "Caption", true, DataSourceUpdateMode.OnPropertyChanged));
            txtFormatCaption.Location = new Point(117, 7);
            txtFormatCaption.Name = "txtFormatCaption";
            txtFormatCaption.Size = new Size(325, 20);
            txtFormatCaption.TabIndex = 20;
            // 
            // meDescription
            // 
            meDescription.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "Description", true));
            meDescription.Location = new Point(117, 187);
            meDescription.Margin = new Padding(3, 2, 3, 2);
            meDescription.Name = "meDescription";
            meDescription.Size = new Size(660, 268);
            meDescription.TabIndex = 28;
            // 
            // cmbFormatType
            // 
            cmbFormatType.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "Type", true, DataSourceUpdateMode.OnPropertyChanged));
            cmbFormatType.Location = new Point(117, 53);
            cmbFormatType.Margin = new Padding(3, 2, 3, 2);
            cmbFormatType.Name = "cmbFormatType";
            cmbFormatType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbFormatType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbFormatType.Size = new Size(145, 20);
            cmbFormatType.TabIndex = 29;
            cmbFormatType.EditValueChanged += cmbFormatType_EditValueChanged;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new Point(0, 0);
            xtraTabControl1.Margin = new Padding(3, 2, 3, 2);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = tpBasic;
            xtraTabControl1.Size = new Size(803, 496);
            xtraTabControl1.TabIndex = 30;
            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { tpBasic, tpXPathEditor, tpInfEditor });
            xtraTabControl1.SelectedPageChanging += xtraTabControl1_SelectedPageChanging;
            // 
            // tpBasic
            // 
            tpBasic.Controls.Add(checkEdit1);
            tpBasic.Controls.Add(chkBreakApartUponXPath);
            tpBasic.Controls.Add(dropDownButton1);
            tpBasic.Controls.Add(labelControl4);
            tpBasic.Controls.Add(txtXPathCheck);
            tpBasic.Controls.Add(chkEmbedFile);
            tpBasic.Controls.Add(beSampleFile);
            tpBasic.Controls.Add(labelControl3);
            tpBasic.Controls.Add(cmbFormatType);
            tpBasic.Controls.Add(meDescription);
            tpBasic.Controls.Add(txtFormatCaption);
            tpBasic.Controls.Add(labelControl1);
            tpBasic.Controls.Add(txtFormatName);
            tpBasic.Controls.Add(txtXslFile);
            tpBasic.Controls.Add(lblHost);
            tpBasic.Controls.Add(labelControl2);
            tpBasic.Controls.Add(lblPassivePorts);
            tpBasic.Controls.Add(lblPassword);
            tpBasic.Margin = new Padding(3, 2, 3, 2);
            tpBasic.Name = "tpBasic";
            tpBasic.Size = new Size(797, 468);
            tpBasic.Text = "Basic";
            // 
            // chkBreakApartUponXPath
            // 
            chkBreakApartUponXPath.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "XPathBreakApart", true));
            chkBreakApartUponXPath.Location = new Point(117, 143);
            chkBreakApartUponXPath.Margin = new Padding(3, 2, 3, 2);
            chkBreakApartUponXPath.Name = "chkBreakApartUponXPath";
            chkBreakApartUponXPath.Properties.Caption = "Break into separate documents based on XPath";
            chkBreakApartUponXPath.Size = new Size(320, 19);
            chkBreakApartUponXPath.TabIndex = 37;
            // 
            // dropDownButton1
            // 
            dropDownButton1.DropDownControl = popupMenu1;
            dropDownButton1.Location = new Point(556, 10);
            dropDownButton1.Margin = new Padding(3, 2, 3, 2);
            dropDownButton1.Name = "dropDownButton1";
            dropDownButton1.Size = new Size(116, 19);
            dropDownButton1.TabIndex = 36;
            dropDownButton1.Text = "Test file...";
            // 
            // popupMenu1
            // 
            popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(miTestSampleFile), new DevExpress.XtraBars.LinkPersistInfo(miTestOtherFile) });
            popupMenu1.Manager = barManager1;
            popupMenu1.Name = "popupMenu1";
            // 
            // miTestSampleFile
            // 
            miTestSampleFile.Caption = "Test with sample file...";
            miTestSampleFile.Id = 0;
            miTestSampleFile.Name = "miTestSampleFile";
            miTestSampleFile.ItemClick += miTestSampleFile_ItemClick;
            // 
            // miTestOtherFile
            // 
            miTestOtherFile.Caption = "Test with other file...";
            miTestOtherFile.Id = 1;
            miTestOtherFile.Name = "miTestOtherFile";
            miTestOtherFile.ItemClick += miTestOtherFile_ItemClick;
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { miTestSampleFile, miTestOtherFile });
            barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Margin = new Padding(3, 2, 3, 2);
            barDockControlTop.Size = new Size(803, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 496);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Margin = new Padding(3, 2, 3, 2);
            barDockControlBottom.Size = new Size(803, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Margin = new Padding(3, 2, 3, 2);
            barDockControlLeft.Size = new Size(0, 496);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(803, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Margin = new Padding(3, 2, 3, 2);
            barDockControlRight.Size = new Size(0, 496);
            // 
            // labelControl4
            // 
            labelControl4.Location = new Point(9, 120);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new Size(61, 13);
            labelControl4.TabIndex = 34;
            labelControl4.Text = "XPath-Check";
            // 
            // txtXPathCheck
            // 
            txtXPathCheck.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "XPathCheck", true));
            txtXPathCheck.Location = new Point(117, 118);
            txtXPathCheck.Name = "txtXPathCheck";
            txtXPathCheck.Size = new Size(325, 20);
            txtXPathCheck.TabIndex = 33;
            // 
            // chkEmbedFile
            // 
            chkEmbedFile.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "EmbedFile", true, DataSourceUpdateMode.OnPropertyChanged));
            chkEmbedFile.Location = new Point(457, 97);
            chkEmbedFile.Margin = new Padding(3, 2, 3, 2);
            chkEmbedFile.Name = "chkEmbedFile";
            chkEmbedFile.Properties.Caption = "Embed file";
            chkEmbedFile.Size = new Size(86, 19);
            chkEmbedFile.TabIndex = 32;
            // 
            // beSampleFile
            // 
            beSampleFile.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "SampleFileName", true, DataSourceUpdateMode.OnPropertyChanged));
            beSampleFile.Location = new Point(117, 96);
            beSampleFile.Margin = new Padding(3, 2, 3, 2);
            beSampleFile.Name = "beSampleFile";
            beSampleFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) });
            beSampleFile.Size = new Size(325, 20);
            beSampleFile.TabIndex = 31;
            beSampleFile.ButtonClick += beSampleFile_ButtonClick;
            // 
            // labelControl3
            // 
            labelControl3.Location = new Point(9, 98);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(54, 13);
            labelControl3.TabIndex = 30;
            labelControl3.Text = "Sample-File";
            // 
            // tpXPathEditor
            // 
            tpXPathEditor.Controls.Add(splitContainerControl1);
            tpXPathEditor.Margin = new Padding(3, 2, 3, 2);
            tpXPathEditor.Name = "tpXPathEditor";
            tpXPathEditor.Padding = new Padding(4);
            tpXPathEditor.PageVisible = false;
            tpXPathEditor.Size = new Size(797, 433);
            tpXPathEditor.Text = "XPath-Editor";
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.Location = new Point(4, 4);
            splitContainerControl1.Margin = new Padding(3, 2, 3, 2);
            splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            splitContainerControl1.Panel1.Controls.Add(xPathControl1);
            splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            splitContainerControl1.Panel2.Controls.Add(gcXPathAssignments);
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new Size(789, 425);
            splitContainerControl1.SplitterPosition = 219;
            splitContainerControl1.TabIndex = 2;
            splitContainerControl1.Text = "splitContainerControl1";
            // 
            // xPathControl1
            // 
            xPathControl1.Dock = DockStyle.Fill;
            xPathControl1.Location = new Point(0, 0);
            xPathControl1.Margin = new Padding(2, 2, 2, 2);
            xPathControl1.Name = "xPathControl1";
            xPathControl1.Size = new Size(219, 425);
            xPathControl1.TabIndex = 0;
            xPathControl1.XPathElementChecked += xPathControl1_XPathElementChecked;
            // 
            // gcXPathAssignments
            // 
            gcXPathAssignments.Dock = DockStyle.Fill;
            gcXPathAssignments.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            gcXPathAssignments.Location = new Point(0, 0);
            gcXPathAssignments.MainView = gvXPathAssignments;
            gcXPathAssignments.Margin = new Padding(3, 2, 3, 2);
            gcXPathAssignments.Name = "gcXPathAssignments";
            gcXPathAssignments.Size = new Size(565, 425);
            gcXPathAssignments.TabIndex = 1;
            gcXPathAssignments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvXPathAssignments });
            // 
            // gvXPathAssignments
            // 
            gvXPathAssignments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcXPath, gcAttribute, gcField, gcolRequired });
            gvXPathAssignments.DetailHeight = 284;
            gvXPathAssignments.GridControl = gcXPathAssignments;
            gvXPathAssignments.Name = "gvXPathAssignments";
            gvXPathAssignments.OptionsView.ShowGroupPanel = false;
            // 
            // gcXPath
            // 
            gcXPath.Caption = "XPath";
            gcXPath.FieldName = "XPath";
            gcXPath.MinWidth = 17;
            gcXPath.Name = "gcXPath";
            gcXPath.Visible = true;
            gcXPath.VisibleIndex = 0;
            gcXPath.Width = 177;
            // 
            // gcAttribute
            // 
            gcAttribute.Caption = "Attribute";
            gcAttribute.FieldName = "Attribute";
            gcAttribute.MinWidth = 17;
            gcAttribute.Name = "gcAttribute";
            gcAttribute.Visible = true;
            gcAttribute.VisibleIndex = 1;
            gcAttribute.Width = 77;
            // 
            // gcField
            // 
            gcField.Caption = "Field";
            gcField.FieldName = "Field";
            gcField.MinWidth = 17;
            gcField.Name = "gcField";
            gcField.Visible = true;
            gcField.VisibleIndex = 2;
            gcField.Width = 79;
            // 
            // gcolRequired
            // 
            gcolRequired.Caption = "Required";
            gcolRequired.FieldName = "Required";
            gcolRequired.MinWidth = 17;
            gcolRequired.Name = "gcolRequired";
            gcolRequired.Visible = true;
            gcolRequired.VisibleIndex = 3;
            gcolRequired.Width = 64;
            // 
            // tpInfEditor
            // 
            tpInfEditor.Controls.Add(splitContainerControl2);
            tpInfEditor.Margin = new Padding(3, 2, 3, 2);
            tpInfEditor.Name = "tpInfEditor";
            tpInfEditor.Padding = new Padding(4);
            tpInfEditor.PageVisible = false;
            tpInfEditor.Size = new Size(797, 433);
            tpInfEditor.Text = "INI-Editor";
            // 
            // splitContainerControl2
            // 
            splitContainerControl2.Dock = DockStyle.Fill;
            splitContainerControl2.Location = new Point(4, 4);
            splitContainerControl2.Margin = new Padding(3, 2, 3, 2);
            splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            splitContainerControl2.Panel1.Controls.Add(gcIniValues);
            splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            splitContainerControl2.Panel2.Controls.Add(gcIniAssignments);
            splitContainerControl2.Panel2.Text = "Panel2";
            splitContainerControl2.Size = new Size(789, 425);
            splitContainerControl2.SplitterPosition = 367;
            splitContainerControl2.TabIndex = 0;
            splitContainerControl2.Text = "splitContainerControl2";
            // 
            // gcIniValues
            // 
            gcIniValues.Dock = DockStyle.Fill;
            gcIniValues.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            gcIniValues.Location = new Point(0, 0);
            gcIniValues.MainView = gvIniValues;
            gcIniValues.Margin = new Padding(3, 2, 3, 2);
            gcIniValues.Name = "gcIniValues";
            gcIniValues.ShowOnlyPredefinedDetails = true;
            gcIniValues.Size = new Size(367, 425);
            gcIniValues.TabIndex = 3;
            gcIniValues.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvIniValues });
            // 
            // gvIniValues
            // 
            gvIniValues.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn5, gridColumn6, gridColumn7 });
            gvIniValues.DetailHeight = 284;
            gvIniValues.GridControl = gcIniValues;
            gvIniValues.Name = "gvIniValues";
            gvIniValues.OptionsBehavior.Editable = false;
            gvIniValues.OptionsSelection.MultiSelect = true;
            gvIniValues.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gvIniValues.OptionsView.ShowGroupPanel = false;
            gvIniValues.SelectionChanged += gvIniValues_SelectionChanged;
            gvIniValues.CustomUnboundColumnData += gvIniValues_CustomUnboundColumnData;
            // 
            // gridColumn5
            // 
            gridColumn5.Caption = "Section";
            gridColumn5.FieldName = "colSection";
            gridColumn5.MinWidth = 17;
            gridColumn5.Name = "gridColumn5";
            gridColumn5.UnboundType = DevExpress.Data.UnboundColumnType.String;
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 3;
            gridColumn5.Width = 122;
            // 
            // gridColumn6
            // 
            gridColumn6.Caption = "Name";
            gridColumn6.FieldName = "Name";
            gridColumn6.MinWidth = 17;
            gridColumn6.Name = "gridColumn6";
            gridColumn6.Visible = true;
            gridColumn6.VisibleIndex = 1;
            gridColumn6.Width = 93;
            // 
            // gridColumn7
            // 
            gridColumn7.Caption = "Value";
            gridColumn7.FieldName = "Value";
            gridColumn7.MinWidth = 17;
            gridColumn7.Name = "gridColumn7";
            gridColumn7.Visible = true;
            gridColumn7.VisibleIndex = 2;
            gridColumn7.Width = 80;
            // 
            // gcIniAssignments
            // 
            gcIniAssignments.Dock = DockStyle.Fill;
            gcIniAssignments.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            gcIniAssignments.Location = new Point(0, 0);
            gcIniAssignments.MainView = gvIniAssignments;
            gcIniAssignments.Margin = new Padding(3, 2, 3, 2);
            gcIniAssignments.Name = "gcIniAssignments";
            gcIniAssignments.Size = new Size(417, 425);
            gcIniAssignments.TabIndex = 2;
            gcIniAssignments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvIniAssignments });
            // 
            // gvIniAssignments
            // 
            gvIniAssignments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1, gridColumn2, gridColumn3, gridColumn4 });
            gvIniAssignments.DetailHeight = 284;
            gvIniAssignments.GridControl = gcIniAssignments;
            gvIniAssignments.Name = "gvIniAssignments";
            gvIniAssignments.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "Section";
            gridColumn1.FieldName = "Section";
            gridColumn1.MinWidth = 17;
            gridColumn1.Name = "gridColumn1";
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 129;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "Name";
            gridColumn2.FieldName = "Name";
            gridColumn2.MinWidth = 17;
            gridColumn2.Name = "gridColumn2";
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            gridColumn2.Width = 94;
            // 
            // gridColumn3
            // 
            gridColumn3.Caption = "Field";
            gridColumn3.FieldName = "Field";
            gridColumn3.MinWidth = 17;
            gridColumn3.Name = "gridColumn3";
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 2;
            gridColumn3.Width = 125;
            // 
            // gridColumn4
            // 
            gridColumn4.Caption = "Required";
            gridColumn4.FieldName = "Required";
            gridColumn4.MinWidth = 17;
            gridColumn4.Name = "gridColumn4";
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 3;
            gridColumn4.Width = 55;
            // 
            // checkEdit1
            // 
            checkEdit1.DataBindings.Add(new Binding("EditValue", xMLMetaDocumentFormatBindingSource, "XPathSeparateVersionWithoutNodes", true));
            checkEdit1.Location = new Point(117, 164);
            checkEdit1.Margin = new Padding(3, 2, 3, 2);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = "Make separate version without nodes (keep header node)";
            checkEdit1.Size = new Size(320, 19);
            checkEdit1.TabIndex = 38;
            // 
            // MetaFormatControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(xtraTabControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Margin = new Padding(3, 2, 3, 2);
            Name = "MetaFormatControl";
            Size = new Size(803, 496);
            ((System.ComponentModel.ISupportInitialize)txtXslFile.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)xMLMetaDocumentFormatBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtFormatName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtFormatCaption.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)meDescription.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbFormatType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            tpBasic.ResumeLayout(false);
            tpBasic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)chkBreakApartUponXPath.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtXPathCheck.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkEmbedFile.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)beSampleFile.Properties).EndInit();
            tpXPathEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gcXPathAssignments).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvXPathAssignments).EndInit();
            tpInfEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl2).EndInit();
            splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gcIniValues).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvIniValues).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcIniAssignments).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvIniAssignments).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
