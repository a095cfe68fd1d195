/*
 * Sets up a plain C# script editor. It loads a short sample that calls Output, names scripts
 * "CSharp" with extension csscript, uses the C# LINQ-to-EF editor language and starts the
 * CSharpCommon engine.
 */
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine.Linq;

using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Query.Editor
{
    public class CSharpCommonScriptEditor : BaseLinqQueryControl
    {
        string defText = @"string str=""Hello World"";
Output(str, ""Merhaba Dünya"");

int x=10;
Output(x);
";

        public override void BeginEditorInit()
        {
            SetContent(defText);
            ScriptName = "CSharp";
            ScriptExtension = "csscript";
            InitLanguage(QueryEditorType.CSharpLINQToEF);
            InitScriptEngine(ScriptEngineType.CSharpCommon,ScriptLanguage.CSharp,true);
        }

    }
}
