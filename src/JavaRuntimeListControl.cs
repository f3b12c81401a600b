using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI
{
  public sealed class JavaRuntimeListControl : XtraUserControl
  {
    private readonly GridControl grid = new GridControl();

    private readonly GridView view = new GridView();

    public JavaRuntimeListControl()
    {
      grid.Dock = System.Windows.Forms.DockStyle.Fill;
      grid.MainView = view;
      // The grid is read-only.
      view.OptionsBehavior.Editable = false;
      view.OptionsView.ShowGroupPanel = false;
      this.Controls.Add(grid);
    }

    public void RefreshRuntimes()
    {
      string root = Ftp4EloGlobals.JavaPath;

      var rows = new List<RuntimeRow>();
      // A missing Java folder yields an empty grid instead of an exception.
      if (Directory.Exists(root))
      {
        rows.AddRange(
          Directory.GetDirectories(root)
            .Select(p => new RuntimeRow
            {
              Name = Path.GetFileName(p),
              Path = p,
              Java = FindJava(p)
            })
            .OrderBy(x => x.Name));
      }

      grid.DataSource = rows;
      // Columns are rebuilt after each rebind to match RuntimeRow's properties.
      view.PopulateColumns();
    }

    private static string FindJava(string root)
    {
      // Searches every subfolder, so a runtime with java.exe in both bin and jre\bin gets
      // whichever the enumeration yields first; order is not guaranteed. Runtimes without
      // java.exe (Linux, macOS) are searched for java. A missing executable becomes display text
      // rather than null.
      return Directory.EnumerateFiles(root, "java.exe", SearchOption.AllDirectories).FirstOrDefault() ?? Directory.EnumerateFiles(root, "java", SearchOption.AllDirectories).FirstOrDefault() ?? "[java.exe not found]";
    }

    public sealed class RuntimeRow
    {
      public string Name { get; set; }

      public string Path { get; set; }

      public string Java { get; set; }
    }
  }
}
