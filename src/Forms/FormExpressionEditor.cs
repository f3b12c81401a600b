/*
 * Extends the shared expression editor with data from an import rule. The rule's JavaScript user
 * scripts are loaded into the parser. Its business object properties, variables, document mask
 * lines and simulation property bags fill the "Meta-Keys" and "Variables" groups with sample
 * values. When the rule uses a data service and an import action is set, OnInit queries the
 * service with those samples and lists the returned keys in a "DataService" group, keeping the
 * result so the info button can open FormDataService. The rule and action are static, so every
 * instance shares them and they must be set before an editor initializes.
 */
using DevExpress.XtraBars;
using Belveza.Parsers.Expressions;
using Belveza.Parsers.Expressions.JavaScript;
using Belveza.Parsers.Expressions.UI;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms {
    public class FormExpressionEditor : Belveza.Parsers.Expressions.UI.FormExpressionEditor {
        private static ImportRule m_importRule;
        private static Action m_importAction;
        private DataServiceResult m_result = null;
        private System.ComponentModel.IContainer components = null;
        public FormExpressionEditor(ExpressionEditorViewMode viewMode = ExpressionEditorViewMode.ShowErr, bool multiplePropertyBags = false)
            : base(viewMode, multiplePropertyBags) {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

        }
        /// <summary>
        /// Sets the base editor's non-public field m_activeQueryFile through reflection so the base
        /// treats this file as the active one. If that field is not found, only the text is loaded.
        /// If the file does not exist, the field is still set but the expression text is left
        /// unchanged.
        /// </summary>
        public void OpenQueryFile(string fileName) {
            if (string.IsNullOrWhiteSpace(fileName)) return;
            var fi = typeof(Belveza.Parsers.Expressions.UI.FormExpressionEditor).GetField("m_activeQueryFile", BindingFlags.Instance | BindingFlags.NonPublic);
            fi?.SetValue(this, fileName);
            if (File.Exists(fileName)) ExpressionText = File.ReadAllText(fileName, System.Text.Encoding.UTF8);
        }
        /// <summary>
        /// Static, so assigning it affects every editor instance created afterwards.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static ImportRule ImportRule { get => m_importRule; set => m_importRule = value; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static Action ImportAction { get => m_importAction; set => m_importAction = value; }
        /// <summary>
        /// A fresh JavaScript parser replaces the current one on every call. Only JavaScript user
        /// scripts with non-empty code are added to it.
        /// </summary>
        protected override void OnBeforeFillTreeView(ref bool cancel) {
            base.OnBeforeFillTreeView(ref cancel);

            var n = new Parsers.Expressions.JavaScript.ExpressionParserJS(false);
            ExpressionParser = n;
            if (m_importRule != null) {
                foreach (var script in m_importRule.UserScripts) {
                    if (!String.IsNullOrEmpty(script.ScriptCode) && script.ScriptType == UserScriptType.JavaScript) {
                        n.AddJavaScriptCode(script.ScriptCode);
                    }
                }
            }
        }
        protected override void OnTestButtonClick() {
            base.OnTestButtonClick();
        }
        protected override void OnInfoButtonClick() {
            base.OnInfoButtonClick();
            // The info button opens the data service dialog only after a successful data service
            // query has stored a result.
            if (m_result != null) {
                FormDataService f = new FormDataService(m_result, m_importRule);
                f.ShowDialog();
            }
        }
        protected override void OnInit() {
            base.OnInit();
            if (m_importRule != null) {
                var mkeys = ExpressionGroups["Meta-Keys"];
                var sysvars = ExpressionGroups["Sys-Variables"];
                var varsvars = ExpressionGroups["Variables"];
                if (mkeys == null) { mkeys = new ExpressionGroup() { Caption = "Meta-Keys" }; ExpressionGroups.Add(mkeys); }
                if (varsvars == null) { varsvars = new ExpressionGroup() { Caption = "Variables" }; ExpressionGroups.Add(varsvars); }

                // Clearing both groups keeps a repeated OnInit from duplicating items.
                mkeys.Items.Clear();
                varsvars.Items.Clear();
                foreach (BusinessObject obj in m_importRule.BusinessObjects) {
                    foreach (BusinessObjectProperty prop in obj.Properties) {
                        var item = new ExpressionItem();
                        // For example, object "Invoice" with property "Total" gives the caption
                        // "{Invoice.Total}".
                        item.Caption = "{" + obj.Name + "." + prop.Name + "}";
                        mkeys.Items.Add(item);
                    }
                }
                foreach (var variable in m_importRule.Variables) {
                    var item = new ExpressionItem();
                    // Variables appear as "<Name>", with the variable's value as sample.
                    item.Caption = "<" + variable.Name + ">";
                    item.SampleValue = variable.Value;
                    varsvars.Items.Add(item);

                }
                //Mask fields are added as meta container fields
                if (!string.IsNullOrEmpty(m_importRule.DocType)) {
                    // The dashboard keeps the index server wrapper under "IXWrapperImportRule".
                    // Mask lines are appended to the Variables group as "[Name]" with empty
                    // samples, and any exception in the mask lookup is swallowed, leaving the
                    // group without mask lines.
                    ELOIXWrapper ixw = (ELOIXWrapper)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXWrapperImportRule"];
                    if (ixw != null) {
                        try {
                            var mask = ixw.MaskCache[m_importRule.DocType];
                            foreach (var line in mask.Lines) {
                                var item = new ExpressionItem();
                                item.Caption = "[" + line.Name + "]";
                                item.SampleValue = "";
                                varsvars.Items.Add(item);
                            }
                        } catch (Exception) {

                        }
                    }
                }
                // Each simulation bag is copied with native values. Along the way, its property
                // names update samples in the groups: names starting with "{$" are matched against
                // system variables, all others against meta keys, case-insensitively. Later bags
                // overwrite the samples set by earlier ones, and unmatched names become new
                // meta-key items.
                List<ExpressionPropertyBag> Bags = new List<ExpressionPropertyBag>();
                foreach (var bag in m_importRule.SimulationPropertyBags) {
                    ExpressionPropertyBag bag2 = new ExpressionPropertyBag();
                    foreach (var property in bag.Properties) {
                        bool found = false;
                        foreach (ExpressionItem item in property.Name.StartsWith("{$") ? sysvars.Items : mkeys.Items) {
                            if (string.Compare(item.Caption, property.Name, true) == 0) {
                                found = true;
                                item.SampleValue = property.Value;
                                break;
                            }
                        }
                        if (!found) {
                            var item = new ExpressionItem();
                            item.Caption = property.Name;
                            item.SampleValue = property.Value;
                            mkeys.Items.Add(item);
                        }
                        bag2.Properties.Add(new ExpressionProperty() { Name = property.Name, Value = property.GetNativeValue() });
                    }
                    Bags.Add(bag2);
                }
                // The editor's property bags are replaced only when the rule has at least one
                // simulation bag.
                if (Bags.Count > 0)
                    PropertyBags = Bags;
                addExpressionGroup(mkeys);
                addExpressionGroup(varsvars);
                if (m_importRule.DataServiceSettings != null && m_importRule.DataServiceSettings.UseDataService && m_importAction != null) {
                    try {
                        var dataServiceGroup = ExpressionGroups["DataService"];

                        if (mkeys != null) {
                            // Only items with a non-empty sample are sent. Captions must be unique
                            // across both groups, because Add throws on a repeat and the catch
                            // below then reports it through the problem label.
                            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                            foreach (var item in mkeys.Items) {
                                if (!string.IsNullOrEmpty(item.SampleValue)) {
                                    properties.Add(item.Caption, item.SampleValue);
                                }
                            }
                            foreach (var item in sysvars.Items) {
                                if (!string.IsNullOrEmpty(item.SampleValue)) {
                                    properties.Add(item.Caption, item.SampleValue);
                                }
                            }
                            Dictionary<string, string> keys;
                            // In the AccessImport branch, keys stays empty, so the DataService
                            // group ends up with no items and no result is stored.
                            if (m_importRule.DataServiceSettings.ServiceType == DataServiceType.AccessImport) {
                                var dataSourceName = m_importRule.DataServiceSettings.DataSourceID;
                                keys = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                                if (!string.IsNullOrEmpty(dataSourceName)) {
                                    var dataSource = ServerConfig.GetInstance().DataSources.GetByName(dataSourceName);
                                    if (dataSource != null) {
                                    }
                                }
                            } else {
                                // The other service types query through DataServiceClient. The
                                // result's Keys become the group items, and the result is kept for
                                // OnInfoButtonClick.
                                DataServiceClient client = new DataServiceClient(m_importRule, m_importAction);
                                var res = client.QueryDataService(properties);
                                keys = res.Keys;
                                lblInfo.Visibility = BarItemVisibility.Always;
                                lblInfo.Caption = "Data service info";
                                m_result = res;
                            }
                            // The group is created once, and on later calls its items are cleared
                            // and refilled.
                            if (dataServiceGroup == null) {
                                dataServiceGroup = new ExpressionGroup() { Caption = "DataService" };
                                ExpressionGroups.Add(dataServiceGroup);
                            } else
                                dataServiceGroup.Items.Clear();

                            foreach (var key in keys.Keys) {
                                var item = new ExpressionItem();
                                item.Caption = key;
                                item.SampleValue = keys[key];
                                dataServiceGroup.Items.Add(item);
                            }
                            addExpressionGroup(dataServiceGroup);
                        }
                    } catch (Exception ex) {
                        // The exception is kept in the label's Tag for the detail view. For a
                        // WebException, the server's response body is appended. If that response
                        // is missing or cannot be read, the inner catch leaves the original
                        // exception in place.
                        lblProblem.Visibility = BarItemVisibility.Always;
                        lblProblem.Hint = "Error while accessing data service. Click for detail.";
                        lblProblem.Tag = ex;
                        try {
                            if (ex is WebException) {
                                var webEx = ex as WebException;
                                using (Stream data = webEx.Response.GetResponseStream())
                                using (StreamReader reader = new StreamReader(data)) {
                                    string text = reader.ReadToEnd();
                                    lblProblem.Tag = new DataServiceException(ex.Message + "\r\n\r\nResponse\r\n" + text);

                                }
                            }
                        } catch (Exception) {
                        }
                    }

                }

            }

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // FormExpressionEditor
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1227, 781);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "FormExpressionEditor";
            this.Text = "Expression editor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
