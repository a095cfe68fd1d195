/*
 * Runs C# LINQ scripts against MongoDB. The constructor takes header and footer code from the
 * MongoDB query builder and prepares the background worker, whose DoWork initializes the provider,
 * language and application path. ExecuteCode wraps the user's code with the builder, compiles it,
 * and runs it only when compilation reports no errors. AddCustomAssemblies contributes the BSON
 * and driver assemblies.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics;
using MongoDB.Bson;
using MongoDB.Driver;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Common.Framework;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToMongoDBManager : BaseScriptManager
    {
        public LinqToMongoDBManager(ScriptLanguage slang) 
        {
            LinqToMongoDBQueryBuilder builder = new LinqToMongoDBQueryBuilder();
            HeaderCode = builder.GetHeaderCode();
            FooterCode = builder.GetFooterCode();
            InitBackWorker();
        }

        private int header=38;

        protected override void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ThreadInfo info = e.Argument as ThreadInfo;

            backWorker.ReportProgress(10, "Initialize...");
            DoInit(info.provider,info.lang,info.appPath);
            // Cancellation is checked only after DoInit returns, so a cancel requested during
            // initialization still lets it finish first.
            if (this.backWorker.CancellationPending) e.Cancel = true;

            e.Result = "Process has been finished.";
        }

        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqueryResult, string code)
        {
            ExecuteResultData rdata = new ExecuteResultData();

            LinqToMongoDBQueryBuilder builder = new LinqToMongoDBQueryBuilder();
            builder.SetQuery(code);
            
            List<string> codes=new List<string>();
            codes.Add(builder.ToString());
            
            var errorList = CompileAssembly(codes,code,header);
            rdata.Errors = errorList;
            // Any error ends the call before anything runs. Errors then carries the list, and
            // Message stays unset.
            if (errorList.Count > 0)
                return rdata;

            // The script receives the output service first and the provider second. The R manager
            // passes the same two and adds its engine third.
            List<object> arguments = new List<object>();
            arguments.Add(iqueryResult);
            arguments.Add(provider);
            rdata.Message = InvokeExecute(arguments);
            return rdata;
        }
     
        public override void AddCustomAssemblies(ref List<string> assList)
        {
            assList.Add("MongoDB.Bson.dll");
            assList.Add("MongoDB.Driver.dll");

            // These typeof expressions tie the build to the BSON and driver assemblies listed
            // above.
            var dll1 = typeof(CommandResult);
            var dll2 = typeof(ObjectId);
        }
     
    }
}
