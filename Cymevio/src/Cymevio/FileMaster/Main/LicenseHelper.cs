using Cymevio.Framework.Services;

namespace Cymevio.FileMaster.Main
{
    /// <summary>
    /// The free edition's gate in front of the licensed tools.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// True, after telling the user, when no licence was found and the trial is over: the
        /// caller then stops. The licence is read first if nothing has read it yet.
        /// </summary>
        public static bool CheckFreeVersion()
        {
            if (LicenseManager.BuildInfo.Length == 0)
                LicenseManager.ReadLicenseInformation();
            if (LicenseManager.IsLicensed || !AppState.TrialExpired)
                return false;
            AppState.GetService<IMessageService>().ShowWarningDialog("The trial period is over: this tool needs a licence.");
            return true;
        }
    }
}
