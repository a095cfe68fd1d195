namespace Cymevio.Database.Logic.Sql
{
    /// <summary>
    /// The statements SqlCreatorFactory writes for a table.
    /// </summary>
    public enum SqlStatement
    {
        Select,
        Insert,
        Update,
        Delete
    }
}
