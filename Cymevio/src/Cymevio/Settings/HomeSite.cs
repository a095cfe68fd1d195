using System.Configuration;

namespace Cymevio.Settings
{
    /// <summary>
    /// The program's web addresses, read from the appSettings of its configuration file.
    /// </summary>
    public static class HomeSite
    {
        /// <summary>
        /// A text file that holds the latest version number.
        /// </summary>
        public static string UpdateCheckUri { get; set; } = ConfigurationManager.AppSettings["UpdateCheckUri"];

        /// <summary>
        /// The page the latest version is downloaded from.
        /// </summary>
        public static string DownloadUri { get; set; } = ConfigurationManager.AppSettings["DownloadUri"];
    }
}
