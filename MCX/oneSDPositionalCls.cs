/*
 * Works out a volatility for one instrument, then either opens a results page in the browser or
 * computes up and down price-target ladders locally. Calculate first calls Check_VolaTable, which
 * downloads a page and, through IsVolaAvailPage, parses it into the shared doc field;
 * getDatabaseTableVolatility then reads the volatility from that same doc, so it must run after
 * the check. Without a stored value, volatility comes from the last 11 prices in
 * GlobalCls.Instance.AllLTP. In native mode AssignTargets fills the public string fields through
 * repeated calls to oneSDtargetCalc.CalcTargets. StoreInDatabase sends the inputs and volatility
 * to an insert URL.
 */
namespace MCX
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Controls;
    using MCX.Global;
    using System.Management;
    using FenriZa;
    using MCX.HelperCls;
    using siteDownLoadHelper;
    using HtmlAgilityPack;
    using FMath;

    class oneSDPositionalCls
    {
        string _userID, date, time, strike, premium;
        List<double> _11LTP;
        double _high, _low, _ltp, _open, _preClose;
        int _holdingdays;
        string _instrument, _script, _expiry;
        private string OT = "";
        /// <summary>
        /// Finds the first open window of type PrismAppShell; the constructor writes to it, so such
        /// a window must already be open when this class is created, otherwise the cast yields
        /// null.
        /// </summary>
        PrismAppShell PrismAppShellControls = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is PrismAppShell) as PrismAppShell;

        double baseRatioBEorSL = 0.236, lastFiboRatio = 1.618;

        /// <summary>
        /// Result fields, filled only by AssignTargets and left empty otherwise. Each row is one
        /// cycle: a base entry from ConstantCls.baseRatioBEorSL, seven targets from the posiT1ratio
        /// to posiT7ratio constants, and a cluster value that averages targets 3 and 4. U rows step
        /// up from the price; the D rows below step down.
        /// </summary>
        public string UCycle1BEntry = string.Empty, UCycle1Target1 = string.Empty, UCycle1Target2 = string.Empty, UCycle1Target3 = string.Empty, UCycle1Target4 = string.Empty, UCycle1Target5 = string.Empty, UCycle1Target6 = string.Empty, UCycle1Target7 = string.Empty, UCycle1GClusture = string.Empty;
        public string UCycle2BEntry = string.Empty, UCycle2Target1 = string.Empty, UCycle2Target2 = string.Empty, UCycle2Target3 = string.Empty, UCycle2Target4 = string.Empty, UCycle2Target5 = string.Empty, UCycle2Target6 = string.Empty, UCycle2Target7 = string.Empty, UCycle2GClusture = string.Empty;
        public string UCycle3BEntry = string.Empty, UCycle3Target1 = string.Empty, UCycle3Target2 = string.Empty, UCycle3Target3 = string.Empty, UCycle3Target4 = string.Empty, UCycle3Target5 = string.Empty, UCycle3Target6 = string.Empty, UCycle3Target7 = string.Empty, UCycle3GClusture = string.Empty;
        public string DCycle1BEntry = string.Empty, DCycle1Target1 = string.Empty, DCycle1Target2 = string.Empty, DCycle1Target3 = string.Empty, DCycle1Target4 = string.Empty, DCycle1Target5 = string.Empty, DCycle1Target6 = string.Empty, DCycle1Target7 = string.Empty, DCycle1DClusture = string.Empty;
        public string DCycle2BEntry = string.Empty, DCycle2Target1 = string.Empty, DCycle2Target2 = string.Empty, DCycle2Target3 = string.Empty, DCycle2Target4 = string.Empty, DCycle2Target5 = string.Empty, DCycle2Target6 = string.Empty, DCycle2Target7 = string.Empty, DCycle2DClusture = string.Empty;
        public string DCycle3BEntry = string.Empty, DCycle3Target1 = string.Empty, DCycle3Target2 = string.Empty, DCycle3Target3 = string.Empty, DCycle3Target4 = string.Empty, DCycle3Target5 = string.Empty, DCycle3Target6 = string.Empty, DCycle3Target7 = string.Empty, DCycle3DClusture = string.Empty;

        double _volatility = 0, TempCFactY = 0;
        double CFactX = 0, CFactY = 0;

        /// <summary>
        /// Parsed volatility page, set by IsVolaAvailPage and read by getDatabaseTableVolatility;
        /// it stays null until Check_VolaTable has downloaded a non-blank page.
        /// </summary>
        private HtmlDocument doc;
        #region Public
        /// <summary>
        /// Stores the inputs and clears the price-range label on the shell window. The _11LTP
        /// passed in is kept, but Calculate replaces it with the global series when it falls back
        /// to computing volatility.
        /// </summary>
        public oneSDPositionalCls(string _instrument, string _script, string _expiry, List<double> _11LTP, double _high, double _low, double _ltp, double _open, double _preClose, int _holdingdays)
        {
            this._11LTP = _11LTP;
            this._high = _high;
            this._low = _low;
            this._ltp = _ltp;
            this._open = _open;
            this._preClose = _preClose;
            this._holdingdays = _holdingdays;
            this._instrument = _instrument;
            this._script = _script;
            this._expiry = _expiry;

            PrismAppShellControls.priceRange4display.Content = "";
        }
        /// <summary>
        /// Always returns true, even when a step fails, so the result says nothing about success. A
        /// stored volatility takes precedence; the price-based fallback needs at least 11 prices,
        /// and with neither, _volatility stays 0 and no output is produced.
        /// </summary>
        public bool Calculate()
        {
            bool IsTablepresent = Check_VolaTable();

            int cnt = GlobalCls.Instance.AllLTP.Count;

            if (IsTablepresent)
            {
                _volatility = getDatabaseTableVolatility();
            }
            else
            {
                if (cnt >= 11)
                {
                    // Skipping cnt - 11 items keeps the newest 11: with 15 prices, items 4 to 14
                    // are taken.
                    int len = cnt - 11;

                    _11LTP = GlobalCls.Instance.AllLTP.Skip(len).ToList();

                    _volatility = FMathCls.get_Volatility(_11LTP);
                }
            }

            if (_volatility > 0)
            {
                // Non-native mode hands the work to a web page: the inputs, volatility, today's
                // date and the shared reference price are formatted into
                // ConstantCls.tableDisplayURL and passed to Process.Start.
                if (GlobalCls.Instance.IsNative == false)
                {
                    try
                    {
                        // Equity has no expiry, so it is blanked before formatting; this also
                        // clears the _expiry field for later calls.
                        if (_instrument == "EQUITY")
                        {
                            _expiry = "";
                        }

                        string site = string.Format(ConstantCls.tableDisplayURL, _instrument, _script, _expiry,
                                     _volatility, _holdingdays, _ltp, DateTime.Now.ToShortDateString(), PrismAppShellViewModel._refPrice);

                        Process.Start(site);
                    }
                    catch (Exception)
                    {
                        return true;
                    }

                    return true;
                }
                else
                {
                    try
                    {
                        // An exception from the target calculation, such as a parse failure
                        // between cycles, is swallowed; fields already assigned keep their new
                        // values and the rest keep their old ones.
                        AssignTargets();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return true;
        }
        #endregion

        #region DataBase
        /// <summary>
        /// Runs StoreInDatabase through the delegate's asynchronous pattern; its boolean result is
        /// discarded.
        /// </summary>
        private void silentlyStore2DB()
        {
            Func<bool> getDownload = StoreInDatabase;

            IAsyncResult result = getDownload.BeginInvoke(null, null);

            bool downloadedValue = getDownload.EndInvoke(result);// This will WAIT on main thread until getDwonload finishes
        }
        /// <summary>
        /// Prepares the per-insert values for StoreInDatabase: the user ID read from the profile
        /// path, today's local date and the current UTC time, with strike, OT and premium reset to
        /// empty. time is not among the values StoreInDatabase formats.
        /// </summary>
        private void data2Store()
        {
            _userID = CommanHelperCls.getUserID(ConstantCls.profilePATHTemp);

            date = DateTime.Today.ToShortDateString();

            time = DateTime.UtcNow.ToString();

            strike = String.Empty;
            OT = "";
            premium = String.Empty;
        }

        /// <summary>
        /// Calls data2Store first so the user and date fields are current, then formats
        /// ConstantCls.oneSDinsertURL in a fixed argument order that the format string's
        /// placeholders must match. The downloaded reply is not examined, and the method returns
        /// true unless an exception escapes.
        /// </summary>
        private bool StoreInDatabase()
        {
            data2Store();

            if (_instrument == "EQUITY")
            {
                _expiry = String.Empty;
            }

            string site = String.Format(ConstantCls.oneSDinsertURL, _userID, _instrument, _script, _expiry,
                            _volatility, date, _holdingdays, strike, OT, premium, _ltp, PrismAppShellViewModel._refPrice);

            downloadSiteCls downloadURL = new downloadSiteCls(new Uri(site));

            string Page = downloadURL.getSite();

            return true;
        }
        #endregion

        #region old File System Code
        /// <summary>
        /// Returns the file text, or null when the file is missing or cannot be read; a read
        /// failure also shows a message box with the exception text.
        /// </summary>
        private static string ReadFile(string _path)
        {
            if (File.Exists(_path))
            {
                try
                {
                    return File.ReadAllText(_path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("My Documents Folder Access denied" + Environment.NewLine + ex.Message, "Error-185");

                    return null;
                }
            }
            else return null;
        }
        #endregion

        #region ResultReady

        /// <summary>
        /// Builds three chained cycles in each direction, with _BorSFlag 1 for up and -1 for down,
        /// all using the same volatility and holding days. Each later cycle uses the previous
        /// cycle's target 4 as its reference price, so cycle 2 must be computed before cycle 3.
        /// </summary>
        private void AssignTargets()
        {

            UCycle1BEntry = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.baseRatioBEorSL, _volatility, _holdingdays, 1).ToString();
            UCycle1Target1 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT1ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1Target2 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT2ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1Target3 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT3ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1Target4 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT4ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1Target5 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT5ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1Target6 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT6ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1Target7 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT7ratio, _volatility, _holdingdays, 1).ToString();
            UCycle1GClusture = ((oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT3ratio, _volatility, _holdingdays, 1)
                                  + oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT4ratio, _volatility, _holdingdays, 1)) / 2).ToString();

            // Target 4 is parsed back from its string, so cycle 2 starts from the value already
            // rounded to 3 decimals; ToString and double.Parse both use the current culture.
            // Example: a target 4 of 52.1 becomes the reference price for the next cycle's entry
            // and targets.
            double cycle2Pos = double.Parse(UCycle1Target4);
            UCycle2BEntry = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.baseRatioBEorSL, _volatility, _holdingdays, 1).ToString();
            UCycle2Target1 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT1ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2Target2 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT2ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2Target3 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2Target4 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2Target5 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT5ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2Target6 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT6ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2Target7 = oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT7ratio, _volatility, _holdingdays, 1).ToString();
            UCycle2GClusture = ((oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, 1)
                                       + oneSDtargetCalc.CalcTargets(cycle2Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, 1)) / 2).ToString();

            double cycle3Pos = double.Parse(UCycle2Target4);
            UCycle3BEntry = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.baseRatioBEorSL, _volatility, _holdingdays, 1).ToString();
            UCycle3Target1 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT1ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3Target2 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT2ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3Target3 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3Target4 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3Target5 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT5ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3Target6 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT6ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3Target7 = oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT7ratio, _volatility, _holdingdays, 1).ToString();
            UCycle3GClusture = ((oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, 1)
                                  + oneSDtargetCalc.CalcTargets(cycle3Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, 1)) / 2).ToString();

            // Down cycles repeat the same steps with flag -1, so each offset is subtracted and the
            // ladder steps below the last traded price.
            DCycle1BEntry = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.baseRatioBEorSL, _volatility, _holdingdays, -1).ToString();
            DCycle1Target1 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT1ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1Target2 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT2ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1Target3 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT3ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1Target4 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT4ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1Target5 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT5ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1Target6 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT6ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1Target7 = oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT7ratio, _volatility, _holdingdays, -1).ToString();
            DCycle1DClusture = ((oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT3ratio, _volatility, _holdingdays, -1)
                                  + oneSDtargetCalc.CalcTargets(_ltp, ConstantCls.posiT4ratio, _volatility, _holdingdays, -1)) / 2).ToString();

            double DCycle2Pos = double.Parse(DCycle1Target4);
            DCycle2BEntry = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.baseRatioBEorSL, _volatility, _holdingdays, -1).ToString();
            DCycle2Target1 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT1ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2Target2 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT2ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2Target3 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2Target4 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2Target5 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT5ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2Target6 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT6ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2Target7 = oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT7ratio, _volatility, _holdingdays, -1).ToString();
            DCycle2DClusture = ((oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, -1)
                                       + oneSDtargetCalc.CalcTargets(DCycle2Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, -1)) / 2).ToString();

            double DCycle3Pos = double.Parse(DCycle2Target4);
            DCycle3BEntry = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.baseRatioBEorSL, _volatility, _holdingdays, -1).ToString();
            DCycle3Target1 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT1ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3Target2 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT2ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3Target3 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3Target4 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3Target5 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT5ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3Target6 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT6ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3Target7 = oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT7ratio, _volatility, _holdingdays, -1).ToString();
            DCycle3DClusture = ((oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT3ratio, _volatility, _holdingdays, -1)
                                  + oneSDtargetCalc.CalcTargets(DCycle3Pos, ConstantCls.posiT4ratio, _volatility, _holdingdays, -1)) / 2).ToString();
        }
        #endregion

        #region Database Vola Table
        /// <summary>
        /// Returns 0 when doc is null, the HTML has no "Vola" text, or the element text is blank;
        /// otherwise the element text goes through double.Parse, which throws on non-numeric text.
        /// </summary>
        private double getDatabaseTableVolatility()
        {
            double returnvalue = 00;

            if (doc != null)
            {
                var htmlcode = doc.DocumentNode.InnerHtml;

                if (htmlcode.Contains("Vola"))
                {
                    string vola = doc.GetElementbyId("Vola").InnerText;

                    if (!String.IsNullOrWhiteSpace(vola))
                    {
                        returnvalue = double.Parse(vola);
                    }
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Downloads the stored-volatility page for the instrument, script and expiry from
        /// ConstantCls.VolaURL. Any exception during the download gives false, as does a blank
        /// page; otherwise the answer comes from IsVolaAvailPage, which also leaves the parsed page
        /// in doc.
        /// </summary>
        private bool Check_VolaTable()
        {
            downloadSiteCls download_Page;
            string Page = String.Empty;

            string site = string.Format(ConstantCls.VolaURL, _instrument, _script, _expiry);

            //download partial DB page

            try
            {
                download_Page = new downloadSiteCls(new Uri(site));

                // Spins while the downloader reports busy, holding the calling thread until it is
                // idle before getSite is read.
                while (download_Page.downloader.IsBusy)
                { }

                Page = download_Page.getSite();
            }
            catch (Exception)
            {
                return false;
            }

            //pass the page for volatility availability check

            if (!String.IsNullOrWhiteSpace(Page))
            {
                return IsVolaAvailPage(Page);
            }
            else
                return false;
        }

        /// <summary>
        /// Parses the page into doc before any check, so doc is replaced even when the method
        /// returns false. The result is true only when an element with id IsVolaPresent exists and
        /// its inner text is exactly "1"; an exception while reading it returns false.
        /// </summary>
        private bool IsVolaAvailPage(string Page)
        {
            doc = new HtmlDocument();

            doc.LoadHtml(Page);

            string res = string.Empty;

            try
            {
                //check for existence of volatility field

                if (Page.Contains("IsVolaPresent"))
                {
                    res = doc.GetElementbyId("IsVolaPresent").InnerText;
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (res == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
