using System.Data;
using System.Windows.Forms;

namespace Cymevio.Database.Logic.Win.UI
{
    /// <summary>
    /// Shows a table's columns as the provider describes them.
    /// </summary>
    public class ColumnInfoForm : TableDialog
    {
        private readonly DataGridView grid;

        public ColumnInfoForm(string tableName) : base("Columns of " + tableName, false)
        {
            grid = AddGrid(true);
        }

        public void PopulateData(DataTable table)
        {
            grid.DataSource = table;
        }
    }
}
