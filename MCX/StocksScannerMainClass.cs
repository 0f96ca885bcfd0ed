/*
 * Loads stock-scanner data for a chosen expiry from four web endpoints, passes it to
 * StocksScannerTargetsCalc.targetsCalc, and lets the user filter stocks and view each one's entry
 * and target prices in a WPF window. StocksScannerDownloadDataFromDB fetches and splits the raw
 * text. StocksScannerfMathCls turns price series into annualized volatility and
 * standard-deviation-based targets. The view model's commands are meant to run in order: load
 * data, analyse with a chosen filter, then view targets for one stock. Results pass between these
 * steps through static lists, and the view model sets controls on StocksScannerView directly
 * rather than only through bindings.
 */
using FComman;
using MediatorLib;
using MVVMBase;
using siteDownLoadHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MCX
{
    /// <summary>
    /// Payload that SendMessage publishes through Mediator; in this file only Text and
    /// IsIntradayStkScnr are ever set.
    /// </summary>
    public class SomeData
    {
        public string Text { get; set; }
        public bool IsIntraday { get; set; }
        public bool IsOptions { get; set; }
        public bool IsOptionWeekly { get; set; }
        public bool IsIntradayStkScnr { get; set; }
        public bool IsIntradayComo { get; set; }
    }
    class StocksScannerDownloadDataFromDB
    {
        /// <summary>
        /// Fills the {0} placeholder in url with stockExpiry and downloads the result. The list
        /// holds at most one element, the whole response text. It is empty when CommanCls reports
        /// no internet or the response is null or whitespace, and LoadStocksData treats an empty
        /// list as missing data.
        /// </summary>
        public static List<string> dataDownload(string stockExpiry, string url)
        {
            List<string> fetchedDataFromServer = new List<string>();
            if (CommanCls.IsInternetAvailable())
            {
                string website = string.Format(url, stockExpiry);
                Uri uri = new Uri(website);
                downloadSiteCls download = new downloadSiteCls(uri);
                string site = download.getSite();
                if (!string.IsNullOrWhiteSpace(site))
                {
                    fetchedDataFromServer.Add(site);
                }
            }
            return fetchedDataFromServer;
        }

        /// <summary>
        /// Compares Surl by value against _11daysLtpUrl to pick the separator: '!' for that URL,
        /// ',' for any other. For example "A,B" gives ["A","B"]; adjacent separators produce empty
        /// entries.
        /// </summary>
        public static List<string> splitData(string Data, string Surl)
        {
            string[] splitVal;
            if (Surl == StocksScannerMainClass._11daysLtpUrl)
            {
                splitVal = Data.Split('!');
            }
            else
            {
                splitVal = Data.Split(',');
            }
            List<string> splitList = new List<string>(splitVal);
            return splitList;
        }
    }

    public class StocksScannerfMathCls
    {
        /// <summary>
        /// Gives annualized volatility in percent: the population standard deviation of the log
        /// returns ln(p[i+1]/p[i]), found as sqrt(mean of squares minus square of mean), times
        /// sqrt(365) and 100. Example [100,110,99]: returns 0.0953 and -0.1054, mean -0.0050, mean
        /// square 0.01009, sd about 0.1003, result about 191.7. One price makes max 0, so 0/0
        /// yields NaN; an empty array yields 0.
        /// </summary>
        public static double get_Volatility(double[] ltp)
        {
            double temp = 0;
            double temp1 = 0;
            double temp2 = 0;
            double temp3 = 0;

            // Number of returns, which is one less than the number of prices and is the divisor
            // for both means.
            var max = ltp.Count() - 1;

            for (int i = 0; i < max; i++)
            {
                double next = ltp[i + 1];
                double cur = ltp[i];
                temp = Math.Log(ltp[i + 1] / ltp[i]);
                temp1 = temp * temp;
                // temp2 accumulates the sum of returns and temp3 the sum of squared returns.
                temp2 += temp;
                temp3 += temp1;
            }
            double ret = 0;
            ret = Math.Sqrt((temp3 / max) - Math.Pow(temp2 / max, 2));
            return ret * Math.Sqrt(365) * 100;
        }

        /// <summary>
        /// Target = reference plus ratio times _BorSFlag times the one-SD move over days2Hold; the
        /// flag's sign places the target above or below the reference. Example: ref 50, vol 30, 4
        /// days gives a one-SD move of 1.5703; ratio 0.382 and flag 1 give 50.5999.
        /// </summary>
        public static double CalcTargets(double _refPrice, double _ratio, double _annualVolatility,
             int days2Hold, int _BorSFlag)
        {

            double _1Svalue = get_1SDPriceRange(days2Hold, _annualVolatility, _refPrice);
            // Prices below 10 are scaled by 1000, 10 to under 100 by 100, and 100 to under 1000 by
            // 10; 1000 and above stay at factor 1. Both terms and the final divisor use the same
            // factor, so the result equals _refPrice + _ratio*_BorSFlag*one-SD apart from
            // floating-point rounding.
            double divFactor = 1;
            if (_refPrice < 1000)
            {
                if (_refPrice < 100)
                {
                    if (_refPrice < 10)
                    {
                        divFactor = 1000;
                        _1Svalue = _1Svalue * divFactor;
                        _refPrice = _refPrice * divFactor;
                    }
                    else
                    {

                        divFactor = 100;
                        _1Svalue = _1Svalue * divFactor;
                        _refPrice = _refPrice * divFactor;
                    }
                }
                else
                {
                    divFactor = 10;
                    _1Svalue = _1Svalue * divFactor;
                    _refPrice = _refPrice * divFactor;
                }
            }
            double fnlVal = (_refPrice + (_ratio * _BorSFlag * _1Svalue)) / divFactor;
            return fnlVal;
        }

        /// <summary>
        /// Expected one-standard-deviation move: price times volatility percent times sqrt(days),
        /// divided by sqrt(365). Example: price 200, volatility 30, 4 days gives 200*0.3*2/19.105 =
        /// 6.281.
        /// </summary>
        public static double get_1SDPriceRange(int _noOfDaysToHold, double _annualVolatility
            , double _referencePrice)
        {
            double dRet = 0;
            // Zero days counts as one day; a negative count reaches Math.Sqrt and yields NaN.
            if (_noOfDaysToHold == 0)
            {
                _noOfDaysToHold = 1;
            }
            dRet = _referencePrice * (_annualVolatility / 100.0) * (Math.Sqrt(_noOfDaysToHold));
            dRet = dRet / Math.Sqrt(365);
            return dRet;
        }

    }
    /// <summary>
    /// View model for StocksScannerView. LoadStocksCmd fills the shared static result lists,
    /// STKAnalyseCMD filters symbols into the combo box, and STKviewTargetsCMD shows one stock's
    /// record.
    /// </summary>
    class StocksScannerMainClass : ViewModelBase
    {
        /// <summary>
        /// Looked up once when the view model is constructed. It gets the first open
        /// StocksScannerView, or null if none is open yet; in that case every member that touches
        /// window controls throws NullReferenceException. The view must therefore exist before this
        /// class is created.
        /// </summary>
        private StocksScannerView StocksScannerWindow = System.Windows.Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is StocksScannerView) as StocksScannerView;
        /// <summary>
        /// Base folder only; Load_ExpiryDate appends the file name.
        /// </summary>
        private readonly string EXPIRYURL = "https://marketdata.example/expiry/";
        private ObservableCollection<string> _expiryDates;
        private string _selectedEDate;
        private int _selected_expiry_index = 0;
        private string _defaultHoldDays = "2";
        private string _selectedStock;
        private ICommand _LoadStocksDataCmd;
        private ICommand _STKAnalyseCMD;
        private ICommand _STKviewTargets;
        
        /// <summary>
        /// LoadStocksData reads these four endpoints, and dataDownload puts the selected expiry
        /// into each {0}. _11daysLtpUrl also acts as the key that makes splitData use '!', so any
        /// other URL holding the same text would be split the same way.
        /// </summary>
        public static string symbolsURL = "https://marketdata.example/PHPusedForSoftwares/stocksScanner/fetch-symbol.php?expiry={0}";
        public static string _11daysLtpUrl = "https://marketdata.example/PHPusedForSoftwares/stocksScanner/fetch-11day-for-stock.php?expiry={0}";
        public static string prevDaysLtpUrl = "https://marketdata.example/PHPusedForSoftwares/stocksScanner/fetch-prevDayLtp.php?expiry={0}";
        public static string openpriceUrl = "https://marketdata.example/PHPusedForSoftwares/stocksScanner/fetch-data-for-openprice.php?expiry={0}";

        /// <summary>
        /// These static lists are shared by every instance. LoadStocksData clears them before
        /// calling targetsCalc, and STKanalyse and setTarget read them afterwards. setTarget treats
        /// each list as consecutive 17-entry records: a symbol followed by 16 numbers.
        /// </summary>
        public static List<string> stockUptrend = new List<string>();
        public static List<string> stockDowntrend = new List<string>();

        public static List<string> leftOutStocks = new List<string>();
        public static List<string> leftOutStocksGapdown = new List<string>();
        public static List<string> adjustedStocksOfGapupAndGapdown = new List<string>();
        public static List<double> volatility = new List<double>();
        /// <summary>
        /// symbolList is null until the first load and is replaced with a new list on every load
        /// that passes validation.
        /// </summary>
        List<string> symbolList = null;
        List<string> stockSymbols = null;
        public static List<string> calculatedTargetsUsingOpenprice = new List<string>();
        public static List<string> calculatedTargetsUsingOpenpriceForGapdown = new List<string>();
        public static List<string> calculatedTargetsBetweenBuyAndSellEntry = new List<string>();
        /// <summary>
        /// Static, so the mode flags are shared by all instances and survive a new view model.
        /// </summary>
        public static bool _IsIntradayStkScnr = true;
        public static bool _IsPositionalStkScnr = false;

        public static DataTable stkDataTable = new DataTable();


        /// <summary>
        /// The getter downloads the list again on every read and never returns _expiryDates.
        /// Raising the change notification in the setter makes bindings read again, which triggers
        /// a fresh download.
        /// </summary>
        public ObservableCollection<string> EXPIRYDATE
        {
            get
            {
                ObservableCollection<string> expirySS = new ObservableCollection<string>();
                return Load_ExpiryDate(expirySS);
            }
            set
            {
                _expiryDates = value;
                OnPropertyChanged("EXPIRYDATE");
            }
        }
        /// <summary>
        /// Returns the passed collection unchanged when offline or when the response is blank.
        /// Otherwise it returns a new collection with one entry per line; carriage returns are
        /// removed first so CRLF text splits cleanly. A trailing newline yields an empty final
        /// entry.
        /// </summary>
        public ObservableCollection<string> Load_ExpiryDate(ObservableCollection<string> expirySS)
        {
            if (CommanCls.IsInternetAvailable())
            {
                string website = EXPIRYURL + "IDX-STKexpiry.txt";
                Uri uri = new Uri(website);
                downloadSiteCls download = new downloadSiteCls(uri);
                string site = download.getSite();
                site = site.Replace("\r", "");
                if (!string.IsNullOrWhiteSpace(site))
                {
                    expirySS = new ObservableCollection<string>(site.Split('\n').ToList());
                }
            }
            return expirySS;
        }

        /// <summary>
        /// LoadStocksData sends this expiry to all four downloads, reading it through the backing
        /// field.
        /// </summary>
        public string selectedEDate
        {
            get
            {
                return _selectedEDate;
            }
            set
            {
                _selectedEDate = value;
                OnPropertyChanged("selectedEDate");
            }
        }
        public int SELECTED_EXPIRY_INDEX
        {
            get
            {
                return _selected_expiry_index;
            }
            set
            {
                _selected_expiry_index = value;
                OnPropertyChanged("SELECTED_EXPIRY_INDEX");
            }
        }

        public string defaultHoldDays
        {
            get
            {
                return _defaultHoldDays;
            }
            set
            {
                _defaultHoldDays = value;
                OnPropertyChanged("defaultHoldDays");

            }
        }

        public string selectedStock
        {
            get
            {
                return _selectedStock;
            }
            set
            {
                _selectedStock = value;
                OnPropertyChanged("selectedStock");

            }
        }


        /// <summary>
        /// Publishes the text under the "Message1" key together with the current intraday flag, so
        /// colleagues registered for that key can tell which mode sent it.
        /// </summary>
        private void SendMessage(string message)
        {
            Mediator.NotifyColleagues("Message1", new MCX.SomeData { Text = message, IsIntradayStkScnr = IsIntradayStkScnr });
        }

        /// <summary>
        /// Changing the mode disables the condition box and the analyse button. LoadStocksData
        /// re-enables only the condition box, so after a mode change the data must be reloaded
        /// before filtering.
        /// </summary>
        public bool IsIntradayStkScnr
        {
            get
            {
                return _IsIntradayStkScnr;
            }
            set
            {
                _IsIntradayStkScnr = value;
                StocksScannerWindow.stkScannerConditionBox.IsEnabled = false;
                StocksScannerWindow.STKanalyse.IsEnabled = false;


                OnPropertyChanged("IsIntradayStkScnr");
            }
        }

        /// <summary>
        /// Same locking as IsIntradayStkScnr: changing the mode forces a reload before analysis.
        /// </summary>
        public bool IsPositional
        {
            get
            {
                return _IsPositionalStkScnr;
            }
            set
            {
                _IsPositionalStkScnr = value;
                StocksScannerWindow.stkScannerConditionBox.IsEnabled = false;
                StocksScannerWindow.STKanalyse.IsEnabled = false;
                OnPropertyChanged("IsPositional");
            }
        }


        /// <summary>
        /// The command is created on first access and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand LoadStocksDataCmd
        {
            get
            {
                if (_LoadStocksDataCmd == null)
                {
                    _LoadStocksDataCmd = new DelegateCommand(param => this.LoadStocksData(param));
                }
                return _LoadStocksDataCmd;
            }
        }
        /// <summary>
        /// Validates the hold days, clears the shared results and filter radios, and downloads the
        /// symbols, previous-day LTP, open-price and 11-day datasets. If any download is empty it
        /// stops; otherwise it runs targetsCalc and unlocks the condition box.
        /// </summary>
        public void LoadStocksData(object O)
        {
            int holdDays;
            if (string.IsNullOrWhiteSpace(StocksScannerWindow.txtBxDaysToHold.Text))
            {
                MessageBox.Show("Enter Holding Days", "INVALID INPUT", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                return;
            }
            else if (!int.TryParse(StocksScannerWindow.txtBxDaysToHold.Text, out holdDays) || holdDays < 2 || holdDays > 10)
            {
                MessageBox.Show("Enter Valid Days", "INVALID DAYs", MessageBoxButton.OKCancel,MessageBoxImage.Warning);
                return;
            }
            
            // The lists are cleared before downloading so results from a previous expiry are never
            // mixed in. If the load aborts below, they stay empty.
            stockUptrend.Clear();
            stockDowntrend.Clear();
            leftOutStocks.Clear();
            leftOutStocksGapdown.Clear();
            adjustedStocksOfGapupAndGapdown.Clear();
            volatility.Clear();
            calculatedTargetsUsingOpenprice.Clear();
            calculatedTargetsUsingOpenpriceForGapdown.Clear();
            calculatedTargetsBetweenBuyAndSellEntry.Clear();

            // Unchecking every filter makes the user choose again; until then STKanalyse finds no
            // checked radio and shows no stocks.
            StocksScannerWindow.STKinUp.IsChecked = false;
            StocksScannerWindow.STKinDn.IsChecked = false;
            StocksScannerWindow.STKinGU.IsChecked = false;
            StocksScannerWindow.STKinGD.IsChecked = false;
            StocksScannerWindow.STKbwBSentries.IsChecked = false;


            // symbolList is reset here, so after an aborted load STKanalyse matches against no
            // symbols.
            symbolList = new List<string>();
            List<string> ltp1dList = new List<string>();
            List<string> openp = new List<string>();
            List<string> ltp11 = new List<string>();

            string stockEODAdjusted = _selectedEDate;
            
            List<string> dataFromDBOFSymb = new List<string>();
            dataFromDBOFSymb = StocksScannerDownloadDataFromDB.dataDownload(stockEODAdjusted, symbolsURL);
            bool element = !dataFromDBOFSymb.Any();
            if (element)
            {
            }
            else
            {
                // Join concatenates the single response, and Remove drops its last character, a
                // trailing separator, so splitting adds no empty final entry. Example: "AAA,BBB,"
                // becomes ["AAA","BBB"]. dataDownload returns only non-blank text, so Length - 1
                // is never negative.
                string joinDataFromDB = string.Join("", dataFromDBOFSymb.ToArray());
                joinDataFromDB = joinDataFromDB.Remove(joinDataFromDB.Length - 1);
                symbolList = StocksScannerDownloadDataFromDB.splitData(joinDataFromDB, symbolsURL);
            }


            List<string> dataFromDB11Ltp = new List<string>();
            // The previous-day LTP response is split on commas like the symbols.
            dataFromDB11Ltp = StocksScannerDownloadDataFromDB.dataDownload(stockEODAdjusted, prevDaysLtpUrl);
            bool element1 = !dataFromDB11Ltp.Any();
            if (element1)
            {
            }
            else
            {
                string joinDataFromDB = string.Join("", dataFromDB11Ltp.ToArray());
                joinDataFromDB = joinDataFromDB.Remove(joinDataFromDB.Length - 1);
                ltp1dList = StocksScannerDownloadDataFromDB.splitData(joinDataFromDB, prevDaysLtpUrl);
            }


            List<string> dataFromDBOFOpenPrice = new List<string>();
            dataFromDBOFOpenPrice = StocksScannerDownloadDataFromDB.dataDownload(stockEODAdjusted, openpriceUrl);
            bool element2 = !dataFromDBOFOpenPrice.Any();
            if (element2)
            {
            }
            else
            {
                string joinDataFromDB = string.Join("", dataFromDBOFOpenPrice.ToArray());
                joinDataFromDB = joinDataFromDB.Remove(joinDataFromDB.Length - 1);
                openp = StocksScannerDownloadDataFromDB.splitData(joinDataFromDB, openpriceUrl);
            }

            List<string> dataFromDB11Days = new List<string>();
            // The 11-day response is the only one split on '!', because splitData matches this
            // URL.
            dataFromDB11Days = StocksScannerDownloadDataFromDB.dataDownload(stockEODAdjusted, _11daysLtpUrl);
            bool element3 = !dataFromDB11Days.Any();
            if (element3)
            {
            }
            else
            {
                string joinDataFromDB = string.Join("", dataFromDB11Days.ToArray());
                joinDataFromDB = joinDataFromDB.Remove(joinDataFromDB.Length - 1);
                ltp11 = StocksScannerDownloadDataFromDB.splitData(joinDataFromDB, _11daysLtpUrl);
            }
            // All four downloads are attempted before this check, and any single empty response
            // aborts the whole load.
            if ((element || element1 || element2) || element3)
            {
                MessageBox.Show("Please try again after 5-10 mins", "Stock Scanner Data is empty", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The four parsed lists go to targetsCalc; its results are read later from the static
            // lists.
            string[] ltp11Days = ltp11.ToArray();
            StocksScannerTargetsCalc.targetsCalc(symbolList, ltp1dList, openp, ltp11Days);
           
            // Panels from an earlier analysis are hidden. The analyse button stays disabled while
            // the condition box is enabled so the user can choose a filter.
            StocksScannerWindow.viewTargetsPanel.Visibility = Visibility.Collapsed;
            StocksScannerWindow.targetsDisplayPanel.Visibility = Visibility.Collapsed;
            StocksScannerWindow.STKanalyse.IsEnabled = false;
            StocksScannerWindow.stkScannerConditionBox.IsEnabled = true;
            MessageBox.Show("Data is Loaded Successfully", "Stock Data", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public ICommand STKAnalyseCMD
        {
            get
            {
                if (_STKAnalyseCMD == null)
                {
                    _STKAnalyseCMD = new DelegateCommand(param => this.STKanalyse(param));
                }
                return _STKAnalyseCMD;
            }
        }
        /// <summary>
        /// Takes the first checked radio in a fixed order (up, down, gap-up, gap-down, between
        /// entries) and fills the combo with the symbols found in the matching list. With no radio
        /// checked, stockSymbols stays empty and the no-stocks path runs.
        /// </summary>
        public void STKanalyse(object o)
        {
            StocksScannerWindow.STKviewTargets.IsEnabled = true;
            stockSymbols = new List<string>();
            if (StocksScannerWindow.STKinUp.IsChecked == true)
            {
                stockSymbols = stockToBeFilledInComboBox(symbolList, stockUptrend);
            }
            else if (StocksScannerWindow.STKinDn.IsChecked == true)
            {
                stockSymbols = stockToBeFilledInComboBox(symbolList, stockDowntrend);
            }
            else if (StocksScannerWindow.STKinGU.IsChecked == true)
            {
                stockSymbols = stockToBeFilledInComboBox(symbolList, calculatedTargetsUsingOpenprice);
            }
            else if (StocksScannerWindow.STKinGD.IsChecked == true)
            {
                stockSymbols = stockToBeFilledInComboBox(symbolList, calculatedTargetsUsingOpenpriceForGapdown);
            }
            else if (StocksScannerWindow.STKbwBSentries.IsChecked == true)
            {
                stockSymbols = stockToBeFilledInComboBox(symbolList, calculatedTargetsBetweenBuyAndSellEntry);
            }
            if (stockSymbols.Count == 0)
            {
                StocksScannerWindow.displayNoOfStocks.Foreground = System.Windows.Media.Brushes.Red;
                StocksScannerWindow.selectTheStockLabel.Content = "No Stocks Exist:";
                StocksScannerWindow.selectTheStockLabel.Foreground = System.Windows.Media.Brushes.Red;
                MessageBox.Show("CHOOSE ANY OTHER OPTION", "No Stocks Exist Now", MessageBoxButton.OK, MessageBoxImage.Warning);
                StocksScannerWindow.STKviewTargets.IsEnabled = false;
            }
            else
            {
                // Preselects the first stock by writing the field directly. '&' is encoded as %26
                // in the same way displayTargetsOFSelectedStocks encodes the selection before its
                // lookup.
                _selectedStock = stockSymbols[0];
                _selectedStock = _selectedStock.Replace("&", "%26");
                StocksScannerWindow.displayNoOfStocks.Foreground = System.Windows.Media.Brushes.Green;
                StocksScannerWindow.selectTheStockLabel.Content = "Select the Stock:";
                StocksScannerWindow.selectTheStockLabel.Foreground = System.Windows.Media.Brushes.Black;
            }
           
            // Raised by hand because assigning the field bypasses the setter's notification; it is
            // also raised when the list is empty so the binding refreshes.
            OnPropertyChanged("selectedStock");
            StocksScannerWindow.StocksComBox.ItemsSource = stockSymbols;
            StocksScannerWindow.viewTargetsPanel.Visibility = Visibility.Visible;
            StocksScannerWindow.targetsDisplayPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the symbols in the order they appear in listOfLeftOutStocks. Records mix symbols
        /// with numbers, but only the symbol entries normally match. A symbol listed twice in
        /// symbols is added twice. As a side effect, the count is written to the label. Example:
        /// symbols [A,B,C] and records for B then A give [B,A] and the label "2".
        /// </summary>
        public List<string> stockToBeFilledInComboBox(List<string> symbols, List<string> listOfLeftOutStocks)
        {
            List<string> str = new List<string>();
            for (int j = 0; j <= listOfLeftOutStocks.Count() - 1; j++)
            {
                for (int i = 0; i <= (symbols.Count() - 1); i++)
                {
                    if (listOfLeftOutStocks.ElementAt(j).Equals(symbols.ElementAt(i)))
                    {
                        str.Add(symbols.ElementAt(i));
                    }
                }
            }
            int no = str.Count();
            string values = Convert.ToString(no);

            StocksScannerWindow.displayNoOfStocks.Content = values;
            return str;
        }

        public ICommand STKviewTargetsCMD
        {
            get
            {
                if (_STKviewTargets == null)
                {
                    _STKviewTargets = new DelegateCommand(param => this.displayTargetsOFSelectedStocks(param));
                }
                return _STKviewTargets;
            }
        }

        /// <summary>
        /// Searches the same list that STKanalyse chose, using the same radio order. If no radio is
        /// checked, only the panel is shown with its earlier values. A null selection becomes ""
        /// through Convert.ToString, matches nothing and gives index 0, so the first record is
        /// shown.
        /// </summary>
        public void displayTargetsOFSelectedStocks(object O)
        {
            double selcetedIndex;
            int convertAndKeepItInt;

            var getSelectedFromSCBox = StocksScannerWindow.StocksComBox.SelectedItem;
            string selectedStock = Convert.ToString(getSelectedFromSCBox);
            selectedStock = selectedStock.Replace("&", "%26");
            if (StocksScannerWindow.STKinUp.IsChecked == true)
            {
                selcetedIndex = findIndexOfSelectedStock(selectedStock, stockUptrend);
                convertAndKeepItInt = Convert.ToInt32(selcetedIndex);
                setTarget(convertAndKeepItInt, stockUptrend);
            }
            else if (StocksScannerWindow.STKinDn.IsChecked == true)
            {
                selcetedIndex = findIndexOfSelectedStock(selectedStock, stockDowntrend);
                convertAndKeepItInt = Convert.ToInt32(selcetedIndex);
                setTarget(convertAndKeepItInt, stockDowntrend);
            }
            else if (StocksScannerWindow.STKinGU.IsChecked == true)
            {
                selcetedIndex = findIndexOfSelectedStock(selectedStock, calculatedTargetsUsingOpenprice);
                convertAndKeepItInt = Convert.ToInt32(selcetedIndex);
                setTarget(convertAndKeepItInt, calculatedTargetsUsingOpenprice);
            }
            else if (StocksScannerWindow.STKinGD.IsChecked == true)
            {
                selcetedIndex = findIndexOfSelectedStock(selectedStock, calculatedTargetsUsingOpenpriceForGapdown);
                convertAndKeepItInt = Convert.ToInt32(selcetedIndex);
                setTarget(convertAndKeepItInt, calculatedTargetsUsingOpenpriceForGapdown);
            }
            else if (StocksScannerWindow.STKbwBSentries.IsChecked == true)
            {
                selcetedIndex = findIndexOfSelectedStock(selectedStock, calculatedTargetsBetweenBuyAndSellEntry);
                convertAndKeepItInt = Convert.ToInt32(selcetedIndex);
                setTarget(convertAndKeepItInt, calculatedTargetsBetweenBuyAndSellEntry);
            }
            StocksScannerWindow.targetsDisplayPanel.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Returns the first position above 0 holding selectedStock; 0 means both "not found" and
        /// "found at 0". The outer loop repeats the same scan, but once the result is non-zero the
        /// guard keeps it. Example: BBB at 17 returns 17, and XYZ returns 0. The caller converts
        /// the double result to int.
        /// </summary>
        public static double findIndexOfSelectedStock(string selectedStock, List<string> filteredStocksList)
        {
            double selcetedIndex = 0;
            for (int j = 0; j <= filteredStocksList.Count() - 1; j++)
            {
                for (int i = 0; i <= filteredStocksList.Count() - 1; i++)
                {
                    if (selectedStock.Equals(filteredStocksList.ElementAt(i)))
                    {
                        if (selcetedIndex == 0)
                        {
                            selcetedIndex = Convert.ToDouble(i);
                        }
                    }
                }
            }
            return selcetedIndex;
        }

        public void setTarget(int symbolIndex, List<string> filteredStocksList)
        {
            StocksScannerWindow.STKchosen.Content = filteredStocksList[symbolIndex];
            double _openPrice = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 1]), 3);
            double buyTarget1 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 2]), 3);
            double buyTarget2 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 3]), 3);
            double buyTarget3 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 4]), 3);
            double buyTarget4 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 5]), 3);
            double buyTarget5 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 6]), 3);
            double buyTarget6 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 7]), 3);
            double buyTarget7 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 8]), 3);
            double _sellPrice = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 9]), 3);
            double sellTarget1 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 10]), 3);
            double sellTarget2 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 11]), 3);
            double sellTarget3 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 12]), 3);
            double sellTarget4 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 13]), 3);
            double sellTarget5 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 14]), 3);
            double sellTarget6 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 15]), 3);
            double sellTarget7 = Math.Round(Convert.ToDouble(filteredStocksList[symbolIndex + 16]), 3);
            StocksScannerWindow.STKscBE.Text = Convert.ToString(_openPrice);
            StocksScannerWindow.STKscBT1.Text = Convert.ToString(buyTarget1);
            StocksScannerWindow.STKscBT2.Text = Convert.ToString(buyTarget2);
            StocksScannerWindow.STKscBT3.Text = Convert.ToString(buyTarget3);
            StocksScannerWindow.STKscBT4.Text = Convert.ToString(buyTarget4);
            StocksScannerWindow.STKscBT5.Text = Convert.ToString(buyTarget5);
            StocksScannerWindow.STKscBT6.Text = Convert.ToString(buyTarget6);
            StocksScannerWindow.STKscBT7.Text = Convert.ToString(buyTarget7);
            StocksScannerWindow.STKscSE.Text = Convert.ToString(_sellPrice);
            StocksScannerWindow.STKscST1.Text = Convert.ToString(sellTarget1);
            StocksScannerWindow.STKscST2.Text = Convert.ToString(sellTarget2);
            StocksScannerWindow.STKscST3.Text = Convert.ToString(sellTarget3);
            StocksScannerWindow.STKscST4.Text = Convert.ToString(sellTarget4);
            StocksScannerWindow.STKscST5.Text = Convert.ToString(sellTarget5);
            StocksScannerWindow.STKscST6.Text = Convert.ToString(sellTarget6);
            StocksScannerWindow.STKscST7.Text = Convert.ToString(sellTarget7);
        }
    }

    /// <summary>
    /// Public static mutable fields, so a change here affects every reader. The intraday and
    /// positional sets hold identical values.
    /// </summary>
    class StocksScannerRatios
    {
        /// <summary>
        /// When passed as the ratio to CalcTargets, a value scales the one-SD move. For example,
        /// 0.382 times a move of 1.5703 gives an offset of 0.5999.
        /// </summary>
        public static double baseRatioBEorSL = 0.236;
        public static double extendedRatio = 2;
        public static double posiT1ratio = 0.382;
        public static double posiT2ratio = 0.5;
        public static double posiT3ratio = 0.618;
        public static double posiT4ratio = 0.786;
        public static double posiT5ratio = 0.888;
        public static double posiT6ratio = 1.236;
        public static double posiT7ratio = 1.618;

        public static double intraT1ratio = 0.382;
        public static double intraT2ratio = 0.5;
        public static double intraT3ratio = 0.618;
        public static double intraT4ratio = 0.786;
        public static double intraT5ratio = 0.888;
        public static double intraT6ratio = 1.236;
        public static double intraT7ratio = 1.618;
        /// <summary>
        /// Equal to posiT7ratio and intraT7ratio.
        /// </summary>
        public static double lastFiboRatio = 1.618;
    }
}
