// Stand-in for the import service's JDBC tester (belveza-jdbc-tester.jar, main class
// belvezajdbctester.Main), as the configuration program's JDBCHelper starts it:
//   --jdbcurl URL --jdbcuser USER --jdbcpass PASSWORD --drivername CLASS [--database NAME]
// It connects through JDBC (the drivers are the jars beside it on the class path) and writes the
// database's tables with their columns and the SQL type names the driver knows to standard output
// as the XML that JDBCHelper reads (Belveza.Ftp4Elo.Configuration.DatabaseSchema.Schema):
//   <Schema><Tables><Table Name=".."><Column Name=".." Type=".."/></Table></Tables>
//   <SQLTypes><SQLType>VARCHAR</SQLType></SQLTypes></Schema>
// Exit code 0 on success; 1000 when the driver class is missing; 1 with the error on standard
// error when the connection fails.
package belvezajdbctester;

import java.sql.Connection;
import java.sql.DatabaseMetaData;
import java.sql.DriverManager;
import java.sql.ResultSet;
import java.sql.SQLException;
import java.util.HashMap;
import java.util.Map;

public final class Main
{
    public static void main(String[] args)
    {
        Map<String, String> options = new HashMap<>();
        for (int n = 0; n + 1 < args.length; n += 2)
            options.put(args[n], args[n + 1]);

        String url = options.getOrDefault("--jdbcurl", "");
        String driver = options.getOrDefault("--drivername", "");
        String database = options.get("--database");
        // A URL that names no database (nothing after the host) connects to the one given apart.
        if (database != null && !database.isEmpty() && url.matches("jdbc:(postgresql|mysql|mariadb)://[^/]*/?"))
            url = url.replaceFirst("/?$", "/") + database;

        try
        {
            if (!driver.isEmpty())
                Class.forName(driver);
        }
        catch (ClassNotFoundException e)
        {
            System.err.println("JDBC driver class not found: " + driver);
            System.exit(1000);
        }

        try (Connection connection = DriverManager.getConnection(url, options.getOrDefault("--jdbcuser", ""), options.getOrDefault("--jdbcpass", "")))
        {
            // Where the URL names another database, the one given apart is the catalog to read (MySQL/MariaDB).
            if (database != null && !database.isEmpty() && !database.equals(connection.getCatalog()))
                connection.setCatalog(database);

            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Schema>\n  <Tables>\n");
            DatabaseMetaData meta = connection.getMetaData();
            String catalog = connection.getCatalog();
            String schema = null;
            try
            {
                schema = connection.getSchema();
            }
            catch (SQLException | AbstractMethodError e)
            {
                // Drivers without schemas read the catalog's tables.
            }
            try (ResultSet tables = meta.getTables(catalog, schema, "%", new String[] { "TABLE", "VIEW" }))
            {
                while (tables.next())
                {
                    String table = tables.getString("TABLE_NAME");
                    xml.append("    <Table Name=\"").append(escape(table)).append("\">\n");
                    try (ResultSet columns = meta.getColumns(catalog, tables.getString("TABLE_SCHEM"), table, "%"))
                    {
                        while (columns.next())
                        {
                            xml.append("      <Column Name=\"").append(escape(columns.getString("COLUMN_NAME")))
                                .append("\" Type=\"").append(escape(columns.getString("TYPE_NAME"))).append("\" />\n");
                        }
                    }
                    xml.append("    </Table>\n");
                }
            }
            xml.append("  </Tables>\n  <SQLTypes>\n");
            try (ResultSet types = meta.getTypeInfo())
            {
                while (types.next())
                    xml.append("    <SQLType>").append(escape(types.getString("TYPE_NAME"))).append("</SQLType>\n");
            }
            xml.append("  </SQLTypes>\n</Schema>\n");
            System.out.print(xml);
            System.out.flush();
        }
        catch (SQLException e)
        {
            System.err.println(e.getMessage());
            System.exit(1);
        }
    }

    private static String escape(String value)
    {
        if (value == null)
            return "";
        return value.replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;").replace("\"", "&quot;");
    }
}
