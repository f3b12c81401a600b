/*
 * Turns an import rule's field mappings for one business object into a set of generated files
 * under an export folder. BuildSelections proposes the form rows, LoadActionDefinitionInfo reads
 * an existing action definition and its localization files, EnsureActionDefinitionButton fills the
 * gaps in the rule's action button from that data, and ExportFiles writes the form parts, browser
 * scripts, workflow, localization, action definition and icon. ResolveExportRoot computes every
 * folder, from the data package file's directory or else a temp folder, so loading and exporting
 * see the same tree when they get the same solution name. Inside ExportFiles the workflow must be
 * written before the localization files, because rewriting the workflow collects translation
 * entries that the localization writer then merges in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

using Belveza.Ftp4Elo.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms {
    /// <summary>
    /// Stateless helper with no fields: every method works only on its arguments and the file
    /// system, so the calls can be repeated and each export rewrites its files from the current
    /// rule.
    /// </summary>
    public static class Gen1FormPartExporter {

      /// <summary>
      /// Returns the fixed NAME and DOCDATE rows followed by one row per property mapping that has
      /// a non-blank ExportMapping, all marked Include. A null rule or business object yields an
      /// empty list, not even the two fixed rows.
      /// </summary>
      public static List<Gen1FormPartFieldSelection> BuildSelections(ImportRule importRule, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject) {
        var result = new List<Gen1FormPartFieldSelection>();
        if (importRule == null || businessObject == null) return result;

        // The fixed rows are added first so that, in the final de-duplication by Destination, they
        // win over any mapped row that normalizes to the same destination.
        result.Add(new Gen1FormPartFieldSelection {
          Include = true,
          Source = "NAME",
          Caption = "Kurzbezeichnung",
          Destination = "IX_NAME",
          FieldType = "Text",
          ExportName = "NAME",
          PropertyName = "NAME"
        });
        result.Add(new Gen1FormPartFieldSelection {
          Include = true,
          Source = "DOCDATE",
          Caption = "Datum",
          Destination = "IX_DOCDATE",
          FieldType = "Date",
          ExportName = "DOCDATE",
          PropertyName = "DOCDATE"
        });

        // Only mappings with an ObjectID equal to the business object's ID qualify, and the first
        // one wins. If none matches, the caller gets just the two fixed rows.
        var objectMapping = importRule.BusinessObjectMappings.FirstOrDefault(i => i.ObjectID.HasValue && i.ObjectID.Value == businessObject.ID);
        if (objectMapping == null) return result;

        foreach (var mapping in objectMapping.PropertyMappings) {
          if (string.IsNullOrWhiteSpace(mapping.ExportMapping)) continue;
          // When PropertyID is missing or points to no property, the raw ExportMapping text is
          // used both as the source name and as the caption.
          BusinessObjectProperty property = null;
          if (mapping.PropertyID.HasValue) {
            property = businessObject.Properties.GetById(mapping.PropertyID.Value);
          }
          string source = property == null ? mapping.ExportMapping : property.Name;
          string caption = property == null ? mapping.ExportMapping : property.Caption;
          // A property with a blank caption shows its name instead, so no row has an empty label.
          if (string.IsNullOrWhiteSpace(caption)) caption = source;
          // For example, the ExportMapping " Menge (kg) " becomes "MENGE_KG", so the destination
          // is "IX_GRP_MENGE_KG". A mapping made only of symbols, such as "---", gives an empty
          // export name and the destination "IX_GRP_".
          string exportName = NormalizeExportName(mapping.ExportMapping);
          result.Add(new Gen1FormPartFieldSelection {
            Include = true,
            Source = source,
            Caption = caption,
            Destination = "IX_GRP_" + exportName,
            FieldType = GetFieldType(property),
            ExportName = exportName,
            PropertyName = source
          });
        }

        // Destinations are compared case-insensitively, and the first row of each group is kept,
        // in first-seen order. For example, mappings "a b" and "A-B" both give IX_GRP_A_B, so only
        // the first survives.
        return result.GroupBy(i => i.Destination, StringComparer.OrdinalIgnoreCase).Select(i => i.First()).ToList();
      }

      /// <summary>
      /// Finds the first action definition JSON in the export tree and pulls the ribbon names, text
      /// keys and button ID out of it, together with every localization file. Returns an empty info
      /// when no file exists. The rule must not be null.
      /// </summary>
      public static ActionDefinitionInfo LoadActionDefinitionInfo(ImportRule importRule) {
        // With a blank solution name this falls back to the fixed "generated.solution", whereas
        // ExportFiles falls back to the normalized business object name, so the two can resolve
        // different export folders when the name is blank.
        string businessSolutionName = string.IsNullOrWhiteSpace(importRule.BusinessSolutionName) ? "generated.solution" : importRule.BusinessSolutionName.Trim();
        string exportRootPath = ResolveExportRoot(importRule, businessSolutionName);
        string actionDefinitionsDir = Path.Combine(exportRootPath, "Action definitions");
        // When the folder is missing, actionFile stays null. Otherwise the first *.json path in
        // the default string sort order is chosen, so adding another definition file with an
        // earlier name changes which one is loaded.
        string actionFile = Directory.Exists(actionDefinitionsDir) ? Directory.GetFiles(actionDefinitionsDir, "*.json").OrderBy(i => i).FirstOrDefault() : null;

        var info = new ActionDefinitionInfo();
        // The returned info then has a null Json and unset fields; WriteActionDefinitionFile and
        // WriteWorkflowFile both check for a null Json before using it.
        if (string.IsNullOrWhiteSpace(actionFile) || !File.Exists(actionFile)) return info;

        info.ActionFileName = Path.GetFileName(actionFile);
        info.ActionFilePath = actionFile;
        // JObject.Parse throws on malformed JSON or on a root that is not an object, and this
        // method does not catch that.
        info.Json = JObject.Parse(File.ReadAllText(actionFile, Encoding.UTF8));
        // SelectToken returns null for a missing path, and the cast turns that into a null string,
        // so each missing ribbon value becomes an empty string rather than null.
        info.BandName = (string)info.Json.SelectToken("ribbon.buttongroup.name") ?? string.Empty;
        info.BandTextKey = (string)info.Json.SelectToken("ribbon.buttongroup.text") ?? string.Empty;
        info.ButtonName = (string)info.Json.SelectToken("ribbon.button.name") ?? string.Empty;
        info.ButtonId = (string)info.Json.SelectToken("ribbon.button.jc.buttonId") ?? string.Empty;
        info.ButtonTextKey = (string)info.Json.SelectToken("ribbon.button.text") ?? string.Empty;
        // Keyed by culture, with "" for the neutral file, for example { "": {...}, "de": {...} }.
        // EnsureActionDefinitionButton uses these to resolve display names for the text keys.
        info.Localizations = ReadLocalizationFiles(Path.Combine(exportRootPath, "Localization"), businessSolutionName);
        return info;
      }

      /// <summary>
      /// Picks the rule's button with the loaded ButtonId, else its first button, else creates one
      /// and adds it to the rule. Then it fills only the blank fields, so values the user already
      /// set are never overwritten. Neither argument may be null.
      /// </summary>
      public static ActionDefinitionButton EnsureActionDefinitionButton(ImportRule importRule, ActionDefinitionInfo info) {
        var button = importRule.ActionDefinitionButtons.GetByButtonId(info.ButtonId)
          ?? importRule.ActionDefinitionButtons.FirstOrDefault();

        if (button == null) {
          button = new ActionDefinitionButton();
          importRule.ActionDefinitionButtons.Add(button);
        }

        if (string.IsNullOrWhiteSpace(button.ActionFileName)) button.ActionFileName = info.ActionFileName;
        if (string.IsNullOrWhiteSpace(button.ButtonId)) button.ButtonId = info.ButtonId;
        // The neutral display name is looked up under the file's text key in the culture-less
        // localization, falling back to the raw name from the JSON.
        if (string.IsNullOrWhiteSpace(button.BandName)) button.BandName = ResolveLocalizationValue(info.Localizations, string.Empty, info.BandTextKey, info.BandName);
        if (string.IsNullOrWhiteSpace(button.ButtonName)) button.ButtonName = ResolveLocalizationValue(info.Localizations, string.Empty, info.ButtonTextKey, info.ButtonName);
        // For example, solution "my-sol" and ButtonId "btn.Create 1" give the band key
        // "my.sol.action.btn_Create_1.band" and the button key
        // "my.sol.action.btn_Create_1.button".
        if (string.IsNullOrWhiteSpace(button.BandKey)) button.BandKey = BuildLocalizationKey(importRule.BusinessSolutionName, info.ButtonId, "band");
        if (string.IsNullOrWhiteSpace(button.ButtonKey)) button.ButtonKey = BuildLocalizationKey(importRule.BusinessSolutionName, info.ButtonId, "button");
        // Only the rule's first business object is used. For example, "my sol" with "Order Item"
        // gives "my_sol_Order_Item_create". With no business objects, the name stays blank.
        if (string.IsNullOrWhiteSpace(button.CreationWorkflowName) && importRule.BusinessObjects.Count > 0) button.CreationWorkflowName = BuildCreationWorkflowName(importRule.BusinessSolutionName, importRule.BusinessObjects[0].Name);

        // Seeding happens only when the button has no localizations yet, so edited translations
        // are kept on later calls.
        if (button.Localizations.Count == 0) {
          // Cultures are taken in sorted order; a neutral file appears here as culture "". For
          // each culture the file's own text is used when present, else the button's neutral name.
          foreach (var culture in info.Localizations.Keys.OrderBy(i => i)) {
            button.Localizations.Add(new ActionDefinitionButtonLocalization {
              Culture = culture,
              BandName = ResolveLocalizationValue(info.Localizations, culture, info.BandTextKey, button.BandName),
              ButtonName = ResolveLocalizationValue(info.Localizations, culture, info.ButtonTextKey, button.ButtonName)
            });
          }

          // Without any localization files, one neutral entry guarantees that
          // WriteLocalizationFiles has at least the button's own names to write.
          if (button.Localizations.Count == 0) {
            button.Localizations.Add(new ActionDefinitionButtonLocalization {
              Culture = string.Empty,
              BandName = button.BandName,
              ButtonName = button.ButtonName
            });
          }
        }

        return button;
      }

      /// <summary>
      /// Writes every generated artifact under the export root and returns their paths. Only
      /// importRule and businessObject are required: null rows give an empty form, and a null
      /// button or info makes the action, icon and workflow writers return null paths. Existing
      /// files are overwritten, except fileupload.txt.
      /// </summary>
      public static Gen1ExportResult ExportFiles(ImportRule importRule, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject, IEnumerable<Gen1FormPartFieldSelection> selectedRows, ActionDefinitionButton actionButton, ActionDefinitionInfo actionInfo) {
        if (importRule == null) throw new ArgumentNullException("importRule");
        if (businessObject == null) throw new ArgumentNullException("businessObject");

        // Rows that are null or not marked Include are dropped here, so the form, and the validity
        // rules generated from the same list, contain only the chosen fields.
        var effectiveSelectedRows = (selectedRows ?? Enumerable.Empty<Gen1FormPartFieldSelection>()).Where(i => i != null && i.Include).ToList();
        // A blank solution name falls back to the business object name made path-safe, for example
        // "Order Item" gives "Order_Item", and then to "generated.solution" when that name is
        // blank too.
        string businessSolutionName = string.IsNullOrWhiteSpace(importRule.BusinessSolutionName) ? NormalizeNameForPath(businessObject.Name, "generated.solution") : importRule.BusinessSolutionName.Trim();
        string eloFormName = string.IsNullOrWhiteSpace(importRule.EloFormName) ? NormalizeNameForPath(businessObject.Name, "generated_form") : importRule.EloFormName.Trim();
        string exportRootPath = ResolveExportRoot(importRule, businessSolutionName);
        string formDir = Path.Combine(exportRootPath, "ELOwf Base", "Forms", eloFormName);
        string webAppDir = Path.Combine(exportRootPath, "WebApp");
        string eloWebAppDir = Path.Combine(exportRootPath, "ELOwf Base", "WebApp");
        string actionDefinitionsDir = Path.Combine(exportRootPath, "Action definitions");
        string iconsDir = Path.Combine(exportRootPath, "Icons");
        string localizationDir = Path.Combine(exportRootPath, "Localization");
        string workflowsDir = Path.Combine(exportRootPath, "Workflows");

        // CreateDirectory does nothing for existing folders. Creating all of them first also means
        // the workflow and localization steps below can list those folders without checking for
        // them.
        Directory.CreateDirectory(formDir);
        Directory.CreateDirectory(webAppDir);
        Directory.CreateDirectory(eloWebAppDir);
        Directory.CreateDirectory(actionDefinitionsDir);
        Directory.CreateDirectory(iconsDir);
        Directory.CreateDirectory(localizationDir);
        Directory.CreateDirectory(workflowsDir);

        string basicFileName = Path.Combine(formDir, "basic.txt");
        string headerFileName = Path.Combine(formDir, "Header.txt");
        string fileUploadFileName = Path.Combine(formDir, "fileupload.txt");
        // The script file name uses the raw form name, while the JS object inside it uses
        // NormalizeJsIdentifier, so both the header and this name must be built the same way to
        // load the script.
        string validityScriptName = "auto_" + eloFormName + "_validity_rules.js";
        string validityScriptFileName = Path.Combine(webAppDir, validityScriptName);
        string eloValidityScriptFileName = Path.Combine(eloWebAppDir, validityScriptName);
        string uploadScriptFileName = Path.Combine(eloWebAppDir, businessSolutionName + ".fileUpload.js");
        string sapIdxConnectorScriptFileName = Path.Combine(eloWebAppDir, businessSolutionName + ".sapIdxConnector.js");

        // The validity script is written to two web app folders with identical content; the upload
        // and connector scripts go only to the second one.
        File.WriteAllText(basicFileName, Generate(effectiveSelectedRows), Encoding.UTF8);
        string validityScript = GenerateValidityScript(importRule, businessObject, effectiveSelectedRows, eloFormName);
        File.WriteAllText(validityScriptFileName, validityScript, Encoding.UTF8);
        File.WriteAllText(eloValidityScriptFileName, validityScript, Encoding.UTF8);
        File.WriteAllText(uploadScriptFileName, GenerateUploadScript(importRule, businessObject), Encoding.UTF8);
        File.WriteAllText(sapIdxConnectorScriptFileName, GenerateSapIdxConnectorScript(importRule, businessObject), Encoding.UTF8);
        File.WriteAllText(headerFileName, GenerateHeader(importRule, businessObject, eloFormName), Encoding.UTF8);
        // fileupload.txt is created only when absent, so manual edits to that form part survive
        // re-exports. Its path in the result is null when the file already existed.
        string fileUploadPartFileName = null;
        if (!File.Exists(fileUploadFileName)) {
          File.WriteAllText(fileUploadFileName, GenerateFileUploadPart(), Encoding.UTF8);
          fileUploadPartFileName = fileUploadFileName;
        }

        // Filled by WriteWorkflowFile with translation keys found in the workflow, per culture (""
        // for neutral), then merged into the .properties files by WriteLocalizationFiles.
        var localizationEntries = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        // Must run before WriteLocalizationFiles: it reads the current localization files for
        // existing translations and fills localizationEntries, which the next call writes out.
        string workflowFileName = WriteWorkflowFile(Path.Combine(exportRootPath, "Workflows"), localizationDir, businessSolutionName, eloFormName, businessObject, actionButton, actionInfo, localizationEntries);
        var localizationFileNames = WriteLocalizationFiles(localizationDir, businessSolutionName, actionButton, localizationEntries);
        string actionDefinitionFileName = WriteActionDefinitionFile(actionDefinitionsDir, businessSolutionName, businessObject, actionButton, actionInfo);
        string iconFileName = WriteIconFile(iconsDir, actionButton);

        // Paths of skipped steps are null: no workflow source, no action button, no icon data, or
        // an existing fileupload.txt.
        return new Gen1ExportResult {
          BasicFileName = basicFileName,
          HeaderFileName = headerFileName,
          FileUploadPartFileName = fileUploadPartFileName,
          ValidityScriptFileName = validityScriptFileName,
          UploadScriptFileName = uploadScriptFileName,
          SapIdxConnectorScriptFileName = sapIdxConnectorScriptFileName,
          ActionDefinitionFileName = actionDefinitionFileName,
          IconFileName = iconFileName,
          WorkflowFileName = workflowFileName,
          LocalizationFileNames = localizationFileNames
        };
      }

      /// <summary>
      /// Builds the basic form part: a tbody whose eloelems attribute lists every destination, one
      /// table row per field, and a fixed trailer. For example, rows IX_NAME and IX_DOCDATE give
      /// eloelems="IX_NAME,IX_DOCDATE". Rows with a blank destination are left out of both.
      /// </summary>
      public static string Generate(IEnumerable<Gen1FormPartFieldSelection> selectedRows) {
        var rows = (selectedRows ?? Enumerable.Empty<Gen1FormPartFieldSelection>()).Where(i => i != null && i.Include && !string.IsNullOrWhiteSpace(i.Destination)).ToList();
        string eloElems = string.Join(",", rows.Select(i => i.Destination));

        var sb = new StringBuilder();
        sb.Append("<tbody eloelems=\"");
        sb.Append(eloElems);
        sb.Append("\" tablebreak=\"false\" id=\"eloedit\" tableid=\"tb\" bigtable=\"false\">");
        sb.AppendLine();
        foreach (var row in rows) {
          sb.AppendLine(BuildRow(row));
        }
        sb.AppendLine("</tbody>");
        // The trailer follows the closing tag without a line break, and the method adds no newline
        // after it.
        sb.Append("ELO_END_OF_TEMPLATE{\"relationNames\":[],\"ver\":1,\"elocompl\":[],\"eloswl\":[]}");
        return sb.ToString();
      }

      /// <summary>
      /// Only the DOCDATE destination gets the date input with a calendar link; every other row,
      /// including mapped properties whose FieldType is "Date", is rendered as a plain 60-character
      /// text input.
      /// </summary>
      private static string BuildRow(Gen1FormPartFieldSelection row) {
        if (string.Equals(row.Destination, "IX_DOCDATE", StringComparison.OrdinalIgnoreCase)) {
          // The input id comes from the destination's string hash. It is used both as the input's
          // id and in the calendar link, which ties the link to this input.
          string fieldId = "INP" + Math.Abs(row.Destination.GetHashCode()).ToString();
          return string.Format(
            "<tr><td><div elonodename=\"TEXT\"><span>{0}</span></div></td><td><div elonodename=\"DATE\"><input id=\"{1}\" name=\"{2}\" size=\"14\" type=\"text\" eloverify=\"date\" /><a href=\"javascript:show_calendar2('{1}')\" swlname=\"#DATE#\" inpname=\"{2}\"><img border=\"0\" src=\"./images/cal.png\" /></a></div></td></tr>",
            Encode(row.Caption),
            fieldId,
            Encode(row.Destination));
        }

        // Caption and destination are HTML-encoded because they come from user-editable mappings
        // and are placed inside markup and attributes.
        return string.Format(
          "<tr><td><div elonodename=\"TEXT\"><span>{0}</span></div></td><td><div elonodename=\"INPUT\"><input size=\"60\" name=\"{1}\" type=\"text\" /></div></td></tr>",
          Encode(row.Caption),
          Encode(row.Destination));
      }

      /// <summary>
      /// Maps a property to the selection's field type: DateTime properties give "Date", and every
      /// other type, and a missing property, gives "Text".
      /// </summary>
      private static string GetFieldType(Belveza.Ftp4Elo.Configuration.BusinessObjectProperty property) {
        if (property == null) return "Text";
        switch (property.Type) {
          case BusinessPropertyType.DateTime:
            return "Date";
          default:
            return "Text";
        }
      }

      /// <summary>
      /// Upper-cases the trimmed name, turns each non-letter, non-digit character into '_',
      /// collapses runs of '_' and trims them from both ends. For example, "Menge (kg)" becomes
      /// "MENGE__KG_", then "MENGE_KG". Non-ASCII letters such as "ä" are kept as letters.
      /// </summary>
      private static string NormalizeExportName(string exportName) {
        if (string.IsNullOrWhiteSpace(exportName)) return string.Empty;

        char[] chars = exportName.Trim().ToUpperInvariant().Select(i => char.IsLetterOrDigit(i) ? i : '_').ToArray();

        string result = new string(chars);
        // Each pass halves the runs, so "A____B" becomes "A__B", then "A_B".
        while (result.Contains("__")) {
          result = result.Replace("__", "_");
        }

        return result.Trim('_');
      }

      /// <summary>
      /// The '&amp;' is replaced first so the entities added by the later replacements are not
      /// escaped again. Single quotes are left as they are, which suits the double-quoted
      /// attributes used by BuildRow.
      /// </summary>
      private static string Encode(string value) {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        return value
          .Replace("&", "&amp;")
          .Replace("\"", "&quot;")
          .Replace("<", "&lt;")
          .Replace(">", "&gt;");
      }

      /// <summary>
      /// Uses the folder of the rule's grandparent file, or else a "sdb" folder in the user's temp
      /// path, and appends Export plus the solution name. For example, "C:\pkg\data.xml" with
      /// "my.sol" gives "C:\pkg\Export\my.sol".
      /// </summary>
      public static string ResolveExportRoot(ImportRule importRule, string businessSolutionName) {
        string dataPackageFile = importRule.Parent?.Parent == null ? null : importRule.Parent.Parent.FileName;
        string baseDir = string.IsNullOrWhiteSpace(dataPackageFile)
          ? Path.Combine(Path.GetTempPath(), "sdb")
          : Path.GetDirectoryName(dataPackageFile);

        return Path.Combine(baseDir, "Export", businessSolutionName);
      }

      /// <summary>
      /// Emits the form header that loads library scripts and the generated scripts, and defines
      /// the form callbacks. The script file names and window object names here must match what
      /// ExportFiles and the two script generators produce, so the same name fallbacks and
      /// NormalizeJsIdentifier are used.
      /// </summary>
      private static string GenerateHeader(ImportRule importRule, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject, string eloFormName) {
        string businessSolutionName = string.IsNullOrWhiteSpace(importRule.BusinessSolutionName) ? NormalizeNameForPath(businessObject.Name, "generated.solution") : importRule.BusinessSolutionName.Trim();
        // For example, form "order-form" gives "auto_order_form_validityRules", and solution
        // "my.sol" gives "my_sol_fileUpload", the object GenerateUploadScript assigns to window.
        string validityRulesObjectName = "auto_" + NormalizeJsIdentifier(eloFormName) + "_validityRules";
        string uploadObjectName = NormalizeJsIdentifier(businessSolutionName) + "_fileUpload";

        var sb = new StringBuilder();
        sb.AppendLine("<!-- AUTO-GENERATED by FTP4ELO ConfigTool. -->");
        sb.AppendLine("<!-- BusinessSolutionName: " + businessSolutionName + "; EloFormName: " + eloFormName + " -->");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_Class\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_sol.common.ObjectUtils\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_sol.common.DateUtils\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_sol.common.forms.Utils\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_sol.common.IxUtils\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_webcamjs\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_sol.common.forms.FileChooserVariants\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"lib_sol.common.forms.Webcam\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"redactor.3.min\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"clips.min\"></script>");
        // These three file names use the solution name as it is, matching the names ExportFiles
        // writes for the upload and connector scripts.
        sb.AppendLine("<script type=\"text/javascript\" src=\"" + businessSolutionName + ".jquery-slim.js\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"" + businessSolutionName + ".fileUpload.js\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"" + businessSolutionName + ".sapIdxConnector.js\"></script>");
        sb.AppendLine("<script type=\"text/javascript\" src=\"auto_" + eloFormName + "_validity_rules.js\"></script>");
        sb.AppendLine("<script type='text/javascript'>");
        sb.AppendLine();
        // Each module's onInit is called only when its object exists on window, so the form still
        // loads if one script fails to load.
        sb.AppendLine("  function onInit() {");
        sb.AppendLine("    if (window." + uploadObjectName + " && window." + uploadObjectName + ".onInit) {");
        sb.AppendLine("      window." + uploadObjectName + ".onInit();");
        sb.AppendLine("    }");
        sb.AppendLine("    if (window." + NormalizeJsIdentifier(businessSolutionName) + "_sapIdxConnector && window." + NormalizeJsIdentifier(businessSolutionName) + "_sapIdxConnector.onInit) {");
        sb.AppendLine("      window." + NormalizeJsIdentifier(businessSolutionName) + "_sapIdxConnector.onInit();");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function inputChanged(source) {");
        sb.AppendLine("    // Auto-generated validity placeholder:");
        sb.AppendLine("    // return window." + validityRulesObjectName + ".inputChanged(source);");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function nextClicked(id) {");
        sb.AppendLine("    return true;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function saveClicked() {");
        sb.AppendLine("    return true;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function addLineClicked(addLineId, groupIndex) {");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function removeLineClicked(addLineId, groupIndex) {");
        sb.AppendLine("    return true;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function tabChanged(id) {");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function onKeywordSelected(source) {");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function onDynListItemSelected(item, inputName) {");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("</script>");
        sb.AppendLine();
        sb.AppendLine("<link rel='stylesheet' type='text/css' href=\"redactor.3.min.css\">");
        sb.AppendLine("<link rel='stylesheet' type='text/css' href=\"clips.min.css\">");
        sb.AppendLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"sol.common.forms.MainForm.css\">");
        sb.AppendLine();
        sb.AppendLine("<style type='text/css'>");
        sb.AppendLine("  .swx-upload-pane { border: 1px dashed #7f8c8d; padding: 12px; min-height: 70px; background: #fafafa; }");
        sb.AppendLine("  .swx-upload-pane .title { font-weight: bold; margin-bottom: 6px; }");
        sb.AppendLine("</style>");
        return sb.ToString();
      }

      /// <summary>
      /// Fixed form part with a single memo field named IX_FILE_UPLOAD. The upload script finds
      /// that textarea by name, hides it, and writes its results into it.
      /// </summary>
      private static string GenerateFileUploadPart() {
        return "<TBODY id=eloedit bigtable=\"false\" tablebreak=\"false\"><TR><TD><DIV eloNodeName=\"TEXT\"><SPAN>Datei-Upload</SPAN></DIV></TD><TD><DIV style=\"TOP: 0px; LEFT: 0px\" eloNodeName=\"MEMO\"><TEXTAREA cols=60 rows=5 name=\"IX_FILE_UPLOAD\" eloverify=\"max:30\"></TEXTAREA></DIV></TD></TR></TBODY>";
      }

      /// <summary>
      /// Generates a browser module, assigned to window under "&lt;solution&gt;_fileUpload", that
      /// replaces the IX_FILE_UPLOAD textarea with a drop zone and button. It uploads the chosen
      /// files one by one and records each "name|objId" in the hidden textarea. Only onInit is
      /// exposed.
      /// </summary>
      private static string GenerateUploadScript(ImportRule importRule, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject) {
        string businessSolutionName = string.IsNullOrWhiteSpace(importRule.BusinessSolutionName) ? NormalizeNameForPath(businessObject.Name, "generated.solution") : importRule.BusinessSolutionName.Trim();
        string uploadObjectName = NormalizeJsIdentifier(businessSolutionName) + "_fileUpload";

        var sb = new StringBuilder();
        sb.AppendLine("// AUTO-GENERATED live upload implementation.");
        // The closure variables below hold the pane's elements. They are set once by createPane,
        // and every helper checks them for null, so calling helpers before init does nothing.
        sb.AppendLine("window." + uploadObjectName + " = (function () {");
        sb.AppendLine("  var pane;");
        sb.AppendLine("  var fileInput;");
        sb.AppendLine("  var uploadButton;");
        sb.AppendLine("  var dropZone;");
        sb.AppendLine("  var resultList;");
        sb.AppendLine("  var statusDiv;");
        sb.AppendLine("  var errorDiv;");
        sb.AppendLine("  function findTextarea() {");
        sb.AppendLine("    return document.getElementsByName('IX_FILE_UPLOAD')[0] || null;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function ensureIxSession() {");
        sb.AppendLine("    if (window.sol && sol.common && sol.common.forms && sol.common.forms.Utils && sol.common.forms.Utils.initializeIxSession) {");
        sb.AppendLine("      sol.common.forms.Utils.initializeIxSession();");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function supportsHtml5Upload() {");
        sb.AppendLine("    return !!(window.FileReader && window.File && window.FileList);");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Splits at the last dot. "report.pdf" gives report and pdf; ".profile" (dot at index 0)
        // and "name." (dot at the end) keep the whole name with an empty extension; a missing name
        // becomes "Upload".
        sb.AppendLine("  function splitFileName(fileName) {");
        sb.AppendLine("    var safeName = fileName || 'Upload';");
        sb.AppendLine("    var idx = safeName.lastIndexOf('.');");
        sb.AppendLine("    if (idx <= 0 || idx === safeName.length - 1) {");
        sb.AppendLine("      return { sordName: safeName, extension: '' };");
        sb.AppendLine("    }");
        sb.AppendLine("    return { sordName: safeName.substring(0, idx), extension: safeName.substring(idx + 1) };");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function clearChildren(element) {");
        sb.AppendLine("    while (element && element.firstChild) {");
        sb.AppendLine("      element.removeChild(element.firstChild);");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function setStatus(message) {");
        sb.AppendLine("    if (statusDiv) {");
        sb.AppendLine("      statusDiv.innerHTML = message || '';");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function showError(message) {");
        sb.AppendLine("    if (errorDiv) {");
        sb.AppendLine("      errorDiv.style.display = message ? '' : 'none';");
        sb.AppendLine("      errorDiv.innerHTML = message || '';");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function appendResult(message, isError) {");
        sb.AppendLine("    var entry;");
        sb.AppendLine("    if (!resultList) {");
        sb.AppendLine("      return;");
        sb.AppendLine("    }");
        sb.AppendLine("    entry = document.createElement('div');");
        sb.AppendLine("    entry.className = isError ? 'swx-upload-entry swx-upload-entry-error' : 'swx-upload-entry swx-upload-entry-success';");
        sb.AppendLine("    entry.innerHTML = message;");
        sb.AppendLine("    resultList.appendChild(entry);");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function normalizeFiles(fileList) {");
        sb.AppendLine("    var files = [];");
        sb.AppendLine("    var i;");
        sb.AppendLine("    if (!fileList || !fileList.length) {");
        sb.AppendLine("      return files;");
        sb.AppendLine("    }");
        sb.AppendLine("    for (i = 0; i < fileList.length; i++) {");
        sb.AppendLine("      if (fileList[i]) {");
        sb.AppendLine("        files.push(fileList[i]);");
        sb.AppendLine("      }");
        sb.AppendLine("    }");
        sb.AppendLine("    return files;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function setBusy(isBusy) {");
        sb.AppendLine("    if (uploadButton) {");
        sb.AppendLine("      uploadButton.disabled = !!isBusy;");
        sb.AppendLine("    }");
        sb.AppendLine("    if (fileInput) {");
        sb.AppendLine("      fileInput.disabled = !!isBusy;");
        sb.AppendLine("    }");
        sb.AppendLine("    if (pane) {");
        sb.AppendLine("      pane.setAttribute('data-swx-upload-busy', isBusy ? '1' : '0');");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Takes the data URL from FileReader, strips its "data:...;base64," prefix and calls the
        // upload service for the form's current object. The call's return value is used directly.
        // Missing content or a result without objId is thrown as a string, which uploadSingleFile
        // reports through onError.
        sb.AppendLine("  function uploadContent(file, content) {");
        sb.AppendLine("    var result = null;");
        sb.AppendLine("    var base64Content;");
        sb.AppendLine("    var nameParts;");
        sb.AppendLine("    if (!content) {");
        sb.AppendLine("      throw 'No file content available';");
        sb.AppendLine("    }");
        sb.AppendLine("    ensureIxSession();");
        sb.AppendLine("    base64Content = content.replace(/^data:.+;base64,/, '');");
        sb.AppendLine("    nameParts = splitFileName(file && file.name ? file.name : 'Upload');");
        sb.AppendLine("    result = sol.common.IxUtils.execute('RF_sol_common_document_service_UploadFile', {");
        sb.AppendLine("      objId: ELO_PARAMS.ELO_OBJID,");
        sb.AppendLine("      base64Content: base64Content,");
        sb.AppendLine("      extension: nameParts.extension,");
        sb.AppendLine("      cfg: {");
        sb.AppendLine("        pictureName: nameParts.sordName");
        sb.AppendLine("      }");
        sb.AppendLine("    });");
        sb.AppendLine("    if (!result || !result.objId) {");
        sb.AppendLine("      throw 'Upload returned no objId';");
        sb.AppendLine("    }");
        sb.AppendLine("    return result;");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Reads the file as a data URL and uploads it in the reader's onload, so exactly one of
        // the two callbacks runs per file. Thrown strings have no message property, which is why
        // String(ex) is the fallback.
        sb.AppendLine("  function uploadSingleFile(file, onSuccess, onError) {");
        sb.AppendLine("    var fileReader;");
        sb.AppendLine("    if (!supportsHtml5Upload()) {");
        sb.AppendLine("      onError('This browser does not support HTML5 file uploads.');");
        sb.AppendLine("      return;");
        sb.AppendLine("    }");
        sb.AppendLine("    fileReader = new FileReader();");
        sb.AppendLine("    fileReader.onload = function () {");
        sb.AppendLine("      try {");
        sb.AppendLine("        onSuccess(uploadContent(file, fileReader.result));");
        sb.AppendLine("      } catch (ex) {");
        sb.AppendLine("        onError(ex && ex.message ? ex.message : String(ex));");
        sb.AppendLine("      }");
        sb.AppendLine("    };");
        sb.AppendLine("    fileReader.onerror = function () {");
        sb.AppendLine("      onError('The file could not be read in the browser.');");
        sb.AppendLine("    };");
        sb.AppendLine("    fileReader.readAsDataURL(file);");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Uploads files strictly in sequence: next(index) starts file index, and both callbacks
        // move on to index + 1, so one failure does not stop the rest. finish() runs once after
        // the last file and sets window.G_FILES_UPLOADED to true only when at least one file was
        // uploaded and none failed.
        sb.AppendLine("  function handleFiles(fileList) {");
        sb.AppendLine("    var textarea = findTextarea();");
        sb.AppendLine("    var files = normalizeFiles(fileList);");
        sb.AppendLine("    var uploadedValues = [];");
        sb.AppendLine("    var failed = [];");
        sb.AppendLine("    function finish() {");
        sb.AppendLine("      if (window.ELOF && ELOF.hideLoadingDiv) {");
        sb.AppendLine("        ELOF.hideLoadingDiv();");
        sb.AppendLine("      }");
        sb.AppendLine("      setBusy(false);");
        sb.AppendLine("      if (textarea) {");
        // The textarea gets one "name|objId" line per successful file, replacing earlier content,
        // so only the latest batch is stored in the form field.
        sb.AppendLine("        textarea.value = uploadedValues.join('\\n');");
        sb.AppendLine("      }");
        sb.AppendLine("      if (failed.length > 0) {");
        sb.AppendLine("        showError(failed.join('<br/>'));");
        sb.AppendLine("        setStatus('Upload finished with errors.');");
        sb.AppendLine("        window.G_FILES_UPLOADED = false;");
        sb.AppendLine("      } else if (uploadedValues.length > 0) {");
        sb.AppendLine("        showError('');");
        sb.AppendLine("        setStatus(uploadedValues.length + ' file(s) uploaded successfully.');");
        sb.AppendLine("        window.G_FILES_UPLOADED = true;");
        sb.AppendLine("      } else {");
        sb.AppendLine("        showError('No files selected for upload.');");
        sb.AppendLine("        setStatus('');");
        sb.AppendLine("        window.G_FILES_UPLOADED = false;");
        sb.AppendLine("      }");
        sb.AppendLine("      if (fileInput) {");
        sb.AppendLine("        fileInput.value = '';");
        sb.AppendLine("      }");
        sb.AppendLine("    }");
        // files[index] is read before the bounds check, but at the end it is simply undefined and
        // finish() returns before it is used.
        sb.AppendLine("    function next(index) {");
        sb.AppendLine("      var file = files[index];");
        sb.AppendLine("      if (index >= files.length) {");
        sb.AppendLine("        finish();");
        sb.AppendLine("        return;");
        sb.AppendLine("      }");
        sb.AppendLine("      setStatus('Uploading ' + (index + 1) + ' of ' + files.length + ': ' + file.name);");
        sb.AppendLine("      uploadSingleFile(file, function (result) {");
        sb.AppendLine("        uploadedValues.push(file.name + '|' + result.objId);");
        sb.AppendLine("        appendResult(file.name + ' uploaded (objId ' + result.objId + ').', false);");
        sb.AppendLine("        next(index + 1);");
        sb.AppendLine("      }, function (message) {");
        sb.AppendLine("        failed.push(file.name + ': ' + message);");
        sb.AppendLine("        appendResult(file.name + ' failed: ' + message, true);");
        sb.AppendLine("        next(index + 1);");
        sb.AppendLine("      });");
        sb.AppendLine("    }");
        // An empty selection returns before the busy state and loading overlay are set, so nothing
        // needs to be undone.
        sb.AppendLine("    if (!files.length) {");
        sb.AppendLine("      showError('No files selected for upload.');");
        sb.AppendLine("      return;");
        sb.AppendLine("    }");
        sb.AppendLine("    clearChildren(resultList);");
        sb.AppendLine("    showError('');");
        sb.AppendLine("    setBusy(true);");
        sb.AppendLine("    window.G_FILES_UPLOADED = false;");
        sb.AppendLine("    if (window.ELOF && ELOF.showLoadingDiv) {");
        sb.AppendLine("      ELOF.showLoadingDiv();");
        sb.AppendLine("    }");
        sb.AppendLine("    next(0);");
        sb.AppendLine("  }");
        sb.AppendLine();
        // The dragover handler must call preventDefault, or the browser does not fire drop and
        // opens the file instead. Without HTML5 file support no handlers are bound.
        sb.AppendLine("  function bindDragAndDrop() {");
        sb.AppendLine("    if (!dropZone || !supportsHtml5Upload()) {");
        sb.AppendLine("      return;");
        sb.AppendLine("    }");
        sb.AppendLine("    dropZone.addEventListener('dragover', function (event) {");
        sb.AppendLine("      event.preventDefault();");
        sb.AppendLine("      dropZone.className = 'swx-upload-dropzone swx-upload-dropzone-over';");
        sb.AppendLine("    });");
        sb.AppendLine("    dropZone.addEventListener('dragleave', function () {");
        sb.AppendLine("      dropZone.className = 'swx-upload-dropzone';");
        sb.AppendLine("    });");
        sb.AppendLine("    dropZone.addEventListener('drop', function (event) {");
        sb.AppendLine("      event.preventDefault();");
        sb.AppendLine("      dropZone.className = 'swx-upload-dropzone';");
        sb.AppendLine("      if (event.dataTransfer && event.dataTransfer.files) {");
        sb.AppendLine("        handleFiles(event.dataTransfer.files);");
        sb.AppendLine("      }");
        sb.AppendLine("    });");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Builds the pane next to the hidden textarea, adds a hidden multi-select file input, and
        // caches the parts the helpers use. Both the button and the drop zone open the file
        // dialog, and choosing files triggers handleFiles through the change event.
        sb.AppendLine("  function createPane(textarea) {");
        sb.AppendLine("    pane = document.createElement('div');");
        sb.AppendLine("    pane.className = 'swx-upload-pane';");
        sb.AppendLine("    pane.innerHTML = '' +");
        sb.AppendLine("      '<div class=\"swx-upload-title\" style=\"font-weight:bold;margin-bottom:8px;\">Dateiupload</div>' +");
        sb.AppendLine("      '<div class=\"swx-upload-dropzone\" style=\"border:1px dashed #9aa5b1;padding:14px;margin-bottom:10px;background:#f8fafc;cursor:pointer;\">Dateien hierher ziehen oder klicken, um Dateien auszuwahlen.</div>' +");
        sb.AppendLine("      '<div class=\"swx-upload-actions\" style=\"margin-bottom:10px;\"><button type=\"button\">Dateien hochladen</button></div>' +");
        sb.AppendLine("      '<div class=\"swx-upload-status\" style=\"margin-bottom:8px;color:#576574;\"></div>' +");
        sb.AppendLine("      '<div class=\"swx-upload-error\" style=\"display:none;margin-bottom:8px;padding:8px;border:1px solid #e57373;background:#ffebee;color:#b71c1c;\"></div>' +");
        sb.AppendLine("      '<div class=\"swx-upload-results\" style=\"display:flex;flex-direction:column;gap:4px;\"></div>';");
        sb.AppendLine("    fileInput = document.createElement('input');");
        sb.AppendLine("    fileInput.type = 'file';");
        sb.AppendLine("    fileInput.style.display = 'none';");
        sb.AppendLine("    fileInput.multiple = true;");
        sb.AppendLine("    pane.appendChild(fileInput);");
        sb.AppendLine("    textarea.parentNode.appendChild(pane);");
        sb.AppendLine("    uploadButton = pane.getElementsByTagName('button')[0] || null;");
        // Where getElementsByClassName is missing, these stay null, and the status, error and
        // result helpers then do nothing.
        sb.AppendLine("    dropZone = pane.getElementsByClassName ? pane.getElementsByClassName('swx-upload-dropzone')[0] : null;");
        sb.AppendLine("    statusDiv = pane.getElementsByClassName ? pane.getElementsByClassName('swx-upload-status')[0] : null;");
        sb.AppendLine("    errorDiv = pane.getElementsByClassName ? pane.getElementsByClassName('swx-upload-error')[0] : null;");
        sb.AppendLine("    resultList = pane.getElementsByClassName ? pane.getElementsByClassName('swx-upload-results')[0] : null;");
        sb.AppendLine("    fileInput.addEventListener('change', function (event) {");
        sb.AppendLine("      if (event.target && event.target.files) {");
        sb.AppendLine("        handleFiles(event.target.files);");
        sb.AppendLine("      }");
        sb.AppendLine("    });");
        sb.AppendLine("    if (uploadButton) {");
        sb.AppendLine("      uploadButton.onclick = function () {");
        sb.AppendLine("        showError('');");
        sb.AppendLine("        fileInput.click();");
        sb.AppendLine("      };");
        sb.AppendLine("    }");
        sb.AppendLine("    if (dropZone) {");
        sb.AppendLine("      dropZone.onclick = function () {");
        sb.AppendLine("        showError('');");
        sb.AppendLine("        fileInput.click();");
        sb.AppendLine("      };");
        sb.AppendLine("    }");
        sb.AppendLine("    bindDragAndDrop();");
        sb.AppendLine("    if (!supportsHtml5Upload()) {");
        sb.AppendLine("      setStatus('Your browser does not support drag and drop upload. Please use the upload button if available.');");
        sb.AppendLine("    }");
        sb.AppendLine("  }");
        sb.AppendLine();
        // The data attribute marks an already built textarea, so calling onInit twice does not add
        // a second pane. The textarea is hidden, not removed, so its value is still saved with the
        // form.
        sb.AppendLine("  function onInit() {");
        sb.AppendLine("    var textarea = findTextarea();");
        sb.AppendLine("    if (!textarea || textarea.getAttribute('data-swx-upload-init') === '1') {");
        sb.AppendLine("      return;");
        sb.AppendLine("    }");
        sb.AppendLine("    textarea.setAttribute('data-swx-upload-init', '1');");
        sb.AppendLine("    textarea.style.display = 'none';");
        sb.AppendLine("    createPane(textarea);");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  return { onInit: onInit };");
        sb.AppendLine("}());");
        return sb.ToString();
      }

      /// <summary>
      /// Generates the connector module, assigned to window under "&lt;solution&gt;_connector"
      /// naming as built below. Without matching service settings it emits a minimal module with
      /// the same onInit and autoFillInteractive members, so the header's onInit call works either
      /// way.
      /// </summary>
      private static string GenerateSapIdxConnectorScript(ImportRule importRule, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject) {
        string businessSolutionName = string.IsNullOrWhiteSpace(importRule.BusinessSolutionName) ? NormalizeNameForPath(businessObject.Name, "generated.solution") : importRule.BusinessSolutionName.Trim();
        string sapIdxObjectName = NormalizeJsIdentifier(businessSolutionName) + "_sapIdxConnector";
        var serviceSettings = importRule.DataServiceSettings;
        if (serviceSettings == null || serviceSettings.ServiceType != DataServiceType.SAPIdxConnector) {
          return "// AUTO-GENERATED SAP IDX connector placeholder." + Environment.NewLine +
                 "window." + sapIdxObjectName + " = (function () {" + Environment.NewLine +
                 "  function onInit() {" + Environment.NewLine +
                 "    console.info('SAPIdxConnector not configured for this import rule.');" + Environment.NewLine +
                 "  }" + Environment.NewLine +
                 "  function autoFillInteractive() {" + Environment.NewLine +
                 "    console.info('not yet implemented');" + Environment.NewLine +
                 "  }" + Environment.NewLine +
                 "  return { onInit: onInit, autoFillInteractive: autoFillInteractive };" + Environment.NewLine +
                 "}());";
        }

        // Parameters without a name are dropped. A blank ParameterSetName makes a base parameter;
        // the two named sets are matched case-insensitively; parameters in any other set are not
        // emitted.
        var allParameters = (serviceSettings.Parameters ?? new ParameterCollection()).Where(i => i != null && !string.IsNullOrWhiteSpace(i.Name)).ToList();
        var baseParameters = allParameters.Where(i => string.IsNullOrWhiteSpace(i.ParameterSetName)).ToList();
        var materialParameters = allParameters.Where(i => string.Equals(i.ParameterSetName, "ByMaterialbeleg", StringComparison.OrdinalIgnoreCase)).ToList();
        var purchaseParameters = allParameters.Where(i => string.Equals(i.ParameterSetName, "ByVerkaufsbeleg", StringComparison.OrdinalIgnoreCase)).ToList();

        var sb = new StringBuilder();
        sb.AppendLine("// AUTO-GENERATED SAP IDX connector integration.");
        sb.AppendLine("window." + sapIdxObjectName + " = (function () {");
        // Field values are read from the form inputs named "IX_GRP_" + name, the same prefix
        // BuildSelections gives mapped fields, so a parameter can only read fields that were
        // exported with that name.
        sb.AppendLine("  function getValue(name) {");
        sb.AppendLine("    if (typeof $val !== 'function') {");
        sb.AppendLine("      console.error('$val helper is not available.');");
        sb.AppendLine("      return '';");
        sb.AppendLine("    }");
        sb.AppendLine("    return $val('IX_GRP_' + name) || '';");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function encodeValue(value) {");
        sb.AppendLine("    if (value === null || typeof value === 'undefined') {");
        sb.AppendLine("      return '';");
        sb.AppendLine("    }");
        sb.AppendLine("    return encodeURIComponent(String(value));");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function hasGlobals() {");
        sb.AppendLine("    var ok = true;");
        sb.AppendLine("    if (typeof SAP_IDX_CONNECTOR_PATH === 'undefined' || !SAP_IDX_CONNECTOR_PATH) {");
        sb.AppendLine("      console.error('SAP_IDX_CONNECTOR_PATH is not configured. Expected e.g. var SAP_IDX_CONNECTOR_PATH = \"/SAPIdxConnector\";');");
        sb.AppendLine("      ok = false;");
        sb.AppendLine("    }");
        sb.AppendLine("    if (typeof SAP_IDX_CONNECTOR_USER === 'undefined' || !SAP_IDX_CONNECTOR_USER) {");
        sb.AppendLine("      console.error('SAP_IDX_CONNECTOR_USER is not configured.');");
        sb.AppendLine("      ok = false;");
        sb.AppendLine("    }");
        sb.AppendLine("    if (typeof SAP_IDX_CONNECTOR_PASS === 'undefined' || !SAP_IDX_CONNECTOR_PASS) {");
        sb.AppendLine("      console.error('SAP_IDX_CONNECTOR_PASS is not configured.');");
        sb.AppendLine("      ok = false;");
        sb.AppendLine("    }");
        sb.AppendLine("    return ok;");
        sb.AppendLine("  }");
        sb.AppendLine();
        // The first set needs both MBLNR and MJAHR filled and is checked before EBELN, so it wins
        // when all three are filled. No match returns '', which makes the URL builder fail.
        sb.AppendLine("  function determineParameterSet() {");
        sb.AppendLine("    if (getValue('MBLNR') && getValue('MJAHR')) {");
        sb.AppendLine("      return 'ByMaterialbeleg';");
        sb.AppendLine("    }");
        sb.AppendLine("    if (getValue('EBELN')) {");
        sb.AppendLine("      return 'ByVerkaufsbeleg';");
        sb.AppendLine("    }");
        sb.AppendLine("    return '';");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function createBaseParams() {");
        sb.AppendLine("    var params = [];");
        sb.AppendLine("    params.push({ name: 'sap_type', value: 'json' });");
        // Each base parameter becomes a push into the base list, with a value expression from
        // BuildSapParameterValueExpression: either a getValue call or a quoted literal.
        foreach (var parameter in baseParameters) {
          sb.AppendLine("    params.push({ name: '" + Js(parameter.Name) + "', value: " + BuildSapParameterValueExpression(parameter, businessObject) + " });");
        }
        sb.AppendLine("    return params;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function createParameterSetParams(parameterSet) {");
        sb.AppendLine("    var params = [];");
        sb.AppendLine("    switch (parameterSet) {");
        sb.AppendLine("      case 'ByMaterialbeleg':");
        // Set parameters also carry their Required flag, which the URL builder uses to log missing
        // values.
        foreach (var parameter in materialParameters) {
          sb.AppendLine("        params.push({ name: '" + Js(parameter.Name) + "', required: " + (parameter.Required ? "true" : "false") + ", value: " + BuildSapParameterValueExpression(parameter, businessObject) + " });");
        }
        sb.AppendLine("        break;");
        sb.AppendLine("      case 'ByVerkaufsbeleg':");
        foreach (var parameter in purchaseParameters) {
          sb.AppendLine("        params.push({ name: '" + Js(parameter.Name) + "', required: " + (parameter.Required ? "true" : "false") + ", value: " + BuildSapParameterValueExpression(parameter, businessObject) + " });");
        }
        sb.AppendLine("        break;");
        sb.AppendLine("    }");
        sb.AppendLine("    return params;");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Returns '' when a global setting is missing or no parameter set matches. Otherwise it
        // joins the non-empty parameters, URI-encoded, after "<path>/idx/call". For example, path
        // "/x" with sap_type=json and MBLNR=123 gives "/x/idx/call?sap_type=json&MBLNR=123". Empty
        // required parameters are logged and then left out like the others.
        sb.AppendLine("  function makeSapIdxConnectorUrl() {");
        sb.AppendLine("    var parameterSet;");
        sb.AppendLine("    var params;");
        sb.AppendLine("    var query;");
        sb.AppendLine("    if (!hasGlobals()) {");
        sb.AppendLine("      return '';");
        sb.AppendLine("    }");
        sb.AppendLine("    parameterSet = determineParameterSet();");
        sb.AppendLine("    params = createBaseParams();");
        sb.AppendLine("    if (parameterSet) {");
        sb.AppendLine("      params = params.concat(createParameterSetParams(parameterSet));");
        sb.AppendLine("    }");
        sb.AppendLine("    if (!parameterSet) {");
        sb.AppendLine("      console.error('No SAP IDX parameter set fulfilled. Expected IX_GRP_MBLNR + IX_GRP_MJAHR or IX_GRP_EBELN.');");
        sb.AppendLine("      return '';");
        sb.AppendLine("    }");
        sb.AppendLine("    query = params.filter(function (item) {");
        sb.AppendLine("      if (!item) {");
        sb.AppendLine("        return false;");
        sb.AppendLine("      }");
        sb.AppendLine("      if ((item.value === null || typeof item.value === 'undefined' || item.value === '') && item.required) {");
        sb.AppendLine("        console.error('Required SAP IDX parameter missing: ' + item.name);");
        sb.AppendLine("        return false;");
        sb.AppendLine("      }");
        sb.AppendLine("      return item.value !== null && typeof item.value !== 'undefined' && item.value !== '';");
        sb.AppendLine("    }).map(function (item) {");
        sb.AppendLine("      return encodeValue(item.name) + '=' + encodeValue(item.value);");
        sb.AppendLine("    }).join('&');");
        sb.AppendLine("    return SAP_IDX_CONNECTOR_PATH + '/idx/call' + (query ? ('?' + query) : '');");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Wraps the request in a Promise. jQuery.ajax is used when present, else fetch, else it
        // rejects. In both branches the user and password globals go into request headers and the
        // JSON body is resolved. An empty URL rejects before any request.
        sb.AppendLine("  function callIdxConnector() {");
        sb.AppendLine("    return new Promise(function (resolve, reject) {");
        sb.AppendLine("      var url = makeSapIdxConnectorUrl();");
        sb.AppendLine("      if (!url) {");
        sb.AppendLine("        reject(new Error('SAP IDX connector URL could not be created.'));");
        sb.AppendLine("        return;");
        sb.AppendLine("      }");
        sb.AppendLine("      console.info('SAP IDX connector URL:', url);");
        sb.AppendLine("      if (window.jQuery && jQuery.ajax) {");
        sb.AppendLine("        jQuery.ajax({");
        sb.AppendLine("          url: url,");
        sb.AppendLine("          method: 'GET',");
        sb.AppendLine("          dataType: 'json',");
        sb.AppendLine("          headers: {");
        sb.AppendLine("            'X-SAP-Idx-User': SAP_IDX_CONNECTOR_USER,");
        sb.AppendLine("            'X-SAP-Idx-Pass': SAP_IDX_CONNECTOR_PASS");
        sb.AppendLine("          }");
        sb.AppendLine("        }).done(function (data) {");
        sb.AppendLine("          resolve(data);");
        sb.AppendLine("        }).fail(function (xhr, textStatus, errorThrown) {");
        sb.AppendLine("          reject(new Error(errorThrown || textStatus || 'SAP IDX request failed.'));");
        sb.AppendLine("        });");
        sb.AppendLine("        return;");
        sb.AppendLine("      }");
        sb.AppendLine("      if (window.fetch) {");
        sb.AppendLine("        fetch(url, {");
        sb.AppendLine("          method: 'GET',");
        sb.AppendLine("          headers: {");
        sb.AppendLine("            'X-SAP-Idx-User': SAP_IDX_CONNECTOR_USER,");
        sb.AppendLine("            'X-SAP-Idx-Pass': SAP_IDX_CONNECTOR_PASS");
        sb.AppendLine("          }");
        sb.AppendLine("        }).then(function (response) {");
        sb.AppendLine("          if (!response.ok) {");
        sb.AppendLine("            throw new Error('HTTP ' + response.status + ' ' + response.statusText);");
        sb.AppendLine("          }");
        sb.AppendLine("          return response.json();");
        sb.AppendLine("        }).then(resolve).catch(reject);");
        sb.AppendLine("        return;");
        sb.AppendLine("      }");
        sb.AppendLine("      reject(new Error('No AJAX implementation available.'));");
        sb.AppendLine("    });");
        sb.AppendLine("  }");
        sb.AppendLine();
        // Calls the connector, logs the returned data and passes it on; errors are logged and
        // rethrown, so callers still see the rejection.
        sb.AppendLine("  function autoFillInteractive() {");
        sb.AppendLine("    console.info('not yet implemented');");
        sb.AppendLine("    return callIdxConnector().then(function (data) {");
        sb.AppendLine("      console.info('SAP IDX connector call succeeded.');");
        sb.AppendLine("      console.log(data);");
        sb.AppendLine("      return data;");
        sb.AppendLine("    }).catch(function (error) {");
        sb.AppendLine("      console.error('SAP IDX connector call failed.', error);");
        sb.AppendLine("      throw error;");
        sb.AppendLine("    });");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  function onInit() {");
        sb.AppendLine("    console.info('SAP IDX connector script initialized.');");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  return {");
        sb.AppendLine("    onInit: onInit,");
        sb.AppendLine("    makeSapIdxConnectorUrl: makeSapIdxConnectorUrl,");
        sb.AppendLine("    callIdxConnector: callIdxConnector,");
        sb.AppendLine("    autoFillInteractive: autoFillInteractive");
        sb.AppendLine("  };");
        sb.AppendLine("}());");
        return sb.ToString();
      }

      /// <summary>
      /// Builds a rules array, one entry per included row that resolves to a property with a
      /// validity check, and exposes it with an inputChanged function that always returns true.
      /// Rows are matched to properties by PropertyName, case-insensitively, so the fixed NAME and
      /// DOCDATE rows only produce rules if the object has properties with those names.
      /// </summary>
      private static string GenerateValidityScript(ImportRule importRule, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject, IEnumerable<Gen1FormPartFieldSelection> selectedRows, string eloFormName) {
        var rows = (selectedRows ?? Enumerable.Empty<Gen1FormPartFieldSelection>()).Where(i => i != null && i.Include).ToList();
        string validityRulesObjectName = "auto_" + NormalizeJsIdentifier(eloFormName) + "_validityRules";
        var objectMapping = importRule.BusinessObjectMappings.FirstOrDefault(i => i.ObjectID.HasValue && i.ObjectID.Value == businessObject.ID);

        var sb = new StringBuilder();
        sb.AppendLine("// AUTO-GENERATED validity rule placeholder.");
        sb.AppendLine("// Resolved from ImportRule.ValidityChecks and business object properties.");
        sb.AppendLine("window." + validityRulesObjectName + " = (function () {");
        sb.AppendLine("  var rules = [");

        var entries = new List<string>();
        foreach (var row in rows) {
          BusinessObjectProperty property = businessObject.Properties.FirstOrDefault(i => string.Equals(i.Name, row.PropertyName, StringComparison.OrdinalIgnoreCase));
          if (property == null) continue;

          // A validity check set on the property mapping takes precedence over the one on the
          // property itself. Without either, the row is skipped.
          var mapping = objectMapping == null ? null : objectMapping.PropertyMappings.FirstOrDefault(i => i.PropertyID.HasValue && i.PropertyID.Value == property.ID);
          Guid? checkId = mapping != null && mapping.ValidityCheckID.HasValue ? mapping.ValidityCheckID : property.ValidityCheckID;
          if (!checkId.HasValue) continue;

          // A check ID that is not in the rule's ValidityChecks is skipped rather than failing the
          // export.
          var validityCheck = importRule.ValidityChecks.GetById(checkId.Value);
          if (validityCheck == null) continue;

          // Every string is escaped with Js and placed in single quotes. A null AllowEmpty gives
          // false and null Formats gives an empty array.
          entries.Add(
            "    { input: '" + Js(row.Destination) +
            "', property: '" + Js(row.PropertyName) +
            "', caption: '" + Js(validityCheck.Caption) +
            "', type: '" + Js(validityCheck.Type.ToString()) +
            "', allowEmpty: " + (validityCheck.AllowEmpty.GetValueOrDefault() ? "true" : "false") +
            ", min: '" + Js(validityCheck.Min) +
            "', max: '" + Js(validityCheck.Max) +
            "', formats: [" + string.Join(", ", (validityCheck.Formats ?? new string[0]).Select(i => "'" + Js(i) + "'")) + "] }");
        }

        // With no entries this writes an empty line, which still leaves a valid empty array
        // literal.
        sb.AppendLine(string.Join("," + Environment.NewLine, entries));
        sb.AppendLine("  ];");
        sb.AppendLine();
        sb.AppendLine("  function inputChanged(source) {");
        sb.AppendLine("    // Bogus placeholder for customer-specific validation wiring.");
        sb.AppendLine("    // var rule = rules.filter(function (item) { return item.input === source; })[0];");
        sb.AppendLine("    // if (rule) { console.log('Validate', rule); }");
        sb.AppendLine("    return true;");
        sb.AppendLine("  }");
        sb.AppendLine();
        sb.AppendLine("  return { rules: rules, inputChanged: inputChanged };");
        sb.AppendLine("}());");
        return sb.ToString();
      }

      /// <summary>
      /// Writes one .properties file per culture, starting with a neutral entry built from the
      /// button's own names and adding the button's localizations. Each file's existing entries are
      /// merged rather than replaced, so unrelated keys survive. Returns the paths written.
      /// </summary>
      private static List<string> WriteLocalizationFiles(string localizationDir, string businessSolutionName, ActionDefinitionButton actionButton, Dictionary<string, Dictionary<string, string>> additionalEntries = null) {
        var outputFiles = new List<string>();
        var localizations = new List<ActionDefinitionButtonLocalization> {
          new ActionDefinitionButtonLocalization {
            Culture = string.Empty,
            BandName = actionButton == null ? string.Empty : actionButton.BandName,
            ButtonName = actionButton == null ? string.Empty : actionButton.ButtonName
          }
        };
        if (actionButton != null) localizations.AddRange(actionButton.Localizations.Where(i => i != null));

        // Cultures are grouped after trimming, case-insensitively, and the last entry of each
        // group wins, so a button localization with culture "" replaces the neutral entry built
        // above. For example, "de" and "DE " both map to the group whose last element gives the
        // file "<solution>_DE.properties".
        foreach (var localization in localizations.GroupBy(i => (i.Culture ?? string.Empty).Trim(), StringComparer.OrdinalIgnoreCase).Select(i => i.Last())) {
          string culture = (localization.Culture ?? string.Empty).Trim();
          string fileName = string.IsNullOrWhiteSpace(culture)
            ? Path.Combine(localizationDir, businessSolutionName + ".properties")
            : Path.Combine(localizationDir, businessSolutionName + "_" + culture + ".properties");

          var entries = ReadPropertiesFile(fileName);
          if (actionButton != null) {
            // BandKey and ButtonKey must be non-null, since a null dictionary key throws;
            // EnsureActionDefinitionButton fills both.
            entries[actionButton.BandKey] = localization.BandName ?? string.Empty;
            entries[actionButton.ButtonKey] = localization.ButtonName ?? string.Empty;
            // For example, "Neuen Auftrag anlegen" gives "Neuen<br/>Auftrag anlegen". This is the
            // text for the key that the action definition's splitText refers to.
            entries[actionButton.ButtonKey + ".split"] = SplitForHtml(localization.ButtonName);
          }
          // Workflow entries are applied after the button keys, so a workflow translation key
          // equal to a button key wins.
          ApplyLocalizationEntries(entries, ResolveAdditionalLocalizationEntries(additionalEntries, culture));
          WritePropertiesFile(fileName, entries);
          outputFiles.Add(fileName);
        }

        return outputFiles.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
      }

      /// <summary>
      /// Merges the neutral entries with the given culture's entries, the culture's values
      /// overriding the same keys. For culture "" only the neutral entries are returned, and a null
      /// source gives an empty dictionary.
      /// </summary>
      private static Dictionary<string, string> ResolveAdditionalLocalizationEntries(Dictionary<string, Dictionary<string, string>> additionalEntries, string culture) {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (additionalEntries == null) return result;

        Dictionary<string, string> neutralEntries;
        if (additionalEntries.TryGetValue(string.Empty, out neutralEntries) && neutralEntries != null) {
          foreach (var entry in neutralEntries) result[entry.Key] = entry.Value;
        }

        string normalizedCulture = (culture ?? string.Empty).Trim();
        if (!string.IsNullOrWhiteSpace(normalizedCulture)) {
          Dictionary<string, string> cultureEntries;
          if (additionalEntries.TryGetValue(normalizedCulture, out cultureEntries) && cultureEntries != null) {
            foreach (var entry in cultureEntries) result[entry.Key] = entry.Value;
          }
        }

        return result;
      }

      /// <summary>
      /// Copies entries into the target, overwriting existing keys. Blank keys are skipped and null
      /// values become empty strings, so WritePropertiesFile never writes an unkeyed line.
      /// </summary>
      private static void ApplyLocalizationEntries(Dictionary<string, string> target, Dictionary<string, string> source) {
        if (target == null || source == null) return;
        foreach (var entry in source) {
          if (string.IsNullOrWhiteSpace(entry.Key)) continue;
          target[entry.Key] = entry.Value ?? string.Empty;
        }
      }

      /// <summary>
      /// Writes the action definition: either a deep clone of the loaded JSON, so actionInfo stays
      /// unchanged, or a default skeleton. The ribbon names, localization keys, button ID, icon and
      /// creation settings are then set. Returns null when there is no button.
      /// </summary>
      private static string WriteActionDefinitionFile(string actionDefinitionsDir, string businessSolutionName, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject, ActionDefinitionButton actionButton, ActionDefinitionInfo actionInfo) {
        if (actionButton == null) return null;

        var json = actionInfo != null && actionInfo.Json != null
          ? (JObject)actionInfo.Json.DeepClone()
          : JObject.Parse("{\"type\":\"ADVANCED_ACTION\",\"ribbon\":{\"ribbonTab\":{\"name\":\"HOME\"},\"buttongroup\":{},\"button\":{\"web\":{},\"jc\":{}}},\"actionType\":3}");

        // When a file was loaded, its own band and button names are kept instead of the button's
        // display names; the visible text comes from the .text keys, which point into the
        // .properties files.
        SetJsonValue(json, "ribbon.buttongroup.name", actionInfo == null ? actionButton.BandName : actionInfo.BandName);
        SetJsonValue(json, "ribbon.buttongroup.text", actionButton.BandKey);
        SetJsonValue(json, "ribbon.button.name", actionInfo == null ? actionButton.ButtonName : actionInfo.ButtonName);
        SetJsonValue(json, "ribbon.button.text", actionButton.ButtonKey);
        SetJsonValue(json, "ribbon.button.splitText", actionButton.ButtonKey + ".split");
        SetJsonValue(json, "ribbon.button.jc.buttonId", actionButton.ButtonId);
        string businessObjectName = businessObject == null ? null : businessObject.Name;
        string creationActionName = BuildCreationActionName(businessObjectName);
        string creationWorkflowTemplateName = BuildCreationWorkflowTemplateName(businessSolutionName, businessObjectName);
        // These only take effect when the JSON has action.cfgTemplate; the default skeleton has
        // none, so for it both calls return without a change.
        SetCfgTemplateValue(json, "$name", creationActionName);
        SetCfgTemplateValue(json, "$wf.template.name", creationWorkflowTemplateName);
        // The icon name is written without its extension and only when IconFileName is set,
        // although WriteIconFile also writes an icon under a name derived from ButtonId.
        if (!string.IsNullOrWhiteSpace(actionButton.IconFileName)) SetJsonValue(json, "ribbon.button.web.iconName", Path.GetFileNameWithoutExtension(actionButton.IconFileName));

        string fileName = string.IsNullOrWhiteSpace(actionButton.ActionFileName) ? businessSolutionName + ".action.json" : actionButton.ActionFileName;
        string filePath = Path.Combine(actionDefinitionsDir, fileName);
        File.WriteAllText(filePath, json.ToString(Newtonsoft.Json.Formatting.Indented), Encoding.UTF8);
        return filePath;
      }

      /// <summary>
      /// Copies a source workflow into "&lt;solution&gt;.Create&lt;Object&gt;.ewf". Along the way
      /// it renames references to the old workflow, points form nodes at the generated form,
      /// records translation keys into localizationEntries, and gives the first bracketed GUID a
      /// new value. Returns null when no source .ewf exists.
      /// </summary>
      private static string WriteWorkflowFile(string workflowsDir, string localizationDir, string businessSolutionName, string eloFormName, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject, ActionDefinitionButton actionButton, ActionDefinitionInfo actionInfo, Dictionary<string, Dictionary<string, string>> localizationEntries) {
        string sourceWorkflowFile = ResolveSourceWorkflowFile(workflowsDir, actionInfo);
        if (string.IsNullOrWhiteSpace(sourceWorkflowFile) || !File.Exists(sourceWorkflowFile)) return null;

        var json = JObject.Parse(File.ReadAllText(sourceWorkflowFile, Encoding.UTF8));
        string targetWorkflowName = BuildCreationWorkflowTemplateName(businessSolutionName, businessObject == null ? null : businessObject.Name);
        string sourceWorkflowName = Path.GetFileNameWithoutExtension(sourceWorkflowFile);
        string sourceWorkflowTemplateName = ResolveSourceWorkflowTemplateName(actionInfo);
        // Candidate names to rename: the source file name, the template name from the action's
        // cfgTemplate, the button's creation workflow name and a fixed standard name. Blank
        // candidates are skipped.
        var workflowNamesToReplace = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        AddWorkflowNameReplacementCandidate(workflowNamesToReplace, sourceWorkflowName);
        AddWorkflowNameReplacementCandidate(workflowNamesToReplace, sourceWorkflowTemplateName);
        AddWorkflowNameReplacementCandidate(workflowNamesToReplace, actionButton == null ? null : actionButton.CreationWorkflowName);
        AddWorkflowNameReplacementCandidate(workflowNamesToReplace, "sol.common_document.createCommunication");
        // Read before WriteLocalizationFiles runs, so the translations already in the files take
        // precedence over the workflow's own texts.
        var existingLocalizations = ReadLocalizationFiles(localizationDir, businessSolutionName);

        // EnumerateObjects visits every object in the tree, including nested nodes and array
        // items, so deeply nested name, templateName and formSpec properties are all handled.
        foreach (var obj in EnumerateObjects(json)) {
          ReplaceWorkflowNameProperty(obj, "name", workflowNamesToReplace, targetWorkflowName);
          ReplaceWorkflowNameProperty(obj, "templateName", workflowNamesToReplace, targetWorkflowName);

          var typeToken = obj["type"];
          int? nodeType = null;
          // Only a numeric type is considered; a type given as a string leaves nodeType null.
          if (typeToken != null && (typeToken.Type == JTokenType.Integer || typeToken.Type == JTokenType.Float)) nodeType = typeToken.Value<int?>();

          var formSpecToken = obj["formSpec"];
          // Nodes of type 2, or with a non-empty formSpec string, get the formSpec
          // "[<form>(basic,fileupload)]", naming the two form parts ExportFiles writes into the
          // form folder.
          if ((nodeType.HasValue && nodeType.Value == 2) || (formSpecToken != null && formSpecToken.Type == JTokenType.String && !string.IsNullOrWhiteSpace(formSpecToken.Value<string>()))) {
            string formSpecString = formSpecToken == null ? string.Empty : formSpecToken.Value<string>();
            WorkflowFormSpec parsedSpec = ParseFormSpec(formSpecString);
            if (parsedSpec != null) {
              obj["formSpec"] = "[" + eloFormName + "(basic,fileupload)]";
            } else if (!string.IsNullOrWhiteSpace(eloFormName)) {
              obj["formSpec"] = "[" + eloFormName + "(basic,fileupload)]";
            }
          }

          // The label, or else the name, is the fallback text used for both the name and the label
          // translation keys when no translation exists yet.
          string fallbackText = GetPreferredNodeText(obj);
          AddNodeTranslationEntry(localizationEntries, existingLocalizations, obj, "nameTranslationKey", fallbackText);
          AddNodeTranslationEntry(localizationEntries, existingLocalizations, obj, "labelTranslationKey", fallbackText);
          AddNodeTranslationEntry(localizationEntries, existingLocalizations, obj, "commentTranslationKey", obj["comment"] == null ? string.Empty : obj["comment"].Value<string>());
        }

        string fileName = targetWorkflowName + ".ewf";
        string filePath = Path.Combine(workflowsDir, fileName);
        // Serialized without indentation before the GUID replacement, so the regex searches the
        // compact text.
        string renderedWorkflow = json.ToString(Newtonsoft.Json.Formatting.None);
        renderedWorkflow = ReplaceFirstGuid(renderedWorkflow);
        File.WriteAllText(filePath, renderedWorkflow, Encoding.UTF8);
        return filePath;
      }

      /// <summary>
      /// Replaces only the first GUID that appears in parentheses with a new upper-case GUID, for
      /// example "(xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx)". Other GUIDs and bare GUIDs are left as
      /// they are, and text without a match is returned unchanged.
      /// </summary>
      private static string ReplaceFirstGuid(string renderedWorkflow) {
        if (string.IsNullOrWhiteSpace(renderedWorkflow)) return renderedWorkflow;

        Match match = Regex.Match(renderedWorkflow, @"\(([0-9A-F]{8}(?:-[0-9A-F]{4}){3}-[0-9A-F]{12})\)", RegexOptions.IgnoreCase);
        if (!match.Success) return renderedWorkflow;

        string replacement = "(" + Guid.NewGuid().ToString().ToUpperInvariant() + ")";
        return renderedWorkflow.Substring(0, match.Index) + replacement + renderedWorkflow.Substring(match.Index + match.Length);
      }

      /// <summary>
      /// Adds a trimmed candidate; null or blank values are ignored so they can never match every
      /// name.
      /// </summary>
      private static void AddWorkflowNameReplacementCandidate(ISet<string> workflowNamesToReplace, string value) {
        if (workflowNamesToReplace == null || string.IsNullOrWhiteSpace(value)) return;
        workflowNamesToReplace.Add(value.Trim());
      }

      /// <summary>
      /// Overwrites the property with the target name only when it is a non-blank string that
      /// matches a candidate; other token types are left as they are.
      /// </summary>
      private static void ReplaceWorkflowNameProperty(JObject obj, string propertyName, ISet<string> workflowNamesToReplace, string targetWorkflowName) {
        if (obj == null || string.IsNullOrWhiteSpace(propertyName) || string.IsNullOrWhiteSpace(targetWorkflowName)) return;

        var token = obj[propertyName];
        if (token == null || token.Type != JTokenType.String) return;

        string currentValue = token.Value<string>();
        if (string.IsNullOrWhiteSpace(currentValue)) return;

        if (ShouldReplaceWorkflowName(currentValue, workflowNamesToReplace)) obj[propertyName] = targetWorkflowName;
      }

      /// <summary>
      /// Matches case-insensitively when the trimmed value equals a candidate or merely contains
      /// one, and then the whole value is replaced. For example, candidate "sol.x" also replaces
      /// "sol.x.extra" with the target name.
      /// </summary>
      private static bool ShouldReplaceWorkflowName(string currentValue, ISet<string> workflowNamesToReplace) {
        if (string.IsNullOrWhiteSpace(currentValue) || workflowNamesToReplace == null || workflowNamesToReplace.Count == 0) return false;

        string normalizedValue = currentValue.Trim();
        foreach (var candidate in workflowNamesToReplace) {
          if (string.IsNullOrWhiteSpace(candidate)) continue;
          if (string.Equals(normalizedValue, candidate, StringComparison.OrdinalIgnoreCase)) return true;
          if (normalizedValue.IndexOf(candidate, StringComparison.OrdinalIgnoreCase) >= 0) return true;
        }

        return false;
      }

      /// <summary>
      /// Recursive depth-first walk that yields a node before its descendants. Children of a
      /// JObject are JProperty tokens, which are not objects themselves but whose values are walked
      /// in turn.
      /// </summary>
      private static IEnumerable<JObject> EnumerateObjects(JToken token) {
        var obj = token as JObject;
        if (obj != null) yield return obj;
        if (token == null) yield break;

        foreach (var child in token.Children()) {
          foreach (var nested in EnumerateObjects(child)) yield return nested;
        }
      }

      /// <summary>
      /// Writes the button's SVG bytes and returns the path, or null when there is no data.
      /// Path.GetFileName drops any folders in IconFileName, so the icon always lands directly in
      /// the icons folder. Without IconFileName the name comes from ButtonId, for example "btn 1"
      /// gives "btn_1.svg".
      /// </summary>
      private static string WriteIconFile(string iconsDir, ActionDefinitionButton actionButton) {
        if (actionButton == null || actionButton.SvgData == null || actionButton.SvgData.Length == 0) return null;

        string fileName = string.IsNullOrWhiteSpace(actionButton.IconFileName)
          ? NormalizeNameForPath(actionButton.ButtonId, "action_button") + ".svg"
          : Path.GetFileName(actionButton.IconFileName);
        string filePath = Path.Combine(iconsDir, fileName);
        File.WriteAllBytes(filePath, actionButton.SvgData);
        return filePath;
      }

      /// <summary>
      /// Prefers the .ewf named by the action's workflow template name. Otherwise it takes the
      /// first .ewf by case-insensitive name. The generated workflow is written into this same
      /// folder, so a later run without a direct match may pick a file produced by an earlier
      /// export.
      /// </summary>
      private static string ResolveSourceWorkflowFile(string workflowsDir, ActionDefinitionInfo actionInfo) {
        if (string.IsNullOrWhiteSpace(workflowsDir) || !Directory.Exists(workflowsDir)) return null;

        string workflowName = ResolveSourceWorkflowTemplateName(actionInfo);
        if (!string.IsNullOrWhiteSpace(workflowName)) {
          string directMatch = Path.Combine(workflowsDir, workflowName + ".ewf");
          if (File.Exists(directMatch)) return directMatch;
        }

        return Directory.GetFiles(workflowsDir, "*.ewf").OrderBy(i => i, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
      }

      /// <summary>
      /// Returns null when there is no info, no JSON, no cfgTemplate string, or that string is not
      /// valid JSON; parse errors are swallowed, so a bad template only disables the direct
      /// workflow match.
      /// </summary>
      private static string ResolveSourceWorkflowTemplateName(ActionDefinitionInfo actionInfo) {
        string cfgTemplate = actionInfo == null || actionInfo.Json == null ? null : (string)actionInfo.Json.SelectToken("action.cfgTemplate");
        if (string.IsNullOrWhiteSpace(cfgTemplate)) return null;

        try {
          var cfg = JObject.Parse(cfgTemplate);
          // cfgTemplate is itself a JSON string embedded in the action definition, so it is parsed
          // a second time. "$wf.template.name" is either a literal property name containing dots
          // or, as SelectToken resolves it, a name nested as $wf, template and name.
          return (string)(cfg.Property("$wf.template.name")?.Value ?? cfg.SelectToken("$wf.template.name"));
        } catch {
          return null;
        }
      }

      /// <summary>
      /// Parses "[form(title,formkey)]" with the parenthesized part and the key optional. For
      /// example, "[myform(basic,fileupload)]" gives FormName "myform", TitleKey "basic" and
      /// FormKey "fileupload". Text without brackets returns null.
      /// </summary>
      private static WorkflowFormSpec ParseFormSpec(string formSpec) {
        if (string.IsNullOrWhiteSpace(formSpec)) return null;

        Match match = Regex.Match(formSpec.Trim(), @"^\[(?<form>[^\(\]]+)(\((?<title>[^,\)]*)(,(?<formkey>[^\)]*))?\))?\]$");
        if (!match.Success) return null;

        return new WorkflowFormSpec {
          FormName = match.Groups["form"].Value.Trim(),
          TitleKey = match.Groups["title"].Success ? match.Groups["title"].Value.Trim() : string.Empty,
          FormKey = match.Groups["formkey"].Success ? match.Groups["formkey"].Value.Trim() : string.Empty
        };
      }

      /// <summary>
      /// Only string-valued key properties count, and every entry goes to the neutral culture "".
      /// </summary>
      private static void AddNodeTranslationEntry(Dictionary<string, Dictionary<string, string>> localizationEntries, Dictionary<string, Dictionary<string, string>> currentLocalizations, JObject obj, string keyPropertyName, string fallbackValue) {
        if (obj == null) return;
        var keyToken = obj[keyPropertyName];
        if (keyToken == null || keyToken.Type != JTokenType.String) return;

        AddLocalizationEntry(localizationEntries, currentLocalizations, string.Empty, keyToken.Value<string>(), fallbackValue);
      }

      /// <summary>
      /// Prefers a non-blank string label, then a string name, else an empty string.
      /// </summary>
      private static string GetPreferredNodeText(JObject obj) {
        if (obj == null) return string.Empty;

        var labelToken = obj["label"];
        if (labelToken != null && labelToken.Type == JTokenType.String) {
          string label = labelToken.Value<string>();
          if (!string.IsNullOrWhiteSpace(label)) return label;
        }

        var nameToken = obj["name"];
        return nameToken != null && nameToken.Type == JTokenType.String ? nameToken.Value<string>() ?? string.Empty : string.Empty;
      }

      /// <summary>
      /// Records key under the culture, taking an existing non-blank translation first from the
      /// same culture, then from the neutral file for a specific culture, and otherwise the
      /// fallback. For example, key "wf.step" with "de" missing but a neutral value "Prüfen" stores
      /// "Prüfen". Blank keys are ignored.
      /// </summary>
      private static void AddLocalizationEntry(Dictionary<string, Dictionary<string, string>> localizationEntries, Dictionary<string, Dictionary<string, string>> currentLocalizations, string culture, string key, string fallbackValue) {
        if (string.IsNullOrWhiteSpace(key)) return;
        string normalizedCulture = (culture ?? string.Empty).Trim();

        Dictionary<string, string> entries;
        if (!localizationEntries.TryGetValue(normalizedCulture, out entries) || entries == null) {
          entries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
          localizationEntries[normalizedCulture] = entries;
        }

        string valueToWrite = null;
        Dictionary<string, string> currentEntries;
        if (currentLocalizations != null && currentLocalizations.TryGetValue(normalizedCulture, out currentEntries) && currentEntries != null) currentEntries.TryGetValue(key, out valueToWrite);
        if (string.IsNullOrWhiteSpace(valueToWrite) && !string.IsNullOrWhiteSpace(normalizedCulture)) {
          Dictionary<string, string> neutralEntries;
          if (currentLocalizations != null && currentLocalizations.TryGetValue(string.Empty, out neutralEntries) && neutralEntries != null) neutralEntries.TryGetValue(key, out valueToWrite);
        }

        entries[key] = string.IsNullOrWhiteSpace(valueToWrite) ? fallbackValue ?? string.Empty : valueToWrite;
      }

      /// <summary>
      /// Reads every .properties file in the folder and keys it by culture:
      /// "&lt;solution&gt;.properties" is "", and "&lt;solution&gt;_de.properties" is "de". Files
      /// with other names also map to "", so they replace one another and the neutral file, and the
      /// file enumeration order decides which one is kept.
      /// </summary>
      private static Dictionary<string, Dictionary<string, string>> ReadLocalizationFiles(string localizationDir, string businessSolutionName) {
        var result = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        if (!Directory.Exists(localizationDir)) return result;

        foreach (string file in Directory.GetFiles(localizationDir, "*.properties")) {
          string culture = string.Empty;
          string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
          if (!string.IsNullOrWhiteSpace(businessSolutionName)) {
            if (string.Equals(fileNameWithoutExtension, businessSolutionName, StringComparison.OrdinalIgnoreCase)) {
              culture = string.Empty;
            } else if (fileNameWithoutExtension.StartsWith(businessSolutionName + "_", StringComparison.OrdinalIgnoreCase)) {
              culture = fileNameWithoutExtension.Substring(businessSolutionName.Length + 1);
            }
          }

          result[culture] = ReadPropertiesFile(file);
        }

        return result;
      }

      /// <summary>
      /// Minimal parser: blank lines and '#' lines are skipped, the key is the trimmed text before
      /// the first '=', and the value is everything after it, untrimmed. Lines without '=' or
      /// starting with '=' are dropped, and a repeated key keeps its last value. There is no escape
      /// or continuation handling.
      /// </summary>
      private static Dictionary<string, string> ReadPropertiesFile(string fileName) {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (!File.Exists(fileName)) return result;

        foreach (var rawLine in File.ReadAllLines(fileName, Encoding.UTF8)) {
          if (string.IsNullOrWhiteSpace(rawLine) || rawLine.TrimStart().StartsWith("#")) continue;
          int idx = rawLine.IndexOf('=');
          if (idx <= 0) continue;

          string key = rawLine.Substring(0, idx).Trim();
          string value = idx + 1 < rawLine.Length ? rawLine.Substring(idx + 1) : string.Empty;
          result[key] = value;
        }

        return result;
      }

      /// <summary>
      /// Keys are sorted case-insensitively so repeated exports give stable files. Values are
      /// written unescaped, matching ReadPropertiesFile.
      /// </summary>
      private static void WritePropertiesFile(string fileName, Dictionary<string, string> entries) {
        var sb = new StringBuilder();
        foreach (var entry in entries.OrderBy(i => i.Key, StringComparer.OrdinalIgnoreCase)) sb.AppendLine(entry.Key + "=" + (entry.Value ?? string.Empty));
        File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
      }

      /// <summary>
      /// Looks up only the exact culture, with no neutral fallback, and returns a found value even
      /// when it is empty. The fallback is used only for a blank key, a missing culture or a
      /// missing key.
      /// </summary>
      private static string ResolveLocalizationValue(Dictionary<string, Dictionary<string, string>> localizations, string culture, string key, string fallback) {
        if (!string.IsNullOrWhiteSpace(key) && localizations != null) {
          Dictionary<string, string> entries;
          if (localizations.TryGetValue(culture ?? string.Empty, out entries)) {
            string value;
            if (entries.TryGetValue(key, out value)) return value;
          }
        }

        return fallback ?? string.Empty;
      }

      /// <summary>
      /// The solution name becomes a dotted namespace, for example "my-sol" gives "my.sol". Runs of
      /// non-alphanumeric characters in the button ID become one '_', so "btn--1" gives "btn_1",
      /// and an ID with no such characters left falls back to "button".
      /// </summary>
      private static string BuildLocalizationKey(string businessSolutionName, string buttonId, string suffix) {
        string namespaceValue = NormalizeJsIdentifier(string.IsNullOrWhiteSpace(businessSolutionName) ? "generated" : businessSolutionName).Replace('_', '.');
        string buttonNamePart = string.IsNullOrWhiteSpace(buttonId) ? "button" : Regex.Replace(buttonId.Trim(), @"[^A-Za-z0-9]+", "_").Trim('_');
        if (string.IsNullOrWhiteSpace(buttonNamePart)) buttonNamePart = "button";
        return namespaceValue + ".action." + buttonNamePart + "." + suffix;
      }

      /// <summary>
      /// Path-safe name used for the button's CreationWorkflowName. For example, "my sol" and
      /// "Order Item" give "my_sol_Order_Item_create", and blank inputs fall back to
      /// "generated.solution" and "BusinessObject".
      /// </summary>
      public static string BuildCreationWorkflowName(string businessSolutionName, string businessObjectName) {
        string safeSolutionName = NormalizeNameForPath(businessSolutionName, "generated.solution");
        string safeBusinessObjectName = NormalizeNameForPath(businessObjectName, "BusinessObject");
        return safeSolutionName + "_" + safeBusinessObjectName + "_create";
      }

      /// <summary>
      /// Unlike BuildCreationWorkflowName, the solution name is only trimmed, and a dot joins the
      /// parts. For example, "my sol" and "Order Item" give "my sol.CreateOrderItem"; this is the
      /// workflow file name and the cfgTemplate template name.
      /// </summary>
      private static string BuildCreationWorkflowTemplateName(string businessSolutionName, string businessObjectName) {
        string safeSolutionName = string.IsNullOrWhiteSpace(businessSolutionName) ? "generated.solution" : businessSolutionName.Trim();
        return safeSolutionName + "." + BuildCreationActionName(businessObjectName);
      }

      /// <summary>
      /// Removes every non-ASCII-alphanumeric character, so "Order-Item 2" gives "CreateOrderItem2"
      /// and umlauts are dropped. An empty result becomes "CreateBusinessObject".
      /// </summary>
      private static string BuildCreationActionName(string businessObjectName) {
        string safeBusinessObjectName = Regex.Replace(businessObjectName ?? string.Empty, @"[^A-Za-z0-9]+", string.Empty);
        if (string.IsNullOrWhiteSpace(safeBusinessObjectName)) safeBusinessObjectName = "BusinessObject";
        return "Create" + safeBusinessObjectName;
      }

      /// <summary>
      /// Parses the cfgTemplate JSON string, sets one value and writes it back as a compact string.
      /// A missing or blank template is left alone, and a template that is not valid JSON makes
      /// JObject.Parse throw.
      /// </summary>
      private static void SetCfgTemplateValue(JObject json, string propertyPath, string value) {
        var cfgToken = json.SelectToken("action.cfgTemplate");
        if (cfgToken == null) return;

        string cfgTemplate = cfgToken.Value<string>();
        if (string.IsNullOrWhiteSpace(cfgTemplate)) return;

        JObject cfg = JObject.Parse(cfgTemplate);
        // An existing flat key such as "$wf.template.name" is updated in place. Otherwise
        // SetJsonValue splits on dots, so the name is written as nested objects $wf, template and
        // name inside the cfg object.
        if (cfg.Property(propertyPath) != null) cfg[propertyPath] = value;
        else SetJsonValue(cfg, propertyPath, value);
        ((JObject)json["action"])["cfgTemplate"] = cfg.ToString(Newtonsoft.Json.Formatting.None);
      }

      /// <summary>
      /// Splits on spaces only and puts "&lt;br/&gt;" after the first half of the words, rounded
      /// down, so three words break after the first one. A single word is returned trimmed, and
      /// blank input gives "".
      /// </summary>
      private static string SplitForHtml(string value) {
        if (string.IsNullOrWhiteSpace(value)) return string.Empty;
        string[] words = value.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) return value.Trim();

        int split = words.Length / 2;
        return string.Join(" ", words.Take(split)) + "<br/>" + string.Join(" ", words.Skip(split));
      }

      /// <summary>
      /// Sets a dotted path, creating missing or null intermediate objects. For example,
      /// "ribbon.button.jc.buttonId" on {} creates ribbon, button and jc. Each existing
      /// intermediate must be an object, since any other token type fails the casts.
      /// </summary>
      private static void SetJsonValue(JObject json, string path, string value) {
        string[] parts = path.Split('.');
        JToken current = json;
        for (int i = 0; i < parts.Length - 1; i++) {
          var obj = current as JObject;
          if (obj[parts[i]] == null || obj[parts[i]].Type == JTokenType.Null) obj[parts[i]] = new JObject();
          current = obj[parts[i]];
        }

        ((JObject)current)[parts[parts.Length - 1]] = value;
      }

      /// <summary>
      /// Replaces each run of characters other than letters, digits, '.', '_' and '-' with a single
      /// '_'. For example, "Order Item/1" gives "Order_Item_1". Blank input returns the fallback.
      /// </summary>
      private static string NormalizeNameForPath(string value, string fallback) {
        if (string.IsNullOrWhiteSpace(value)) return fallback;
        string normalized = Regex.Replace(value.Trim(), @"[^A-Za-z0-9._-]+", "_");
        return string.IsNullOrWhiteSpace(normalized) ? fallback : normalized;
      }

      /// <summary>
      /// Turns runs of characters other than ASCII letters, digits and '_' into '_' and prefixes a
      /// leading digit. For example, "1st.sol" gives "_1st_sol", and null or empty input gives
      /// "generated".
      /// </summary>
      private static string NormalizeJsIdentifier(string value) {
        string normalized = Regex.Replace(value ?? string.Empty, @"[^A-Za-z0-9_]+", "_");
        if (string.IsNullOrWhiteSpace(normalized)) normalized = "generated";
        if (char.IsDigit(normalized[0])) normalized = "_" + normalized;
        return normalized;
      }

      /// <summary>
      /// Escapes for single-quoted JS literals. Backslashes are doubled first, so the backslashes
      /// added for quotes are not doubled again.
      /// </summary>
      private static string Js(string value) {
        return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
      }

      /// <summary>
      /// A value of the form "{Object.Property}" becomes a runtime getValue call for the property
      /// part, which reads the form input "IX_GRP_" + Property. For example, "{Order.EBELN}" gives
      /// getValue('EBELN'), and "{A.B.C}" reads "B.C". Any other value is emitted as an escaped
      /// string literal.
      /// </summary>
      private static string BuildSapParameterValueExpression(Parameter parameter, Belveza.Ftp4Elo.Configuration.BusinessObject businessObject) {
        if (parameter == null) return "''";

        var rawValue = parameter.Value ?? string.Empty;
        var propertyPlaceholderMatch = Regex.Match(rawValue, @"^\{(?<object>[^.}]+)\.(?<property>[^}]+)\}$");
        if (propertyPlaceholderMatch.Success) {
          string propertyName = propertyPlaceholderMatch.Groups["property"].Value;
          return "getValue('" + Js(propertyName) + "')";
        }

        return "'" + Js(rawValue) + "'";
      }

    }
}
