using Cymevio.FileMaster.Main.Data.Settings;

namespace Cymevio.FileMaster.Main.UI.Settings
{
    /// <summary>
    /// The "General" options page: the general settings that the data tabs and snippets read.
    /// </summary>
    public class GeneralSettingsEditor : SettingsPage
    {
        public GeneralSettingsEditor(GeneralSettings gs)
            : base("General")
        {
            AddNumber("Rows per page of a data tab", gs.SqlPagingCount, 1, v => gs.SqlPagingCount = v);
            AddText("SQL template folder (snippets)", gs.SqlTemplateFolder, v => gs.SqlTemplateFolder = v);
        }
    }
}
