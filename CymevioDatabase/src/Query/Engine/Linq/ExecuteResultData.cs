/*
 * Holds one run's outcome: compiler errors, a runtime message that stays empty on success, and a
 * query result list.
 */
using System.Collections.Generic;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class ExecuteResultData
    {
        public List<object> QueryResult;
        public List<CompilerErrorData> Errors;
        public string Message = string.Empty;

        public ExecuteResultData()
        {
        }
    }
}
