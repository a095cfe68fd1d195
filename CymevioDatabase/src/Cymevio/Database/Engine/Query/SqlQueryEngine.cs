using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Cymevio.Database.Core.SQL;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Query.Engine;

namespace Cymevio.Database.Engine.Query
{
    /// <summary>
    /// Runs an SQL script statement by statement on the provider and reports each result.
    /// </summary>
    public class SqlQueryEngine : IDisposable
    {
        public delegate void QueryResult<T>(object sender, T reg);

        /// <summary>
        /// Raised on the running thread: Start with the number of statements, one result per
        /// statement, then Finished with the summary.
        /// </summary>
        public event QueryResult<QueryInfo> OnQueryResult;

        private DatabaseProvider provider;
        private volatile bool cancel;

        public SqlQueryEngine(DatabaseProvider provider)
        {
            this.provider = provider;
        }

        public void SetProvider(DatabaseProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Runs the statements on one connection; a failed statement is reported and the next runs.
        /// DML statements report the rows they changed, the others the rows they return.
        /// </summary>
        public void ExecuteQuery(string sql)
        {
            DatabaseProvider db = provider;
            cancel = false;
            List<SqlQueryData> queries = ParserFactory.GetSqlParser(db).ParseQuery(sql, db.ProviderType);
            int number = 0, errors = 0;
            Total(QueryProcessStatus.Start, queries.Count, 0, 0, "");
            try
            {
                db.ForceOpenConnection();
                foreach (SqlQueryData query in queries)
                {
                    if (cancel)
                        break;
                    QueryResultData result = new QueryResultData { Number = ++number, Description = query.Query, QResult = QueryStatus.Success };
                    Stopwatch watch = Stopwatch.StartNew();
                    try
                    {
                        if (query.QueryType == SqlCommandType.DML)
                            result.Message = db.ExecuteNonQuery(query.Query) + " row(s) affected";
                        else
                        {
                            DataSet ds = db.ExecuteSelectAsDS(query.Query);
                            DataTable dt = ds.Tables.Count > 0 ? ds.Tables[0] : null;
                            result.Data = dt;
                            result.Message = (dt == null ? 0 : dt.Rows.Count) + " row(s)";
                        }
                    }
                    catch (Exception e)
                    {
                        result.QResult = QueryStatus.Error;
                        result.Message = e.Message;
                        errors++;
                    }
                    result.ExecutingTime = watch.ElapsedMilliseconds;
                    OnQueryResult?.Invoke(this, new QueryInfo { dataType = DataType.QueryResult, queryResult = result });
                }
            }
            finally
            {
                db.ForceCloseConnection();
            }
            Total(QueryProcessStatus.Finished, queries.Count, number - errors, errors,
                string.Format("{0} of {1} statement(s) run: {2} succeeded, {3} failed", number, queries.Count, number - errors, errors));
        }

        /// <summary>
        /// Stops the running statement; the statements after it are not run.
        /// </summary>
        public void Cancel()
        {
            cancel = true;
            provider?.CancelProcess();
        }

        public void Dispose()
        {
            Cancel();
        }

        private void Total(QueryProcessStatus status, int total, int success, int error, string msg)
        {
            OnQueryResult?.Invoke(this, new QueryInfo
            {
                dataType = DataType.TotalEvent,
                totalInfo = new TotalEventArgs(status, total, success, error, msg)
            });
        }
    }
}
