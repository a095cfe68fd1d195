namespace Cymevio.Framework.Query
{
    /// <summary>
    /// The kind of query an editor writes; it picks the snippet folder.
    /// </summary>
    public enum QueryType
    {
        SQL
    }
}
