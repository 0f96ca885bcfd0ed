/*
 * Reacts to a mediator calculation message by running either an intraday or a positional level
 * calculation. For native data, it then copies the positional results into bindable string
 * properties and locates the last traded price among them. Each tracked property setter also
 * parses its value into _refTrackDic, so Assign4Display fills that dictionary with 48 levels in a
 * fixed order: indices 0–23 for the three growth cycles and 24–47 for the three decay cycles,
 * eight per cycle (an entry plus seven targets). trackRefPrice reads those levels by position to
 * set Trend, Cycle, a green border on the matched cycle and a " between x and y" Message. The call
 * order is fixed: a fresh dictionary, then Assign4Display, then trackRefPrice.
 */
using MCX.Global;
using MCX.Views;
using MediatorLib;
using MVVMBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace MCX.ViewModels
{
    public class LoadViewModel : ViewModelBase
    {
        /// <summary>
        /// Price levels keyed by property name; every positional lookup in this class relies on
        /// Keys and Values enumerating in the order entries were added, with nothing ever removed.
        /// </summary>
        Dictionary<string, double> _refTrackDic;
        bool _doCalculation = false;
        /// <summary>
        /// Looked up once, when the view model is constructed: the first open window that is a
        /// PrismAppShell, or null if there is none. Test reads this window's days-to-hold text box
        /// and intraday radio button on every non-intraday message, so the shell must already be
        /// open when this view model is built.
        /// </summary>
        PrismAppShell mainWindow = System.Windows.Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is PrismAppShell) as PrismAppShell;
        /// <summary>
        /// Set from each message and possibly forced on by the shell's controls; Test and
        /// Assign4Display use it to choose between the intraday and positional results.
        /// </summary>
        bool IsIntraday = false;

        public LoadViewModel()
        {
            // Registration lets the MediatorMessageSink method below receive "Message1" broadcasts
            // carrying SomeData.
            Mediator.Register(this);
        }

        /// <summary>
        /// Handles a calculation request. Messages with IsOptions or IsOptionWeekly set are ignored entirely.
        /// </summary>
        [MediatorMessageSink("Message1", ParameterType = typeof(SomeData))]
        private void Test(SomeData data)
        {
            if (data.IsOptions == false && data.IsOptionWeekly == false)
            {
                // Taken from the message first; the branch below may still switch it on.
                IsIntraday = data.IsIntraday;
                tableHeading = "Calculating....";

                if (IsIntraday)
                {
                    CalculateIntraday();
                }
                else
                {
                    // A non-intraday message is still treated as intraday when the days-to-hold
                    // box reads exactly "1" and the intraday radio button is checked. IsChecked is
                    // a nullable bool, so the == true comparison treats an undetermined state as
                    // unchecked. Example: text "1" with the radio checked runs CalculateIntraday
                    // instead of CalculatePositional.
                    if ((mainWindow.txtBxDaysToHold.Text == "1") && (mainWindow.rbIntraday.IsChecked == true))
                    {
                        // Recording the switch makes the native check below skip level tracking,
                        // which only the positional results feed.
                        IsIntraday = true;
                        CalculateIntraday();
                    }
                    else
                    {
                        CalculatePositional();
                    }
                }

                // Runs before any tracking, so the only border that can be green afterwards is the
                // one trackRefPrice sets for the current price.
                ResetBorderColor();

                // The "Calculating...." heading is emptied once the calculation call has returned.
                tableHeading = "";

                // When IsNative is false, the calculation still runs but Assign4Display is never
                // called, so the bound level properties keep their previous values.
                if (GlobalCls.Instance.IsNative)
                {
                    // Only the positional calculation computes levels here; the intraday one needs
                    // the full version.
                    if (!IsIntraday && !string.IsNullOrEmpty(positional.UCycle1BEntry))
                    {
                        // A new dictionary is needed on every pass: each tracked setter calls Add,
                        // so refilling the previous dictionary would throw on the first duplicate
                        // key.
                        _refTrackDic = new Dictionary<string, double>();
                        Assign4Display();
                        // Must follow Assign4Display, since trackRefPrice reads positions 0
                        // through 47 and throws if the dictionary holds fewer entries.
                        trackRefPrice();
                    }
                }
            }
        }

        /// <summary>
        /// Classifies the last traded price against the 48 tracked levels. It sets Trend and Cycle,
        /// turns the matched cycle's border green and writes the pair of neighbouring levels into
        /// Message. It finishes by setting the non-cycle flag when no span matched.
        /// </summary>
        void trackRefPrice()
        {
            // Stored in the field so findReferencePrice compares against the same price. Trend is
            // cleared first, so a price that matches no span ends in the non-cycle branch at the
            // bottom.
            refPrice = GlobalCls.Instance.LTP;
            Trend = "";

            // Growth Cycles
            if (refPrice <= (_refTrackDic[_refTrackDic.Keys.ToList()[23]]) && refPrice >= (_refTrackDic[_refTrackDic.Keys.ToList()[0]]))
            {
                Is1stLineEnabled = true; Trend = "Growth";

                // The nearest level is searched across all 48 entries, not just the growth ones.
                // OrderBy is stable, so on a tie the level added first wins. If the nearest level
                // is a decay level, its index lies outside every growth range and
                // findReferencePrice leaves Message as it was.
                var bestMatch = _refTrackDic.OrderBy(e => Math.Abs((e.Value) - refPrice)).FirstOrDefault();
                // IndexOf returns the first position holding that value, so two levels with equal
                // values both resolve to the earlier index.
                var bestMatchIndex = _refTrackDic.Values.ToList().IndexOf(bestMatch.Value);
                // Cycles are tried lowest first with inclusive bounds, so a price on a level
                // shared by two ranges is credited to the earlier cycle. Example: a price exactly
                // at index 15, which bounds both the second and the third range, is reported as
                // "Cycle 2, ".
                Cycle = CheckBetweenCycle(refPrice, 7, 0, "Cycle 1, ");
                // A failed check sets Cycle blank, so the next cycle is checked.
                if (string.IsNullOrWhiteSpace(Cycle))
                {
                    Cycle = CheckBetweenCycle(refPrice, 15, 8, "Cycle 2, ");
                    if (string.IsNullOrWhiteSpace(Cycle))
                    {
                        // If this check also fails, no border is set and Message is left alone,
                        // yet Trend stays "Growth". That happens, for instance, for a price lying
                        // between one cycle's last target and the next cycle's entry.
                        Cycle = CheckBetweenCycle(refPrice, 23, 15, "Cycle 3, ");
                        if (string.IsNullOrWhiteSpace(Cycle) == false)
                        {
                            // Only the matched cycle turns green; Test has already reset all six
                            // borders to transparent.
                            UC3border = (Brush)new BrushConverter().ConvertFromString("Green");
                            // Limits the pair search to indices 15–23, the same range that
                            // CheckBetweenCycle just tested.
                            findReferencePrice(bestMatch.Value, bestMatchIndex, 15, 23);


                        }
                    }
                    else
                    {
                        UC2border = (Brush)new BrushConverter().ConvertFromString("Green");
                        findReferencePrice(bestMatch.Value, bestMatchIndex, 8, 15);

                    }
                }
                else
                {
                    UC1border = (Brush)new BrushConverter().ConvertFromString("Green");
                    findReferencePrice(bestMatch.Value, bestMatchIndex, 0, 7);
                }
            }

            // Decay Cycles
            if (refPrice <= (_refTrackDic[_refTrackDic.Keys.ToList()[24]]) && refPrice >= (_refTrackDic[_refTrackDic.Keys.ToList()[47]]))
            {
                Is1stLineEnabled = true; Trend = "Decay";

                var bestMatch = _refTrackDic.OrderBy(e => Math.Abs((e.Value) - refPrice)).FirstOrDefault();
                var bestMatchIndex = _refTrackDic.Values.ToList().IndexOf(bestMatch.Value);
                // Index 24 is passed first because it holds the higher value; CheckBetweenCycle
                // always expects the upper level first and the lower level second.
                Cycle = CheckBetweenCycle(refPrice, 24, 31, "Cycle 1, ");
                if (string.IsNullOrWhiteSpace(Cycle))
                {
                    Cycle = CheckBetweenCycle(refPrice, 32, 39, "Cycle 2, ");
                    if (string.IsNullOrWhiteSpace(Cycle))
                    {
                        Cycle = CheckBetweenCycle(refPrice, 40, 47, "Cycle 3, ");
                        if (string.IsNullOrWhiteSpace(Cycle) == false)
                        {
                            DC3border = (Brush)new BrushConverter().ConvertFromString("Green");

                            // Decay levels fall as the index rises, so a nearest level at or
                            // below the price pairs with the one just before it, and one above
                            // the price with the one just after it. The bounds are strict, so a
                            // nearest level at the cycle's entry or last target leaves Message
                            // unchanged.
                            if (bestMatchIndex > 40 && bestMatchIndex < 47)
                            {

                                var consecutiveNo = bestMatch.Value <= refPrice ? bestMatchIndex - 1 : bestMatchIndex + 1;
                                paintBoth(bestMatchIndex, consecutiveNo);

                            }
                        }
                    }
                    else
                    {
                        DC2border = (Brush)new BrushConverter().ConvertFromString("Green");

                        // The pairing rule is the same as in the third cycle's branch; only
                        // nearest indices 33 to 38 qualify here.
                        if (bestMatchIndex > 32 && bestMatchIndex < 39)
                        {

                            var consecutiveNo = bestMatch.Value <= refPrice ? bestMatchIndex - 1 : bestMatchIndex + 1;
                            paintBoth(bestMatchIndex, consecutiveNo);

                        }
                    }
                }
                else
                {
                    DC1border = (Brush)new BrushConverter().ConvertFromString("Green");

                    // Example: with levels 100, 95 and 90 at indices 24–26 and a price of 93, the
                    // nearest level is 95 at index 25 (distance 2 versus 3). Since 95 is above 93,
                    // index 26 is paired with it, and Message becomes " between 90 and 95".
                    if (bestMatchIndex > 24 && bestMatchIndex < 31)
                    {

                        var consecutiveNo = bestMatch.Value <= refPrice ? bestMatchIndex - 1 : bestMatchIndex + 1;
                        paintBoth(bestMatchIndex, consecutiveNo);

                    }

                }
            }

            // No span matched, so the price lies outside both the growth and decay spans. The view
            // flags it as a non-cycle price and disables the first line. Message keeps whatever it
            // last showed, because its setter ignores blank values.
            if (string.IsNullOrWhiteSpace(Trend))
            {
                IsNonCycleRefPrice = true;
                Is1stLineEnabled = false;
            }
            else
            {
                IsNonCycleRefPrice = false;
            }
        }

        /// <summary>
        /// Picks two adjacent growth levels around the price, allowing a nearest index only within
        /// from..to, and assumes levels rise with index. Example: with levels 100, 105 and 110 at
        /// indices 0–2 and a price of 107, the nearest level is 105 at index 1 (distance 2 versus
        /// 3). Since 105 ≤ 107, indices 1 and 2 are painted, giving " between 105 and 110". A
        /// nearest index outside from..to changes nothing.
        /// </summary>
        void findReferencePrice(double bestMatchValue, int bestMatchIndex, int from, int to)
        {
            // At the cycle's entry the pair is always the entry and the next level, whichever side
            // of the entry the price is on.
            if (bestMatchIndex == from)
            {
                paintBoth(from, from + 1);
            }
            else if (bestMatchIndex > from && bestMatchIndex <= to)
            {
                // A nearest level at or below the price pairs with the next higher index, and one
                // above the price pairs with the previous index. When the nearest index equals to,
                // the pair reaches index to + 1, which is the next cycle's entry or, for index 23,
                // the first decay entry.
                if ((bestMatchValue <= refPrice))
                {

                    paintBoth(bestMatchIndex, bestMatchIndex + 1);

                }
                else
                {

                    paintBoth(bestMatchIndex, bestMatchIndex - 1);
                }
            }
        }

        /// <summary>
        /// Reads two levels by position and writes them into Message lowest first, so the text is
        /// the same whichever order the indices arrive in. Both indices must lie within 0..47, or
        /// ToList()[i] throws.
        /// </summary>
        void paintBoth(int bestMatchIndex1, int bestMatchIndex2)
        {
            var msgstring = string.Empty;

            var val1 = _refTrackDic[_refTrackDic.Keys.ToList()[bestMatchIndex1]];
            var val2 = _refTrackDic[_refTrackDic.Keys.ToList()[bestMatchIndex2]];

            // Example: values 110 and 105 swap the placeholders, so Format yields " between 105
            // and 110".
            if (val1 > val2)
            {
                msgstring = " between {1} and {0}";
            }
            else
            {
                msgstring = " between {0} and {1}";
            }

            // The leading space is part of the text. An identical string raises no change
            // notification, because the Message setter skips equal values.
            Message = string.Format(msgstring, val1, val2);
        }

        /// <summary>
        /// Returns the label when the price lies between the level at index2 and the level at
        /// index1, both ends inclusive, and an empty string otherwise. Callers test the result with
        /// IsNullOrWhiteSpace, so every label passed in must be non-blank. The refPrice parameter
        /// hides the field with the same name.
        /// </summary>
        string CheckBetweenCycle(double refPrice, int index1, int index2, string checkingCycleName)
        {
            // index1 must hold the higher value; with the indices swapped, the test passes only
            // when both levels are equal to the price.
            if (refPrice <= (_refTrackDic[_refTrackDic.Keys.ToList()[index1]]) && refPrice >= (_refTrackDic[_refTrackDic.Keys.ToList()[index2]]))
            {
                return checkingCycleName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces positional with a new instance built from the current GlobalCls values,
        /// including HoldingDays, and computes it. Its UCycle and DCycle properties are then read
        /// by Test and Assign4Display.
        /// </summary>
        void CalculatePositional()
        {
            positional = new oneSDPositionalCls(GlobalCls.Instance.Instrument,
                                                GlobalCls.Instance.Script,
                                                GlobalCls.Instance.Expiry,
                                                GlobalCls.Instance.AllLTP,
                                                GlobalCls.Instance.HIGH,
                                                GlobalCls.Instance.LOW,
                                                GlobalCls.Instance.LTP,
                                                GlobalCls.Instance.OPEN,
                                                GlobalCls.Instance.PRECLOSE,
                                                GlobalCls.Instance.HoldingDays
                                                );

            positional.Calculate();
        }

        /// <summary>
        /// Works like CalculatePositional for intraday, but takes no holding-days argument and
        /// computes through IntradayCalculation rather than Calculate.
        /// </summary>
        void CalculateIntraday()
        {
            intraday = new oneSDIntradayCls(GlobalCls.Instance.Instrument,
                                                GlobalCls.Instance.Script,
                                                GlobalCls.Instance.Expiry,
                                                GlobalCls.Instance.AllLTP,
                                                GlobalCls.Instance.HIGH,
                                                GlobalCls.Instance.LOW,
                                                GlobalCls.Instance.LTP,
                                                GlobalCls.Instance.OPEN,
                                                GlobalCls.Instance.PRECLOSE
                                                );
            intraday.IntradayCalculation();
        }

        /// <summary>
        /// Copies each level string into its bindable property, taking intraday or positional
        /// values according to IsIntraday. The order matters: each tracked setter appends to
        /// _refTrackDic, so this sequence defines the indices 0–47 that trackRefPrice relies on.
        /// Test calls it only when IsIntraday is false, so the positional values are the ones read
        /// there.
        /// </summary>
        void Assign4Display()
        {

            // Repeats the IsNative test made in Test; nothing is assigned when it is false.
            if (GlobalCls.Instance.IsNative)
            {

                // Index 0. Tracked setters use double.Parse, which throws on a null or non-numeric
                // string and follows the current culture's number format.
                UpCycle_1_BuyEntry = IsIntraday ? intraday.UCycle1BEntry : positional.UCycle1BEntry;
                UpCycle_1_Target1 = IsIntraday ? intraday.UCycle1Target1 : positional.UCycle1Target1;
                UpCycle_1_Target2 = IsIntraday ? intraday.UCycle1Target2 : positional.UCycle1Target2;
                UpCycle_1_Target3 = IsIntraday ? intraday.UCycle1Target3 : positional.UCycle1Target3;
                UpCycle_1_Target4 = IsIntraday ? intraday.UCycle1Target4 : positional.UCycle1Target4;
                UpCycle_1_Target5 = IsIntraday ? intraday.UCycle1Target5 : positional.UCycle1Target5;
                UpCycle_1_Target6 = IsIntraday ? intraday.UCycle1Target6 : positional.UCycle1Target6;
                UpCycle_1_Target7 = IsIntraday ? intraday.UCycle1Target7 : positional.UCycle1Target7;
                // Cluster values are for display only; their setters add nothing to _refTrackDic,
                // so they take no index and shift none.
                UpCycle_1_Growth_Clusture = IsIntraday ? intraday.UCycle1GClusture : positional.UCycle1GClusture;

                //UC2
                UpCycle_2_BuyEntry = IsIntraday ? intraday.UCycle2BEntry : positional.UCycle2BEntry;
                // Together with the entry just above, the second growth cycle fills indices 8 to
                // 15.
                UpCycle_2_Target1 = IsIntraday ? intraday.UCycle2Target1 : positional.UCycle2Target1;
                UpCycle_2_Target2 = IsIntraday ? intraday.UCycle2Target2 : positional.UCycle2Target2;
                UpCycle_2_Target3 = IsIntraday ? intraday.UCycle2Target3 : positional.UCycle2Target3;
                UpCycle_2_Target4 = IsIntraday ? intraday.UCycle2Target4 : positional.UCycle2Target4;
                UpCycle_2_Target5 = IsIntraday ? intraday.UCycle2Target5 : positional.UCycle2Target5;
                UpCycle_2_Target6 = IsIntraday ? intraday.UCycle2Target6 : positional.UCycle2Target6;
                UpCycle_2_Target7 = IsIntraday ? intraday.UCycle2Target7 : positional.UCycle2Target7;
                UpCycle_2_Growth_Clusture = IsIntraday ? intraday.UCycle2GClusture : positional.UCycle2GClusture;

                //UC3
                UpCycle_3_BuyEntry = IsIntraday ? intraday.UCycle3BEntry : positional.UCycle3BEntry;
                // The third growth cycle fills indices 16 to 23, ending the growth span.
                UpCycle_3_Target1 = IsIntraday ? intraday.UCycle3Target1 : positional.UCycle3Target1;
                UpCycle_3_Target2 = IsIntraday ? intraday.UCycle3Target2 : positional.UCycle3Target2;
                UpCycle_3_Target3 = IsIntraday ? intraday.UCycle3Target3 : positional.UCycle3Target3;
                UpCycle_3_Target4 = IsIntraday ? intraday.UCycle3Target4 : positional.UCycle3Target4;
                UpCycle_3_Target5 = IsIntraday ? intraday.UCycle3Target5 : positional.UCycle3Target5;
                UpCycle_3_Target6 = IsIntraday ? intraday.UCycle3Target6 : positional.UCycle3Target6;
                UpCycle_3_Target7 = IsIntraday ? intraday.UCycle3Target7 : positional.UCycle3Target7;
                UpCycle_3_Growth_Clusture = IsIntraday ? intraday.UCycle3GClusture : positional.UCycle3GClusture;

                //DC1
                DownCycle_1_SellEntry = IsIntraday ? intraday.DCycle1BEntry : positional.DCycle1BEntry;
                // The first decay cycle, starting with the sell entry above, fills indices 24 to
                // 31; the sell entries come from the DCycle BEntry properties.
                DownCycle_1_Target1 = IsIntraday ? intraday.DCycle1Target1 : positional.DCycle1Target1;
                DownCycle_1_Target2 = IsIntraday ? intraday.DCycle1Target2 : positional.DCycle1Target2;
                DownCycle_1_Target3 = IsIntraday ? intraday.DCycle1Target3 : positional.DCycle1Target3;
                DownCycle_1_Target4 = IsIntraday ? intraday.DCycle1Target4 : positional.DCycle1Target4;
                DownCycle_1_Target5 = IsIntraday ? intraday.DCycle1Target5 : positional.DCycle1Target5;
                DownCycle_1_Target6 = IsIntraday ? intraday.DCycle1Target6 : positional.DCycle1Target6;
                DownCycle_1_Target7 = IsIntraday ? intraday.DCycle1Target7 : positional.DCycle1Target7;
                DownCycle_1_Decay_Clusture = IsIntraday ? intraday.DCycle1DClusture : positional.DCycle1DClusture;

                //DC2
                DownCycle_2_SellEntry = IsIntraday ? intraday.DCycle2BEntry : positional.DCycle2BEntry;
                // The second decay cycle fills indices 32 to 39.
                DownCycle_2_Target1 = IsIntraday ? intraday.DCycle2Target1 : positional.DCycle2Target1;
                DownCycle_2_Target2 = IsIntraday ? intraday.DCycle2Target2 : positional.DCycle2Target2;
                DownCycle_2_Target3 = IsIntraday ? intraday.DCycle2Target3 : positional.DCycle2Target3;
                DownCycle_2_Target4 = IsIntraday ? intraday.DCycle2Target4 : positional.DCycle2Target4;
                DownCycle_2_Target5 = IsIntraday ? intraday.DCycle2Target5 : positional.DCycle2Target5;
                DownCycle_2_Target6 = IsIntraday ? intraday.DCycle2Target6 : positional.DCycle2Target6;
                DownCycle_2_Target7 = IsIntraday ? intraday.DCycle2Target7 : positional.DCycle2Target7;
                DownCycle_2_Decay_Clusture = IsIntraday ? intraday.DCycle2DClusture : positional.DCycle2DClusture;

                //DC3
                DownCycle_3_SellEntry = IsIntraday ? intraday.DCycle3BEntry : positional.DCycle3BEntry;
                // The third decay cycle fills indices 40 to 47, the last tracked positions.
                DownCycle_3_Target1 = IsIntraday ? intraday.DCycle3Target1 : positional.DCycle3Target1;
                DownCycle_3_Target2 = IsIntraday ? intraday.DCycle3Target2 : positional.DCycle3Target2;
                DownCycle_3_Target3 = IsIntraday ? intraday.DCycle3Target3 : positional.DCycle3Target3;
                DownCycle_3_Target4 = IsIntraday ? intraday.DCycle3Target4 : positional.DCycle3Target4;
                DownCycle_3_Target5 = IsIntraday ? intraday.DCycle3Target5 : positional.DCycle3Target5;
                DownCycle_3_Target6 = IsIntraday ? intraday.DCycle3Target6 : positional.DCycle3Target6;
                DownCycle_3_Target7 = IsIntraday ? intraday.DCycle3Target7 : positional.DCycle3Target7;
                DownCycle_3_Decay_Clusture = IsIntraday ? intraday.DCycle3DClusture : positional.DCycle3DClusture;

            }
        }

        #region 1x2

        /// <summary>
        /// After trackRefPrice this holds "Growth", "Decay" or an empty string; empty means the
        /// price fell outside both spans.
        /// </summary>
        private string _Trend = string.Empty;
        public string Trend
        {
            get
            {
                return this._Trend;
            }
            set
            {
                this._Trend = value;
                this.OnPropertyChanged("Trend");
            }
        }

        /// <summary>
        /// Holds the matched label, such as "Cycle 2, " with its trailing comma and space, or an
        /// empty string when no cycle range matched.
        /// </summary>
        private string _Cycle = string.Empty;
        public string Cycle
        {
            get
            {
                return this._Cycle;
            }
            set
            {
                this._Cycle = value;
                this.OnPropertyChanged("Cycle");
            }
        }

        /// <summary>
        /// Turned on whenever the price falls in a growth or decay span and off when it falls in
        /// neither.
        /// </summary>
        private bool _Is1stLineEnabled = false;
        public bool Is1stLineEnabled
        {
            get
            {
                return this._Is1stLineEnabled;
            }
            set
            {
                this._Is1stLineEnabled = value;
                this.OnPropertyChanged("Is1stLineEnabled");
            }
        }

        string tableHeadingText = "{0} 1SD {1} Trend";
        string _tableHeading = string.Empty;
        /// <summary>
        /// Shows "Calculating...." while Test runs the calculation and is emptied afterwards.
        /// </summary>
        public string tableHeading
        {
            get
            {
                return this._tableHeading;
            }
            set
            {
                this._tableHeading = value;
                this.OnPropertyChanged("tableHeading");
            }
        }

        /// <summary>
        /// Last traded price used by the latest tracking pass; findReferencePrice reads it for its
        /// above-or-below test.
        /// </summary>
        double refPrice = 0;

        private string _message;
        /// <summary>
        /// Holds text of the form " between x and y", written only by paintBoth.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                // Blank values are dropped, so Message can't be cleared through this setter and
                // keeps its last pair when a later pass finds none.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Assigning an equal value raises no PropertyChanged.
                    if (_message != value)
                    {
                        _message = value;
                        OnPropertyChanged("Message");
                    }
                }
            }
        }

        /// <summary>
        /// Bound brush with a red starting value.
        /// </summary>
        private System.Windows.Media.Brush _brushobj = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("Red");
        public System.Windows.Media.Brush BrushObj
        {
            get
            {
                return this._brushobj;
            }
            set
            {
                this._brushobj = value;
                this.OnPropertyChanged("BrushObj");
            }
        }

        private bool _IsNonCycleRefPrice;
        /// <summary>
        /// True after trackRefPrice when the price lay in neither the growth nor the decay span.
        /// </summary>
        public bool IsNonCycleRefPrice
        {
            get
            {
                return this._IsNonCycleRefPrice;
            }
            set
            {
                this._IsNonCycleRefPrice = value;
                this.OnPropertyChanged("IsNonCycleRefPrice");
            }
        }

        #endregion 1x2

        /// <summary>
        /// Sets all six cycle borders back to transparent; Test calls it before tracking so that
        /// only the border of the cycle matched by the current price turns green.
        /// </summary>
        void ResetBorderColor()
        {
            UC1border = (Brush)new BrushConverter().ConvertFromString("Transparent");
            UC2border = (Brush)new BrushConverter().ConvertFromString("Transparent");
            UC3border = (Brush)new BrushConverter().ConvertFromString("Transparent");
            DC1border = (Brush)new BrushConverter().ConvertFromString("Transparent");
            DC2border = (Brush)new BrushConverter().ConvertFromString("Transparent");
            DC3border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        }

        /// <summary>
        /// Border brushes for the three growth (UC) and three decay (DC) cycles. Each starts
        /// transparent, and only the matched cycle's brush is set to green.
        /// </summary>
        private System.Windows.Media.Brush _UC1border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        public System.Windows.Media.Brush UC1border
        {
            get
            {
                return this._UC1border;
            }
            set
            {
                this._UC1border = value;
                this.OnPropertyChanged("UC1border");
            }
        }

        private System.Windows.Media.Brush _UC2border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        public System.Windows.Media.Brush UC2border
        {
            get
            {
                return this._UC2border;
            }
            set
            {
                this._UC2border = value;
                this.OnPropertyChanged("UC2border");
            }
        }

        private System.Windows.Media.Brush _UC3border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        public System.Windows.Media.Brush UC3border
        {
            get
            {
                return this._UC3border;
            }
            set
            {
                this._UC3border = value;
                this.OnPropertyChanged("UC3border");
            }
        }

        private System.Windows.Media.Brush _DC1border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        public System.Windows.Media.Brush DC1border
        {
            get
            {
                return this._DC1border;
            }
            set
            {
                this._DC1border = value;
                this.OnPropertyChanged("DC1border");
            }
        }

        private System.Windows.Media.Brush _DC2border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        public System.Windows.Media.Brush DC2border
        {
            get
            {
                return this._DC2border;
            }
            set
            {
                this._DC2border = value;
                this.OnPropertyChanged("DC2border");
            }
        }

        private System.Windows.Media.Brush _DC3border = (Brush)new BrushConverter().ConvertFromString("Transparent");
        public System.Windows.Media.Brush DC3border
        {
            get
            {
                return this._DC3border;
            }
            set
            {
                this._DC3border = value;
                this.OnPropertyChanged("DC3border");
            }
        }

        #region binding props

        private string _UpCycle_1_BuyEntry;
        /// <summary>
        /// Every tracked level setter follows one pattern: store, notify, then Add the parsed value
        /// under the property's own name. Each setter requires _refTrackDic to be non-null and not
        /// yet to hold that key, so it can be set once per dictionary; a second assignment throws.
        /// </summary>
        public string UpCycle_1_BuyEntry { get { return this._UpCycle_1_BuyEntry; } set { this._UpCycle_1_BuyEntry = value; this.OnPropertyChanged("UpCycle_1_BuyEntry"); _refTrackDic.Add("UpCycle_1_BuyEntry", double.Parse(_UpCycle_1_BuyEntry)); } }

        private string _UpCycle_1_Target1;
        public string UpCycle_1_Target1 { get { return this._UpCycle_1_Target1; } set { this._UpCycle_1_Target1 = value; this.OnPropertyChanged("UpCycle_1_Target1"); _refTrackDic.Add("UpCycle_1_Target1", double.Parse(_UpCycle_1_Target1)); } }

        private string _UpCycle_1_Target2;
        public string UpCycle_1_Target2 { get { return this._UpCycle_1_Target2; } set { this._UpCycle_1_Target2 = value; this.OnPropertyChanged("UpCycle_1_Target2"); _refTrackDic.Add("UpCycle_1_Target2", double.Parse(_UpCycle_1_Target2)); } }

        private string _UpCycle_1_Target3;
        public string UpCycle_1_Target3 { get { return this._UpCycle_1_Target3; } set { this._UpCycle_1_Target3 = value; this.OnPropertyChanged("UpCycle_1_Target3"); _refTrackDic.Add("UpCycle_1_Target3", double.Parse(_UpCycle_1_Target3)); } }

        private string _UpCycle_1_Target4;
        public string UpCycle_1_Target4 { get { return this._UpCycle_1_Target4; } set { this._UpCycle_1_Target4 = value; this.OnPropertyChanged("UpCycle_1_Target4"); _refTrackDic.Add("UpCycle_1_Target4", double.Parse(_UpCycle_1_Target4)); } }

        private string _UpCycle_1_Target5;
        public string UpCycle_1_Target5 { get { return this._UpCycle_1_Target5; } set { this._UpCycle_1_Target5 = value; this.OnPropertyChanged("UpCycle_1_Target5"); _refTrackDic.Add("UpCycle_1_Target5", double.Parse(_UpCycle_1_Target5)); } }

        private string _UpCycle_1_Target6;
        public string UpCycle_1_Target6 { get { return this._UpCycle_1_Target6; } set { this._UpCycle_1_Target6 = value; this.OnPropertyChanged("UpCycle_1_Target6"); _refTrackDic.Add("UpCycle_1_Target6", double.Parse(_UpCycle_1_Target6)); } }

        private string _UpCycle_1_Target7;
        public string UpCycle_1_Target7 { get { return this._UpCycle_1_Target7; } set { this._UpCycle_1_Target7 = value; this.OnPropertyChanged("UpCycle_1_Target7"); _refTrackDic.Add("UpCycle_1_Target7", double.Parse(_UpCycle_1_Target7)); } }

        private string _UpCycle_1_Growth_Clusture;
        public string UpCycle_1_Growth_Clusture { get { return this._UpCycle_1_Growth_Clusture; } set { this._UpCycle_1_Growth_Clusture = value; this.OnPropertyChanged("UpCycle_1_Growth_Clusture"); } }

        private string _UpCycle_2_BuyEntry;
        /// <summary>
        /// Index 8, the first level of the second growth cycle.
        /// </summary>
        public string UpCycle_2_BuyEntry { get { return this._UpCycle_2_BuyEntry; } set { this._UpCycle_2_BuyEntry = value; this.OnPropertyChanged("UpCycle_2_BuyEntry"); _refTrackDic.Add("UpCycle_2_BuyEntry", double.Parse(_UpCycle_2_BuyEntry)); } }

        private string _UpCycle_2_Target1;
        public string UpCycle_2_Target1 { get { return this._UpCycle_2_Target1; } set { this._UpCycle_2_Target1 = value; this.OnPropertyChanged("UpCycle_2_Target1"); _refTrackDic.Add("UpCycle_2_Target1", double.Parse(_UpCycle_2_Target1)); } }

        private string _UpCycle_2_Target2;
        public string UpCycle_2_Target2 { get { return this._UpCycle_2_Target2; } set { this._UpCycle_2_Target2 = value; this.OnPropertyChanged("UpCycle_2_Target2"); _refTrackDic.Add("UpCycle_2_Target2", double.Parse(_UpCycle_2_Target2)); } }

        private string _UpCycle_2_Target3;
        public string UpCycle_2_Target3 { get { return this._UpCycle_2_Target3; } set { this._UpCycle_2_Target3 = value; this.OnPropertyChanged("UpCycle_2_Target3"); _refTrackDic.Add("UpCycle_2_Target3", double.Parse(_UpCycle_2_Target3)); } }

        private string _UpCycle_2_Target4;
        public string UpCycle_2_Target4 { get { return this._UpCycle_2_Target4; } set { this._UpCycle_2_Target4 = value; this.OnPropertyChanged("UpCycle_2_Target4"); _refTrackDic.Add("UpCycle_2_Target4", double.Parse(_UpCycle_2_Target4)); } }

        private string _UpCycle_2_Target5;
        public string UpCycle_2_Target5 { get { return this._UpCycle_2_Target5; } set { this._UpCycle_2_Target5 = value; this.OnPropertyChanged("UpCycle_2_Target5"); _refTrackDic.Add("UpCycle_2_Target5", double.Parse(_UpCycle_2_Target5)); } }

        private string _UpCycle_2_Target6;
        public string UpCycle_2_Target6 { get { return this._UpCycle_2_Target6; } set { this._UpCycle_2_Target6 = value; this.OnPropertyChanged("UpCycle_2_Target6"); _refTrackDic.Add("UpCycle_2_Target6", double.Parse(_UpCycle_2_Target6)); } }

        private string _UpCycle_2_Target7;
        public string UpCycle_2_Target7 { get { return this._UpCycle_2_Target7; } set { this._UpCycle_2_Target7 = value; this.OnPropertyChanged("UpCycle_2_Target7"); _refTrackDic.Add("UpCycle_2_Target7", double.Parse(_UpCycle_2_Target7)); } }

        private string _UpCycle_2_Growth_Clusture;
        public string UpCycle_2_Growth_Clusture { get { return this._UpCycle_2_Growth_Clusture; } set { this._UpCycle_2_Growth_Clusture = value; this.OnPropertyChanged("UpCycle_2_Growth_Clusture"); } }

        private string _UpCycle_3_BuyEntry;
        public string UpCycle_3_BuyEntry { get { return this._UpCycle_3_BuyEntry; } set { this._UpCycle_3_BuyEntry = value; this.OnPropertyChanged("UpCycle_3_BuyEntry"); _refTrackDic.Add("UpCycle_3_BuyEntry", double.Parse(_UpCycle_3_BuyEntry)); } }

        private string _UpCycle_3_Target1;
        public string UpCycle_3_Target1 { get { return this._UpCycle_3_Target1; } set { this._UpCycle_3_Target1 = value; this.OnPropertyChanged("UpCycle_3_Target1"); _refTrackDic.Add("UpCycle_3_Target1", double.Parse(_UpCycle_3_Target1)); } }

        private string _UpCycle_3_Target2;
        public string UpCycle_3_Target2 { get { return this._UpCycle_3_Target2; } set { this._UpCycle_3_Target2 = value; this.OnPropertyChanged("UpCycle_3_Target2"); _refTrackDic.Add("UpCycle_3_Target2", double.Parse(_UpCycle_3_Target2)); } }

        private string _UpCycle_3_Target3;
        public string UpCycle_3_Target3 { get { return this._UpCycle_3_Target3; } set { this._UpCycle_3_Target3 = value; this.OnPropertyChanged("UpCycle_3_Target3"); _refTrackDic.Add("UpCycle_3_Target3", double.Parse(_UpCycle_3_Target3)); } }

        private string _UpCycle_3_Target4;
        public string UpCycle_3_Target4 { get { return this._UpCycle_3_Target4; } set { this._UpCycle_3_Target4 = value; this.OnPropertyChanged("UpCycle_3_Target4"); _refTrackDic.Add("UpCycle_3_Target4", double.Parse(_UpCycle_3_Target4)); } }

        private string _UpCycle_3_Target5;
        public string UpCycle_3_Target5 { get { return this._UpCycle_3_Target5; } set { this._UpCycle_3_Target5 = value; this.OnPropertyChanged("UpCycle_3_Target5"); _refTrackDic.Add("UpCycle_3_Target5", double.Parse(_UpCycle_3_Target5)); } }

        private string _UpCycle_3_Target6;
        public string UpCycle_3_Target6 { get { return this._UpCycle_3_Target6; } set { this._UpCycle_3_Target6 = value; this.OnPropertyChanged("UpCycle_3_Target6"); _refTrackDic.Add("UpCycle_3_Target6", double.Parse(_UpCycle_3_Target6)); } }

        private string _UpCycle_3_Target7;
        public string UpCycle_3_Target7 { get { return this._UpCycle_3_Target7; } set { this._UpCycle_3_Target7 = value; this.OnPropertyChanged("UpCycle_3_Target7"); _refTrackDic.Add("UpCycle_3_Target7", double.Parse(_UpCycle_3_Target7)); } }

        private string _UpCycle_3_Growth_Clusture;
        public string UpCycle_3_Growth_Clusture { get { return this._UpCycle_3_Growth_Clusture; } set { this._UpCycle_3_Growth_Clusture = value; this.OnPropertyChanged("UpCycle_3_Growth_Clusture"); } }

        private string _DownCycle_1_SellEntry;
        /// <summary>
        /// Index 24, the top of the decay span tested in trackRefPrice.
        /// </summary>
        public string DownCycle_1_SellEntry { get { return this._DownCycle_1_SellEntry; } set { this._DownCycle_1_SellEntry = value; this.OnPropertyChanged("DownCycle_1_SellEntry"); _refTrackDic.Add("DownCycle_1_SellEntry", double.Parse(_DownCycle_1_SellEntry)); } }

        private string _DownCycle_1_Target1;
        public string DownCycle_1_Target1 { get { return this._DownCycle_1_Target1; } set { this._DownCycle_1_Target1 = value; this.OnPropertyChanged("DownCycle_1_Target1"); _refTrackDic.Add("DownCycle_1_Target1", double.Parse(_DownCycle_1_Target1)); } }

        private string _DownCycle_1_Target2;
        public string DownCycle_1_Target2 { get { return this._DownCycle_1_Target2; } set { this._DownCycle_1_Target2 = value; this.OnPropertyChanged("DownCycle_1_Target2"); _refTrackDic.Add("DownCycle_1_Target2", double.Parse(_DownCycle_1_Target2)); } }

        private string _DownCycle_1_Target3;
        public string DownCycle_1_Target3 { get { return this._DownCycle_1_Target3; } set { this._DownCycle_1_Target3 = value; this.OnPropertyChanged("DownCycle_1_Target3"); _refTrackDic.Add("DownCycle_1_Target3", double.Parse(_DownCycle_1_Target3)); } }

        private string _DownCycle_1_Target4;
        public string DownCycle_1_Target4 { get { return this._DownCycle_1_Target4; } set { this._DownCycle_1_Target4 = value; this.OnPropertyChanged("DownCycle_1_Target4"); _refTrackDic.Add("DownCycle_1_Target4", double.Parse(_DownCycle_1_Target4)); } }

        private string _DownCycle_1_Target5;
        public string DownCycle_1_Target5 { get { return this._DownCycle_1_Target5; } set { this._DownCycle_1_Target5 = value; this.OnPropertyChanged("DownCycle_1_Target5"); _refTrackDic.Add("DownCycle_1_Target5", double.Parse(_DownCycle_1_Target5)); } }

        private string _DownCycle_1_Target6;
        public string DownCycle_1_Target6 { get { return this._DownCycle_1_Target6; } set { this._DownCycle_1_Target6 = value; this.OnPropertyChanged("DownCycle_1_Target6"); _refTrackDic.Add("DownCycle_1_Target6", double.Parse(_DownCycle_1_Target6)); } }

        private string _DownCycle_1_Target7;
        public string DownCycle_1_Target7 { get { return this._DownCycle_1_Target7; } set { this._DownCycle_1_Target7 = value; this.OnPropertyChanged("DownCycle_1_Target7"); _refTrackDic.Add("DownCycle_1_Target7", double.Parse(_DownCycle_1_Target7)); } }

        private string _DownCycle_1_Decay_Clusture;
        public string DownCycle_1_Decay_Clusture { get { return this._DownCycle_1_Decay_Clusture; } set { this._DownCycle_1_Decay_Clusture = value; this.OnPropertyChanged("DownCycle_1_Decay_Clusture"); } }

        private string _DownCycle_2_SellEntry;
        public string DownCycle_2_SellEntry { get { return this._DownCycle_2_SellEntry; } set { this._DownCycle_2_SellEntry = value; this.OnPropertyChanged("DownCycle_2_SellEntry"); _refTrackDic.Add("DownCycle_2_SellEntry", double.Parse(_DownCycle_2_SellEntry)); } }

        private string _DownCycle_2_Target1;
        public string DownCycle_2_Target1 { get { return this._DownCycle_2_Target1; } set { this._DownCycle_2_Target1 = value; this.OnPropertyChanged("DownCycle_2_Target1"); _refTrackDic.Add("DownCycle_2_Target1", double.Parse(_DownCycle_2_Target1)); } }

        private string _DownCycle_2_Target2;
        public string DownCycle_2_Target2 { get { return this._DownCycle_2_Target2; } set { this._DownCycle_2_Target2 = value; this.OnPropertyChanged("DownCycle_2_Target2"); _refTrackDic.Add("DownCycle_2_Target2", double.Parse(_DownCycle_2_Target2)); } }

        private string _DownCycle_2_Target3;
        public string DownCycle_2_Target3 { get { return this._DownCycle_2_Target3; } set { this._DownCycle_2_Target3 = value; this.OnPropertyChanged("DownCycle_2_Target3"); _refTrackDic.Add("DownCycle_2_Target3", double.Parse(_DownCycle_2_Target3)); } }

        private string _DownCycle_2_Target4;
        public string DownCycle_2_Target4 { get { return this._DownCycle_2_Target4; } set { this._DownCycle_2_Target4 = value; this.OnPropertyChanged("DownCycle_2_Target4"); _refTrackDic.Add("DownCycle_2_Target4", double.Parse(_DownCycle_2_Target4)); } }

        private string _DownCycle_2_Target5;
        public string DownCycle_2_Target5 { get { return this._DownCycle_2_Target5; } set { this._DownCycle_2_Target5 = value; this.OnPropertyChanged("DownCycle_2_Target5"); _refTrackDic.Add("DownCycle_2_Target5", double.Parse(_DownCycle_2_Target5)); } }

        private string _DownCycle_2_Target6;
        public string DownCycle_2_Target6 { get { return this._DownCycle_2_Target6; } set { this._DownCycle_2_Target6 = value; this.OnPropertyChanged("DownCycle_2_Target6"); _refTrackDic.Add("DownCycle_2_Target6", double.Parse(_DownCycle_2_Target6)); } }

        private string _DownCycle_2_Target7;
        public string DownCycle_2_Target7 { get { return this._DownCycle_2_Target7; } set { this._DownCycle_2_Target7 = value; this.OnPropertyChanged("DownCycle_2_Target7"); _refTrackDic.Add("DownCycle_2_Target7", double.Parse(_DownCycle_2_Target7)); } }

        private string _DownCycle_2_Decay_Clusture;
        public string DownCycle_2_Decay_Clusture { get { return this._DownCycle_2_Decay_Clusture; } set { this._DownCycle_2_Decay_Clusture = value; this.OnPropertyChanged("DownCycle_2_Decay_Clusture"); } }

        private string _DownCycle_3_SellEntry;
        public string DownCycle_3_SellEntry { get { return this._DownCycle_3_SellEntry; } set { this._DownCycle_3_SellEntry = value; this.OnPropertyChanged("DownCycle_3_SellEntry"); _refTrackDic.Add("DownCycle_3_SellEntry", double.Parse(_DownCycle_3_SellEntry)); } }

        private string _DownCycle_3_Target1;
        public string DownCycle_3_Target1 { get { return this._DownCycle_3_Target1; } set { this._DownCycle_3_Target1 = value; this.OnPropertyChanged("DownCycle_3_Target1"); _refTrackDic.Add("DownCycle_3_Target1", double.Parse(_DownCycle_3_Target1)); } }

        private string _DownCycle_3_Target2;
        public string DownCycle_3_Target2 { get { return this._DownCycle_3_Target2; } set { this._DownCycle_3_Target2 = value; this.OnPropertyChanged("DownCycle_3_Target2"); _refTrackDic.Add("DownCycle_3_Target2", double.Parse(_DownCycle_3_Target2)); } }

        private string _DownCycle_3_Target3;
        public string DownCycle_3_Target3 { get { return this._DownCycle_3_Target3; } set { this._DownCycle_3_Target3 = value; this.OnPropertyChanged("DownCycle_3_Target3"); _refTrackDic.Add("DownCycle_3_Target3", double.Parse(_DownCycle_3_Target3)); } }

        private string _DownCycle_3_Target4;
        public string DownCycle_3_Target4 { get { return this._DownCycle_3_Target4; } set { this._DownCycle_3_Target4 = value; this.OnPropertyChanged("DownCycle_3_Target4"); _refTrackDic.Add("DownCycle_3_Target4", double.Parse(_DownCycle_3_Target4)); } }

        private string _DownCycle_3_Target5;
        public string DownCycle_3_Target5 { get { return this._DownCycle_3_Target5; } set { this._DownCycle_3_Target5 = value; this.OnPropertyChanged("DownCycle_3_Target5"); _refTrackDic.Add("DownCycle_3_Target5", double.Parse(_DownCycle_3_Target5)); } }

        private string _DownCycle_3_Target6;
        public string DownCycle_3_Target6 { get { return this._DownCycle_3_Target6; } set { this._DownCycle_3_Target6 = value; this.OnPropertyChanged("DownCycle_3_Target6"); _refTrackDic.Add("DownCycle_3_Target6", double.Parse(_DownCycle_3_Target6)); } }

        private string _DownCycle_3_Target7;
        /// <summary>
        /// Index 47, the last tracked level and the bottom of the decay span; trackRefPrice reads
        /// up to this position.
        /// </summary>
        public string DownCycle_3_Target7 { get { return this._DownCycle_3_Target7; } set { this._DownCycle_3_Target7 = value; this.OnPropertyChanged("DownCycle_3_Target7"); _refTrackDic.Add("DownCycle_3_Target7", double.Parse(_DownCycle_3_Target7)); } }

        private string _DownCycle_3_Decay_Clusture;
        public string DownCycle_3_Decay_Clusture { get { return this._DownCycle_3_Decay_Clusture; } set { this._DownCycle_3_Decay_Clusture = value; this.OnPropertyChanged("DownCycle_3_Decay_Clusture"); } }

        #endregion binding props

        /// <summary>
        /// Results of the latest calculation. Each message replaces one of these fields and leaves
        /// the other as it was, and Assign4Display reads whichever one IsIntraday selects.
        /// </summary>
        oneSDIntradayCls intraday;
        oneSDPositionalCls positional;
    }
}
