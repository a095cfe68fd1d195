/*
 * Runs C# scripts that can call the R statistics engine through R.NET. The background worker first
 * starts R via REngineHelper, turning failures into readable exceptions, then initializes the
 * provider and builds a temporary assembly on disk whose path goes to AssemblyPath. ExecuteCode
 * refuses to run unless the shared R engine is running, valid and open. It then wraps the code
 * with LinqToRQueryBuilder, compiles it and invokes it with the output service, provider and
 * engine.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using RDotNet;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine.Linq;
using System.Collections.Generic;

using Cymevio.Database.Query.Engine.LINQ;
using Cymevio.Common.Framework;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToRManager : BaseScriptManager
    {
        public LinqToRManager(ScriptLanguage slang) 
        {
            LinqToRQueryBuilder builder = new LinqToRQueryBuilder();
            HeaderCode = builder.GetHeaderCode();
            FooterCode = builder.GetFooterCode();
            InitBackWorker();
            // Field initializers run before this body, so the computed value replaces 26. Each
            // Split('\n').Length is the newline count plus one, so a header with 19 newlines and a
            // body with 7 give 20 + 8 - 2 = 26.
            header = builder.Header.Split('\n').Length + builder.Body.Split('\n').Length - 2;
        }
        private int header=26;

        public override void Dispose()
        {
            REngineHelper.DisposeREngine();
            base.Dispose();
        }
        /// <summary>
        /// Exceptions thrown here leave the worker and, under BackgroundWorker rules, reach the
        /// completion handler as its Error instead of the calling thread.
        /// </summary>
        protected override void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ThreadInfo info = e.Argument as ThreadInfo;

            backWorker.ReportProgress(10, "Initializing R Statistical Engine..."); 
            try
            {
                REngineHelper.CreateRInstance();

                backWorker.ReportProgress(100, "Initializing R Statistical Engine was successfully.");
            }
            catch (RException)
            {
                // GetRPath throws RException when the R registry keys are missing, so that case
                // becomes a request to install R. This catch must stay before the general one.
                throw new Exception("Could not find the R Statistical software. Please install the R software first.");
            }
            catch (Exception ex)
            {
                throw new Exception("Initializing R Statistical Engine is failed." + ex.Message);
            }
            
            // The provider and the temporary assembly are set up only after R has started, so a
            // failure above skips both.
            DoInit(info.provider,info.lang,info.appPath);

            GenerateTempAssembly();

            if (this.backWorker.CancellationPending) e.Cancel = true;

            backWorker.ReportProgress(100, "");
            e.Result = "";
        }

        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqueryResult, string code)
        {
            var REngine = REngineHelper.GetREngine();
            
            // These state checks come before compiling, so a stopped engine fails fast without
            // compiling any user code.
            if (!REngine.IsRunning)
                throw new Exception("R is not running...Please try again.");
            if (REngine.IsInvalid)
                throw new Exception("R is invalid.");
            if (REngine.IsClosed)
                throw new Exception("R is closed.");
            
            List<object> arguments = new List<object>();
            arguments.Add(iqueryResult);
            arguments.Add(provider);
            arguments.Add(REngine);

            ExecuteResultData rdata=new ExecuteResultData();
            LinqToRQueryBuilder builder = new LinqToRQueryBuilder();
            builder.SetQuery(code);
            List<string> codes = new List<string>();
            codes.Add(builder.ToString());

            List<CompilerErrorData> errorList = CompileAssembly(codes,code,header);
            rdata.Errors = errorList;
            if (errorList.Count > 0)
                return rdata;

            rdata.Message = InvokeExecute(arguments);
            return rdata;
        }
       
        public override void AddCustomAssemblies(ref List<string> assList)
        {
            assList.Add("R.NET.dll");
            assList.Add("System.Windows.Forms.dll");
            assList.Add("System.Drawing.dll");
            assList.Add("Cymevio.Language.Extensions.dll");

            var dll2 = typeof(Cymevio.Language.Extensions.ObjectShredder<CSharpQueryBuilder>);
        }

        /// <summary>
        /// Compiles a library to disk, not in memory, with the same references that scripts get. No
        /// output path is set beforehand, so AssemblyPath takes whatever path the compile left in
        /// the parameters.
        /// </summary>
        private void GenerateTempAssembly()
        {
            CompilerParameters cps = new CompilerParameters();
            cps.CompilerOptions = "/target:library";
            cps.GenerateExecutable = false;
            cps.GenerateInMemory = false;
            cps.IncludeDebugInformation = false;
         
            var assList = InitAssemblies(null,"");
            foreach (string asItem in assList)
            {
                cps.ReferencedAssemblies.Add(asItem);
            }

            List<string> codes = new List<string>();
            CompilerResults cr = compiler.CompileAssemblyFromSource(cps, codes.ToArray());

            AssemblyPath = cps.OutputAssembly;
        }


    }
}
