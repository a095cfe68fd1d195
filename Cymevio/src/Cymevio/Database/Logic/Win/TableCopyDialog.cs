/*
 * Asks for the copy's name, prefilled as the source name plus "_copy", and whether the rows come
 * along. On OK the base dialog calls Apply, which hands both to the table manager, and the dialog
 * closes only when the copy succeeds.
 */
using System.Windows.Forms;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win
{
    /// <summary>
    /// Copies a table, its columns loaded, under a new name, with or without its rows.
    /// </summary>
    public class TableCopyDialog : TableDialog
    {
        private readonly TableData table;
        private readonly TableManager tableManager;
        private readonly TextBox txtName;
        private readonly CheckBox chkData;

        public TableCopyDialog(TableData table, TableManager tableManager, IMessageService ims) : base("Copy table " + table.Name, true)
        {
            this.table = table;
            this.tableManager = tableManager;
            txtName = AddField("New name", "txtName");
            txtName.Text = table.Name + "_copy";
            chkData = AddCheck("Copy the rows", "chkData", true);
            // Shorter than the base size, since this dialog adds no grid.
            Height = 150;
        }

        protected override bool Apply()
        {
            return tableManager.CopyTable(table, txtName.Text, chkData.Checked);
        }
    }
}
