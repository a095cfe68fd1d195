using Cymevio.Database.Provider;

namespace Cymevio.File.Logic.Report
{
    /// <summary>
    /// Picks the report for a kind of database object.
    /// </summary>
    public static class ReportFactory
    {
        /// <summary>
        /// name is a tree node type's name: a Table gets its columns, a Database or its Tables folder
        /// the table list; any other gets no report (null).
        /// </summary>
        public static ReportData GetReport(ProviderType providerType, string name)
        {
            switch (name)
            {
                case "Table":
                    return new TableReportData();
                case "Database":
                case "Tables":
                    return new TablesReportData();
            }
            return null;
        }
    }
}
