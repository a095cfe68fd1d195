/*
 * Reads the current IntelliLock license and publishes the result through static fields that other
 * code reads afterwards. Those fields only mean something once ReadLicenseInformation has run;
 * until then IsLicensed stays true, DaysLeft stays -1 and the text fields are empty. A licensed
 * run builds a display string from the license's key/value pairs. An unlicensed run computes the
 * remaining trial days and may set AppState.TrialExpired.
 */
using System;

namespace Cymevio.FileMaster.Main
{
    public static class LicenseManager
    {
        public static bool IsLicensed = true;

        public static int DaysLeft = -1;

        public static string LicenseInfo = "";

        
        public static string BuildInfo = "";

        #region Public Methods

        /// <summary>
        /// Reads the license information.
        /// </summary>
        public static void ReadLicenseInformation()
        {
            // Set on every call, whatever the license status turns out to be.
            AppState.IsStandartLicensed = true;

            string licinfo = "";
            if (IntelliLock.Licensing.License.CurrentLicense.LicenseStatus == IntelliLock.Licensing.LicenseStatus.Licensed)
            {   
                IsLicensed = true;
                licinfo = "";

                string sLicensee = "";
                string sLicenseType = "";
                string sExpDate = "";
                string sVersion = "";
                string sCompanyName = "";
                string sRegisteredTo = "";

                // Keys are matched case-insensitively and unrecognized keys are ignored. If a key
                // repeats, its last value wins.
                for (int i = 0; i < IntelliLock.Licensing.License.CurrentLicense.LicenseInformation.Count; i++)
                {
                    string sKey = IntelliLock.Licensing.License.CurrentLicense.LicenseInformation.GetKey(i).ToString();
                    string sValue = IntelliLock.Licensing.License.CurrentLicense.LicenseInformation.GetByIndex(i).ToString();

                    if (sKey.Equals("licensee_contactname", StringComparison.OrdinalIgnoreCase))
                        sRegisteredTo = sValue;
                    else if (sKey.Equals("licensee_company", StringComparison.OrdinalIgnoreCase))
                        sCompanyName = sValue;
                    else if (sKey.Equals("licensee_title", StringComparison.OrdinalIgnoreCase))
                        sLicensee = sValue;
                    else if (sKey.Equals("licensee_product", StringComparison.OrdinalIgnoreCase))
                        sVersion = sValue;

                    // Only the values "0" and "365243" produce "never". Any other expiration value
                    // leaves the Expiration part of the text empty.
                    if (sKey.Equals("expiration_date", StringComparison.OrdinalIgnoreCase))
                    {
                        if (sValue.Equals("0"))
                            sExpDate = "never";
                        else if (sValue.Equals("365243"))
                            sExpDate = "never";
                    }
                }
                // The contact name is used when present; otherwise the company and title are
                // shown. Placeholder {1} or {2} is the newline, written twice to leave a blank
                // line.
                if(!String.IsNullOrEmpty(sRegisteredTo))                
                    licinfo = String.Format("Licensed to: {0}, {1}{1}Registered version: {2}{1}Expiration: {3}", sRegisteredTo, Environment.NewLine, sVersion, sExpDate);                                            
                else
                    licinfo = String.Format("Licensed to: {0}, {1}{2}{2}Registered version: {3}{2}Expiration: {4}", sCompanyName, sLicensee, Environment.NewLine, sVersion, sExpDate);                                            
            }
            else
            {
                IsLicensed = false;
                int expdays = IntelliLock.Licensing.License.CurrentLicense.ExpirationDays;
                int cural = IntelliLock.Licensing.License.CurrentLicense.ExpirationDays_Current;

                // Remaining trial days: with 30 days allowed and 12 used, DaysLeft is 18. A result
                // of zero still counts as an active trial; only a negative result is treated as
                // expired.
                DaysLeft = expdays - cural;

                if (DaysLeft < 0)
                {
                    // Clamped so callers never see a negative count. The info text stays empty for
                    // an expired trial.
                    DaysLeft = 0;
                    
                    AppState.TrialExpired = true;
                    licinfo = "";                    
                }
                else
                {
                    licinfo = "Unregistered version" + Environment.NewLine + "Trial period ends over " + DaysLeft;
                }
            }
            // Filled on both paths from the Windows Forms product version.
            BuildInfo = "Build: " + System.Windows.Forms.Application.ProductVersion;
            LicenseInfo = licinfo;
        }
        #endregion
    }
}
