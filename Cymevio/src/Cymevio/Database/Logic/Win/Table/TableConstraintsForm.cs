using System.Data;
using System.Windows.Forms;

namespace Cymevio.Database.Logic.Win.Table
{
    /// <summary>
    /// Shows a table's constraints as the provider lists them.
    /// </summary>
    public class TableConstraintsForm : TableDialog
    {
        private readonly DataGridView grid;

        public TableConstraintsForm() : base("Constraints", false)
        {
            grid = AddGrid(true);
        }

        public void SetData(DataTable table)
        {
            grid.DataSource = table;
        }
    }
}
