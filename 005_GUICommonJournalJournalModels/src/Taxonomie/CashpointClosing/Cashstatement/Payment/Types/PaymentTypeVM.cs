/*
 * Holds one payment type model for binding, and ToDataTransferObject returns that same instance.
 * SetValues stores the given model without replacing null. The constructor goes through SetValues,
 * so both paths set Model the same way.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.Types
{
    public class PaymentTypeVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentType>

    {
        #region Constructor
        public PaymentTypeVM(Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentType pModel)
        {
            SetValues(pModel);
        }
        #endregion
        #region Members
        
        #endregion
        #region Interface Overrides

        public Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentType Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentType pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentType ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
