/*
 * Runs C#, F# or VB.NET scripts by placing user code in a language-specific builder template and
 * compiling it through BaseScriptManager. The constructor picks the builder, stores its header,
 * footer and full text, and creates the worker. Init then starts backWorker_DoWork, which runs
 * DoInit and then GenerateTempAssembly. ExecuteCode builds fresh source on each call, compiles it
 * and, if there are no errors, invokes the generated engine with the output service and the
 * database provider.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.CodeDom.Compiler;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class CommonScriptManager : BaseScriptManager
    {
        /// <summary>
        /// Set only by the constructor and used to pick the builder; the base class keeps its own
        /// language, which DoInit sets from the ThreadInfo.
        /// </summary>
        private ScriptLanguage lang;
        /// <summary>
        /// Passed to GetErrors, which subtracts it from every compiler line number.
        /// </summary>
        private int header = 26;

        public CommonScriptManager(ScriptLanguage lang)
        {
            this.lang = lang;

            BaseScriptBuilder builder = GetScriptBuilder();

            HeaderCode = builder.GetHeaderCode();
            FooterCode = builder.GetFooterCode();
            FullCode = builder.ToString();

            InitBackWorker();
        }

        /// <summary>
        /// Only CSharp, FSharp and VBNet have a builder; any other value returns null, and the
        /// constructor's next call on it throws.
        /// </summary>
        private BaseScriptBuilder GetScriptBuilder()
        {
            BaseScriptBuilder builder = null;

            if (lang == ScriptLanguage.CSharp)
            {
                builder = new CSharpCommonQueryBuilder();
            }
            else if (lang == ScriptLanguage.FSharp)
            {
                builder = new FSharpCommonQueryBuilder();
            }
            else if (lang == ScriptLanguage.VBNet)
            {
                builder = new VBNetCommonScriptBuilder();
            }

            return builder;
        }

        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ThreadInfo tInfo = e.Argument as ThreadInfo;
            backWorker.ReportProgress(10, "Initializing "+ lang.ToString() + " Scripting Engine...");

            // DoInit must come first because it creates the compiler that GenerateTempAssembly
            // needs; without it, GenerateTempAssembly returns early.
            DoInit(tInfo.provider, tInfo.lang, tInfo.appPath);
            GenerateTempAssembly();

            // Setting e.Cancel makes RunWorkerCompleted report cancellation instead of the Result
            // set below.
            if (backWorker.CancellationPending) e.Cancel = true;

            e.Result = "Initializing was successfully.";


        }

        //Execute or CustomBuild !
        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqueryResult, string code)
        {
            this.iqueryResult = iqueryResult;
            ExecuteResultData execResult = new ExecuteResultData();

            BaseScriptBuilder builder = GetScriptBuilder();

            builder.SetQuery(code);

            List<string> sourceFiles = new List<string>();
            sourceFiles.Add(builder.ToString());

            var errors = CompileAssembly(sourceFiles, code, header);

            execResult.Errors = errors;

            // Compile errors stop here, so Message stays empty and the engine is not invoked.
            if (errors.Count > 0) return execResult;

            // Order matters: the engine's ExecuteCode receives the output service first and the
            // provider second, by position.
            List<object> codeParams = new List<object>();
            codeParams.Add(iqueryResult);
            codeParams.Add(provider);

            execResult.Message = InvokeExecute(codeParams);

            return execResult;
        }

        /// <summary>
        /// Compiles with its own local CompilerParameters, which write to disk, and not with the
        /// compParams field. It records OutputAssembly in AssemblyPath so that Dispose deletes that
        /// file.
        /// </summary>
        public virtual void GenerateTempAssembly()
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
            if (compiler == null) return;
            
            CompilerResults compiled = compiler.CompileAssemblyFromSource(compParams, sourceFiles.ToArray());

            AssemblyPath = compParams.OutputAssembly;
        }
    }
}
