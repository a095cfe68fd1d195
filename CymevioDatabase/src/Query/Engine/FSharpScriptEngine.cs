/*
 * Compiles F# script text in memory with the F# CodeDom provider and runs it at once. When
 * compilation succeeds, CompileAssembly loads the type DynamicScriptEngine nested in
 * Cymevio.Scripting, creates an instance and invokes its parameterless Main. References come from
 * InitAssemblies, and a pending cancel on the background worker stops the work before compiling.
 * ExecuteCode defers to the base manager, and GenerateTempAssembly is an empty override, so no
 * temporary assembly is built for F#.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;

using System.Reflection;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Provider;
using Microsoft.FSharp.Compiler.CodeDom;

using Cymevio.Common.Framework;

namespace Cymevio.Database.Query.Engine
{
    public class FSharpScriptEngine : CommonScriptManager
    {
        ScriptLanguage slang;

        Type evaluatorType = null;

        bool fullScript = false;
        public override bool FullScript { get {return fullScript;} set {fullScript=value;} }

        public FSharpScriptEngine(ScriptLanguage slang):base(slang)
        {
            this.slang = slang;
        }

        /// <summary>
        /// Whatever header is passed in, 0 is used for error reporting. sourceFiles is cleared and
        /// refilled with only the prepared code. The method returns the compiler errors, or an
        /// empty list once the script has run.
        /// </summary>
        public override List<CompilerErrorData> CompileAssembly(List<string> sourceFiles, string code, int header)
        {
            header = 0;
            
            FSharpCodeProvider xcompiler = new FSharpCodeProvider();

            CompilerParameters compParams = new CompilerParameters();
            try
            {
                compParams.GenerateInMemory = true;
                compParams.GenerateExecutable = false;
                compParams.IncludeDebugInformation = false;
                var assList = InitAssemblies(null,appPath);

                foreach (string asItem in assList)
                {
                    // A cancel stops adding references, and the script is then neither compiled
                    // nor run.
                    if (backWorker != null && backWorker.CancellationPending) break;
                    compParams.ReferencedAssemblies.Add(asItem);
                }
                if (backWorker != null && backWorker.CancellationPending)
                    throw new OperationCanceledException();

                int spaceCount = 4;
                string spaceText = new String(' ', spaceCount);
                // F# reads indentation as structure and rejects tab characters there. Each tab
                // therefore becomes four spaces, so a line that starts with one tab compiles as if
                // it started with four spaces.
                string spacedCode = code.Replace("\t", spaceText);

                sourceFiles.Clear();
                sourceFiles.Add(spacedCode);
                var results = xcompiler.CompileAssemblyFromSource(compParams,sourceFiles.ToArray());
               
                var errorList = new List<CompilerErrorData>(results.Errors.Count);
                if (results.Errors.HasErrors)
                {
                    errorList = GetErrors(results, header);
                }
                else
                {
                    List<object> arguments = new List<object>();
                    arguments.Add(iqueryResult);

                    // Create an instance of the Evaluator class
                    this.assembly = results.CompiledAssembly;
                    // The plus sign is reflection's separator for a nested type. The script must
                    // declare DynamicScriptEngine inside Cymevio.Scripting, or the exception below
                    // is raised.
                    evaluatorType = assembly.GetType("Cymevio.Scripting+DynamicScriptEngine");
                    if (evaluatorType == null)
                        throw new Exception("The script does not define the type Cymevio.Scripting+DynamicScriptEngine.");

                    this.linqEngine = Activator.CreateInstance(evaluatorType);

                    // Main is invoked with no arguments on the new instance, so the script's work
                    // happens here, inside the compile step.
                    this.evaluatorType.InvokeMember("Main", BindingFlags.InvokeMethod, null, linqEngine, new object[] {  });

                }
                return errorList;
            }
            finally
            {
                xcompiler.Dispose(); 
                compParams = null;
            }
        }

        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, IOutputService iqueryResult, string code) 
        {
            return base.ExecuteCode(provider,iqueryResult,code);
        }

        public override void GenerateTempAssembly()
        {
        }
     
        public override void AddCustomAssemblies(ref List<string> assList)
        {
            assList.Add("System.Windows.Forms.DataVisualization.dll");

            assList.Add("Cymevio.Language.Extensions.dll");
            
            // These typeof expressions name types from the two assemblies added above, which ties
            // this project's build to those assemblies.
            var dll1 = typeof(Cymevio.Language.Extensions.ObjectShredder<CSharpQueryBuilder>);
            var dll2 = typeof(System.Windows.Forms.DataVisualization.Charting.ArrowStyle);
            
        }
    }
}
