using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MCX
{
    /// <summary>
    /// Sorts the scanner's stocks by where the day's open stands against their 1SD levels and fills
    /// StocksScannerMainClass's result lists with one 17-item record per stock: the symbol, the buy
    /// entry and its seven targets, the sell entry and its seven targets.
    /// </summary>
    static class StocksScannerTargetsCalc
    {
        /// <summary>
        /// ltp11Days holds one comma-separated run of closes per symbol, oldest first. The levels
        /// stand around the previous day's close; an open between the entries, inside the up cycle
        /// or inside the down cycle keeps them, while an open past the last target of a cycle (a gap)
        /// takes levels worked out again around the open.
        /// </summary>
        public static void targetsCalc(List<string> symbols, List<string> prevDayLtp, List<string> openPrices, string[] ltp11Days)
        {
            bool intraday = StocksScannerMainClass._IsIntradayStkScnr;
            int days = intraday ? 1 : Convert.ToInt32(Application.Current.Windows.OfType<StocksScannerView>().First().txtBxDaysToHold.Text);
            for (int i = 0; i < symbols.Count; i++)
            {
                double[] closes = ltp11Days[i].Trim().Split(',').Select(close => Convert.ToDouble(close)).ToArray();
                double vol = StocksScannerfMathCls.get_Volatility(closes);
                StocksScannerMainClass.volatility.Add(vol);
                double refPrice = Convert.ToDouble(prevDayLtp[i]);
                double open = Convert.ToDouble(openPrices[i]);
                List<string> record = levels(symbols[i], refPrice, vol, days, intraday);
                if (open > StocksScannerfMathCls.CalcTargets(refPrice, StocksScannerRatios.lastFiboRatio, vol, days, 1))
                {
                    StocksScannerMainClass.leftOutStocks.Add(symbols[i]);
                    StocksScannerMainClass.adjustedStocksOfGapupAndGapdown.Add(symbols[i]);
                    StocksScannerMainClass.calculatedTargetsUsingOpenprice.AddRange(levels(symbols[i], open, vol, days, intraday));
                }
                else if (open < StocksScannerfMathCls.CalcTargets(refPrice, StocksScannerRatios.lastFiboRatio, vol, days, -1))
                {
                    StocksScannerMainClass.leftOutStocksGapdown.Add(symbols[i]);
                    StocksScannerMainClass.adjustedStocksOfGapupAndGapdown.Add(symbols[i]);
                    StocksScannerMainClass.calculatedTargetsUsingOpenpriceForGapdown.AddRange(levels(symbols[i], open, vol, days, intraday));
                }
                else if (open > StocksScannerfMathCls.CalcTargets(refPrice, StocksScannerRatios.baseRatioBEorSL, vol, days, 1))
                {
                    StocksScannerMainClass.stockUptrend.AddRange(record);
                }
                else if (open < StocksScannerfMathCls.CalcTargets(refPrice, StocksScannerRatios.baseRatioBEorSL, vol, days, -1))
                {
                    StocksScannerMainClass.stockDowntrend.AddRange(record);
                }
                else
                {
                    StocksScannerMainClass.calculatedTargetsBetweenBuyAndSellEntry.AddRange(record);
                }
            }
        }

        static List<string> levels(string symbol, double refPrice, double vol, int days, bool intraday)
        {
            double[] ratios = intraday
                ? new[] { StocksScannerRatios.baseRatioBEorSL, StocksScannerRatios.intraT1ratio, StocksScannerRatios.intraT2ratio, StocksScannerRatios.intraT3ratio, StocksScannerRatios.intraT4ratio, StocksScannerRatios.intraT5ratio, StocksScannerRatios.intraT6ratio, StocksScannerRatios.intraT7ratio }
                : new[] { StocksScannerRatios.baseRatioBEorSL, StocksScannerRatios.posiT1ratio, StocksScannerRatios.posiT2ratio, StocksScannerRatios.posiT3ratio, StocksScannerRatios.posiT4ratio, StocksScannerRatios.posiT5ratio, StocksScannerRatios.posiT6ratio, StocksScannerRatios.posiT7ratio };
            List<string> record = new List<string> { symbol };
            record.AddRange(ratios.Select(ratio => Convert.ToString(StocksScannerfMathCls.CalcTargets(refPrice, ratio, vol, days, 1))));
            record.AddRange(ratios.Select(ratio => Convert.ToString(StocksScannerfMathCls.CalcTargets(refPrice, ratio, vol, days, -1))));
            return record;
        }
    }
}
