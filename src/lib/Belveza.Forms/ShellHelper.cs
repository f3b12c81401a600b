using System;
using Microsoft.Win32;

namespace Belveza.Forms
{
    /// <summary>
    /// Reads the shell's file associations from the registry (HKEY_CLASSES_ROOT).
    /// </summary>
    public static class ShellHelper
    {
        /// <summary>
        /// The program that the shell runs for a verb ("open", "edit", ...) on files with the
        /// extension (".ps1"): the program of the verb's command under the extension's file type,
        /// or else under SystemFileAssociations. Null when the registry knows no such command
        /// (always so where there is no Windows registry).
        /// </summary>
        public static string GetShellVerbExe(string extension, string verb)
        {
            if (string.IsNullOrEmpty(extension) || string.IsNullOrEmpty(verb))
                return null;
            if (!extension.StartsWith(".", StringComparison.Ordinal))
                extension = "." + extension;

            try
            {
                string command = null;
                string progId = ReadDefaultValue(extension);
                if (!string.IsNullOrEmpty(progId))
                    command = ReadDefaultValue(progId + @"\shell\" + verb + @"\command");
                if (string.IsNullOrEmpty(command))
                    command = ReadDefaultValue(@"SystemFileAssociations\" + extension + @"\shell\" + verb + @"\command");
                if (string.IsNullOrEmpty(command))
                    command = ReadDefaultValue(extension + @"\shell\" + verb + @"\command");
                return GetExecutable(command);
            }
            catch (Exception ex) when (ex is System.Security.SecurityException || ex is UnauthorizedAccessException || ex is System.IO.IOException)
            {
                return null;
            }
        }

        private static string ReadDefaultValue(string subKey)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(subKey))
            {
                return key?.GetValue(string.Empty) as string;
            }
        }

        /// <summary>
        /// The program of a shell command line: its quoted first part, or the part up to and with
        /// ".exe", or its first word; environment variables are expanded.
        /// </summary>
        internal static string GetExecutable(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
                return null;
            command = Environment.ExpandEnvironmentVariables(command.Trim());

            if (command.StartsWith("\"", StringComparison.Ordinal))
            {
                int end = command.IndexOf('"', 1);
                return end > 1 ? command.Substring(1, end - 1) : command.Trim('"');
            }

            int exe = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (exe >= 0)
                return command.Substring(0, exe + 4);

            int space = command.IndexOf(' ');
            return space > 0 ? command.Substring(0, space) : command;
        }
    }
}
