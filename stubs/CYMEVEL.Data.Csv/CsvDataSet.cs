// Stand-in for CYMEVEL.Data.Csv.CsvDataSet (an outside library that cannot be had): reads CSV files
// into a DataSet through the CsvHelper package. Only what the property-bag import of
// Forms/FormRibbon.cs uses is here: the constructor and the DataSet itself.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;

namespace CYMEVEL.Data.Csv
{
    /// <summary>
    /// A DataSet with one table per CSV file, in the order the files are given, so Tables[0] is the
    /// first file. A table is named after its file (without extension, made unique), its columns
    /// after the header line and hold the values as text. The delimiter (comma, semicolon, tab ...)
    /// is detected per file; a byte order mark chooses the encoding, UTF-8 otherwise.
    /// With a merge column, every other table that has that column becomes a child of the first
    /// table through a DataRelation on it, so a row of the first table reaches the matching rows
    /// of the other files with GetChildRows.
    /// </summary>
    public class CsvDataSet : DataSet
    {
        private readonly string m_mergeColumn;
        private readonly bool m_hasHeaderRecord;

        /// <param name="fileNames">The CSV files, one table each.</param>
        /// <param name="mergeColumn">The column that links the rows of the other files to the first file's rows; null for none.</param>
        /// <param name="hasHeaderRecord">True when the first line of each file names the columns; otherwise they are named Column1, Column2 ...</param>
        public CsvDataSet(string[] fileNames, string mergeColumn, bool hasHeaderRecord)
        {
            if (fileNames == null || fileNames.Length == 0)
                throw new ArgumentException("No CSV file given.", nameof(fileNames));

            m_mergeColumn = mergeColumn;
            m_hasHeaderRecord = hasHeaderRecord;

            foreach (string fileName in fileNames)
            {
                this.Tables.Add(ReadFile(fileName, GetTableName(fileName)));
            }

            if (!String.IsNullOrEmpty(m_mergeColumn))
                this.AddMergeRelations();
        }

        #region Private methods

        private DataTable ReadFile(string fileName, string tableName)
        {
            CsvConfiguration configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = m_hasHeaderRecord,
                DetectDelimiter = true,
                MissingFieldFound = null,
                BadDataFound = null,
                TrimOptions = TrimOptions.Trim
            };

            DataTable table = new DataTable(tableName);
            using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8, true))
            using (CsvReader csv = new CsvReader(reader, configuration))
            {
                if (m_hasHeaderRecord)
                {
                    if (!csv.Read())
                        return table;
                    csv.ReadHeader();
                    foreach (string header in csv.HeaderRecord)
                        AddColumn(table, header);
                }

                while (csv.Read())
                {
                    string[] fields = csv.Parser.Record;
                    while (table.Columns.Count < fields.Length)
                        AddColumn(table, "Column" + (table.Columns.Count + 1));

                    DataRow row = table.NewRow();
                    for (int i = 0; i < fields.Length; i++)
                        row[i] = fields[i];
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        private static void AddColumn(DataTable table, string name)
        {
            if (String.IsNullOrWhiteSpace(name))
                name = "Column" + (table.Columns.Count + 1);

            string unique = name;
            for (int i = 2; table.Columns.Contains(unique); i++)
                unique = name + "_" + i;
            table.Columns.Add(unique, typeof(string));
        }

        private string GetTableName(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            string unique = name;
            for (int i = 2; this.Tables.Contains(unique); i++)
                unique = name + "_" + i;
            return unique;
        }

        private void AddMergeRelations()
        {
            DataTable first = this.Tables[0];
            if (!first.Columns.Contains(m_mergeColumn))
                return;

            for (int i = 1; i < this.Tables.Count; i++)
            {
                DataTable other = this.Tables[i];
                if (!other.Columns.Contains(m_mergeColumn))
                    continue;

                this.Relations.Add(first.TableName + "_" + other.TableName,
                    first.Columns[m_mergeColumn], other.Columns[m_mergeColumn], false);
            }
        }

        #endregion
    }
}
