using MCX;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ltp10Days
{
    /// <summary>
    /// Daily closes, oldest first, from the historic-data service that PrismAppShellViewModel names.
    /// </summary>
    public class ltp10dayscls
    {
        /// <summary>
        /// Returns null when the service gives no series; a value that is not a number throws.
        /// </summary>
        public List<double> get_HistoricLTP(string instrument, string script, string expiry, string period)
        {
            string data = string.Join("", download11daysLTPfromDB._11daysLTPfromDB(instrument, script, expiry, PrismAppShellViewModel.historicDBUrl).ToArray()).Trim();
            if (data.Length == 0)
            {
                return null;
            }
            return download11daysLTPfromDB.splitData(data, PrismAppShellViewModel.historicDBUrl)
                .Where(close => !string.IsNullOrWhiteSpace(close))
                .Select(close => Convert.ToDouble(close, CultureInfo.InvariantCulture)).ToList();
        }
    }
}
