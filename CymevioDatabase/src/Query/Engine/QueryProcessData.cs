/*
 * Pairs a query result or total-event arguments with a dataType tag that names which of the two it
 * carries.
 */
using Cymevio.Database.Query.Engine;

namespace Cymevio.Database.Query.Engine
{
    public enum DataType {QueryResult=0,TotalEvent=1}
    public enum QueryProcessStatus { Start = 0, Finished = 1 }

    
    public struct QueryInfo
    {
        public DataType dataType;
        public QueryResultData queryResult;
        public TotalEventArgs totalInfo;
    }

}
