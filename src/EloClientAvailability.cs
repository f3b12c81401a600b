/*
 * Decides whether ELO features can be used by looking for the ELO client assembly on disk, and
 * supplies the message to show when they cannot.
 */
using System;
using System.IO;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration.UI;

public static class EloClientAvailability {
  private static readonly string[] ClientFiles = {
    "EloixClientCS.dll",
    "EloixClientCSStitched.dll",
  };

  public static bool DisabledByCommandLine { get; set; }

  /// <summary>
  /// Searches the application base directory first, then each PATH entry in order, with spaces and
  /// quotes trimmed from each entry. The first hit wins. The search runs again on every access,
  /// because the result is not cached.
  /// </summary>
  public static string ResolvedClientPath {
    get {
      if (DisabledByCommandLine)
        return null;

      var appDirectory = AppDomain.CurrentDomain.BaseDirectory;
      var applicationClient = FindInDirectory(appDirectory);
      if (applicationClient != null)
        return applicationClient;

      var path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
      foreach (var entry in path.Split(new[] { Path.PathSeparator }, StringSplitOptions.None).Select(item => item.Trim().Trim('"'))) {
        var candidate = FindInDirectory(entry);
        if (candidate != null)
          return candidate;
      }

      return null;
    }
  }

  public static bool IsAvailable => ResolvedClientPath != null;

  /// <summary>
  /// The switch message takes priority, because the command-line flag short-circuits the search.
  /// </summary>
  public static string UnavailableMessage =>
    DisabledByCommandLine
      ? "ELO functionality is disabled by the /noelo command-line switch."
      : "ELO client assembly is unavailable. Deploy EloixClientCS.dll or EloixClientCSStitched.dll beside the application, or add its directory to PATH.";

  /// <summary>
  /// Blank or non-existent directories return null. Within a directory, EloixClientCS.dll is
  /// checked before the stitched variant.
  /// </summary>
  private static string FindInDirectory(string directory) {
    if (string.IsNullOrWhiteSpace(directory) || !Directory.Exists(directory))
      return null;

    foreach (var fileName in ClientFiles) {
      var candidate = Path.Combine(directory, fileName);
      if (File.Exists(candidate))
        return candidate;
    }

    return null;
  }
}
