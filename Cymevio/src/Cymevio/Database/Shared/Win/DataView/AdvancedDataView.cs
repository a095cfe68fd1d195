/*
 * Adds a record panel on the right to the editable grid view. Whenever the grid's current cell
 * moves, the panel is refilled with one column-and-value line per column of the current row. The
 * constructor also applies the visualizer settings and the bar style to controls the base classes
 * created.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Database.Main.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// The grid of DefaultDataView drawn with the view settings and the program's style, pagingCount rows
    /// to a page, beside a panel (dockWidth wide) that lists the current row's values by column.
    /// </summary>
    public class AdvancedDataView : DefaultDataView
    {
        private readonly ListView record = new ListView { Name = "record", Dock = DockStyle.Right, View = View.Details, FullRowSelect = true };

        public AdvancedDataView(IApplicationService iapp, DatabaseProvider provider, DockContainerItem docItem, IFrameworkServiceProvider ifsp,
            VisSettings settings, int pagingCount, eDotNetBarStyle style, bool supportsPaging, int dockWidth, DbBaseData dbdata,
            List<DbBaseData> items)
            : base(iapp, provider, docItem, ifsp, supportsPaging, pagingCount, dbdata, items)
        {
            // The bar and the grid come from the base classes.
            bar.Style = style;
            if (settings.AlternateRows)
                grid.AlternatingRowsDefaultCellStyle.BackColor = Color.AliceBlue;
            grid.CellBorderStyle = settings.GridLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
            record.Width = dockWidth;
            record.Columns.Add("Column", 100);
            record.Columns.Add("Value", 200);
            // The panel follows the grid's current row, not the selection.
            grid.CurrentCellChanged += (s, e) => ShowRecord();
            Controls.Add(record);
            // These calls leave the order grid, record, bar. The bar docks first across the top,
            // the panel then takes the right edge below it, and the grid fills what remains.
            record.BringToFront();
            grid.BringToFront();
        }

        private void ShowRecord()
        {
            record.Items.Clear();
            // With no current row, or one without a DataRowView behind it, the panel is left
            // empty.
            if (!(grid.CurrentRow?.DataBoundItem is DataRowView row))
                return;
            // Values go through ToString, so a DBNull shows as an empty string.
            foreach (DataColumn column in row.Row.Table.Columns)
                record.Items.Add(new ListViewItem(new[] { column.ColumnName, row[column.ColumnName].ToString() }));
        }
    }
}
