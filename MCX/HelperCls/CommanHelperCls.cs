using System;
using System.Windows.Threading;
using System.IO;
using MCX.Global;

namespace MCX.HelperCls
{
    public class CommanHelperCls
    {
        /// <summary>
        /// Resolved once, when the class is first used.
        /// </summary>
        static string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        /// <summary>
        /// Runs an empty delegate at Background priority so that pending higher-priority dispatcher
        /// work is processed first; this must be called from a thread that has Application.Current.
        /// </summary>
        public static void DoEvents()
        {
            Action EmptyDelegate = delegate() { };
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, EmptyDelegate);
        }
        public static string MyDocumentPath
        {
            get { return path; }
        }

        /// <summary>
        ///function getUserID
        ///checks the existence of the given file (tempProfilePath) and of profilePATH, profilePATH taking precedence,
        ///and returns the first line of the chosen file
        ///</summary>
        /// <returns> string holding the first line of the profile file, or "File Exception" when it cannot be read</returns>
        public static string getUserID(string tempProfilePath)
        {
            // profilePATH is checked second, so it wins when both files exist.
            string userID = string.Empty;
            string profilePath = string.Empty;
            if (File.Exists(tempProfilePath))
            {
                profilePath = tempProfilePath;
            }
            if (File.Exists(ConstantCls.profilePATH))
            {
                profilePath = ConstantCls.profilePATH;
            }
            // When neither file exists, profilePath is still empty, the reader throws, and "File
            // Exception" is returned; an empty file gives null.
            try
            {
                using (StreamReader sw = new StreamReader(profilePath))
                {
                    userID = sw.ReadLine();
                }
            }
            catch (Exception)
            {
                return userID = "File Exception";
            }
            return userID;
        }
    }
}
