
/*
 * Sets up a query editor for VB.NET scripts: it names the script type and file extension, loads a
 * short sample script, then selects the VB.NET language and the common VB.NET script engine.
 */
using Cymevio.Database.Shared.Win.Editor;
using Cymevio.Database.Query.Engine.Linq;

namespace Cymevio.Database.Query.Editor
{
    public class VBNetCommonScriptEditor : BaseLinqQueryControl
    {
        private string defText = 
    "Dim str As String = \"Hello World\"\r\nOutput(str, \"Merhaba Dünya\")\r\n\r\nDim x As Integer = 10\r\nOutput(x)\r\n";

        public override void BeginEditorInit()
        {
            this.ScriptName = "VB.Net";
            this.ScriptExtension = "vbnscript";

            SetContent(defText);

            InitLanguage(QueryEditorType.VBNetScript);

            InitScriptEngine(ScriptEngineType.VBNetCommon, ScriptLanguage.VBNet, true);
        }
    }
}
