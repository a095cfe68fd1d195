using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using DevComponents.AdvTree;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Rows as tree nodes, read only: a node for each row, numbered and named by its first value, with a
    /// child node for each column's value. The message it is given names the table that it pages through.
    /// </summary>
    public class TreeAdvancedDataView : PagedDataView
    {
        private readonly AdvTree tree = new AdvTree { Name = "tree", Dock = DockStyle.Fill };

        /// <summary>
        /// The page size is that of the first page shown. The free-edition gate stands before the view,
        /// which leaves trialExpired unread.
        /// </summary>
        public TreeAdvancedDataView(DatabaseProvider provider, IFrameworkServiceProvider ifsp, bool supportsPaging, bool trialExpired)
            : base(provider, ifsp, supportsPaging, 0)
        {
            Controls.Add(tree);
            tree.BringToFront();
        }

        protected override string TableName
        {
            get { return message; }
        }

        protected override void ShowData(DataTable table)
        {
            int first = (page - 1) * pageSize;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (DataRow row in table.Rows)
            {
                Node node = new Node { Text = ++first + ": " + (table.Columns.Count > 0 ? row[0] : "") };
                foreach (DataColumn column in table.Columns)
                    node.Nodes.Add(new Node { Text = column.ColumnName + " = " + row[column] });
                tree.Nodes.Add(node);
            }
            tree.EndUpdate();
        }
    }
}
