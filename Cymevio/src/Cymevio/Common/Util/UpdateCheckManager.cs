using System;
using Cymevio.Common.Web;

namespace Cymevio.Common.Util
{
    /// <summary>
    /// Asks the update site for the latest version of the program.
    /// </summary>
    public class UpdateCheckManager
    {
        public delegate void UpdateEvent(Version currentVer, Version newVer, bool update);

        public event UpdateEvent OnUpdate;

        /// <summary>
        /// Reads the latest version number, the text at uri, and tells OnUpdate whether it is newer
        /// than version.
        /// </summary>
        public void CheckForUpdate(string uri, Version version)
        {
            Version latest = new Version(new WebFetch().Fetch(uri).Trim());
            OnUpdate?.Invoke(version, latest, latest > version);
        }
    }
}
