/*
 * Runs C# LINQ-to-DataSet queries: user code goes into the CSharpLinqToDSXQueryBuilder template,
 * BaseScriptManager compiles it, and the engine is invoked with the output service and the
 * provider. Setup follows the same worker path as CommonScriptManager, with DoInit followed by
 * GenerateTempAssembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.CodeDom.Compiler;

using Cymevio.Database.Provider;
using Cymevio.Common.Framework;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToDataSetManager : BaseScriptManager
    {
        /// <summary>
        /// Passed to GetErrors, which subtracts it from compiler line numbers.
        /// </summary>
        private int header = 26;

        public LinqToDataSetManager(ScriptLanguage lang)
        {
            // Only C# sets the header and footer; other languages leave them empty, although
            // ExecuteCode always uses the C# builder.
            if (lang == ScriptLanguage.CSharp)
            {
                CSharpLinqToDSXQueryBuilder csHeader = new CSharpLinqToDSXQueryBuilder();
                HeaderCode = csHeader.GetHeaderCode();
                FooterCode = csHeader.GetFooterCode();
            }

            InitBackWorker();
        }

        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ThreadInfo tInfo = e.Argument as ThreadInfo;
            backWorker.ReportProgress(10, "Initializing  Script Engine...");

            DoInit(tInfo.provider, tInfo.lang, tInfo.appPath);

            GenerateTempAssembly();

            if (backWorker.CancellationPending) e.Cancel = true;

            e.Result = "Initializing was successfully.";


        }

        /// <summary>
        /// Unlike CommonScriptManager, this passes the output service to the engine without storing
        /// it in the base iqueryResult field.
        /// </summary>
        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqueryResult, string code)
        {
            ExecuteResultData execResult = new ExecuteResultData();

            CSharpLinqToDSXQueryBuilder builder = new CSharpLinqToDSXQueryBuilder();

            builder.SetQuery(code);
            List<string> sourceFiles = new List<string>();
            sourceFiles.Add(builder.ToString());

            var errors = CompileAssembly(sourceFiles, code, header);

            execResult.Errors = errors;

            // On compile errors it returns before invoking the engine, and Message stays empty.
            if (errors.Count > 0) return execResult;

            List<object> codeParams = new List<object>();
            codeParams.Add(iqueryResult);
            codeParams.Add(provider);

            execResult.Message = InvokeExecute(codeParams);

            return execResult;
        }

        /// <summary>
        /// Same steps as CommonScriptManager.GenerateTempAssembly but without its null check. If
        /// DoInit left compiler null, because of F# or a pending cancellation, this throws and
        /// RunWorkerCompleted reports it as e.Error.
        /// </summary>
        private void GenerateTempAssembly()
        {
            //Create Assembly
            CompilerParameters compParams = new CompilerParameters();
            compParams.CompilerOptions = "/target:library";
            compParams.GenerateExecutable = false;
            compParams.GenerateInMemory = false;
            compParams.IncludeDebugInformation = false;

            List<string> assList = InitAssemblies(null, "");

            foreach (var ass in assList)
            {
                compParams.ReferencedAssemblies.Add(ass);
            }

            List<string> sourceFiles = new List<string>();

            CompilerResults compiled = compiler.CompileAssemblyFromSource(compParams, sourceFiles.ToArray());

            AssemblyPath = compParams.OutputAssembly;
        }
    }
}
