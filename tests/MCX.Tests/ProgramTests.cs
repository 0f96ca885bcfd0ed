/*
 * Checks the program's own math and helpers with fixed numbers: annualised volatility and one-SD
 * ranges, target prices, Black-Scholes style premiums and Greeks against finite differences and
 * put-call parity, implied-volatility round trips, text and date helpers, the version string,
 * database downloads from a local LoopbackPage, and the strike spread. Some checked values live in
 * static state, such as fMath.thetaSpot and OptionGlobalCls.tradedCallStrike, so each test sets
 * that state just before reading it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FComman;
using FMath;
using FnOHelper;
using HelperAsm.Models;
using MCX;
using MCX.Global;
using Xunit;

namespace MCX.Tests
{
    public class CycleMathTests
    {
        static readonly List<double> Closes = new List<double> { 100, 101, 100.5, 102, 101, 103, 102.5, 104, 103, 105, 105.2 };

        [Fact]
        public void VolatilityIsAnnualisedInPercentAndTheRangeScalesWithDays()
        {
            double sum = 0, squares = 0;
            for (int i = 0; i < 10; i++)
            {
                double r = Math.Log(Closes[i + 1] / Closes[i]);
                sum += r; squares += r * r;
            }
            // Deviation of the ten log returns, annualised with the square root of 365 and
            // expressed in percent.
            double expected = Math.Sqrt(squares / 10 - Math.Pow(sum / 10, 2)) * Math.Sqrt(365) * 100;
            Assert.Equal(expected, FMathCls.get_Volatility(Closes), 9);
            // The arguments are days, volatility in percent and price: 100 × 0.30 × √4 / √365.
            Assert.Equal(100 * 0.3 * 2 / Math.Sqrt(365), FMathCls.get_1SDPriceRange(4, 30, 100), 9);
        }

        [Fact]
        public void CalcTargetsScalingCancelsInEveryPriceBand()
        {
            foreach (double price in new[] { 5.0, 50, 500, 5000 })
            {
                // The one-SD move for 5 days at 20 percent volatility; each target is the price
                // plus or minus a ratio of it.
                double oneSD = oneSDtargetCalc.get_1SDPriceRange(5, 20, price);
                // This version rounds to three places, while StocksScannerfMathCls.CalcTargets
                // does not. The last argument, 1 or -1, picks the direction.
                Assert.Equal(Math.Round(price + 0.236 * oneSD, 3), oneSDtargetCalc.CalcTargets(price, 0.236, 20, 5, 1), 9);
                Assert.Equal(Math.Round(price - 1.618 * oneSD, 3), oneSDtargetCalc.CalcTargets(price, 1.618, 20, 5, -1), 9);
                Assert.Equal(price + 0.382 * oneSD, StocksScannerfMathCls.CalcTargets(price, 0.382, 20, 5, 1), 9);
            }
            // For price 100 the one-SD move is 100 × 0.2 × √5 / √365 ≈ 2.3409, and 0.236 of it
            // added gives 100.552.
            Assert.Equal(100.552, oneSDtargetCalc.CalcTargets(100, 0.236, 20, 5, 1));
        }
    }

    public class OptionPricingTests
    {
        static double Premium(double iv, double K, double S, double days, string OT)
        {
            // The premium is built from the two d values, the strike K, the spot S, the days to
            // expiry and the option type.
            return fMath.premium(fMath.get_dValueA(iv, K, S, days), fMath.get_dValueB(iv, K, S, days), K, S, days, OT);
        }

        [Fact]
        public void PremiumsKeepPutCallParityAtTheTenPercentRate()
        {
            // At the money with a one-year life, 20 percent volatility and a 10 percent rate: d1 =
            // 0.6 and d2 = 0.4, which gives 13.27.
            Assert.Equal(13.27, Premium(0.2, 100, 100, 365, "Call"), 2);
            double call = Premium(0.3, 20000, 20500, 20, "Call"), put = Premium(0.3, 20000, 20500, 20, "Put");
            // Call minus put must equal the spot minus the discounted strike, with a 10 percent
            // rate over days/365.
            Assert.Equal(20500 - 20000 * Math.Exp(-0.10 * 20 / 365.0), call - put, 6);
        }

        static void Close(double finiteDifference, double greek)
        {
            // Accepts a finite difference within 0.1 percent of the analytic Greek.
            Assert.InRange(finiteDifference / greek, 0.999, 1.001);
        }

        [Fact]
        public void GreeksFollowThePremium()
        {
            double iv = 0.25, K = 1000, S = 1030, days = 12;
            foreach (string OT in new[] { "Call", "Put" })
            {
                double d1 = fMath.get_dValueA(iv, K, S, days), d2 = fMath.get_dValueB(iv, K, S, days);
                Close((Premium(iv, K, S + 0.01, days, OT) - Premium(iv, K, S - 0.01, days, OT)) / 0.02, fMath.delta(d1, OT));
                // Vega is per one volatility point, so the per-unit difference is divided by 100.
                Close((Premium(iv + 0.0001, K, S, days, OT) - Premium(iv - 0.0001, K, S, days, OT)) / 0.0002 / 100, fMath.vega(d1, S, days));
                // Theta is the premium at one fewer day minus the premium at one more, per day, so
                // time decay shows as a change.
                Close((Premium(iv, K, S, days - 0.01, OT) - Premium(iv, K, S, days + 0.01, OT)) / 0.02, fMath.theta(d1, d2, K, S, days, iv, OT));
                double deltaUp = fMath.delta(fMath.get_dValueA(iv, K, S + 0.01, days), OT), deltaDown = fMath.delta(fMath.get_dValueA(iv, K, S - 0.01, days), OT);
                // Gamma is checked as the change in delta for a 0.02 change in spot.
                Close((deltaUp - deltaDown) / 0.02, fMath.gamma(d1, S, days, iv));
            }
            // For the same d1, call delta minus put delta is exactly 1.
            Assert.Equal(1, fMath.delta(0.3, "Call") - fMath.delta(0.3, "Put"), 9);
        }

        [Fact]
        public void ImpliedVolatilityGivesBackThePremiumItCameFrom()
        {
            foreach (string OT in new[] { "Call", "Put" })
            {
                double premium = Premium(0.18, 20000, 19800, 9, OT);
                double iv = fMath.ImpliedVolatility(premium, 9, 19800, 20000, OT);
                Assert.Equal(0.18, iv, 6);
                // After solving, fMath.thetaSpot is expected to hold the negated theta at the
                // found volatility.
                Assert.Equal(-fMath.theta(fMath.get_dValueA(iv, 20000, 19800, 9), fMath.get_dValueB(iv, 20000, 19800, 9), 20000, 19800, 9, iv, OT), fMath.thetaSpot, 9);
            }
        }
    }

    public class CommanClsTests
    {
        [Fact]
        public void TextChecksDatesAndFileLines()
        {
            // IsTextNumeric is true for text that is not all digits and false for "2024".
            Assert.False(CommanCls.IsTextNumeric("2024"));
            Assert.True(CommanCls.IsTextNumeric("2a"));
            // The result is the first date minus the second in days, and it can be negative.
            Assert.Equal(9, CommanCls.Get_DifferenceBetweenDate("2025-01-10", "2025-01-01"));
            Assert.Equal(-1, CommanCls.Get_DifferenceBetweenDate("2025-01-01", "2025-01-02"));
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "NIFTY\nBANKNIFTY\n");
            // A trailing newline does not add an empty last entry.
            Assert.Equal(new List<string> { "NIFTY", "BANKNIFTY" }, CommanCls.ReadLineByLine(path));
            File.Delete(path);
        }
    }

    public class SoftVersionTests
    {
        [Fact]
        public void SoftwareVersionIsTheBuiltProgramsDottedVersion()
        {
            // The version keeps three parts of the assembly version, major.minor.build.
            Assert.Equal(typeof(MCX.Ver.SoftVersionCls).Assembly.GetName().Version.ToString(3), MCX.Ver.SoftVersionCls.softwareVersion.ToString());
        }
    }

    public class DatabaseDownloadTests
    {
        [Fact]
        public void ElevenDaysLtpFillsTheUrlAndDownloads()
        {
            using (var page = new LoopbackPage("101.5,102,103.25"))
            {
                // The three placeholders are filled with URL-escaped values: the space becomes %20
                // and & becomes %26.
                var data = download11daysLTPfromDB._11daysLTPfromDB("STOCK FUTURE", "M&M", "2025-01-30", page.Url + "h.php?instrument={0}&script={1}&expiry={2}");
                Assert.Equal(new List<string> { "101.5,102,103.25" }, data);
                Assert.Equal("/h.php?instrument=STOCK%20FUTURE&script=M%26M&expiry=2025-01-30", page.LastRequest);
            }
        }

        [Fact]
        public void CommodityDownloadIsEmptyForABlankOrFailedPage()
        {
            // A whitespace-only body and a 500 response both give an empty list.
            using (var blank = new LoopbackPage("  "))
                Assert.Empty(oneSDcommodityTradeDownloadDataFromDB.dataDownload(blank.Url));
            using (var failed = new LoopbackPage("error", 500))
                Assert.Empty(oneSDcommodityTradeDownloadDataFromDB.dataDownload(failed.Url));
        }
    }

    public class OptionGlobalTests
    {
        [Fact]
        public void StrikeSpreadIsTheStepOfTheLastTwoTradedCallStrikes()
        {
            var chain = new DataTable();
            chain.Columns.Add("StrikePrice");
            chain.Columns.Add("cLTP");
            chain.Rows.Add("19900", "210");
            chain.Rows.Add("19950", "-");
            chain.Rows.Add("20000", "150");
            chain.Rows.Add("20100", "90");
            // 19950 is untraded and dropped, so the spread is 20100 minus 20000, which is 100.
            OptionGlobalCls.tradedCallStrike = FnOHelperCls.filter_TradingStrike(chain, "StrikePrice", "cLTP");
            Assert.Equal(100, OptionGlobalCls.Instance.strikeSpread);
        }
    }
}
