using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win
{
    /// <summary>
    /// Creates a table from its name and columns (name, type, not null, primary key), or, after
    /// EditTable, renames it and renames, drops and adds its columns.
    /// </summary>
    public class TableSetupForm : TableDialog
    {
        public delegate void AddTable(TableData tableData);

        public delegate void AlterTable(string tableName);

        public event AddTable OnAddTable;

        /// <summary>
        /// Raised with the new name when the edited table is renamed.
        /// </summary>
        public event AlterTable OnAlterTable;

        /// <summary>
        /// The edited table as it is now, or the table created.
        /// </summary>
        public TableData currentTableData;

        private readonly string title;
        private readonly DatabaseProvider provider;
        private readonly TableManager tableManager;
        private readonly TextBox txtName;
        private readonly DataGridView grid;

        /// <summary>
        /// The title's {0} is the table's name.
        /// </summary>
        public TableSetupForm(string title, IMessageService ims, DatabaseProvider provider) : base(string.Format(title, ""), true)
        {
            this.title = title;
            this.provider = provider;
            tableManager = new TableManager(provider, ims);
            txtName = AddField("Table name", "txtName");
            grid = AddGrid(false);
            grid.Columns.Add("ColumnName", "Column");
            grid.Columns.Add("Type", "Type");
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "NotNull", HeaderText = "Not null" });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "PrimaryKey", HeaderText = "Primary key" });
        }

        /// <summary>
        /// Shows the table, its columns loaded, for changing. Its columns keep their type, not null
        /// and key; the columns added get a type and not null.
        /// </summary>
        public void EditTable(TableData tableData)
        {
            currentTableData = tableData;
            Text = string.Format(title, tableData.Name);
            txtName.Text = tableData.Name;
            grid.Columns["PrimaryKey"].ReadOnly = true;
            ShowColumns();
        }

        protected override bool Apply()
        {
            grid.EndEdit();
            List<DataGridViewRow> rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            return currentTableData == null ? Create(rows) : Alter(rows);
        }

        private void ShowColumns()
        {
            grid.Rows.Clear();
            foreach (ColumnData column in currentTableData.Columns.Items)
            {
                DataGridViewRow row = grid.Rows[grid.Rows.Add(column.Name, column.ColumnTypeName, column.NotNull, column.IsPrimaryKey)];
                row.Tag = column;
                row.Cells[1].ReadOnly = row.Cells[2].ReadOnly = true;
            }
        }

        private bool Create(List<DataGridViewRow> rows)
        {
            TableData table = new TableData { Name = txtName.Text };
            table.Columns.Items = rows.Select(Column).ToList();
            if (!tableManager.CreateTable(table))
                return false;
            provider.UpdateTableInfo(table);
            currentTableData = table;
            OnAddTable?.Invoke(table);
            return true;
        }

        /// <summary>
        /// Drops, renames and adds columns, then renames the table; after a refusal the dialog shows
        /// the table as it is.
        /// </summary>
        private bool Alter(List<DataGridViewRow> rows)
        {
            TableData table = currentTableData;
            bool done = table.Columns.Items.Where(c => !rows.Any(r => r.Tag == c)).All(c => tableManager.DropColumn(table, c.Name))
                && rows.All(r =>
                {
                    ColumnData column = Column(r), old = r.Tag as ColumnData;
                    return old == null ? tableManager.AddColumn(table, column)
                        : old.Name == column.Name || tableManager.RenameColumn(table, old.Name, column.Name);
                });
            if (done && txtName.Text != table.Name && (done = tableManager.RenameTable(table, txtName.Text)))
            {
                table.Name = txtName.Text;
                OnAlterTable?.Invoke(table.Name);
            }
            provider.LoadTableData(table);
            if (!done)
                ShowColumns();
            return done;
        }

        private static ColumnData Column(DataGridViewRow row)
        {
            return new ColumnData { Name = Convert.ToString(row.Cells[0].Value), ColumnTypeName = Convert.ToString(row.Cells[1].Value),
                NotNull = true.Equals(row.Cells[2].Value), IsPrimaryKey = true.Equals(row.Cells[3].Value) };
        }
    }
}
