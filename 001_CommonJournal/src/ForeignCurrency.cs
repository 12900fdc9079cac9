/*
 * Currency tied to a base currency, with a Factor and an amount held in the foreign currency.
 */
using Common_Journal . General . ISO;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency
{
    [System.Serializable]
    public class ForeignCurrency : General.Currency
    {
        public ForeignCurrency()
        { }

        /// <summary>
        /// Sets only BaseCurrency and marks the code Unknown; none of the base currency's own
        /// fields are copied into this object.
        /// </summary>
        public ForeignCurrency ( General.Currency pBaseCurrency )
        {
            BaseCurrency = pBaseCurrency;
            CurrencyCode = CurrencyCode.Unknown;
        }

        /// <summary>
        /// Copies the Currency fields through the base copy constructor, then the foreign fields;
        /// BaseCurrency stays the same object. A null pOther throws.
        /// </summary>
        public ForeignCurrency(ForeignCurrency pOther):base(pOther)
        {
            BaseCurrency = pOther . BaseCurrency;
            Factor = pOther . Factor;
            AmountForeignCurrency = pOther . AmountForeignCurrency;
            CurrencyCode = pOther . CurrencyCode;
        }

        public General . Currency BaseCurrency
        {
            get;
            set;
        }

        public decimal Factor
        {
            get;
            set;
        }

        public decimal AmountForeignCurrency
        {
            get;
            set;
        }





    }
}
