namespace Cymevio.Database.Core.Properties
{
    /// <summary>
    /// The kinds of database object whose properties the program shows.
    /// </summary>
    public static class TableDefinitions
    {
        public const string TABLE = "Table";
    }
}
