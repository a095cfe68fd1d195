using System;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.FileMaster.Main.Data.Settings;
using Cymevio.Framework.Services;

namespace Cymevio.FileMaster.Main
{
    /// <summary>
    /// The running program's state: the connected provider, the settings, the licence state and
    /// the services of the main window.
    /// </summary>
    public static class AppState
    {
        public static DatabaseProvider Provider;

        public static AppConfig appConfig = new AppConfig();

        public static AppSettings appSettings = new AppSettings();

        public static bool TrialExpired;

        public static bool IsStandartLicensed;

        /// <summary>
        /// How the table list shows its items.
        /// </summary>
        public static View listView = View.Details;

        /// <summary>
        /// The main window's service provider.
        /// </summary>
        public static IFrameworkServiceProvider ServiceProvider;

        public static T GetService<T>()
        {
            return ServiceProvider.GetService<T>();
        }

        public static void SetView(string view)
        {
            listView = (View)Enum.Parse(typeof(View), view);
        }

        /// <summary>
        /// The program shows no splash screen, so there is none to close.
        /// </summary>
        public static void CloseSplashScreen()
        {
        }
    }
}
