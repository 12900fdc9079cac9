/*
 * Builds a bindable list with one PaymentTypeVM per entry in a payment types collection. A null
 * collection is first replaced with an empty one, so the loop and Model are always usable.
 * PaymentVM reads this list's Model.Count to decide whether any payment type is set.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.Types
{
    public class PaymentTypesVM : ListVM<PaymentTypeVM>, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentTypes>
    {
        #region Constructor
        public PaymentTypesVM(Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentTypes pModel)
        {
            SetValues(pModel);
        }
        #endregion
        #region Members
        #endregion
        #region Interface Overrides
        public Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentTypes Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentTypes pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentTypes();
            }
            Model = pModel;
            // Null entries are wrapped too. PaymentTypeVM keeps each as a null model, and they
            // still count toward Model.Count.
            foreach (var paymentType in Model)
            {
                var paymentTypVM = new PaymentTypeVM(paymentType);
                Add(paymentTypVM);
            }
            
        }

        public Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType.PaymentTypes ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
