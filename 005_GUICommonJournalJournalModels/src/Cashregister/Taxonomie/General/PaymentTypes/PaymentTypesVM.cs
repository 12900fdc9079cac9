/*
 * Wraps a payment type collection as a view model. SetValues replaces a null argument with a newly
 * constructed PaymentTypes, so Model is not null after construction. ToDataTransferObject hands
 * back that same instance rather than a copy.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.General.PaymentTypes
{
    using PaymentTypes = Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentTypes;

    public class PaymentTypesVM : ABaseVM, IConvertableViewModel<PaymentTypes>
    {
        public PaymentTypesVM(PaymentTypes pModel)
        {
            SetValues(pModel);
        }

        #region IConvertableViewModel

        public PaymentTypes Model { get; set; }

        public void SetValues(PaymentTypes pModel)
        {
            if (pModel == null)
            {
                pModel = new PaymentTypes();
            }
            Model = pModel;
        }

        public PaymentTypes ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
