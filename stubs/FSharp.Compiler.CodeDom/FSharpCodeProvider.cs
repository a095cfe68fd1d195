// Stand-in for the F# CodeDom provider: no F# compiler is installed, so every compile reports that.
using System;
using System.CodeDom.Compiler;

namespace Microsoft.FSharp.Compiler.CodeDom
{
    public class FSharpCodeProvider : CodeDomProvider
    {
        public override CompilerResults CompileAssemblyFromSource(CompilerParameters options, params string[] sources)
        {
            CompilerResults results = new CompilerResults(options.TempFiles);
            // The real provider runs the F# compiler; this stub only returns this error.
            results.Errors.Add(new CompilerError(string.Empty, 0, 0, "FS0000", "The F# compiler is not installed."));
            return results;
        }

        [Obsolete]
        public override ICodeGenerator CreateGenerator()
        {
            throw new NotSupportedException();
        }

        [Obsolete]
        public override ICodeCompiler CreateCompiler()
        {
            throw new NotSupportedException();
        }
    }
}
