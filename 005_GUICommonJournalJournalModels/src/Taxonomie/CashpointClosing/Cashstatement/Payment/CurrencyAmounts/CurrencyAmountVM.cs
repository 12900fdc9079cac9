/*
 * Holds one currency amount model for binding, and ToDataTransferObject returns that same
 * instance. Unlike most sibling view models, neither the constructor nor SetValues replaces null
 * with an empty model, so Model stays null when given null.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts
{
    public class CurrencyAmountVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmount>
    {
        #region Constructor
        public CurrencyAmountVM(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmount pModel)
        {
            // Assigns directly instead of calling SetValues; both paths only store the given
            // model.
            Model = pModel;
        }
        #endregion
        #region Members
        #endregion
        #region Property
        #endregion
        #region Interface Implementations
        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmount Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmount pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment.CurrencyAmount ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
