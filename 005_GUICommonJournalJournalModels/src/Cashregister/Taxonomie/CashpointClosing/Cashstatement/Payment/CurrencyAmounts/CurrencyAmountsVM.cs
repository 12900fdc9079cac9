/*
 * Wraps a collection of currency amounts in a list of CurrencyAmountVM items, one per model entry,
 * and returns that same collection from ToDataTransferObject.
 */
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts
{
    public class CurrencyAmountsVM : ListVM<CurrencyAmountVM>, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts>
    {
        #region Constructors

        public CurrencyAmountsVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public properties

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts Model { get; set; }

        #endregion

        #region Public methods

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts pModel)
        {
            Model = pModel;

            // A null model is kept as null rather than replaced, so the list stays empty and
            // ToDataTransferObject returns null.
            if (Model != null)
            {
                // Items are appended to whatever the list already holds; it is not cleared first.
                foreach (CurrencyAmount lCurrencyAmount in Model)
                {
                    CurrencyAmountVM lCurrencyAmountVm = new CurrencyAmountVM(lCurrencyAmount);
                    Add(lCurrencyAmountVm);
                }
            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmounts ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
