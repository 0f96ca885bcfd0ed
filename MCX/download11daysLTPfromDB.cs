using System.Collections.Generic;

namespace MCX
{
    /// <summary>
    /// The database series of closes: the URL template is filled with instrument, script and expiry,
    /// then downloaded and split as oneSDcommodityTradeDownloadDataFromDB does.
    /// </summary>
    internal static class download11daysLTPfromDB
    {
        public static List<string> _11daysLTPfromDB(string instrument, string script, string expiry, string url)
        {
            return oneSDcommodityTradeDownloadDataFromDB.dataDownload(string.Format(url, instrument, script.Replace("&", "%26"), expiry));
        }

        public static List<string> splitData(string Data, string Surl)
        {
            return oneSDcommodityTradeDownloadDataFromDB.splitData(Data, Surl);
        }
    }
}
