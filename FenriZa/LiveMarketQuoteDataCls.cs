/*
 * Holds one quote's prices and lot size as settable doubles; nothing here fills or checks them.
 */
using System.Windows.Forms;


namespace FenriZa
{
    public class LiveMarketQuoteDataCls
    {
        public double preClose { set; get; }
        public double high { set; get; }
        public double low { set; get; }
        public double open { set; get; }
        public double ltp { set; get; }
        public double marketLot { set; get; }
        public double underlyingValue { set; get; }
    }
}
