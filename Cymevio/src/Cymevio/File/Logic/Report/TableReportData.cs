using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.File.Logic.Report
{
    /// <summary>
    /// A table's columns; the hint is the table's name.
    /// </summary>
    public class TableReportData : ReportData
    {
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hint)
        {
            DataTable columns = provider.GetTableColumnInfo((string)hint);
            columns.TableName = "Columns of " + hint;
            return columns.DataSet;
        }
    }
}
