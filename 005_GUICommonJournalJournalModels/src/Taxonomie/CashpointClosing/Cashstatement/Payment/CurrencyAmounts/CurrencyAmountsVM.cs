/*
 * Builds a bindable list with one CurrencyAmountVM per entry in a currency amounts collection. A
 * null collection is kept as a null Model and leaves the list empty. It is not replaced with an
 * empty collection as in the business case and payment type lists.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts
{
    public class CurrencyAmountsVM : ListVM<CurrencyAmountVM>, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts>
    {
        #region Constructor
        public CurrencyAmountsVM(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts pModel)
        {
            SetValues(pModel);
        }
        #endregion
        #region Members
        #endregion
        #region Property
        #endregion
        #region Interface Implementations
        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts pModel)
        {
            // Assigned before the null check, so ToDataTransferObject returns null when SetValues
            // received null.
            Model = pModel;
            if (Model != null)
            {
                // Null entries are wrapped unchanged, and each resulting CurrencyAmountVM keeps a
                // null model.
                foreach (var currencyAmount in pModel)
                {
                    var currencyVM = new CurrencyAmountVM(currencyAmount);
                    Add(currencyVM);
                }
            }
        }

        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
