namespace Cymevio.Database.Provider
{
    /// <summary>
    /// The kinds of database server a provider connects to.
    /// </summary>
    public enum ProviderType
    {
        NotInitialized,
        MSSQL,
        SQLServerExpress,
        SQLServer2000,
        SQLServer2005,
        SQLServer2008,
        SQLServer2012,
        MySQL,
        PostgreSQL,
        Oracle,
        FireBirdSQL,
        DB2Server,
        Informix,
        IngresDB,
        OleDB,
        AccessOleDb,
        ODBC,
        SQLite,
        MongoDB,
        XmlDB
    }
}
