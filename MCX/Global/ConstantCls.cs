/*
 * Holds the program's shared constants: templates for the remote service requests, profile file
 * paths under the user's documents folder, the instrument lists and the ratio tables. Every member
 * is static, so values are read without an instance, and the public ratio fields can be reassigned
 * at run time for the whole process. Each URL property builds its string on every read. Most join
 * the base host to a path whose numbered placeholders a caller fills by position.
 */
using System;
using System.Collections.Generic;

namespace MCX.Global
{
    public class ConstantCls
    {
        #region Paths
        /// <summary>
        /// Host shared by the templates that concatenate it. tableDisplayURL, optionTableURL and
        /// the portal addresses spell out their own hosts and ignore it.
        /// </summary>
        static string basePrineTixInfo = "https://onesd-calc.example";
        
        /// <summary>
        /// Resolved once, when the type is first used, and the backslash join assumes a Windows
        /// path separator. getUserID prefers this file over the temporary one when both exist.
        /// </summary>
        public static string profilePATH = Environment.GetFolderPath(Environment.SpecialFolder.Personal)+"\\oneSDtrialProfile.txt";
        public static string profilePATHTemp = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\oneSDtrialTempProfile.txt";
        #endregion

        #region OneSD Entity  "VOLA" +"INDEX OPTION" or "FO StockName" 
        public static string VolaURL
        {
            get
            {
                // Three placeholders: instrument, script and expiry. A format call given fewer
                // than three arguments throws FormatException.
                return basePrineTixInfo + "/vola/vola.php?instrument={0}&script={1}&expiry={2}";
            }
        }
        public static string oneSDinsertURL
        {
            get
            {
                // Twelve positional slots, 0 through 11, so callers must pass values in exactly
                // this order, from userid first to refPriceForDisplay last.
                return basePrineTixInfo + "/vola/1sdInsert.php?userid={0}&instrument={1}&script={2}&expiry={3}&vola={4}&date={5}&daysHold={6}&strike={7}&callORput={8}&premium={9}&refPrice={10}&refPriceForDisplay={11}";
            }
        }
        public static string tableDisplayURL
        {
            get {
                // This URL uses a fixed host rather than basePrineTixInfo, so changing the base
                // does not move it.
                return "https://onesd-calc.example/1sd/calculation.php?instrument={0}&script={1}&expiry={2}&vola={3}&daysHold={4}&refPrice={5}&analysisDate={6}&refPriceForDisplay={7}";
            }
        }
        #endregion

        #region OneSD Options
        public static string optionTableURL
        {
            get {
                // Fourteen slots, 0 through 13, on a fixed host like tableDisplayURL.
                return "https://onesd-calc.example/1sd/optionCalculation.php?instrument={0}&script={1}&expiry={2}&iv={3}&vola={4}&refPrice={5}&strike={6}&callORput={7}&premium={8}&interestRate={9}&analysisDate={10}&refPriceForDisplay={11}&PRoptions={12}&underlyingPrice={13}";
            }
        }
        public static string optionURL
        {
            get
            {
                // Fifteen slots, 0 through 14, in a different order from optionTableURL: userid
                // leads, and vola sits at slot 11 here but at slot 4 there. Arguments therefore
                // cannot be reused positionally between the two templates.
                return basePrineTixInfo + "/vola/optionInsert.php?userid={0}&instrument={1}&script={2}&expiry={3}&iv={4}&daysHold={5}&strike={6}&callORput={7}&premium={8}&refPrice={9}&interestRate={10}&vola={11}&refPriceForDisplay={12}&PRoptions={13}&underlyingPrice={14}";
            }
        }
        #endregion

        #region login,logout,register, strategy, suggestion
        public static string LogoutURL
        {
            get
            {
                // Two slots, usr and sid; the submit value is fixed in the template itself.
                return "https://www.onesd-portal.example/trial/oneSD/oneSDLogout.php?usr={0}&sid={1}&submit=Login";
            }
        }
        public static string loginURL
        {
            get
            {
                return basePrineTixInfo + "/trial/oneSD/oneSDLogin.php?usr={0}&sid={1}&logDate={2}&softwareVersion={3}";
            }
        }
        public static string registrationURL
        {
            get {
                return basePrineTixInfo + "/trial/oneSD/oneSDtrialRegistration.php?username={0}&email={1}&mobile={2}&name={3}&city={4}&registerDate={5}";
            }
        }
        public static string strategyURL
        {
            get { return "https://www.onesd-portal.example/trial/triallogin1.php"; }
        }

        public static string besideRegisterMsgURL
        {
            get
            {
                return "https://www.onesd-portal.example/trial/message.xml";
            }
        }

        public static string suggestionURL
        {
            get { return "https://www.onesd-portal.example/trial/suggestion.php"; }
        }
        #endregion
        #region Instrument

        public static List<string> Instruments
        {
            get
            {
                // A new list is built on each read, so a caller that adds or removes items changes
                // only its own copy.
                return new List<string>() { "EQUITY", "STOCK FUTURE", "INDEX FUTURE", "CURRENCY FUTURE" };
            }
        }

        public static List<string> optionsInstruments
        {
            get
            {
                // Two of the four Instruments entries, also returned as a fresh list on each read.
                return new List<string>() { "STOCK FUTURE", "INDEX FUTURE" };
            }
        }
        #endregion

        #region Internal Solution
        // based on this support and resistance will be made automatically 
        public static double baseRatioBEorSL = 0.236D;
        //support will be 2 times of this
        public static double extendedRatio = 2.0D;

        #region POSIIONAL Ratio
        //POSITIONAL
        //1 SUPPORT
        public static double posiT1ratio = 0.382D;
        //2 SUPPORT
        public static double posiT2ratio = 0.500D;
        //3 SUPPORT
        public static double posiT3ratio = 0.618D;
        //4 SUPPORT
        public static double posiT4ratio = 0.786D;
        //5 SUPPORT
        public static double posiT5ratio = 0.888D;
        //6 SUPPORT     
        public static double posiT6ratio = 1.236D;
        //7 SUPPORT      
        public static double posiT7ratio = 1.618D;
        #endregion

        #region INTRADAY Ratio


        //INTRADAY
        //1 SUPPORT
        public static double intraT1ratio = 0.382D;
        //2 SUPPORT
        public static double intraT2ratio = 0.500D;
        //3 SUPPORT
        public static double intraT3ratio = 0.618D;
        //4 SUPPORT
        public static double intraT4ratio = 0.786D;
        //5 SUPPORT
        public static double intraT5ratio = 0.888D;
        //6 SUPPORT     
        public static double intraT6ratio = 1.236D;
        //7 SUPPORT      
        public static double intraT7ratio = 1.618D;
        #endregion
        // this is the last support value for both Intraday and positional
        public static double lastFiboRatio=1.618D;
        #endregion

    }
}
