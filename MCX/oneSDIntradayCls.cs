/*
 * Works out an intraday volatility figure, a reference price and a price range for one instrument,
 * then shows the range on the main shell window and opens a results URL. IntradayCalculation takes
 * the last eleven prices from the shared GlobalCls LTP list when there are enough, and otherwise
 * derives volatility from the day's high and low. It may then move the reference to the open, and
 * after that to the last traded price, when either lies outside a band around the current
 * reference, recomputing volatility and range each time. data2Store fills the user and date fields
 * that StoreInDatabase puts into an insert URL, and silentlyStore2DB runs that on a delegate and
 * waits for it. Calculate4Display builds the public up and down cycle strings from refPrice and
 * _volatility, so it depends on IntradayCalculation having set them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using MCX.Global;
using MCX.HelperCls;
using siteDownLoadHelper;
using FMath;
using MCX;
using System.Windows.Controls;

namespace MCX
{
    /// <summary>
    /// Holds one instrument's price inputs and, after IntradayCalculation, the derived volatility,
    /// reference price and range that the other methods read.
    /// </summary>
    class oneSDIntradayCls
    {
        /// <summary>
        /// Window of recent prices. When the reference price is moved, index 0 is dropped and the
        /// new price is appended, so the count stays the same while the oldest value leaves.
        /// </summary>
        private List<double> _11LTP;
        /// <summary>
        /// Set once by the constructor. _high and _low drive the fallback volatility and reference,
        /// and _open and _ltp drive the two reference shifts.
        /// </summary>
        private double _high, _low, _ltp, _open, _preClose;
        private string _instrument = string.Empty;
        private string _script = string.Empty;
        private string _expiry = string.Empty;
        /// <summary>
        /// Scaled volatility. It stays 0 until IntradayCalculation runs, and Calculate4Display
        /// reads it.
        /// </summary>
        private double _volatility;
        /// <summary>
        /// refPrice is the price that targets and bands are measured from. priceRange is the unit
        /// that band widths are multiplied by.
        /// </summary>
        private double refPrice, priceRange;
        /// <summary>
        /// These four fields and OT are refreshed by data2Store just before a URL is built.
        /// </summary>
        private string _userID;
        private string date;
        private string time;
        private string strike;
        private string premium;
        private string _positionalURL = string.Empty;
        /// <summary>
        /// Found once, when the object is created, by searching the application's open windows. The
        /// as cast yields null when no PrismAppShell window exists.
        /// </summary>
        PrismAppShell PrismAppShellControls = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is PrismAppShell) as PrismAppShell;
        string OT = "";

        /// <summary>
        /// Up-cycle strings: three cycles, each with an entry level, seven targets and a cluster
        /// value equal to the mean of targets 3 and 4. Cycles 2 and 3 start from the previous
        /// cycle's Target4.
        /// </summary>
        public string UCycle1BEntry = string.Empty;
        public string UCycle1Target1 = string.Empty;
        public string UCycle1Target2 = string.Empty;
        public string UCycle1Target3 = string.Empty;
        public string UCycle1Target4 = string.Empty;
        public string UCycle1Target5 = string.Empty;
        public string UCycle1Target6 = string.Empty;
        public string UCycle1Target7 = string.Empty;
        public string UCycle1GClusture = string.Empty;
        public string UCycle2BEntry = string.Empty;
        public string UCycle2Target1 = string.Empty;
        public string UCycle2Target2 = string.Empty;
        public string UCycle2Target3 = string.Empty;
        public string UCycle2Target4 = string.Empty;
        public string UCycle2Target5 = string.Empty;
        public string UCycle2Target6 = string.Empty;
        public string UCycle2Target7 = string.Empty;
        public string UCycle2GClusture = string.Empty;
        public string UCycle3BEntry = string.Empty;
        public string UCycle3Target1 = string.Empty;
        public string UCycle3Target2 = string.Empty;
        public string UCycle3Target3 = string.Empty;
        public string UCycle3Target4 = string.Empty;
        public string UCycle3Target5 = string.Empty;
        public string UCycle3Target6 = string.Empty;
        public string UCycle3Target7 = string.Empty;
        public string UCycle3GClusture = string.Empty;

        /// <summary>
        /// Down-cycle strings, with the same layout as the up cycles but computed with direction
        /// -1.
        /// </summary>
        public string DCycle1BEntry = string.Empty;
        public string DCycle1Target1 = string.Empty;
        public string DCycle1Target2 = string.Empty;
        public string DCycle1Target3 = string.Empty;
        public string DCycle1Target4 = string.Empty;
        public string DCycle1Target5 = string.Empty;
        public string DCycle1Target6 = string.Empty;
        public string DCycle1Target7 = string.Empty;
        public string DCycle1DClusture = string.Empty;
        public string DCycle2BEntry = string.Empty;
        public string DCycle2Target1 = string.Empty;
        public string DCycle2Target2 = string.Empty;
        public string DCycle2Target3 = string.Empty;
        public string DCycle2Target4 = string.Empty;
        public string DCycle2Target5 = string.Empty;
        public string DCycle2Target6 = string.Empty;
        public string DCycle2Target7 = string.Empty;
        public string DCycle2DClusture = string.Empty;
        public string DCycle3BEntry = string.Empty;
        public string DCycle3Target1 = string.Empty;
        public string DCycle3Target2 = string.Empty;
        public string DCycle3Target3 = string.Empty;
        public string DCycle3Target4 = string.Empty;
        public string DCycle3Target5 = string.Empty;
        public string DCycle3Target6 = string.Empty;
        public string DCycle3Target7 = string.Empty;
        public string DCycle3DClusture = string.Empty;

        /// <summary>
        /// Stores the caller's list reference as it is. In the fallback branch of
        /// IntradayCalculation, the later RemoveAt and Add act on that same list object.
        /// </summary>
        public oneSDIntradayCls(string _instrument, string _script, string _expiry, List<double> _11LTP, double _high, double _low, double _ltp, double _open, double _preClose)
        {
            this._11LTP = _11LTP;
            this._high = _high;
            this._low = _low;
            this._ltp = _ltp;
            this._open = _open;
            this._script = _script;
            this._instrument = _instrument;
            this._expiry = _expiry;
            this._preClose = _preClose;
        }
        /// <summary>
        /// Returns true on every path. The outcome reaches the user through the shell label and the
        /// opened URL, not through the return value.
        /// </summary>
        public bool IntradayCalculation()
        {
            int listCount;
            // AllLTP is the shared price list on the GlobalCls singleton, not the list passed to
            // the constructor.
            listCount = GlobalCls.Instance.AllLTP.Count;
            if (listCount >= 11)
            {
                int startIndex;
                // Example: with 15 stored prices, startIndex is 4, so Skip keeps indices 4 to 14,
                // which is eleven values. ToList makes a new list, so the later RemoveAt and Add
                // do not touch AllLTP.
                startIndex = listCount - 11;
                _11LTP = GlobalCls.Instance.AllLTP.Skip(startIndex).ToList();
                _volatility = FMathCls.get_Volatility(_11LTP);
                // Scaling ladder: values in [25,75) are halved, values in [75,100) are divided by
                // 3, and values of 100 or more are divided by 5; anything below 25 is left as it
                // is. Example: 80 becomes 26.67 and 120 becomes 24. The same ladder appears four
                // times in this method, so a change to one band must be made in all four.
                if (_volatility >= 25 && _volatility < 75)
                {
                    _volatility /= 2;
                }
                else if (_volatility >= 75 && _volatility < 100)
                {
                    _volatility /= 3;
                }
                else if (_volatility >= 100)
                {
                    _volatility /= 5;
                }
                // Index 10 is the last, newest entry of the eleven-value window.
                refPrice = _11LTP[10];

            }
            else
            {
                // Fallback when fewer than eleven prices are stored. Example: high 200 and low 190
                // give 0.05, which falls below 25 and is left unscaled; the reference becomes the
                // midpoint, 195.
                _volatility = (_high - _low) / _high;
                if (_volatility >= 25 && _volatility < 75)
                {
                    _volatility /= 2;
                }
                else if (_volatility >= 75 && _volatility < 100)
                {
                    _volatility /= 3;
                }
                else if (_volatility >= 100)
                {
                    _volatility /= 5;
                }
                double pereferenceP = (_high + _low) / 2;
                refPrice = pereferenceP;
            }

            // The range comes from the FMath library, using the constant 1, the scaled volatility
            // and the current reference.
            priceRange = FMath.FMathCls.get_1SDPriceRange(1, _volatility, refPrice);
            double tempP1, tempP2;
            // Band of baseRatioBEorSL ranges on each side of the reference. An open outside it
            // becomes the new reference, the window slides to include it, and volatility and range
            // are recomputed from the new window.
            tempP1 = refPrice + (ConstantCls.baseRatioBEorSL * priceRange);
            tempP2 = refPrice - (ConstantCls.baseRatioBEorSL * priceRange);
            if (_open > tempP1 || _open < tempP2)
            {
                refPrice = _open;
                _11LTP.RemoveAt(0);
                _11LTP.Add(refPrice);
                _volatility = FMath.FMathCls.get_Volatility(_11LTP);
                if (_volatility >= 25 && _volatility < 75)
                {
                    _volatility /= 2;
                }
                else if (_volatility >= 75 && _volatility < 100)
                {
                    _volatility /= 3;
                }
                else if (_volatility >= 100)
                {
                    _volatility /= 5;
                }
                priceRange = FMath.FMathCls.get_1SDPriceRange(1, _volatility, refPrice);
            }
            double tempP, tempP1_;
            // This test runs after the open check, so it uses the possibly updated reference and
            // range, with intraT3ratio setting the band width. A last traded price outside it
            // becomes the reference in the same way.
            tempP = refPrice + (ConstantCls.intraT3ratio * priceRange);
            tempP1_ = refPrice - (ConstantCls.intraT3ratio * priceRange);
            if (_ltp > tempP || _ltp < tempP1_)
            {
                refPrice = _ltp;
                _11LTP.RemoveAt(0);
                _11LTP.Add(refPrice);
                _volatility = FMath.FMathCls.get_Volatility(_11LTP);
                if (_volatility >= 25 && _volatility < 75)
                {
                    _volatility /= 2;
                }
                else if (_volatility >= 75 && _volatility < 100)
                {
                    _volatility /= 3;
                }
                else if (_volatility >= 100)
                {
                    _volatility /= 5;
                }
                priceRange = FMath.FMathCls.get_1SDPriceRange(1, _volatility, refPrice);
            }
            // Shows the final range rounded to four decimals, for example 12.345678 is shown as
            // 12.3457.
            PrismAppShellControls.priceRange4display.Content = "PriceRange: " + Math.Round(priceRange, 4);


            // On the non-native path, the store fields are refreshed and a display URL is opened
            // through Process.Start, which passes the string to the shell. Any exception there is
            // swallowed and the method still returns true.
            if (!GlobalCls.Instance.IsNative)
            {
               
                try
                {
                    data2Store();
                    if (_instrument == "EQUITY")
                    {
                        // Equity entries carry an empty expiry, both here and in StoreInDatabase.
                        _expiry = "";
                    }
                    // Argument order fills the format placeholders: instrument, script, expiry,
                    // volatility, "1", refPrice, today's short date, then the view model's
                    // _refPrice. ConstantCls.tableDisplayURL decides which of these appear.
                    string displayURLstr = string.Format(ConstantCls.tableDisplayURL, _instrument, _script, _expiry, _volatility, "1", refPrice, DateTime.Now.ToShortDateString(), PrismAppShellViewModel._refPrice);
                    System.Diagnostics.Process.Start(displayURLstr);
                }
                catch (Exception)
                {
                    return true;
                }
                return true;
            }
            else
            {
                // The native path only shows a message box and does no calculation output beyond
                // the label.
                try
                {
                    MessageBox.Show("1SD Full version required to use this feature", "Still you can use in web version");
                }
                catch (Exception)
                {
                    
                }
                return true;
            }


        }

        /// <summary>
        /// BeginInvoke followed at once by EndInvoke makes the caller wait until StoreInDatabase
        /// finishes. EndInvoke also rethrows any exception the delegate threw, and the bool result
        /// is discarded.
        /// </summary>
        private void silentlyStore2DB()
        {
            Func<bool> myAsyncDelegate;
            myAsyncDelegate = new Func<bool>(StoreInDatabase);
            IAsyncResult asyncRes = myAsyncDelegate.BeginInvoke(null, null);
            bool asyncResult;
            asyncResult = myAsyncDelegate.EndInvoke(asyncRes);
        }
        /// <summary>
        /// Refreshes the user and date fields first so the URL carries current values, then sends
        /// the request. The response text is not examined, and the method returns true whenever no
        /// exception occurs.
        /// </summary>
        private bool StoreInDatabase()
        {
            data2Store();
            if (this._instrument == "EQUITY")
                this._expiry = string.Empty;


            // Argument order: user ID, instrument, script, expiry, volatility, date, "1", strike,
            // OT, premium, refPrice and the view model's _refPrice. strike, OT and premium are
            // empty here because data2Store has just reset them.
            string storeStr = string.Format(ConstantCls.oneSDinsertURL,
                _userID, this._instrument, this._script, this._expiry, this._volatility, date, "1",
                strike, OT, premium, refPrice, PrismAppShellViewModel._refPrice);
            downloadSiteCls downloader = new downloadSiteCls(new Uri(storeStr));
            string data = downloader.getSite();
            return true;
        }
        /// <summary>
        /// Called before both URL builders. It reloads the user ID from the profile path and stamps
        /// date (local short date) and time (UTC) on each call.
        /// </summary>
        private void data2Store()
        {
            _userID = CommanHelperCls.getUserID(ConstantCls.profilePATHTemp);
            date = DateTime.Today.ToShortDateString();
            time = DateTime.UtcNow.ToString();
            strike = string.Empty;
            OT = "";
            premium = string.Empty;
        }
        /// <summary>
        /// Every level comes from oneSDtargetCalc.CalcTargets(base price, ratio, volatility, 1,
        /// direction). The entry uses baseRatioBEorSL and targets 1 to 7 use intraT1ratio to
        /// intraT7ratio.
        /// </summary>
        private void Calculate4Display()
        {

            UCycle1BEntry = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.baseRatioBEorSL, _volatility, 1, 1).ToString();
            UCycle1Target1 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT1ratio, _volatility, 1, 1).ToString();
            UCycle1Target2 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT2ratio, _volatility, 1, 1).ToString();
            UCycle1Target3 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT3ratio, _volatility, 1, 1).ToString();
            UCycle1Target4 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT4ratio, _volatility, 1, 1).ToString();
            UCycle1Target5 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT5ratio, _volatility, 1, 1).ToString();
            UCycle1Target6 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT6ratio, _volatility, 1, 1).ToString();
            UCycle1Target7 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT7ratio, _volatility, 1, 1).ToString();
            // The cluster calls CalcTargets again for T3 and T4 and averages the two doubles. It
            // does not reuse the stored strings, so no rounding from text enters the average.
            UCycle1GClusture = ((oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT3ratio, _volatility, 1, 1) + oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT4ratio, _volatility, 1, 1)) / 2).ToString();

            // Cycle 2 starts from cycle 1's Target4, parsed back from its string. Parse and
            // ToString both use the current culture, so the round trip reads back the same digits.
            double refPrice2 = Double.Parse(UCycle1Target4);
            UCycle2BEntry = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.baseRatioBEorSL, _volatility, 1, 1).ToString();
            UCycle2Target1 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT1ratio, _volatility, 1, 1).ToString();
            UCycle2Target2 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT2ratio, _volatility, 1, 1).ToString();
            UCycle2Target3 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT3ratio, _volatility, 1, 1).ToString();
            UCycle2Target4 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT4ratio, _volatility, 1, 1).ToString();
            UCycle2Target5 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT5ratio, _volatility, 1, 1).ToString();
            UCycle2Target6 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT6ratio, _volatility, 1, 1).ToString();
            UCycle2Target7 = oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT7ratio, _volatility, 1, 1).ToString();
            UCycle2GClusture = ((oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT3ratio, _volatility, 1, 1) + oneSDtargetCalc.CalcTargets(refPrice2, ConstantCls.intraT4ratio, _volatility, 1, 1)) / 2).ToString();

            // Cycle 3 repeats the step from cycle 2's Target4, so each cycle shifts the base by
            // one T4 distance from the previous one.
            double refPrice3 = Double.Parse(UCycle2Target4);
            UCycle3BEntry = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.baseRatioBEorSL, _volatility, 1, 1).ToString();
            UCycle3Target1 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT1ratio, _volatility, 1, 1).ToString();
            UCycle3Target2 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT2ratio, _volatility, 1, 1).ToString();
            UCycle3Target3 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT3ratio, _volatility, 1, 1).ToString();
            UCycle3Target4 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT4ratio, _volatility, 1, 1).ToString();
            UCycle3Target5 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT5ratio, _volatility, 1, 1).ToString();
            UCycle3Target6 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT6ratio, _volatility, 1, 1).ToString();
            UCycle3Target7 = oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT7ratio, _volatility, 1, 1).ToString();
            UCycle3GClusture = ((oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT3ratio, _volatility, 1, 1) + oneSDtargetCalc.CalcTargets(refPrice3, ConstantCls.intraT4ratio, _volatility, 1, 1)) / 2).ToString();

            // Down cycles pass -1 as the last argument in place of 1 and otherwise mirror the
            // up-cycle steps.
            DCycle1BEntry = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.baseRatioBEorSL, _volatility, 1, -1).ToString();
            DCycle1Target1 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT1ratio, _volatility, 1, -1).ToString();
            DCycle1Target2 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT2ratio, _volatility, 1, -1).ToString();
            DCycle1Target3 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT3ratio, _volatility, 1, -1).ToString();
            DCycle1Target4 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT4ratio, _volatility, 1, -1).ToString();
            DCycle1Target5 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT5ratio, _volatility, 1, -1).ToString();
            DCycle1Target6 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT6ratio, _volatility, 1, -1).ToString();
            DCycle1Target7 = oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT7ratio, _volatility, 1, -1).ToString();
            DCycle1DClusture = ((oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT3ratio, _volatility, 1, -1) + oneSDtargetCalc.CalcTargets(refPrice, ConstantCls.intraT4ratio, _volatility, 1, -1)) / 2).ToString();

            // Down cycle 2 starts from down cycle 1's Target4.
            double refPrice22 = Double.Parse(DCycle1Target4);
            DCycle2BEntry = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.baseRatioBEorSL, _volatility, 1, -1).ToString();
            DCycle2Target1 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT1ratio, _volatility, 1, -1).ToString();
            DCycle2Target2 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT2ratio, _volatility, 1, -1).ToString();
            DCycle2Target3 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT3ratio, _volatility, 1, -1).ToString();
            DCycle2Target4 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT4ratio, _volatility, 1, -1).ToString();
            DCycle2Target5 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT5ratio, _volatility, 1, -1).ToString();
            DCycle2Target6 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT6ratio, _volatility, 1, -1).ToString();
            DCycle2Target7 = oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT7ratio, _volatility, 1, -1).ToString();
            DCycle2DClusture = ((oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT3ratio, _volatility, 1, -1) + oneSDtargetCalc.CalcTargets(refPrice22, ConstantCls.intraT4ratio, _volatility, 1, -1)) / 2).ToString();

            // Down cycle 3 starts from down cycle 2's Target4.
            double refPrice33 = Double.Parse(DCycle2Target4);
            DCycle3BEntry = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.baseRatioBEorSL, _volatility, 1, -1).ToString();
            DCycle3Target1 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT1ratio, _volatility, 1, -1).ToString();
            DCycle3Target2 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT2ratio, _volatility, 1, -1).ToString();
            DCycle3Target3 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT3ratio, _volatility, 1, -1).ToString();
            DCycle3Target4 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT4ratio, _volatility, 1, -1).ToString();
            DCycle3Target5 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT5ratio, _volatility, 1, -1).ToString();
            DCycle3Target6 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT6ratio, _volatility, 1, -1).ToString();
            DCycle3Target7 = oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT7ratio, _volatility, 1, -1).ToString();
            DCycle3DClusture = ((oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT3ratio, _volatility, 1, -1) + oneSDtargetCalc.CalcTargets(refPrice33, ConstantCls.intraT4ratio, _volatility, 1, -1)) / 2).ToString();
        }
    }
}
