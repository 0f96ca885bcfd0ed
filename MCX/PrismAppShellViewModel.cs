/*
 * Holds the main shell window's state for loading market data and running price calculations, with
 * shared results kept in GlobalCls.Instance and OptionGlobalCls. Choosing a mode flag switches the
 * tab and which list INSTRUMENTS returns, and choosing an instrument downloads its symbol and
 * expiry lists. The Load command then fetches a live quote into lobj and a price history into
 * AllLTP. For options it also fetches an option chain and splits it into call and put strike
 * tables. Calculate needs a quote and more than ten prices, and the top/bottom command needs at
 * least eleven prices; a separate commodity path loads a web page through MCXLoad.MCX and scrapes
 * its table into AllLTP.
 */
using FnOHelper;
using FComman;
using Microsoft.Win32;
using MCX.HelperCls;
using MCX.Views;
using MVVMBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using ltp10Days;
using siteDownLoadHelper;
using FenriZa;
using System.Data;
using System.Globalization;
using MCX.Global;
using MCXLoad;
using System.Runtime.Remoting.Contexts;

namespace MCX
{
    /// <summary>
    /// This class controls UI componenets
    /// </summary>
    public class PrismAppShellViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so these mode flags are shared by every instance of the view model; IsWeb and
        /// IsIntraday start on.
        /// </summary>
        static bool _IsNative = false;
        static bool _IsWeb = true;
        static bool _IsIntraday = true;
        static bool _IsPositional = false;
        /// <summary>
        /// Symbols read from the commodity page and the expiries of the chosen one; each is
        /// replaced as a whole collection through its setter, which raises the change event.
        /// </summary>
        ObservableCollection<string> _mcxSymbol = new ObservableCollection<string>();
        ObservableCollection<string> _symbolExpiry = new ObservableCollection<string>();

        ICommand _loadMCX;
        ICommand _loadData;
        /// <summary>
        /// Created only in ShowMessage's null branch. selectedMcxSymbol and LoadDataTable both use
        /// it, so the commodity page has to be loaded through loadMCX before either runs.
        /// </summary>
        MCXLoad.MCX mcxObj;
        bool eboxEnable;

        DateTime FutureDate = DateTime.Now.AddDays(-30);
        DateTime TodayDate = DateTime.Now.AddDays(-1);

        bool sboxEnable = true;
        /// <summary>
        /// Shown after a commodity table load succeeds, prompting for the prices that McxLTP and
        /// McxOPEN store.
        /// </summary>
        string MCXdataLoadedSuccess = "Data Loaded Successfully" + Environment.NewLine +
               "#Enter Current Price" + Environment.NewLine +
               "#Enter Open Price" + Environment.NewLine +
               "#Than Click Calculate";
        /// <summary>
        /// Mode flags for the menu choices. Setting any one of optionSelected,
        /// optionWeeklySelected, optionsScannerSelected, stocksScannerSelected, CommoditySelected
        /// or equitySelected to true sets the other five to false.
        /// </summary>
        bool _optionSelected = false;
        bool _optionWeeklySelected = false;
        bool _optionsScannerSelected = false;
        bool _stocksScannerSelected = false;
        bool _CommoditySelected = false;
        bool _equitySelected = true;
        /// <summary>
        /// Turned on by either options mode and off by every other mode choice.
        /// </summary>
        bool _optionGBVisbility = false;
        bool _IsEquitys = true;   //for SYMBOL selection
        bool _IsOptions = false;  //for options radio button selection
        bool _IsOptionWeekly = false;
        /// <summary>
        /// Tab index: 0 when equity is selected, 1 for either options mode, 2 for the options
        /// scanner, 3 for the stocks scanner or commodity.
        /// </summary>
        int _selectedTab = 0;
        /// <summary>
        /// True makes Strikes return the call table, false the put table.
        /// </summary>
        bool _callOptions = true;  //UI define call options visibility

        /// <summary>
        /// Looked up once, when the view model is built: the first open PrismAppShell window, or
        /// null if none is registered yet. The loading code below reads and writes its named
        /// controls (menu items, expiry combo, labels) directly.
        /// </summary>
        PrismAppShell PrismAppShellControls = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is PrismAppShell) as PrismAppShell;
        intradayTopBottomPopUp intradayTopBottomPopUpControls = Application.Current.Windows.Cast<Window>().FirstOrDefault(window1 => window1 is intradayTopBottomPopUp) as intradayTopBottomPopUp;

        readonly string _path2Symbol = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Each symbol list is a newline-separated text file that LoadSymbols downloads for its
        /// instrument. EXPIRYURL is a prefix to which Load_ExpiryDate appends a file name such as
        /// IDX-STKexpiry.txt or CURexpiry.txt.
        /// </summary>
        readonly string EQUITYPATH = "https://marketdata.example/symbols/EQ.txt";
        readonly string STOCKFUTUREPATH = "https://marketdata.example/symbols/STK.txt";
        readonly string INDEXPATH = "https://marketdata.example/symbols/IDX.txt";
        readonly string CURRENCYPATH = "https://marketdata.example/symbols/CUR.txt";
        readonly string EXPIRYURL = "https://marketdata.example/expiry/";

        /// <summary>
        /// Holding days as text; Calculate accepts it only as a whole number from 2 to 10, so the
        /// default of 2 passes.
        /// </summary>
        string _holdingDays = "2";
        int _selected_expiry_index = 0;


        /// <summary>
        /// Appended to the message shown when the live quote cannot be loaded.
        /// </summary>
        string dataLoadErrorSolutions = Environment.NewLine + "Possible Reason" + Environment.NewLine + "1. Script Code" + Environment.NewLine +
               "Solution: Check script code spelling." + Environment.NewLine + "2. Server Error" + Environment.NewLine +
               "Solution: wait for few minutes and try again, will be solve automatically" + Environment.NewLine +
                      "3. Data Site Blocked" + Environment.NewLine + "Solution: Temporary try with other internet Provider"
                      ;
        /// <summary>
        /// Text copy of CurrentProgress, updated by that property's setter.
        /// </summary>
        string _downLoadPercentage = "0";

        /// <summary>
        /// Only the script-box and Load commands are made here; every other command is created on
        /// the first read of its property.
        /// </summary>
        public PrismAppShellViewModel()
        {
            //command for script selection
            _autoTextChanged = new DelegateCommand(AutoTextBox_TextChanged);
            _load = new DelegateCommand(LoadData);
        }




        /// <summary>
        /// shows message box Loaded
        /// </summary>
        /// <param name="obj">string</param>
        public void ShowMessage(object obj)
        {
            // A non-null argument is only shown. The loadMCX command passes null, which takes the
            // page-loading branch instead.
            if (obj != null)
            {

                MessageBox.Show(obj.ToString());
            }
            else
            {
                mcxObj = new MCXLoad.MCX();
                // Pumps Windows Forms messages until the embedded browser reports the page
                // complete, so the symbol list is read from a loaded page; the command does not
                // return until then.
                while (mcxObj.webBrowser.ReadyState != System.Windows.Forms.WebBrowserReadyState.Complete)
                {
                   System.Windows.Forms.Application.DoEvents();
                }

                // Reads the options of the page's symbol drop-down, found by that element id, into
                // McxSymbol.
                McxSymbol = mcxObj.extractSymbol("mDdlSymbol", true);
                // The new page has no expiries loaded: the symbol must be chosen again.
                _selectedSYMBOL = null;
                // Tells bindings that selectedMcxSymbol, now null, has changed.
                OnPropertyChanged("selectedMcxSymbol");

            }

        }
        /// <summary>
        /// Scrapes the commodity table for the chosen symbol and expiry. On success it stores the
        /// closes as AllLTP, starts a fresh quote and copies the script and expiry into GlobalCls.
        /// A loaded table with no closes only resets progress to 0. A table that failed to load
        /// passes the scraper's error text to DecodeErrorMsg.
        /// </summary>
        private void LoadDataTable(object o)
        {
            // IsTableLoaded, commoClose and errorMsg, checked below, are read from mcxObj after
            // this scrape.
            mcxObj.scrapTable(selectedSYMBOL, selectedEDate);

            CurrentProgress = 15;
            if (mcxObj.IsTableLoaded)
            {

                CurrentProgress = 35;
                if (mcxObj.commoClose != null)
                {
                    CurrentProgress = 55;
                    // AllLTP is the price history that Calculate and the top/bottom command read.
                    GlobalCls.Instance.AllLTP = mcxObj.commoClose;
                    // A fresh quote takes the current and open prices the user enters next.
                    GlobalCls.Instance.lobj = new LiveMarketQuoteDataCls();
                    OnPropertyChanged("McxLTP");
                    OnPropertyChanged("McxOPEN");
                    GlobalCls.Instance.Script = selectedSYMBOL;
                    GlobalCls.Instance.Expiry = selectedEDate;

                    CurrentProgress = 65;


                    CurrentProgress = 100;

                    MessageBox.Show(MCXdataLoadedSuccess, "Data Loaded");
                }
                else
                {
                    CurrentProgress = 0;
                }

            }
            else
            {
                mcxObj.DecodeErrorMsg(mcxObj.errorMsg);
            }
        }

        public ObservableCollection<string> McxSymbol
        {
            get
            {
                return _mcxSymbol;
            }
            set
            {
                _mcxSymbol = value;
                OnPropertyChanged("McxSymbol");
            }

        }

        /// <summary>
        /// The MCX symbol chosen on the commodity tab. It is the symbol LoadDataTable scrapes, with
        /// or without an instrument, and choosing it loads its expiries from the page.
        /// </summary>
        public string selectedMcxSymbol
        {
            get
            {
                return _selectedSYMBOL;
            }
            set
            {
                // A null value leaves the previous symbol and expiries in place.
                if (value != null)
                {
                    _selectedSYMBOL = value;
                    mcxObj.LoadExpiry(value);
                    SymbolExpiry = new ObservableCollection<string>(mcxObj.McxSymbolExpiry);
                    OnPropertyChanged("selectedMcxSymbol");
                }
            }
        }

        /// <summary>
        /// The current and open prices entered after an MCX load, for Calculate.
        /// </summary>
        public double McxLTP
        {
            // Stored in GlobalCls, not in this view model. These setters raise no change event, so
            // LoadDataTable raises McxLTP and McxOPEN itself after it replaces the quote.
            get { return GlobalCls.Instance.LTP; }
            set { GlobalCls.Instance.LTP = value; }
        }

        public double McxOPEN
        {
            get { return GlobalCls.Instance.OPEN; }
            set { GlobalCls.Instance.OPEN = value; }
        }

        public ObservableCollection<string> SymbolExpiry
        {
            get
            {
                return _symbolExpiry;
            }
            set
            {
                _symbolExpiry = value;
                OnPropertyChanged("SymbolExpiry");
            }

        }


        /// <summary>
        ///  display current progress loading process
        /// </summary>
        int currentProgress = 0;
        /// <summary>
        /// A value equal to the current one or above 100 is dropped. Each accepted value also
        /// updates downLoadPercentage. The setter is private, so only this class moves the bar.
        /// </summary>
        public int CurrentProgress
        {
            get
            {
                return currentProgress;
            }

            private set
            {
                if (currentProgress != value)
                {
                    if (value < 101)
                    {
                        currentProgress = value;

                        downLoadPercentage = currentProgress.ToString();

                        OnPropertyChanged("CurrentProgress");

                    }
                }
            }
        }

        public ICommand loadMCX
        {
            get
            {
                if (_loadMCX == null)
                {
                    // The command parameter is discarded: ShowMessage gets null from this command
                    // and so loads the commodity page.
                    _loadMCX = new DelegateCommand(param => ShowMessage(null));
                }
                return _loadMCX;
            }
        }

        public ICommand loadData
        {
            get
            {
                if (_loadData == null)
                {
                    // LoadDataTable takes the command parameter but does not read it.
                    _loadData = new DelegateCommand(LoadDataTable);
                }
                return _loadData;
            }
        }

        ICommand _displayLogout;
        public ICommand displayLogout
        {
            get
            {
                if (_displayLogout == null)
                {
                    _displayLogout = new DelegateCommand(param => CloseWindow(param));
                }
                return _displayLogout;
            }
            set
            {
                _displayLogout = value;
                OnPropertyChanged("displayLogout");
            }
        }
        ICommand _displayLogin;
        public ICommand displayLogin
        {
            get
            {
                if (_displayLogin == null)
                {
                    _displayLogin = new DelegateCommand(param => LoginWindow(param));
                }
                return _displayLogin;
            }
            set
            {
                _displayLogin = value;
                OnPropertyChanged("displayLogin");
            }
        }


        /// <summary>
        /// A logged-in session gets the logout dialog, shown modally; without a login the whole
        /// application shuts down at once.
        /// </summary>
        private void CloseWindow(object o)
        {
            MCX.Views.Logout _logout = new MCX.Views.Logout();
            if (MCX.Global.SessionCls.LOGIN == true)
            {
                _logout.ShowDialog();
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Opens the existing-user window modally, owned by the main window. Any exception while
        /// creating or showing it is reported as a connectivity problem.
        /// </summary>
        public void LoginWindow(object o)
        {
            try
            {

                MCX.existingUser existingUser = new MCX.existingUser();
                existingUser.Owner = Application.Current.MainWindow;
                existingUser.ShowDialog();
            }
            catch (Exception)
            {
                MessageBox.Show("Please Check network Connectivity.", "Error-85");
            }

        }

        /// <summary>
        /// The call and put strike tables live in static fields of OptionGlobalCls, keyed by strike
        /// text with premium text as values. A null assignment is ignored, so these setters cannot
        /// clear a table.
        /// </summary>
        public Dictionary<string, string> CallStrike
        {
            get
            {
                return OptionGlobalCls.tradedCallStrike;
            }

            set
            {
                if (value != null)
                {
                    OptionGlobalCls.tradedCallStrike = value;
                }
            }
        }


        public bool callOptions
        {
            get
            {
                return _callOptions;
            }

            set
            {
                // Switching between calls and puts changes which table Strikes returns, so Strikes
                // is raised as well.
                _callOptions = value;
                OnPropertyChanged("callOptions");
                OnPropertyChanged("Strikes");
            }
        }


        /// <summary>
        /// The table for the side chosen by callOptions; selectedStrikeIndex and optionPremium both
        /// index into its keys.
        /// </summary>
        public Dictionary<string, string> Strikes
        {
            get
            {

                if (_callOptions)
                {
                    return OptionGlobalCls.tradedCallStrike;
                }
                return OptionGlobalCls.tradedPutStrike;
            }
        }





        public Dictionary<string, string> PutStrike
        {
            get
            {
                return OptionGlobalCls.tradedPutStrike;
            }

            set
            {
                if (value != null)
                {
                    OptionGlobalCls.tradedPutStrike = value;
                }
            }
        }




        double _SelectedStrikePremium = 0;
        /// <summary>
        /// -1 means no strike is chosen, and optionPremium returns 0 for it.
        /// </summary>
        public int _selectedStrikeIndex = -1;

        public int selectedStrikeIndex
        {
            get
            {
                return _selectedStrikeIndex;
            }

            set
            {
                // A negative index, as a WPF selector sends when it loses its selection, is
                // ignored and keeps the previous strike.
                if (value >= 0)
                {


                    _selectedStrikeIndex = value;

                    // The index is a position in the key sequence of the current Strikes table,
                    // and both the strike and its premium are parsed from the entry there. For
                    // example, with keys 100, 110 and 120, index 1 gives strike 110 and the
                    // premium stored under 110.
                    selectedStrike = double.Parse(Strikes.Keys.ToList()[_selectedStrikeIndex]);
                    OptionGlobalCls.Instance.selectedStrike = selectedStrike;
                    OptionGlobalCls.Instance.selectedStrikePremium = double.Parse(Strikes[Strikes.Keys.ToList()[(_selectedStrikeIndex)]]);




                    // Intrinsic value uses the underlying held in GlobalCls. A call takes
                    // underlying minus strike and a put takes strike minus underlying. With
                    // underlying 105 and strike 100, a call gives 5 and a put gives -5.
                    if (optionSelected || optionWeeklySelected)
                    {
                        if (selectedStrike > 0)
                        {
                            if (_callOptions)
                            {
                                OptionGlobalCls.Instance.OT = "Call";

                                OptionGlobalCls.Instance.intransic = GlobalCls.Instance.UNDERLYINGVALUE - selectedStrike;
                            }
                            else
                            {

                                OptionGlobalCls.Instance.OT = "Put";
                                OptionGlobalCls.Instance.intransic = selectedStrike - GlobalCls.Instance.UNDERLYINGVALUE;

                            }
                        }

                    }
                    // optionPremium is derived from the index, so its bound value is refreshed
                    // here.
                    OnPropertyChanged("optionPremium");
                }

            }
        }



        double _selectedStrike = 0;
        public double selectedStrike
        {
            get
            {
                return _selectedStrike;
            }

            set
            {
                if (_selectedStrike != value)
                {
                    _selectedStrike = value;
                    OnPropertyChanged("selectedStrike");
                }
            }
        }


        /// <summary>
        /// Read from Strikes on every get. It is 0 when no index is chosen, or when the table is
        /// missing or empty.
        /// </summary>
        public double optionPremium
        {
            get
            {
                if (selectedStrikeIndex >= 0)
                {

                    if (Strikes != null)
                    {
                        if (Strikes.Count > 0)
                            return (double.Parse(Strikes[Strikes.Keys.ToList()[(selectedStrikeIndex)]]));
                        return 0;
                    }
                    return 0;
                }
                return 0;
            }
            set { _SelectedStrikePremium = value; OnPropertyChanged("optionPremium"); }
        }

        public bool optionGBVisbility
        {
            get
            {
                return _optionGBVisbility;
            }

            set
            {
                _optionGBVisbility = value;
                OnPropertyChanged("optionGBVisbility");
            }
        }


        public int selectedTab
        {
            get
            {
                return _selectedTab;
            }

            set
            {
                _selectedTab = value;
                OnPropertyChanged("selectedTab");
            }
        }

        public bool optionSelected
        {
            get
            {
                return _optionSelected;
            }

            set
            {
                _optionSelected = value;


                // The side effects below run only when the flag turns on; turning it off only
                // raises the change event.
                if (_optionSelected)
                {
                    // Setting the other mode flags to false only raises their events, because each
                    // of those setters acts on true only, so the cascade does not come back here.
                    // IsEquitys, IsOptions and IsOptionWeekly are the instrument-list flags, and
                    // each one falls back to another when cleared.
                    equitySelected = false;
                    IsEquitys = false;
                    IsOptions = true;
                    optionWeeklySelected = false;
                    optionGBVisbility = true;
                    IsOptionWeekly = false;
                    optionsScannerSelected = false;
                    stocksScannerSelected = false;
                    CommoditySelected = false;
                    selectedTab = 1;
                    // Clearing the reference price leaves RefPrice showing only its label prefix
                    // until LoadLiveData sets a new value.
                    RefPrice = "";
                    // Raises INSTRUMENTS, which now returns the options instrument list because
                    // equitySelected was cleared above.
                    LoadInstruments4Options();
                }

                OnPropertyChanged("optionSelected");


            }
        }



        public bool optionWeeklySelected
        {
            get
            {
                return _optionWeeklySelected;
            }

            set
            {
                _optionWeeklySelected = value;


                // Same switch as optionSelected but with the weekly flag set. Both option modes
                // share tab 1, the options instrument list and a cleared reference price.
                if (_optionWeeklySelected)
                {
                    equitySelected = false;
                    IsEquitys = false;
                    IsOptions = false;
                    IsOptionWeekly = true;
                    optionSelected = false;
                    optionGBVisbility = true;
                    optionsScannerSelected = false;
                    stocksScannerSelected = false;
                    CommoditySelected = false;
                    selectedTab = 1;
                    RefPrice = "";

                    LoadInstruments4Options();
                }

                OnPropertyChanged("optionWeeklySelected");


            }
        }





        public bool optionsScannerSelected
        {
            get
            {
                return _optionsScannerSelected;
            }

            set
            {
                _optionsScannerSelected = value;


                // Choosing the options scanner only moves to tab 2; it opens no window and loads
                // nothing.
                if (_optionsScannerSelected)
                {
                    equitySelected = false;
                    IsEquitys = false;
                    IsOptions = false;
                    optionSelected = false;
                    optionWeeklySelected = false;
                    IsOptionWeekly = false;
                    optionGBVisbility = false;
                    stocksScannerSelected = false;
                    CommoditySelected = false;
                    selectedTab = 2;
                }

                OnPropertyChanged("optionsScannerSelected");


            }
        }




        public bool stocksScannerSelected
        {
            get
            {
                return _stocksScannerSelected;
            }

            set
            {
                _stocksScannerSelected = value;


                if (_stocksScannerSelected)
                {
                    equitySelected = false;
                    IsEquitys = false;
                    IsOptions = false;
                    optionSelected = false;
                    optionWeeklySelected = false;
                    IsOptionWeekly = false;
                    optionGBVisbility = false;
                    optionsScannerSelected = false;
                    CommoditySelected = false;
                    selectedTab = 3;
                    // Brings forward an open stocks scanner window if there is one, otherwise
                    // opens a new one.
                    ShowWindow<StocksScannerView>();
                }

                OnPropertyChanged("stocksScannerSelected");


            }
        }


        public bool CommoditySelected
        {
            get
            {
                return _CommoditySelected;
            }

            set
            {
                _CommoditySelected = value;


                if (_CommoditySelected)
                {
                    equitySelected = false;
                    IsEquitys = false;
                    IsOptions = false;
                    optionSelected = false;
                    optionWeeklySelected = false;
                    IsOptionWeekly = false;
                    optionGBVisbility = false;
                    optionsScannerSelected = false;
                    stocksScannerSelected = false;
                    // Commodity shares tab 3 with the stocks scanner and also opens its own
                    // commodity trade window.
                    selectedTab = 3;
                    ShowWindow<oneSDcommodityTrade>();
                }

                OnPropertyChanged("CommoditySelected");


            }
        }

        /// <summary>
        /// Brings the open window of that kind forward, or opens one: its view model looks up the
        /// first such window, so only one is kept.
        /// </summary>
        void ShowWindow<T>() where T : Window, new()
        {
            Window window = Application.Current.Windows.OfType<T>().FirstOrDefault() ?? new T();
            window.Show();
            window.Activate();
        }


        /// <summary>
        /// Only raises INSTRUMENTS, so the instrument list is read again after the mode changes.
        /// </summary>
        private void LoadInstruments4Options()
        {
            OnPropertyChanged("INSTRUMENTS");
        }
        public bool IsEquitys
        {
            get
            {
                return _IsEquitys;
            }

            set
            {
                _IsEquitys = value;


                // Clearing the equity flag turns the options flag on, and the options setters
                // below turn equity back on when they are cleared. Each such step ends there,
                // because setting a flag to true triggers nothing further.
                if (!_IsEquitys)
                {
                    IsOptions = true;
                }
                OnPropertyChanged("IsEquitys");
                // INSTRUMENTS is raised here, but its result depends on equitySelected, not on
                // this flag.
                OnPropertyChanged("INSTRUMENTS");




            }
        }

        public bool IsOptions
        {
            get
            {
                return _IsOptions;
            }

            set
            {
                _IsOptions = value;


                if (!_IsOptions)
                {
                    IsEquitys = true;


                }
                OnPropertyChanged("IsOptions");
                OnPropertyChanged("INSTRUMENTS");




            }
        }


        public bool IsOptionWeekly
        {
            get
            {
                return _IsOptionWeekly;
            }

            set
            {
                _IsOptionWeekly = value;


                // Clearing the weekly flag falls back to equity, in the same way as IsOptions.
                if (!_IsOptionWeekly)
                {
                    IsEquitys = true;


                }
                OnPropertyChanged("IsOptionWeekly");
                OnPropertyChanged("INSTRUMENTS");




            }
        }

        public bool equitySelected
        {
            get
            {
                return _equitySelected;
            }

            set
            {
                _equitySelected = value;


                // Equity returns the view to tab 0. It does not raise INSTRUMENTS itself, but the
                // IsEquitys setter called below does, after _equitySelected is already true, so
                // the full list is returned.
                if (_equitySelected)
                {
                    optionSelected = false;
                    optionWeeklySelected = false;
                    optionsScannerSelected = false;
                    IsEquitys = true;
                    IsOptions = false;
                    IsOptionWeekly = false;
                    optionGBVisbility = false;
                    stocksScannerSelected = false;
                    CommoditySelected = false;
                    selectedTab = 0;

                }


                OnPropertyChanged("equitySelected");


            }
        }


        /// <summary>
        /// Downloads the option chain for the chosen instrument, symbol and expiry. It returns null
        /// both when no connection is found and when the download throws, and LoadData treats a
        /// null chain as not loaded.
        /// </summary>
        private DataTable get_optionChainTable()
        {
            try
            {
                if (CommanCls.IsInternetAvailable())
                {
                    FnOHelperCls sobj = new FnOHelperCls();
                    string currTimeFormat = (DateTime.Now).ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);

                    return sobj.downloadWebPage(selectedINSTRUMENT, selectedSYMBOL, selectedEDate);


                }
                else
                {
                    return null;
                }
            }


            catch (Exception)
            {

                return null;
            }



        }





        /// <summary>
        /// Builds the call table from the chain's StrikePrice and cLTP columns and the put table
        /// from StrikePrice and pLTP. Any exception while building either gives false.
        /// </summary>
        private bool filterCallOrPutOptions()
        {
            try
            {
                CallStrike = FnOHelperCls.filter_TradingStrike(OptionGlobalCls.OptionChain, "StrikePrice", "cLTP");

                PutStrike = FnOHelperCls.filter_TradingStrike(OptionGlobalCls.OptionChain, "StrikePrice", "pLTP");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }



        ICommand _myTradeLink;
        public ICommand myTradeLink
        {
            get
            {
                if (_myTradeLink == null)
                    _myTradeLink = new DelegateCommand(param => myTrades(param));
                return _myTradeLink;
            }
        }


        ICommand _OpenLink;
        public ICommand OpenLink
        {
            get
            {
                if (_OpenLink == null)
                    _OpenLink = new DelegateCommand(param => LinkInBrowser(param));
                return _OpenLink;
            }
        }


        /// <summary>
        /// Opens the trade page with the user id from the temporary profile file added as both
        /// query values. For example, a base of trades with id 42 gives trades?u=42&amp;p=42. If
        /// reading the id throws, url keeps the passed value, and the finally block still opens it
        /// without the query.
        /// </summary>
        void myTrades(object url)
        {
            try
            {
                String userID = CommanHelperCls.getUserID(ConstantCls.profilePATHTemp);

                url = url as string;
                url = url?.ToString() + "?u=" + userID + "&p=" + userID;

            }
            catch (Exception)
            {

            }
            finally
            {
                Process.Start(url as string);
            }
        }
        void LinkInBrowser(object url) { Process.Start(url as string); }





        #region manage Commands

        /// <summary>
        /// Backing fields for the commands and selections. LoadData and the commodity path also
        /// write _selectedSYMBOL directly, which skips the instrument check in selectedSYMBOL's
        /// setter.
        /// </summary>
        ICommand _autoTextChanged;
        ICommand _load;

        ICommand _btnCalculateClick;
        ICommand _btnTopBottomClick;

        string _selectedInstrument;

        string _selectedSYMBOL;

        string _selectedEDate;

        bool _IsExpiryDateEnable = false;

        string _displayedSymbol;
        /// <summary>
        /// Static, so the last reference price is shared across instances of the view model.
        /// </summary>
        public static string _refPrice = "";

        /// <summary>
        /// The expiry combo index, saved before LoadLiveAndHistorical swaps in the monthly list and
        /// restored when the weekly list comes back.
        /// </summary>
        int weeklyOptionIndex;
        /// <summary>
        /// The last eleven prices taken by the top/bottom command.
        /// </summary>
        List<double> _11LTP;

        public ICommand AutoTextChanged
        {
            get { return _autoTextChanged; }
        }


        private void AutoTextBox_TextChanged(object o)
        {

        }






        public string downLoadPercentage
        {
            get
            {
                return _downLoadPercentage;
            }

            set
            {
                _downLoadPercentage = value.ToString();
                OnPropertyChanged("downLoadPercentage");
            }
        }

        /// <summary>
        /// Runs the Load command. A symbol chosen from the list wins; otherwise the typed SYMBOL is
        /// used, and with neither the user is told and nothing loads. Equity loads a quote and
        /// history, and either options mode also loads the option chain and its strike tables.
        /// Every early return after the symbol check resets progress to 0.
        /// </summary>
        private void LoadData(object o)
        {
            // Clears the shell's price-range label before a new load.
            PrismAppShellControls.priceRange4display.Content = "";

            if (string.IsNullOrWhiteSpace(_selectedSYMBOL) && !string.IsNullOrWhiteSpace(SYMBOL))
            {
                _selectedSYMBOL = SYMBOL;
            }

            if (string.IsNullOrWhiteSpace(_selectedSYMBOL) && string.IsNullOrWhiteSpace(SYMBOL))
            {
                MessageBox.Show("Symbol is Empty.", "Enter Symbol Code");
                return;
            }

            if (CommanCls.IsInternetAvailable())
            {

                if (!string.IsNullOrWhiteSpace(_selectedSYMBOL) || !string.IsNullOrWhiteSpace(SYMBOL))
                {

                    // GlobalCls takes the selected instrument at the start of the load.
                    GlobalCls.Instance.Instrument = _selectedInstrument;


                    CurrentProgress = 12;
                    if (equitySelected)
                    {
                        CurrentProgress = 18;

                        // For equity, the typed SYMBOL in upper case replaces the list choice when
                        // the two differ, so axisbank becomes AXISBANK. The setter ignores it if
                        // no instrument is selected.
                        if (selectedSYMBOL != SYMBOL)
                        {
                            selectedSYMBOL = SYMBOL.ToUpper();
                        }


                        // LoadLiveAndHistorical shows its own error before returning false, except
                        // when instrument or symbol is empty, where it returns false without a
                        // message.
                        if (LoadLiveAndHistorical())
                        {
                            CurrentProgress = 88;
                        }
                        else
                        {

                            CurrentProgress = 0;
                            return;
                        }

                        CurrentProgress = 95;
                    }
                    else
                    {


                        if (optionSelected || optionWeeklySelected)
                        {
                            // Clears the strike from the previous chain before the new one loads.
                            selectedStrike = 0;
                            try
                            {
                                CurrentProgress = 22;
                                // A failed download comes back as null rather than as an
                                // exception, and the null check further down catches it.
                                OptionGlobalCls.OptionChain = get_optionChainTable();
                            }
                            catch (Exception)
                            {
                                CurrentProgress = 0;

                                MessageBox.Show("Option Chain was not loaded", "Options Dataload Error-152");
                                return;
                            }





                            if (LoadLiveAndHistorical())
                            {
                                CurrentProgress = 88;
                            }
                            else
                            {

                                CurrentProgress = 0;
                                return;
                            }




                            CurrentProgress = 91;
                            // Filtering must happen after the chain is stored in OptionGlobalCls,
                            // because the filter reads OptionChain from there; a chain it cannot
                            // filter counts as not loaded.
                            if (OptionGlobalCls.OptionChain != null && filterCallOrPutOptions())
                            {
                                CurrentProgress = 95;
                                // Strikes is raised so the strike list is read again from the new
                                // call or put table.
                                OnPropertyChanged("Strikes");
                                
                                CurrentProgress = 100;

                                MessageBox.Show("Data Loaded successfully", "Success");

                            }
                            else
                            {

                                CurrentProgress = 0;
                                MessageBox.Show("Option Chain Data was not loaded", "Error-149");
                                return;
                            }

                        }
                    }


                }

                // Reached by every online path that did not return early. The option path has
                // already set 100 and shown its own message, so the check on 100 stops a second
                // message. The equity path stops at 95 and finishes here.
                if (!string.IsNullOrWhiteSpace(_selectedSYMBOL))
                {
                    GlobalCls.Instance.Script = _selectedSYMBOL;

                    if (CurrentProgress != 100) // if for equity or futures 
                    {
                        CurrentProgress = 100;
                        MessageBox.Show("Data Loaded successfully", "Success");
                    }
                }
                else
                {
                    CurrentProgress = 0;
                }
            }
            else
            {
                MessageBox.Show("Check your Internet Connectivity", "Connectivity Error");

            }


        }





        /// <summary>
        /// Loads the live quote into GlobalCls.lobj and a month of prices into AllLTP. If the month
        /// cannot be fetched, it falls back to a database download of prices. It returns false
        /// without a message when the instrument or symbol is empty, and with a message when the
        /// quote or the fallback fails.
        /// </summary>
        bool LoadLiveAndHistorical()
        {
            if ((!string.IsNullOrWhiteSpace(_selectedInstrument) && !string.IsNullOrWhiteSpace(_selectedSYMBOL)))
            {
                CurrentProgress = 20;

                // In weekly-options mode the combo is hidden and the monthly expiry list is loaded
                // before the quote is taken. When the quote loads, the weekly list and the saved
                // selection are put back after the history. In this mode LoadLiveData selects
                // entry 0 of the combo for the quote.
                if (PrismAppShellControls.menuOptionsWeekly.IsChecked == true)
                {
                    PrismAppShellControls.expiryDateCb.Visibility = Visibility.Hidden;
                    weeklyOptionIndex = PrismAppShellControls.expiryDateCb.SelectedIndex;

                    Load_ExpiryDate("IDX-STKexpiry.txt");
                }


                // this block load Live data of market for daviation limit calculation and custom range calculation
                LoadLiveData();



                CurrentProgress = 30;


                // A null quote means LoadLiveData caught an exception.
                if (GlobalCls.Instance.lobj != null)
                {
                    CurrentProgress = 45;
                    Load1MonthData(); // historic and Intraday

                    if (PrismAppShellControls.menuOptionsWeekly.IsChecked == true)
                    {
                        PrismAppShellControls.expiryDateCb.Visibility = Visibility.Visible;

                        Load_ExpiryDate("IDX-STKexpiryWeek.txt");
                        PrismAppShellControls.expiryDateCb.SelectedIndex = weeklyOptionIndex;
                    }


                    CurrentProgress = 55;
                    // Load1MonthData leaves AllLTP null when its download throws, which sends
                    // control to the database fallback.
                    if (GlobalCls.Instance.AllLTP != null)
                    {
                        CurrentProgress = 75;
                    }
                    else
                    {
                        // for positional calculation database downloadaed data needed
                        CurrentProgress = 65;

                        // This fallback runs only when the month download failed. AllLTP is filled
                        // from its closes.
                        List<string> _11ltpPolyfit = download11daysLTPfromDB._11daysLTPfromDB(_selectedInstrument, _selectedSYMBOL, _selectedEDate, historicDBUrl);

                        // The downloaded pieces are joined into one string and passed to splitData
                        // with the same URL template; each non-blank entry of its result is read
                        // as a price.
                        String _11LTPList = string.Join("", _11ltpPolyfit.ToArray());
                        List<string> _11LTPsplited = download11daysLTPfromDB.splitData(_11LTPList, historicDBUrl);

                        if (_11LTPsplited != null)
                        {
                            // Blank entries are dropped, and the rest are parsed with the
                            // invariant culture, so a dot is the decimal separator: "101.5"
                            // becomes 101.5 whatever the machine's locale.
                            GlobalCls.Instance.AllLTP = _11LTPsplited.Where(ltp => !string.IsNullOrWhiteSpace(ltp)).Select(ltp => Convert.ToDouble(ltp, CultureInfo.InvariantCulture)).ToList();
                            CurrentProgress = 75;
                        }
                        else
                        {
                            CurrentProgress = 0;

                            MessageBox.Show("Database Data was not Loaded", "Error-242");
                            return false;
                        }




                      
                    }


                    

                    CurrentProgress = 85;


                    return true;
                }
                else
                {

                    CurrentProgress = 0;
                    MessageBox.Show("Live Market Data was not Loaded" + dataLoadErrorSolutions, "Error-222");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// The label depends on the shell's menu. Equity gives "Ref. Price: " plus the value,
        /// Options gives "Ref. Price(Future level): " plus the value, and any other state gives the
        /// bare value.
        /// </summary>
        public string RefPrice
        {
            get
            {
                String res = String.Empty;
                if (PrismAppShellControls.menuEquity.IsChecked)
                {
                    res = "Ref. Price: ";
                }
                else if (PrismAppShellControls.menuOptions.IsChecked)
                {
                    res = "Ref. Price(Future level): ";
                }
                return res + _refPrice;
            }
            set
            {
                _refPrice = value;
                OnPropertyChanged("RefPrice");
            }
        }


        /// <summary>
        /// Gets a live quote into GlobalCls.lobj, or null if anything throws, which
        /// LoadLiveAndHistorical reads as a failed quote. In weekly-options mode the first expiry
        /// in the combo is selected, its text is used as the expiry, and the reference price is the
        /// underlying value. Otherwise the selected expiry is used and the reference price is the
        /// last traded price.
        /// </summary>
        void LoadLiveData()
        {

            LiveMarketQuoteCls liveQuote = new LiveMarketQuoteCls();
            try
            {
                if (PrismAppShellControls.menuOptionsWeekly.IsChecked)
                {
                    PrismAppShellControls.expiryDateCb.SelectedIndex = 0;

                    GlobalCls.Instance.lobj = liveQuote.get_Quote(_selectedInstrument, _selectedSYMBOL, PrismAppShellControls.expiryDateCb.Text);
                    // The price is read after the quote is stored, so a null quote throws here and
                    // the catch clears lobj.
                    RefPrice = GlobalCls.Instance.lobj.underlyingValue.ToString();
                }
                else
                {
                    GlobalCls.Instance.lobj = liveQuote.get_Quote(_selectedInstrument, _selectedSYMBOL, _selectedEDate);
                    RefPrice = GlobalCls.Instance.lobj.ltp.ToString();

                }
            }
            catch (Exception)
            {

                GlobalCls.Instance.lobj = null;
            }

        }

        /// <summary>
        /// Downloads a month of historic and intraday prices for the chosen instrument, symbol and
        /// expiry into AllLTP. An exception sets AllLTP to null, which starts the database fallback
        /// in LoadLiveAndHistorical.
        /// </summary>
        void Load1MonthData()
        {
            ltp10dayscls _10days = new ltp10dayscls();
            try
            {
                List<double> historic_and_intraday = _10days.get_HistoricLTP(_selectedInstrument, _selectedSYMBOL, _selectedEDate, "1month");

                GlobalCls.Instance.AllLTP = historic_and_intraday;
            }
            catch (Exception)
            {

                GlobalCls.Instance.AllLTP = null;
            }

        }


        public ICommand btnCalculateClick
        {
            get
            {
                if (_btnCalculateClick == null)
                    _btnCalculateClick = new DelegateCommand(param => Calculate(param));
                return _btnCalculateClick;
            }
        }


        public ICommand btnTopBottomClick
        {
            get
            {
                if (_btnTopBottomClick == null)
                    _btnTopBottomClick = new DelegateCommand(param => intradayTopBottom(param));
                return _btnTopBottomClick;
            }
        }


        /// <summary>
        /// Needs at least eleven prices and takes the last eleven: with 30 prices, si is 19 and
        /// items 19 to 29 are used. The nine top and nine bottom levels go into a new popup, and a
        /// blur effect is put on the main shell.
        /// </summary>
        void intradayTopBottom(object O)
        {

            if (GlobalCls.Instance.AllLTP != null && GlobalCls.Instance.AllLTP.Count >= 11)
            {
                int si = GlobalCls.Instance.AllLTP.Count - 11;
                _11LTP = GlobalCls.Instance.AllLTP.Skip(si).ToList();



                intradayTopAndBottom(_11LTP);



                intradayTopBottomPopUp intradayWin = new intradayTopBottomPopUp();
                intradayWin.Show();
                // Labels Top1st through Top17th take the levels for the square roots of 1, 3, 5
                // and so on up to 17, in that order, and the Bottom labels do the same.
                intradayWin.symbol.Text = _selectedSYMBOL;
                intradayWin.Top1stC.Content = Intraday_Top_List[0];
                intradayWin.Top3rdC.Content = Intraday_Top_List[1];
                intradayWin.Top5thC.Content = Intraday_Top_List[2];
                intradayWin.Top7thC.Content = Intraday_Top_List[3];
                intradayWin.Top9thC.Content = Intraday_Top_List[4];
                intradayWin.Top11thC.Content = Intraday_Top_List[5];
                intradayWin.Top13thC.Content = Intraday_Top_List[6];
                intradayWin.Top15thC.Content = Intraday_Top_List[7];
                intradayWin.Top17thC.Content = Intraday_Top_List[8];
                intradayWin.Bottom1stC.Content = Intraday_Bottom_List[0];
                intradayWin.Bottom3rdC.Content = Intraday_Bottom_List[1];
                intradayWin.Bottom5thC.Content = Intraday_Bottom_List[2];
                intradayWin.Bottom7thC.Content = Intraday_Bottom_List[3];
                intradayWin.Bottom9thC.Content = Intraday_Bottom_List[4];
                intradayWin.Bottom11thC.Content = Intraday_Bottom_List[5];
                intradayWin.Bottom13thC.Content = Intraday_Bottom_List[6];
                intradayWin.Bottom15thC.Content = Intraday_Bottom_List[7];
                intradayWin.Bottom17thC.Content = Intraday_Bottom_List[8];

                PrismAppShellControls.Effect = new BlurEffect();
            }
            else
            {
                MessageBox.Show("Insufficient Data for Analysis." + Environment.NewLine + "Load Data first", "Data not present.");
            }


        }

        List<double> Intraday_Top_List;
        List<double> Intraday_Bottom_List;
        /// <summary>
        /// Turns eleven prices into nine levels above and nine below the latest price. Only the
        /// last ten prices are used. Log returns between neighbours give the mean return and the
        /// standard deviation, and level k moves the latest price by that price times (mean +
        /// deviation) times the square root of k, for k = 1, 3, 5 and so on up to 17.
        /// </summary>
        void intradayTopAndBottom(List<double> _11daysPrice)
        {
            // GetRange(1, 10) drops the oldest of the eleven prices.
            List<double> _10daysPrice = _11daysPrice.GetRange(1, 10);


            List<double> Rt = new List<double>();


            // The loop stops at Count - 2, so with 10 prices it yields 9 log returns (pairs 0/1
            // through 8/9).
            for (int i = 0; i <= _10daysPrice.Count - 2; i++)
            {
                double ret = Math.Log(_10daysPrice[i + 1] / _10daysPrice[i]); //daily return
                Rt.Add(ret);
            }


            // The mean of the returns is appended to the list. With 9 returns this makes 10 values,
            // and the average stays the same value.
            var rxbar = Rt.Average();
            Rt.Add(rxbar);

            var dailyReturnAverage = Rt.Average(); //average of daily return

            // Sum of squared deviations over all ten values; the appended mean adds zero to it.
            double sum = Rt.Sum(v => (v - dailyReturnAverage) * (v - dailyReturnAverage));

            double Rt_count = Rt.Count;

            // This is the population standard deviation, dividing by 10 with 9 returns. Rt always
            // has items at this point, so the -1 branch is not reached from intradayTopBottom.
            var sdev = (Rt_count > 0) ? Math.Sqrt(sum / Rt_count) : -1;


            double newSdev = sdev + dailyReturnAverage;


            double calculatedRowV = 0;
            if (newSdev <= 0.001)
            {
                calculatedRowV = newSdev * 10;
            }
            else if (newSdev >= 0.01)
            {
                calculatedRowV = newSdev / 3;
            }
            else
            {
                calculatedRowV = newSdev;
            }

            newSdev = calculatedRowV;


            // The most recent of the ten prices is the base for every level.
            double YeasterdayPrice = _10daysPrice.Last();


            // A scales the mean return and B the standard deviation by the square roots of the odd
            // numbers 1 to 17, so each level lies further out than the one before.
            List<double> A = new List<double>();
            A.Add(dailyReturnAverage);
            A.Add(dailyReturnAverage * (Math.Sqrt(3)));
            A.Add(dailyReturnAverage * (Math.Sqrt(5)));
            A.Add(dailyReturnAverage * (Math.Sqrt(7)));
            A.Add(dailyReturnAverage * (Math.Sqrt(9)));
            A.Add(dailyReturnAverage * (Math.Sqrt(11)));
            A.Add(dailyReturnAverage * (Math.Sqrt(13)));
            A.Add(dailyReturnAverage * (Math.Sqrt(15)));
            A.Add(dailyReturnAverage * (Math.Sqrt(17)));

            List<double> B = new List<double>();
            B.Add(sdev);
            B.Add(sdev * (Math.Sqrt(3)));
            B.Add(sdev * (Math.Sqrt(5)));
            B.Add(sdev * (Math.Sqrt(7)));
            B.Add(sdev * (Math.Sqrt(9)));
            B.Add(sdev * (Math.Sqrt(11)));
            B.Add(sdev * (Math.Sqrt(13)));
            B.Add(sdev * (Math.Sqrt(15)));
            B.Add(sdev * (Math.Sqrt(17)));



            List<double> ALPHA = new List<double>();

            for (int i = 0; i <= A.Count - 1; i++)
            {
                // Worked example: with mean 0.001 and deviation 0.01 the first alpha is 0.011, and
                // on a base of 100 that is an offset of 1.1, giving top 101.1 and bottom 98.9. The
                // fifth entry, where the square root of 9 is 3, gives 0.033, so 103.3 and 96.7.
                double alpha = A[i] + B[i];
                ALPHA.Add(alpha);
            }

            List<double> Intraday_List = new List<double>();
            for (int i = 0; i <= ALPHA.Count - 1; i++)
            {
                double count = 0.00;
              
                    count = YeasterdayPrice * ALPHA[i];
                
                Intraday_List.Add(count);
            }

            // Rounded to two decimals and kept in fields for intradayTopBottom to read right after
            // this call.
            Intraday_Top_List = new List<double>();
            Intraday_Bottom_List = new List<double>();
            //TOP LIST
            for (int i = 0; i <= Intraday_List.Count - 1; i++)
            {

                double TopCount = YeasterdayPrice + Intraday_List[i];
                Intraday_Top_List.Add(Math.Round(TopCount, 2));
            }
            for (int i = 0; i <= Intraday_List.Count - 1; i++)
            {

                double BotCount = YeasterdayPrice - Intraday_List[i];
                Intraday_Bottom_List.Add(Math.Round(BotCount, 2));
            }


        }

        /// <summary>
        /// Checks that data is loaded, and in positional mode outside both options menus it also
        /// checks holding days and the expiry. It then broadcasts the calculation request. Each
        /// failed check shows a message and returns; otherwise progress is reset to 0 at the end.
        /// </summary>
        void Calculate(object O)
        {
            if (IsDataEnough())
            {
                if (IsPositional)
                {

                    if (!PrismAppShellControls.menuOptions.IsChecked && !PrismAppShellControls.menuOptionsWeekly.IsChecked)
                    {
                        if (!string.IsNullOrWhiteSpace(HoldingDays))
                        {
                            // A future on or after its expiry day gives 0 or less here and is
                            // refused; equity has no expiry and passes.
                            if (GetDaysLeft4Expiry() > 0 || selectedINSTRUMENT == "EQUITY")
                            {
                                int holdingDays;
                                // Holding days must parse as a whole number from 2 to 10: "5"
                                // passes, while "1", "11" or "abc" are refused. Only a passing
                                // value is stored in GlobalCls.
                                if (int.TryParse(HoldingDays, out holdingDays) && holdingDays > 1 && holdingDays < 11)
                                {
                                    GlobalCls.Instance.HoldingDays = holdingDays;
                                }
                                else
                                {
                                    MessageBox.Show("Please enter valid Holding days", "Invalid Holding days");
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Calculation will be incorrect on the day of Expiry." + Environment.NewLine + "Please avoid analysis on expiry.", "Today is Expiry");
                                return;

                            }
                        }

                        else
                        {
                            MessageBox.Show("Please enter number of holding Days.");
                            return;
                        }








                    }

                }


                if (GlobalCls.Instance.AllLTP.Count > 10)
                {
                    SendMessage("Do Calculations.");
                }


            }
            else
            {
                MessageBox.Show("Insufficient Data for Analysis." + Environment.NewLine + "Load Data first", "Data not present.");
                return;
            }


            CurrentProgress = 0;
        }


        /// <summary>
        /// Needs a live quote and at least eleven prices, the same count the top/bottom levels use.
        /// </summary>
        bool IsDataEnough()
        {
            if (GlobalCls.Instance.lobj != null && GlobalCls.Instance.AllLTP != null && GlobalCls.Instance.AllLTP.Count > 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Broadcasts the text through Mediator under the key "Message1", with the intraday flag
        /// and both option-mode flags, to the listeners registered under that key.
        /// </summary>
        private void SendMessage(string message)
        {
            Mediator.NotifyColleagues<SomeData>("Message1", new SomeData { Text = message, IsIntraday = IsIntraday, IsOptions = optionSelected, IsOptionWeekly = optionWeeklySelected });

        }

        public ICommand Load
        {
            get { return _load; }
        }

        public bool IsWeb
        {
            get
            {
                return _IsWeb;
            }

            set
            {
                _IsWeb = value;
                OnPropertyChanged("IsWeb");
            }
        }

        /// <summary>
        /// Both the getter and the setter copy the flag into GlobalCls, so a read also brings
        /// GlobalCls in line with this field.
        /// </summary>
        public bool IsNative
        {
            get
            {
                GlobalCls.Instance.IsNative = _IsNative;
                return _IsNative;
            }

            set
            {
                _IsNative = value;
                OnPropertyChanged("IsNative");
                GlobalCls.Instance.IsNative = _IsNative;
            }
        }

        /// <summary>
        /// IsIntraday and IsPositional are separate flags, and neither setter clears the other.
        /// Calculate checks only IsPositional, and SendMessage sends IsIntraday.
        /// </summary>
        public bool IsIntraday
        {
            get
            {
                return _IsIntraday;
            }

            set
            {
                _IsIntraday = value;
                OnPropertyChanged("IsIntraday");
            }
        }

        public bool IsPositional
        {
            get
            {
                return _IsPositional;
            }

            set
            {
                _IsPositional = value;
                OnPropertyChanged("IsPositional");
            }
        }

        public string HoldingDays
        {
            get
            {
                return _holdingDays;
            }

            set
            {
                _holdingDays = value;
                OnPropertyChanged("HoldingDays");
            }
        }


        /// <summary>
        /// Null is ignored. An accepted date also becomes GlobalCls.Expiry, which
        /// GetDaysLeft4Expiry reads.
        /// </summary>
        public string selectedEDate
        {
            get
            {
                return _selectedEDate;
            }
            set
            {
                if (value != null)
                {
                    _selectedEDate = value;
                    GlobalCls.Instance.Expiry = _selectedEDate;
                    OnPropertyChanged("selectedEDate");
                }
            }
        }



        /// <summary>
        /// Equity gets the full instrument list; every other mode, scanners and commodity included,
        /// gets the options instrument list.
        /// </summary>
        public List<string> INSTRUMENTS
        {
            get
            {
                if (equitySelected)
                {
                    return ConstantCls.Instruments;

                }
                return ConstantCls.optionsInstruments;
            }

        }



        /// <summary>
        /// Choosing an instrument clears the typed symbol and downloads that instrument's symbol
        /// list and expiries. It then sets a default symbol, drops expiries for equity and resets
        /// progress. The field is assigned first because LoadSymbols and DisableExpiryCB switch on
        /// it.
        /// </summary>
        public string selectedINSTRUMENT
        {
            get
            {
                return _selectedInstrument;
            }
            set
            {
                if (value != null)
                {
                    _selectedInstrument = value;

                    SYMBOL = "";

                    LoadSymbols();

                    DisPlayDefaultScript();

                    DisableExpiryCB();
                    
                    CurrentProgress = 0;

                    OnPropertyChanged("selectedINSTRUMENT");
                }
            }
        }

        private void DisPlayDefaultScript()
        {
        }

        /// <summary>
        /// Equity has no expiry: the list is dropped and the enable flag is cleared without an
        /// event. EXPIRYDATE is then raised, so bindings read it again and get null.
        /// </summary>
        private void DisableExpiryCB()
        {
            if (_selectedInstrument == "EQUITY")
            {
                if (_IsExpiryDateEnable)
                {
                    _IsExpiryDateEnable = false;
                }

                _expiryDates = null;

                OnPropertyChanged("EXPIRYDATE");
            }
        }


        ObservableCollection<string> _symbols;
        public ObservableCollection<string> SYMBOLS
        {
            get
            {
                return _symbols;
            }
            set
            {
                _symbols = value;
                OnPropertyChanged("SYMBOLS");
                // Assigning a new list resets progress. LoadSymbols writes the field directly and
                // raises SYMBOLS itself, without this reset.
                CurrentProgress = 0;
            }
        }

        /// <summary>
        /// A null value, or any value set while no instrument is selected, is ignored.
        /// </summary>
        public string selectedSYMBOL
        {
            get
            {
                return _selectedSYMBOL;
            }
            set
            {
                if (value != null)
                {
                    if (!string.IsNullOrWhiteSpace(selectedINSTRUMENT))
                    {
                        // Any accepted symbol clears the price-range label.
                        PrismAppShellControls.priceRange4display.Content = "";

                        // Only BANKNIFTY gets the entry-ratio note on the shell; any other symbol
                        // clears it.
                        if (value == "BANKNIFTY")
                        {
                            PrismAppShellControls.bankNiftyMsg.Content = "          BANK NIFTY Buy/Sell Entry ratio shuold be 0.382(T1 : Target 1)";
                        }
                        else
                        {
                            PrismAppShellControls.bankNiftyMsg.Content = "";
                        }


                        _selectedSYMBOL = value;




                        OnPropertyChanged("selectedSYMBOL");
                    }
                }
            }
        }






        /// <summary>
        /// The symbol as text. LoadSymbols sets a default for each instrument, and
        /// selectedINSTRUMENT clears it first. LoadData falls back to it when no symbol was picked.
        /// </summary>
        public string SYMBOL
        {
            get
            {
                return _displayedSymbol;
            }
            set
            {
                _displayedSymbol = value;
                OnPropertyChanged("SYMBOL");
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


        public bool IsExpiryDateEnable
        {
            get
            {
                return _IsExpiryDateEnable;
            }

            set
            {
                _IsExpiryDateEnable = value;
                OnPropertyChanged("IsExpiryDateEnable");
            }
        }



        ObservableCollection<string> _expiryDates;

        /// <summary>
        /// Null for both a missing and an empty list. Reading a non-empty list also sets
        /// IsExpiryDateEnable and raises it, so the enable flag follows the list.
        /// </summary>
        public ObservableCollection<string> EXPIRYDATE
        {
            get
            {
                if (_expiryDates != null)
                {
                    if (_expiryDates.Count > 0)
                    {
                        _IsExpiryDateEnable = true;
                        OnPropertyChanged("IsExpiryDateEnable");
                        return _expiryDates;
                    }
                    return null;
                }
                return null;
            }

            set
            {
                _expiryDates = value;
                OnPropertyChanged("EXPIRYDATE");
            }

        }

        /// <summary>
        /// Fills SYMBOLS from the chosen instrument's text file, split on newlines, then sets the
        /// default symbol and expiry list. Offline, or with an empty download, the old symbol list
        /// stays, but the default symbol and the expiry loading still run. An unknown instrument
        /// changes nothing but the expiry index.
        /// </summary>
        private void LoadSymbols()
        {

            switch (_selectedInstrument)
            {
                case "EQUITY":

                    if (CommanCls.IsInternetAvailable())
                    {
                        string EquityUri = EQUITYPATH;

                        downloadSiteCls el = new downloadSiteCls(new Uri(EquityUri));

                        string sym = el.getSite();

                        if (!string.IsNullOrWhiteSpace(sym))
                        {
                            _symbols = new ObservableCollection<string>(sym.Split('\n').ToList());
                            OnPropertyChanged("SYMBOLS");
                        }
                    }


                    SYMBOL = "AXISBANK";




                    break;
                case "STOCK FUTURE":

                    if (CommanCls.IsInternetAvailable())
                    {
                        string EquityUri = STOCKFUTUREPATH;
                        downloadSiteCls el = new downloadSiteCls(new Uri(EquityUri));
                        string sym = el.getSite();

                        if (!string.IsNullOrWhiteSpace(sym))
                        {
                            _symbols = new ObservableCollection<string>(sym.Split('\n').ToList());
                            OnPropertyChanged("SYMBOLS");
                        }
                    }

                    SYMBOL = "ICICIBANK";
                    Load_ExpiryDate("IDX-STKexpiry.txt");
                    break;
                case "INDEX FUTURE":

                    if (CommanCls.IsInternetAvailable())
                    {
                        string EquityUri = INDEXPATH;
                        downloadSiteCls el = new downloadSiteCls(new Uri(EquityUri));
                        string sym = el.getSite();

                        if (!string.IsNullOrWhiteSpace(sym))
                        {
                            _symbols = new ObservableCollection<string>(sym.Split('\n').ToList());
                            OnPropertyChanged("SYMBOLS");
                        }
                    }
                    SYMBOL = "NIFTY";

                    // Index futures take the weekly expiry file while the weekly-options menu item
                    // is checked, and the monthly file otherwise.
                    if (PrismAppShellControls.menuOptionsWeekly.IsChecked)
                    {
                        Load_ExpiryDate("IDX-STKexpiryWeek.txt");
                    }
                    else
                    {
                        Load_ExpiryDate("IDX-STKexpiry.txt");

                    }
                    break;

                case "CURRENCY FUTURE":

                    if (CommanCls.IsInternetAvailable())
                    {
                        string EquityUri = CURRENCYPATH;
                        downloadSiteCls el = new downloadSiteCls(new Uri(EquityUri));
                        string sym = el.getSite();

                        if (!string.IsNullOrWhiteSpace(sym))
                        {
                            _symbols = new ObservableCollection<string>(sym.Split('\n').ToList());
                            OnPropertyChanged("SYMBOLS");
                        }
                    }
                    SYMBOL = "USDINR";

                    Load_ExpiryDate("CURexpiry.txt");

                    break;
                default:
                    break;

            }

            // Selects the first expiry for every instrument, so a new instrument starts on the
            // first listed expiry.
            SELECTED_EXPIRY_INDEX = 0;
        }



        /// <summary>
        /// Downloads a newline-separated expiry file and replaces the expiry list with its lines.
        /// Nothing changes when offline or when the file is blank.
        /// </summary>
        public void Load_ExpiryDate(string _fileName)
        {



            if (CommanCls.IsInternetAvailable())
            {
                string ExpiryURL = EXPIRYURL + _fileName;
                downloadSiteCls ObjectExpiryDate = new downloadSiteCls(new Uri(ExpiryURL));


                // Pumps UI messages while the download is busy, so getSite reads a finished
                // result; the UI thread stays in this loop until then.
                while (ObjectExpiryDate.downloader.IsBusy)
                {
                    CommanHelperCls.DoEvents();
                }

                string ExpDate = ObjectExpiryDate.getSite();
                // Carriage returns are removed before splitting, so "A\r\nB" gives the two entries
                // A and B rather than "A\r" and B.
                ExpDate = ExpDate.Replace("\r", "");
                if (!string.IsNullOrWhiteSpace(ExpDate))
                {
                    _expiryDates = new ObservableCollection<string>(ExpDate.Split('\n').ToList());
                    OnPropertyChanged("EXPIRYDATE");
                }

            }
        }
        private List<string> ReadSymbolFile(string PATH)
        {
            return CommanCls.ReadLineByLine(PATH);
        }

        /// <summary>
        /// Returns the number of calendar days from today to the expiry held in GlobalCls: 0 on
        /// the expiry day, negative after it. It returns 0 when no expiry is set. DateTime.Parse
        /// uses the current culture and throws on text it cannot read.
        /// </summary>
        public int GetDaysLeft4Expiry()
        {
            if (!string.IsNullOrWhiteSpace(GlobalCls.Instance.Expiry))
            {

                DateTime expirydate = DateTime.Parse(GlobalCls.Instance.Expiry);
                int ed = expirydate.Day;

                DateTime Today = DateTime.Now;
                int td = Today.Day;

                // Both dates are at midnight, so the difference is whole days. For example, an
                // expiry tomorrow gives 1, and an expiry today gives 0.
                int den = (expirydate - Today.Date).Days;


                return den;
            }
            else
            {
                return 0;
            }

        }










        /// <summary>
        /// Passed as a template, with placeholders {0} for instrument, {1} for script and {2} for
        /// expiry, to the database download and its splitter in LoadLiveAndHistorical.
        /// </summary>
        public static string historicDBUrl = "https://marketdata.example/PHPusedForSoftwares/fetch-historic-data-desktop.php?instrument={0}&script={1}&expiry={2}";

        #endregion
    }


}
