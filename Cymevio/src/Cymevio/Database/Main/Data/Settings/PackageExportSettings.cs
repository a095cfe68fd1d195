using System;

namespace Cymevio.Database.Main.Data.Settings
{
    /// <summary>
    /// The package export's choices.
    /// </summary>
    [Serializable]
    public class PackageExportSettings
    {
        /// <summary>
        /// The package file last written.
        /// </summary>
        public string FileName = "";
    }
}
