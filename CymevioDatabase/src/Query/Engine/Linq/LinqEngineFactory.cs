/*
 * Maps an engine type to a new script engine instance and passes the script language to each
 * constructor.
 */
namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqEngineFactory
    {
        public static IScriptEngine CreateEngine(ScriptEngineType type, ScriptLanguage slang)
        {

            switch (type)
            {
                // C# and VB.NET common scripts share CommonScriptManager and differ only in the
                // language value passed in.
                case ScriptEngineType.CSharpCommon:
                    return new CommonScriptManager(slang);
                case ScriptEngineType.VBNetCommon:
                    return new CommonScriptManager(slang);
                case ScriptEngineType.FSharpCommon:
                   return new FSharpScriptEngine(slang);
                case ScriptEngineType.LinqToEF:
                   return new LinqToEFManager(slang);
                case ScriptEngineType.LinqToDataSet:
                   return new LinqToDataSetManager(slang);
                case ScriptEngineType.LinqToMongoDB:
                    return new LinqToMongoDBManager(slang);
                case ScriptEngineType.CSharpR:
                    return new LinqToRManager(slang);
                
                // LinqToSql, LinqToXml, FSharpLinqToDataset, JavaCommon, JavaScript and None fall
                // through to a null result, which callers must check.
                default:
                    break;
            }
            return null;
        }

    }
}
