/*
 * Downloads one page's bytes asynchronously with a WebClient and returns them as a UTF-8 string
 * from a blocking call. getSite sets headers, attaches the handlers and starts the download, then
 * polls until the completion handler has filled downloadedData. Meanwhile the progress handler
 * updates TotalDownloaded, which raises PropertyChanged so a bound view can show the percentage.
 * downloadedData is shared between getSite and the completion handler, and stays null until
 * completion assigns it.
 */
using System;
using System.Net;
using System.Threading;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace siteDownLoadHelper
{
    public class downloadSiteCls : INotifyPropertyChanged
    {
        #region Public Declarations
        private Uri _url;
        public WebClient downloader;
        public string downloadedData;
        private int _totalDownloaded;
        private byte[] raw;
        #endregion

        #region Constructor
        public downloadSiteCls(Uri url)
        {
            _url = url;
            downloader = new WebClient();
        }
        #endregion

        #region Public Methods
        public string getSite()
        {
            downloader.Headers[HttpRequestHeader.Accept] = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            downloader.Headers.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.31 (KHTML, like Gecko) Chrome/26.0.1410.64 Safari/537.31 Edge/12.10136");
            // A null proxy sends the request directly rather than through the system's default
            // proxy.
            downloader.Proxy = null;
            downloader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloader_DownloadProgressChanged);
            downloader.DownloadDataCompleted += new DownloadDataCompletedEventHandler(downloader_DownloadDataCompleted);
            // If a download is already running, the wait is skipped and whatever downloadedData
            // holds, possibly null, is returned.
            if (!downloader.IsBusy)
            {
                downloader.DownloadDataAsync(_url);
                // Blocks the caller until the completed handler has stored the result, pumping
                // window messages so the interface stays responsive and progress and completion
                // events can be delivered.
                while (downloader.IsBusy || downloadedData == null)
                {
                    Thread.Sleep(1000);
                    Application.DoEvents();
                }

                  
            }
            // Disposing here limits the WebClient's lifetime to a single getSite call.
            downloader.Dispose();
            return downloadedData;
        }
        void downloader_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                // e.Result throws when the download failed or was cancelled, so a failure yields
                // an empty string, which still ends the polling loop.
                downloadedData = Encoding.UTF8.GetString(e.Result);
            }
            catch (Exception)
            {
                downloadedData = string.Empty;
            }
        }

        void downloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Stores a percentage from 0 to 100, not a byte count.
            TotalDownloaded = e.ProgressPercentage;
        }
        #region Property
        public int TotalDownloaded
        {
            get { return _totalDownloaded; }
            set
            {
                _totalDownloaded = value;
                OnPropertyChanged("TotalDownloaded");
            }
        }

        #endregion
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string memberName)
        {
            // Copying the delegate first keeps the last subscriber from leaving between the null
            // check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(memberName));
            }
        }
        #endregion
    }
}
