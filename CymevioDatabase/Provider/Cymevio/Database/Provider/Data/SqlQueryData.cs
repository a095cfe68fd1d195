namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// One statement of a script, as the SQL splitter gives it.
    /// </summary>
    public class SqlQueryData
    {
        public string Query { get; set; }

        public SqlCommandType QueryType { get; set; }
    }
}
