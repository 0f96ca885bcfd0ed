/*
 * Fetches a live quote for an equity, stock future, index future or currency future and returns it
 * as a LiveMarketQuoteDataCls, choosing source and parser by get_Quote's instrument string.
 * get_Quote stores its inputs in fields, sets URL and calls Get_Complete_Data, which blocks on an
 * HTTP download and leaves the body in _downloadedPacket. A parser cuts a window out of that text
 * between marker strings and splits it. A splitter then fills a fresh quote by testing each item
 * for a key name and keeping only its digits and dots. Index futures instead read an HTML page by
 * XPath. URL, _downloadedPacket and liveObj are rewritten on every call, so calls on one instance
 * must not overlap.
 */
namespace FenriZa
{
    using HtmlAgilityPack;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.NetworkInformation;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Builds a quote for one instrument: equity, stock, index or currency future. Network and
    /// parse failures are shown in message boxes rather than thrown, so a caller gets null
    /// instead of an exception.
    /// </summary>
    public class LiveMarketQuoteCls
    {
        #region _URL
        /// <summary>
        /// Filled by set_Url as {0} script, {1} expiry, {2} script, {3} expiry, {4} SYSTEMDATE and
        /// {5} GUTS, so the key parameter reads FUTCUR, then script and expiry run together, two
        /// dashes and the current date.
        /// </summary>
        private string CURRENCYPATH = @"https://www1.nseindia.com/live_market/dynaContent/live_watch/get_quote/ajaxCIDGetQuoteJSON.jsp?underlying={0}&instrument=FUTCUR&expiry={1}&type=-&strike=-&key=FUTCUR{2}{3}--{4}&guts={5}";
        private string EQUITYPATH = @"https://www1.nseindia.com/live_market/dynaContent/live_watch/get_quote/GetQuote.jsp?symbol={0}&illiquid=0&smeFlag=0&itpFlag=0";
        private string INDEXPATH = @"https://www1.nseindia.com/live_market/dynaContent/live_watch/get_quote/GetQuoteFO.jsp?underlying={0}&instrument=FUTIDX&type=-&strike=-&expiry={1}";
        private string STOCKFUTUREPATH = @"https://www1.nseindia.com/live_market/dynaContent/live_watch/get_quote/GetQuoteFO.jsp?underlying={0}&instrument=FUTSTK&type=-&strike=-&expiry={1}";
        private string STOCKFUTUREPATH1 = @"https://www1.nseindia.com/live_market/dynaContent/live_watch/get_quote/ajaxFOGetQuoteJSON.jsp?underlying={0)&instrument=FUTSTK&expiry={1}&type=SELECT&strike=SELECT";

        private string EQUITYPATH2 = @"https://www.nseindia.com/api/quote-equity?symbol={0}";
        private string STOCKFUTUREPATH2 = @"https://www.nseindia.com/api/quote-derivative?symbol={0}";
        private string INDEXPATH2 = @"https://www.nseindia.com/api/quote-derivative?symbol={0}";
        /// <summary>
        /// Equity quotes are searched in these three index lists in order, NIFTY 50, then NIFTY
        /// NEXT 50, then NIFTY MIDSMALLCAP 400, stopping at the first response that holds the
        /// quoted symbol.
        /// </summary>
        private string EQUITYPATH_NIFTY_50 = @"https://www.nseindia.com/api/equity-stockIndices?index=NIFTY%2050";
        private string EQUITYPATH_NIFTY_NEXT_50 = @"https://www.nseindia.com/api/equity-stockIndices?index=NIFTY%20NEXT%2050";
        private string EQUITYPATH_NIFTY_MIDCAP_400 = @"https://www.nseindia.com/api/equity-stockIndices?index=NIFTY%20MIDSMALLCAP%20400";
        private string EQUITYPATH3 = @"https://www.nseindia.com/api/equity-stockIndices?csv=true&index=NIFTY%20NEXT%2050";
        private string EQUITYPATH_MoneyControl = @"https://priceapi.moneycontrol.com/pricefeed/nse/equitycash/{0}";
        /// <summary>
        /// {0} takes the id found in the second symbol list on the same line as the symbol in the
        /// first list, and {1} takes the expiry month number without a leading zero.
        /// </summary>
        private string STOCKFUTUREPATH_MoneyControl = @"https://api.moneycontrol.com/mcapi/v1/fno/futures/getFuturesData?fut=FUTSTK&id={0}&month={1}";
        private string INDEXPATH_MoneyControl_API = @"https://api.moneycontrol.com/mcapi/v1/fno/futures/getFuturesData?fut=FUTIDX&id={0}&month={1}";
        /// <summary>
        /// {0} and {1} are the index slug and numeric id chosen in get_Quote, and {2} is the expiry
        /// written as yyyy-MM-dd.
        /// </summary>
        private string INDEXPATH_MoneyControl_HTML = @"https://www.moneycontrol.com/india/indexfutures/{0}/{1}/{2}";

        #endregion
        /// <summary>
        /// Per-call state: get_Quote sets all four before any download, set_Url reads GUTS and
        /// SYSTEMDATE, Get_Complete_Data reads URL, and get_Parse_StockFuture_Live_Data_alternate
        /// reads INSTRUMENT.
        /// </summary>
        private string INSTRUMENT, URL, SYSTEMDATE, GUTS;
        /// <summary>
        /// Holds the last downloaded body. get_Quote clears it at the start of each call,
        /// Get_Complete_Data overwrites it, and the equity search cuts it down to a short window in
        /// place.
        /// </summary>
        private string _downloadedPacket;
        /// <summary>
        /// Every splitter replaces this with a new object and returns that same object, so a later
        /// call replaces the field but not a quote a caller already holds.
        /// </summary>
        private LiveMarketQuoteDataCls liveObj;
        /// <summary>
        /// Keep the caller's expiry and symbol as given. _SYMBOL is stored before an ampersand in
        /// the script is encoded, so symbol-list lookups and JSON matches use the raw text.
        /// </summary>
        private string _EXPIRY, _SYMBOL;
        WebClient livewebClientObj = new WebClient();

        /// <summary>
        /// Markers for NSE-style responses: a parser takes everything from the first "[{" through
        /// the last "}]", both included.
        /// </summary>
        private string STARTSTRING = "[{", ENDSTRING = "}]";
        /// <summary>
        /// Splits only between two quoted values; an unquoted number and the field after it are not
        /// separated by it, so such a pair stays in one item.
        /// </summary>
        private string[] KEYTODIVIDE = new string[] { "\",\"" };
        /// <summary>
        /// Markers for the moneycontrol futures response: the window runs from the first
        /// "lastprice" through the last "}}", so fields placed before lastprice in the body are not
        /// parsed.
        /// </summary>
        private string STARTSTRING_MC = "lastprice", ENDSTRING_MC = "}}";


        // Constructor
        public LiveMarketQuoteCls()
        {

        }

        /*
        *  external method call: To get LIVE MARKET PRICE
        *  param: _instrument, _script, _expiryDate
        */
        public LiveMarketQuoteDataCls get_Quote(string _instrument, string _script, string _expiryDate)
        {
            // GUTS is required for CURRENCY PART
            DateTime now = DateTime.Now;
            // The date part is always eight digits but the time parts are not zero-padded, so
            // 9:05:07.042 and 9:57:04.002 both append "95742" after the date.
            GUTS = (now.Date.ToString("yyyyMMdd")) + (now.Hour.ToString()) + (now.Minute.ToString()) + (now.Second.ToString()) + (now.Millisecond.ToString());
            // The month abbreviation comes from the current culture, so the date text in the
            // currency key depends on the machine's culture settings.
            SYSTEMDATE = now.ToString("ddMMMyyyy");

            INSTRUMENT = _instrument;
            _EXPIRY = _expiryDate;
            _SYMBOL = _script;

            _downloadedPacket = null;

            DateTime dateNow1, dateNow2; int dateInt1, dateInt2; string expMonth = string.Empty;
            // For an equity both integers are today, so the expiry check below always passes; for
            // futures the expiry string is parsed with Convert.ToDateTime in the current culture.
            if (INSTRUMENT == "EQUITY")
            {
                dateNow1 = DateTime.Now;
                dateInt1 = Int32.Parse(dateNow1.ToString("yyyyMMdd"));
                dateNow2 = DateTime.Now;
                dateInt2 = Int32.Parse(dateNow2.ToString("yyyyMMdd"));
            }
            else
            {
                dateNow1 = DateTime.Now;
                dateInt1 = Int32.Parse(dateNow1.ToString("yyyyMMdd"));
                // This runs before the try block, so an expiry Convert.ToDateTime cannot read
                // throws to the caller instead of showing a message box. A null expiry becomes
                // DateTime.MinValue and is then reported as past.
                dateNow2 = Convert.ToDateTime(_expiryDate);
                dateInt2 = Int32.Parse(dateNow2.ToString("yyyyMMdd"));
                // Month number without padding, so a March expiry gives "3"; only the stock-future
                // URL uses it.
                expMonth = Convert.ToString(dateNow2.Month);
            }
            // Runs outside the try block, so a null script throws to the caller. Encoding the
            // ampersand changes _script only, which feeds the index slug test and set_Url.
            if (_script.Contains('&'))
            {
                _script = _script.Replace("&", "%26");
            }
            try
            {
                // Only checks that some network interface is up; an unreachable server still fails
                // later inside the download.
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    // Comparing yyyyMMdd integers orders by calendar day regardless of the time of
                    // day, so an expiry falling today is still accepted.
                    if (dateInt2 >= dateInt1)
                    {
                        if (_downloadedPacket != null) { return get_Live_Data(_downloadedPacket, _instrument); }
                        // 1st Attempt
                        if (_downloadedPacket == null)
                        {
                            // Nothing is fetched here for an equity, so _downloadedPacket stays
                            // null and control drops into the second-attempt block that searches
                            // the index lists.
                            if (INSTRUMENT == "EQUITY")
                            {

                            }
                            else if (INSTRUMENT == "STOCK FUTURE")
                            {
                                // The two text files are read as parallel lists: line i of the
                                // first holds an exchange symbol and line i of the second holds
                                // the id the futures API expects for it.
                                HttpClient client = new HttpClient();
                                List<string> rowsInFile = new List<string>(); // Creating List of type string         
                                var stkFile = client.GetStringAsync("https://symbols.example/symbols/STK.txt").Result; // Reads raw txt file
                                // Split only on "\n", so each whole line must equal _SYMBOL
                                // exactly for IndexOf to find it.
                                rowsInFile = stkFile.Split(new string[] { "\n" }, StringSplitOptions.None).ToList(); // Convert to List

                                List<string> rowsInFileMC = new List<string>(); // Creating List of type string         
                                var stkMCFile = client.GetStringAsync("https://symbols.example/symbols/STK_MC.txt").Result; // Reads raw txt file
                                client.Dispose();
                                rowsInFileMC = stkMCFile.Split(new string[] { "\n" }, StringSplitOptions.None).ToList(); // Convert to List

                                // A symbol missing from the first file gives -1, and indexing the
                                // second list with -1 throws ArgumentOutOfRangeException, which
                                // the general catch turns into a "Live market error" message and a
                                // null result.
                                int indexofelement = rowsInFile.IndexOf(_SYMBOL);
                                string _MC_EquivalentITEM = rowsInFileMC[indexofelement];

                                URL = string.Format(STOCKFUTUREPATH_MoneyControl, _MC_EquivalentITEM, expMonth);
                                Get_Complete_Data();
                                // The stock-future body goes through the same moneycontrol parser
                                // as index futures.
                                if (_downloadedPacket != null) { return get_Live_Data_MC(_downloadedPacket, "STOCK FUTURE"); }
                            }
                            else if (INSTRUMENT == "INDEX FUTURE")
                            {
                                // Any script other than exactly "NIFTY" gets the bank nifty slug
                                // and id.
                                string _indexSlug = (_script == "NIFTY") ? "nifty" : "banknifty"; // ex: moneycontrol part
                                string _indexId = (_script == "NIFTY") ? "9" : "23"; // ex: moneycontrol part - Nifty-9 and BankNifty-23

                                string sd = dateNow2.ToString("yyyy-MM-dd");
                                URL = string.Format(INDEXPATH_MoneyControl_HTML, _indexSlug, _indexId, sd);
                                HtmlAgilityPack.HtmlDocument mydoc = getWebSite(URL);
                                // A null page falls through to the second attempt, where index
                                // futures have no fallback, so the call returns null.
                                if (mydoc != null)
                                {
                                    return get_RequiredTable_MC(mydoc);
                                }
                            }
                            else if (INSTRUMENT == "CURRENCY FUTURE")
                            {
                                // The currency path has no fallback: the parser's quote, or its
                                // null, is returned directly.
                                URL = set_Url(_instrument, _script, _expiryDate);
                                Get_Complete_Data();
                                return get_Live_Data(_downloadedPacket, _instrument);
                            }

                            // 2nd Attempt
                            if (_downloadedPacket == null)
                            {
                                // Reached for an equity, or for an index future whose page came
                                // back null; only equities are retried.
                                if (INSTRUMENT == "EQUITY")
                                {
                                    URL = EQUITYPATH_NIFTY_50;
                                    // A failed request throws out of Get_Complete_Data into the
                                    // general catch, so the search below only runs on a downloaded
                                    // body.
                                    Get_Complete_Data();

                                    // The symbol is matched as a whole quoted value, so a short
                                    // symbol does not match inside a longer symbol or another
                                    // field; the window below starts at the symbol itself.
                                    if (_downloadedPacket.Contains("\"" + _SYMBOL + "\""))
                                    {
                                        // The window is a fixed 152 characters; with fewer left
                                        // after the match's opening quote, Substring throws and
                                        // the general catch shows a message and returns null.
                                        int start = _downloadedPacket.IndexOf("\"" + _SYMBOL + "\"") + 1;
                                        int lengthRequired = 150;

                                        _downloadedPacket = _downloadedPacket.Substring(start, (lengthRequired + 2));
                                        // Splitting on quote-comma-quote only separates
                                        // neighbouring quoted values, so numeric fields stay
                                        // joined to their neighbours in one item.
                                        string[] p_temp1 = _downloadedPacket.Split(KEYTODIVIDE, StringSplitOptions.None);
                                        string[] p_temp = new string[0];
                                        // Both tests are case-sensitive, and "High" matches inside
                                        // dayHigh. When both occur, the whole window is re-split
                                        // on plain commas so each key and value becomes its own
                                        // item; every item containing "open" repeats the same
                                        // split, so the result equals one split.
                                        if (_downloadedPacket.Contains("open") && _downloadedPacket.Contains("High"))
                                        {
                                            foreach (string item in p_temp1)
                                            {
                                                if (item.Contains("open"))
                                                {
                                                    string[] parsing_new = new string[] { "," };
                                                    p_temp = _downloadedPacket.Split(parsing_new, StringSplitOptions.None);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            p_temp = p_temp1;
                                        }
                                        return get_splited_Value_alternate_3(p_temp);
                                    }
                                    else
                                    {
                                        // Clears the packet before fetching the next list; the
                                        // same 152-character window and split rules then run on
                                        // NIFTY NEXT 50.
                                        _downloadedPacket = null;
                                        URL = EQUITYPATH_NIFTY_NEXT_50;
                                        Get_Complete_Data();

                                        if (_downloadedPacket.Contains("\"" + _SYMBOL + "\""))
                                        {
                                            int start = _downloadedPacket.IndexOf("\"" + _SYMBOL + "\"") + 1;
                                            int lengthRequired = 150;

                                            _downloadedPacket = _downloadedPacket.Substring(start, (lengthRequired + 2));
                                            string[] p_temp1 = _downloadedPacket.Split(KEYTODIVIDE, StringSplitOptions.None);
                                            string[] p_temp = new string[0];
                                            if (_downloadedPacket.Contains("open") && _downloadedPacket.Contains("High"))
                                            {
                                                foreach (string item in p_temp1)
                                                {
                                                    if (item.Contains("open"))
                                                    {
                                                        string[] parsing_new = new string[] { "," };
                                                        p_temp = _downloadedPacket.Split(parsing_new, StringSplitOptions.None);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                p_temp = p_temp1;
                                            }
                                            return get_splited_Value_alternate_3(p_temp);
                                        }
                                        else
                                        {
                                            // If the symbol is in none of the three lists, this
                                            // branch ends without a return and the method returns
                                            // null.
                                            _downloadedPacket = null;
                                            URL = EQUITYPATH_NIFTY_MIDCAP_400;
                                            Get_Complete_Data();

                                            // Same window and split rules as the two searches
                                            // above, now on the MIDSMALLCAP 400 list.
                                            if (_downloadedPacket.Contains("\"" + _SYMBOL + "\""))
                                            {
                                                int start = _downloadedPacket.IndexOf("\"" + _SYMBOL + "\"") + 1;
                                                int lengthRequired = 150;

                                                _downloadedPacket = _downloadedPacket.Substring(start, (lengthRequired + 2));
                                                string[] p_temp1 = _downloadedPacket.Split(KEYTODIVIDE, StringSplitOptions.None);
                                                string[] p_temp = new string[0];
                                                if (_downloadedPacket.Contains("open") && _downloadedPacket.Contains("High"))
                                                {
                                                    foreach (string item in p_temp1)
                                                    {
                                                        if (item.Contains("open"))
                                                        {
                                                            string[] parsing_new = new string[] { "," };
                                                            p_temp = _downloadedPacket.Split(parsing_new, StringSplitOptions.None);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    p_temp = p_temp1;
                                                }
                                                return get_splited_Value_alternate_3(p_temp);
                                            }
                                        }
                                    }
                                }
                                else if ((INSTRUMENT == "STOCK FUTURE") || (INSTRUMENT == "INDEX FUTURE"))
                                {
                                    // Nothing as this site(MC) is reliable
                                }
                            }
                        }
                    }
                    else
                    {
                        // The message box blocks until closed, and the method then returns null.
                        MessageBox.Show("Expiry date is past" + Environment.NewLine + "Please choose different expiry date.");
                    }
                }
                else
                {
                    MessageBox.Show("Check your internet connection!!");
                }
            }
            catch (WebException ex)
            {
                // The HttpClient downloads here block on Task.Result, which wraps failures in
                // AggregateException, so download errors land in the general catch rather than
                // this one.
                MessageBox.Show("Url error :" + ex.Message);
            }
            catch (Exception ex)
            {
                // Also catches parse failures from the methods below, such as Substring range
                // errors, failed number conversions and null XPath nodes, and shows the exception
                // text.
                MessageBox.Show("Live market error :" + ex.Message);
            }
            // A quote parsed by this call has been returned above, so reaching here means there is
            // none; an earlier call's quote is not handed back.
            return null;
        }

        #region Get_Live_Data
        /// <summary>
        /// Routes NSE-style bodies to a parser by instrument name. Stock, index and currency
        /// futures all end in get_Parse_StockFuture_Live_Data; an unknown name shows a message and
        /// gives null.
        /// </summary>
        private LiveMarketQuoteDataCls get_Live_Data(string _downloadedPacket, string _instrument) // NSE
        {
            switch (_instrument)
            {
                case "EQUITY":
                    return get_Parse_Equity_Live_Data(_downloadedPacket);
                case "STOCK FUTURE":
                    return get_Parse_StockFuture_Live_Data(_downloadedPacket);
                case "INDEX FUTURE":
                    return get_Parse_Index_Live_Data(_downloadedPacket);
                case "CURRENCY FUTURE":
                    return get_Parse_Currency_Live_Data(_downloadedPacket);
                default:
                    MessageBox.Show("Check case");
                    return null;
            }
        }
        /// <summary>
        /// Routes moneycontrol bodies: stock and index futures share the index-future parser, and
        /// currency falls back to the NSE-style parser.
        /// </summary>
        private LiveMarketQuoteDataCls get_Live_Data_MC(string _downloadedPacket, string _instrument) // MC
        {
            switch (_instrument)
            {
                case "EQUITY":
                    return get_Equity_Live_Data_MC(_downloadedPacket);
                case "STOCK FUTURE":
                    return get_Parse_Index_Live_Data_MC(_downloadedPacket);
                case "INDEX FUTURE":
                    return get_Parse_Index_Live_Data_MC(_downloadedPacket);
                case "CURRENCY FUTURE":
                    return get_Parse_Currency_Live_Data(_downloadedPacket);
                default:
                    MessageBox.Show("Check case");
                    return null;
            }
        }
        private LiveMarketQuoteDataCls get_Equity_Live_Data_MC(string doc)
        {
            return get_Parse_Equity_Live_Data_MC(doc);
        }
        /// <summary>
        /// Extracts an equity quote from a moneycontrol price feed by windowing from the first
        /// "data" through the last "}}" and splitting on quote-comma-quote. A body with the site's
        /// error text shows a message and gives null.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_Equity_Live_Data_MC(string doc)
        {
                if (doc.Contains("An error occurred while processing your request"))
                {
                    display_Error("An error occurred while processing your request, try again");
                }
                else
                {
                    string STARTSTRING_MC_TEMP = "data", ENDSTRING_MC_TEMP = "}}";
                    // If either marker is missing, an index of -1 or a negative length makes
                    // Substring throw, and this method does not catch it.
                    int p_start = doc.IndexOf(STARTSTRING_MC_TEMP);
                    int p_last = doc.LastIndexOf(ENDSTRING_MC_TEMP);
                    // Example: "data" at 10 and the last "}}" at 90 give length 80, and the added
                    // 2 make the window end just after the closing braces.
                    int lengthRequired = p_last - p_start;

                    string window = doc.Substring(p_start, (lengthRequired + 2));
                    string[] p_temp = window.Split(KEYTODIVIDE, StringSplitOptions.None);
                    return get_splited_Equity_Value_MC(p_temp);
                }
            return null;
        }

        /// <summary>
        /// Tests run in this order and the first match wins, so an item holding both "pricecurrent"
        /// and "LP" is read as the last price, never as the low.
        /// </summary>
        private LiveMarketQuoteDataCls get_splited_Equity_Value_MC(string[] RawArray)
        {
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("priceprevclose"))
                {
                    string data = item;
                    // Keeps digits and dots only, so an item like "pricecurrent":"1520.50 becomes
                    // "1520.50"; digits inside a key name would be kept too.
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("OPN"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("HP"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("pricecurrent"))
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = get_MainData(data_ltp);
                }
                else if (item.Contains("LP"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }

            }
            return liveObj;
        }

        private LiveMarketQuoteDataCls get_Parse_Index_Live_Data_MC(string doc)
        {
            return get_Parse_IndexFuture_Live_Data_MC(doc);
        }
        /// <summary>
        /// Same error check and windowing as the equity moneycontrol parser, but the window starts
        /// at "lastprice", so that field is the first item.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_IndexFuture_Live_Data_MC(string doc)
        {
            if (doc.Contains("An error occurred while processing your request"))
            {
                display_Error("An error occurred while processing your request, try again");
            }
            else
            {
                int p_start = doc.IndexOf(STARTSTRING_MC);
                int p_last = doc.LastIndexOf(ENDSTRING_MC);
                int lengthRequired = p_last - p_start;

                string window = doc.Substring(p_start, (lengthRequired + 2));
                string[] p_temp = window.Split(KEYTODIVIDE, StringSplitOptions.None);
                return get_splited_IndexFuture_Value_MC(p_temp);
            }
            return null;
        }
        /// <summary>
        /// Tests use Contains and the first match wins: prev_close is tested before open, high and
        /// low, so a previous-close item is never read as another price.
        /// </summary>
        private LiveMarketQuoteDataCls get_splited_IndexFuture_Value_MC(string[] RawArray)
        {
            
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("prev_close"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("open"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("high"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("lastprice")) // lastPrice
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = get_MainData(data_ltp);
                }
                else if (item.Contains("low"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }
                else if (item.Contains("mkt_lot")) // marketLot
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    // The lot size is stored as a double parsed from the item's digits.
                    liveObj.marketLot = get_MainData(_temp);
                }
                else if (item.Contains("spot_price")) // underlyingValue
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    liveObj.underlyingValue = get_MainData(_temp);
                }
            }
            return liveObj;
        }

        /// <summary>
        /// Builds a quote from table chunks of a moneycontrol index-future page. The last price and
        /// lot arrive already extracted and are converted first, so non-numeric text there throws
        /// before any row is read.
        /// </summary>
        private LiveMarketQuoteDataCls get_splited_STKFuture_Value_MC_HTML(string[] RawArray, string _LTP, string _marketLot)
        {
            liveObj = new LiveMarketQuoteDataCls();
            string data_ltp = _LTP, marketLot = _marketLot;
            liveObj.marketLot = Convert.ToDouble(marketLot, CultureInfo.InvariantCulture);
            liveObj.ltp = Convert.ToDouble(data_ltp, CultureInfo.InvariantCulture);

            foreach (string item in RawArray)
            {
                if (item.Contains("Prev. Close"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    // "Prev. Close" itself contains a dot, so "Prev. Close 1234.5" reduces to
                    // ".1234.5" and dropping the leading dot leaves "1234.5". With no number after
                    // the label only the dot remains, and the empty rest becomes 0 in
                    // get_MainData.
                    string _tempSTR = data.Substring(0, 1);
                    if (_tempSTR == ".")
                        data = data.Remove(0, 1);
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("Open Price"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("High Price"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("Low Price"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }
                else if (item.Contains("Spot Price"))
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    liveObj.underlyingValue = get_MainData(_temp);
                }
            }
            return liveObj;
        }

        /// <summary>
        /// Reads the lot from the fourth row's cell of the data table inside the FR PA10 div, the
        /// last price from a paragraph of class r_28 FL or, failing that, gr_28 FL, and the other
        /// fields from the whole table.
        /// </summary>
        public LiveMarketQuoteDataCls get_RequiredTable_MC(HtmlAgilityPack.HtmlDocument webPage)
        {
            HtmlNode node_LTP = null;
            HtmlNode node_Table = null;
            HtmlNode node_marketLot = null;
            HtmlNode node_LTP_INDEXFUTURE = null;

            node_LTP = webPage.DocumentNode.SelectSingleNode("//div[@class='FR PA10']/table[@class='tbldata']/tr[4]/td");
            node_Table = webPage.DocumentNode.SelectSingleNode("//table[@class='tbldata']");

            node_LTP_INDEXFUTURE = webPage.DocumentNode.SelectSingleNode("//p[@class='r_28 FL']");
            // SelectSingleNode returns null when nothing matches, so the second class name is
            // tried only after the first finds nothing.
            if (node_LTP_INDEXFUTURE == null) node_LTP_INDEXFUTURE = webPage.DocumentNode.SelectSingleNode("//p[@class='gr_28 FL']");
            // A missing node is null here, and reading InnerText throws NullReferenceException,
            // which reaches the general catch in get_Quote.
            string _marketLot = node_LTP.InnerText;

            string tableHtml = node_Table.InnerHtml;
            string[] rowSeparators = new string[] { "tr", "/tr" };

            // Splitting on the row tag text breaks the table HTML into row-sized chunks, each
            // holding a label with its value for the splitter to match.
            string[] _parsed = tableHtml.Split(rowSeparators, StringSplitOptions.None);
            string _LTP = node_LTP_INDEXFUTURE.InnerText;

            return get_splited_STKFuture_Value_MC_HTML(_parsed, _LTP, _marketLot);
        }
        /// <summary>
        /// Delegates the download and HTML parse to DownloadSiteHelper; get_Quote treats a null
        /// result as no page.
        /// </summary>
        public HtmlAgilityPack.HtmlDocument getWebSite(string _url)
        {
            DownloadSiteHelper siteHelper = new DownloadSiteHelper();

            HtmlAgilityPack.HtmlDocument mydoc = siteHelper.getSite(_url);
            return mydoc;
        }
        /// <summary>
        /// Currency and index bodies both forward to get_Parse_StockFuture_Live_Data and so share
        /// its markers and key names.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_Currency_Live_Data(string doc)
        {
            return get_Parse_StockFuture_Live_Data(doc);
        }
        private LiveMarketQuoteDataCls get_Parse_Index_Live_Data(string doc)
        {
            return get_Parse_StockFuture_Live_Data(doc);
        }
        /// <summary>
        /// Cuts the NSE array window and splits it. Missing markers make Substring throw to the
        /// caller; a body with the site's error text gives null after a message.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_StockFuture_Live_Data(string doc)
        {
            if (doc.Contains("An error occurred while processing your request"))
            {
                display_Error("An error occurred while processing your request, try again");
            }
            else
            {
                // Example: in "x[{a}]y" the first "[{" is at 1 and the last "}]" at 4, so length 3
                // plus 2 takes five characters, "[{a}]".
                int p_start = doc.IndexOf(STARTSTRING);
                int p_last = doc.LastIndexOf(ENDSTRING);
                int lengthRequired = p_last - p_start;

                string window = doc.Substring(p_start, (lengthRequired + 2));
                string[] p_temp = window.Split(KEYTODIVIDE, StringSplitOptions.None);
                return get_splited_Future_Value(p_temp);
            }
            return null;
        }
        /// <summary>
        /// Every value goes through get_MainData, so an item like "lowPrice":"- reduces to an empty
        /// string and is stored as 0 instead of throwing.
        /// </summary>
        private LiveMarketQuoteDataCls get_splited_Future_Value(string[] RawArray)
        {

            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("prevClose"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("openPrice"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("highPrice"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("lastPrice"))
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = get_MainData(data_ltp);
                }
                else if (item.Contains("lowPrice"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }
                else if (item.Contains("marketLot"))
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    liveObj.marketLot = get_MainData(_temp);
                }
                else if (item.Contains("underlyingValue"))
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    liveObj.underlyingValue = get_MainData(_temp);
                }
            }
            return liveObj;
        }

        /// <summary>
        /// Same windowing as the stock-future parser, but any exception inside, including a missing
        /// marker, is caught here and reported as a script-code problem with a null result.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_Equity_Live_Data(string doc)
        {
            try
            {
                if (doc.Contains("An error occurred while processing your request"))
                {
                    display_Error("An error occurred while processing your request, try again");
                }
                else
                {
                    int p_start = doc.IndexOf(STARTSTRING);
                    int p_last = doc.LastIndexOf(ENDSTRING);
                    int lengthRequired = p_last - p_start;

                    string window = doc.Substring(p_start, (lengthRequired + 2));
                    string[] p_temp = window.Split(KEYTODIVIDE, StringSplitOptions.None);
                    return get_splited_Value(p_temp);
                }
            }
            catch (Exception)
            {
                display_Error("Reason check SCRIPT code.");
                return null;
            }
            return null;
        }
        /// <summary>
        /// Tests run in order and the first match wins; "open" is tested before every other key.
        /// </summary>
        private LiveMarketQuoteDataCls get_splited_Value(string[] RawArray)
        {
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("open"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("previousClose"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("lastPrice"))
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = get_MainData(data_ltp);
                }
                else if (item.Contains("dayHigh"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("dayLow"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }
            }
            return liveObj;
        }
        /// <summary>
        /// All callers strip colons first, so IndexOf(":") is -1 and the substring starts at 0:
        /// "1520.5" stays "1520.5". An empty string becomes "0". Text with two dots, such as
        /// "1.2.3", throws FormatException.
        /// </summary>
        private double get_MainData(string dataOpen)
        {
            string temp_error = "0";
            if (string.IsNullOrEmpty(dataOpen))
            {
                dataOpen = temp_error;
            }
            return Convert.ToDouble(dataOpen.Substring(dataOpen.IndexOf(":") + 1), CultureInfo.InvariantCulture);
        }
        #endregion

        #region Alternate_Method_Get_Data
        /// <summary>
        /// Finds one contract's record by a key made of FUTSTK or FUTIDX, the symbol and the
        /// expiry, takes a fixed window after it split on commas, and adds the first "marketLot"
        /// field found anywhere in the body.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_StockFuture_Live_Data_alternate(string doc)
        {
            if (doc.Contains("An error occurred while processing your request"))
            {
                display_Error("An error occurred while processing your request, try again");
            }
            else
            {
                string instrumentForStockAndIndexFuture = string.Empty;
                if (INSTRUMENT == "STOCK FUTURE")
                {
                    instrumentForStockAndIndexFuture = "FUTSTK";
                }
                else if (INSTRUMENT == "INDEX FUTURE")
                {
                    instrumentForStockAndIndexFuture = "FUTIDX";
                }
                // _EXPIRY must be a two-digit day, an English three-letter month and a four-digit
                // year; anything else throws FormatException to the caller.
                DateTime dateExpiryDate = DateTime.ParseExact(_EXPIRY, "ddMMMyyyy", CultureInfo.InvariantCulture);
                string _EXPIRYDATE = dateExpiryDate.ToString("dd-MM-yyyy");
                // For an instrument other than the two futures the prefix is empty, and the key is
                // just symbol and date.
                string quoteKey = instrumentForStockAndIndexFuture + _SYMBOL + _EXPIRYDATE;


                int p_start = doc.IndexOf(quoteKey);
                string[] separator = new string[] { "," };
                // The window is 557 characters; a key missing from the body (IndexOf gives -1) or
                // too near its end makes Substring throw.
                int lengthRequired = 555;
                string window = doc.Substring(p_start, (lengthRequired + 2));
                string[] p_temp = window.Split(separator, StringSplitOptions.None);

                int lengthRequired_temp = 25;
                // Takes 27 characters from the first "marketLot" in the whole body, not from the
                // contract's window, and splits them on commas.
                int p_start_temp = doc.IndexOf("marketLot");
                string window_temp = doc.Substring(p_start_temp, (lengthRequired_temp + 2));
                string[] p_temp_temp = window_temp.Split(separator, StringSplitOptions.None);

                // Union joins both arrays and drops repeated strings, keeping first occurrences in
                // order, so a marketLot item already in the main window appears once.
                string[] finalP_temp = p_temp.Union(p_temp_temp).ToArray();

                return get_splited_Future_Value_alternate(finalP_temp);
            }
            return null;
        }
        /// <summary>
        /// Same key tests and order as get_splited_Future_Value, applied to comma-split items.
        /// </summary>
        private LiveMarketQuoteDataCls get_splited_Future_Value_alternate(string[] RawArray)
        {
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("prevClose"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("openPrice"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("highPrice"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("lastPrice"))
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = get_MainData(data_ltp);
                }
                else if (item.Contains("lowPrice"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }
                else if (item.Contains("marketLot"))
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    liveObj.marketLot = get_MainData(_temp);
                }
                else if (item.Contains("underlyingValue"))
                {
                    string _temp = item;
                    _temp = Regex.Replace(_temp, @"[^.0-9]", "");
                    liveObj.underlyingValue = get_MainData(_temp);
                }
            }
            return liveObj;
        }
        /// <summary>
        /// Takes the window from the first "lastPrice" through the last ",\"weekHighLow" plus two
        /// characters and splits it on plain commas; any exception is reported as a script-code
        /// problem and gives null.
        /// </summary>
        private LiveMarketQuoteDataCls get_Parse_Equity_Live_Data_alternate(string doc)
        {
            try
            {
                if (doc.Contains("An error occurred while processing your request"))
                {
                    display_Error("An error occurred while processing your request, try again");
                }
                else
                {
                    int p_start = doc.IndexOf("lastPrice");
                    int p_last = doc.LastIndexOf(",\"weekHighLow");
                    string[] separator = new string[] { "," };
                    int lengthRequired = p_last - p_start;

                    string window = doc.Substring(p_start, (lengthRequired + 2));
                    string[] p_temp = window.Split(separator, StringSplitOptions.None);
                    return get_splited_Value_alternate(p_temp);
                }
            }
            catch (Exception)
            {
                display_Error("Reason check SCRIPT code.");
                return null;
            }
            return null;
        }
        /// <summary>
        /// High and low come from items containing "max" and "min"; the first match wins, with
        /// "open" tested first.
        /// </summary>
        public LiveMarketQuoteDataCls get_splited_Value_alternate(string[] RawArray)
        {
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("open"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = get_MainData(data_open);
                }
                else if (item.Contains("previousClose"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
                else if (item.Contains("lastPrice"))
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = get_MainData(data_ltp);
                }
                else if (item.Contains("max"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = get_MainData(data_high);
                }
                else if (item.Contains("min"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = get_MainData(data_low);
                }

            }
            return liveObj;
        }
        private LiveMarketQuoteDataCls get_splited_Value_alternate_2(string[] RawArray)
        {
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("open"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = Convert.ToDouble(data_open, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("ltP")) // "ltP":129.1, - NSE SITE
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = Convert.ToDouble(data_ltp, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("high"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = Convert.ToDouble(data_high, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("low"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = Convert.ToDouble(data_low, CultureInfo.InvariantCulture);
                }

            }
            return liveObj;
        }
        #endregion

        #region Alternate_2_Method_Get_Data
        private LiveMarketQuoteDataCls get_splited_Value_alternate_3(string[] RawArray)
        {
            liveObj = new LiveMarketQuoteDataCls();
            foreach (string item in RawArray)
            {
                if (item.Contains("open"))
                {
                    string data_open = item;
                    data_open = Regex.Replace(data_open, @"[^.0-9]", "");
                    liveObj.open = Convert.ToDouble(data_open, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("lastPrice"))
                {
                    string data_ltp = item;
                    data_ltp = Regex.Replace(data_ltp, @"[^.0-9]", "");
                    liveObj.ltp = Convert.ToDouble(data_ltp, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("dayHigh"))
                {
                    string data_high = item;
                    data_high = Regex.Replace(data_high, @"[^.0-9]", "");
                    liveObj.high = Convert.ToDouble(data_high, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("dayLow"))
                {
                    string data_low = item;
                    data_low = Regex.Replace(data_low, @"[^.0-9]", "");
                    liveObj.low = Convert.ToDouble(data_low, CultureInfo.InvariantCulture);
                }
                else if (item.Contains("previousClose"))
                {
                    string data = item;
                    data = Regex.Replace(data, @"[^.0-9]", "");
                    liveObj.preClose = get_MainData(data);
                }
            }
            return liveObj;
        }
        #endregion

        /// <summary>
        /// Prefixes "Error :" and a line break; the default text is the same site-error message the
        /// parsers check for.
        /// </summary>
        private void display_Error(string errorMsg = "An error occurred while processing your request, try again")
        {
            MessageBox.Show("Error :" + Environment.NewLine + errorMsg);
        }

        private string method1 = string.Empty;

        #region Download_Data
        /// <summary>
        /// Downloads URL synchronously into _downloadedPacket, so callers must set URL first. The
        /// handler decompresses gzip and deflate bodies, the headers ask for compressed JSON, and
        /// client and handler are disposed after each call.
        /// </summary>
        private void Get_Complete_Data()
        {
            var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
            using (var httpClient = new HttpClient(handler))
            {
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // Blocking on Result wraps any failure in AggregateException; the assignment after
                // it runs only on success, so a failed call leaves _downloadedPacket as it was.
                var response = httpClient.GetStringAsync(URL).Result;
                _downloadedPacket = response;
            }
        }

        /// <summary>
        /// Same steps as Get_Complete_Data; the body has no await, so it runs to completion,
        /// blocking on Result, before the returned Task is handed back.
        /// </summary>
        private async Task Get_Complete_DataAsync()
        {
            var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
            using (var httpClient = new HttpClient(handler))
            {
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = httpClient.GetStringAsync(URL).Result;
                _downloadedPacket = response;
            }
        }

        /// <summary>
        /// Builds an NSE address from the instrument; string.Format ignores arguments beyond the
        /// placeholders a pattern uses, so GUTS is dropped for the equity, stock and index
        /// patterns.
        /// </summary>
        private string set_Url(string _instrument, string _script, string _expiryDate)
        {
            switch (_instrument)
            {
                case "EQUITY":
                    return string.Format(EQUITYPATH, _script, GUTS);
                case "STOCK FUTURE":
                    return string.Format(STOCKFUTUREPATH, _script, _expiryDate, GUTS);
                case "INDEX FUTURE":
                    return string.Format(INDEXPATH, _script, _expiryDate, GUTS);
                case "CURRENCY FUTURE":
                    return string.Format(CURRENCYPATH, _script, _expiryDate, _script, _expiryDate, SYSTEMDATE, GUTS);
                default:
                    // An unknown instrument shows a message and gives a null URL; get_Quote calls
                    // this only for currency futures.
                    MessageBox.Show("Wrong case."); return null;
            }
        }
        #endregion
    }
}
