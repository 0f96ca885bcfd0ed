/*
 * Projects price targets a set number of standard deviations away from a reference price.
 * get_1SDPriceRange turns annual volatility into a one-SD move over the holding days, and
 * CalcTargets offsets the reference by ratio times that move, up or down by sign.
 */
namespace MCX
{
    using System;

    public class oneSDtargetCalc
    {
        /// <summary>
        /// _BorSFlag sets direction: 1 adds the offset and -1 subtracts it. Prices under 1000 are
        /// scaled by 10, 100 or 1000 and divided back at the end. Example: ref 50, vol 20, 4 days
        /// gives oneSD 1.0468, scaled to 104.68 and 5000; ratio 0.382 yields 5039.99/100, rounded
        /// to 50.4.
        /// </summary>
        public static double CalcTargets(double _refPrice, double _ratio, double _annualVolatility, int days2Hold, int _BorSFlag)
        {
            double oneSD = get_1SDPriceRange(days2Hold, _annualVolatility, _refPrice);
            double multiplicationFactor = 1;

            if (_refPrice < 1000)
            {
                if (_refPrice < 100)
                {
                    if (_refPrice < 10)
                    {
                        multiplicationFactor = 1000;

                        oneSD *= multiplicationFactor;
                        _refPrice *= multiplicationFactor;
                    }
                    else
                    {
                        multiplicationFactor = 100;

                        oneSD *= multiplicationFactor;
                        _refPrice *= multiplicationFactor;
                    }
                }
                else
                {
                    multiplicationFactor = 10;

                    oneSD *= multiplicationFactor;
                    _refPrice *= multiplicationFactor;
                }
            }

            double resultantTargetPrice = ((_refPrice) + ((_ratio * _BorSFlag) * oneSD)) / multiplicationFactor;

            resultantTargetPrice = Math.Round(resultantTargetPrice, 3);

            return resultantTargetPrice;
        }

        public static double get_1SDPriceRange(int _noOfDaysToHold, double _annualVolatility, double _referencePrice)
        {
            double _LBPrice = 0;

            // Volatility is a percentage, so 20 means 0.2; the move grows with the square root of
            // the holding days, and zero days gives zero.
            _LBPrice = _referencePrice * (_annualVolatility / 100.0) * Math.Sqrt(_noOfDaysToHold);

            _LBPrice /= Math.Sqrt(365);

            return _LBPrice;
        }

    }

    public class optionsScannerbaseRatios
    {
        public static double baseratioBuyOrSell = 0.236, T1ratio = 0.382, T2ratio = 0.5, T3ratio = 0.618,
                             T4ratio = 0.786, T5ratio = 0.888, T6ratio = 1.236, T7ratio = 1.618;
    }
}
