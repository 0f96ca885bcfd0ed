// VersionHelper.CheckForNewVersion is a stand-in for the trial's update service, which this repository
// names no address for; IsWindows8OrNewer is real.
using System;

namespace MCX
{
    /// <summary>
    /// Checks that go with the update prompt of the login windows.
    /// </summary>
    public class VersionHelper
    {
        public bool IsWindows8OrNewer()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 2);
        }

        /// <summary>
        /// Stand-in for the update service of the trial, which this repository names no address for:
        /// it offers no version newer than Ver.SoftVersionCls.softwareVersion, so no update is
        /// prompted.
        /// </summary>
        public bool CheckForNewVersion()
        {
            return false;
        }
    }
}
