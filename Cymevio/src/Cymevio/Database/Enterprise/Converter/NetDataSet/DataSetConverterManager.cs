using System;
using System.Data;
using System.Linq;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Converter.NetDataSet
{
    /// <summary>
    /// Turns the data a provider read into a DataSet of text columns ready to be shown in a report.
    /// </summary>
    public class DataSetConverterManager
    {
        /// <summary>
        /// A copy of ds whose values are text: NULL becomes empty and binary data its size.
        /// </summary>
        public DataSet ConvertDataSet(DatabaseProvider provider, DataSet ds)
        {
            DataSet result = new DataSet(ds.DataSetName);
            foreach (DataTable table in ds.Tables)
            {
                DataTable copy = result.Tables.Add(table.TableName);
                foreach (DataColumn column in table.Columns)
                    copy.Columns.Add(column.ColumnName);
                foreach (DataRow row in table.Rows)
                    copy.Rows.Add(row.ItemArray.Select(v => v is byte[] bytes ? "<" + bytes.Length + " bytes>" : Convert.ToString(v)).ToArray());
            }
            return result;
        }
    }
}
