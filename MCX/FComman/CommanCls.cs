using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace FComman
{
    /// <summary>
    /// Small checks shared by the windows and view models.
    /// </summary>
    public static class CommanCls
    {
        /// <summary>
        /// True when any network connection is up; it does not prove a server can be reached.
        /// </summary>
        public static bool IsInternetAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Internet Explorer's version text, e.g. "11.0.9600.19036". From IE 10 on the registry keeps
        /// it under svcVersion, older versions under Version.
        /// </summary>
        public static string GetIEVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
            {
                object version = key.GetValue("svcVersion") ?? key.GetValue("Version");
                return Convert.ToString(version);
            }
        }

        /// <summary>
        /// Whole days from the server date to the expiry date; negative once the expiry has passed.
        /// </summary>
        public static int Get_DifferenceBetweenDate(string expiryDate, string serverDate)
        {
            return (Convert.ToDateTime(expiryDate) - Convert.ToDateTime(serverDate)).Days;
        }

        /// <summary>
        /// True when the text holds anything but digits, so a handler can set e.Handled from it to
        /// take digits only.
        /// </summary>
        public static bool IsTextNumeric(string text)
        {
            return new Regex("[^0-9]+").IsMatch(text);
        }

        public static List<string> ReadLineByLine(string path)
        {
            return new List<string>(File.ReadAllLines(path));
        }
    }
}
