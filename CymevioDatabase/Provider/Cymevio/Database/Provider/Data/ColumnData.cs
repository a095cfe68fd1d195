namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// One column of a table or view.
    /// </summary>
    public class ColumnData : DbBaseData
    {
        public string ColumnTypeName { get; set; }

        public bool NotNull { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsForeignKey { get; set; }
    }
}
