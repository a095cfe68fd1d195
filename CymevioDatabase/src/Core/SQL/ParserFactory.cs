/*
 * Maps a provider's type to a dialect-specific SqlParser subclass, falling back to the base
 * SqlParser for any type not listed.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.SQL
{
    public class ParserFactory
    {

        /// <summary>
        /// Returns a new parser on every call. The provider must not be null, because its
        /// ProviderType is read first.
        /// </summary>
        public static SqlParser GetSqlParser(DatabaseProvider provider)
        {
            switch (provider.ProviderType)
            {

               
                case ProviderType.MySQL:
                    return new MySqlParser();
                case ProviderType.PostgreSQL:
                    return new PostgreParser();

                case ProviderType.Oracle:
                    return new OracleParser();
                case ProviderType.FireBirdSQL:
                    return new FireBirdParser();
                case ProviderType.MSSQL:
                    return new SQLServerParser();
                case ProviderType.DB2Server:
                    return new DB2Parser();
                case ProviderType.Informix:
                    return new InformixParser();
                case ProviderType.OleDB:
                    return new OleDbParser();
                case ProviderType.ODBC:
                    return new OdbcParser();
                case ProviderType.SQLite:
                    return new SQLiteParser();
                case ProviderType.IngresDB:
                    return new IngresParser();

                // Any provider type without a case, MongoDB among them, gets the generic parser.
                default:
                    {
                        return new SqlParser();
                    }
            }
            
        }


        
    }
}
