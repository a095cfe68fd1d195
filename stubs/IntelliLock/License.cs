// Stand-in for the IntelliLock licensing runtime: it never finds a licence, and its trial is always over.
using System.Collections;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("FileMaster")]

namespace IntelliLock.Licensing
{
    internal class License
    {
        public static License CurrentLicense { get; } = new License();

        public LicenseStatus LicenseStatus
        {
            get { return LicenseStatus.EvaluationExpired; }
        }

        public SortedList LicenseInformation { get; } = new SortedList();

        /// <summary>
        /// The trial's allowed days; ExpirationDays_Current, the days used, is always past it.
        /// </summary>
        public int ExpirationDays
        {
            get { return 30; }
        }

        public int ExpirationDays_Current
        {
            get { return ExpirationDays + 1; }
        }

        /// <summary>
        /// Asks for a licence key to be accepted for the program in folder; no key is accepted.
        /// </summary>
        public bool Activate(string key, string folder)
        {
            return false;
        }
    }
}
