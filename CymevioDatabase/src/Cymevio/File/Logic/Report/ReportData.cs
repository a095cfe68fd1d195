using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.File.Logic.Report
{
    /// <summary>
    /// A report on a database object: the data it shows is read from the connected database.
    /// </summary>
    public abstract class ReportData
    {
        public bool IsKeyValueReport { get; set; }

        public abstract DataSet GetReportDataSet(DatabaseProvider provider, object hint);
    }
}
