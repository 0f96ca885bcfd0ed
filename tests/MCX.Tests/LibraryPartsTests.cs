/*
 * Tests the download and parsing helpers against small pages served on the local machine by
 * LoopbackPage, whose Url gives the address and whose optional second argument sets the HTTP
 * status. The FnOHelperCls tests point a private page-URL field at such a page through reflection.
 * The FenriZaCls tests pass closing prices in a WinForms ListBox, the type those methods take, and
 * compare the results with a log-return deviation computed in the test.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenriZa;
using FnOHelper;
using siteDownLoadHelper;
using Xunit;

namespace MCX.Tests
{
    /// <summary>
    /// getSite returns the body text unchanged, newline included, and an empty string rather than
    /// null for a 404.
    /// </summary>
    public class SiteDownLoadHelperTests
    {
        [Fact]
        public void GetSiteReturnsTheServedBodyAndEmptyOnFailure()
        {
            using (var page = new LoopbackPage("NIFTY\nBANKNIFTY"))
                Assert.Equal("NIFTY\nBANKNIFTY", new downloadSiteCls(new Uri(page.Url)).getSite());
            using (var missing = new LoopbackPage("gone", 404))
                Assert.Equal(string.Empty, new downloadSiteCls(new Uri(missing.Url)).getSite());
        }
    }

    public class FnOHelperTests
    {
        [Fact]
        public void GetWebSiteParsesThePageWithoutNbspOrComments()
        {
            // The page has a comment and an &nbsp; inside the number; the parsed document must
            // have neither, so "12&nbsp;500" reads as "12500".
            using (var page = new LoopbackPage("<html><body><!-- banner --><p id='x'>12&nbsp;500</p></body></html>"))
            {
                var doc = new FnOHelperCls().getWebSite(page.Url);
                Assert.Equal("12500", doc.GetElementbyId("x").InnerText);
                Assert.Null(doc.DocumentNode.SelectNodes("//comment()"));
            }
            // A 500 response makes getWebSite return null, not an empty document.
            using (var missing = new LoopbackPage("gone", 500))
                Assert.Null(new FnOHelperCls().getWebSite(missing.Url));
        }

        /// <summary>
        /// Builds one table row with one td per argument, in order.
        /// </summary>
        static string Row(params string[] cells)
        {
            return "<tr><td>" + string.Join("</td><td>", cells) + "</td></tr>";
        }

        [Fact]
        public void DownloadWebPageReadsOnlyTheChainTableAndNeverAnEarlierOne()
        {
            var helper = new FnOHelperCls();
            // The private URL field is replaced so the formatted request, with "{0}/{1}" appended,
            // reaches the local page instead.
            var url = typeof(FnOHelperCls).GetField("IndexFutureUrl_MoneyControl", BindingFlags.NonPublic | BindingFlags.Instance);
            // The first table holds a decoy "18,000" outside the option-chain div. In each chain
            // row the sixth cell is the strike and the seventh the value stored as pLTP.
            string chain = "<html><body><table>" + Row("Spot", "18,000") + "</table>" +
                "<div class='table_optionchain mob-hide'><table><tr><th>OI</th><th>Strike</th></tr>" +
                Row("1,200", "", "", "", "150.5", "18,000.00", "80", "", "", "", "900") +
                Row("300", "", "", "", "4.5", "95", "-", "", "", "", "") + "</table></div></body></html>";
            using (var page = new LoopbackPage(chain))
            {
                url.SetValue(helper, page.Url + "{0}/{1}");
                var table = helper.downloadWebPage("INDEX FUTURE", "NIFTY", "2024-03-28");
                // Commas are stripped from the strike, so "18,000.00" becomes "18000.00", and only
                // the two chain rows appear.
                Assert.Equal(new[] { "18000.00", "95" }, table.Rows.Cast<DataRow>().Select(r => (string)r["StrikePrice"]));
                // An untraded "-" is kept as text rather than dropped or turned into zero.
                Assert.Equal("-", table.Rows[1]["pLTP"]);
            }
            using (var failed = new LoopbackPage("gone", 500))
            {
                url.SetValue(helper, failed.Url + "{0}/{1}");
                Assert.Null(helper.downloadWebPage("INDEX FUTURE", "NIFTY", "2024-03-28"));
            }
            // A page without the option-chain div also gives null, just as a failed fetch does.
            using (var noChain = new LoopbackPage("<html><body><p>No data for this expiry</p></body></html>"))
            {
                url.SetValue(helper, noChain.Url + "{0}/{1}");
                Assert.Null(helper.downloadWebPage("INDEX FUTURE", "NIFTY", "2024-03-28"));
            }
        }

        [Fact]
        public void FilterTradingStrikeLeavesOutUntradedRows()
        {
            // Three strikes, with the middle one marked "-" as untraded.
            var table = new DataTable();
            table.Columns.Add("StrikePrice");
            table.Columns.Add("cLTP");
            table.Rows.Add("100", "7.5");
            table.Rows.Add("110", "-");
            table.Rows.Add("120", "1.2");
            // The map is keyed by strike and holds the price text, so two of the three rows
            // remain.
            var map = FnOHelperCls.filter_TradingStrike(table, "StrikePrice", "cLTP");
            Assert.Equal(2, map.Count);
            Assert.Equal("7.5", map["100"]);
            Assert.False(map.ContainsKey("110"));
        }
    }

    public class FenriZaTests
    {
        /// <summary>
        /// Wraps the closes in a ListBox, one double per item, because the tested methods read
        /// their prices from one.
        /// </summary>
        static ListBox Closes(params double[] closes)
        {
            var box = new ListBox();
            foreach (var c in closes) box.Items.Add(c);
            return box;
        }

        /// <summary>
        /// Population deviation of the first count log returns, computed as sqrt(mean of r squared
        /// minus square of mean r); count 10 uses all 11 closes, and count 9 leaves out the last
        /// close.
        /// </summary>
        static double Deviation(double[] closes, int count)
        {
            double sum = 0, squares = 0;
            for (int i = 0; i < count; i++)
            {
                double r = Math.Log(closes[i + 1] / closes[i]);
                sum += r; squares += r * r;
            }
            return Math.Sqrt(squares / count - Math.Pow(sum / count, 2));
        }

        static readonly double[] Calm = { 100, 101, 100.5, 102, 101, 103, 102.5, 104, 103, 105, 105.2 };

        [Fact]
        public void VolatilityIsTheDeviationOfLogReturns()
        {
            // A second argument of 1 uses all ten returns, while 2 is expected to leave out the
            // last close and use only nine.
            Assert.Equal(Deviation(Calm, 10), FenriZaCls.get_Volatility(Closes(Calm), 1), 12);
            Assert.Equal(Deviation(Calm, 9), FenriZaCls.get_Volatility(Closes(Calm), 2), 12);
        }

        [Fact]
        public void RangesUseThePreviousCloseWhileTheLastStaysInsideTheBand()
        {
            // The last close, 105.2, stays inside the band, so the ranges use the previous close,
            // 105, and the nine-return deviation scaled by 1.0125. The positional range for 4 days
            // doubles it, since the square root of 4 is 2.
            double vol = Deviation(Calm, 9) * 1.0125;
            Assert.Equal(vol * 105 * 2, FenriZaCls.get_PositionalPriceRange(Closes(Calm), 4, 0, 0), 9);
            Assert.Equal(vol * 105, FenriZaCls.get_IntradayPriceRange(Closes(Calm), 0, 0), 9);
        }

        [Fact]
        public void RangesIncludeTheLastCloseWhenItBreaksTheBand()
        {
            // Raising the last close to 112 breaks the band, so all ten returns and 112 itself are
            // used, and 9 days triples the range.
            var jump = (double[])Calm.Clone();
            jump[10] = 112;
            double vol = Deviation(jump, 10) * 1.0125;
            Assert.Equal(vol * 112 * 3, FenriZaCls.get_PositionalPriceRange(Closes(jump), 9, 0, 0), 9);
            Assert.Equal(vol * 112, FenriZaCls.get_IntradayPriceRange(Closes(jump), 0, 0), 9);
        }

        [Fact]
        public void RangesOfAnotherCountScaleTheGivenVolatility()
        {
            // With only three closes the given volatility 0.05 and price 100 are used, and both
            // methods are expected to return 5.0, so the day count of 4 does not change the
            // positional figure here.
            Assert.Equal(5.0, FenriZaCls.get_PositionalPriceRange(Closes(1, 2, 3), 4, 0.05, 100), 12);
            Assert.Equal(5.0, FenriZaCls.get_IntradayPriceRange(Closes(1, 2, 3), 0.05, 100), 12);
        }

        [Fact]
        public void NormalDistributionIsTheStandardCdf()
        {
            // Standard normal CDF: 0.5 at zero, and about 0.975 and 0.025 at plus and minus 1.96.
            Assert.Equal(0.5, FenriZaCls.calculate_NormalDistribution(0), 7);
            Assert.Equal(0.975, FenriZaCls.calculate_NormalDistribution(1.96), 4);
            Assert.Equal(0.025, FenriZaCls.calculate_NormalDistribution(-1.96), 4);
        }

        [Fact]
        public void RequiredTableMcReadsTheQuotePageInAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so "1,234.50" must still read as
            // 1234.5 for the check to pass; the original culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { RequiredTableMcReadsTheQuotePage(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        static void RequiredTableMcReadsTheQuotePage()
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            // The last price comes from the p element with classes r_28 and FL, the prices come
            // from the first tbldata table by row label, and the market lot comes from the fourth
            // row of the table inside the FR PA10 div.
            doc.LoadHtml("<html><body><p class='r_28 FL'>1250.5</p>" +
                "<table class='tbldata'><tr><td>Prev. Close</td><td>1,234.50</td></tr>" +
                "<tr><td>Open Price</td><td>1240</td></tr><tr><td>High Price</td><td>1260.25</td></tr>" +
                "<tr><td>Low Price</td><td>1230</td></tr><tr><td>Spot Price</td><td>1245</td></tr></table>" +
                "<div class='FR PA10'><table class='tbldata'><tr><td>a</td></tr><tr><td>b</td></tr>" +
                "<tr><td>c</td></tr><tr><td>500</td></tr></table></div></body></html>");
            var quote = new LiveMarketQuoteCls().get_RequiredTable_MC(doc);
            Assert.Equal(1250.5, quote.ltp);
            Assert.Equal(500, quote.marketLot);
            Assert.Equal(1234.5, quote.preClose);
            Assert.Equal(1240, quote.open);
            Assert.Equal(1260.25, quote.high);
            Assert.Equal(1230, quote.low);
            Assert.Equal(1245, quote.underlyingValue);
        }

        [Fact]
        public void SplitedValueAlternateReadsTheKeysAndOpenWins()
        {
            // "openmax" contains "open" and comes last, and the expected open of 103 shows that it
            // replaces the earlier 101.5; high still stays at 104.
            var quote = new LiveMarketQuoteCls().get_splited_Value_alternate(new[]
            {
                "\"open\":\"101.5", "previousClose\":\"100", "lastPrice\":\"102.25",
                "max\":\"104", "min\":\"99.5", "openmax\":\"103"
            });
            Assert.Equal(103, quote.open);
            Assert.Equal(100, quote.preClose);
            Assert.Equal(102.25, quote.ltp);
            Assert.Equal(104, quote.high);
            Assert.Equal(99.5, quote.low);
        }
    }
}
