/*
 * Builds a query in a form: picking a table loads its columns, and any change in the column
 * selection rewrites the query in the text box. The query is select, followed by the picked
 * columns quoted by the provider, or "*" when none is picked, then FROM and the quoted table name.
 * The text can still be edited by hand before OK copies it to the clipboard.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Shared.Win.QueryBuilder.Dialogs
{
    /// <summary>
    /// Builds a SELECT from a table of the current database and the columns picked (all when none
    /// is); OK puts the query on the clipboard, ready to paste into the editor.
    /// </summary>
    public class QueryBuilderForm2 : Form
    {
        private readonly DatabaseProvider provider;
        /// <summary>
        /// The text the query begins with; with "SELECT " and no column picked, table t gives
        /// "SELECT * FROM " followed by the quoted t.
        /// </summary>
        private readonly string select;
        private readonly ListBox tables = new ListBox { Dock = DockStyle.Left, Width = 180, DisplayMember = "Name" };
        private readonly ListBox columns = new ListBox
        {
            Dock = DockStyle.Left,
            Width = 180,
            DisplayMember = "Name",
            SelectionMode = SelectionMode.MultiExtended
        };
        private readonly TextBox query = new TextBox
        {
            Dock = DockStyle.Fill,
            Multiline = true,
            ScrollBars = ScrollBars.Both,
            Font = new Font(FontFamily.GenericMonospace, 10f)
        };

        public QueryBuilderForm2(IFrameworkServiceProvider ifsp, DatabaseProvider provider, string select)
        {
            this.provider = provider;
            this.select = select;
            Text = "Query Builder";
            ClientSize = new Size(720, 400);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // Docking takes the controls from last to first: the buttons take the bottom, the
            // table list the left edge, the column list the space to its right, and the query
            // fills the rest.
            Controls.AddRange(new Control[] { query, columns, tables, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
            // The copy runs before the dialog closes with OK; an empty query leaves the clipboard
            // as it was.
            ok.Click += (s, e) =>
            {
                if (query.Text.Length > 0)
                    Clipboard.SetText(query.Text);
            };
            tables.SelectedIndexChanged += (s, e) => ShowColumns();
            columns.SelectedIndexChanged += (s, e) => BuildQuery();
            // The table list is loaded before the tables are read from the current database.
            provider.LoadTableList(false);
            tables.Items.AddRange(provider.Server.CurrentDatabase.Tables.ToArray());
        }

        private void ShowColumns()
        {
            TableData table = (TableData)tables.SelectedItem;
            // The table's columns are loaded before they are read. Refilling the list clears the
            // column selection, so the query goes back to "*".
            provider.LoadTableData(table);
            columns.Items.Clear();
            columns.Items.AddRange(table.Columns.Items.ToArray());
            BuildQuery();
        }

        private void BuildQuery()
        {
            TableData table = (TableData)tables.SelectedItem;
            // For example, with Id and Name selected the list is both names, each quoted by the
            // provider and joined with ", ".
            string list = columns.SelectedItems.Count == 0
                ? "*"
                : string.Join(", ", columns.SelectedItems.Cast<ColumnData>().Select(c => provider.QuoteName(c.Name)));
            query.Text = select + list + " FROM " + provider.QuoteName(table.Name);
        }
    }
}
