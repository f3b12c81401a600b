// Stand-in for the Ftp4Elo desktop client component (Belveza.Ftp4Elo.Client.ComServer), which
// cannot be had here: instead of starting the MiniClient or its keywording dialog it shows a
// plain dialog listing the context it was given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Client.ComServer
{
    public class Application
    {
        public Application()
        {
        }

        /// <summary>
        /// Starts the MiniClient with command-line arguments and a keywording context; the
        /// stand-in shows the context modally and returns when the dialog is closed.
        /// </summary>
        public void RunCommand(string[] args, KeywordingDialogContext ctx)
        {
            List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
            lines.Add(Line("Command", args == null || args.Length == 0 ? "(keywording dialog)" : string.Join(" ", args)));
            if (ctx != null)
            {
                lines.Add(Line("Import rule", Describe(ctx.ImportRule)));
                lines.Add(Line("Import job", Describe(ctx.ImportDir)));
                lines.Add(Line("Import job name", ctx.ImportDirName));
                lines.Add(Line("Business object", ctx.BusinessObjectName));
                lines.Add(Line("Simulate", ctx.Simulate ? "yes" : "no"));
            }

            using (KeywordingDialog dialog = new KeywordingDialog("Ftp4Elo MiniClient", lines))
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the keywording dialog of a business object (a BusinessObjectContext of the
        /// configuration model: Object, Mapping, ImportRule, ImportAction, IXWrapper); the
        /// stand-in lists the context's public properties.
        /// </summary>
        public DialogResult ShowKeywordingDialog(object context, IWin32Window owner)
        {
            List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
            if (context != null)
            {
                foreach (PropertyInfo property in context.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(i => i.CanRead && i.GetIndexParameters().Length == 0))
                {
                    lines.Add(Line(property.Name, Describe(property.GetValue(context, null))));
                }
            }

            using (KeywordingDialog dialog = new KeywordingDialog("Ftp4Elo keywording", lines))
            {
                return owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
            }
        }

        private static KeyValuePair<string, string> Line(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value);
        }

        private static string Describe(object value)
        {
            return value == null ? "(none)" : value.ToString();
        }
    }
}
