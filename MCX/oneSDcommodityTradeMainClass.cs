/*
 * WPF view model behind a commodity price-target window. It fills the symbol list from a web
 * service, and on its command it checks the inputs typed into the window. It then downloads
 * per-symbol volatilities and computes three upward and three downward cycles of levels with
 * StocksScannerfMathCls.CalcTargets, writing the rounded results straight into the window's
 * labels. Each later cycle starts from the T6 level of the cycle before it, so the cycles chain
 * outward from the current price. The intraday and positional flags are static and so are shared
 * by every instance of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MediatorLib;
using MVVMBase;
using System.Windows.Threading;

namespace MCX
{
    /// <summary>
    /// Reads and writes the oneSDcommodityTrade window's controls directly, alongside its bindable
    /// properties, so the calculation depends on that window's control names.
    /// </summary>
    class oneSDcommodityTradeMainClass : ViewModelBase
    {

        #region MediatorValue
        /// <summary>
        /// Publishes a "Message1" notification through the Mediator carrying the text and the
        /// current intraday flag; any colleague registered for "Message1" receives it.
        /// </summary>
        void SendMessage(string message)
        {
            Mediator.NotifyColleagues<SomeData>("Message1", new SomeData { Text = message, IsIntradayComo = IsIntradayComo });
        }

        #endregion

        /// <summary>
        /// Looked up once, when this view model is constructed, among the application's open
        /// windows, so the oneSDcommodityTrade window must already be open at that point for the
        /// calculation and volatility lookup to reach its controls.
        /// </summary>
        oneSDcommodityTrade oneSDcommodityTradeWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is oneSDcommodityTrade) as oneSDcommodityTrade;
        /// <summary>
        /// Static, so every instance of this view model reads and writes the same two values;
        /// intraday starts selected.
        /// </summary>
        public static bool _IsIntradayComo = true, _IsPositionalComo = false;


        /// <summary>
        /// The setter notifies only the instance it is called on, although the value it writes is
        /// shared through the static field.
        /// </summary>
        public bool IsIntradayComo
        {
            get { return _IsIntradayComo; }
            set
            {
                _IsIntradayComo = value;
                OnPropertyChanged("IsIntradayComo");
            }
        }
        public bool IsPositionalComo
        {
            get { return _IsPositionalComo; }
            set
            {
                _IsPositionalComo = value;
                OnPropertyChanged("IsPositionalComo");
            }
        }


        /// <summary>
        /// Replaced by a new list on every read of COMOSYMBOLS_ItemsSource, so a value stored by
        /// the setter lasts only until the next read.
        /// </summary>
        List<string> _COMOSYMBOLS_ItemsSource = new List<string>();
        /// <summary>
        /// Each read of the getter calls _1SDcomoSymbols, so every read by a binding downloads the
        /// symbol list again.
        /// </summary>
        public List<string> COMOSYMBOLS_ItemsSource
        {
            get
            {
                _COMOSYMBOLS_ItemsSource = new List<string>();
                _COMOSYMBOLS_ItemsSource.AddRange(_1SDcomoSymbols().ToList());
                return _COMOSYMBOLS_ItemsSource;
            }
            set { _COMOSYMBOLS_ItemsSource = value;
                OnPropertyChanged("COMOSYMBOLS_ItemsSource");
            }
        }
        string _COMOSYMBOLS_SelectedItem;
        /// <summary>
        /// Bindable selection; commodityCalc copies it into a local, but the volatility lookup uses
        /// the combo box's own SelectedItem instead.
        /// </summary>
        public string COMOSYMBOLS_SelectedItem
        {
            get { return _COMOSYMBOLS_SelectedItem; }
            set { _COMOSYMBOLS_SelectedItem = value; OnPropertyChanged("COMOSYMBOLS_SelectedItem"); }
        }

        /// <summary>
        /// A new two-entry list is built on each read.
        /// </summary>
        public List<string> COMO_EXPIRY
        {
            get
            {
                return new List<string> {
                "CURRENT EXPIRY", "NEXT EXPIRY"
                };
            }
        }

        string _selectedItem_comoExpiry;
        public string selectedItem_comoExpiry
        {
            get { return _selectedItem_comoExpiry; }
            set
            {
                _selectedItem_comoExpiry = value;
                OnPropertyChanged("selectedItem_comoExpiry");
            }
        }

        /// <summary>
        /// Kept as text, like the days box; the default "2" is the lowest number commodityCalc
        /// accepts for a positional trade.
        /// </summary>
        string _comoDefaultHoldDays ="2";
        public string comoDefaultHoldDays
        {
            get { return _comoDefaultHoldDays; }
            set
            {
                _comoDefaultHoldDays = value;
                OnPropertyChanged("comoDefaultHoldDays");
            }
        }

        /// <summary>
        /// Downloads the symbol list, joins the returned strings with no separator, drops the final
        /// character and hands the result to splitData. An empty download makes Remove receive -1
        /// and throw ArgumentOutOfRangeException.
        /// </summary>
        public List<string> _1SDcomoSymbols()
        {
            List<string> stringlist = new List<string>();

            //load post data
            string postVariable = "https://portal.example/PHPusedForSoftwares/commodity/commoditySymbols.php";

            List<string> DataDowloaded = oneSDcommodityTradeDownloadDataFromDB.dataDownload(postVariable);
            // Joining with an empty separator adds nothing between the downloaded strings, so
            // splitData sees them as one run of text.
            string DownloadedData = string.Join("", DataDowloaded.ToArray());

            //strip last character ( just to protect from any unwanted new lines""\n")
            DownloadedData = DownloadedData.Remove(DownloadedData.Length - 1);

            // The same address used for the download is passed to splitData along with the text.
            stringlist = oneSDcommodityTradeDownloadDataFromDB.splitData(DownloadedData, postVariable);
            return stringlist;

        }
        /// <summary>
        /// Starts empty and is replaced as a whole, not appended to, on each _1SDcomoVola call.
        /// </summary>
        List<string> _1SDcomoVolaList = new List<string>();
        /// <summary>
        /// This downloads the volatility list and caches it in _1SDcomoVolaList, where
        /// VolaForSelectedSymbol reads it by position.
        /// </summary>
        public List<string> _1SDcomoVola()
        {
            //load post data
            string postVariable = "https://portal.example/PHPusedForSoftwares/commodity/commodityVola.php";

            // Same download, join and trim steps as _1SDcomoSymbols, so an empty response throws
            // here in the same way.
            List<string> DataDowloaded = oneSDcommodityTradeDownloadDataFromDB.dataDownload(postVariable);
            string DownloadedData = string.Join("", DataDowloaded.ToArray());

            //strip last character ( just to protect from any unwanted new lines""\n")
            DownloadedData = DownloadedData.Remove(DownloadedData.Length - 1);
            
            _1SDcomoVolaList = oneSDcommodityTradeDownloadDataFromDB.splitData(DownloadedData, postVariable);
            return _1SDcomoVolaList;
        }

        /// <summary>
        /// Left as text until commodityCalc converts it; null means no volatility exists at the
        /// symbol's position.
        /// </summary>
        string COMOcalculatedVola;
        /// <summary>
        /// Finds the selected symbol's position in the combo box and takes the volatility at the
        /// same position. For example, selecting the third symbol gives index 2, which reads the
        /// third volatility entry.
        /// </summary>
        void VolaForSelectedSymbol()
        {
            //get vola for selected symbol
            Object COMOselectedItem = oneSDcommodityTradeWindow.ACB_como_ScriptCode.SelectedItem;
            // The selected item is turned into text before the lookup, so the position is found by
            // matching that text against the combo box's items.
            string COMOselectedIndex = Convert.ToString(COMOselectedItem);
            int COMOindex = oneSDcommodityTradeWindow.ACB_como_ScriptCode.Items.IndexOf(COMOselectedIndex);
            // The return value is not used here; the call refreshes _1SDcomoVolaList, which the
            // next line reads. Every calculation downloads the volatilities again.
            _1SDcomoVola();
            // The volatility list is indexed by the symbol's position in the combo box, so both
            // service responses must list the symbols in the same order and count. A symbol with
            // no volatility at its position leaves COMOcalculatedVola null.
            COMOcalculatedVola = COMOindex < _1SDcomoVolaList.Count ? _1SDcomoVolaList[COMOindex] : null;
        }
        
        #region commodityCalc
        /// <summary>
        /// Created on first read and reused afterwards, so bindings always get the same command
        /// instance.
        /// </summary>
        ICommand _commodityCalc_Command;
        public ICommand commodityCalc_Command
        {
            get
            {
                if (_commodityCalc_Command == null)
                {
                    // The command parameter is passed through, but commodityCalc does not read it.
                    _commodityCalc_Command = new DelegateCommand(param => commodityCalc(param));
                }
                return _commodityCalc_Command;
            }
        }

        /// <summary>
        /// Checks run in a fixed order: days present, days in range, general inputs, then
        /// volatility. With neither mode checked and an empty days box, the user sees "Enter
        /// Holding Days" first, because the day checks only test that intraday is not checked. Only
        /// when every check passes are the six cycles written and the panel shown.
        /// </summary>
        void commodityCalc(object O)
        {
            // Intraday always uses one holding day, so only positional needs the days box.
            if (oneSDcommodityTradeWindow.COMOrbIntraday.IsChecked != true && string.IsNullOrWhiteSpace(oneSDcommodityTradeWindow.txtBxDaysToHold.Text))
            {
                // The button pressed is not read; either choice only closes the box.
                MessageBox.Show("Enter Holding Days", "INVALID INPUT", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                oneSDcommodityTradeWindow.comoTargets_Dockpanel.Visibility = Visibility.Hidden;
                return;
            }
            // Outside intraday the days box must hold a whole number from 2 to 10; text that is
            // not a whole number, such as "2.5" or "two", is rejected the same way.
            int days;
            // For example, "5" passes, while "1", "11" and "2.5" are rejected. Because the parse
            // succeeded here, the later Convert.ToInt32 on the same text cannot fail for a
            // positional trade.
            if (oneSDcommodityTradeWindow.COMOrbIntraday.IsChecked != true && (!int.TryParse(oneSDcommodityTradeWindow.txtBxDaysToHold.Text, out days) || days < 2 || days > 10))
            {
                MessageBox.Show("Enter Valid Days", "INVALID DAYs", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                oneSDcommodityTradeWindow.comoTargets_Dockpanel.Visibility = Visibility.Hidden;
                return;
            }
            // A symbol, both prices as numbers and one of the two holding modes are required.
            // When any is missing, the targets panel is hidden so earlier results are not shown
            // against new inputs.
            if (oneSDcommodityTradeWindow.ACB_como_ScriptCode.SelectedItem == null || !double.TryParse(oneSDcommodityTradeWindow.openPriceTextbox.Text, out _) || !double.TryParse(oneSDcommodityTradeWindow.currentPriceTextbox.Text, out _) || (oneSDcommodityTradeWindow.COMOrbIntraday.IsChecked == false && oneSDcommodityTradeWindow.COMOrbPositional.IsChecked == false))
            {
                MessageBox.Show("You have not given all Inputs", "INVALID INPUT/s", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                oneSDcommodityTradeWindow.comoTargets_Dockpanel.Visibility = Visibility.Hidden;
                return;
            }
            
            else
            {
                // Locals are taken from the bound properties and text boxes once, so later edits
                // in the window do not affect a calculation in progress.
                string symbol = COMOSYMBOLS_SelectedItem;
                string optExpiry = selectedItem_comoExpiry;
                string prevClose = oneSDcommodityTradeWindow.openPriceTextbox.Text;
                double POpen = System.Convert.ToDouble(prevClose);
                string currentPrice = oneSDcommodityTradeWindow.currentPriceTextbox.Text;
                // The current price is the base of the first upward and first downward cycle. Its
                // earlier TryParse guarantees this conversion succeeds under the same culture.
                double CStrike = System.Convert.ToDouble(currentPrice);
                int holdDays = 0;
                // holdDays stays 0 only if neither mode is checked, which the input check above
                // has already ruled out.
                if (oneSDcommodityTradeWindow.COMOrbIntraday.IsChecked == true)
                {
                    holdDays = 1;
                }
                else if (oneSDcommodityTradeWindow.COMOrbPositional.IsChecked == true)
                {
                    string covertHoldDays = oneSDcommodityTradeWindow.txtBxDaysToHold.Text;
                    holdDays = Convert.ToInt32(covertHoldDays);
                }
                // Triggers a fresh volatility download on every calculation and fills
                // COMOcalculatedVola as a side effect.
                VolaForSelectedSymbol();
                string IV = COMOcalculatedVola;
                if (IV == null)
                {
                    MessageBox.Show("Volatility not found for the selected symbol", "INVALID INPUT", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                    oneSDcommodityTradeWindow.comoTargets_Dockpanel.Visibility = Visibility.Hidden;
                    return;
                }
                // Unlike the prices, the volatility text is not tried with TryParse first, so text
                // that is not a number makes this conversion throw FormatException.
                double doubleIV = Convert.ToDouble(IV);
                // Arguments are base price, ratio, volatility, holding days and direction (+1 up,
                // -1 down). The upward cycles use the intra ratios and the downward cycles use the
                // posi ratios whichever mode is selected; the mode changes only holdDays. Every
                // label shows its value rounded to three decimals.
                double upB = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.baseRatioBEorSL, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_Buy.Content = Math.Round(upB, 3);
                double upT1 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT1ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T1.Content = Math.Round(upT1, 3);
                double upT2 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT2ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T2.Content = Math.Round(upT2, 3);
                double upT3 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT3ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T3.Content = Math.Round(upT3, 3);
                double upT4 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT4ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T4.Content = Math.Round(upT4, 3);
                double upT5 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT5ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T5.Content = Math.Round(upT5, 3);
                double upT6 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT6ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T6.Content = Math.Round(upT6, 3);
                double upT7 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT7ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle1_T7.Content = Math.Round(upT7, 3);
                // The midpoint of T3 and T4; for example, T3 = 105 and T4 = 107 give 106.
                double spGoAmt = (upT3 + upT4) / 2;
                oneSDcommodityTradeWindow.comoUpcycle1_GC.Content = Math.Round(spGoAmt, 3);

                //Upward-2
                double upT6_1 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.intraT6ratio, doubleIV, holdDays, 1);
                double upT_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.baseRatioBEorSL, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_Buy.Content = Math.Round(upT_1, 3);
                double upT1_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT1ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T1.Content = Math.Round(upT1_1, 3);
                double upT2_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT2ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T2.Content = Math.Round(upT2_1, 3);
                double upT3_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT3ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T3.Content = Math.Round(upT3_1, 3);
                double upT4_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT4ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T4.Content = Math.Round(upT4_1, 3);
                double upT5_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT5ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T5.Content = Math.Round(upT5_1, 3);
                // Cycle 2's T6 is computed from upT6_1, which is the same base cycle 3 builds on
                // at the next step.
                double upT6_2 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT6ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T6.Content = Math.Round(upT6_2, 3);
                double upT7_1 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT7ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle2_T7.Content = Math.Round(upT7_1, 3);
                // Cycle 2's midpoint between its own T3 and T4, as in cycle 1.
                double spGoAmt_1 = (upT3_1 + upT4_1) / 2;
                oneSDcommodityTradeWindow.comoUpcycle2_GC.Content = Math.Round(spGoAmt_1, 3);

                //Upward-3
                double upT6_3 = StocksScannerfMathCls.CalcTargets(upT6_1, StocksScannerRatios.intraT6ratio, doubleIV, holdDays, 1);
                double upT_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.baseRatioBEorSL, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_Buy.Content = Math.Round(upT_2, 3);
                double upT1_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT1ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T1.Content = Math.Round(upT1_2, 3);
                double upT2_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT2ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T2.Content = Math.Round(upT2_2, 3);
                double upT3_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT3ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T3.Content = Math.Round(upT3_2, 3);
                double upT4_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT4ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T4.Content = Math.Round(upT4_2, 3);
                double upT5_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT5ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T5.Content = Math.Round(upT5_2, 3);
                double upT6_4 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT6ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T6.Content = Math.Round(upT6_4, 3);
                double upT7_2 = StocksScannerfMathCls.CalcTargets(upT6_3, StocksScannerRatios.intraT7ratio, doubleIV, holdDays, 1);
                oneSDcommodityTradeWindow.comoUpcycle3_T7.Content = Math.Round(upT7_2, 3);
                // Midpoint of cycle 3's T3 and T4.
                double spGoAmt_2 = (upT3_2 + upT4_2) / 2;
                oneSDcommodityTradeWindow.comoUpcycle3_GC.Content = Math.Round(spGoAmt_2, 3);

                //Downward-1
                double downB = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.baseRatioBEorSL, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_Sell.Content = Math.Round(downB, 3);
                double downT1 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT1ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T1.Content = Math.Round(downT1, 3);
                double downT2 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT2ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T2.Content = Math.Round(downT2, 3);
                double downT3 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT3ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T3.Content = Math.Round(downT3, 3);
                double downT4 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT4ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T4.Content = Math.Round(downT4, 3);
                double downT5 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT5ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T5.Content = Math.Round(downT5, 3);
                double downT6 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT6ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T6.Content = Math.Round(downT6, 3);
                double downT7 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT7ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle1_T7.Content = Math.Round(downT7, 3);
                // The downward counterpart of the upward midpoint, averaging this cycle's T3 and
                // T4.
                double spSeAmt = (downT3 + downT4) / 2;
                oneSDcommodityTradeWindow.comoDowncycle1_DC.Content = Math.Round(spSeAmt, 3);
                //Downward-2
                double downT6_1 = StocksScannerfMathCls.CalcTargets(CStrike, StocksScannerRatios.posiT6ratio, doubleIV, holdDays, -1);
                double downB_1 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.baseRatioBEorSL, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_Sell.Content = Math.Round(downB_1, 3);
                double downT2_1T1 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT1ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T1.Content = Math.Round(downT2_1T1, 3);
                double downT2_1T2 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT2ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T2.Content = Math.Round(downT2_1T2, 3);
                double downT2_1T3 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT3ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T3.Content = Math.Round(downT2_1T3, 3);
                double downT2_1T4 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT4ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T4.Content = Math.Round(downT2_1T4, 3);
                double downT2_1T5 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT5ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T5.Content = Math.Round(downT2_1T5, 3);
                double downT2_1T6 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT6ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T6.Content = Math.Round(downT2_1T6, 3);
                double downT2_1T7 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT7ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle2_T7.Content = Math.Round(downT2_1T7, 3);
                // Midpoint of downward cycle 2's T3 and T4.
                double spSeAmt_1 = (downT2_1T3 + downT2_1T4) / 2;
                oneSDcommodityTradeWindow.comoDowncycle2_DC.Content = Math.Round(spSeAmt_1, 3);
                //Downward-3
                double downT6_2 = StocksScannerfMathCls.CalcTargets(downT6_1, StocksScannerRatios.posiT6ratio, doubleIV, holdDays, -1);
                double downB_2 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.baseRatioBEorSL, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_Sell.Content = Math.Round(downB_2, 3);
                double downT3_2T1 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT1ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T1.Content = Math.Round(downT3_2T1, 3);
                double downT3_2T2 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT2ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T2.Content = Math.Round(downT3_2T2, 3);
                double downT3_2T3 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT3ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T3.Content = Math.Round(downT3_2T3, 3);
                double downT3_2T4 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT4ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T4.Content = Math.Round(downT3_2T4, 3);
                double downT3_2T5 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT5ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T5.Content = Math.Round(downT3_2T5, 3);
                double downT3_2T6 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT6ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T6.Content = Math.Round(downT3_2T6, 3);
                double downT3_2T7 = StocksScannerfMathCls.CalcTargets(downT6_2, StocksScannerRatios.posiT7ratio, doubleIV, holdDays, -1);
                oneSDcommodityTradeWindow.comoDowncycle3_T7.Content = Math.Round(downT3_2T7, 3);
                // Midpoint of downward cycle 3's T3 and T4.
                double spSeAmt_2 = (downT3_2T3 + downT3_2T4) / 2;
                oneSDcommodityTradeWindow.comoDowncycle3_DC.Content = Math.Round(spSeAmt_2, 3);

                // Shown only after all six cycles are written; if anything above throws, the panel
                // keeps whatever visibility it had before.
                oneSDcommodityTradeWindow.comoTargets_Dockpanel.Visibility = Visibility.Visible;
            }
        }

        #endregion commodityCalc
    }
}
