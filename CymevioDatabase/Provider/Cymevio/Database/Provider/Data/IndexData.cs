namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// An index of a table; PrimaryKey marks the one behind the primary key.
    /// </summary>
    public class IndexData : DbBaseData
    {
        public bool PrimaryKey { get; set; }
    }
}
