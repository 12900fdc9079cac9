/*
 * Describes a currency by code, IDs, name, symbol, enabled and domestic flags and its list of
 * denominations; its copy constructor is the base for the countable and foreign variants.
 */
using Common_Journal . General . ISO;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Unit . CurrencyUnitList;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General
{
    [System.Serializable]
    public class Currency
    {
        public Currency ( )
        { }

        /// <summary>
        /// Throws on a null pCurrency. Symbol and CurrencyCodeAsInt are not copied, and
        /// CurrencyUnits is the same list object, so changes to its units show in both currencies.
        /// </summary>
        public Currency ( Currency pCurrency )
        {
            IsDomestic = pCurrency . IsDomestic;
            IsEnabled = pCurrency . IsEnabled;
            CurrencyCode = pCurrency . CurrencyCode;
            CurrencyID = pCurrency . CurrencyID;
            CurrencyUnits = pCurrency . CurrencyUnits;
            Name = pCurrency . Name;
        }

        public bool IsEnabled
        {
            get;
            set;
        }

        public CurrencyCode CurrencyCode
        {
            get;
            set;
        }

        public int CurrencyCodeAsInt
        {
            get;
            set;
        }

        public long CurrencyID
        {
            get;
            set;
        }

        public string Symbol
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public CurrencyUnitList CurrencyUnits
        {
            get;
            set;
        }

        public bool IsDomestic
        {
            get;
            set;
        }



        public override string ToString ( )
        {
            string retStr = "";
            // Labels follow each other without separators, so CurrencyCodeAsInt 5 and Name "X"
            // give the code text followed directly by "ID: 5Name: X"; the value after "ID:" is
            // CurrencyCodeAsInt, not CurrencyID.
            retStr += "Code: " + CurrencyCode.ToString() + "ID: " + CurrencyCodeAsInt . ToString ( ) + "Name: " + Name;
            return retStr;
        }
    }
}
