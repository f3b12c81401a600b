/*
 * Shows the query URL of a data service result in a small dialog and lets the user copy it to the
 * clipboard. When an import rule is supplied, a drop-down export turns the rule's mask assignments
 * into a PowerShell script. The export handler calls CollectMaskAssignments to gather and sort
 * mask names and meta keys. GeneratePs4EloExportScript then writes one mask block per assignment
 * and passes every value through EscapePowerShell. The script is saved as UTF-8 with a byte order
 * mark and copied to the clipboard; any exception along the way ends in an alert rather than
 * leaving the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Belveza.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms {
    public class FormDataService : XtraForm {
        private readonly DataServiceResult m_result;
        private readonly ImportRule m_importRule;
        private readonly BarManager m_barManager;
        private readonly PopupMenu m_exportMenu;
        private readonly BarButtonItem m_btnExportGen1Ps4Elo;
        private LabelControl labelControl1;
        private LabelControl lblQueryUrl;
        private SimpleButton simpleButton1;
        private DropDownButton btnExport;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run before lblQueryUrl and btnExport are touched, because it
        /// is where those controls are created.
        /// </summary>
        public FormDataService(DataServiceResult res, ImportRule importRule = null) {
            this.m_result = res;
            this.m_importRule = importRule;
            this.InitializeComponent();
            // A null result leaves the label empty, so the copy button then has nothing to put
            // on the clipboard.
            this.lblQueryUrl.Text = res?.QueryUrl ?? string.Empty;

            // The bar manager is bound to this form so the popup menu it owns can drop down from
            // btnExport.
            this.m_barManager = new BarManager();
            this.m_barManager.Form = this;

            this.m_exportMenu = new PopupMenu(m_barManager);
            this.m_btnExportGen1Ps4Elo = new BarButtonItem(m_barManager, "Generation 1 PS4ELO Export ...");
            this.m_btnExportGen1Ps4Elo.ItemClick += BtnExportGen1Ps4Elo_ItemClick;
            this.m_exportMenu.AddItem(m_btnExportGen1Ps4Elo);

            this.btnExport.DropDownControl = this.m_exportMenu;
            // Without an import rule the button is disabled, but the click handler still checks
            // for null on its own.
            this.btnExport.Enabled = m_importRule != null;
            this.btnExport.ToolTip = m_importRule == null
                ? "No ImportRule available for export."
                : "Export Generation 1 PowerShell metadata assignments.";
        }

        private void simpleButton1_Click(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(lblQueryUrl.Text)) {
                return;
            }

            Clipboard.SetText(lblQueryUrl.Text);
        }

        /// <summary>
        /// Each early exit shows an alert and writes nothing, and a cancelled save dialog returns
        /// silently. Nothing is written or copied until the user confirms a file name.
        /// </summary>
        private void BtnExportGen1Ps4Elo_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                if (m_importRule == null) {
                    DialogTools.ShowAlertBox("No ImportRule is available for export in this context.", "Export", false);
                    return;
                }

                var script = GeneratePs4EloExportScript(m_importRule);
                // An empty script means no mapping produced a mask with at least one meta key.
                if (string.IsNullOrWhiteSpace(script)) {
                    DialogTools.ShowAlertBox("The selected ImportRule has no mask/meta assignments to export.", "Export", false);
                    return;
                }

                using (var dlg = new SaveFileDialog()) {
                    dlg.Filter = "PowerShell files (*.ps1)|*.ps1|All files (*.*)|*.*";
                    dlg.Title = "Export Generation 1 PS4ELO script";
                    dlg.FileName = BuildSuggestedExportFileName(m_importRule);
                    if (dlg.ShowDialog(this) != DialogResult.OK) {
                        return;
                    }

                    // Passing true to UTF8Encoding writes a byte order mark, from which PowerShell
                    // can detect that the file is UTF-8.
                    System.IO.File.WriteAllText(dlg.FileName, script, new UTF8Encoding(true));
                    Clipboard.SetText(script);
                    DialogTools.ShowInfoBox("Generation 1 PS4ELO export written to " + dlg.FileName + Environment.NewLine + "The script was also copied to the clipboard.", null, false);
                }
            }
            catch (Exception ex) {
                DialogTools.ShowAlertBox("Could not export Generation 1 PS4ELO script: " + ex.Message, "Export", false);
            }
        }

        /// <summary>
        /// Every character that is invalid in a file name becomes an underscore, and a null display
        /// name falls back to "ImportRule". For example, "Rule: A/B" becomes "Rule_
        /// A_B.gen1.ps4elo.export.ps1".
        /// </summary>
        private static string BuildSuggestedExportFileName(ImportRule importRule) {
            string baseName = importRule?.DisplayName ?? "ImportRule";
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) {
                baseName = baseName.Replace(c, '_');
            }

            return baseName + ".gen1.ps4elo.export.ps1";
        }

        /// <summary>
        /// Each mask gets a Set-ELODocMask line with -Create, followed by one Insert-ELODocMaskLine
        /// per meta key, using the key both as -Key and as -Name. An empty result means there is
        /// nothing to export.
        /// </summary>
        private static string GeneratePs4EloExportScript(ImportRule importRule) {
            var masksToExport = CollectMaskAssignments(importRule);
            if (masksToExport.Count == 0) {
                return string.Empty;
            }

            var script = new StringBuilder();
            script.AppendLine("Open-ELOConnection");
            script.AppendLine();

            foreach (var mask in masksToExport) {
                script.AppendLine("# Mask: " + mask.MaskName);
                script.AppendLine("Set-ELODocMask -MaskId \"" + EscapePowerShell(mask.MaskName) + "\" -Create -DocumentMask -FolderMask -SearchMask");
                script.AppendLine();

                foreach (var metaKey in mask.MetaKeys) {
                    script.AppendLine("Insert-ELODocMaskLine -MaskId \"" + EscapePowerShell(mask.MaskName) + "\" -Key \"" + EscapePowerShell(metaKey) + "\" -Name \"" + EscapePowerShell(metaKey) + "\"");
                }

                script.AppendLine();
            }

            script.AppendLine("Close-ELOConnection");
            script.AppendLine();
            script.AppendLine("Close-ELOConnection");
            return script.ToString();
        }

        /// <summary>
        /// Mappings without a mask name are skipped. Meta keys come from the trimmed ExportMapping
        /// of each property mapping. For example, " Amount " and "amount" in one mapping yield the
        /// single key "Amount".
        /// </summary>
        private static List<MaskAssignmentExport> CollectMaskAssignments(ImportRule importRule) {
            var result = new List<MaskAssignmentExport>();
            if (importRule == null || importRule.BusinessObjectMappings == null) {
                return result;
            }

            foreach (BusinessObjectMapping mapping in importRule.BusinessObjectMappings) {
                if (mapping == null || string.IsNullOrWhiteSpace(mapping.MaskName)) {
                    continue;
                }

                var assignment = new MaskAssignmentExport {
                    MaskName = mapping.MaskName.Trim(),
                    BusinessObjectName = mapping.BusinessObjectName
                };

                // Deduplication is per mapping only, so two mappings naming the same mask produce
                // two separate entries.
                var localMetaKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                BusinessObject businessObject = null;
                // The business object is looked up only when the mapping has an ObjectID and the
                // rule has business objects; without it, no captions are recorded.
                if (mapping.ObjectID.HasValue && importRule.BusinessObjects != null) {
                    businessObject = importRule.BusinessObjects.GetById(mapping.ObjectID.Value);
                }

                foreach (BusinessObjectPropertyMapping pm in mapping.PropertyMappings ?? Enumerable.Empty<BusinessObjectPropertyMapping>()) {
                    if (pm == null || string.IsNullOrWhiteSpace(pm.ExportMapping)) {
                        continue;
                    }

                    string metaKey = pm.ExportMapping.Trim();
                    if (localMetaKeys.Add(metaKey)) {
                        assignment.MetaKeys.Add(metaKey);
                    }

                    if (businessObject != null && pm.PropertyID.HasValue) {
                        var property = businessObject.Properties.GetById(pm.PropertyID.Value);
                        if (property != null && !string.IsNullOrWhiteSpace(property.Caption)) {
                            // When several property mappings share a key, the last caption found
                            // for it wins.
                            assignment.Captions[metaKey] = property.Caption;
                        }
                    }
                }

                // A mapping that yields no meta keys is dropped, so it never appears as an empty
                // mask block.
                if (assignment.MetaKeys.Count > 0) {
                    assignment.MetaKeys.Sort(StringComparer.OrdinalIgnoreCase);
                    result.Add(assignment);
                }
            }

            // OrderBy is a stable sort, so entries with the same mask name keep their mapping
            // order.
            return result.OrderBy(x => x.MaskName, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Backticks must be escaped first; otherwise the backticks added for quotes and dollar
        /// signs would be doubled again. For example, a"$b becomes a`"`$b, which is safe inside a
        /// double-quoted PowerShell string.
        /// </summary>
        private static string EscapePowerShell(string value) {
            return (value ?? string.Empty).Replace("`", "``").Replace("\"", "`\"").Replace("$", "`$");
        }

        /// <summary>
        /// Holds one mask and its sorted meta keys; keys and captions are compared
        /// case-insensitively.
        /// </summary>
        private sealed class MaskAssignmentExport {
            public string MaskName { get; set; }
            public string BusinessObjectName { get; set; }
            public List<string> MetaKeys { get; } = new List<string>();
            public Dictionary<string, string> Captions { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataService));
            labelControl1 = new LabelControl();
            lblQueryUrl = new LabelControl();
            simpleButton1 = new SimpleButton();
            btnExport = new DropDownButton();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(24, 14);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(53, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Query-URL";
            // 
            // lblQueryUrl
            // 
            lblQueryUrl.AutoEllipsis = true;
            lblQueryUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblQueryUrl.Location = new System.Drawing.Point(24, 42);
            lblQueryUrl.Name = "lblQueryUrl";
            lblQueryUrl.Size = new System.Drawing.Size(579, 13);
            lblQueryUrl.TabIndex = 1;
            lblQueryUrl.Text = "#data service url";
            // 
            // simpleButton1
            // 
            simpleButton1.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            simpleButton1.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("simpleButton1.ImageOptions.SvgImage");
            simpleButton1.ImageOptions.SvgImageSize = new Size(16, 16);
            simpleButton1.Location = new System.Drawing.Point(622, 32);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new System.Drawing.Size(39, 23);
            simpleButton1.TabIndex = 2;
            simpleButton1.ToolTip = "Kopieren";
            simpleButton1.Click += simpleButton1_Click;
            // 
            // btnExport
            // 
            btnExport.Location = new System.Drawing.Point(24, 77);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(150, 23);
            btnExport.TabIndex = 3;
            btnExport.Text = "Export";
            // 
            // FormDataService
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(673, 290);
            Controls.Add(btnExport);
            Controls.Add(simpleButton1);
            Controls.Add(lblQueryUrl);
            Controls.Add(labelControl1);
            MaximizeBox = false;
            Name = "FormDataService";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Data Service Info";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
