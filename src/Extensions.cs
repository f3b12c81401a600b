/*
 * Extension methods for the configuration UI: removing selected grid rows from a list-backed
 * source, and editing or choosing import-rule definition files for actions. EditImportRules
 * resolves the rules file against the directory of the dashboard's ServerConfig and loads or
 * creates it. For JDBC data pollers it may fill every rule's simulation bags with live rows via
 * LoadDataPollerPreview, ReadPreviewRows and GetSimulationPropertyType. It then publishes the
 * chosen repository and IX config in the dashboard's ExtendedProperties before opening the list
 * editor. The two pickers turn a chosen path into one relative to the config directory.
 */
using DevExpress.XtraGrid;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    public static class Extensions
    {
        /// <summary>
        /// Asks for confirmation only when at least one row is selected. It then resolves every
        /// selected handle to its row object before removing anything, so removal is by object
        /// rather than by handle. Only an IList data source is changed; for any other source the
        /// confirmed delete does nothing.
        /// </summary>
        public static void DeleteRows(this GridControl gc)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = gc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gv.GetSelectedRows().Length <= 0) return;
            if (MessageBox.Show("Do you want to delete the selected items?", "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                object[] rows = new object[gv.GetSelectedRows().Length];
                int[] rowHandles = gv.GetSelectedRows();
                for(int i =0;i<rowHandles.Length;i++)
                {
                    rows[i] = gv.GetRow(rowHandles[i]);
                }
                if(gc.DataSource is IList)
                {
                    IList listsrc = (IList)gc.DataSource;
                    foreach(object o in rows)
                        listsrc.Remove(o);
                }
            }
        }
        /// <summary>
        /// Opens the import-rule editor for an action's rules file and saves the file only when the
        /// dialog returns OK.
        /// </summary>
        public static void EditImportRules(this IImportRuleAction ruleAction)
        {
            ServerConfig config = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string configdir = Path.GetDirectoryName(config.FileName);
            // Path.Combine returns the second argument unchanged when it is rooted, so an absolute
            // ImportRulesFile is kept as is.
            string importrulefile = Path.Combine(configdir, ruleAction.ImportRulesFile);
            ImportRulesDefFile imf = null;
            // A file that fails to load aborts with an error message. A missing file yields an
            // empty definition whose FileName is set so that Save writes to the resolved path.
            if (File.Exists(importrulefile))
            {
                try
                {
                    imf = ImportRulesDefFile.FromFile(importrulefile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error while loading Import-Rule definition file:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                imf = new ImportRulesDefFile();
                imf.FileName = importrulefile;
            }

            // Preview rows are loaded only for JDBC pollers with a non-zero PreviewTop, where a
            // negative value means no limit. A failure only warns, and the editor still opens
            // without fresh preview data.
            if (ruleAction is DataPollerAction action &&
                action.SourceType == DataPollerSourceType.JDBC &&
                action.PreviewTop != 0)
            {
                try
                {
                    LoadDataPollerPreview(action, imf.ImportRules, config);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not load JDBC preview records:\r\n" + ex.Message, "DATA POLLER PREVIEW", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            using (FormList settingsForm = new FormList())
            {
                RepositoryBase repository = null;
                ELOIXConfig ixConfig = null;
                Action parentAction = (Action)ruleAction;
                // The repository comes from the grandparent's RepositoryID, and an ID that cannot
                // be resolved aborts. Without one, the first result of GetELORepositories(true) is
                // used, then the first enabled NGXRepository, and repository may still end up
                // null.
                if (parentAction?.Parent?.Parent != null &&
                    !string.IsNullOrEmpty(parentAction.Parent.Parent.RepositoryID))
                {
                    repository = config.Repositories.GetById(parentAction.Parent.Parent.RepositoryID);
                    if (repository == null)
                    {
                        MessageBox.Show("Invalid repository is assigned to import dir: " + parentAction.Parent.Parent.Alias + "\r\n\r\nPlease fix repository assignment in import dir config", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    repository = config.Repositories
                        .GetELORepositories(true)
                        .FirstOrDefault() as RepositoryBase;
                    if (repository == null)
                    {
                        repository = config.Repositories
                            .OfType<NGXRepository>()
                            .FirstOrDefault(i => i.Enabled);
                    }
                }

                // An IX connection config is built only for a Repository instance; for an
                // NGXRepository or a null repository it stays null.
                Repository eloRepository = repository as Repository;
                if (eloRepository != null)
                {
                    ixConfig = new ELOIXConfig();
                    ixConfig.UserName = eloRepository.UserName;
                    ixConfig.Password = eloRepository.Password;
                    ixConfig.ApplicationID = "Ftp4EloConfig - ImportRule Manager";
                    ixConfig.IndexServerURL = eloRepository.Url;
                    if (!string.IsNullOrEmpty(eloRepository.FolderMaskId))
                        ixConfig.StructureMaskID = eloRepository.FolderMaskId;
                }

                // Both keys are overwritten on every call, null included, so the editor's controls
                // see the values for this action only.
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["Repository"] = repository;
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"] = ixConfig;

                settingsForm.Text = "Manage import rules";
                settingsForm.SaveMode = true;
                settingsForm.ListControlType = typeof(ImportRuleListControl);
                settingsForm.DataSource = imf.ImportRules;
                settingsForm.ContextSelectorValue = ruleAction;
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    imf.Save();
                }
            }
        }
        /// <summary>
        /// Fills each rule's SimulationPropertyBags with rows from the poller's JDBC query. Any
        /// lookup failure is thrown as InvalidOperationException for EditImportRules to report.
        /// </summary>
        private static void LoadDataPollerPreview(DataPollerAction action, IEnumerable<ImportRule> importRules, ServerConfig config)
        {
            DataSource jdbcDataSource = config.DataSources.FirstOrDefault(i => string.Equals(i.Name, action.DataSource, StringComparison.OrdinalIgnoreCase));
            if (jdbcDataSource == null)
                throw new InvalidOperationException("Cannot find JDBC data source " + action.DataSource + ".");

            string query = action.Query;
            if (string.IsNullOrWhiteSpace(query))
            {
                // With no inline query, the query file is found by name without its extension, so
                // a QueryName of "orders.sql" is looked up under "orders". The key must be
                // registered and its file must exist.
                DataQueryManager queryManager = new DataQueryManager(null);
                string queryName = Path.GetFileNameWithoutExtension(action.QueryName ?? string.Empty);
                DataQuery dataQuery = null;
                if (!queryManager.Queries.TryGetValue(queryName, out dataQuery) || !File.Exists(dataQuery.FileName))
                    throw new InvalidOperationException("Cannot find configured data query " + action.QueryName + ".");
                query = File.ReadAllText(dataQuery.FileName);
            }

            // Trailing semicolons are stripped repeatedly so the query can be nested as a
            // subquery. For example, "SELECT 1 ;;" becomes "SELECT 1 ;" and then "SELECT 1".
            query = query.Replace("{DateStart}", action.InitialDateStart ?? string.Empty).Trim();
            while (query.EndsWith(";", StringComparison.Ordinal))
                query = query.Substring(0, query.Length - 1).TrimEnd();

            // The query is wrapped as a derived table aliased PreviewQuery so that PreviewWhere
            // filters on the query's output columns.
            if (!string.IsNullOrWhiteSpace(action.PreviewWhere))
                query = "SELECT * FROM (" + query + ") PreviewQuery WHERE (" + action.PreviewWhere.Trim() + ")";

            // Host settings come from the JDBC URL, and the database name and credentials are then
            // set from the configured data source.
            ISDA.Data.Common.JdbcConnectionString connectionString = new ISDA.Data.Common.JdbcConnectionString(jdbcDataSource.JdbcUrl);
            ISDA.Data.Common.DataSource ds = connectionString.ToDataSource();
            ds.DatabaseName = jdbcDataSource.Database;
            ds.UserName = jdbcDataSource.UserName;
            ds.Password = jdbcDataSource.Password;

            DataTable data;
            using (IDbConnection connection = ISDA.Data.Common.ConnectionBuilder.Build(ds, false))
            {
                data = ReadPreviewRows(connection, query, action.PreviewTop);
            }

            // A negative PreviewTop becomes int.MaxValue, so all rows read are used. The same rows
            // are copied into every rule, replacing any existing bags, and are numbered from 1.
            int count = action.PreviewTop < 0 ? int.MaxValue : action.PreviewTop;
            foreach (ImportRule rule in importRules)
            {
                rule.SimulationPropertyBags.Clear();
                int row = 0;
                foreach (DataRow dataRow in data.Rows)
                {
                    if (row >= count)
                        break;
                    row++;
                    SimulationPropertyBag bag = new SimulationPropertyBag
                    {
                        Name = "JDBC preview #" + row.ToString(),
                        Description = "Data poller preview from " + jdbcDataSource.Name
                    };
                    foreach (DataColumn column in data.Columns)
                    {
                        object value = dataRow[column];
                        // Column CUSTNO becomes property "{CUSTNO}". Null and DBNull become an
                        // empty string, and invariant culture renders 1.5 as "1.5" whatever the UI
                        // culture.
                        SimulationProperty property = new SimulationProperty
                        {
                            Name = "{" + column.ColumnName + "}",
                            Value = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture),
                            Type = GetSimulationPropertyType(column.DataType)
                        };
                        bag.Properties.Add(property);
                    }
                    rule.SimulationPropertyBags.Add(bag);
                }
            }
        }
        /// <summary>
        /// Opens the connection if needed and copies the result set's schema and up to previewTop
        /// rows into a new DataTable.
        /// </summary>
        private static DataTable ReadPreviewRows(IDbConnection connection, string sql, int previewTop)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (IDataReader reader = command.ExecuteReader())
                {
                    DataTable result = new DataTable();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string columnName = reader.GetName(i);
                        // A blank name becomes "Column" plus its 1-based position. A repeated name
                        // gets a numeric suffix from 2: three columns named ID become ID, ID2 and
                        // ID3. A null field type falls back to string.
                        if (string.IsNullOrWhiteSpace(columnName))
                            columnName = "Column" + (i + 1).ToString();
                        string safeColumnName = columnName;
                        int suffix = 2;
                        while (result.Columns.Contains(safeColumnName))
                            safeColumnName = columnName + suffix++;
                        result.Columns.Add(safeColumnName, reader.GetFieldType(i) ?? typeof(string));
                    }

                    int rows = 0;
                    // The limit is tested before Read, so no extra row is consumed. A negative
                    // previewTop reads every row, and zero reads none.
                    while ((previewTop < 0 || rows < previewTop) && reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        result.Rows.Add(values);
                        rows++;
                    }
                    return result;
                }
            }
        }
        /// <summary>
        /// Nullable types are unwrapped first. Byte, short, int and long map to Integer; every
        /// other type, such as bool or Guid, maps to String.
        /// </summary>
        private static SimulationPropertyType GetSimulationPropertyType(Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(DateTime))
                return SimulationPropertyType.DateTime;
            if (target == typeof(decimal))
                return SimulationPropertyType.Decimal;
            if (target == typeof(double))
                return SimulationPropertyType.Double;
            if (target == typeof(float))
                return SimulationPropertyType.Float;
            if (target == typeof(byte) || target == typeof(short) || target == typeof(int) || target == typeof(long))
                return SimulationPropertyType.Integer;
            return SimulationPropertyType.String;
        }
        /// <summary>
        /// Hosts a MultilineImportRuleControl for the action in a modal dialog. The dialog result
        /// is not acted on here.
        /// </summary>
        public static void SelectImportRulesMulti(this IImportRuleAction ruleAction)
        {
            using (MultilineImportRuleControl iruleCtrl = new MultilineImportRuleControl(ruleAction))
            {
                using (ModalDialog dlg = new ModalDialog())
                {
                    ServerConfig config = ServerConfig.GetInstance();
                    dlg.MainControl = iruleCtrl;
                    dlg.Text = "Manage import rules";
                    dlg.TextGroupControl = dlg.Text;
                    dlg.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Returns the chosen file relative to the config directory, or null if it lies outside it.
        /// On cancel it returns the resolved path it started from. An existing directory becomes
        /// the initial folder; otherwise the path is split into folder and file name.
        /// </summary>
        public static string SelectImportRulesFile (this IImportRuleAction ruleAction)
        {
            ServerConfig config = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string configdir = Path.GetDirectoryName(config.FileName);
            string importrulefile = ruleAction.ImportRulesFile;
            if (!Path.IsPathRooted(importrulefile))
                importrulefile = Path.Combine(configdir, importrulefile);
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (Directory.Exists(importrulefile))
                    ofd.InitialDirectory = importrulefile;
                else
                {
                    ofd.InitialDirectory = Path.GetDirectoryName(importrulefile);
                    ofd.FileName = Path.GetFileName(importrulefile);
                }
                ofd.Filter = "Rule definition files (importrules*.xml)|importrules*.xml";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    importrulefile = ofd.FileName;
                    // The prefix match ignores case, and the +1 skips the separator. With config
                    // dir C:\cfg, C:\cfg\rules\importrules.xml becomes "rules\importrules.xml".
                    if (importrulefile.StartsWith(configdir, true, null))
                        importrulefile = importrulefile.Substring(configdir.Length+1);
                    else
                        importrulefile = null;
                }
            }
            return importrulefile;
        }
        /// <summary>
        /// Like SelectImportRulesFile, but it writes the result into ImportRulesFile and only on
        /// OK. An empty setting resolves to the config directory itself, which then opens as the
        /// initial folder.
        /// </summary>
        public static void SelectImportRules(this IImportRuleAction ruleAction)
        {
            ServerConfig config = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string configdir = Path.GetDirectoryName(config.FileName);
            string importrulefile = ruleAction.ImportRulesFile ?? string.Empty;
            if (!Path.IsPathRooted(importrulefile))
                importrulefile = Path.Combine(configdir, importrulefile);
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (Directory.Exists(importrulefile))
                    ofd.InitialDirectory = importrulefile;
                else
                {
                    ofd.InitialDirectory = Path.GetDirectoryName(importrulefile);
                    ofd.FileName = Path.GetFileName(importrulefile);
                }
                ofd.Filter = "Rule definition files (importrules*.xml)|importrules*.xml";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    importrulefile = ofd.FileName;
                    // A file outside the config directory is stored as its absolute path instead
                    // of being rejected.
                    if (importrulefile.StartsWith(configdir, true, null))
                        importrulefile = importrulefile.Substring(configdir.Length + 1);
                    ruleAction.ImportRulesFile = importrulefile;
                }
            }
        }

    }
}
