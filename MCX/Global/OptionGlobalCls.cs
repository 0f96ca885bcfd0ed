using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MCX.Global
{
    /// <summary>
    /// Every property reads and writes the single _instance, so values are shared no matter which
    /// object is used.
    /// </summary>
    public sealed class OptionGlobalCls
    {
        #region Variables
        //Single shared instance of OptionGlobalCls
        private static readonly OptionGlobalCls _instance = new OptionGlobalCls();

        private DataTable _optionChain;
        private double _selectedStrike;
        private double _selectedStrikePremium;
        private double _intransic;
        private Dictionary<string, string> _tradedCallStrike;
        private Dictionary<string, string> _tradedPutStrike;
        private string _OT;        
        #endregion

        
        #region Check Condition on Property
        public string OT
        {
            get { return Instance._OT; }//get the value of _OT
            set
            {
                if (Instance._OT != value)
                {
                    Instance._OT = value;//put the value to _OT
                }
            }
        }

        public double selectedStrike
        {
            get { return _instance._selectedStrike; }//get the value of _selectedStrike
            set
            {
                if (_instance._selectedStrike != value)
                {
                    _instance._selectedStrike = value;//put the value to _selectedStrike
                }            
            }
        }

        public double intransic
        {
            get { return _instance._intransic; }//get the value of _intransic
            set
            {
                if (_instance._intransic != value)
                {
                    _instance._intransic = value;//put the value to _intransic
                }
            }
        }
        
        /// <summary>
        /// The spread is the difference between the last two call strike keys in insertion order.
        /// For keys "100","105" it gives 5. This throws with fewer than two entries, or when
        /// tradedCallStrike is null, and parse fails on non-numeric keys.
        /// </summary>
        public double strikeSpread
        {
            get
            {
                string lastIndex = _instance._tradedCallStrike.Keys.ToList()[_instance._tradedCallStrike.Count - 1];
                string lastIndex1 = _instance._tradedCallStrike.Keys.ToList()[_instance._tradedCallStrike.Count - 2];
                return (double.Parse(lastIndex) - double.Parse(lastIndex1));
            }
        }
        
        public double selectedStrikePremium
        {
            get { return _instance._selectedStrikePremium; }//get the selected Strike premium
            set
            {
                if (_instance._selectedStrikePremium != value)
                {
                    _instance._selectedStrikePremium = value;//put the selected Strike premium to _selectedStrikePremium
                }              
            }
        }
        #endregion

        #region retrun property as a instance
        public static OptionGlobalCls Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A null assignment is ignored, so the previous chain stays in place.
        /// </summary>
        public static DataTable OptionChain
        {
            get { return _instance._optionChain; }//get the value of _optionChain
            set
            {
                if (value != null)
                {
                    _instance._optionChain = value;//put the value to _optionChain
                }
            }
        }

        /// <summary>
        /// Unlike OptionChain, null is stored as is, which makes strikeSpread fail.
        /// </summary>
        public static Dictionary<string, string> tradedCallStrike
        {
            get { return _instance._tradedCallStrike; }//get the trading call strike
            set
            {
                _instance._tradedCallStrike = value;//Put the trading call strike to _tradedCallStrike
            }
        }

        public static Dictionary<string, string> tradedPutStrike
        {
            get { return _instance._tradedPutStrike; }//get the trading put strike
            set
            {
                _instance._tradedPutStrike = value;//Put the trading put strike to _tradedPutStrike
            }
        }
        #endregion
    }
}
