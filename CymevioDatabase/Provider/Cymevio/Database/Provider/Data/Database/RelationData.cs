namespace Cymevio.Database.Provider.Data.Database
{
    /// <summary>
    /// A foreign key: Name on TableName (ColumnName) referencing ReferencedTable (ReferencedColumn);
    /// the columns of a key over several columns are joined with ", ".
    /// </summary>
    public class RelationData : DbBaseData
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public string ReferencedTable { get; set; }

        public string ReferencedColumn { get; set; }
    }
}
