namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// A view and, once loaded, its columns.
    /// </summary>
    public class ViewData : DbBaseData
    {
        public ColumnCollection Columns { get; set; } = new ColumnCollection();
    }
}
