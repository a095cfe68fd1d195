/*
 * Defines the script engine contract: header, footer and full code text, an assembly path,
 * progress and completion events, initialization, execution against a provider with an output
 * service, and cancellation.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Common.Framework;

namespace Cymevio.Database.Query.Engine.Linq
{
    public interface IScriptEngine:IDisposable
    {
        bool FullScript { get; }

        string AssemblyPath { get; set; }
        string HeaderCode { get; set; }
        string FooterCode { get; set; }
        string FullCode { get; set; }

        event BaseScriptManager.WorkEventHandler OnWorkEvent;
        event BaseScriptManager.FinishedEventHandler OnFinishedEvent;

        void Init(object []args);
        ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqResult, string code);
        void Cancel();
    }


    /// <summary>
    /// LinqEngineFactory turns these values into engines, and several values, such as LinqToSql and
    /// JavaScript, get no engine there.
    /// </summary>
    public enum ScriptEngineType { LinqToEF, LinqToSql, LinqToXml, LinqToMongoDB, LinqToDataSet, FSharpCommon, FSharpLinqToDataset, JavaCommon, JavaScript, CSharpCommon, CSharpR, VBNetCommon, None };
    public enum ScriptLanguage { CSharp, VBNet, FSharp, JavaScript, Python, Java, Ruby, SQL, TSQL, JSON };
}
