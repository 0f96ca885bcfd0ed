/*
 * Reads the running assembly file's product version and parses it into a Version on every access.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace MCX.Ver
{
    public class SoftVersionCls
    {
        public static Version softwareVersion
        {
            get {
                Assembly assmblyObj = Assembly.GetExecutingAssembly();
                FileVersionInfo fileverObj = FileVersionInfo.GetVersionInfo(assmblyObj.Location);
                // Throws if ProductVersion is not dotted numbers.
                Version vObj = new Version(fileverObj.ProductVersion);
                return vObj;
            }
        }
    }
}
