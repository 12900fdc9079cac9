/*
 * Stores a year and month as two ints and compares them field by field.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.General
{
    [Serializable]
    public class YearMonth
    {
        #region properties

        public int Year { get; set; }
        public int Month { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// An overload, not an override of object.Equals: a null argument gives false, and calls
        /// typed as object still compare references.
        /// </summary>
        public bool Equals(YearMonth pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            return pOther.Year == Year && pOther.Month == Month;
        }
        #endregion
    }
}
