using Cymevio.Database.Provider.MySql;
using Cymevio.Database.Provider.PostgreSql;
using Cymevio.Database.Provider.SQLite;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Creates the provider for a kind of server.
    /// </summary>
    public class ProviderFactory
    {
        /// <summary>
        /// Returns null for any type without a case here (no client library for it in this program).
        /// </summary>
        public static DatabaseProvider CreateProvider(ProviderType type)
        {
            switch (type)
            {
                case ProviderType.SQLite:
                    return new SQLiteProvider();
                case ProviderType.MySQL:
                    return new MySqlProvider();
                case ProviderType.PostgreSQL:
                    return new PostgreSqlProvider();

                default:
                    break;
            }
            return null;
        }
    }
}
