/*
 * Holds a ratio as two decimals A and B, built from numbers or from text like "3/4", and expresses
 * A/B as a percentage and as its distance to 100.
 */
using System;
using System.Linq;

namespace Common_Journal.General
{
    public class Ratio
    {
        public Ratio()
        {
        }

        public Ratio(string pAsString)
        {
            // Null, empty or text without "/" leaves A and B at 0.
            if ((string.IsNullOrEmpty(pAsString)) || (!pAsString.Contains("/")))
            {
                return;
            }

            var split = pAsString.Split('/');
            // Only the first two parts are used, and a parse failure is swallowed, so A may be set
            // while B stays 0.
            try
            {
                A = decimal.Parse(split[0]);
                B = decimal.Parse(split[1]);
            }
            catch (Exception ex)
            {
            }
        }

        public Ratio(int pA, int pB)
        {
            A = pA;
            B = pB;
        }

        public Ratio(long pA, long pB)
        {
            A = pA;
            B = pB;
        }

        public Ratio(decimal pA, decimal pB)
        {
            A = pA;
            B = pB;
        }

        public Ratio(double pA, double pB)
        {
            A = (decimal) pA;
            B = (decimal) pB;
        }

        /// <summary>
        /// For 3/4 this returns 75; when B is 0 it throws DivideByZeroException.
        /// </summary>
        public decimal GetPercentualValue()
        {
            return (A / B) * 100;
        }

        public decimal GetPercentualDifference()
        {
            try
            {
                // For 3/4 this returns 25; when B is 0 the exception is caught and 0 is returned.
                return 100 - GetPercentualValue();
            }
            catch (Exception ex)
            {
                return decimal.Zero;
            }
        }

        public decimal A
        {
            get;
            set;
        }

        public decimal B { get; set; }

        public override string ToString()
        {
            return A + " / " + B;
        }
    }
}
