using Cymevio.Common.Framework.Settings;

namespace Cymevio.FileMaster.Main.UI.Settings
{
    /// <summary>
    /// The "SQL Editor" options page: the size of an SQL tab's result area.
    /// </summary>
    public class SqlSettingsEditor : SettingsPage
    {
        public SqlSettingsEditor(EditorSettings es)
            : base("SQL Editor")
        {
            AddNumber("Height of the result area", es.OutputHeight, 0, v => es.OutputHeight = v);
            AddNumber("Width of the result area", es.OutputWidth, 0, v => es.OutputWidth = v);
        }
    }
}
