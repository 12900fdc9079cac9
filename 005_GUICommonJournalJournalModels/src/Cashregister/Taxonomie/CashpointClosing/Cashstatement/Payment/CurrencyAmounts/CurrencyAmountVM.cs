/*
 * Thin wrapper that holds one currency amount model and returns it unchanged from
 * ToDataTransferObject.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts
{
    public class CurrencyAmountVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmount>
    {
        #region Constructors

        /// <summary>
        /// The model is stored directly, without the null replacement used by most sibling view
        /// models, so a null model stays null.
        /// </summary>
        public CurrencyAmountVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmount pModel)
        {
            Model = pModel;
        }

        #endregion

        #region Public methods

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmount Model { get; set; }

        /// <summary>
        /// Only replaces the stored reference; nothing else is derived from it.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmount pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.CurrencyAmount ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
