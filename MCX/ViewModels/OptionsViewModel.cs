/*
 * Computes option trading levels, model premiums and Greeks for the shell window's option panel,
 * and exposes them as change-notifying properties for binding. A mediator "Message1" reaches Test,
 * which checks that live prices, lobj and the option chain are loaded and then calls
 * CalculateOptionsIntraday. That method reads global market state and the shell's menu and
 * Call/Put controls. From them it derives IV, a one-day price range, a reference price and
 * buy/sell triggers, then calls CalculateTargets and CalculatePremium in that order, and the three
 * steps hand results to each other through instance fields. The static helpers near the end work
 * out a volatility, a range and buy/sell levels from any price list on their own.
 */
using MediatorLib;
using MVVMBase;
using siteDownLoadHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HelperAsm.Models;
using MCX.Global;
using MCX.HelperCls;

namespace MCX.ViewModels
{
    /// <summary>
    /// The view model keeps two layers of state. Private working fields (IV, priceRange, refPrice,
    /// the ladder prices) are overwritten in place by each run, and txtbx display properties
    /// receive rounded copies of them. The calculation reads menu IsChecked values and writes a
    /// Label's Content directly, so it must run on the thread that owns the shell window, as WPF
    /// requires for any access to its controls.
    /// </summary>
    public class OptionsViewModel : ViewModelBase
    {

        /// <summary>
        /// Looked up once, when the view model is built. If no PrismAppShell window is open at that
        /// moment this stays null, and every later menu or radio-button read below would throw.
        /// </summary>
        PrismAppShell PrismAppShellControls = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is PrismAppShell) as PrismAppShell;
        


        /// <summary>
        /// The field initializer that looks up the shell runs before this constructor body. The
        /// shell must therefore already be listed in Application.Current.Windows when the view
        /// model is created, not merely when the first message arrives.
        /// </summary>
        public OptionsViewModel()
        {
            // Registers this instance with the mediator so the "Message1" sink below receives
            // messages. Without it, Test is never called.
            Mediator.Register(this);
        }

        /// <summary>
        /// Entry point from the mediator. It only acts when the message flags options or weekly
        /// options, and only when live prices, lobj and the option chain are all loaded.
        /// </summary>
        [MediatorMessageSink("Message1", ParameterType = typeof(SomeData))]
        void Test(SomeData data)
        {
            // SomeData carries two separate flags. When both IsOptions and IsOptionWeekly are
            // true, the inner if takes the daily branch and never reaches the weekly else-if, so
            // such a message behaves exactly like a daily one.
            if (data.IsOptions || data.IsOptionWeekly)
            {
                // Only these three sources are checked before calculating. The expiry string, the
                // selected strike and its premium are not tested here. The strike and premium are
                // checked later in CalculatePremium, and GetDaysLeft4Expiry parses the expiry with
                // no guard.
                if (GlobalCls.Instance.AllLTP != null && GlobalCls.Instance.lobj != null && OptionGlobalCls.OptionChain != null)
                {
                    // Within this class, optionIntradayCalculated is set only by the non-native
                    // URL path in CalculatePremium. In native mode nothing here sets it, so the
                    // toggle never engages and every daily message recalculates.
                    if (data.IsOptions)
                    {
                        // For daily options this works as a toggle on
                        // GlobalCls.optionIntradayCalculated. CalculatePremium sets the flag to
                        // true after opening the option table, so the next daily message only
                        // clears it instead of recalculating. With the flag set, every second
                        // message is skipped.
                        if (!GlobalCls.optionIntradayCalculated)
                        {
                            CalculateOptionsIntraday();
                        }
                        else if (GlobalCls.optionIntradayCalculated)
                        {
                            GlobalCls.optionIntradayCalculated = false;
                        }
                    }

                    else if (data.IsOptionWeekly)
                    {
                        // Weekly messages always recalculate. The flag above does not gate them.
                        CalculateOptionsIntraday();
                    }
                }

                else
                {
                    // MessageBox.Show is modal, so Test does not return until the user dismisses
                    // the box. The second argument is the caption and carries the fixed "Data
                    // Error-60" tag.
                    MessageBox.Show("Historical/Live/Option Chain Data was not loaded.", "Data Error-60");
                }
            }
        }

        #region alternative code
        /// <summary>
        /// Recomputes IV, the daily price range, the reference price, buy and sell levels, targets
        /// and premiums. It uses whichever options menu is checked. If both are checked, daily
        /// takes precedence here.
        /// </summary>
        private void CalculateOptionsIntraday()
        {
            // A static flag, so it is reset for every instance on each run and set again only on
            // the weekly path.
            weeklyOption = false;

            // The menu state is read when this method runs, not when the message was raised.
            // Toggling a menu between the two changes which branch is taken.
            if (PrismAppShellControls.menuOptions.IsChecked)
            {
                // This repeats part of Test's check for the two sources this branch reads. lobj is
                // not tested again, and the day-count call below still parses the expiry with no
                // guard.
                if (OptionGlobalCls.OptionChain != null && GlobalCls.Instance.AllLTP!=null)
                {
                    // A non-positive day count sets DAYS_LEFT_TILL_EXPIRY to 0. CalculatePremium
                    // then shows the "No Time Value" message instead of pricing.
                    if (GetDaysLeft4Expiry() > 0)
                    {
                        // GetDaysLeft4Expiry parses the expiry a second time here. Both calls must
                        // agree, so the expiry string must not change in between.
                        this.DAYS_LEFT_TILL_EXPIRY = GetDaysLeft4Expiry();
                    }
                    else
                    {
                        // Zero is the value CalculatePremium tests for. With it, the IV solve, the
                        // range and the targets still run and are displayed, but no premium or
                        // Greek is recomputed.
                        this.DAYS_LEFT_TILL_EXPIRY = 0;
                    }

                    // Keeps only the last 10 closes. ToList builds a new list, so the Add further
                    // down never grows GlobalCls.Instance.AllLTP. With 10 or fewer entries,
                    // LTP_HISTORICAL keeps whatever it held from an earlier run, or stays null on
                    // the first run.
                    if(GlobalCls.Instance.AllLTP.Count > 10)
                    {
                        // AllLTP is assigned first and then replaced by the ToList result.
                        // LTP_HISTORICAL briefly refers to the shared global list, but the next
                        // statement swaps that reference for a private copy before anything is
                        // added to it.
                        LTP_HISTORICAL = GlobalCls.Instance.AllLTP;
                        // Worked case: 25 closes give Skip(Math.Max(0, 15)), which is Skip(15).
                        // That leaves the entries at indexes 15 to 24, in their original order, as
                        // the ten most recent closes.
                        LTP_HISTORICAL = LTP_HISTORICAL.Skip(Math.Max(0, LTP_HISTORICAL.Count() - 10)).ToList(); 
                    }

                    // LTP and OPEN are copied into locals once. refPrice_comparison therefore sees
                    // one consistent pair even if the global values are updated while this run is
                    // in progress.
                    double LTP = GlobalCls.Instance.LTP;
                    double OPEN = GlobalCls.Instance.OPEN;
                    // value is the history length before the append further down, so value - 1 is
                    // the newest stored close. An empty list gives index -1 and throws
                    // ArgumentOutOfRangeException. A null list throws NullReferenceException at
                    // Count().
                    int value = LTP_HISTORICAL.Count();
                    // The previous day's close is the last history entry. It is read before the
                    // current underlying price is appended at the Add below.
                    double preDayLTP = LTP_HISTORICAL[value - 1];

                    // _UserSelectedStrike keeps the untruncated double from OptionGlobalCls. Only
                    // the int copy below is passed to fMath and written into both URLs.
                    _UserSelectedStrike = OptionGlobalCls.Instance.selectedStrike;
                    // The cast truncates toward zero, e.g. 20050.7 becomes 20050. The integer
                    // strike is what every pricing call uses.
                    this.UserSelectedStrike = (int)_UserSelectedStrike;

                    // The market premium serves three roles: it is the input from which IV is
                    // solved, the value shown on the reference row, and the divisor of the
                    // reference omega in CalculatePremium.
                    this.UserSelectedStrikePremium = OptionGlobalCls.Instance.selectedStrikePremium;
                    this.FuturePrice = GlobalCls.Instance.LTP;
                    // IsChecked is a nullable bool, so both false and null select "Put" and only
                    // an explicit true selects "Call". The resulting string is passed unchanged to
                    // every fMath pricing and Greek call.
                    this.OT = PrismAppShellControls.rBtnCall.IsChecked == true ? "Call" : "Put";
                    // OptionType is the copy used in the URLs. OT is the one the pricing calls use
                    // and data2Store clears.
                    OptionType = OT;
                    // IV is solved from the market premium at the truncated strike, with
                    // UNDERLYINGVALUE as the underlying and the day count set just above. The
                    // solve runs even when the day count is 0; only CalculatePremium declines to
                    // price in that case.
                    this.IV = fMath.ImpliedVolatility(UserSelectedStrikePremium, DAYS_LEFT_TILL_EXPIRY, GlobalCls.Instance.UNDERLYINGVALUE, UserSelectedStrike, OT);
                    // underlyingPrice comes from UNDERLYINGVALUE, while refPrice_comparison
                    // receives GlobalCls.Instance.LTP. The two globals can differ, so the IV
                    // solve, the range and the appended history value use one price and the
                    // reference decision uses the other.
                    this.underlyingPrice = GlobalCls.Instance.UNDERLYINGVALUE;
                    // Annual IV scaled to one day with sqrt(365). Example: underlying 20000 and IV
                    // 0.15 give 20000 * 0.15 / 19.105 = 157.03.
                    this.priceRange = underlyingPrice * IV / Math.Sqrt(365);
                    // Only the daily mode shows the price range. The weekly path clears this
                    // label.
                    PrismAppShellControls.priceRange4display.Content = "Underlying PriceRange: " + Math.Round(priceRange,4).ToString();
    
                    // Picks the day's anchor from the open, the LTP or the previous close. See
                    // refPrice_comparison for the rule.
                    refPrice = refPrice_comparison(LTP, OPEN, preDayLTP, IV, priceRange);

                    // The buy and sell triggers sit 0.236 price ranges either side of the
                    // reference. With range 157.03 that is ±37.06 around refPrice.
                    buyPrice = refPrice + ConstantCls.baseRatioBEorSL * priceRange;
                    // With refPrice 20000 and priceRange 157.03, buyPrice is 20037.06 and
                    // sellPrice is 19962.94. ConstantCls.baseRatioBEorSL is read at each use, so
                    // both triggers and the bands in refPrice_comparison share one ratio.
                    sellPrice = refPrice - ConstantCls.baseRatioBEorSL * priceRange;
                    
                    
                    // Appending the underlying after refPrice is fixed matters for later reads.
                    // CalculatePremium reads [Count - 2] as the last historical close, and
                    // get_Volatility with anumber 2 leaves this appended value out.
                    LTP_HISTORICAL.Add(underlyingPrice);

                    // With 11 entries, num is 9. The returns come from ltp[0..9] only, so the
                    // appended underlying is excluded.
                    this.volatility = get_Volatility(LTP_HISTORICAL, 2);
                    // The daily standard deviation is annualised by sqrt(365) and shown as a
                    // percent. For example, 0.01 gives 19.11.
                    this.txtbxVolatility = Math.Round(volatility * Math.Sqrt(365) * 100, 2);

                    // Targets must be computed before premiums, because CalculatePremium prices at
                    // the Buy_/Sell_ strike fields set in CalculateTargets.
                    CalculateTargets();
                    // CalculatePremium runs even when DAYS_LEFT_TILL_EXPIRY is 0. In that case the
                    // targets set just before are already on screen, while the premiums and Greeks
                    // keep the values from the last run that priced successfully.
                    CalculatePremium();
                }
            }
            else if (PrismAppShellControls.menuOptionsWeekly.IsChecked)
            {
                // Set before the option-chain check, so the flag reads true even when the chain is
                // null and nothing is computed.
                weeklyOption = true;
                // Weekly mode needs only the option chain at this point, because it reads no price
                // history. Test's earlier check still requires AllLTP and lobj before either mode
                // can run.
                if (OptionGlobalCls.OptionChain != null)
                {
                    // This follows the daily branch's day-count rule: a positive result from
                    // GetDaysLeft4Expiry is stored, and anything else becomes 0.
                    if (GetDaysLeft4Expiry() > 0)
                    {
                        this.DAYS_LEFT_TILL_EXPIRY = GetDaysLeft4Expiry();
                    }
                    else
                    {
                        this.DAYS_LEFT_TILL_EXPIRY = 0;
                    }

                   
                    // Weekly mode reads the same selected strike and premium from OptionGlobalCls
                    // and truncates the strike the same way, so 20050.7 again becomes 20050.
                    _UserSelectedStrike = OptionGlobalCls.Instance.selectedStrike;
                    this.UserSelectedStrike = (int)_UserSelectedStrike;

                    this.UserSelectedStrikePremium = OptionGlobalCls.Instance.selectedStrikePremium;
                    // This branch sets OT but not OptionType. OptionType keeps the value from the
                    // last daily run, or stays null if no daily run has happened on this instance,
                    // and only the two URL builders read it.
                    this.OT = PrismAppShellControls.rBtnCall.IsChecked == true ? "Call" : "Put";
                   
                    // The weekly IV solve takes the same inputs as the daily one. For the same
                    // globals and day count, both modes get the same IV and range, and they differ
                    // in the anchor and in the thetaSpot deduction on premiums.
                    this.IV = fMath.ImpliedVolatility(UserSelectedStrikePremium, DAYS_LEFT_TILL_EXPIRY, GlobalCls.Instance.UNDERLYINGVALUE, UserSelectedStrike, OT);
                    this.underlyingPrice = GlobalCls.Instance.UNDERLYINGVALUE;
                    // This is the same one-day range as in daily mode. Weekly mode keeps it
                    // because the buy and sell triggers and the whole target ladder are spaced in
                    // units of this value.
                    this.priceRange = underlyingPrice * IV / Math.Sqrt(365);
                    // Clearing the label keeps a range shown by an earlier daily run from staying
                    // on screen next to weekly results. The range itself is still computed and
                    // used.
                    PrismAppShellControls.priceRange4display.Content = "";

                    // Weekly mode anchors on the current underlying. It uses no history, so
                    // LTP_HISTORICAL is neither needed nor updated here.
                    refPrice = underlyingPrice;

                    // With underlying 20000 and priceRange 157.03, the triggers are 20037.06 and
                    // 19962.94. Because refPrice equals the underlying here, the triggers are
                    // always symmetric around the current price.
                    buyPrice = refPrice + ConstantCls.baseRatioBEorSL * priceRange;
                    sellPrice = refPrice - ConstantCls.baseRatioBEorSL * priceRange;

                    // This branch makes no volatility estimate and no history update.
                    // txtbxVolatility and LTP_HISTORICAL therefore keep whatever the last daily
                    // run left in them.
                    CalculateTargets();
                    CalculatePremium();
                }


            }
            else
            {
                // Reached when neither options menu is checked. Each null test shows its own box,
                // so the user can get zero, one or two messages.
                string msg = "Not enough tradable strike present for calculation.";
                // Only a null OT shows this box. After data2Store, OT is an empty string rather
                // than null, so no box appears for it.
                if (OT == null)
                {
                    // In MessageBox.Show the first argument is the body and the second is the
                    // caption. The longer msg text therefore appears as the window title and the
                    // short text as the message.
                    MessageBox.Show("Data could not be downloaded", msg);
                }
                // LTP_HISTORICAL is null until a daily run has seen more than 10 entries in
                // AllLTP. On a fresh instance OT is also null, so this box appears together with
                // the one above.
                if (LTP_HISTORICAL == null)
                {
                    MessageBox.Show("Historical data not loaded", msg);
                }
            }
        }


        //Decision Making:
        double refPrice_comparison(double LTP, double openPrice, double preDayLTP, double IV, double priceRange)
        {
            // The rule has three outcomes. If the open gapped outside ±0.236 range of the previous
            // close, the open is used. If the LTP moved outside ±0.236 range of the open, the LTP
            // is used instead, because its check runs second and overwrites. Otherwise the
            // previous close is used.
            double refPrice = 0.0;
            // The gap band is centred on the previous close. With preDayLTP 20000 and priceRange
            // 157.03 it spans 19962.94 to 20037.06, and an open outside that interval counts as a
            // gap.
            double preDayBuy = preDayLTP + ConstantCls.baseRatioBEorSL * priceRange;
            double preDaySell = preDayLTP - ConstantCls.baseRatioBEorSL * priceRange;
            
            // Example: preDayLTP 100, range 10, giving a band of 97.64 to 102.36. An open of 103
            // yields 103, unless the LTP is outside 100.64 to 105.36, in which case the LTP is
            // returned.
            if ((openPrice > preDayBuy || openPrice < preDaySell) || (LTP > openPrice + ConstantCls.baseRatioBEorSL * priceRange || LTP < openPrice - ConstantCls.baseRatioBEorSL * priceRange))
            {
                if (openPrice > preDayBuy || openPrice < preDaySell)
                {
                    // Gap case: with the band above, an open of 20100 exceeds 20037.06 and becomes
                    // refPrice. It stays so unless the LTP test below also passes and overwrites
                    // it.
                    refPrice = openPrice;
                }
                // The LTP band is centred on the open, not on the previous close. With open 20100
                // and range 157.03 it spans 20062.94 to 20137.06, so an LTP of 20150 lies outside
                // and becomes refPrice.
                if (LTP > openPrice + ConstantCls.baseRatioBEorSL * priceRange || LTP < openPrice - ConstantCls.baseRatioBEorSL * priceRange)
                {
                    refPrice = LTP;
                }
            }
            else
            {
                // Quiet case: close 20000, open 20010 and LTP 20020 fall inside both bands,
                // 19962.94 to 20037.06 and then 19972.94 to 20047.06. The previous close of 20000
                // is kept.
                refPrice = preDayLTP;
            }

            // The outer condition is the OR of the two inner ones, so whenever it holds at least
            // one inner branch assigns refPrice, and the initial 0.0 is never returned. A NaN
            // priceRange makes every comparison false and returns the previous close.
            return refPrice;
        }
        
        #endregion

        /// <summary>
        /// The levels step outward cumulatively by 0.132, 0.250, 0.368, 0.536, 0.750 and 1.022
        /// ranges, 3.058 ranges in total. Example: buy 1000 and range 100 give 1013.2, 1038.2,
        /// 1075.0, 1128.6, 1203.6 and 1305.8. Sell mirrors this downward.
        /// </summary>
        private void CalculateTargets()
        {
            // The buy ladder starts at the trigger itself. Buy_underlyStrike equals buyPrice, and
            // each later level is built from the one before it.
            Buy_underlyStrike = buyPrice;
            Buy_Target1Strike = Buy_underlyStrike + 0.132 * priceRange;
            // Each step adds to the previous level, not to the trigger. With priceRange 157.03,
            // Target2 sits 0.382 ranges, or 59.99, above the trigger.
            Buy_Target2Strike = Buy_Target1Strike + 0.250 * priceRange;
            Buy_Target3Strike = Buy_Target2Strike + 0.368 * priceRange;
            Buy_Target4Strike = Buy_Target3Strike + 0.536 * priceRange;
            Buy_FinalTargetStrike = Buy_Target4Strike + 0.750 * priceRange;
            // With priceRange 157.03 the last buy level is 480.20 above the trigger. Each of these
            // assignments reads the level set by the one before it, so they must keep this order.
            Buy_ETargetStrike = Buy_FinalTargetStrike + 1.022 * priceRange;

            // The sell ladder uses the same increments downward from sellPrice. buyPrice and
            // sellPrice are symmetric about refPrice, so the two ladders mirror each other around
            // refPrice.
            Sell_underlyStrike = sellPrice;
            Sell_Target1Strike = Sell_underlyStrike - 0.132 * priceRange;
            Sell_Target2Strike = Sell_Target1Strike - 0.250 * priceRange;
            Sell_Target3Strike = Sell_Target2Strike - 0.368 * priceRange;
            Sell_Target4Strike = Sell_Target3Strike - 0.536 * priceRange;
            Sell_FinalTargetStrike = Sell_Target4Strike - 0.750 * priceRange;
            // With sellPrice 19962.94 and range 157.03, the outermost sell level is 480.20 lower,
            // at 19482.74.
            Sell_ETargetStrike = Sell_FinalTargetStrike - 1.022 * priceRange;

            // Both branches set identical display values. Only the menu check decides whether the
            // displayed values are updated at all.
            if (PrismAppShellControls.menuOptions.IsChecked)
            {
                // Rounding to 3 decimals affects only what is shown. CalculatePremium prices the
                // unrounded ladder fields, so a displayed level and the price actually used can
                // differ from the fourth decimal on.
                this.txtbxBuy_underlyStrike = Math.Round(Buy_underlyStrike, 3);
                this.txtbxBuy_Target1Strike = Math.Round(Buy_Target1Strike, 3);
                this.txtbxBuy_Target2Strike = Math.Round(Buy_Target2Strike, 3);
                this.txtbxBuy_Target3Strike = Math.Round(Buy_Target3Strike, 3);
                this.txtbxBuy_Target4Strike = Math.Round(Buy_Target4Strike, 3);
                this.txtbxBuy_FinalTargetStrike = Math.Round(Buy_FinalTargetStrike, 3);
                this.txtbxBuy_ETargetStrike = Math.Round(Buy_ETargetStrike, 3);
                // The reference price is written only to a buy-side property. There is no
                // sell-side counterpart, so one reference value serves both ladders.
                this.txtbxBuy_refTargetStrike = Math.Round(refPrice, 3);

                // Sell-side display values come from the unrounded sell fields and are rounded the
                // same way as the buy side.
                this.txtbxSell_underlyStrike = Math.Round(Sell_underlyStrike, 3);
                this.txtbxSell_Target1Strike = Math.Round(Sell_Target1Strike, 3);
                this.txtbxSell_Target2Strike = Math.Round(Sell_Target2Strike, 3);
                this.txtbxSell_Target3Strike = Math.Round(Sell_Target3Strike, 3);
                this.txtbxSell_Target4Strike = Math.Round(Sell_Target4Strike, 3);
                this.txtbxSell_FinalTargetStrike = Math.Round(Sell_FinalTargetStrike, 3);
                this.txtbxSell_ETargetStrike = Math.Round(Sell_ETargetStrike, 3);
            }
            else if (PrismAppShellControls.menuOptionsWeekly.IsChecked)
            {
                // In weekly mode the same fourteen ladder values and the reference are written, so
                // the same set of bound fields is filled in either mode.
                this.txtbxBuy_underlyStrike = Math.Round(Buy_underlyStrike, 3);
                this.txtbxBuy_Target1Strike = Math.Round(Buy_Target1Strike, 3);
                this.txtbxBuy_Target2Strike = Math.Round(Buy_Target2Strike, 3);
                this.txtbxBuy_Target3Strike = Math.Round(Buy_Target3Strike, 3);
                this.txtbxBuy_Target4Strike = Math.Round(Buy_Target4Strike, 3);
                this.txtbxBuy_FinalTargetStrike = Math.Round(Buy_FinalTargetStrike, 3);
                this.txtbxBuy_ETargetStrike = Math.Round(Buy_ETargetStrike, 3);
                this.txtbxBuy_refTargetStrike = Math.Round(refPrice, 3);

                this.txtbxSell_underlyStrike = Math.Round(Sell_underlyStrike, 3);
                this.txtbxSell_Target1Strike = Math.Round(Sell_Target1Strike, 3);
                this.txtbxSell_Target2Strike = Math.Round(Sell_Target2Strike, 3);
                this.txtbxSell_Target3Strike = Math.Round(Sell_Target3Strike, 3);
                this.txtbxSell_Target4Strike = Math.Round(Sell_Target4Strike, 3);
                this.txtbxSell_FinalTargetStrike = Math.Round(Sell_FinalTargetStrike, 3);
                this.txtbxSell_ETargetStrike = Math.Round(Sell_ETargetStrike, 3);
            }
        }


        /// <summary>
        /// Prices the option at the reference and at every buy and sell level, using the strike as
        /// fixed, the IV held constant and the level as the underlying price. It needs a positive
        /// selected strike, a positive premium and a positive day count.
        /// </summary>
        public void CalculatePremium()
        {
            // These guards read OptionGlobalCls directly rather than the copies
            // CalculateOptionsIntraday made, and a strike or premium of 0 or less stops all
            // pricing. When they fail, the method ends with no message and no display change.
            if (OptionGlobalCls.Instance.selectedStrike > 0 && OptionGlobalCls.Instance.selectedStrikePremium >0)
            {
                // DAYS_LEFT_TILL_EXPIRY is 0 only when GetDaysLeft4Expiry returned 0 or less. That
                // happens once the expiry is at least two full days in the past.
                if (DAYS_LEFT_TILL_EXPIRY > 0)
                {
                    // An intrinsic value above the market premium stops the run before any display
                    // value changes, so the previous numbers stay on screen.
                    if (OptionGlobalCls.Instance.intransic > UserSelectedStrikePremium)
                    {
                        // OptionGlobalCls.Instance.intransic is compared with the instance copy of
                        // the market premium. This path returns before the URL step, so
                        // optionIntradayCalculated is not set and the next daily message
                        // calculates again.
                        MessageBox.Show("INTRANSIC should not be greater than current option price","Intransic-147");
                        return;
                    }
                    
                    // IV is shown as a percent with 2 decimals, e.g. 0.15342 becomes 15.34.
                    decimal IVForDisplay = Math.Round(Convert.ToDecimal(IV * 100), 2);

                    // The daily block and the weekly block below are separate ifs, not if/else.
                    // Each runs only when its own menu item is checked.
                    if (PrismAppShellControls.menuOptions.IsChecked)
                    {
                        int value = LTP_HISTORICAL.Count();
                        // Reads the last historical close, the entry just before the underlying
                        // appended in CalculateOptionsIntraday. This throws if the list has fewer
                        // than 2 entries or is null.
                        pdLTP = LTP_HISTORICAL[value - 2];

                        // Non-native mode does not compute locally. It builds a URL and hands it
                        // to the shell.
                        if (!GlobalCls.Instance.IsNative)
                        {
                            // Perform OldNative Operations
                            try
                            {
                                // The three identifiers are copied into locals so the EQUITY case
                                // can blank the expiry without changing GlobalCls.
                                string temp_instrument = GlobalCls.Instance.Instrument;
                                string temp_script = GlobalCls.Instance.Script;
                                // string.Format renders the double arguments below with the
                                // current culture. The decimal separator in the URL therefore
                                // follows the machine's regional settings.
                                string temp_expiry = GlobalCls.Instance.Expiry;
                                // The == comparison is ordinal and case-sensitive, so only the
                                // exact text "EQUITY" drops the expiry.
                                if (temp_instrument == "EQUITY")
                                {
                                    // Equity instruments carry no expiry in the URL.
                                    temp_expiry = String.Empty;
                                }
                                // The arguments are positional and must stay in the order of the
                                // placeholders in ConstantCls.optionTableURL.
                                _optionURL = string.Format(ConstantCls.optionTableURL, temp_instrument, temp_script, temp_expiry, IV, volatility, refPrice, UserSelectedStrike, OptionType, UserSelectedStrikePremium, "0.10", DateTime.Now.ToShortDateString(), GlobalCls.Instance.LTP, priceRange, GlobalCls.Instance.UNDERLYINGVALUE);
                                // Process.Start opens the URL with the system's default handler.
                                System.Diagnostics.Process.Start(_optionURL);
                                // Set only after a successful start. An exception skips it, so the
                                // toggle in Test does not flip.
                                GlobalCls.optionIntradayCalculated = true;
                            }
                            catch (Exception ex)
                            {
                                // The catch covers both string.Format and Process.Start.
                                // string.Format throws FormatException if the template refers to
                                // an argument index beyond the 14 supplied. The exception is
                                // reduced to its message, and the run ends with nothing else
                                // changed.
                                MessageBox.Show(ex.Message, "Option table error");
                            }
                        }
                        else
                        {
                            // Every premium uses the same IV, strike and day count. Only the
                            // underlying level changes from line to line.
                            double Buy_underlyPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY, OT);
                            // Each premium call recomputes both d-values for its own level,
                            // because the underlying argument changes from level to level. Only
                            // IV, the strike, the day count and OT are shared between these lines.
                            double Buy_Target1Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target1Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target1Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target1Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Buy_Target2Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target2Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target2Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target2Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Buy_Target3Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target3Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target3Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target3Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Buy_Target4Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target4Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target4Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target4Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Buy_FinalTargetPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Buy_ETargetStrikePremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_ETargetStrike, DAYS_LEFT_TILL_EXPIRY, OT);

                            // The sell ladder is priced with the same OT as the buy ladder. Both
                            // sides describe the one option type chosen with rBtnCall, not a call
                            // on one side and a put on the other.
                            double Sell_underlyPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_underlyStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_underlyStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_underlyStrike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Sell_Target1Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target1Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target1Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target1Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Sell_Target2Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target2Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target2Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target2Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Sell_Target3Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target3Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target3Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target3Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Sell_Target4Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target4Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target4Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target4Strike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Sell_FinalTargetPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY, OT);
                            double Sell_ETargetStrikePremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_ETargetStrike, DAYS_LEFT_TILL_EXPIRY, OT);

                            // IVForDisplay is already rounded to 2 places, so the second
                            // Math.Round leaves it unchanged. ToString then formats the decimal
                            // with the current culture.
                            this.txtbxIV = Math.Round(IVForDisplay, 2).ToString();

                            //Calculations for Buy trigger
                            this.txtbxBuy_underlyPremium = Math.Round(Buy_underlyPremium, 3);
                            this.txtbxBuy_Target1Premium = Math.Round(Buy_Target1Premium, 3);
                            this.txtbxBuy_Target2Premium = Math.Round(Buy_Target2Premium, 3);
                            this.txtbxBuy_Target3Premium = Math.Round(Buy_Target3Premium, 3);
                            this.txtbxBuy_Target4Premium = Math.Round(Buy_Target4Premium, 3);
                            this.txtbxBuy_FinalTargetPremium = Math.Round(Buy_FinalTargetPremium, 3);
                            this.txtbxBuy_ETargetStrikePremium = Math.Round(Buy_ETargetStrikePremium, 3);
                            // The reference row shows the market premium the user entered, not a
                            // model value.
                            this.txtbxBuy_refTargetStrikePremium = Math.Round(UserSelectedStrikePremium, 3);

                            // Omega is price times delta divided by premium. Example: 20000 * 0.5
                            // / 200 = 50. A zero premium gives infinity or NaN in double
                            // arithmetic, not an exception.
                            double OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), OT);
                            // Divides by the market premium, matching the premium shown for the
                            // reference row.
                            this.txtbxBuy_refOmega = Math.Round(refPrice * OmegaDelta / (UserSelectedStrikePremium), 3);
                            // Delta is recomputed from a fresh get_dValueA with the same inputs
                            // that produced OmegaDelta. The delta shown therefore equals the one
                            // used in the omega above.
                            this.txtbxBuy_refDelta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            // gamma takes the first d-value, the level, the day count and IV. vega
                            // takes the same arguments without IV. theta, below, is the only Greek
                            // that also needs the second d-value, the strike and OT.
                            this.txtbxBuy_refGamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), refPrice, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_refVega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), refPrice, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_refTheta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            // OmegaDelta is reused as scratch for every row and is reassigned just
                            // before each omega. Each omega therefore pairs with the delta of its
                            // own level.
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            // The divisor is the model premium just computed for this level, not
                            // the market premium.
                            this.txtbxBuy_underlyOmega = Math.Round(Buy_underlyStrike * OmegaDelta / (Buy_underlyPremium), 3);
                            // Every Greek on this row is evaluated with the buy trigger as the
                            // underlying, the selected strike and the run's IV. The row thus
                            // describes the option with the price at the trigger and volatility
                            // unchanged.
                            this.txtbxBuy_underlyDelta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_underlyGamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_underlyVega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_underlyTheta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            // tempStrike holds the level being described, which is an underlying
                            // price. UserSelectedStrike remains the option strike in every call.
                            var tempStrike = Buy_Target1Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            // Example: level 20097.05, delta 0.55 and a model premium of 180 give
                            // an omega of 20097.05 × 0.55 / 180 = 61.408 after rounding.
                            this.txtbxBuy_Target1Omega = Math.Round(Buy_Target1Strike * OmegaDelta / (Buy_Target1Premium), 3);
                            this.txtbxBuy_Target1Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_Target1Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_Target1Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_Target1Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            // Target2 follows the same five-value pattern: omega from its own
                            // premium, then delta, gamma, vega and theta at that level.
                            tempStrike = Buy_Target2Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxBuy_Target2Omega = Math.Round(Buy_Target2Strike * OmegaDelta / (Buy_Target2Premium), 3);
                            this.txtbxBuy_Target2Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_Target2Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_Target2Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_Target2Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            var tempStrikeDouble = Convert.ToDouble(Buy_Target3Strike);
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxBuy_Target3Omega = Math.Round(Buy_Target3Strike * OmegaDelta / (Buy_Target3Premium), 3);
                            this.txtbxBuy_Target3Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_Target3Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_Target3Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_Target3Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Buy_Target4Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxBuy_Target4Omega = Math.Round(Buy_Target4Strike * OmegaDelta / (Buy_Target4Premium), 3);
                            this.txtbxBuy_Target4Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_Target4Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_Target4Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_Target4Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            // The Greek display names shift here. Buy_FinalTargetStrike fills the
                            // Target5 properties and Buy_ETargetStrike, next, fills Target6, while
                            // the premium properties keep the FinalTarget and ETargetStrike names.
                            tempStrike = Buy_FinalTargetStrike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxBuy_Target5Omega = Math.Round(Buy_FinalTargetStrike * OmegaDelta / (Buy_FinalTargetPremium), 3);
                            this.txtbxBuy_Target5Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_Target5Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_Target5Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_Target5Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Buy_ETargetStrike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxBuy_Target6Omega = Math.Round(Buy_ETargetStrike * OmegaDelta / (Buy_ETargetStrikePremium), 3);
                            this.txtbxBuy_Target6Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxBuy_Target6Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxBuy_Target6Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxBuy_Target6Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            //Calculations for Sell trigger
                            this.txtbxSell_underlyPremium = Math.Round(Sell_underlyPremium, 3);
                            // Sell premiums are pushed before any sell Greeks, as on the buy side:
                            // all premiums first, then each row's omega and Greeks from the
                            // trigger outward.
                            this.txtbxSell_Target1Premium = Math.Round(Sell_Target1Premium, 3);
                            this.txtbxSell_Target2Premium = Math.Round(Sell_Target2Premium, 3);
                            this.txtbxSell_Target3Premium = Math.Round(Sell_Target3Premium, 3);
                            this.txtbxSell_Target4Premium = Math.Round(Sell_Target4Premium, 3);
                            this.txtbxSell_FinalTargetPremium = Math.Round(Sell_FinalTargetPremium, 3);
                            this.txtbxSell_ETargetStrikePremium = Math.Round(Sell_ETargetStrikePremium, 3);

                            // Sell rows use tempStrike the same way, starting at the sell trigger
                            // and moving downward through the ladder.
                            tempStrike = Sell_underlyStrike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            // Omega divides by the sell-side model premium for this level. When
                            // that premium is close to zero, the omega becomes very large.
                            this.txtbxSell_underlyOmega = Math.Round(Sell_underlyStrike * OmegaDelta / (Sell_underlyPremium), 3);
                            this.txtbxSell_underlyDelta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_underlyGamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_underlyVega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_underlyTheta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Sell_Target1Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxSell_Target1Omega = Math.Round(Sell_Target1Strike * OmegaDelta / (Sell_Target1Premium), 3);
                            this.txtbxSell_Target1Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_Target1Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_Target1Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_Target1Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Sell_Target2Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxSell_Target2Omega = Math.Round(Sell_Target2Strike * OmegaDelta / (Sell_Target2Premium), 3);
                            this.txtbxSell_Target2Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_Target2Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_Target2Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_Target2Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Sell_Target3Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxSell_Target3Omega = Math.Round(Sell_Target3Strike * OmegaDelta / (Sell_Target3Premium), 3);
                            this.txtbxSell_Target3Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_Target3Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_Target3Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_Target3Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Sell_Target4Strike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxSell_Target4Omega = Math.Round(Sell_Target4Strike * OmegaDelta / (Sell_Target4Premium), 3);
                            this.txtbxSell_Target4Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_Target4Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_Target4Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_Target4Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Sell_FinalTargetStrike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            // As on the buy side, Sell_FinalTargetStrike fills the Target5 Greeks
                            // and Sell_ETargetStrike, next, fills the Target6 ones.
                            this.txtbxSell_Target5Omega = Math.Round(Sell_FinalTargetStrike * OmegaDelta / (Sell_FinalTargetPremium), 3);
                            this.txtbxSell_Target5Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_Target5Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_Target5Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_Target5Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                            tempStrike = Sell_ETargetStrike;
                            OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                            this.txtbxSell_Target6Omega = Math.Round(Sell_ETargetStrike * OmegaDelta / (Sell_ETargetStrikePremium), 3);
                            this.txtbxSell_Target6Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                            this.txtbxSell_Target6Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                            this.txtbxSell_Target6Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                            this.txtbxSell_Target6Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);
                        }
                    }

                    // Weekly premiums take fMath.thetaSpot off each model premium. The Greeks
                    // below still come from the unadjusted d-values.
                    if (PrismAppShellControls.menuOptionsWeekly.IsChecked)
                    {
                        // Each line subtracts whatever fMath.thetaSpot holds when it runs. A model
                        // premium smaller than that amount gives a negative weekly premium, which
                        // is rounded and displayed like any other.
                        double Buy_underlyPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Buy_Target1Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target1Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target1Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target1Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Buy_Target2Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target2Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target2Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target2Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Buy_Target3Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target3Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target3Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target3Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Buy_Target4Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_Target4Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_Target4Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_Target4Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Buy_FinalTargetPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Buy_ETargetStrikePremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Buy_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_ETargetStrike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;

                        // Sell-side weekly premiums take the same deduction, so both ladders are
                        // lowered by thetaSpot.
                        double Sell_underlyPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_underlyStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_underlyStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_underlyStrike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Sell_Target1Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target1Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target1Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target1Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Sell_Target2Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target2Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target2Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target2Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Sell_Target3Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target3Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target3Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target3Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Sell_Target4Premium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_Target4Strike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_Target4Strike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_Target4Strike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Sell_FinalTargetPremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_FinalTargetStrike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;
                        double Sell_ETargetStrikePremium = fMath.premium(fMath.get_dValueA(IV, UserSelectedStrike, Sell_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Sell_ETargetStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Sell_ETargetStrike, DAYS_LEFT_TILL_EXPIRY, OT) - fMath.thetaSpot;

                        // The IV display is set in both modes from the same rounded percent.
                        this.txtbxIV = Math.Round(IVForDisplay, 2).ToString();

                        //Calculations for Buy trigger
                        this.txtbxBuy_underlyPremium = Math.Round(Buy_underlyPremium, 3);
                        this.txtbxBuy_Target1Premium = Math.Round(Buy_Target1Premium, 3);
                        this.txtbxBuy_Target2Premium = Math.Round(Buy_Target2Premium, 3);
                        this.txtbxBuy_Target3Premium = Math.Round(Buy_Target3Premium, 3);
                        this.txtbxBuy_Target4Premium = Math.Round(Buy_Target4Premium, 3);
                        this.txtbxBuy_FinalTargetPremium = Math.Round(Buy_FinalTargetPremium, 3);
                        this.txtbxBuy_ETargetStrikePremium = Math.Round(Buy_ETargetStrikePremium, 3);
                        // The reference row still shows the user's market premium with no
                        // thetaSpot deduction. It is the only premium on screen in weekly mode
                        // without one.
                        this.txtbxBuy_refTargetStrikePremium = Math.Round(UserSelectedStrikePremium, 3);

                        // For weekly mode refPrice is the underlying itself, so this row describes
                        // the option at the current price.
                        double OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxBuy_refOmega = Math.Round(refPrice * OmegaDelta / (UserSelectedStrikePremium), 3);
                        this.txtbxBuy_refDelta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_refGamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), refPrice, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_refVega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), refPrice, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_refTheta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, refPrice, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        // Buy-side omegas divide by the premium after one thetaSpot deduction.
                        this.txtbxBuy_underlyOmega = Math.Round(Buy_underlyStrike * OmegaDelta / (Buy_underlyPremium), 3);
                        this.txtbxBuy_underlyDelta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_underlyGamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_underlyVega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_underlyTheta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, Buy_underlyStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        // From here the weekly Greek rows repeat the daily ones line for line.
                        // Only the omega divisors differ, because these premiums carry the
                        // deduction.
                        var tempStrike = Buy_Target1Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        // Example: level 20097.05, delta 0.55, a model premium of 185 and
                        // thetaSpot 5 give a divisor of 180 and an omega of 61.408. Daily mode
                        // would divide by 185 and show 59.748.
                        this.txtbxBuy_Target1Omega = Math.Round(Buy_Target1Strike * OmegaDelta / (Buy_Target1Premium), 3);
                        this.txtbxBuy_Target1Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_Target1Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_Target1Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_Target1Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Buy_Target2Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxBuy_Target2Omega = Math.Round(Buy_Target2Strike * OmegaDelta / (Buy_Target2Premium), 3);
                        this.txtbxBuy_Target2Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_Target2Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_Target2Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_Target2Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        var tempStrikeDouble = Convert.ToDouble(Buy_Target3Strike);
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxBuy_Target3Omega = Math.Round(Buy_Target3Strike * OmegaDelta / (Buy_Target3Premium), 3);
                        this.txtbxBuy_Target3Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_Target3Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_Target3Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_Target3Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrikeDouble, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Buy_Target4Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxBuy_Target4Omega = Math.Round(Buy_Target4Strike * OmegaDelta / (Buy_Target4Premium), 3);
                        this.txtbxBuy_Target4Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_Target4Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_Target4Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_Target4Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Buy_FinalTargetStrike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        // The name shift is the same as in daily mode: FinalTarget feeds the
                        // Target5 Greeks and ETarget the Target6 ones.
                        this.txtbxBuy_Target5Omega = Math.Round(Buy_FinalTargetStrike * OmegaDelta / (Buy_FinalTargetPremium), 3);
                        this.txtbxBuy_Target5Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_Target5Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_Target5Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_Target5Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Buy_ETargetStrike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxBuy_Target6Omega = Math.Round(Buy_ETargetStrike * OmegaDelta / (Buy_ETargetStrikePremium), 3);
                        this.txtbxBuy_Target6Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxBuy_Target6Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxBuy_Target6Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxBuy_Target6Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        //Calculations for Sell trigger
                        this.txtbxSell_underlyPremium = Math.Round(Sell_underlyPremium, 3);
                        // The weekly sell premiums assigned here are the deducted values computed
                        // above.
                        this.txtbxSell_Target1Premium = Math.Round(Sell_Target1Premium, 3);
                        this.txtbxSell_Target2Premium = Math.Round(Sell_Target2Premium, 3);
                        this.txtbxSell_Target3Premium = Math.Round(Sell_Target3Premium, 3);
                        this.txtbxSell_Target4Premium = Math.Round(Sell_Target4Premium, 3);
                        this.txtbxSell_FinalTargetPremium = Math.Round(Sell_FinalTargetPremium, 3);
                        this.txtbxSell_ETargetStrikePremium = Math.Round(Sell_ETargetStrikePremium, 3);

                        // Weekly sell Greeks start at the sell trigger, which in this mode is the
                        // current underlying minus the trigger offset.
                        tempStrike = Sell_underlyStrike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        // Sell-side weekly omegas likewise divide by the deducted premium of their
                        // own level.
                        this.txtbxSell_underlyOmega = Math.Round(Sell_underlyStrike * OmegaDelta / (Sell_underlyPremium), 3);
                        this.txtbxSell_underlyDelta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_underlyGamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_underlyVega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_underlyTheta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Sell_Target1Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxSell_Target1Omega = Math.Round(Sell_Target1Strike * OmegaDelta / (Sell_Target1Premium), 3);
                        this.txtbxSell_Target1Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_Target1Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_Target1Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_Target1Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Sell_Target2Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxSell_Target2Omega = Math.Round(Sell_Target2Strike * OmegaDelta / (Sell_Target2Premium), 3);
                        this.txtbxSell_Target2Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_Target2Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_Target2Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_Target2Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Sell_Target3Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxSell_Target3Omega = Math.Round(Sell_Target3Strike * OmegaDelta / (Sell_Target3Premium), 3);
                        this.txtbxSell_Target3Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_Target3Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_Target3Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_Target3Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Sell_Target4Strike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxSell_Target4Omega = Math.Round(Sell_Target4Strike * OmegaDelta / (Sell_Target4Premium), 3);
                        this.txtbxSell_Target4Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_Target4Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_Target4Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_Target4Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        tempStrike = Sell_FinalTargetStrike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxSell_Target5Omega = Math.Round(Sell_FinalTargetStrike * OmegaDelta / (Sell_FinalTargetPremium), 3);
                        this.txtbxSell_Target5Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_Target5Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_Target5Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_Target5Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);

                        // This is the outermost weekly sell level. After this row both modes have
                        // filled the same set of properties, and for the same inputs only the
                        // premiums and omegas differ between them.
                        tempStrike = Sell_ETargetStrike;
                        OmegaDelta = fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT);
                        this.txtbxSell_Target6Omega = Math.Round(Sell_ETargetStrike * OmegaDelta / (Sell_ETargetStrikePremium), 3);
                        this.txtbxSell_Target6Delta = Math.Round(fMath.delta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), OT), 3);
                        this.txtbxSell_Target6Gamma = Math.Round(fMath.gamma(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY, IV), 3);
                        this.txtbxSell_Target6Vega = Math.Round(fMath.vega(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), tempStrike, DAYS_LEFT_TILL_EXPIRY), 3);
                        this.txtbxSell_Target6Theta = Math.Round(fMath.theta(fMath.get_dValueA(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), fMath.get_dValueB(IV, UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY), UserSelectedStrike, tempStrike, DAYS_LEFT_TILL_EXPIRY, IV, OT), 3);
                    }
                }
                else
                {
                    // A zero or negative day count reaches here. No display value is updated.
                    MessageBox.Show("Calculation will be incorrect as no time value present", "No Time Value");
                }
            }
            else
            { }
        }


       
        /// <summary>
        /// Needs at least 3 prices. Volatility is scaled by 1.0125 and the range is measured from
        /// the second-to-last price. Example: vol 0.01 and price 1000 give range 10.125.
        /// </summary>
        public static double get_Buy(List<double> _ltp, double currentPrice)
        {
            // value is the list length. The last price, at value - 1, and the one before it, at
            // value - 2, decide the band test, while the volatility comes from the returns before
            // them.
            int value = _ltp.Count();
            double randNum = 0.0125;
            // With anumber 2 the newest return, from value - 2 to value - 1, is left out. The
            // first range therefore reflects only the history up to the previous price.
            double volatility = get_Volatility(_ltp, 2) + randNum * get_Volatility(_ltp, 2);
            // The range is a price amount: the scaled volatility times the previous price. It sets
            // both the band width and the final offset in the inside case.
            double priceRange = volatility * _ltp[value - 2];

            // Despite their names, minPrice is the upper band edge and maxPrice the lower one,
            // each 0.236 range from the previous price.
            double minPrice = _ltp[value - 2] + .236 * priceRange;
            // Example: a previous price of 1000 and a range of 10.125 give a band of 997.61 to
            // 1002.39.
            double maxPrice = _ltp[value - 2] - .236 * priceRange;

            // If the last price broke out of the band, the range is recomputed with the last
            // return included and centred on the last price. Otherwise the previous price is the
            // base. The level sits 0.25 range above the chosen base.
            if ((_ltp[value - 1] > minPrice || _ltp[value - 1] < maxPrice))
            {
                // In the breakout case anumber 1 brings the newest return into the estimate. The
                // jump that caused the breakout also widens the new range.
                volatility = get_Volatility(_ltp, 1) + randNum * get_Volatility(_ltp, 1);
                // The new range scales by the last price, so both the base and the offset move
                // with the breakout price.
                priceRange = volatility * _ltp[value - 1];
                // Example: a last price of 1005 and a recomputed range of 12 give 1005 + 3 = 1008.
                return _ltp[value - 1] + .250 * priceRange;
            }
            else
            {
                // Inside case: a previous price of 1000 and a range of 10.125 give 1000 + 2.531 =
                // 1002.531.
                return _ltp[value - 2] + .250 * priceRange;
            }
        }

        /// <summary>
        /// Mirror of get_Buy. It uses the same band and breakout rule and returns the level 0.25
        /// range below the chosen base.
        /// </summary>
        public static double get_Sell(List<double> _ltp, double currentPrice)
        {
            int value = _ltp.Count();
            double randNum = 0.0125;
            double volatility = get_Volatility(_ltp, 2) + randNum * get_Volatility(_ltp, 2);
            // The first range is computed exactly as in get_Buy, from the returns up to the
            // previous price.
            double priceRange = volatility * _ltp[value - 2];
            double minPrice = _ltp[value - 2] + .236 * priceRange;
            double maxPrice = _ltp[value - 2] - .236 * priceRange;

            // The band test is the same as get_Buy's. For the same list both methods choose the
            // same base and range, so their results sit symmetric about that base.
            if ((_ltp[value - 1] > minPrice || _ltp[value - 1] < maxPrice))
            {
                // Breakout case, as in get_Buy: the newest return is included and the range is
                // rescaled to the last price.
                volatility = get_Volatility(_ltp, 1) + randNum * get_Volatility(_ltp, 1);
                priceRange = volatility * _ltp[value - 1];

                // Example: a last price of 1005 and a range of 12 give 1005 - 3 = 1002.
                return _ltp[value - 1] - .250 * priceRange;
            }
            else
            {
                // Example: a previous price of 1000 and a range of 10.125 give 997.469.
                return _ltp[value - 2] - .250 * priceRange;
            }
        }


        /// <summary>
        /// Returns the population standard deviation of the first Count - anumber log returns. With
        /// anumber 1 all returns are used. With anumber 2 the latest return is left out. Example:
        /// prices 100, 101, 100 with anumber 1 give returns ±0.00995, mean 0 and a result of
        /// 0.00995.
        /// </summary>
        public static double get_Volatility(List<double> ltp, int anumber)
        {
            double logReturn = 0;
            double logReturnSqrt = 0.0;
            // uniqueSum collects the returns and uniqueLogReturnSum collects their squares.
            // Dividing each by num gives the two means that the final line combines.
            double uniqueSum = 0.0;
            double uniqueLogReturnSum = 0.0;

            // If num is 0 or less, the loop is skipped and 0/0 makes the result NaN. A zero price
            // makes Log return infinity or NaN.
            int num = ltp.Count() - anumber;
            // Every index read stays in range for anumber 1 or more, since i + 1 reaches at most
            // Count - anumber. With anumber 0 the last pass would read ltp[Count] and throw.
            for (int i = 0; i < num; i++)
            {
                logReturn = Math.Log(ltp[i + 1] / ltp[i]);
                logReturnSqrt = logReturn * logReturn;

                // The two running sums feed a one-pass variance. For prices 100, 101 and 100 they
                // end at 0 and about 0.000198.
                uniqueSum = uniqueSum + logReturn;
                uniqueLogReturnSum = uniqueLogReturnSum + logReturnSqrt;
            }
            // E[r²] - E[r]². Rounding can make this slightly negative for near-constant prices,
            // and Sqrt then returns NaN.
            return Math.Sqrt(((uniqueLogReturnSum) / num) - Math.Pow(((uniqueSum) / num), 2));
        }


        /// <summary>
        /// Same band and breakout rule as get_Buy, but it returns the range itself rather than a
        /// level.
        /// </summary>
        public static double get_FnOPriceRange(List<double> _ltp)
        {
            int value = _ltp.Count();
            double randNum = 0.0125;
            // The first range matches get_Buy's, including the 1.0125 scale and the exclusion of
            // the newest return.
            double volatility = get_Volatility(_ltp, 2) + randNum * get_Volatility(_ltp, 2);
            double priceRange = volatility * _ltp[value - 2];

            double minPrice = _ltp[value - 2] + .236 * priceRange;
            double maxPrice = _ltp[value - 2] - .236 * priceRange;

            // Using the 1000 / 10.125 example from get_Buy, a last price of 1001 stays inside
            // 997.61 to 1002.39 and 10.125 is returned unchanged.
            if ((_ltp[value - 1] > minPrice || _ltp[value - 1] < maxPrice))
            {
                // Breakout case: the last return joins the estimate, as in get_Buy and get_Sell.
                volatility = get_Volatility(_ltp, 1) + randNum * get_Volatility(_ltp, 1);
                // The breakout range scales by the last price rather than the previous one, the
                // same as get_Buy and get_Sell do in this case.
                priceRange = volatility * _ltp[value - 1];
            }

            return priceRange;
        }


        
        /// <summary>
        /// BeginInvoke followed at once by EndInvoke blocks the caller until StoreInDatabase
        /// finishes. Exceptions from it are rethrown here. Delegate BeginInvoke works only on .NET
        /// Framework.
        /// </summary>
        private void silentlyStore2DB()
        {
            // StoreInDatabase is wrapped in a Func<bool> so it can be started through the
            // delegate's asynchronous pattern.
            Func<bool> test = new Func<bool>(StoreInDatabase);
            // On .NET Framework, BeginInvoke queues StoreInDatabase on a thread-pool thread. The
            // download therefore runs off the calling thread even though the caller waits for it.
            IAsyncResult result = test.BeginInvoke(null, null);
            // EndInvoke returns StoreInDatabase's bool, which is discarded here.
            test.EndInvoke(result);
        }


        /// <summary>
        /// data2Store must run first, because it loads _userID for the URL. Note that it also
        /// clears OT.
        /// </summary>
        private bool StoreInDatabase()
        {
            data2Store();
            // This template takes 15 arguments with _userID first, and it orders IV, refPrice and
            // volatility differently from optionTableURL. The two templates cannot be swapped for
            // each other.
            string temp_instrument = GlobalCls.Instance.Instrument;
            string temp_script = GlobalCls.Instance.Script;
            string temp_expiry = GlobalCls.Instance.Expiry;
            if (temp_instrument == "EQUITY")
            {
                temp_expiry = String.Empty;
            }
            // Positional arguments must match the placeholder order in ConstantCls.optionURL.
            string _temp = string.Format(ConstantCls.optionURL, _userID, temp_instrument, temp_script, temp_expiry, IV, "1", UserSelectedStrike, OptionType, UserSelectedStrikePremium, refPrice, "0.10", volatility, GlobalCls.Instance.LTP, priceRange, GlobalCls.Instance.UNDERLYINGVALUE);

            // The stored value is the downloaded response. The method reports true whatever it
            // contains, and a download exception propagates to the caller.
            downloadSiteCls downloadSite = new downloadSiteCls(new Uri(_temp));
            string _saveToLocation = downloadSite.getSite();
            return true;
        }


        /// <summary>
        /// Clears OT to an empty string. Any pricing run after this without recomputing OT passes
        /// an empty option type to fMath.
        /// </summary>
        private void data2Store()
        {
            // _userID comes from CommanHelperCls.getUserID for ConstantCls.profilePATHTemp on
            // every call, so a changed profile is picked up at the next store.
            _userID = CommanHelperCls.getUserID(ConstantCls.profilePATHTemp);
            // date uses the local date and time uses the UTC clock, so near midnight the two can
            // name different days.
            date = DateTime.Today.ToShortDateString();
            time = DateTime.UtcNow.ToString();
            // strike and premium are string fields, separate from the numeric UserSelectedStrike
            // and UserSelectedStrikePremium that StoreInDatabase formats into its URL. Clearing
            // them does not change that URL.
            strike = String.Empty;
            OT = String.Empty;
            premium = String.Empty;
        }


        /// <summary>
        /// The setter raises PropertyChanged only when the value differs. Every property below
        /// follows the same pattern, so assigning an equal value does not refresh the view.
        /// </summary>
        public string txtbxIV
        {
            get { return _txtbxIV; }
            set
            {
                // Strings compare by value here, so an identical IV text raises no event.
                // Replacing a null with any string does notify.
                if (_txtbxIV != value)
                {
                    _txtbxIV = value;
                    OnPropertyChanged("txtbxIV");
                }
            }
        }

        /// <summary>
        /// The Target6 Greek properties hold values for the outermost level, which on the sell side
        /// is Sell_ETargetStrike. CalculatePremium writes them rounded to 3 decimals in either
        /// mode.
        /// </summary>
        public double txtbxSell_Target6Theta
        {
            get { return _txtbxSell_Target6Theta; }
            set
            {
                // The != test compares exact doubles, but values arrive rounded to 3 decimals. A
                // raw change smaller than about 0.0005 usually rounds to the same number and
                // raises no event.
                if (_txtbxSell_Target6Theta != value)
                {
                    _txtbxSell_Target6Theta = value;
                    OnPropertyChanged("txtbxSell_Target6Theta");
                }
            }
        }
        public double txtbxSell_Target6Vega
        {
            get { return _txtbxSell_Target6Vega; }
            set
            {
                if (_txtbxSell_Target6Vega != value)
                {
                    _txtbxSell_Target6Vega = value;
                    OnPropertyChanged("txtbxSell_Target6Vega");
                }
            }
        }
        public double txtbxSell_Target6Gamma
        {
            get { return _txtbxSell_Target6Gamma; }
            set
            {
                if (_txtbxSell_Target6Gamma != value)
                {
                    _txtbxSell_Target6Gamma = value;
                    OnPropertyChanged("txtbxSell_Target6Gamma");
                }
            }
        }
        public double txtbxSell_Target6Delta
        {
            get { return _txtbxSell_Target6Delta; }
            set
            {
                if (_txtbxSell_Target6Delta != value)
                {
                    _txtbxSell_Target6Delta = value;
                    OnPropertyChanged("txtbxSell_Target6Delta");
                }
            }
        }
        public double txtbxSell_Target6Omega
        {
            get { return _txtbxSell_Target6Omega; }
            set
            {
                if (_txtbxSell_Target6Omega != value)
                {
                    _txtbxSell_Target6Omega = value;
                    OnPropertyChanged("txtbxSell_Target6Omega");
                }
            }
        }

        /// <summary>
        /// The Target5 properties hold the Greeks of Sell_FinalTargetStrike.
        /// </summary>
        public double txtbxSell_Target5Theta
        {
            get { return _txtbxSell_Target5Theta; }
            set
            {
                if (_txtbxSell_Target5Theta != value)
                {
                    _txtbxSell_Target5Theta = value;
                    OnPropertyChanged("txtbxSell_Target5Theta");
                }
            }
        }
        public double txtbxSell_Target5Vega
        {
            get { return _txtbxSell_Target5Vega; }
            set
            {
                if (_txtbxSell_Target5Vega != value)
                {
                    _txtbxSell_Target5Vega = value;
                    OnPropertyChanged("txtbxSell_Target5Vega");
                }
            }
        }
        public double txtbxSell_Target5Gamma
        {
            get { return _txtbxSell_Target5Gamma; }
            set
            {
                if (_txtbxSell_Target5Gamma != value)
                {
                    _txtbxSell_Target5Gamma = value;
                    OnPropertyChanged("txtbxSell_Target5Gamma");
                }
            }
        }
        public double txtbxSell_Target5Delta
        {
            get { return _txtbxSell_Target5Delta; }
            set
            {
                if (_txtbxSell_Target5Delta != value)
                {
                    _txtbxSell_Target5Delta = value;
                    OnPropertyChanged("txtbxSell_Target5Delta");
                }
            }
        }
        public double txtbxSell_Target5Omega
        {
            get { return _txtbxSell_Target5Omega; }
            set
            {
                if (_txtbxSell_Target5Omega != value)
                {
                    _txtbxSell_Target5Omega = value;
                    OnPropertyChanged("txtbxSell_Target5Omega");
                }
            }
        }

        /// <summary>
        /// The Target4, 3, 2 and 1 properties below map one to one onto the sell ladder levels with
        /// the same number.
        /// </summary>
        public double txtbxSell_Target4Theta
        {
            get { return _txtbxSell_Target4Theta; }
            set
            {
                if (_txtbxSell_Target4Theta != value)
                {
                    _txtbxSell_Target4Theta = value;
                    OnPropertyChanged("txtbxSell_Target4Theta");
                }
            }
        }
        public double txtbxSell_Target4Vega
        {
            get { return _txtbxSell_Target4Vega; }
            set
            {
                if (_txtbxSell_Target4Vega != value)
                {
                    _txtbxSell_Target4Vega = value;
                    OnPropertyChanged("txtbxSell_Target4Vega");
                }
            }
        }
        public double txtbxSell_Target4Gamma
        {
            get { return _txtbxSell_Target4Gamma; }
            set
            {
                if (_txtbxSell_Target4Gamma != value)
                {
                    _txtbxSell_Target4Gamma = value;
                    OnPropertyChanged("txtbxSell_Target4Gamma");

                }
            }
        }
        public double txtbxSell_Target4Delta
        {
            get { return _txtbxSell_Target4Delta; }
            set
            {
                if (_txtbxSell_Target4Delta != value)
                {
                    _txtbxSell_Target4Delta = value;
                    OnPropertyChanged("txtbxSell_Target4Delta");

                }
            }
        }
        public double txtbxSell_Target4Omega
        {
            get { return _txtbxSell_Target4Omega; }
            set
            {
                if (_txtbxSell_Target4Omega != value)
                {
                    _txtbxSell_Target4Omega = value;
                    OnPropertyChanged("txtbxSell_Target4Omega");

                }
            }
        }

        public double txtbxSell_Target3Theta
        {
            get { return _txtbxSell_Target3Theta; }
            set
            {
                if (_txtbxSell_Target3Theta != value)
                {
                    _txtbxSell_Target3Theta = value;
                    OnPropertyChanged("txtbxSell_Target3Theta");

                }
            }
        }
        public double txtbxSell_Target3Vega
        {
            get { return _txtbxSell_Target3Vega; }
            set
            {
                if (_txtbxSell_Target3Vega != value)
                {
                    _txtbxSell_Target3Vega = value;
                    OnPropertyChanged("txtbxSell_Target3Vega");

                }
            }
        }
        public double txtbxSell_Target3Gamma
        {
            get { return _txtbxSell_Target3Gamma; }
            set
            {
                if (_txtbxSell_Target3Gamma != value)
                {
                    _txtbxSell_Target3Gamma = value;
                    OnPropertyChanged("txtbxSell_Target3Gamma");

                }
            }
        }
        public double txtbxSell_Target3Delta
        {
            get { return _txtbxSell_Target3Delta; }
            set
            {
                if (_txtbxSell_Target3Delta != value)
                {
                    _txtbxSell_Target3Delta = value;
                    OnPropertyChanged("txtbxSell_Target3Delta");

                }
            }
        }
        public double txtbxSell_Target3Omega
        {
            get { return _txtbxSell_Target3Omega; }
            set
            {
                if (_txtbxSell_Target3Omega != value)
                {
                    _txtbxSell_Target3Omega = value;
                    OnPropertyChanged("txtbxSell_Target3Omega");

                }
            }
        }

        public double txtbxSell_Target2Theta
        {
            get { return _txtbxSell_Target2Theta; }
            set
            {
                if (_txtbxSell_Target2Theta != value)
                {
                    _txtbxSell_Target2Theta = value;
                    OnPropertyChanged("txtbxSell_Target2Theta");

                }
            }
        }
        public double txtbxSell_Target2Vega
        {
            get { return _txtbxSell_Target2Vega; }
            set
            {
                if (_txtbxSell_Target2Vega != value)
                {
                    _txtbxSell_Target2Vega = value;
                    OnPropertyChanged("txtbxSell_Target2Vega");

                }
            }
        }
        public double txtbxSell_Target2Gamma
        {
            get { return _txtbxSell_Target2Gamma; }
            set
            {
                if (_txtbxSell_Target2Gamma != value)
                {
                    _txtbxSell_Target2Gamma = value;
                    OnPropertyChanged("txtbxSell_Target2Gamma");

                }
            }
        }
        public double txtbxSell_Target2Delta
        {
            get { return _txtbxSell_Target2Delta; }
            set
            {
                if (_txtbxSell_Target2Delta != value)
                {
                    _txtbxSell_Target2Delta = value;
                    OnPropertyChanged("txtbxSell_Target2Delta");

                }
            }
        }
        public double txtbxSell_Target2Omega
        {
            get { return _txtbxSell_Target2Omega; }
            set
            {
                if (_txtbxSell_Target2Omega != value)
                {
                    _txtbxSell_Target2Omega = value;
                    OnPropertyChanged("txtbxSell_Target2Omega");

                }
            }
        }

        public double txtbxSell_Target1Theta
        {
            get { return _txtbxSell_Target1Theta; }
            set
            {
                if (_txtbxSell_Target1Theta != value)
                {
                    _txtbxSell_Target1Theta = value;
                    OnPropertyChanged("txtbxSell_Target1Theta");

                }
            }
        }
        public double txtbxSell_Target1Vega
        {
            get { return _txtbxSell_Target1Vega; }
            set
            {
                if (_txtbxSell_Target1Vega != value)
                {
                    _txtbxSell_Target1Vega = value;
                    OnPropertyChanged("txtbxSell_Target1Vega");

                }
            }
        }
        public double txtbxSell_Target1Gamma
        {
            get { return _txtbxSell_Target1Gamma; }
            set
            {
                if (_txtbxSell_Target1Gamma != value)
                {
                    _txtbxSell_Target1Gamma = value;
                    OnPropertyChanged("txtbxSell_Target1Gamma");

                }
            }
        }
        public double txtbxSell_Target1Delta
        {
            get { return _txtbxSell_Target1Delta; }
            set
            {
                if (_txtbxSell_Target1Delta != value)
                {
                    _txtbxSell_Target1Delta = value;
                    OnPropertyChanged("txtbxSell_Target1Delta");


                }
            }
        }
        public double txtbxSell_Target1Omega
        {
            get { return _txtbxSell_Target1Omega; }
            set
            {
                if (_txtbxSell_Target1Omega != value)
                {
                    _txtbxSell_Target1Omega = value;
                    OnPropertyChanged("txtbxSell_Target1Omega");
                }
            }
        }

        /// <summary>
        /// The underly row describes the sell trigger itself, sellPrice, as CalculateTargets copied
        /// it into Sell_underlyStrike.
        /// </summary>
        public double txtbxSell_underlyTheta
        {
            get { return _txtbxSell_underlyTheta; }
            set
            {
                if (_txtbxSell_underlyTheta != value)
                {
                    _txtbxSell_underlyTheta = value;
                    OnPropertyChanged("txtbxSell_underlyTheta");

                }
            }
        }
        public double txtbxSell_underlyVega
        {
            get { return _txtbxSell_underlyVega; }
            set
            {
                if (_txtbxSell_underlyVega != value)
                {
                    _txtbxSell_underlyVega = value;
                    OnPropertyChanged("txtbxSell_underlyVega");

                }
            }
        }
        public double txtbxSell_underlyGamma
        {
            get { return _txtbxSell_underlyGamma; }
            set
            {
                if (_txtbxSell_underlyGamma != value)
                {
                    _txtbxSell_underlyGamma = value;
                    OnPropertyChanged("txtbxSell_underlyGamma");


                }
            }
        }
        public double txtbxSell_underlyDelta
        {
            get { return _txtbxSell_underlyDelta; }
            set
            {
                if (_txtbxSell_underlyDelta != value)
                {
                    _txtbxSell_underlyDelta = value;
                    OnPropertyChanged("txtbxSell_underlyDelta");

                }
            }
        }
        public double txtbxSell_underlyOmega
        {
            get { return _txtbxSell_underlyOmega; }
            set
            {
                if (_txtbxSell_underlyOmega != value)
                {
                    _txtbxSell_underlyOmega = value;
                    OnPropertyChanged("txtbxSell_underlyOmega");

                }
            }
        }

        /// <summary>
        /// In weekly mode these sell premiums carry the thetaSpot deduction. In daily native mode
        /// they are the raw model premiums.
        /// </summary>
        public double txtbxSell_ETargetStrikePremium
        {
            get { return _txtbxSell_ETargetStrikePremium; }
            set
            {
                if (_txtbxSell_ETargetStrikePremium != value)
                {
                    _txtbxSell_ETargetStrikePremium = value;
                    OnPropertyChanged("txtbxSell_ETargetStrikePremium");

                }
            }
        }
        public double txtbxSell_FinalTargetPremium
        {
            get { return _txtbxSell_FinalTargetPremium; }
            set
            {
                if (_txtbxSell_FinalTargetPremium != value)
                {
                    _txtbxSell_FinalTargetPremium = value;
                    OnPropertyChanged("txtbxSell_FinalTargetPremium");

                }
            }
        }
        public double txtbxSell_Target4Premium
        {
            get { return _txtbxSell_Target4Premium; }
            set
            {
                if (_txtbxSell_Target4Premium != value)
                {
                    _txtbxSell_Target4Premium = value;
                    OnPropertyChanged("txtbxSell_Target4Premium");

                }
            }
        }
        public double txtbxSell_Target3Premium
        {
            get { return _txtbxSell_Target3Premium; }
            set
            {
                if (_txtbxSell_Target3Premium != value)
                {
                    _txtbxSell_Target3Premium = value;
                    OnPropertyChanged("txtbxSell_Target3Premium");

                }
            }
        }
        public double txtbxSell_Target2Premium
        {
            get { return _txtbxSell_Target2Premium; }
            set
            {
                if (_txtbxSell_Target2Premium != value)
                {
                    _txtbxSell_Target2Premium = value;
                    OnPropertyChanged("txtbxSell_Target2Premium");

                }
            }
        }
        public double txtbxSell_Target1Premium
        {
            get { return _txtbxSell_Target1Premium; }
            set
            {
                if (_txtbxSell_Target1Premium != value)
                {
                    _txtbxSell_Target1Premium = value;
                    OnPropertyChanged("txtbxSell_Target1Premium");

                }
            }
        }

        /// <summary>
        /// A NaN value compares unequal to itself, so assigning NaN raises PropertyChanged every
        /// time, even when NaN is already stored.
        /// </summary>
        public double txtbxSell_underlyPremium
        {
            get { return _txtbxSell_underlyPremium; }
            set
            {
                if (_txtbxSell_underlyPremium != value)
                {
                    _txtbxSell_underlyPremium = value;
                    OnPropertyChanged("txtbxSell_underlyPremium");

                }
            }
        }

        /// <summary>
        /// The buy-side Target6 properties hold the Greeks of Buy_ETargetStrike, the outermost buy
        /// level.
        /// </summary>
        public double txtbxBuy_Target6Theta
        {
            get { return _txtbxBuy_Target6Theta; }
            set
            {
                if (_txtbxBuy_Target6Theta != value)
                {
                    _txtbxBuy_Target6Theta = value;
                    OnPropertyChanged("txtbxBuy_Target6Theta");

                }
            }
        }
        public double txtbxBuy_Target6Vega
        {
            get { return _txtbxBuy_Target6Vega; }
            set
            {
                if (_txtbxBuy_Target6Vega != value)
                {
                    _txtbxBuy_Target6Vega = value;
                    OnPropertyChanged("txtbxBuy_Target6Vega");

                }
            }
        }
        public double txtbxBuy_Target6Gamma
        {
            get { return _txtbxBuy_Target6Gamma; }
            set
            {
                if (_txtbxBuy_Target6Gamma != value)
                {
                    _txtbxBuy_Target6Gamma = value;
                    OnPropertyChanged("txtbxBuy_Target6Gamma");


                }
            }
        }
        public double txtbxBuy_Target6Delta
        {
            get { return _txtbxBuy_Target6Delta; }
            set
            {
                if (_txtbxBuy_Target6Delta != value)
                {
                    _txtbxBuy_Target6Delta = value;
                    OnPropertyChanged("txtbxBuy_Target6Delta");

                }
            }
        }
        public double txtbxBuy_Target6Omega
        {
            get { return _txtbxBuy_Target6Omega; }
            set
            {
                if (_txtbxBuy_Target6Omega != value)
                {
                    _txtbxBuy_Target6Omega = value;
                    OnPropertyChanged("txtbxBuy_Target6Omega");

                }
            }
        }

        /// <summary>
        /// The buy-side Target5 properties hold the Greeks of Buy_FinalTargetStrike.
        /// </summary>
        public double txtbxBuy_Target5Theta
        {
            get { return _txtbxBuy_Target5Theta; }
            set
            {
                if (_txtbxBuy_Target5Theta != value)
                {
                    _txtbxBuy_Target5Theta = value;
                    OnPropertyChanged("txtbxBuy_Target5Theta");

                }
            }
        }
        public double txtbxBuy_Target5Vega
        {
            get { return _txtbxBuy_Target5Vega; }
            set
            {
                if (_txtbxBuy_Target5Vega != value)
                {
                    _txtbxBuy_Target5Vega = value;
                    OnPropertyChanged("txtbxBuy_Target5Vega");

                }
            }
        }
        public double txtbxBuy_Target5Gamma
        {
            get { return _txtbxBuy_Target5Gamma; }
            set
            {
                if (_txtbxBuy_Target5Gamma != value)
                {
                    _txtbxBuy_Target5Gamma = value;
                    OnPropertyChanged("txtbxBuy_Target5Gamma");

                }
            }
        }
        public double txtbxBuy_Target5Delta
        {
            get { return _txtbxBuy_Target5Delta; }
            set
            {
                if (_txtbxBuy_Target5Delta != value)
                {
                    _txtbxBuy_Target5Delta = value;
                    OnPropertyChanged("txtbxBuy_Target5Delta");

                }
            }
        }
        public double txtbxBuy_Target5Omega
        {
            get { return _txtbxBuy_Target5Omega; }
            set
            {
                if (_txtbxBuy_Target5Omega != value)
                {
                    _txtbxBuy_Target5Omega = value;
                    OnPropertyChanged("txtbxBuy_Target5Omega");

                }
            }
        }


        public double txtbxBuy_Target4Theta
        {
            get { return _txtbxBuy_Target4Theta; }
            set
            {
                if (_txtbxBuy_Target4Theta != value)
                {
                    _txtbxBuy_Target4Theta = value;
                    OnPropertyChanged("txtbxBuy_Target4Theta");

                }
            }
        }
        public double txtbxBuy_Target4Vega
        {
            get { return _txtbxBuy_Target4Vega; }
            set
            {
                if (_txtbxBuy_Target4Vega != value)
                {
                    _txtbxBuy_Target4Vega = value;
                    OnPropertyChanged("txtbxBuy_Target4Vega");

                }
            }
        }
        public double txtbxBuy_Target4Gamma
        {
            get { return _txtbxBuy_Target4Gamma; }
            set
            {
                if (_txtbxBuy_Target4Gamma != value)
                {
                    _txtbxBuy_Target4Gamma = value;
                    OnPropertyChanged("txtbxBuy_Target4Gamma");

                }
            }
        }
        public double txtbxBuy_Target4Delta
        {
            get { return _txtbxBuy_Target4Delta; }
            set
            {
                if (_txtbxBuy_Target4Delta != value)
                {
                    _txtbxBuy_Target4Delta = value;
                    OnPropertyChanged("txtbxBuy_Target4Delta");

                }
            }
        }
        public double txtbxBuy_Target4Omega
        {
            get { return _txtbxBuy_Target4Omega; }
            set
            {
                if (_txtbxBuy_Target4Omega != value)
                {
                    _txtbxBuy_Target4Omega = value;
                    OnPropertyChanged("txtbxBuy_Target4Omega");

                }
            }
        }

        public double txtbxBuy_Target3Theta
        {
            get { return _txtbxBuy_Target3Theta; }
            set
            {
                if (_txtbxBuy_Target3Theta != value)
                {
                    _txtbxBuy_Target3Theta = value;
                    OnPropertyChanged("txtbxBuy_Target3Theta");

                }
            }
        }
        public double txtbxBuy_Target3Vega
        {
            get { return _txtbxBuy_Target3Vega; }
            set
            {
                if (_txtbxBuy_Target3Vega != value)
                {
                    _txtbxBuy_Target3Vega = value;
                    OnPropertyChanged("txtbxBuy_Target3Vega");

                }
            }
        }
        public double txtbxBuy_Target3Gamma
        {
            get { return _txtbxBuy_Target3Gamma; }
            set
            {
                if (_txtbxBuy_Target3Gamma != value)
                {
                    _txtbxBuy_Target3Gamma = value;
                    OnPropertyChanged("txtbxBuy_Target3Gamma");

                }
            }
        }
        public double txtbxBuy_Target3Delta
        {
            get { return _txtbxBuy_Target3Delta; }
            set
            {
                if (_txtbxBuy_Target3Delta != value)
                {
                    _txtbxBuy_Target3Delta = value;
                    OnPropertyChanged("txtbxBuy_Target3Delta");

                }
            }
        }
        public double txtbxBuy_Target3Omega
        {
            get { return _txtbxBuy_Target3Omega; }
            set
            {
                if (_txtbxBuy_Target3Omega != value)
                {
                    _txtbxBuy_Target3Omega = value;
                    OnPropertyChanged("txtbxBuy_Target3Omega");

                }
            }
        }

        public double txtbxBuy_Target2Theta
        {
            get { return _txtbxBuy_Target2Theta; }
            set
            {
                if (_txtbxBuy_Target2Theta != value)
                {
                    _txtbxBuy_Target2Theta = value;
                    OnPropertyChanged("txtbxBuy_Target2Theta");

                }
            }
        }
        public double txtbxBuy_Target2Vega
        {
            get { return _txtbxBuy_Target2Vega; }
            set
            {
                if (_txtbxBuy_Target2Vega != value)
                {
                    _txtbxBuy_Target2Vega = value;
                    OnPropertyChanged("txtbxBuy_Target2Vega");

                }
            }
        }
        public double txtbxBuy_Target2Gamma
        {
            get { return _txtbxBuy_Target2Gamma; }
            set
            {
                if (_txtbxBuy_Target2Gamma != value)
                {
                    _txtbxBuy_Target2Gamma = value;
                    OnPropertyChanged("txtbxBuy_Target2Gamma");

                }
            }
        }
        public double txtbxBuy_Target2Delta
        {
            get { return _txtbxBuy_Target2Delta; }
            set
            {
                if (_txtbxBuy_Target2Delta != value)
                {
                    _txtbxBuy_Target2Delta = value;
                    OnPropertyChanged("txtbxBuy_Target2Delta");

                }
            }
        }
        public double txtbxBuy_Target2Omega
        {
            get { return _txtbxBuy_Target2Omega; }
            set
            {
                if (_txtbxBuy_Target2Omega != value)
                {
                    _txtbxBuy_Target2Omega = value;
                    OnPropertyChanged("txtbxBuy_Target2Omega");

                }
            }
        }

        public double txtbxBuy_Target1Theta
        {
            get { return _txtbxBuy_Target1Theta; }
            set
            {
                if (_txtbxBuy_Target1Theta != value)
                {
                    _txtbxBuy_Target1Theta = value;
                    OnPropertyChanged("txtbxBuy_Target1Theta");
                }
            }
        }
        public double txtbxBuy_Target1Vega
        {
            get { return _txtbxBuy_Target1Vega; }
            set
            {
                if (_txtbxBuy_Target1Vega != value)
                {
                    _txtbxBuy_Target1Vega = value;
                    OnPropertyChanged("txtbxBuy_Target1Vega");
                }
            }
        }
        public double txtbxBuy_Target1Gamma
        {
            get { return _txtbxBuy_Target1Gamma; }
            set
            {
                if (_txtbxBuy_Target1Gamma != value)
                {
                    _txtbxBuy_Target1Gamma = value;
                    OnPropertyChanged("txtbxBuy_Target1Gamma");
                }
            }
        }
        public double txtbxBuy_Target1Delta
        {
            get { return _txtbxBuy_Target1Delta; }
            set
            {
                if (_txtbxBuy_Target1Delta != value)
                {
                    _txtbxBuy_Target1Delta = value;
                    OnPropertyChanged("txtbxBuy_Target1Delta");
                }
            }
        }
        public double txtbxBuy_Target1Omega
        {
            get { return _txtbxBuy_Target1Omega; }
            set
            {
                if (_txtbxBuy_Target1Omega != value)
                {
                    _txtbxBuy_Target1Omega = value;
                    OnPropertyChanged("txtbxBuy_Target1Omega");
                }
            }
        }

        /// <summary>
        /// The buy underly row describes the buy trigger, buyPrice, as CalculateTargets copied it
        /// into Buy_underlyStrike.
        /// </summary>
        public double txtbxBuy_underlyTheta
        {
            get { return _txtbxBuy_underlyTheta; }
            set
            {
                if (_txtbxBuy_underlyTheta != value)
                {
                    _txtbxBuy_underlyTheta = value;
                    OnPropertyChanged("txtbxBuy_underlyTheta");

                }
            }
        }
        public double txtbxBuy_underlyVega
        {
            get { return _txtbxBuy_underlyVega; }
            set
            {
                if (_txtbxBuy_underlyVega != value)
                {
                    _txtbxBuy_underlyVega = value;
                    OnPropertyChanged("txtbxBuy_underlyVega");
                }
            }
        }
        public double txtbxBuy_underlyGamma
        {
            get { return _txtbxBuy_underlyGamma; }
            set
            {
                if (_txtbxBuy_underlyGamma != value)
                {
                    _txtbxBuy_underlyGamma = value;
                    OnPropertyChanged("txtbxBuy_underlyGamma");

                }
            }
        }
        public double txtbxBuy_underlyDelta
        {
            get { return _txtbxBuy_underlyDelta; }
            set
            {
                if (_txtbxBuy_underlyDelta != value)
                {
                    _txtbxBuy_underlyDelta = value;
                    OnPropertyChanged("txtbxBuy_underlyDelta");
                }
            }
        }
        public double txtbxBuy_underlyOmega
        {
            get { return _txtbxBuy_underlyOmega; }
            set
            {
                if (_txtbxBuy_underlyOmega != value)
                {
                    _txtbxBuy_underlyOmega = value;
                    OnPropertyChanged("txtbxBuy_underlyOmega");
                }
            }
        }

        /// <summary>
        /// The ref Greeks are taken at refPrice itself. In weekly mode that is the current
        /// underlying, and in daily mode it is the anchor chosen by refPrice_comparison.
        /// </summary>
        public double txtbxBuy_refTheta
        {
            get { return _txtbxBuy_refTheta; }
            set
            {
                if (_txtbxBuy_refTheta != value)
                {
                    _txtbxBuy_refTheta = value;
                    OnPropertyChanged("txtbxBuy_refTheta");
                }
            }
        }
        public double txtbxBuy_refVega
        {
            get { return _txtbxBuy_refVega; }
            set
            {
                if (_txtbxBuy_refVega != value)
                {
                    _txtbxBuy_refVega = value;
                    OnPropertyChanged("txtbxBuy_refVega");
                }
            }
        }
        public double txtbxBuy_refGamma
        {
            get { return _txtbxBuy_refGamma; }
            set
            {
                if (_txtbxBuy_refGamma != value)
                {
                    _txtbxBuy_refGamma = value;
                    OnPropertyChanged("txtbxBuy_refGamma");
                }
            }
        }
        public double txtbxBuy_refDelta
        {
            get { return _txtbxBuy_refDelta; }
            set
            {
                if (_txtbxBuy_refDelta != value)
                {
                    _txtbxBuy_refDelta = value;
                    OnPropertyChanged("txtbxBuy_refDelta");
                }
            }
        }
        /// <summary>
        /// The ref omega divides by the market premium, so it changes whenever that premium
        /// changes, even when refPrice stays the same.
        /// </summary>
        public double txtbxBuy_refOmega
        {
            get { return _txtbxBuy_refOmega; }
            set
            {
                if (_txtbxBuy_refOmega != value)
                {
                    _txtbxBuy_refOmega = value;
                    OnPropertyChanged("txtbxBuy_refOmega");
                }
            }
        }

        /// <summary>
        /// The buy premium properties follow the same rule as the sell side: weekly values carry
        /// the thetaSpot deduction and daily native values do not.
        /// </summary>
        public double txtbxBuy_underlyPremium
        {
            get { return _txtbxBuy_underlyPremium; }
            set
            {
                if (_txtbxBuy_underlyPremium != value)
                {
                    _txtbxBuy_underlyPremium = value;
                    OnPropertyChanged("txtbxBuy_underlyPremium");

                }
            }
        }
        public double txtbxBuy_Target1Premium
        {
            get { return _txtbxBuy_Target1Premium; }
            set
            {
                if (_txtbxBuy_Target1Premium != value)
                {
                    _txtbxBuy_Target1Premium = value;
                    OnPropertyChanged("txtbxBuy_Target1Premium");

                }
            }
        }
        public double txtbxBuy_Target2Premium
        {
            get { return _txtbxBuy_Target2Premium; }
            set
            {
                if (_txtbxBuy_Target2Premium != value)
                {
                    _txtbxBuy_Target2Premium = value;
                    OnPropertyChanged("txtbxBuy_Target2Premium");

                }
            }
        }
        public double txtbxBuy_Target3Premium
        {
            get { return _txtbxBuy_Target3Premium; }
            set
            {
                if (_txtbxBuy_Target3Premium != value)
                {
                    _txtbxBuy_Target3Premium = value;
                    OnPropertyChanged("txtbxBuy_Target3Premium");

                }
            }
        }
        public double txtbxBuy_Target4Premium
        {
            get { return _txtbxBuy_Target4Premium; }
            set
            {
                if (_txtbxBuy_Target4Premium != value)
                {
                    _txtbxBuy_Target4Premium = value;
                    OnPropertyChanged("txtbxBuy_Target4Premium");

                }
            }
        }
        public double txtbxBuy_FinalTargetPremium
        {
            get { return _txtbxBuy_FinalTargetPremium; }
            set
            {
                if (_txtbxBuy_FinalTargetPremium != value)
                {
                    _txtbxBuy_FinalTargetPremium = value;
                    OnPropertyChanged("txtbxBuy_FinalTargetPremium");

                }
            }
        }
        public double txtbxBuy_ETargetStrikePremium
        {
            get { return _txtbxBuy_ETargetStrikePremium; }
            set
            {
                if (_txtbxBuy_ETargetStrikePremium != value)
                {
                    _txtbxBuy_ETargetStrikePremium = value;
                    OnPropertyChanged("txtbxBuy_ETargetStrikePremium");

                }
            }
        }
        /// <summary>
        /// This shows the market premium of the selected strike, rounded to 3 decimals, in both
        /// modes.
        /// </summary>
        public double txtbxBuy_refTargetStrikePremium
        {
            get { return _txtbxBuy_refTargetStrikePremium; }
            set
            {
                if (_txtbxBuy_refTargetStrikePremium != value)
                {
                    _txtbxBuy_refTargetStrikePremium = value;
                    OnPropertyChanged("txtbxBuy_refTargetStrikePremium");

                }
            }
        }
        /// <summary>
        /// CalculateTargets sets this, not CalculatePremium, so refPrice is shown even when pricing
        /// stops on the day-count or intrinsic check.
        /// </summary>
        public double txtbxBuy_refTargetStrike
        {
            get { return _txtbxBuy_refTargetStrike; }
            set
            {
                if (_txtbxBuy_refTargetStrike != value)
                {
                    _txtbxBuy_refTargetStrike = value;
                    OnPropertyChanged("txtbxBuy_refTargetStrike");

                }
            }
        }

        /// <summary>
        /// CalculateTargets writes all level properties before CalculatePremium runs. When pricing
        /// then stops early, levels from the new run sit beside premiums and Greeks from an earlier
        /// one.
        /// </summary>
        public double txtbxSell_ETargetStrike
        {
            get { return _txtbxSell_ETargetStrike; }
            set
            {
                if (_txtbxSell_ETargetStrike != value)
                {
                    _txtbxSell_ETargetStrike = value;
                    OnPropertyChanged("txtbxSell_ETargetStrike");

                }
            }
        }
        public double txtbxSell_FinalTargetStrike
        {
            get { return _txtbxSell_FinalTargetStrike; }
            set
            {
                if (_txtbxSell_FinalTargetStrike != value)
                {
                    _txtbxSell_FinalTargetStrike = value;
                    OnPropertyChanged("txtbxSell_FinalTargetStrike");
                }
            }
        }
        public double txtbxSell_Target4Strike
        {
            get { return _txtbxSell_Target4Strike; }
            set
            {
                if (_txtbxSell_Target4Strike != value)
                {
                    _txtbxSell_Target4Strike = value;
                    OnPropertyChanged("txtbxSell_Target4Strike");

                }
            }
        }
        public double txtbxSell_Target3Strike
        {
            get { return _txtbxSell_Target3Strike; }
            set
            {
                if (_txtbxSell_Target3Strike != value)
                {
                    _txtbxSell_Target3Strike = value;
                    OnPropertyChanged("txtbxSell_Target3Strike");

                }
            }
        }
        public double txtbxSell_Target2Strike
        {
            get { return _txtbxSell_Target2Strike; }
            set
            {
                if (_txtbxSell_Target2Strike != value)
                {
                    _txtbxSell_Target2Strike = value;
                    OnPropertyChanged("txtbxSell_Target2Strike");

                }
            }
        }
        public double txtbxSell_Target1Strike
        {
            get { return _txtbxSell_Target1Strike; }
            set
            {
                if (_txtbxSell_Target1Strike != value)
                {
                    _txtbxSell_Target1Strike = value;
                    OnPropertyChanged("txtbxSell_Target1Strike");

                }
            }
        }

        /// <summary>
        /// The buy level properties follow the same rule as the sell ones above.
        /// </summary>
        public double txtbxBuy_ETargetStrike
        {
            get { return _txtbxBuy_ETargetStrike; }
            set
            {
                if (_txtbxBuy_ETargetStrike != value)
                {
                    _txtbxBuy_ETargetStrike = value;
                    OnPropertyChanged("txtbxBuy_ETargetStrike");

                }
            }
        }
        public double txtbxBuy_FinalTargetStrike
        {
            get { return _txtbxBuy_FinalTargetStrike; }
            set
            {
                if (_txtbxBuy_FinalTargetStrike != value)
                {
                    _txtbxBuy_FinalTargetStrike = value;
                    OnPropertyChanged("txtbxBuy_FinalTargetStrike");

                }
            }
        }
        public double txtbxBuy_Target4Strike
        {
            get { return _txtbxBuy_Target4Strike; }
            set
            {
                if (_txtbxBuy_Target4Strike != value)
                {
                    _txtbxBuy_Target4Strike = value;
                    OnPropertyChanged("txtbxBuy_Target4Strike");

                }
            }
        }
        public double txtbxBuy_Target3Strike
        {
            get { return _txtbxBuy_Target3Strike; }
            set
            {
                if (_txtbxBuy_Target3Strike != value)
                {
                    _txtbxBuy_Target3Strike = value;
                    OnPropertyChanged("txtbxBuy_Target3Strike");

                }
            }
        }
        public double txtbxBuy_Target2Strike
        {
            get { return _txtbxBuy_Target2Strike; }
            set
            {
                if (_txtbxBuy_Target2Strike != value)
                {
                    _txtbxBuy_Target2Strike = value;
                    OnPropertyChanged("txtbxBuy_Target2Strike");

                }
            }
        }
        public double txtbxBuy_Target1Strike
        {
            get { return _txtbxBuy_Target1Strike; }
            set
            {
                if (_txtbxBuy_Target1Strike != value)
                {
                    _txtbxBuy_Target1Strike = value;
                    OnPropertyChanged("txtbxBuy_Target1Strike");

                }
            }
        }


        /// <summary>
        /// Unlike the properties above, this one notifies on every assignment, even when the value
        /// is unchanged. The two strike properties below behave the same way.
        /// </summary>
        public double txtbxVolatility
        {
            get { return _txtbxVolatility; }
            // Only the daily branch of CalculateOptionsIntraday writes this, so weekly runs leave
            // the last daily value in place.
            set { _txtbxVolatility = value; OnPropertyChanged("txtbxVolatility"); ; }
        }

        /// <summary>
        /// CalculateTargets writes this on every run. Together with txtbxSell_underlyStrike it
        /// shows the two trigger prices.
        /// </summary>
        public double txtbxBuy_underlyStrike
        {
            get { return _txtbxBuy_underlyStrike; }
            set { _txtbxBuy_underlyStrike = value; OnPropertyChanged("txtbxBuy_underlyStrike"); ; }
        }
        public double txtbxSell_underlyStrike
        {
            get { return _txtbxSell_underlyStrike; }
            set { _txtbxSell_underlyStrike = value; OnPropertyChanged("txtbxSell_underlyStrike"); ; }
        }


        /// <summary>
        /// Holds the last table URL opened in non-native daily mode. It starts empty and is
        /// rewritten on each such run.
        /// </summary>
        private string _optionURL = String.Empty;
        /// <summary>
        /// data2Store loads this just before StoreInDatabase formats it into the database URL.
        /// </summary>
        string _userID;
        string date;
        string time;
        string strike;
        /// <summary>
        /// Public field, so it is not bindable with change notification. The value is "Call" or
        /// "Put" after a calculation, and empty after data2Store.
        /// </summary>
        public string OT;
        /// <summary>
        /// Set only in the daily branch and read only by the two URL builders; the pricing calls
        /// use OT instead.
        /// </summary>
        public string OptionType;
        string premium;
        /// <summary>
        /// The raw selected strike as a double. UserSelectedStrike holds its truncated int copy,
        /// which is what fMath and both URLs receive.
        /// </summary>
        double _UserSelectedStrike;
        double UserSelectedStrikePremium;
        double FuturePrice;
        int UserSelectedStrike;
        /// <summary>
        /// Starts at 0. It is only overwritten when the parsed expiry gives a positive count.
        /// </summary>
        int DAYS_LEFT_TILL_EXPIRY;
        List<double> _AllLTP;//stores all LTP till present time
        /// <summary>
        /// IV is held as a fraction, as the ×100 conversion for display shows: 0.15 appears as 15.
        /// </summary>
        double IV;
        /// <summary>
        /// The daily standard deviation of log returns from get_Volatility, not annualised.
        /// txtbxVolatility shows its annualised percent form, while both URLs receive this raw
        /// value.
        /// </summary>
        double volatility;

        double _priceDifference;

        /// <summary>
        /// The anchor of both triggers and of the ref display row. Every run of either mode sets it
        /// before the ladder is built.
        /// </summary>
        double refPrice;

        /// <summary>
        /// Holds up to 10 historical closes plus the appended underlying. It persists between runs
        /// when AllLTP has 10 or fewer entries.
        /// </summary>
        List<double> LTP_HISTORICAL;
        List<double> LTP_HISTORICAL_TEMP;

        /// <summary>
        /// Both triggers are set before CalculateTargets copies them into Buy_underlyStrike and
        /// Sell_underlyStrike, and only CalculateTargets reads them.
        /// </summary>
        double buyPrice;
        double sellPrice;

        double Tvolatility;
        double pdLTP = 0.0;

        /// <summary>
        /// The one-day price move derived from IV. Both triggers and every ladder step are
        /// multiples of it, and both URLs carry it.
        /// </summary>
        double priceRange;
        /// <summary>
        /// UNDERLYINGVALUE as captured for the run. In weekly mode it is also refPrice.
        /// </summary>
        double underlyingPrice;
        /// <summary>
        /// The ladder fields hold unrounded prices. fMath receives these values, while the txtbx
        /// properties show them rounded.
        /// </summary>
        double Buy_underlyStrike;
        double Buy_Target1Strike;
        double Buy_Target2Strike;
        double Buy_Target3Strike;
        double Buy_Target4Strike;
        double Buy_FinalTargetStrike;
        double Buy_ETargetStrike;
        double Sell_underlyStrike;
        double Sell_Target1Strike;
        double Sell_Target2Strike;
        double Sell_Target3Strike;
        double Sell_Target4Strike;
        double Sell_FinalTargetStrike;
        double Sell_ETargetStrike;

        /// <summary>
        /// Static, so it is shared by every OptionsViewModel instance.
        /// </summary>
        public static bool weeklyOption = false;

        #region display variables
        /// <summary>
        /// These backing fields start at 0, and _txtbxIV at null, until the first run writes them
        /// through the properties.
        /// </summary>
        private double _txtbxBuy_underlyStrike;
        private double _txtbxSell_underlyStrike;

        private double _txtbxVolatility;
        private string _txtbxIV;

        private double _txtbxSell_Target6Theta;
        private double _txtbxSell_Target6Vega;
        private double _txtbxSell_Target6Gamma;
        private double _txtbxSell_Target6Delta;
        private double _txtbxSell_Target6Omega;

        private double _txtbxSell_Target5Theta;
        private double _txtbxSell_Target5Vega;
        private double _txtbxSell_Target5Gamma;
        private double _txtbxSell_Target5Delta;
        private double _txtbxSell_Target5Omega;

        private double _txtbxSell_Target4Theta;
        private double _txtbxSell_Target4Vega;
        private double _txtbxSell_Target4Gamma;
        private double _txtbxSell_Target4Delta;
        private double _txtbxSell_Target4Omega;

        private double _txtbxSell_Target3Theta;
        private double _txtbxSell_Target3Vega;
        private double _txtbxSell_Target3Gamma;
        private double _txtbxSell_Target3Delta;
        private double _txtbxSell_Target3Omega;

        private double _txtbxSell_Target2Theta;
        private double _txtbxSell_Target2Vega;
        private double _txtbxSell_Target2Gamma;
        private double _txtbxSell_Target2Delta;
        private double _txtbxSell_Target2Omega;

        private double _txtbxSell_Target1Theta;
        private double _txtbxSell_Target1Vega;
        private double _txtbxSell_Target1Gamma;
        private double _txtbxSell_Target1Delta;
        private double _txtbxSell_Target1Omega;

        private double _txtbxSell_underlyTheta;
        private double _txtbxSell_underlyVega;
        private double _txtbxSell_underlyGamma;
        private double _txtbxSell_underlyDelta;
        private double _txtbxSell_underlyOmega;

        private double _txtbxSell_ETargetStrikePremium;
        private double _txtbxSell_FinalTargetPremium;
        private double _txtbxSell_Target4Premium;
        private double _txtbxSell_Target3Premium;
        private double _txtbxSell_Target2Premium;
        private double _txtbxSell_Target1Premium;
        private double _txtbxSell_underlyPremium;



        /// <summary>
        /// The buy-side backing fields follow the same underly and Target1 to Target6 layout as the
        /// sell side, plus the ref row that only the buy side has.
        /// </summary>
        private double _txtbxBuy_Target6Theta;
        private double _txtbxBuy_Target6Vega;
        private double _txtbxBuy_Target6Gamma;
        private double _txtbxBuy_Target6Delta;
        private double _txtbxBuy_Target6Omega;


        private double _txtbxBuy_Target5Theta;
        private double _txtbxBuy_Target5Vega;
        private double _txtbxBuy_Target5Gamma;
        private double _txtbxBuy_Target5Delta;
        private double _txtbxBuy_Target5Omega;



        private double _txtbxBuy_Target4Theta;
        private double _txtbxBuy_Target4Vega;
        private double _txtbxBuy_Target4Gamma;
        private double _txtbxBuy_Target4Delta;
        private double _txtbxBuy_Target4Omega;



        private double _txtbxBuy_Target3Theta;
        private double _txtbxBuy_Target3Vega;
        private double _txtbxBuy_Target3Gamma;
        private double _txtbxBuy_Target3Delta;
        private double _txtbxBuy_Target3Omega;



        private double _txtbxBuy_Target2Theta;
        private double _txtbxBuy_Target2Vega;
        private double _txtbxBuy_Target2Gamma;
        private double _txtbxBuy_Target2Delta;
        private double _txtbxBuy_Target2Omega;


        private double _txtbxBuy_Target1Theta;
        private double _txtbxBuy_Target1Vega;
        private double _txtbxBuy_Target1Gamma;
        private double _txtbxBuy_Target1Delta;
        private double _txtbxBuy_Target1Omega;


        private double _txtbxBuy_underlyTheta;
        private double _txtbxBuy_underlyVega;
        private double _txtbxBuy_underlyGamma;
        private double _txtbxBuy_underlyDelta;
        private double _txtbxBuy_underlyOmega;

        private double _txtbxBuy_refTheta;
        private double _txtbxBuy_refVega;
        private double _txtbxBuy_refGamma;
        private double _txtbxBuy_refDelta;
        private double _txtbxBuy_refOmega;

        private double _txtbxBuy_underlyPremium;
        private double _txtbxBuy_Target1Premium;
        private double _txtbxBuy_Target2Premium;
        private double _txtbxBuy_Target3Premium;
        private double _txtbxBuy_Target4Premium;
        private double _txtbxBuy_FinalTargetPremium;
        private double _txtbxBuy_ETargetStrikePremium;

        /// <summary>
        /// The ref pair exists only on the buy side.
        /// </summary>
        private double _txtbxBuy_refTargetStrikePremium;
        private double _txtbxBuy_refTargetStrike;

        private double _txtbxSell_ETargetStrike;
        private double _txtbxSell_FinalTargetStrike;
        private double _txtbxSell_Target4Strike;
        private double _txtbxSell_Target3Strike;
        private double _txtbxSell_Target2Strike;
        private double _txtbxSell_Target1Strike;

        private double _txtbxBuy_ETargetStrike;
        private double _txtbxBuy_FinalTargetStrike;
        private double _txtbxBuy_Target4Strike;
        private double _txtbxBuy_Target3Strike;
        private double _txtbxBuy_Target2Strike;
        private double _txtbxBuy_Target1Strike;

        #endregion

        /// <summary>
        /// Parses the expiry with the current culture. A bad string throws FormatException. Days
        /// truncates partial days and 2 is then added. Example: 5 days 3 hours ahead gives 7, and
        /// an expiry earlier today gives 2.
        /// </summary>
        int GetDaysLeft4Expiry()
        {
            // DateTime.Parse of a date without a time gives midnight. Parsed at noon on the expiry
            // day, the span is -0.5 days, Days truncates that to 0, and the result is 2.
            DateTime expiryDateTime = DateTime.Parse(GlobalCls.Instance.Expiry);
            // DateTime.Now is local time, which matches a parsed string that carries no zone, so
            // both sides of the subtraction use the same clock.
            DateTime todayDateTime = DateTime.Now;
            // Example: an expiry two and a half days ago gives Days -2 and a result of 0, which
            // the callers store as 0. One and a half days ago gives Days -1 and a result of 1,
            // which still counts as time value.
            int DAYS_LEFT_TILL_EXPIRY = ((expiryDateTime - todayDateTime).Days) + 2;
            return DAYS_LEFT_TILL_EXPIRY;
        }
    }
}
