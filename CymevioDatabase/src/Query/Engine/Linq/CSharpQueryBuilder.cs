/*
 * Supplies a C# script builder and a source snippet of Output and Dump helpers. The helpers
 * forward an object, with or without a message, to a member named iout.
 */
using System;
using Cymevio.Common.Framework;
using Cymevio.Database.Query.Engine.Linq;
using System.CodeDom;
using System.Linq.Expressions;

namespace Cymevio.Database.Query.Engine.Linq {
      public class CSharpQueryBuilder: BaseScriptBuilder {
        public CSharpQueryBuilder() : base(true) {
        }

        /// <summary>
        /// This is plain source text for generated code. It compiles only where an iout member with
        /// matching Output overloads is in scope.
        /// </summary>
        public static string DumpContent =
            @"            

private void Output(object obj)
{
     iout.Output(obj);
}

private void Output(object obj, string message)
{
    iout.Output(obj, message);
}

[Obsolete]
private void Dump(object obj)
{
     iout.Output(obj);
}

[Obsolete]
private void Dump(object obj, string message)
{
    iout.Output(obj,message);
}
";
    }
}
