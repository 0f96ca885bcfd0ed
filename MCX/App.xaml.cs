using System;
using System.Collections.Generic;
using System.Windows;

namespace MCX
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        public string Company => "Contoso Markets";
        public string Softname => "";


        /// <summary>
        /// base.OnStartup runs before the bootstrapper so system-level startup finishes before the
        /// shell is built.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        // When running the application, BootStrapper is run first to create and initialize the shell before 
        // allowing it to be displayed. Note that we must call base.OnStartup first, to handle
        // any system-level processing that needs to be done.
        {

            // Always call the base
            base.OnStartup(e);

            BootStrapper bs = new BootStrapper();
            bs.Run();

        }
    }
    internal class oneSDcommodityTradeDownloadDataFromDB
    {
        /// <summary>
        /// Returns an empty list when offline or when the download is blank or whitespace,
        /// otherwise a single item holding the whole text.
        /// </summary>
        public static List<string> dataDownload(string url)
        {
            List<string> lstData = new List<string>();

            if (FComman.CommanCls.IsInternetAvailable())
            {
                // With no arguments given, Format leaves the text unchanged except that braces are
                // read as format items, so a URL with "{" throws.
                string urlstring = string.Format(url);
                siteDownLoadHelper.downloadSiteCls sObj = new siteDownLoadHelper.downloadSiteCls(new Uri(urlstring));

                string Data = sObj.getSite();

                if (!string.IsNullOrWhiteSpace(Data))
                {
                    lstData.Add(Data);
                }
            }

            return lstData;
        }

        public static List<string> splitData(string Data, string Surl)
        {
            string[] sstrArray;


            // Only the 11-day LTP source uses '!' as its separator; every other URL is split on
            // commas.
            if (Surl == StocksScannerMainClass._11daysLtpUrl)
            {
                sstrArray = Data.Split('!');
            }
            else
            {
                sstrArray = Data.Split(',');
            }

            // Split keeps empty entries, so a trailing separator adds a final empty string.
            List<string> lstData = new List<string>(sstrArray);
            return lstData;
        }
    }
}
