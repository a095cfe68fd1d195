using System;

namespace Cymevio.Database.Query.Engine
{
    /// <summary>
    /// The start or the end of a run: the number of statements and the summary.
    /// </summary>
    public class TotalEventArgs : EventArgs
    {
        public TotalEventArgs(QueryProcessStatus status, int total, int success, int error, string msg)
        {
            Status = status;
            TotalCounter = total;
            Message = msg;
        }

        public QueryProcessStatus Status { get; }

        public int TotalCounter { get; }

        public string Message { get; }
    }
}
