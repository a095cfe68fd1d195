using System;
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Settings;
using Cymevio.Common.Serialization;

namespace Cymevio.FileMaster.Main.Data.Settings
{
    /// <summary>
    /// The program's configuration, saved with its settings: general and editor settings and the
    /// recently opened files.
    /// </summary>
    [Serializable]
    public class AppConfig
    {
        private const int MaxRecentFiles = 10;

        public GeneralSettings GeneralSettings = new GeneralSettings { SqlPagingCount = 100 };

        public EditorSettings EditorSettings = new EditorSettings();

        public List<string> RecentFiles = new List<string>();

        /// <summary>
        /// Puts the file first in the recent files.
        /// </summary>
        public void NoteRecentFiles(string fileName)
        {
            RecentFiles.Remove(fileName);
            RecentFiles.Insert(0, fileName);
            if (RecentFiles.Count > MaxRecentFiles)
                RecentFiles.RemoveAt(MaxRecentFiles);
        }

        /// <summary>
        /// A copy made through the XML form the settings are saved in.
        /// </summary>
        public object DeepClone()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                SerializationUtility.Serialize(this, stream);
                stream.Position = 0;
                return SerializationUtility.Deserialize(typeof(AppConfig), stream);
            }
        }
    }
}
