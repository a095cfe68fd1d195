using System.Data;

namespace Cymevio.Database.Reporting
{
    /// <summary>
    /// A report: lays a DataSet's tables out as a page of text.
    /// </summary>
    public abstract class BaseReport
    {
        /// <summary>
        /// Each row is shown as lines of column name and value instead of a line of a grid.
        /// </summary>
        public bool IsKeyValueReport { get; set; }

        public abstract string GetText(DataSet ds, string title);
    }
}
