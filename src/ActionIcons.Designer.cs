using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Belveza.Ftp4Elo.Configuration.UI;

[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[System.Diagnostics.DebuggerNonUserCode]
internal class ActionIcons {
  private static ResourceManager resourceMan;
  private static CultureInfo resourceCulture;

  internal ActionIcons() {
  }

  [EditorBrowsable(EditorBrowsableState.Advanced)]
  internal static ResourceManager ResourceManager {
    get {
      if (resourceMan == null) {
        resourceMan = new ResourceManager("Belveza.Ftp4Elo.Configuration.UI.ActionIcons", typeof(ActionIcons).Assembly);
      }
      return resourceMan;
    }
  }

  [EditorBrowsable(EditorBrowsableState.Advanced)]
  internal static CultureInfo Culture {
    get => resourceCulture;
    set => resourceCulture = value;
  }

  private static Icon GetIconResource(string name) => (Icon)ResourceManager.GetObject(name, resourceCulture);

  internal static Icon arrow_download_svgrepo_com => GetIconResource("arrow_download_svgrepo_com");
  internal static Icon audits_svgrepo_com => GetIconResource("audits_svgrepo_com");
  internal static Icon compression_svgrepo_com => GetIconResource("compression_svgrepo_com");
  internal static Icon document_csv_svgrepo_com => GetIconResource("document_csv_svgrepo_com");
  internal static Icon dynamic_import_svgrepo_com => GetIconResource("dynamic_import_svgrepo_com");
  internal static Icon email_message_mail_envelope_svgrepo_com => GetIconResource("email_message_mail_envelope_svgrepo_com");
  internal static Icon export_svgrepo_com => GetIconResource("export_svgrepo_com");
  internal static Icon export_svgrepo_com_1 => GetIconResource("export_svgrepo_com_1");
  internal static Icon directory_remote_svgrepo_com => GetIconResource("directory_remote_svgrepo_com");
  internal static Icon file_search_svgrepo_com => GetIconResource("file_search_svgrepo_com");
  internal static Icon garbage_recycle_svgrepo_com => GetIconResource("garbage_recycle_svgrepo_com");
  internal static Icon gear_maintenance_service_svgrepo_com => GetIconResource("gear_maintenance_service_svgrepo_com");
  internal static Icon gears_gear_svgrepo_com => GetIconResource("gears_gear_svgrepo_com");
  internal static Icon images_svgrepo_com => GetIconResource("images_svgrepo_com");
  internal static Icon import_arrows_svgrepo_com => GetIconResource("import_arrows_svgrepo_com");
  internal static Icon import_download_arrow_svgrepo_com => GetIconResource("import_download_arrow_svgrepo_com");
  internal static Icon invoice_svgrepo_com => GetIconResource("invoice_svgrepo_com");
  internal static Icon launch_rocket_svgrepo_com => GetIconResource("launch_rocket_svgrepo_com");
  internal static Icon mail_svgrepo_com => GetIconResource("mail_svgrepo_com");
  internal static Icon printer_svgrepo_com => GetIconResource("printer_svgrepo_com");
  internal static Icon puzzle_piece_svgrepo_com => GetIconResource("puzzle_piece_svgrepo_com");
  internal static Icon refresh_circle_svgrepo_com => GetIconResource("refresh_circle_svgrepo_com");
  internal static Icon save_energy_hourglass_svgrepo_com => GetIconResource("save_energy_hourglass_svgrepo_com");
  internal static Icon transforms_1_svgrepo_com => GetIconResource("transforms_1_svgrepo_com");
}
