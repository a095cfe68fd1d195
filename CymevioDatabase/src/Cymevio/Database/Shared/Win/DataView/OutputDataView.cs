/*
 * Shows one statement's result: a read-only grid of the rows under a label with the message.
 * PopulateData replaces both at once, and the grid shows whatever table it was last given.
 */
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// The rows one statement returned, under the statement's text.
    /// </summary>
    public class OutputDataView : UserControl
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false
        };
        private readonly Label message = new Label { Dock = DockStyle.Top, AutoEllipsis = true };

        public OutputDataView()
        {
            Controls.Add(grid);
            // The label is added after the grid so that docking places it first along the top; the
            // grid, docked to Fill, then takes only the space left below it.
            Controls.Add(message);
        }

        public void InitControl(IFrameworkServiceProvider serviceProvider)
        {
        }

        public void PopulateData(DataTable dt, string msg, DatabaseProvider provider)
        {
            message.Text = msg;
            grid.DataSource = dt;
        }
    }
}
