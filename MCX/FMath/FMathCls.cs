using MCX;
using System.Collections.Generic;

namespace FMath
{
    /// <summary>
    /// Hands on to the formulas that StocksScannerfMathCls and oneSDtargetCalc already hold.
    /// </summary>
    public static class FMathCls
    {
        /// <summary>
        /// Annualised volatility in percent of the closes, oldest first.
        /// </summary>
        public static double get_Volatility(List<double> ltp)
        {
            return StocksScannerfMathCls.get_Volatility(ltp.ToArray());
        }

        public static double get_1SDPriceRange(int _noOfDaysToHold, double _annualVolatility, double _referencePrice)
        {
            return oneSDtargetCalc.get_1SDPriceRange(_noOfDaysToHold, _annualVolatility, _referencePrice);
        }
    }
}
