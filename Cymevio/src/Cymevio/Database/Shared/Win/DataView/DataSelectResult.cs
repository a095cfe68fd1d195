using System;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Rows read for a data tab, with the id of the select that read them.
    /// </summary>
    public class DataSelectResult
    {
        public Guid Id { get; set; }

        /// <summary>
        /// The rows: a DataTable.
        /// </summary>
        public object Data { get; set; }
    }
}
