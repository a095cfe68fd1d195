/*
 * Contract for engines that take a database provider, then run SQL text.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.Engine
{
    public interface IQueryScriptEngine
    {
        void SetProvider(DatabaseProvider provider);
        void ExecuteQuery(string sqlQuery);
    }
}
