/*
 * Maps action types to icons from the embedded icon resources, with one generic icon for anything
 * that is not registered. The dictionary is built once, when the class is first used. GetIcon
 * looks icons up by exact Type, and AllIcons lists every mapped icon followed by the generic one.
 */
using System.Drawing;

namespace Belveza.Ftp4Elo.Configuration.UI;

/// <summary>
/// Central registry that maps FTP Action Type → Icon.
/// Add new entries here whenever a new action type is introduced.
/// </summary>
public static class ActionIconHelper {
  /// <summary>
  /// Keys are matched by exact Type, so a subclass of a registered action is not found and gets the
  /// generic icon. Values are not unique: DXIIExportAction and MigrationExportAction share one
  /// icon.
  /// </summary>
  private static readonly Dictionary<Type, Icon> m_iconsByType = new Dictionary<Type, Icon>() {
    { typeof(AutomationServiceAction),     ActionIcons.gears_gear_svgrepo_com },
    { typeof(CSV2XMLConvertAction),        ActionIcons.document_csv_svgrepo_com },
    { typeof(CSVImportAction),             ActionIcons.import_arrows_svgrepo_com },
    { typeof(DXIIExportAction),            ActionIcons.export_svgrepo_com },
    { typeof(DXIIImportAction),            ActionIcons.import_download_arrow_svgrepo_com },
    { typeof(EMLInvoiceParseAction),       ActionIcons.invoice_svgrepo_com },
    { typeof(ESWConvertAction),            ActionIcons.refresh_circle_svgrepo_com },
    { typeof(ExchangeDownloadAction),      ActionIcons.email_message_mail_envelope_svgrepo_com },
    { typeof(FileCleanupAction),           ActionIcons.garbage_recycle_svgrepo_com },
    { typeof(FileMetadataInfoAction),      ActionIcons.file_search_svgrepo_com },
    { typeof(INIConvertAction),            ActionIcons.transforms_1_svgrepo_com },
    { typeof(LdapImportAction),            ActionIcons.directory_remote_svgrepo_com },
    { typeof(MailDownloadAction),          ActionIcons.mail_svgrepo_com },
    { typeof(MigrationExportAction),       ActionIcons.export_svgrepo_com },
    { typeof(MigrationImportAction),       ActionIcons.import_download_arrow_svgrepo_com },
    { typeof(PDF2TIFAction),               ActionIcons.images_svgrepo_com },
    { typeof(PDFAnalyzerAction),           ActionIcons.audits_svgrepo_com },
    { typeof(PS2PDFAction),                ActionIcons.printer_svgrepo_com },
    { typeof(RunProgramAction),            ActionIcons.launch_rocket_svgrepo_com },
    { typeof(SWLImportAction),             ActionIcons.dynamic_import_svgrepo_com },
    { typeof(ServiceControlAction),        ActionIcons.gear_maintenance_service_svgrepo_com },
    { typeof(SleepAction),                 ActionIcons.save_energy_hourglass_svgrepo_com },
    { typeof(UnzipAction),                 ActionIcons.compression_svgrepo_com },
    { typeof(XMLExportAction),             ActionIcons.export_svgrepo_com_1 },
    { typeof(XMLImportAction),             ActionIcons.arrow_download_svgrepo_com },
  };

  private static readonly Icon m_genericIcon = ActionIcons.puzzle_piece_svgrepo_com;
  /// <summary>
  /// Yields the mapped icons in dictionary order, then the generic icon last. Because icons are
  /// shared between types, the same icon can appear more than once.
  /// </summary>
  public static IEnumerable<Icon> AllIcons {
    get {
      foreach (var icon in m_iconsByType.Values)
        yield return icon;
      yield return m_genericIcon;
    }
  }
  /// <summary>
  /// Returns the icon registered for the given action type.
  /// Anything that is not a registered Type gets the generic icon.
  /// </summary>
  public static Icon GetIcon(object actionTypeOrDefinition) {
    // Only a Type can match. An action instance, any other object or null falls through to the
    // generic icon, so callers holding an instance must pass its GetType().
    if (actionTypeOrDefinition is Type t && m_iconsByType.TryGetValue(t, out var icon))
      return icon;

    return m_genericIcon;
  }
}
