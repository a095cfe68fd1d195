/*
 * Configures the LINQ to Entity Framework query editor: its file filter, its script naming, a
 * sample made only of comments, and the LinqToEF script engine.
 */
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Query.Editor
{
    public class LinqToEFQueryControl : BaseLinqQueryControl
    {
        string qtext = @"//The following example shows a LINQ to Entity Framework query. Use 'db' or 'context' keyword to access database entities.
//var result = from myorder in db.Orders
//select myorder;
//Output the results
//Output(result, ""My Output"");";

        public override void BeginEditorInit()
        {
            FileFilter = "CSharp LINQ to EF (*.cslefscript)|*.cslefscript";
            FileExtension = "*.cslefscript";
            ScriptName = "CSharp";
            ScriptExtension = "cslefscript";
            SetContent(qtext);
            InitLanguage(QueryEditorType.CSharpLINQToEF);
            InitScriptEngine(ScriptEngineType.LinqToEF,ScriptLanguage.CSharp,false);
        }

        /// <summary>
        /// Runs the base context generation first. It then hands the provider to the query engine
        /// before calling Init, so Init works with the current provider and not an earlier one.
        /// </summary>
        public override void GenerateContext()
        {
            base.GenerateContext();
            queryEngine.provider = provider;
            queryEngine.Init();
        }
    }
}
