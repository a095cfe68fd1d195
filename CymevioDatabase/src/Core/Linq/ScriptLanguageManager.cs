/*
 * Runs user LINQ scripts through a script engine and reports progress and results through the
 * OnQueryResult event. The constructor picks an engine from the provider type, and Init then hands
 * that engine the provider, the language and the folder of the executing assembly. Both execution
 * paths raise a Start total event and then call the engine's ExecuteCode, passing this object as
 * the IOutputService. Each Output call from the script turns its value into a result and raises it
 * as a Success numbered by the shared counter. Compiler errors and exceptions become Error
 * results, and a Finished total event closes each run; Cancel sets a flag that the next Output
 * checks.
 */
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Linq;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cymevio.Database.Core.Linq
{
    public class ScriptLanguageManager : IOutputService, IDisposable
    {

        /// <summary>
        /// Format string that receives the total (always 1 here), the success count and the error
        /// count for the Finished event.
        /// </summary>
        private static readonly string infoFormat = Localized.SqlQueryInfo;

        private static readonly string queryFailed = Localized.SqlQueryFailed;

       /// <summary>
       /// The delegate is generic in its argument type; OnQueryResult fixes it to QueryInfo.
       /// </summary>
       public delegate void QueryResult<ResultEventArgs>(object sender, ResultEventArgs reg);

       /// <summary>
       /// A single event carries both per-output results and start/finish totals;
       /// QueryInfo.dataType tells them apart.
       /// </summary>
       public event QueryResult<QueryInfo> OnQueryResult;

       /// <summary>
       /// Restarted at the start of each run; every Output result is stamped with the time elapsed
       /// since that start, not with the time of that output alone.
       /// </summary>
       private Stopwatch watch = new Stopwatch();

       /// <summary>
       /// Cleared at the start of each run and set by Cancel; Output throws while it is set.
       /// </summary>
       private bool cancelQuery = false;

       private bool isDisposed = false;

       private ObjectToDataTable converter = new ObjectToDataTable();

       public IScriptEngine lingEngine;

       public DatabaseProvider provider;

       /// <summary>
       /// Number of results raised so far in the current run; reset to 0 per run and also used to
       /// number Error results.
       /// </summary>
       private int counter = 0;

       private ScriptLanguage lang;

       /// <summary>
       /// A MongoDB provider gets the MongoDB engine; any other provider gets the EF engine if it
       /// supports LINQ, and the DataSet engine otherwise. provider is dereferenced here, so it
       /// cannot be null.
       /// </summary>
       public ScriptLanguageManager(DatabaseProvider provider,ScriptLanguage slang)
        {
            if (provider.ProviderType == ProviderType.MongoDB)
                   lingEngine = LinqEngineFactory.CreateEngine(ScriptEngineType.LinqToMongoDB, slang);
            else
            {
                if (provider.SupportsLINQ)                   
                     lingEngine = LinqEngineFactory.CreateEngine(ScriptEngineType.LinqToEF,slang);      
                else                  
                     lingEngine = LinqEngineFactory.CreateEngine(ScriptEngineType.LinqToDataSet, slang);
            }

            this.provider = provider;
            this.lang = slang;
        }


        /// <summary>
        /// lang is not set here and keeps its default value, which Init then passes on to the
        /// engine.
        /// </summary>
        public ScriptLanguageManager(DatabaseProvider provider,IScriptEngine linqEng)
        {

            lingEngine = linqEng;          

            this.provider = provider;
        }


        public ScriptLanguageManager(DatabaseProvider provider, IScriptEngine linqEng,ScriptLanguage lang)
        {
            lingEngine = linqEng;

            this.provider = provider;


            this.lang = lang;
        }

          
        /// <summary>
        /// The engine receives its parameters in this order: provider, language, assembly folder.
        /// </summary>
        public void Init()
        {

            string mypath =  Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            System.Collections.Generic.List<object> parameters = new System.Collections.Generic.List<object>();
            parameters.Add(provider);
            parameters.Add(lang);
            parameters.Add(mypath);

            lingEngine.Init(parameters.ToArray());
        }


        public bool FullScript
        {

            get
            {
                return lingEngine.FullScript;
            }
        }


        public string AssemblyPath
        {          

            get
            {
                return lingEngine.AssemblyPath;
            }
        }


        public string HeaderCode
        {

            get
            {
                return lingEngine.HeaderCode;
            }
        }


        public string FooterCode
        {
            get
            {
                return lingEngine.FooterCode;
            }
        }


        /// <summary>
        /// Joins only the header and the footer; the user query that goes between them is not
        /// included.
        /// </summary>
        public string FullCode
        {
            get
            {
                return lingEngine.HeaderCode + lingEngine.FooterCode;
            }
        }

        /// <summary>
        /// A null argument is ignored, so this method never clears an existing provider.
        /// </summary>
        public void SetProvider(DatabaseProvider provider)
        {
            if (provider != null)
            {
                this.provider = provider;
            }
        }
            
        /// <summary>
        /// With a provider, the run is wrapped in a forced open/close of the connection; without
        /// one, the engine receives a null provider.
        /// </summary>
        public void ExecuteQuery(string sqlQuery)
        {
            if (provider != null)
                    BatchSqlExecuter(sqlQuery);
            else
                 ExecuteScript(sqlQuery);
        }


        public void ExecuteQuery(SqlQueryData qd)
        {
            ExecuteQuery(qd.Query); 
        
        }

        

        /// <summary>
        /// An empty script returns at once and raises no events at all; a null script throws at
        /// Length.
        /// </summary>
        public void BatchSqlExecuter(string linqQuery)
        {

            if (linqQuery.Length == 0)
                return;

            cancelQuery = false;


            int successCount = 0;
            int errorCount = 0;

             FireTotalResult(QueryProcessStatus.Start, 1, 0, 0, "");


             // The connection stays open for the whole script and is closed afterwards, whether
             // the run succeeded or failed.
             provider.ForceOpenConnection();


            counter = 0;
            watch.Restart();
            try
            {
                ExecuteResultData finalresult = lingEngine.ExecuteCode(provider,this, linqQuery);

                // Each error is raised on its own, but errorCount rises only once, however many
                // errors there are.
                if (finalresult.Errors != null && finalresult.Errors.Count > 0)
                {

                    foreach (CompilerErrorData errorData in finalresult.Errors)
                    {

                        // Each compiler error is reported on its own with time -1; together they
                        // count as one failure.
                        this.FireQueryResult(QueryStatus.Error, counter, linqQuery, "", errorData,-1);
                    }
                    errorCount++;
                }

                // A non-empty Message is thrown so that the catch block reports it as a further
                // error. Example: compiler errors plus a message give errorCount 2 and
                // successCount 0.
                if (finalresult.Message != string.Empty)
                    throw new Exception(finalresult.Message);



                // Success needs both no compiler errors and no message; a clean run finishes with
                // 1 total, 1 success and 0 errors.
                if (errorCount == 0) successCount++;
            }
            catch (Exception error)
            {
                // Stopping the watch here makes the reported time the time elapsed up to the
                // failure.
                watch.Stop();

                FireQueryResult(QueryStatus.Error, counter, "", error.Message, null, watch.ElapsedMilliseconds);

                errorCount++;
            }

            provider.ForceCloseConnection();


            watch.Stop();

            string msg = string.Format(infoFormat, 1, successCount, errorCount);

            FireTotalResult(QueryProcessStatus.Finished, 1, successCount, errorCount, msg);
        }

        /// <summary>
        /// Same flow as BatchSqlExecuter, but without opening or closing a connection.
        /// </summary>
        public void ExecuteScript(string linqQuery)
        {

            if (linqQuery.Length == 0)
                return;

            cancelQuery = false;


            int successCount = 0;
            int errorCount = 0;

            FireTotalResult(QueryProcessStatus.Start, 1,0,0,"");


            counter = 0;
            watch.Restart();
            try
            {
                ExecuteResultData finalresult = lingEngine.ExecuteCode(provider,this, linqQuery);

                if (finalresult.Errors != null && finalresult.Errors.Count > 0)
                {

                    foreach (CompilerErrorData errorData in finalresult.Errors)
                    {

                        this.FireQueryResult(QueryStatus.Error, counter, linqQuery, "", errorData,-1);
                    }
                    errorCount++;
                }

                if (finalresult.Message != string.Empty)
                    throw new Exception(finalresult.Message);



                if (errorCount == 0) successCount++;
            }
            catch (Exception error)
            {
                watch.Stop();

                FireQueryResult(QueryStatus.Error, counter, "", error.Message, null, watch.ElapsedMilliseconds);

                errorCount++;
            }


            watch.Stop();

            string msg = string.Format(infoFormat, 1, successCount, errorCount);

            FireTotalResult(QueryProcessStatus.Finished, 1,successCount,errorCount,msg);
        }
        
        /// <summary>
        /// Wraps one outcome as QueryResultData with Line always -1; msg becomes Description and
        /// error becomes Message.
        /// </summary>
        private void FireQueryResult(QueryStatus result,int number, string msg, string error, Object data, long time)
        {

          

            QueryResultData queryResult = new QueryResultData
            {
                Data = data,
                ExecutingTime = time,
                Line = -1,
                Description = msg,
                Message = error,
                QResult = result,
                Number =number
            };


            QueryInfo resultInfo = new QueryInfo
            {
             
                dataType = DataType.QueryResult,
                queryResult = queryResult
            };                          


            // Raised synchronously, so handlers run on the thread that is executing the script.
            OnQueryResult(this, resultInfo);
        }

        private void FireTotalResult(QueryProcessStatus status, int total, int success, int error, string msg)
        {


            TotalEventArgs total_event = new TotalEventArgs(status, total, success, error, msg);


            QueryInfo resultInfo = new QueryInfo
            {

                dataType = DataType.TotalEvent,
                totalInfo = total_event
            };

            OnQueryResult(this, resultInfo);
        }

        /// <summary>
        /// Asks the provider, where there is one, to cancel; the running script stops at its next
        /// Output.
        /// </summary>
        public void Cancel()
        {
            if (provider != null)
                provider.CancelProcess();

            cancelQuery = true;
        }

        /// <summary>
        /// The watch is stopped only on the first call, but the engine is cancelled and disposed on
        /// every call.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                watch.Stop();

                isDisposed = true;
            }

            if (lingEngine != null)
            {
                lingEngine.Cancel();

                lingEngine.Dispose();
            }
        }

        #region IOutputService Members

        public void Output(object obj)
        {
            Output(obj, string.Empty);
        }

        /// <summary>
        /// The type checks run in order and the first match wins. An IQueryable is also an
        /// IEnumerable, so it has to be tested before the generic-sequence branch.
        /// </summary>
        public void Output(object obj, string message)
        {
            // The exception is thrown inside the script's own call to Output.
            if (cancelQuery)
                throw new OperationCanceledException();

            LinqQueryResult resultData = new LinqQueryResult();
            resultData.Message = message;

            if (obj is IQueryable)
            {
                IQueryable result = obj as IQueryable;

                DataTable converted = converter.ConvertToDataTable(result);
                converted.TableName = "Result";

                resultData.Result = converted;
            }
            else if (obj is DataTable)
            {
              DataTable  dt = (DataTable)obj;

                resultData.Result = dt;
            }
            else if (obj is DataSet)
            {
                // Each table goes back through Output, so it is checked for cancellation and gets
                // its own counter number. The early return stops the DataSet itself from being
                // raised as well.
                DataSet dss = (DataSet)obj;

                foreach (DataTable dt in dss.Tables)
                {

                    Output(dt, message);
                }
                return;
            }
            else if (obj is IEnumerable<DataRow>)
            {
                IEnumerable<DataRow> result = (IEnumerable<DataRow>)obj;

                // CopyToDataTable throws on an empty sequence of rows, which gives an empty table.
                DataTable converted = result.Any() ? result.CopyToDataTable<DataRow>() : new DataTable("Result");

                resultData.Result = converted;
            }
            else if (obj == null || obj is ValueType || obj is String)
            {
                DataTable dt = new DataTable("Result");
                dt.Columns.Add("Value", typeof(string));

                DataRow newRow = dt.NewRow();
                newRow[0] = GetValue(obj);

                dt.Rows.Add(newRow);

                resultData.Result = dt;
            }
            else if (!(obj is IList) && obj.GetType().GetInterface("IEnumerable`1") != null)
            {
                // Any other sequence (a LINQ to objects query) gives one row per element, as a query does.
                DataTable converted = converter.ConvertToDataTable(((IEnumerable)obj).AsQueryable());
                converted.TableName = "Result";

                resultData.Result = converted;
            }
            else
            {
                resultData.Result = obj;
            }

            DumpOutput(resultData);
        }


        /// <summary>
        /// Returns "null" for null, ToString() for value types and strings, and an empty string for
        /// anything else.
        /// </summary>
        private string GetValue(object o)
        {
            if (o == null)
            {
                return "null";

            }
            else
            {
                if (o is ValueType || o is string) 
                {                 
                    return o.ToString();        
                }
                else
                {
                    if (o is DateTime)
                        return ((DateTime)o).ToString();        
                }
                return "";
            }

        }

        /// <summary>
        /// The label is computed once, before counter is incremented. Example: counter 2 and
        /// message "top" give "Output 3: top".
        /// </summary>
        private void DumpOutput(LinqQueryResult resultData)
        {
            string txt = "Output " + (counter + 1);

            if (resultData.Message.Length > 0)
                txt += ": " + resultData.Message;

            // A DataSet raises one result per table, and every one of them carries the same label.
            if(resultData.Result is DataSet)
            {
               DataSet ds = (DataSet)resultData.Result;
               foreach(DataTable dt in ds.Tables)
               {
                   counter++;
                    FireQueryResult(QueryStatus.Success, counter, txt, "", dt, watch.ElapsedMilliseconds);
               }
            }
            else
            {
                 counter++;
                FireQueryResult(QueryStatus.Success, counter, txt, "", resultData.Result, watch.ElapsedMilliseconds);
            }
              
        }

        #endregion
    }
}
