/*
 * Builds a one-table DataSet listing the current database's tables, one row per table with its
 * name, row count and data size. The table title carries the database's name.
 */
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.File.Logic.Report
{
    /// <summary>
    /// The current database's tables with their row counts and sizes, read afresh.
    /// </summary>
    public class TablesReportData : ReportData
    {
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hint)
        {
            // Passing true asks for a fresh load, so the counts and sizes match the database now.
            provider.LoadTableList(true);
            DataSet ds = new DataSet();
            DataTable tables = ds.Tables.Add("Tables of " + provider.Server.CurrentDatabase.Name);
            // Columns added by name alone are string columns, so the counts and sizes are stored
            // as text.
            tables.Columns.Add("Table");
            tables.Columns.Add("Rows");
            tables.Columns.Add("Size");
            foreach (TableData table in provider.Server.CurrentDatabase.Tables)
                tables.Rows.Add(table.Name, table.Count, table.DataSize);
            return ds;
        }
    }
}
