/*
 * Builds a ForeignCurrency from a currency name by taking its code from CurrencyRepo and setting
 * the repo's standard currency as its base; one shared instance comes from SingletonBase.Instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.General.ISO
{
    public class ForeignCurrencyFactory :SingletonBase<ForeignCurrencyFactory>
    {
        public ForeignCurrency GetByName(string pName)
        {
            Currency currencyAccordingToCode = CurrencyRepo.GetCurrencyByName(pName);

            return new ForeignCurrency()
            {
                BaseCurrency = CurrencyRepo.GetStandardCurrency(),
                CurrencyCode = currencyAccordingToCode.CurrencyCode
            };
         }
    }
}
