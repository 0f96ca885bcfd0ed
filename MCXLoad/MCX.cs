/*
 * Drives a hosted WinForms WebBrowser through an MCX commodity bhav-copy page and turns the result
 * into price lists. The constructor navigates to the page, LoadExpiry selects a symbol and reads
 * its expiry dates, and scrapTable selects an expiry, fills the date boxes, clicks Go and parses
 * the table. Each wait starts a WinForms timer and pumps messages with Application.DoEvents until
 * the timer's tick disables it, so these calls block the caller while the page's scripts run. The
 * HtmlAgilityPack document is refreshed from the browser on DocumentCompleted and after Go, and
 * extractOptions reads dropdown options from it. The expected order is construct, let the page
 * load, extractSymbol with symbol true, LoadExpiry, then scrapTable, with the outcome in
 * IsTableLoaded and errorMsg.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace MCXLoad
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class MCX
    {
        #region variables

        private const string mcxUrl = "http://classic.mcxindia.com/SitePages/BhavCopyCommodityWise.aspx";

        /// <summary>
        /// Position of the chosen symbol in _symbol, reused as the option position in the live
        /// mDdlSymbol dropdown.
        /// </summary>
        private int SelectedSymbolIndex;

        private int SelectedExpiryIndex;
        public WebBrowser webBrowser = new WebBrowser();

        public bool expLoaded;
        public bool symLoaded;

        /// <summary>
        /// wait4Browser2Load polls this timer's Enabled flag, and Delayed(int) replaces it with a
        /// new timer on every wait.
        /// </summary>
        private System.Windows.Forms.Timer expiryMCXTimer = new System.Windows.Forms.Timer();

        private System.Windows.Forms.Timer dataMCXTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer timer;
        private HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
        /// <summary>
        /// Till and Today give a window from 30 days ago to yesterday, computed once at
        /// construction and used only by setDateRange.
        /// </summary>
        private DateTime Till = DateTime.Now.AddDays(-30);
        private DateTime Today = DateTime.Now.AddDays(-1);

        private List<string> allCommodityExpiry = new List<string>();

        public List<string> McxSymbolExpiry = new List<string>();
        private List<string> _symbol = new List<string>();

        private string _selectedSymbol = string.Empty;
        /// <summary>
        /// The same window, written into the live browser's date boxes by ClickGo.
        /// </summary>
        private DateTime _from = DateTime.Now.AddDays(-30);
        private DateTime _to = DateTime.Now.AddDays(-1);
        private string _selectedExpiry;
        private DateTime _today;
        private DateTime _expiry;

        /// <summary>
        /// Rebuilt by each scraping call, with entry k taken from table row k+2 and at most 11
        /// entries.
        /// </summary>
        public List<double> commoHigh;

        public List<double> commoClose;
        public List<double> commoLow;
        public bool IsTableLoaded;
        public string errorMsg;

        #endregion variables

        #region constructors

        /// <summary>
        /// Navigation is asynchronous, so webBrowser.Document can be used only after
        /// DocumentCompleted has fired, which needs the message loop to run.
        /// </summary>
        public MCX()
        {
            webBrowser.ScriptErrorsSuppressed = true;
            webBrowser.DocumentCompleted
            += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            webBrowser.Navigate(mcxUrl);
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            doc.LoadHtml(webBrowser.DocumentText);
        }

        public void LoadExpiry(string symbol)
        {
            // _symbol must already have been filled by extractSymbol with symbol true, or no index
            // will be found.
            SelectedSymbolIndex = _symbol.IndexOf(symbol);
            doSymbolChange(SelectedSymbolIndex);
            // Runs after the wait in doSymbolChange, so it reads the expiry dropdown the page
            // rebuilt for the new symbol.
            extractExpiryDate();
        }

        #endregion constructors

        #region expiry date methods

        /// <summary>
        /// Do the change on the Symbol to Load Expiry Date URL
        /// </summary>
        /// <param name="SelectedSymbol"></param>
        private void doSymbolChange(int SelectedSymbol)
        {
            // Setting the selected attribute does not fire the page's script, so onchange is
            // invoked explicitly to make the page reload its expiry list.
            webBrowser.Document.GetElementById("mDdlSymbol").All[SelectedSymbol].SetAttribute("selected", "selected");
            webBrowser.Document.GetElementById("mDdlSymbol").InvokeMember("onchange");
            wait4Browser2Load();
        }

        /// <summary>
        /// Wait function
        /// </summary>
        private void wait4Browser2Load()
        {
            // The wait is a fixed 4 seconds, not tied to load completion; the loop keeps messages
            // flowing so the browser can load and the timer can tick.
            Delayed(4000);
            while (expiryMCXTimer.Enabled)
            {
                Application.DoEvents();
            }
        }

        #endregion expiry date methods

        /// <summary>
        /// Scrap Table from MCX
        /// </summary>
        /// <param name="SelectedSymbol"></param>
        /// <param name="SelectedExpiry"></param>
        public void scrapTable(string SelectedSymbol, string SelectedExpiry)
        {
            _selectedExpiry = SelectedExpiry;
            _selectedSymbol = SelectedSymbol;

            if (!String.IsNullOrWhiteSpace(webBrowser.DocumentText))
            {
                // Positions in McxSymbolExpiry, built by extractExpiryDate, are used directly as
                // option positions in mDdlExpDate.
                int expiryDateIndex = McxSymbolExpiry.IndexOf(SelectedExpiry);
                doChangeExpiry(expiryDateIndex);
            }
            else
            {
                System.Windows.MessageBox.Show("Web Browser Content is Empty.");
            }
        }

        /// <summary>
        /// Select the Expiry Date and load the table.
        /// </summary>
        /// <param name="expiryDateIndex"></param>
        private void doChangeExpiry(int expiryDateIndex)
        {
            webBrowser.Document.GetElementById("mDdlExpDate").All[expiryDateIndex].SetAttribute("selected", "selected");

            _today = System.DateTime.Now;
            // Convert.ToDateTime parses with the current culture, so the expiry text must be in a
            // format that culture accepts.
            _expiry = Convert.ToDateTime(_selectedExpiry);

            // Comparing yyyyMMdd integers ignores the time of day, so an expiry that falls on
            // today still passes and only earlier days are rejected.
            int compareDate = Convert.ToInt32(_today.ToString("yyyyMMdd"));
            int actDate = Convert.ToInt32(_expiry.ToString("yyyyMMdd"));

            if (actDate >= compareDate)
            {
                if (LoadSymbolTable())
                {
                    IsTableLoaded = true;
                }
                else
                {
                    IsTableLoaded = false;
                    // DecodeErrorMsg splits at the first comma: the title becomes "119.Data
                    // Loading Error" and the body is the text after the comma.
                    errorMsg = "119.Data Loading Error, Error While Loading MCX data.";
                }
            }
            else
            {
                IsTableLoaded = false;
                // Messages use the form "number.title, body" so that DecodeErrorMsg can split them
                // into a caption and a body.
                errorMsg = "125.Script Already Expired, Choose proper Expiry Date";
            }
        }

        /// <summary>
        /// To Click the 'Go' button on the page to display Table.
        /// </summary>
        /// <returns></returns>
        private bool LoadSymbolTable()
        {
            // ClickGo returns true in every case, so success depends only on scraping the HTML
            // copied in after the wait.
            ClickGo();
            Browser2HtmlAgilityDoc();
            if (scraping())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To Click the 'Go' button on the page to display Table.
        /// </summary>
        /// <returns></returns>
        private bool ClickGo()
        {
            // The date boxes take MM/dd/yyyy text, and the click posts the page with these values.
            webBrowser.Document.GetElementById("mTbfromDate").SetAttribute("value", _from.ToString("MM/dd/yyyy"));
            webBrowser.Document.GetElementById("mTbToDate").SetAttribute("value", _to.ToString("MM/dd/yyyy"));
            webBrowser.Document.GetElementById("mImgBtnGo").InvokeMember("click");
            wait4Browser2Load();
            return true;
        }

        /// <summary>
        /// This is to load Agiity Doc from WebBrowser
        /// </summary>
        private void Browser2HtmlAgilityDoc()
        {
            // If the browser has no text, doc keeps its previous content and scraping parses that
            // instead.
            if (!String.IsNullOrWhiteSpace(webBrowser.DocumentText)) doc.LoadHtml(webBrowser.DocumentText);
        }

        /// <summary>
        /// To Scrap Data From the LoadSymbol selected after clicking GO.
        /// </summary>
        /// <returns></returns>
        private bool scraping()
        {
            // The lists are replaced before parsing, so after an exception they hold only the rows
            // added before the failure.
            commoHigh = new List<double>();
            commoLow = new List<double>();
            commoClose = new List<double>();
            const string columnXpath = ".//tr[{0}]/td[{1}]";
            string columnCollection;
            try
            {
                // Takes the first tbody in the whole document, so the result table must be the
                // first one on the page.
                HtmlAgilityPack.HtmlNode tdocNode = doc.DocumentNode.SelectSingleNode("//tbody[1]");
                // The XPaths start with .// so they search only within tdocNode: rows of other
                // tables on the page are neither counted nor read.
                int range = tdocNode.SelectNodes(".//tr").Count<HtmlNode>();
                // Row 1 is skipped as the header. For example, 20 rows are capped at 12, and rows
                // 2 to 12 give 11 values per list.
                if (range > 12) range = 12;

                for (int i = 2; i <= range; i++)
                {
                    //High
                    columnCollection = string.Format(columnXpath, i, 5);
                    commoHigh.Add(Convert.ToDouble(tdocNode.SelectSingleNode(columnCollection).InnerText));
                    //Low
                    columnCollection = string.Format(columnXpath, i, 6);
                    commoLow.Add(Convert.ToDouble(tdocNode.SelectSingleNode(columnCollection).InnerText));
                    //Close
                    columnCollection = string.Format(columnXpath, i, 7);
                    commoClose.Add(Convert.ToDouble(tdocNode.SelectSingleNode(columnCollection).InnerText));

                }
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Change the Date format to a friendly format.
        /// </summary>
        /// <param name="Dates"></param>
        /// <returns></returns>
        private List<string> ChangeDateFormat(List<string> Dates)
        {
            List<string> newDates = new List<string>();
            foreach (string date in Dates)
            {
                string pattern = "M/dd/yyyy h:mm:ss tt";
                // ParseExact throws if an entry does not match the pattern exactly, and the output
                // is the day without a leading zero, an upper-case three-letter month and a
                // four-digit year.
                DateTime dateTime = DateTime.ParseExact(date, pattern, System.Globalization.CultureInfo.InvariantCulture);
                newDates.Add(dateTime.ToString("dMMMyyyy").ToUpper());
            }
            return newDates;
        }

        /// <summary>
        /// Serves to extract values of Symbol of Expiry Date from the loaded document.
        /// </summary>
        /// <param name="selectID"></param>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public System.Collections.ObjectModel.ObservableCollection<string> extractSymbol(string selectID, bool symbol)
        {
            return extractOptions(selectID, symbol);
        }

        /// <summary>
        /// Used internally by extractSymbol.
        /// This extract_options() is slightly modified to work with the mcx-specific code
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<string> extractOptions(string selectId, bool symbol)
        {
            System.Collections.ObjectModel.ObservableCollection<String> strArrSelOptions
                = new System.Collections.ObjectModel.ObservableCollection<string>();
            HtmlAgilityPack.HtmlNodeCollection collection = null;

            // Matches option elements nested anywhere under the select with that id.
            string xpathSelect = string.Format("//select[@id='{0}']//option", selectId);

            try
            {
                // HtmlAgilityPack returns null when nothing matches, and a swallowed exception
                // also leaves null, so both cases yield an empty collection.
                collection = doc.DocumentNode.SelectNodes(xpathSelect);
            }
            catch (Exception)
            {
            }
            if (collection != null)
            {
                foreach (HtmlAgilityPack.HtmlNode node in collection)
                {
                    strArrSelOptions.Add(node.Attributes["value"].Value);
                    // _symbol is only appended to, so repeated calls add duplicates, and IndexOf
                    // then finds the first copy.
                    if (symbol) _symbol.Add(node.Attributes["value"].Value);
                }
            }
            return strArrSelOptions;
        }

        /// <summary>
        /// Sets TillToday date range to the HTML
        /// </summary>
        public void setDateRange()
        {
            // Edits only the parsed doc, not the live browser, so it has no effect on what the
            // page posts.
            doc.GetElementbyId("mTbfromDate").SetAttributeValue("value", Till.ToString("MM/dd/yyyy"));
            doc.GetElementbyId("mTbToDate").SetAttributeValue("value", Today.ToString("MM/dd/yyyy"));
        }

        private bool ReadExpiryDates(int time)
        {
            System.Threading.Thread.Sleep(time);
            return true;
        }

        private void Load_CommodityExpiryDate()
        {
            // A one-shot timer runs extractExpiryDate after about one second.
            Delayed(1000, () => { extractExpiryDate(); });
        }

        #region Old Code stuff

        private void expiryMCXTimer_Tick(object sender, EventArgs e)
        {
            if (webBrowser != null)
            {
                extractExpiryDate();
                expiryMCXTimer.Stop();
                expiryMCXTimer.Enabled = false;
                expLoaded = true;
                System.Windows.MessageBox.Show("Tick Completed");
            }
        }

        private void Delayed(int delay, Action action)
        {
            // The timer runs the action on its first tick and then stops, and each call replaces
            // the shared timer field.
            timer = new System.Windows.Forms.Timer();
            timer.Interval = delay;
            timer.Tick += (s, e) =>
            {
                action();
                timer.Stop();
            };
            timer.Start();
        }

        private void Delayed(int delay)
        {
            // The tick only disables the timer, which is the signal that wait4Browser2Load is
            // waiting for.
            expiryMCXTimer = new System.Windows.Forms.Timer();
            expiryMCXTimer.Interval = delay;
            expiryMCXTimer.Tick += (s, e) =>
            {
                expiryMCXTimer.Stop();
                expiryMCXTimer.Enabled = false;
            };
            expiryMCXTimer.Enabled = true;
            expiryMCXTimer.Start();
        }

        public void extractExpiryDate()
        {
            // Reads the live browser's dropdown rather than doc, so it sees options the page's
            // script has just rebuilt.
            HtmlElement expiryDate = webBrowser.Document.All["mDdlExpDate"];
            // The select's inner text is split on spaces, so every option text must be a single
            // token without spaces, and the first token is dropped.
            allCommodityExpiry = expiryDate.InnerText.Split(' ').ToList();
            allCommodityExpiry.RemoveAt(0);
            allCommodityExpiry = allCommodityExpiry.ConvertAll<string>(da => da.ToUpper());
            McxSymbolExpiry = allCommodityExpiry.ToList();
        }

        #endregion Old Code stuff

        public bool DecodeErrorMsg(string ErrorMSG)
        {
            // The ErrorMSG text must contain a comma. For example, "125.Script Already Expired,
            // Choose proper Expiry Date" gives the caption "125.Script Already Expired" and a body
            // that keeps the leading space.
            System.Windows.MessageBox.Show(ErrorMSG.Substring(ErrorMSG.IndexOf(',') + 1), ErrorMSG.Substring(0, ErrorMSG.IndexOf(',')));
            return true;
        }
    }
}
