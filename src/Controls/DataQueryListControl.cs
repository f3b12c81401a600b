/*
 * A read-only grid that lists data queries by name, path and file, sorted case-insensitively by
 * name. Double-clicking a row opens a modal expression editor with that query's file loaded. The
 * editor also receives connection details built from every data source in the server
 * configuration. Each load and each editor opening creates its own DataQueryManager.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ISDA.Data.Common;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Parsers.Expressions.UI;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class DataQueryListControl : XtraUserControl, IDataSourceControl
    {
        private readonly GridControl grid;
        private readonly GridView view;

        public DataQueryListControl()
        {
            grid = new GridControl() { Dock = DockStyle.Fill };
            view = new GridView(grid);
            grid.MainView = view;
            grid.ViewCollection.Add(view);

            Controls.Add(grid);
            view.OptionsBehavior.Editable = false;
            view.OptionsView.ShowGroupPanel = false;
            view.Columns.AddVisible("Name", "Name");
            view.Columns.AddVisible("SubPath", "Path");
            view.Columns.AddVisible("FileName", "File");
            // GetFocusedRow cast with "as" yields null when no row is focused. The editor then
            // opens without loading a query file.
            view.DoubleClick += (sender, args) => OpenDesigner(view.GetFocusedRow() as DataQuery);
            
            RefreshQueries();
        }

        /// <summary>
        /// The setter ignores the assigned value and only reloads the query list.
        /// </summary>
        public object DataSource { get => grid.DataSource; set => RefreshQueries(); }

        public void RefreshQueries()
        {
            // Ordinal case-insensitive ordering puts "alpha", "Beta", "gamma" in that order. The
            // array is a snapshot, so later changes to the queries appear only after another call.
            grid.DataSource = new DataQueryManager(null).Queries.Values.OrderBy(q => q.Name, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        private static void OpenDesigner(DataQuery selectedQuery)
        {
            DataQueryManager dqm = new DataQueryManager(null);
            DataSourceList dsList = new DataSourceList();
            
            // The JDBC URL supplies the base connection. Database, user name and password are then
            // overwritten with the configured values.
            foreach (DataSource src in ServerConfig.GetInstance().DataSources)
            {
                JdbcConnectionString jdbcString = new JdbcConnectionString(src.JdbcUrl);
                ISDA.Data.Common.DataSource dataSource = jdbcString.ToDataSource();
                dataSource.DatabaseName = src.Database;
                dataSource.UserName = src.UserName;
                dataSource.Password = src.Password;
                dsList.Add(dataSource);
            }

            // ShowDialog blocks until the editor closes. The using block then disposes the dialog.
            using (Forms.FormExpressionEditor designer = new Forms.FormExpressionEditor(Belveza.Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.SourceCode, true))
            {
                designer.DataSourceList = dsList;
                designer.ExpressionDir = dqm.QueriesPath;
                designer.PropertyBagsDir = Ftp4EloGlobals.PropertyBagsPath;

                if (selectedQuery != default) designer.OpenQueryFile(selectedQuery.FileName);

                designer.ShowDialog();
            }
        }

    }
}
