using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// A table's rows in a grid, numberOfRows to a page. With dataEdit the rows can be changed, added
    /// and deleted, and Save writes the changes back to the table.
    /// </summary>
    public class DefaultDataView : PagedDataView
    {
        protected DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill };
        private readonly ButtonItem btnSave = new ButtonItem { Name = "btnSave", Text = "Save" };
        private readonly DbBaseData dbdata;
        private DataTable table;

        public DefaultDataView(IApplicationService iapp, DatabaseProvider provider, DockContainerItem docItem, IFrameworkServiceProvider ifsp,
            bool supportsPaging, int numberOfRows, DbBaseData dbdata, List<DbBaseData> items)
            : base(provider, ifsp, supportsPaging, numberOfRows)
        {
            this.dbdata = dbdata;
            btnSave.Click += (s, e) => SaveData();
            bar.Items.Insert(0, btnSave);
            Controls.Add(grid);
            grid.BringToFront();
        }

        /// <summary>
        /// The id of the select that read the rows.
        /// </summary>
        public Guid DataAdapterId { get; set; }

        protected override string TableName
        {
            get { return dbdata?.Name; }
        }

        protected override void ShowData(DataTable table)
        {
            this.table = table;
            bool edit = dataEdit && TableName != null;
            btnSave.Visible = edit;
            grid.ReadOnly = !edit;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = edit;
            grid.DataSource = table;
        }

        /// <summary>
        /// Writes each changed row with a parameterized statement. A row is found by the old values of
        /// the table's primary key, or of all its columns when the table has none.
        /// </summary>
        private void SaveData()
        {
            grid.EndEdit();
            BindingContext[table].EndCurrentEdit();
            try
            {
                TableData tableData = new TableData { Name = TableName };
                provider.LoadTableData(tableData);
                List<string> columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                List<string> keys = tableData.Columns.Items.Where(c => c.IsPrimaryKey).Select(c => c.Name).ToList();
                if (keys.Count == 0)
                    keys = columns;
                string name = provider.QuoteName(TableName);
                foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Unchanged).ToList())
                {
                    List<object> values = new List<object>();
                    string sql;
                    if (row.RowState == DataRowState.Added)
                        sql = "INSERT INTO " + name + " (" + string.Join(", ", columns.Select(provider.QuoteName)) + ") VALUES ("
                            + string.Join(", ", columns.Select(c => Value(values, row[c]))) + ")";
                    else if (row.RowState == DataRowState.Deleted)
                        sql = "DELETE FROM " + name + Where(row, keys, values);
                    else
                        sql = "UPDATE " + name + " SET "
                            + string.Join(", ", columns.Select(c => provider.QuoteName(c) + " = " + Value(values, row[c])))
                            + Where(row, keys, values);
                    provider.ExecuteNonQuery(sql, values.ToArray());
                    row.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Adds the value to the parameter values; gives its name.
        /// </summary>
        private static string Value(List<object> values, object value)
        {
            values.Add(value);
            return "@p" + (values.Count - 1);
        }

        private string Where(DataRow row, List<string> keys, List<object> values)
        {
            return " WHERE " + string.Join(" AND ", keys.Select(k =>
            {
                object old = row[k, DataRowVersion.Original];
                return provider.QuoteName(k) + (old is DBNull ? " IS NULL" : " = " + Value(values, old));
            }));
        }
    }
}
