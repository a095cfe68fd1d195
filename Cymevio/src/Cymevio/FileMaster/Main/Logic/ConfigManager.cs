using System;
using System.IO;
using System.Xml.Serialization;
using Cymevio.FileMaster.Main.Data.Settings;

namespace Cymevio.FileMaster.Main.Logic
{
    /// <summary>
    /// Reads and saves the program's settings in the user's folder.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// The folder of the settings files, under the user's application data.
        /// </summary>
        public static string SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FileMaster");

        public static string reportSettingsPath = Path.Combine(SettingsFolder, "Reports");

        private static string ConfigFile
        {
            get { return Path.Combine(SettingsFolder, "AppConfig.xml"); }
        }

        private static string SettingsFile
        {
            get { return Path.Combine(SettingsFolder, "AppSettings.xml"); }
        }

        /// <summary>
        /// Loads the settings into AppState; missing files leave the defaults. With no SQL template
        /// folder set, the snippets live in "Templates" under the settings folder.
        /// </summary>
        public static void ReadSettings()
        {
            AppState.appConfig = Read<AppConfig>(ConfigFile) ?? new AppConfig();
            AppState.appSettings = Read<AppSettings>(SettingsFile) ?? new AppSettings();
            if (string.IsNullOrEmpty(AppState.appConfig.GeneralSettings.SqlTemplateFolder))
            {
                AppState.appConfig.GeneralSettings.SqlTemplateFolder = Path.Combine(SettingsFolder, "Templates");
            }
        }

        public static void SaveSettings()
        {
            Directory.CreateDirectory(SettingsFolder);
            Write(ConfigFile, AppState.appConfig);
            Write(SettingsFile, AppState.appSettings);
        }

        private static T Read<T>(string file) where T : class
        {
            if (!System.IO.File.Exists(file)) return null;
            using (Stream stream = System.IO.File.OpenRead(file))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        private static void Write<T>(string file, T data)
        {
            using (Stream stream = System.IO.File.Create(file))
                new XmlSerializer(typeof(T)).Serialize(stream, data);
        }
    }
}
