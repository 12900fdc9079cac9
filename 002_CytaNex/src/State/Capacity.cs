/*
 * Pairs a current value with a maximum. It can be built from numbers, from another instance or
 * from text such as "3/10", and it prints with a percentage of use.
 */
using System;

namespace CytaNex.State
{
    [ Serializable ]
    public class Capacity
    {
        #region Constructors

        public Capacity(double pCurrent, double pMax)
        {
            Current = pCurrent;
            Max     = pMax;
        }

        /// <summary>
        /// A null source gives 0 / 0 rather than an error.
        /// </summary>
        public Capacity(Capacity pOther)
        {
            if (pOther == null)
            {
                return;
            }
            Max     = pOther.Max;
            Current = pOther.Current;
        }

        public Capacity()
        {
        }

        /// <summary>
        /// Splits at '/' and parses both sides with Double.Parse in the current culture, so "3/10"
        /// gives Current 3 and Max 10. Text without '/' makes splitted[1] throw, and null input
        /// throws as well.
        /// </summary>
        public Capacity(string pAsString)
        {
            string[] splitted = pAsString.Split('/');
            string sCurrent = splitted[0];
            string sMax = splitted[1];
            Current = Double.Parse(sCurrent);
            Max = Double.Parse(sMax);
        }

        #endregion

        #region Properties

        public double Max
        {
            get;
            set;
        }

        public double Current
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// For Current 3 and Max 10 the result is "3 / 10 \n30 %". The percentage is rounded to
        /// five decimals and left out when Max is 0.
        /// </summary>
        public override string ToString()
        {
            string freeSpaceAsString = "";
            freeSpaceAsString += Current + " / " + Max;

            if (Math.Abs(Max) > 0)
            {
                freeSpaceAsString += " \n" + Math.Round(Current / Max * 100, 5) + " %";
            }

            return freeSpaceAsString;
        }

        #endregion
    }
}
