namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// What kind of statement a SqlQueryData holds; SELECT and Select return rows.
    /// </summary>
    public enum SqlCommandType
    {
        DML,
        SELECT,
        Select,
        PROCEDURE,
        Execute,
        Method,
        Other
    }
}
