/*
 * List of currency units that can point back to the Currency it belongs to.
 */
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Unit . CurrencyUnitList
{
    [System.Serializable]
    public class CurrencyUnitList : List
        <CurrencyUnit>
    {
        public CurrencyUnitList ( )
        { }
        /// <summary>
        /// Only sets the back-reference; the list starts empty. The parameterless constructor
        /// leaves Currency null.
        /// </summary>
        public CurrencyUnitList(General . Currency pCurrency)
        {
            Currency = pCurrency;
        }

        public General . Currency Currency
        {
            get;
            set;
        }
    }
}
