using System;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Main.Visualizer;

namespace Cymevio.FileMaster.Main.Data.Settings
{
    /// <summary>
    /// The tools' settings, saved with the program's settings.
    /// </summary>
    [Serializable]
    public class AppSettings
    {
        public SqlExportSettings SqlExportSettings = new SqlExportSettings();

        public VisSettings VisSettings = new VisSettings();
    }
}
