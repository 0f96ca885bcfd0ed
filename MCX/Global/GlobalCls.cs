/*
 * Keeps one process-wide holder of the current market quote and trading selection. The private
 * constructor and static readonly _instance make Instance the only object, created when the type
 * is first touched. The price getters read fields of the held quote object and yield 0 when it is
 * null, while LTP, OPEN and UNDERLYINGVALUE also write straight into that object. Replacing lobj
 * therefore swaps every price at once. AllLTP and the script, instrument and expiry strings sit
 * alongside as shared state.
 */
using System.Collections.Generic;
using MCX;
using FnOHelper;
using FenriZa;

namespace MCX.Global
{
    public sealed class GlobalCls : IGlobal
    {
        public string Script = string.Empty;
        public string Instrument = string.Empty;
        public string Expiry = string.Empty;
        /// <summary>
        /// Static, so it is shared apart from Instance; it starts false when the type loads.
        /// </summary>
        public static bool optionIntradayCalculated = false;

        /// <summary>
        /// Defaults to 2 for every reader until someone assigns it.
        /// </summary>
        public int HoldingDays = 2;
        private List<double> High = new List<double>();
        private List<double> Low = new List<double>();
        bool _IsNative = false;

        /// <summary>
        /// Starts as a fresh quote object, so the getters return its field values rather than 0
        /// until lobj is set to null.
        /// </summary>
        FenriZa.LiveMarketQuoteDataCls _lobj = new FenriZa.LiveMarketQuoteDataCls();
        List<double> _allLTP = new List<double>();

        private GlobalCls()
        {
        }
        private static readonly GlobalCls _instance = new GlobalCls();

        public static GlobalCls Instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// variable IsNative, (set get)
        /// </summary>
        public bool IsNative
        {
            get { return _IsNative; }
            set { _IsNative = value; }
        }
      
        /// <summary>
        /// Reads and writes the field through _instance. Since only one object exists, this is the
        /// same field the price getters use.
        /// </summary>
        public FenriZa.LiveMarketQuoteDataCls lobj
        {
            get { return _instance._lobj; }
            set
            {
                _instance._lobj = value;
            }
        }
        
        public double HIGH
        {
            get {
                // The null check lets callers read prices before a quote exists. For example, with
                // lobj set to null, HIGH, LOW, PRECLOSE, LTP, OPEN and UNDERLYINGVALUE all return
                // 0.
                if (_lobj != null)
                {
                    return _lobj.high;
                }
                else
                {
                    return 0;
                }
            }
        }
        
        public double LOW
        {
            get {
                if (_lobj != null)
                {
                    return _lobj.low;
                }
                else
                {
                    return 0;
                }
            }
        }
        public double PRECLOSE
        {
            get
            {
                if (_lobj != null)
                {
                    return _lobj.preClose;
                }
                else
                {
                    return 0;
                }
            }
        }
         /// <summary>
        /// Last traded Price :- variable LTP
        /// **********************
        /// One SD, Strategy and options use a same variable LTP
        /// ***********************
        /// </summary>
        public double LTP
        {
            get {
                if (_lobj != null)
                {
                    return _lobj.ltp;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                _lobj.ltp = value;
            }
        }
        public double OPEN
        {
            get
            {
                if (_lobj != null)
                {
                    return _lobj.open;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                _lobj.open = value;
            }
        }

        /// <summary>
        /// underlying Value :- variable UNDERLYINGVALUE
        /// **********************
        /// strategy and option uses this variable when fetch the perfect strike and premium
        /// ***********************
        /// </summary>
        public double UNDERLYINGVALUE
        {
            get
            {
                if (_lobj != null)
                {
                    return _lobj.underlyingValue;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                _lobj.underlyingValue = value;
            }
        }

        
        /// <summary>
        /// Returns the same list whether it is empty or not, and null only when the field was set
        /// to null. The list is shared, so a caller that mutates it changes it for every reader.
        /// </summary>
        public List<double> AllLTP
        {
            get {
                if (_instance._allLTP != null)
                {
                    if (_instance._allLTP.Count > 0)
                    {
                        return _instance._allLTP;
                    }
                    else
                    {
                        return _instance._allLTP;
                    }
                }
                else
                {
                    return null;
                }
            }
            set {
                _allLTP = value;
            }
        }
       
    }
}
