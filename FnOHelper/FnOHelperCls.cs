/*
 * Downloads an options chain web page for a given instrument, symbol and expiry and turns its
 * table into a DataTable of text columns for open interest, last traded price and strike.
 * downloadWebPage is the entry point: it records the instrument, symbol and formatted expiry in
 * fields and builds a URL, resolving stock symbols through a second lookup download first. It then
 * fetches the page through DownloadSiteHelper and hands it to get_RequiredTable_MC. Inputs and the
 * result live in instance fields, so overlapping calls on one instance share them.
 * filter_TradingStrike then reduces such a table to a map from strike to price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections.ObjectModel;
using HtmlAgilityPack;
using System.IO;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Text.RegularExpressions;
using siteDownLoadHelper;

namespace FnOHelper
{
    public  class FnOHelperCls
    {
        #region Variables
        string StkFutureUrl = "https://www.moneycontrol.com/indices/fno/view-option-chain/{0}/{1}";

        string CurrencyFutureUrl = "https://www.nseindia.com/live_market/dynaContent/live_watch/fxTracker/optChainDataByExpDates.jsp?symbol={0}&instrument=OPTCUR&expiryDt={1}";

        string IndexFutureUrl = "https://www1.nseindia.com/marketinfo/companyTracker/mtOptionKeys.jsp?companySymbol=ACC&indexSymbol={0}&series=EQ&instrument=OPTIDX&date={1}";

        string IndexFutureUrl_MoneyControl = "https://www.moneycontrol.com/indices/fno/view-option-chain/{0}/{1}";

        /// <summary>
        /// Base address to which the monthly and weekly expiry text file names are appended in
        /// get_RequiredTable.
        /// </summary>
        string EXPIRYURL = "https://optionsdata.example/expiry/";

        /// <summary>
        /// Public and static, so code outside this class can format the symbol lookup address too;
        /// {0} takes the escaped script code.
        /// </summary>
        public static string symbol_MC_URL = "https://symbolsdata.example/workweb/mc_options_symbol.php?script={0}";

        /// <summary>
        /// Result of the latest downloadWebPage call; each call resets it to null at the start.
        /// </summary>
        DataTable TABLE;

        /// <summary>
        /// INSTRUMENT, SYMBOL and EXPIRY are set by downloadWebPage and read by get_RequiredTable,
        /// so they reflect the most recent call. EXPIRY is only updated for the two handled
        /// instruments.
        /// </summary>
        string INSTRUMENT;
        string SYMBOL;
        string EXPIRY;

        int cIVindex = 5;
        int cLTPindex = 6;
        int StrikePrice = 12;
        int pIVindex = 18;
        int pLTPindex = 19;
        #endregion

        #region Public functions

        /// <summary>
        /// Used to download the option chain page for the given instrument, symbol and expiry
        /// and provide its parsed contents as a DataTable for consumers
        /// </summary>
        /// <param name="_instrument"></param>
        /// <param name="_scriptCode"></param>
        /// <param name="_expiry"></param>
        /// <returns></returns>
        public DataTable downloadWebPage(string _instrument, string _scriptCode,string _expiry)
        {

            INSTRUMENT = _instrument;
            SYMBOL = _scriptCode;
            TABLE = null;
            // An ampersand would end the value in a query string, so it is percent-encoded: "A&B"
            // becomes "A%26B". SYMBOL keeps the raw value.
            if (_scriptCode.Contains("&"))
            {
                _scriptCode = _scriptCode.Replace("&", "%26");
            }

            DateTime d;

            // Only the exact strings "INDEX FUTURE" and "STOCK FUTURE" are handled; any other
            // instrument returns null.
            if (_instrument == "INDEX FUTURE")
            {
                 // Convert.ToDateTime parses with the current culture and throws FormatException
                 // on text it cannot read. The date is then rewritten as a four-digit year, month
                 // and day joined by hyphens, both for the URL and for later string comparisons.
                 d = Convert.ToDateTime(_expiry);
                EXPIRY = d.ToString("yyyy-MM-dd");
                // Index requests use the same address pattern as stock requests, with the escaped
                // symbol and the formatted expiry as its two path segments.
                string url = string.Format(IndexFutureUrl_MoneyControl, _scriptCode, EXPIRY);

                if (string.IsNullOrWhiteSpace(url)) { }
                else
                {
                    HtmlDocument webPage = getWebSite(url);

                    // If the download fails, TABLE stays null, so no table from a previous call
                    // is returned.
                    if (webPage != null)
                    {
                        TABLE = get_RequiredTable_MC(webPage);

                        // A null parse result is returned at once; a non-null table is returned at
                        // the end through TABLE.
                        if( TABLE == null)
                        {
                            return null;
                        }
                    }
                }
            }

            else if( _instrument == "STOCK FUTURE")
            {
               d = Convert.ToDateTime(_expiry);
                EXPIRY = d.ToString("yyyy-MM-dd");
                // Stock symbols are first resolved to a site code through a separate lookup
                // download. That code, not the script code, fills the first segment of the chain
                // address.
                string urlMC = string.Format(symbol_MC_URL, _scriptCode);

                downloadSiteCls downloadSite = new downloadSiteCls(new Uri(urlMC));

                string symbolCode = downloadSite.getSite();

                // For this instrument formatURL uses StkFutureUrl, so the resulting address is
                // never empty, even if the lookup returned nothing.
                string url = formatURL(_instrument, symbolCode, EXPIRY);


                if (string.IsNullOrWhiteSpace(url)) { }
                else
                {
                    HtmlDocument webPage = getWebSite(url);

                    if (webPage != null)
                    {
                        TABLE = get_RequiredTable_MC(webPage);

                        if (TABLE == null)
                        {
                            return null;
                        }
                    }
                }
            }

            // Still null here when the instrument is unhandled or the page could not be
            // downloaded.
            return TABLE;
        }

        /// <summary>
        /// Parses an HTML option chain page into a DataTable. For an index whose page is empty, it
        /// instead reads a CSV file chosen by symbol and expiry, so the column set depends on the
        /// branch taken. It relies on INSTRUMENT, SYMBOL and EXPIRY having been set by
        /// downloadWebPage.
        /// </summary>
        private  DataTable get_RequiredTable(HtmlDocument webPage)
        {
            // Every branch that completes replaces this placeholder, so callers do not receive its
            // five columns.
            DataTable resultTable = makeTable();
            HtmlNode tableNode = null;
            try
            {

                if (INSTRUMENT == "INDEX FUTURE")
                {
                    // A document with content is parsed here; an empty one takes the CSV branch
                    // below.
                    if (webPage.DocumentNode.InnerHtml != null && webPage.DocumentNode.InnerHtml != "")
                    {
                        // If the page has no table, SelectNodes gives null and Last() throws; the
                        // catch at the end rethrows that exception.
                        tableNode = webPage.DocumentNode.SelectNodes("//table").Last();
                        // The result is discarded. Because "//tr" searches from the document root,
                        // this throws ArgumentOutOfRangeException when the whole page holds fewer
                        // than 14 rows.
                        tableNode.SelectNodes("//tr").ElementAt(13);
                        DataTable dt1 = new DataTable();
                        // Every tr with at least one td anywhere in the page becomes a row, not
                        // just the rows of the last table.
                        var rows = webPage.DocumentNode.SelectNodes("//tr[td]");

                        #region AddColumns
                        // These 21 names fix the column order. Cells are mapped by position: a
                        // page row with more than 21 cells makes Rows.Add throw, while a shorter
                        // row leaves its trailing columns empty.
                        dt1.Columns.Add("cQUOTE");
                        dt1.Columns.Add("cOI");
                        dt1.Columns.Add("cCHNG IN OI");
                        dt1.Columns.Add("cLTP");
                        dt1.Columns.Add("cNET CHNG");
                        dt1.Columns.Add("cVOLUME");
                        dt1.Columns.Add("cBID QTY");
                        dt1.Columns.Add("cBID PRICE");
                        dt1.Columns.Add("cOFFER PRICE");
                        dt1.Columns.Add("cOFFER QTY");
                        dt1.Columns.Add("StrikePrice");
                        dt1.Columns.Add("pBID QTY");
                        dt1.Columns.Add("pBID PRICE");
                        dt1.Columns.Add("pOFFER PRICE");
                        dt1.Columns.Add("pOFFER QTY");
                        dt1.Columns.Add("pVOLUME");
                        dt1.Columns.Add("pNET CHNG");
                        dt1.Columns.Add("pLTP");
                        dt1.Columns.Add("pOI");
                        dt1.Columns.Add("pCHNG IN OI");
                        dt1.Columns.Add("pQUOTE");
                        #endregion

                        #region AddRows
                        foreach (var r in rows)
                        {
                            dt1.Rows.Add(r.SelectNodes("td").Select(td => td.InnerText).ToArray());
                        }

                        // Drops the last row and then the first 14; for example, 60 collected rows
                        // leave 45. With fewer than 15 rows, RemoveAt throws.
                        dt1.Rows.RemoveAt(dt1.Rows.Count - 1);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        dt1.Rows.RemoveAt(0);
                        #endregion

                        // Strips commas and spaces so the cells read as plain numbers, e.g.
                        // "1,23,400 " becomes "123400". Cells without either character are left
                        // untouched.
                        for (int i = 0; i <= dt1.Rows.Count - 1; i++)
                        {
                            DataRow dr = dt1.Rows[i];
                            for (int rr = 0; rr <= dt1.Columns.Count - 1; rr++)
                            {
                                var s = Convert.ToString(dr[rr]);

                                if (s.Contains(",") || s.Contains(" "))
                                {
                                    s = s.Replace(",", "");
                                    s = s.Replace(" ", "");
                                    dt1.Rows[i][rr] = s;
                                }
                            }

                        }
                        resultTable = dt1;
                    }

                    else if (webPage.DocumentNode.InnerHtml == null || webPage.DocumentNode.InnerHtml == "")
                    {
                        string csvURL = "";
                        string monthlyExpiry = "";
                        // The first line of each expiry file is taken as the current monthly or
                        // weekly expiry. Carriage returns are removed so the lines split cleanly
                        // on newline alone.
                        string url = EXPIRYURL + "IDX-STKexpiry.txt";
                        string responseBody = new DownloadSiteHelper().getSiteText(url);
                        responseBody = responseBody.Replace("\r", "");

                        if (!string.IsNullOrWhiteSpace(responseBody))
                        {
                            var infos = new ObservableCollection<string>((responseBody.Split('\n').ToList()));
                            monthlyExpiry = infos.First();
                        }

                        string weeklyURL = EXPIRYURL + "IDX-STKexpiryWeek.txt";
                        string weeklyExpiry = "";
                        string weeklyResponseBody = new DownloadSiteHelper().getSiteText(weeklyURL);
                        weeklyResponseBody = weeklyResponseBody.Replace("\r", "");

                        if (!string.IsNullOrWhiteSpace(weeklyResponseBody))
                        {
                            var weeklyInfos = new ObservableCollection<string>((weeklyResponseBody.Split('\n').ToList()));
                            weeklyExpiry = weeklyInfos.First();
                        }


                        // Matching is on exact text, so EXPIRY only equals a file line written in
                        // the same year-month-day form. Any symbol other than these two also
                        // leaves csvURL empty.
                        if (SYMBOL == "NIFTY")
                        {
                            // For NIFTY and BANKNIFTY, a date matching neither the monthly nor the
                            // weekly expiry leaves csvURL empty, and WebRequest.Create then
                            // throws.
                            if (EXPIRY == monthlyExpiry)  // monthly
                            {
                                csvURL = "https://www.optionsdata.example/PHPusedForSoftwares/optionChain/option-chain-nifty-monthly.csv";
                            }
                            else if (EXPIRY == weeklyExpiry) // weekly
                            {
                                csvURL = "https://www.optionsdata.example/PHPusedForSoftwares/optionChain/option-chain-nifty-weekly.csv";
                            }
                        }
                        else if (SYMBOL == "BANKNIFTY")
                        {
                            if (EXPIRY == monthlyExpiry)
                            {
                                csvURL = "https://www.optionsdata.example/PHPusedForSoftwares/optionChain/option-chain-banknifty-monthly.csv";
                            }
                            else if (EXPIRY == weeklyExpiry)
                            {
                                csvURL = "https://www.optionsdata.example/PHPusedForSoftwares/optionChain/option-chain-banknifty-weekly.csv";
                            }

                        }

                        DataTable dt = new DataTable();
                        // A non-success status makes GetResponse throw WebException, which the
                        // catch at the end rethrows.
                        var request = (HttpWebRequest)WebRequest.Create(csvURL);
                        var response = (HttpWebResponse)request.GetResponse();
                        using (var reader = new StreamReader(response.GetResponseStream()))
                        {
                            while (reader.Peek() != -1)
                            {
                                // The first CSV line is skipped. The second supplies only a count:
                                // its number of fields decides how many cells of each later line
                                // are copied.
                                reader.ReadLine();
                                string[] headers = reader.ReadLine().Split(',');
                                // There are 23 fixed columns. A header line with more than 23
                                // fields makes dr[i] throw, and a data line with fewer fields than
                                // the header throws IndexOutOfRangeException.
                                dt.Columns.Add("Column1");
                                dt.Columns.Add("cOI");
                                dt.Columns.Add("cCHNG IN OI");
                                dt.Columns.Add("cVOLUME");
                                dt.Columns.Add("cIV");
                                dt.Columns.Add("cLTP");
                                dt.Columns.Add("cCHNG");
                                dt.Columns.Add("cBID QTY");
                                dt.Columns.Add("cBID PRICE");
                                dt.Columns.Add("cASK PRICE");
                                dt.Columns.Add("ASK QTY");
                                dt.Columns.Add("StrikePrice");
                                dt.Columns.Add("pBID QTY");
                                dt.Columns.Add("pBID PRICE");
                                dt.Columns.Add("pASK PRICE");
                                dt.Columns.Add("pASK QTY");
                                dt.Columns.Add("pCHNG");
                                dt.Columns.Add("pLTP");
                                dt.Columns.Add("pIV");
                                dt.Columns.Add("pVOLUME");
                                dt.Columns.Add("pCHNG IN OI");
                                dt.Columns.Add("pOI");
                                dt.Columns.Add("Column23");
                                // This inner loop reads to the end of the stream, so the outer
                                // loop body runs at most once.
                                while (!reader.EndOfStream)
                                {
                                    var line = reader.ReadLine().Split(',');
                                    var dr = dt.NewRow();
                                    for (var i = 0; i < headers.Length; i++)
                                    {
                                        dr[i] = line[i];
                                    }

                                    dt.Rows.Add(dr);
                                }
                            }
                            resultTable = dt;
                        }
                    }
                }
                else
                {
                    // Instruments other than the index take only this HTML route, with the same
                    // row selection, trimming and cleanup as the index branch above.
                    tableNode = webPage.DocumentNode.SelectNodes("//table").Last();
                    tableNode.SelectNodes("//tr").ElementAt(13);
                    DataTable dt1 = new DataTable();
                    var rows = webPage.DocumentNode.SelectNodes("//tr[td]");
                    dt1.Columns.Add("cQUOTE");
                    dt1.Columns.Add("cOI");
                    dt1.Columns.Add("cCHNG IN OI");
                    dt1.Columns.Add("cLTP");
                    dt1.Columns.Add("cNET CHNG");
                    dt1.Columns.Add("cVOLUME");
                    dt1.Columns.Add("cBID QTY");
                    dt1.Columns.Add("cBID PRICE");
                    dt1.Columns.Add("cOFFER PRICE");
                    dt1.Columns.Add("cOFFER QTY");
                    dt1.Columns.Add("StrikePrice");
                    dt1.Columns.Add("pBID QTY");
                    dt1.Columns.Add("pBID PRICE");
                    dt1.Columns.Add("pOFFER PRICE");
                    dt1.Columns.Add("pOFFER QTY");
                    dt1.Columns.Add("pVOLUME");
                    dt1.Columns.Add("pNET CHNG");
                    dt1.Columns.Add("pLTP");
                    dt1.Columns.Add("pOI");
                    dt1.Columns.Add("pCHNG IN OI");
                    dt1.Columns.Add("pQUOTE");
                    

                    foreach (var r in rows)
                    {
                        dt1.Rows.Add(r.SelectNodes("td").Select(td => td.InnerText).ToArray());
                    }

                    // Same trimming as the index branch: the last row and the first 14 are
                    // dropped, and fewer than 15 rows makes RemoveAt throw.
                    dt1.Rows.RemoveAt(dt1.Rows.Count - 1);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);
                    dt1.Rows.RemoveAt(0);

                    for (int i = 0; i <= dt1.Rows.Count - 1; i++)
                    {
                        DataRow dr = dt1.Rows[i];
                        for (int rr = 0; rr <= dt1.Columns.Count - 1; rr++)
                        {
                            var s = Convert.ToString(dr[rr]);

                            if (s.Contains(",") || s.Contains(" "))
                            {
                                s = s.Replace(",", "");
                                s = s.Replace(" ", "");
                                dt1.Rows[i][rr] = s;
                            }
                        }

                    }
                    resultTable = dt1;
                }

            }
            catch(Exception ex)
            {
                // A bare throw rethrows with the original stack trace, so callers see the parser's
                // own exception.
                throw;
            }


            return resultTable;
        }

        /// <summary>
        /// Parses the option chain table of the page into five text columns, cOI, cLTP,
        /// StrikePrice, pLTP and pOI, taken from cells 0, 4, 5, 6 and 10 of each data row. It
        /// returns null when the expected table container is absent.
        /// </summary>
        DataTable get_RequiredTable_MC(HtmlDocument webPage)
        {
            // Used only if newTable is never assigned; a completed parse returns newTable instead.
            DataTable resultTable = makeTable();
            HtmlNode tableNode = null;

            DataTable newTable;

            try
            {
               

                // This condition is always true, so the parse always runs; a page with no
                // matching div gives null.
                if (webPage.DocumentNode.InnerHtml != null || webPage.DocumentNode.InnerHtml != "")
                {
                    newTable = new DataTable();
                    newTable.Columns.Add("cOI");
                    newTable.Columns.Add("cLTP");
                    newTable.Columns.Add("StrikePrice");
                    newTable.Columns.Add("pLTP");
                    newTable.Columns.Add("pOI");

                    // The ?. operator makes a page without the container give null instead of
                    // throwing. Last() picks the final matching table when there are several.
                    tableNode = webPage.DocumentNode.SelectNodes("//div[@class='table_optionchain mob-hide']/table")?.Last();
                    if (tableNode == null)
                    {
                        return null;
                    }

                    // ".//tr" searches this table only, so rows of other tables are not visited.
                    HtmlNodeCollection tableRows = tableNode.SelectNodes(".//tr");


                    foreach (HtmlNode node in tableRows)
                    {
                        // Rows with only th cells give no td nodes, so arrData is null and arrLen
                        // falls back to 0.
                        string[] arrData = node.SelectNodes("td")?.Select(td => td.InnerText).ToArray();
                        int arrLen =  arrData?.Length ?? 0;

                        // Rows of header cells only and single-cell rows are skipped; other rows
                        // need at least 11 cells or the indexing below throws.
                        if (arrData != null && arrLen != 1)
                        {
                            string first = arrData[0];
                            string fourth = arrData[4];
                            string fifth = arrData[5];
                            string sixth = arrData[6];
                            string tenth = arrData[10];

                            // Keeping only digits and dots turns "1,234.50" into "1234.50"; a cell
                            // with no digits becomes empty.
                            first= Regex.Replace(first, "[^.0-9]", "");
                            fourth = Regex.Replace(fourth, "[^.0-9]", "");
                            fifth = Regex.Replace(fifth, "[^.0-9]", "");

                            if (fifth.Length >= 3) fifth.Substring(fifth.Length - 3);

                            sixth = Regex.Replace(sixth, "[^.0-9]", "");
                            tenth = Regex.Replace(tenth, "[^.0-9]", ""); 


                            // A row is skipped when all four interest and price cells are empty,
                            // whatever its strike; a strike alone does not keep a row.
                            if(first == "" && fourth =="" && sixth =="" && tenth == "" )
                            {
                                continue;
                            }

                            // Remaining empty cells become "-", the marker that
                            // filter_TradingStrike leaves out. The strike cell is stored as
                            // cleaned and may be empty.
                            first = first == "" ? "-" : first;
                            fourth = fourth == "" ? "-" : fourth;
                            sixth = sixth == "" ? "-" : sixth;
                            tenth = tenth == "" ? "-" : tenth;

                            // The arguments map by position onto cOI, cLTP, StrikePrice, pLTP and
                            // pOI.
                            newTable.Rows.Add(first, fourth, fifth, sixth,  tenth);
                        }
                    }

                    resultTable = newTable;
                }
            }

            catch (Exception ex)
            {
                throw;
            }

            return resultTable;
        }


        #endregion

        #region Utlity functions

        /// <summary>
        /// Used to prepare URLs for required symbols and expiry.
        /// </summary>
        /// <param name="_instrument"></param>
        /// <param name="_scriptCode"></param>
        /// <param name="_expiry"></param>
        /// <returns></returns>
        string formatURL(string _instrument, string _scriptCode, string _expiry)
        {
            // An instrument outside the three cases leaves the address empty, which a caller's
            // IsNullOrWhiteSpace test would then skip.
            string _url = string.Empty;
            switch (_instrument)
            {
                case "STOCK FUTURE":
                    _url = string.Format(StkFutureUrl, _scriptCode, _expiry);
                    break;
                case "INDEX FUTURE":
                    // This index pattern is not the one downloadWebPage uses for index requests;
                    // that path formats IndexFutureUrl_MoneyControl directly.
                    _url = string.Format(IndexFutureUrl, _scriptCode, _expiry);
                    break;
                case "CURRENCY FUTURE":
                    _url = string.Format(CurrencyFutureUrl, _scriptCode, _expiry);
                    break;
                default:
                    break;
            }
            return _url;
        }

        /// <summary>
        /// Is used to download web page and to neglect the extra comment lines
        /// to prevent exception in parsing techniques of HTML management objects.
        /// </summary>
        /// <param name="_url"></param>
        /// <returns></returns>
        public HtmlAgilityPack.HtmlDocument  getWebSite(string _url)
        {
            // A fresh helper is created on each call, so its document field is never shared
            // between downloads. Null comes back on any failure or blank page.
            return new DownloadSiteHelper().getSite(_url);
        }

        /// <summary>
        /// Five text columns; callers only see this shape if a parser returns its placeholder.
        /// </summary>
        DataTable makeTable()
        {
            DataTable result = new DataTable();
            result.Columns.Add("cIV", typeof(String));
            result.Columns.Add("cLTP", typeof(String));
            result.Columns.Add("StrikePrice", typeof(String));
            result.Columns.Add("pLTP", typeof(String));
            result.Columns.Add("pIV", typeof(String));

            return result;
        }
        #endregion

        /// <summary>
        /// Builds a map from strike text to price text for one side of the chain, using the column
        /// names passed in, and leaves out rows whose price is "-". For example, rows (17500, "-")
        /// and (17600, "12.5") give one entry, 17600 mapped to 12.5. A repeated strike makes
        /// Dictionary.Add throw ArgumentException, and an unknown column name throws from the row
        /// indexer.
        /// </summary>
        public static Dictionary< string, string > filter_TradingStrike( DataTable _resultTable, string _strikePriceColumnName, string _LTPColumnName )
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            for(int i=0; i < _resultTable.Rows.Count; i ++)
            {
                if(_resultTable.Rows[i][_LTPColumnName].ToString() != "-")
                {
                    dict.Add(_resultTable.Rows[i][_strikePriceColumnName].ToString(), _resultTable.Rows[i][_LTPColumnName].ToString());
                }
            }


            return dict;
        }
    }
}
