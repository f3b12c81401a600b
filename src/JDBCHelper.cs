/*
 * Tests database data sources and reads their schema, either through an external Java tester run
 * as a child process or through a .NET provider. TestConnection asks the user which way to test
 * and reports the outcome in a message box. GetSchemaInfo runs the Java tester with output
 * redirected and caches the parsed schema per data source under a lock. Both Java paths go through
 * execTestInternal, which locates the JVM and the tester jar, builds the command line, maps exit
 * codes to exceptions and parses standard output into a Schema.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ISDA.Data.Common;
using Belveza.Ftp4Elo.Configuration.DatabaseSchema;
using Belveza.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    public static class JDBCHelper
    {
        /// <summary>
        /// Member order must match the option order in SelectConnectionTestMode, because the
        /// selected index is cast straight to this enum: 0 is JavaJdbc, 1 is DotNet.
        /// </summary>
        private enum ConnectionTestMode
        {
            JavaJdbc,
            DotNet
        }

        /// <summary>
        /// One schema per data source, shared by all callers and kept across calls; only
        /// GetSchemaInfo adds or updates entries.
        /// </summary>
        private static Dictionary<DataSource, Schema> m_cache = new Dictionary<DataSource, Schema>();
        private static object m_lockObject = new object();

        public static void TestConnection(DataSource ds)
        {
            ConnectionTestMode? mode = SelectConnectionTestMode();

            // A cancelled dialog yields null and ends the test without any message.
            if (!mode.HasValue) return;

            try
            {
                if (mode.Value == ConnectionTestMode.JavaJdbc)
                {
                    // showUI is false, so tester errors propagate to the catch below, which
                    // reports them together with the chosen test method.
                    execTestInternal(ds, null, false, false);
                }
                else
                {
                    TestConnectionWithDotNet(ds);
                }

                XtraMessageBox.Show(
                    "Connection to data source successful.\r\n\r\nTest method: " +
                    (mode.Value == ConnectionTestMode.JavaJdbc ? "Java / JDBC tester" : ".NET provider (ISDA.Common)"),
                    "Connection test",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(
                    "Connection test failed.\r\n\r\nTest method: " +
                    (mode.Value == ConnectionTestMode.JavaJdbc ? "Java / JDBC tester" : ".NET provider (ISDA.Common)") +
                    "\r\n\r\n" + FormatExceptionMessages(ex),
                    "Connection test error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private static ConnectionTestMode? SelectConnectionTestMode()
        {
            using (RadioButtonDialog dlg = OptionDialog.CreateRadioButtonDialog(
                new[] { "Java / JDBC tester", ".NET provider (ISDA.Common)" },
                "Test database connection",
                "Choose how the database connection shall be tested"))
            {
                dlg.SelectedOptionIndex = 0;

                // OK casts the selected index to the mode; any other dialog result returns null.
                return dlg.ShowDialog() == DialogResult.OK ? (ConnectionTestMode)dlg.SelectedOptionIndex : (ConnectionTestMode?)null;
            }
        }

        public static Schema GetSchemaInfo(DataSource ds, string[] tableNames, bool includeSqlTypes)
        {
            Schema schema = null;

            // The whole lookup, including the Java process, runs under the lock, so concurrent
            // callers wait and at most one tester runs from here at a time.
            lock (m_lockObject)
            {
                // The tester runs when nothing is cached for this data source, or when SQL types
                // are requested but the cached schema has none. Table names play no part in this
                // check, so a cached schema is returned whatever tables are asked for.
                bool execJdbc = !m_cache.ContainsKey(ds);
                Schema cached = execJdbc ? null : m_cache[ds];

                if (!execJdbc)
                {
                    if (cached.SQLTypes.Count == 0 & includeSqlTypes) execJdbc = true;
                }

                if (execJdbc)
                {
                    schema = execTestInternal(ds, tableNames, includeSqlTypes, false);

                    if (m_cache.ContainsKey(ds))
                    {
                        // The cached object is updated in place rather than replaced, so callers
                        // still holding it see the new data, while this call returns the freshly
                        // read schema. Example: a first call without SQL types caches a schema
                        // with none; a later call with includeSqlTypes reruns the tester and
                        // overwrites that entry.
                        cached.OverwriteWith(schema);
                    }
                    else
                    {
                        m_cache.Add(ds, schema);
                    }
                }
                else
                {
                    schema = cached;
                }
            }

            return schema;
        }

        private static Schema execTestInternal(DataSource ds, string[] tableNames, bool includeSqlTypes, bool showUI)
        {
            Schema schema = null;

            try
            {
                string javaPath = Tools.GetProcRunVMPath(Ftp4EloConfigDashboard.ServiceName);

                // An empty or "auto" JVM setting for the service falls back to a system-wide Java
                // lookup; the comparison ignores case.
                if (string.IsNullOrEmpty(javaPath) || javaPath.ToLower().CompareTo("auto") == 0)
                {
                    javaPath = Tools.GetJavaVMPath();
                }

                if (string.IsNullOrEmpty(javaPath)) throw new System.Exception("Cannot find JAVA installation on system");

                // Goes two directory levels up from the found executable and uses javaw.exe there,
                // which assumes a layout such as bin\server\jvm.dll; elsewhere (lib/server/libjvm.so)
                // the java executable of the runtime's home.
                if (!string.IsNullOrEmpty(javaPath)) javaPath = Path.DirectorySeparatorChar == '\\' ? Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(javaPath)), "javaw.exe") : Tools.GetBestJVMPath(javaPath, "java");

                string jdbcTestFile = Path.Combine(Ftp4EloConfigDashboard.LibPath, "belveza-jdbc-tester.jar");

                if (File.Exists(javaPath))
                {
                    if (File.Exists(jdbcTestFile))
                    {
                        var proc = new Process();

                        var jarModules = Directory.GetFiles(Path.GetDirectoryName(jdbcTestFile), "*.jar");

                        // Every jar in the tester's folder goes on the classpath by bare file
                        // name; these names resolve because the working directory is set to that
                        // folder below.
                        for (int n = 0; n < jarModules.Length; n++) jarModules[n] = Path.GetFileName(jarModules[n]);

                        proc.StartInfo.UseShellExecute = false;
                        proc.StartInfo.RedirectStandardError = true;
                        proc.StartInfo.FileName = javaPath;
                        proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(jdbcTestFile);
                        // .NET Framework has no ArgumentList: the arguments are collected and quoted.
                        var argumentList = new List<string>();
                        argumentList.Add("-cp");
                        argumentList.Add(string.Join(Path.PathSeparator.ToString(), jarModules));
                        argumentList.Add("belvezajdbctester.Main");
                        argumentList.Add("--jdbcurl");
                        argumentList.Add(ds.JdbcUrl ?? string.Empty);
                        argumentList.Add("--jdbcuser");
                        argumentList.Add(ds.UserName ?? string.Empty);
                        argumentList.Add("--jdbcpass");
                        argumentList.Add(ds.Password ?? string.Empty);
                        argumentList.Add("--drivername");
                        argumentList.Add(ds.DriverName ?? string.Empty);
                        // The database option is sent only when a database name is set.
                        if (!string.IsNullOrEmpty(ds.Database))
                        {
                            argumentList.Add("--database");
                            argumentList.Add(ds.Database);
                        }

                        // Standard output is read and parsed only when table names are given or
                        // SQL types are requested; otherwise success is judged by the exit code
                        // alone. The table names themselves are not passed to the tester.
                        bool enableOutputRedirect = (tableNames != null && tableNames.Length > 0) | includeSqlTypes;

                        proc.StartInfo.RedirectStandardOutput = enableOutputRedirect;
                        // Each argument is wrapped in double quotes with inner quotes
                        // backslash-escaped, so values with spaces or quotes arrive as one
                        // argument; a password a"b is passed as "a\"b".
                        proc.StartInfo.Arguments = string.Join(" ", argumentList.Select(a => "\"" + a.Replace("\"", "\\\"") + "\""));

                        if (proc.Start())
                        {
                            // Drains both redirected streams before waiting so large output cannot
                            // fill a buffer and stall the child.
                            var stderrTask = proc.StandardError.ReadToEndAsync();
                            string stdout = enableOutputRedirect ? proc.StandardOutput.ReadToEnd() : null;

                            proc.WaitForExit();

                            string stderr = stderrTask.Result;

                            // Exit code 1000 is reported as a missing JDBC driver package and any
                            // other non-zero code as a generic failure, both with the trimmed
                            // stderr text appended when there is any.
                            if (proc.ExitCode == 1000)
                            {
                                throw new FileNotFoundException("The JDBC driver package is missing from the Java lib path." + FormatProcessError(stderr));
                            }

                            if (proc.ExitCode != 0)
                                throw new InvalidOperationException("The Java/JDBC tester exited with code " + proc.ExitCode + "." + FormatProcessError(stderr));

                            if (enableOutputRedirect)
                            {
                                using (StringReader rdr = new StringReader(stdout))
                                {
                                    // The parsed schema is returned only after a zero exit code.
                                    schema = Schema.FromReader(rdr);
                                }
                            }
                        }
                        else throw new System.Exception("Unable to start JVM");
                    }
                    else
                    {
                        throw new FileNotFoundException("Unable to locate JDBC-Tester-app at: " + jdbcTestFile);
                    }
                }
                else
                {
                    throw new FileNotFoundException("Unable to find JAVAW at path: " + javaPath);
                }
            }
            catch (Exception ex)
            {
                // With showUI the error is shown and null is returned; otherwise the exception
                // goes back to the caller.
                if (showUI)
                {
                    string msg = "Error while connecting to DataSource:\r\n\r\n{0}";

                    msg = string.Format(msg, FormatExceptionMessages(ex));

                    XtraMessageBox.Show(
                    msg,
                        "ERROR",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    throw ex;
                }
            }

            return schema;
        }

        private static string FormatProcessError(string errorOutput)
        {
            // Empty or whitespace-only stderr adds nothing to the message.
            return string.IsNullOrWhiteSpace(errorOutput) ? string.Empty : "\r\n\r\nJava/JDBC details:\r\n" + errorOutput.Trim();
        }

        private static string FormatExceptionMessages(Exception exception)
        {
            List<string> messages = new List<string>();

            // Walks the inner-exception chain, skipping blank messages and ones already collected
            // ignoring case. Example: "Test failed" wrapping "Timeout" gives "Test failed", then
            // "→ Timeout" on the next line; "Login failed" wrapping "login failed" gives one line.
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (!string.IsNullOrWhiteSpace(current.Message) && !messages.Contains(current.Message, StringComparer.CurrentCultureIgnoreCase))
                    messages.Add(current.Message.Trim());
            }

            // Falls back to the full exception text when no message is usable.
            return messages.Count == 0 ? exception.ToString() : string.Join("\r\n→ ", messages);
        }

        private static void TestConnectionWithDotNet(DataSource dataSource)
        {
            // The JDBC URL supplies the provider and server; database, user and password are then
            // taken from the data source, replacing whatever the URL-derived source held.
            JdbcConnectionString jdbcConnectionString = new JdbcConnectionString(dataSource.JdbcUrl);

            ISDA.Data.Common.DataSource netDataSource = jdbcConnectionString.ToDataSource();

            netDataSource.DatabaseName = dataSource.Database;

            netDataSource.UserName = dataSource.UserName;

            netDataSource.Password = dataSource.Password;

            using (System.Data.IDbConnection connection = ConnectionBuilder.Build(netDataSource, false))
            {
                // Only a closed connection is opened; any state other than Open afterwards counts
                // as failure, and the using block disposes the connection either way.
                if (connection.State == System.Data.ConnectionState.Closed) connection.Open();

                if (connection.State != System.Data.ConnectionState.Open) throw new InvalidOperationException("The .NET provider returned a connection in state '" + connection.State + "'.");
            }
        }
    }
}
