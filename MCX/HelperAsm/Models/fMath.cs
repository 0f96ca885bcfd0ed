using FenriZa;
using System;

namespace HelperAsm.Models
{
    /// <summary>
    /// Black-Scholes option pricing for OptionsViewModel. Volatility is a fraction (0.15 for 15%),
    /// time runs in calendar days (T = days / 365) and the interest rate is the 0.10 that the option
    /// URLs send. K is the strike, S the underlying price, OT "Call" or "Put".
    /// </summary>
    public static class fMath
    {
        const double interestRate = 0.10;

        /// <summary>
        /// The one-day time decay of the option last priced by ImpliedVolatility, at the spot price
        /// and the implied volatility found there; weekly premiums are shown net of it.
        /// </summary>
        public static double thetaSpot { get; private set; }

        public static double get_dValueA(double iv, double K, double S, double days)
        {
            double T = days / 365.0;
            return (Math.Log(S / K) + (interestRate + iv * iv / 2) * T) / (iv * Math.Sqrt(T));
        }

        public static double get_dValueB(double iv, double K, double S, double days)
        {
            return get_dValueA(iv, K, S, days) - iv * Math.Sqrt(days / 365.0);
        }

        public static double premium(double d1, double d2, double K, double S, double days, string OT)
        {
            double discountedStrike = K * Math.Exp(-interestRate * days / 365.0);
            if (OT == "Call")
            {
                return S * N(d1) - discountedStrike * N(d2);
            }
            return discountedStrike * N(-d2) - S * N(-d1);
        }

        public static double delta(double d1, string OT)
        {
            return OT == "Call" ? N(d1) : N(d1) - 1;
        }

        public static double gamma(double d1, double S, double days, double iv)
        {
            return Density(d1) / (S * iv * Math.Sqrt(days / 365.0));
        }

        /// <summary>
        /// The premium change for one point (1%) of volatility.
        /// </summary>
        public static double vega(double d1, double S, double days)
        {
            return S * Density(d1) * Math.Sqrt(days / 365.0) / 100;
        }

        /// <summary>
        /// The premium change for one calendar day; negative as time value decays.
        /// </summary>
        public static double theta(double d1, double d2, double K, double S, double days, double iv, string OT)
        {
            double T = days / 365.0;
            double decay = -S * Density(d1) * iv / (2 * Math.Sqrt(T));
            double carry = interestRate * K * Math.Exp(-interestRate * T);
            return (OT == "Call" ? decay - carry * N(d2) : decay + carry * N(-d2)) / 365.0;
        }

        /// <summary>
        /// The volatility at which the model premium equals the market premium, found by bisection
        /// between 0.01% and 500%; a premium outside the model's reach gives the nearer bound.
        /// </summary>
        public static double ImpliedVolatility(double marketPremium, double days, double S, double K, string OT)
        {
            double low = 0.0001, high = 5, iv = 0;
            for (int i = 0; i < 100; i++)
            {
                iv = (low + high) / 2;
                if (premium(get_dValueA(iv, K, S, days), get_dValueB(iv, K, S, days), K, S, days, OT) > marketPremium)
                {
                    high = iv;
                }
                else
                {
                    low = iv;
                }
            }
            thetaSpot = -theta(get_dValueA(iv, K, S, days), get_dValueB(iv, K, S, days), K, S, days, iv, OT);
            return iv;
        }

        static double N(double x)
        {
            return FenriZaCls.calculate_NormalDistribution(x);
        }

        static double Density(double x)
        {
            return Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI);
        }
    }
}
