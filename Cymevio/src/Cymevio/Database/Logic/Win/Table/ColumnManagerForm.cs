/*
 * Manages one table's columns through a dialog. Init must run before any button is used, because
 * the buttons' actions and Reload work on the table it stores. Each button hands Change a delegate
 * that calls the table manager. Change then reloads the table and rebinds the grid to the
 * provider's column listing, so the grid shows the columns as they stand after the call, whether
 * or not it succeeded.
 */
using System;
using System.Windows.Forms;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win.Table
{
    /// <summary>
    /// Lists a table's columns and adds a column, or drops or renames the selected one, at once.
    /// </summary>
    public class ColumnManagerForm : TableDialog
    {
        private readonly DatabaseProvider provider;
        private readonly TextBox txtName;
        private readonly TextBox txtType;
        private readonly CheckBox chkNotNull;
        private readonly DataGridView grid;
        private TableData table;

        public ColumnManagerForm(DatabaseProvider provider, IMessageService ims, TableManager tableManager) : base("Columns", false)
        {
            this.provider = provider;
            txtName = AddField("Column", "txtName");
            txtType = AddField("Type", "txtType");
            chkNotNull = AddCheck("Not null", "chkNotNull", false);
            grid = AddGrid(true);
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Drops the column named in the selected row, ignoring the text fields.
            AddButton("Drop", () => Change(name => tableManager.DropColumn(table, name)));
            // The old name comes from the selected grid row and the new one from the Column field.
            AddButton("Rename", () => Change(name => tableManager.RenameColumn(table, name, txtName.Text)));
            // Add ignores the selected name, but because it goes through Change it still runs only
            // while a row is selected.
            AddButton("Add", () => Change(name => tableManager.AddColumn(table,
                new ColumnData { Name = txtName.Text, ColumnTypeName = txtType.Text, NotNull = chkNotNull.Checked })));
        }

        public void Init(TableData tableData)
        {
            table = tableData;
            Text = "Columns of " + table.Name;
            Reload();
        }

        /// <summary>
        /// Runs the change with the selected column's name, then shows the columns again.
        /// </summary>
        private void Change(Func<string, bool> change)
        {
            if (grid.CurrentRow == null)
                return;
            // The first cell is taken as the column name. The bool result is not checked, so a
            // refused change shows only as an unchanged grid after Reload.
            change(grid.CurrentRow.Cells[0].Value.ToString());
            Reload();
        }

        private void Reload()
        {
            provider.LoadTableData(table);
            grid.DataSource = provider.GetTableColumnInfo(table.Name);
        }
    }
}
