using System;
using System.Windows.Forms;
using Cymevio.FileMaster.Main.Logic;

namespace Cymevio.FileMaster.Main
{
    static class Program
    {
        /// <summary>
        /// Reads the settings and the licence, then runs the main window; a project file named on
        /// the command line is opened.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            ConfigManager.ReadSettings();
            LicenseManager.ReadLicenseInformation();
            using (MainFrame mainFrame = new MainFrame())
            {
                if (args.Length > 0)
                    mainFrame.OpenProject(args[0]);
                Application.Run(mainFrame);
            }
            ConfigManager.SaveSettings();
        }
    }
}
