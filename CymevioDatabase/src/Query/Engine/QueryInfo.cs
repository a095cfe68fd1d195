/*
 * Status codes, plus a per-query result record that holds status, number, description, data,
 * message, execution time and line.
 */
namespace Cymevio.Database.Query.Engine
{
    /// <summary>
    /// Values start at 1, so a default-initialized status field holds 0, which matches no named
    /// status.
    /// </summary>
    public enum QueryStatus { Success = 1, Error = 2, Warning = 3, Info = 4, None = 5 ,Summary=6}
    public enum TotalQueryStatus { Success = 1, Error = 2, None = 3 }

    /// <summary>
    /// Query Result
    /// </summary>
    public struct QueryResultData
    {
        public QueryStatus QResult;
        public int Number;
        public string Description;
        public object Data;
        public string Message;
        public long ExecutingTime;
        public int Line;
    }
}
