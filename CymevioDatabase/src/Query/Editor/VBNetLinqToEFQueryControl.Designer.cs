namespace Cymevio.Database.Query.Editor
{
    public class VBNetLinqToEFQueryControl : BaseLinqQueryControl
    {
        public override void BeginEditorInit()
        {
            this.FileFilter = "VB.Net LINQ to EF (*.vbnlefscript)|*.vbnlefscript";
            this.FileExtension = "*.vbnlefscript";
            this.ScriptName = "VB.Net";
            this.ScriptExtension = "vbnlefscript";
            this.SetContent(qtext);
            this.InitLanguage(Cymevio.Database.Shared.Win.Editor.QueryEditorType.VBNetLinq);
            this.InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.LinqToEF, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.VBNet, true);
        }

        string qtext = @"'The following example shows a LINQ to Entity Framework query. Use 'db' or 'context' keyword to access database entities.
'Dim result = From myorder In db.Orders
'             Select myorder
'Output the results
'Output(result, ""My Output"")";
    }
}
