namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// Splits scripts sent through OLE DB, which adds no commands of its own.
    /// </summary>
    public class OleDbParser : SqlParser
    {
    }
}
