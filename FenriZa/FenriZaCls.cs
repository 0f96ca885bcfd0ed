/*
 * Estimates price movement ranges from prices held in a ListBox, with a helper for the standard
 * normal cumulative probability. get_Volatility gives the spread of log returns between
 * consecutive prices. The two range methods call it, raised by 1.25 percent, only when exactly
 * eleven prices are listed; otherwise they multiply the supplied live price by the supplied
 * volatility.
 */
using System;
using System.Windows.Forms;

namespace FenriZa
{
    public class FenriZaCls
    {
        #region Calculations methods

        /// <summary>
        /// Applies the error function to |x|/√2 and restores the sign, so 0 gives 0.5 and large
        /// negative inputs approach 0.
        /// </summary>
        public static double calculate_NormalDistribution(double number)
        {
            double signValue = 1;
            //find the sign in the number
            if (number < 0)
                signValue = -1;
           return 0.5 * (1.0 + signValue * get_ErrorFactor(Math.Abs(number) / Math.Sqrt(2.0)));
        }

        private static double get_ErrorFactor(double numberFromNormalDis)
        {
            // Polynomial approximation of the error function in t = 1/(1 + p·x) times exp(-x²);
            // the input is made non-negative, so callers handle the sign.
            double a1 = 0.254829592, a2 = -0.284496736, a3 = 1.421413741, a4 = -1.453152027, a5 = 1.061405429;
            double p = 0.3275911, t;

            numberFromNormalDis = Math.Abs(numberFromNormalDis);

            t = 1.0 / (1.0 + p * numberFromNormalDis);

           return 1.0 - ((((a5 * t + a4) * t + a3) * t + a2) * t + a1) * t * Math.Exp(-1 * numberFromNormalDis * numberFromNormalDis);
        }

        /// <summary>
        /// Population standard deviation of ln(p[i+1]/p[i]) over the first Items.Count - anumber
        /// returns, so the last anumber-1 prices are skipped; items must convert to positive
        /// doubles.
        /// </summary>
        public static double get_Volatility(ListBox ltp, int anumber)
        {
            double _intl,  _returnsSquared = 0, _sumOfReturnsSquared = 0, _sumOfReturns = 0, _averageSumOfReturns;
            double _averageSumOfReturnsSquared, _variance = 0;
            int _itemCount = ltp.Items.Count - anumber;
            for (int i = 0; i < _itemCount; i++)
            {
                _intl = Math.Log(Convert.ToDouble(ltp.Items[i + 1]) / Convert.ToDouble(ltp.Items[i]));
                _returnsSquared = _intl * _intl;
                _sumOfReturns += _intl;
                _sumOfReturnsSquared += _returnsSquared;
            }
            _averageSumOfReturns = _sumOfReturns / _itemCount;
            _averageSumOfReturnsSquared = _sumOfReturnsSquared / _itemCount;
            // Mean of squares minus square of mean; e.g. prices 100, 110, 121 with anumber 1 give
            // two returns of about 0.0953 and variance 0.
            _variance = _averageSumOfReturnsSquared - Math.Pow(_averageSumOfReturns, 2);
            return Math.Sqrt(_variance);
        }


        public static double get_PositionalPriceRange(ListBox _allLTP, int _noOfDaysToHold, double _volatility, double _liveLTP)
        {
            int _itemCount = _allLTP.Items.Count;
            double _movementinUnderlying=0;
            // Without exactly eleven prices, days to hold is ignored.
            if (_itemCount != 11)
            {
                _movementinUnderlying = _liveLTP * _volatility;
            }
            else
            {
                // Nine returns from the first ten prices, raised by 1.25 percent, applied to the
                // second-to-last price and scaled by √days; e.g. 0.02 becomes 0.02025, and with
                // price 100 and 4 days the movement is 4.05.
                _volatility = get_Volatility(_allLTP, 2) + (0.0125 * get_Volatility(_allLTP, 2));
                _movementinUnderlying = _volatility * Convert.ToDouble(_allLTP.Items[_itemCount - 2]) * Math.Sqrt(_noOfDaysToHold);
                double _high = Convert.ToDouble(_allLTP.Items[_itemCount - 2]) + (0.236 * _movementinUnderlying);
                double _low = Convert.ToDouble(_allLTP.Items[_itemCount - 2]) - (0.236 * _movementinUnderlying);
                // If the last price falls outside ±23.6 percent of that movement (100 ± about
                // 0.956 here), the range is rebuilt from all ten returns and the last price.
                if (Convert.ToDouble(_allLTP.Items[_itemCount - 1]) > _high || Convert.ToDouble(_allLTP.Items[_itemCount - 1]) < _low)
                {
                    _volatility = get_Volatility(_allLTP, 1) + (0.0125 * get_Volatility(_allLTP, 1));
                    _movementinUnderlying = _volatility * Convert.ToDouble(_allLTP.Items[_itemCount - 1]) * Math.Sqrt(_noOfDaysToHold);
                }

            }
            return _movementinUnderlying;
        }


        /// <summary>
        /// Same choice as the positional range for one day, so no √days scaling.
        /// </summary>
        public static double get_IntradayPriceRange(ListBox _allLTP, double _volatility, double _liveLTP)
        {
            double _high, _low;
            double _movementinUnderlying=0;
            int _itemCount = _allLTP.Items.Count;
            if (_itemCount != 11)
            {
                _movementinUnderlying = _liveLTP * _volatility;
            }
            else
            {
                _volatility = get_Volatility(_allLTP, 2) + (0.0125 * get_Volatility(_allLTP, 2));
                _movementinUnderlying = _volatility * Convert.ToDouble(_allLTP.Items[_itemCount - 2]);
                _high = Convert.ToDouble(_allLTP.Items[_itemCount - 2] ) + (0.236 * _movementinUnderlying);
                _low = Convert.ToDouble(_allLTP.Items[_itemCount - 2]) - (0.236 * _movementinUnderlying);
                if (Convert.ToDouble(_allLTP.Items[_itemCount - 1]) > _high || Convert.ToDouble(_allLTP.Items[_itemCount - 1]) < _low)
                {
                    _volatility = get_Volatility(_allLTP, 1) + (0.0125 * get_Volatility(_allLTP, 1));
                    _movementinUnderlying = _volatility * Convert.ToDouble(_allLTP.Items[_itemCount - 1]);
                }

            }
            return _movementinUnderlying;
        }



        #endregion Calculations methods
    }
}
